// Stand-in for the Unity 4 engine (UnityEngine): 2D colliders, bodies and the point raycast. Nothing
// moves by itself and no contact is detected: the host delivers contacts.
using System.Collections.Generic;

namespace UnityEngine {

public class Collider2D : Behaviour {
	public bool isTrigger;
}

/// <summary>
/// A box of 1 x 1 world unit, scaled by the object's localScale and centred on its position.
/// </summary>
public class BoxCollider2D : Collider2D {
}

/// <summary>
/// Has no shape.
/// </summary>
public class PolygonCollider2D : Collider2D {
}

public class Collision2D {
	public GameObject gameObject;

	public Collision2D(GameObject gameObject) {
		this.gameObject = gameObject;
	}
}

public class Rigidbody2D : Component {
	public Vector2 velocity;
	public float angularVelocity;
	public float mass = 1f;
	public float gravityScale = 1f;
	public bool isKinematic;

	/// <summary>
	/// The force acts for one physics step of 0.02 s.
	/// </summary>
	public void AddForceAtPosition(Vector2 force, Vector2 position) {
		velocity += force / mass * 0.02f;
	}
}

public struct RaycastHit2D {
	public Collider2D collider;

	public static implicit operator bool(RaycastHit2D hit) {
		return hit.collider != null;
	}
}

public static class Physics2D {
	public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
		return Raycast(origin, direction, Mathf.Infinity, -1);
	}

	/// <summary>
	/// With a zero direction this is a point test: the first enabled box on an active object in
	/// the mask's layers that holds the point.
	/// </summary>
	public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
		RaycastHit2D hit = new RaycastHit2D();
		foreach (GameObject go in Engine.objects) {
			BoxCollider2D box = go.GetComponent<BoxCollider2D>();
			if (box == null || !box.enabled || !go.activeInHierarchy || (layerMask & 1 << go.layer) == 0) continue;
			Vector3 p = go.transform.position, s = go.transform.localScale;
			if (Mathf.Abs(origin.x - p.x) <= Mathf.Abs(s.x) / 2f && Mathf.Abs(origin.y - p.y) <= Mathf.Abs(s.y) / 2f) {
				hit.collider = box;
				break;
			}
		}
		return hit;
	}
}

public struct LayerMask {
	static Dictionary<string, int> layers = new Dictionary<string, int>();

	/// <summary>
	/// Each new name gets the next layer from 8.
	/// </summary>
	public static int NameToLayer(string layerName) {
		int layer;
		if (!layers.TryGetValue(layerName, out layer)) {
			layer = 8 + layers.Count;
			layers[layerName] = layer;
		}
		return layer;
	}
}

}
