// Stand-in for the iTween plug-in: only ShakePosition, which src/EndlessGameBall calls.
using UnityEngine;

public class iTween : MonoBehaviour {
	Vector3 origin;
	Vector3 amount;
	float end;

	/// <summary>
	/// Moves the target by a random offset within the amount each frame for the given seconds,
	/// then puts it back.
	/// </summary>
	public static void ShakePosition(GameObject target, Vector3 amount, float time) {
		iTween shake = target.AddComponent<iTween>();
		shake.origin = target.transform.position;
		shake.amount = amount;
		shake.end = Time.time + time;
	}

	void Update() {
		if (Time.time >= end) {
			transform.position = origin;
			Destroy(this);
		} else {
			transform.position = origin + new Vector3(Random.Range(-amount.x, amount.x), Random.Range(-amount.y, amount.y), Random.Range(-amount.z, amount.z));
		}
	}
}
