using UnityEngine;
    /// <summary>
    /// The only two game states are playing and game over.
    /// </summary>
    public enum GameState
	{
		playing,
		gameover
	}
/// <summary>
/// This component has no behaviour of its own.
/// </summary>
public class goal : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
