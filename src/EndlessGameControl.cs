using UnityEngine;

/// <summary>
/// Keeps the endless run's state and score. The camera climbs with the ball and never goes down,
/// and the score is the whole units it has climbed.
/// </summary>
public class EndlessGameControl : MonoBehaviour {
	public static GameState gameState;
	public static int score;
	public static int bestScore;

	public GameObject MyBall;

	// The state is static, so a run that ended before must not carry into a newly loaded scene.
	void Start(){
		StartGame();
	}

	void Update(){
		if( gameState == GameState.playing && MyBall.transform.position.y > transform.position.y ){
			transform.position = new Vector3( transform.position.x, MyBall.transform.position.y, transform.position.z );
			score = (int)transform.position.y;
		}
	}

	/// <summary>
	/// Keeps the larger of score and bestScore and saves it.
	/// </summary>
	public static void CheckHighscore(){
		if( score > bestScore ){
			bestScore = score;
		}
		PlayerPrefs.SetInt("BestScore", bestScore);
	}

	public void StartGame(){
		gameState = GameState.playing;
		bestScore = PlayerPrefs.GetInt("BestScore");
	}
}
