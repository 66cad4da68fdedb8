// Stand-in for the Unity 4 engine (UnityEngine): the frame loop, scenes, time, input, the screen,
// PlayerPrefs and GUI labels. Engine itself is not Unity's: it is what the host in example/ drives.
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine {

/// <summary>
/// Plays the engine's part for the host: it keeps the scene's objects, builds scenes by build
/// index and runs one frame of 0.02 s at a time.
/// </summary>
public static class Engine {
	internal static List<GameObject> objects = new List<GameObject>();
	internal static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
	internal static List<string> sceneNames = new List<string>();
	static List<System.Action> builders = new List<System.Action>();
	static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
	internal static bool building;
	internal static int frame;
	internal static int nextScene = -1;
	internal static AsyncOperation loading;
	internal static Vector3 mouse;
	internal static bool mouseDown, mouseHeld, mouseUp;

	/// <summary>
	/// The texts of the GUI labels drawn in the last frame.
	/// </summary>
	public static readonly List<string> Labels = new List<string>();
	public static bool QuitRequested;

	public static void Reset() {
		objects.Clear();
		doomed.Clear();
		sceneNames.Clear();
		builders.Clear();
		Labels.Clear();
		frame = 0;
		nextScene = -1;
		loading = null;
		QuitRequested = false;
		Time.time = Time.deltaTime = 0f;
		Time.timeScale = 1f;
		SetMouse(Vector3.zero, false, false, false);
	}

	public static void AddScene(string name, System.Action build) {
		sceneNames.Add(name);
		builders.Add(build);
	}

	/// <summary>
	/// Keeps a built object out of the scene, as a prefab: it gets no frames and Find does not see it.
	/// </summary>
	public static void Prefab(GameObject go) {
		go.prefab = true;
		objects.Remove(go);
	}

	public static GameObject[] Objects() {
		return objects.ToArray();
	}

	public static void SetMouse(Vector3 position, bool down, bool held, bool up) {
		mouse = position;
		mouseDown = down;
		mouseHeld = held;
		mouseUp = up;
	}

	/// <summary>
	/// Destroys the current scene's objects, runs the scene's builder, then wakes what it built.
	/// </summary>
	public static void Load(int index) {
		foreach (GameObject go in objects.ToArray()) go.Kill(false);
		doomed.Clear();
		nextScene = -1;
		loading = null;
		building = true;
		builders[index]();
		building = false;
		foreach (GameObject go in objects.ToArray()) {
			if (go.transform.parent == null) go.Wake();
		}
		Log("scene " + sceneNames[index] + " loaded");
	}

	public static void Step() {
		frame++;
		Time.deltaTime = 0.02f * Time.timeScale;
		Time.time += Time.deltaTime;
		foreach (MonoBehaviour mb in Behaviours()) {
			if (mb.enabled && !mb.started && mb.gameObject.activeInHierarchy) {
				Wake(mb);
				mb.started = true;
				Call(mb, "Start");
			}
		}
		if (Time.timeScale > 0f) Each("FixedUpdate");
		Each("Update");
		foreach (MonoBehaviour mb in Behaviours()) {
			foreach (Routine r in mb.routines.ToArray()) {
				if (!mb.destroyed && mb.routines.Contains(r) && r.Ready) mb.Resume(r);
			}
		}
		foreach (MonoBehaviour mb in Behaviours()) {
			if (mb.GetComponent<Camera>() != null && Running(mb)) Call(mb, "OnPostRender");
		}
		Labels.Clear();
		Each("OnGUI");
		foreach (KeyValuePair<Object, float> d in doomed.ToArray()) {
			if (Time.time >= d.Value) {
				doomed.Remove(d);
				d.Key.Kill(true);
			}
		}
		if (nextScene >= 0) {
			Load(nextScene);
		} else if (loading != null && loading.allowSceneActivation) {
			AsyncOperation op = loading;
			Load(op.scene);
			op.isDone = true;
		}
	}

	static List<MonoBehaviour> Behaviours() {
		List<MonoBehaviour> list = new List<MonoBehaviour>();
		foreach (GameObject go in objects) {
			if (!go.activeInHierarchy) continue;
			foreach (Component c in go.components) {
				if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			}
		}
		return list;
	}

	static bool Running(MonoBehaviour mb) {
		return mb.enabled && mb.started && !mb.destroyed && mb.gameObject.activeInHierarchy;
	}

	static void Each(string methodName) {
		foreach (MonoBehaviour mb in Behaviours()) {
			if (Running(mb)) Call(mb, methodName);
		}
	}

	internal static void Wake(Component c) {
		MonoBehaviour mb = c as MonoBehaviour;
		if (mb == null || mb.awoken) return;
		mb.awoken = true;
		Call(mb, "Awake");
	}

	static void Call(Component c, string methodName) {
		MethodInfo m = Method(c.GetType(), methodName);
		if (m != null) Invoke(c, m, null);
	}

	internal static MethodInfo Method(System.Type type, string methodName) {
		string key = type.FullName + "." + methodName;
		MethodInfo m;
		if (!methods.TryGetValue(key, out m)) {
			m = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			methods[key] = m;
		}
		return m;
	}

	/// <summary>
	/// Calls a script's method as Unity does: an exception is logged and the frame goes on.
	/// </summary>
	internal static object Invoke(object target, MethodInfo m, object value) {
		ParameterInfo[] p = m.GetParameters();
		object[] args = null;
		if (p.Length == 1) {
			System.Type type = p[0].ParameterType;
			args = new object[] { value is System.IConvertible && !type.IsInstanceOfType(value) ? System.Convert.ChangeType(value, type) : value };
		}
		try {
			return m.Invoke(target, args);
		} catch (TargetInvocationException e) {
			Log("error: " + m.DeclaringType.Name + "." + m.Name + ": " + e.InnerException.Message);
			return null;
		}
	}

	internal static void Log(string line) {
		System.Console.WriteLine(line);
	}

	internal static string Format(Vector3 v) {
		return "(" + v.x.ToString("0.##", CultureInfo.InvariantCulture) + ", " + v.y.ToString("0.##", CultureInfo.InvariantCulture) + ")";
	}
}

public static class Time {
	public static float time { get; internal set; }
	public static float deltaTime { get; internal set; }
	public static float timeScale = 1f;
}

public static class Input {
	public static Vector3 mousePosition { get { return Engine.mouse; } }

	public static bool GetMouseButtonDown(int button) {
		return button == 0 && Engine.mouseDown;
	}

	public static bool GetMouseButton(int button) {
		return button == 0 && Engine.mouseHeld;
	}

	public static bool GetMouseButtonUp(int button) {
		return button == 0 && Engine.mouseUp;
	}
}

public static class Screen {
	public static int width { get { return 800; } }
	public static int height { get { return 480; } }
}

public static class Application {
	/// <summary>
	/// The scene loads at the end of the frame.
	/// </summary>
	public static void LoadLevel(string name) {
		Engine.nextScene = Engine.sceneNames.IndexOf(name);
	}

	public static AsyncOperation LoadLevelAsync(int index) {
		Engine.loading = new AsyncOperation();
		Engine.loading.scene = index;
		return Engine.loading;
	}

	public static void Quit() {
		Engine.QuitRequested = true;
		Engine.Log("quit");
	}
}

/// <summary>
/// A scene loading in the background: it is loaded but held back at progress 0.9 until
/// allowSceneActivation is set, then it replaces the current scene at the end of that frame.
/// </summary>
public class AsyncOperation {
	internal int scene;
	public bool allowSceneActivation = true;
	public bool isDone { get; internal set; }
	public float progress { get { return isDone ? 1f : 0.9f; } }
}

/// <summary>
/// Kept in playerprefs.txt in the working folder, one key=value a line.
/// </summary>
public static class PlayerPrefs {
	const string FileName = "playerprefs.txt";
	static Dictionary<string, int> values;

	static Dictionary<string, int> Values {
		get {
			if (values == null) {
				values = new Dictionary<string, int>();
				if (System.IO.File.Exists(FileName)) {
					foreach (string line in System.IO.File.ReadAllLines(FileName)) {
						int eq = line.LastIndexOf('=');
						values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1), CultureInfo.InvariantCulture);
					}
				}
			}
			return values;
		}
	}

	public static int GetInt(string key) {
		int value;
		Values.TryGetValue(key, out value);
		return value;
	}

	public static void SetInt(string key, int value) {
		Values[key] = value;
		Save();
		Engine.Log("saved " + key + " = " + value);
	}

	public static void DeleteAll() {
		Values.Clear();
		Save();
	}

	static void Save() {
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, int> kv in Values) lines.Add(kv.Key + "=" + kv.Value.ToString(CultureInfo.InvariantCulture));
		System.IO.File.WriteAllLines(FileName, lines);
	}
}

public static class GUI {
	public static void Label(Rect position, string text, GUIStyle style) {
		Engine.Labels.Add(text);
	}
}

public class GUIStyle {
	public GUIStyleState normal = new GUIStyleState();
	public int fontSize;
	public Font font;
}

public class GUIStyleState {
	public Texture2D background;
	public Color textColor;
}

}
