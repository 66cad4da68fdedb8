// Stand-in for the Unity 4 engine (UnityEngine): the orthographic camera, animations, renderers,
// textures with real pixels, materials, fonts and GL. Nothing is drawn.
namespace UnityEngine {

/// <summary>
/// Orthographic, 10 world units tall; pixel (0, 0) is the bottom left of the screen.
/// </summary>
public class Camera : Behaviour {
	public float orthographicSize = 5f;

	/// <summary>
	/// Unity's Camera.main is the first enabled camera tagged MainCamera; this stub ignores tags
	/// and the camera's own enabled flag and takes the camera of the first active object.
	/// </summary>
	public static Camera main {
		get {
			foreach (GameObject go in Engine.objects) {
				if (go.activeInHierarchy && go.camera != null) return go.camera;
			}
			return null;
		}
	}

	float Height { get { return orthographicSize * 2f; } }
	float Width { get { return Height * Screen.width / Screen.height; } }

	public Vector3 ScreenToWorldPoint(Vector3 position) {
		Vector3 c = transform.position;
		return new Vector3(c.x + (position.x / Screen.width - 0.5f) * Width, c.y + (position.y / Screen.height - 0.5f) * Height, c.z + position.z);
	}

	public Vector3 WorldToScreenPoint(Vector3 position) {
		Vector3 c = transform.position;
		return new Vector3(((position.x - c.x) / Width + 0.5f) * Screen.width, ((position.y - c.y) / Height + 0.5f) * Screen.height, position.z - c.z);
	}
}

public class Animation : Behaviour {
	public void Play(string animation) {
		Engine.Log("animation " + gameObject.Path + " " + animation);
	}
}

public class Renderer : Component {
	public Material material = new Material(null);
}

public class SpriteRenderer : Renderer {
	public Sprite sprite;
	public Color color = new Color(1f, 1f, 1f);
}

/// <summary>
/// Keeps its positions, colours and widths.
/// </summary>
public class LineRenderer : Renderer {
	public Vector3[] positions = new Vector3[0];
	public Color startColor, endColor;
	public float startWidth, endWidth;

	public void SetColors(Color start, Color end) {
		startColor = start;
		endColor = end;
	}

	public void SetWidth(float start, float end) {
		startWidth = start;
		endWidth = end;
	}

	public void SetVertexCount(int count) {
		System.Array.Resize(ref positions, count);
	}

	public void SetPosition(int index, Vector3 position) {
		positions[index] = position;
	}
}

public class Sprite : Object {
	public Texture2D texture;
	public Rect rect;

	/// <summary>
	/// The pivot is dropped here, while Unity keeps it on the sprite.
	/// </summary>
	public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
		Sprite sprite = new Sprite();
		sprite.texture = texture;
		sprite.rect = rect;
		return sprite;
	}
}

/// <summary>
/// Keeps its pixels row after row from the bottom left; a new texture is all zeros.
/// </summary>
public class Texture2D : Object {
	Color[] pixels;
	public int width { get; private set; }
	public int height { get; private set; }

	public Texture2D(int width, int height) {
		this.width = width;
		this.height = height;
		pixels = new Color[width * height];
	}

	public void SetPixels(Color[] colors) {
		SetPixels(0, 0, width, height, colors, 0);
	}

	public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors, int miplevel) {
		for (int row = 0; row < blockHeight; row++) {
			for (int column = 0; column < blockWidth; column++) pixels[(y + row) * width + x + column] = colors[row * blockWidth + column];
		}
	}

	public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight, int miplevel) {
		Color[] block = new Color[blockWidth * blockHeight];
		for (int row = 0; row < blockHeight; row++) {
			for (int column = 0; column < blockWidth; column++) block[row * blockWidth + column] = pixels[(y + row) * width + x + column];
		}
		return block;
	}

	public void SetPixel(int x, int y, Color color) {
		pixels[y * width + x] = color;
	}

	public Color GetPixel(int x, int y) {
		return pixels[y * width + x];
	}

	public void Apply() {
	}
}

public class Material : Object {
	public Texture2D mainTexture;

	/// <summary>
	/// The shader is ignored here, while Unity builds the material from it.
	/// </summary>
	public Material(Shader shader) {
	}

	public bool SetPass(int pass) {
		return true;
	}
}

public class Shader : Object {
	/// <summary>
	/// Unity returns null for a shader it cannot find; this stub always returns a new one.
	/// </summary>
	public static Shader Find(string name) {
		Shader shader = new Shader();
		shader.name = name;
		return shader;
	}
}

public class Font : Object {
}

/// <summary>
/// Draws nothing.
/// </summary>
public static class GL {
	public const int LINES = 1;
	public const int QUADS = 7;

	public static void PushMatrix() {}
	public static void PopMatrix() {}
	public static void LoadOrtho() {}
	public static void Begin(int mode) {}
	public static void End() {}
	public static void Color(Color c) {}
	public static void Vertex(Vector3 v) {}
	public static void Vertex3(float x, float y, float z) {}
}

}
