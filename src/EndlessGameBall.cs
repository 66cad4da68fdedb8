/*
 * Ends the endless game when the ball strays too far from the camera Mycam or hits the object
 * named EndlessGame_Collider, and resets the ball on request. Both end paths set the shared
 * EndlessGameControl state to gameover, ask the EndlessGameHUD on Mycam for its game-over display,
 * and deactivate the ball, which also stops its Update from running again.
 */
using UnityEngine;

public class EndlessGameBall : MonoBehaviour {
	public GameObject particle;
	public Texture2D particleTexture;
	public GameObject Explore;
	public GameObject Mycam;
	GameObject SoundGenerater;
	SoundManager soundScript;

	Vector3 InitBallPos;

	void Start(){
		SoundGenerater = GameObject.Find("Sound").gameObject;
		soundScript = SoundGenerater.GetComponent<SoundManager>();

		// Saved here so Restart can put the ball back where the scene placed it.
		InitBallPos = transform.position;
	}
	
	public void Restart(){
		gameObject.transform.position = InitBallPos;
		gameObject.rigidbody2D.velocity = Vector2.zero;
		gameObject.rigidbody2D.angularVelocity = 0;
		gameObject.SetActive(true);
		Mycam.GetComponent<EndlessGameHUD>().GameStartState();
	}
	
	void Update () {
		if( EndlessGameControl.gameState == GameState.playing ){
			// Example: camera at x 0 and ball at x 10.5 exceeds the horizontal limit of 10 and
			// ends the game; the vertical limit is 6.
			if( Mathf.Abs(Mycam.transform.position.x - gameObject.transform.position.x) > 10 ||
                Mathf.Abs(Mycam.transform.position.y - gameObject.transform.position.y) > 6 ){
                EndlessGameControl.gameState = GameState.gameover;
				Mycam.GetComponent<EndlessGameHUD>().GameOverState();
				gameObject.SetActive(false);
			}
		}
	}
	
	void OnCollisionEnter2D(Collision2D other){
		if(other.gameObject.name == "EndlessGame_Collider"){
			iTween.ShakePosition( Camera.main.gameObject, new Vector3( 0.3f, 0.3f ), 0.1f);
			
			Instantiate(Explore,gameObject.transform.position, Quaternion.identity);
			
			GameObject myParticle = (GameObject)Instantiate(particle);
			myParticle.transform.position = gameObject.transform.position;
			
			myParticle.renderer.material.mainTexture = particleTexture;
			soundScript.PlaySound(2, false , 0.5f);
			gameObject.SetActive(false);
			
			EndlessGameControl.gameState = GameState.gameover;
			Mycam.GetComponent<EndlessGameHUD>().GameOverState();
			
		}
	}
}
