using UnityEngine;

public class starrotation : MonoBehaviour {
	public float speed = 50f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// The speed is in degrees per second about the z axis, independent of frame rate. At 50, one
	// turn takes 7.2 s.
	transform.Rotate(0f, 0f, speed * Time.deltaTime);
	}
}
