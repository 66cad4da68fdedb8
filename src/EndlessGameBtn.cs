/*
 * Handles taps for the pause menu and game-over summary. On each click the screen point is
 * converted to world space and raycast; a hit on an object with ButtonDefine is dispatched by its
 * id. Pausing sets time scale to 0 and disables GLDraw; restarting resets the shared score, finger
 * count and game state, then calls the ball, background and control restarts in order; Home loads
 * the loading scene.
 */
using UnityEngine;

public class EndlessGameBtn : MonoBehaviour {//click到的按鈕會顯示是什麼按鈕
	public ButtonDefine buttonPressed;
	
	public GameObject SoundGenerater;
	public GameObject PauseBtn;
	public GameObject PauseBtn_SoundOn;
	public GameObject PauseBtn_SoundOff;
	public GameObject Summary_Show;
	public GameObject MyBall;
	
	SoundManager soundScript;
	
	bool pause;
	bool Pause_SoundBool;
	
	void Start(){
		pause = false;
		Pause_SoundBool = true;
		soundScript = SoundGenerater.GetComponent<SoundManager>();
	}
	
	void Update (){
		if(Input.GetMouseButtonDown(0)){
			Vector2 MousePos = Input.mousePosition;

			// A raycast with zero direction acts as a point test at the tap position.
			Vector3 MouseMapPos = camera.ScreenToWorldPoint(new Vector3(MousePos.x, MousePos.y, 0));
			RaycastHit2D hit;

			if(pause){
				// While paused, only colliders on the Pause layer are hit, so objects behind the
				// menu cannot be pressed.
				hit = Physics2D.Raycast(new Vector2(MouseMapPos.x, MouseMapPos.y), new Vector2(0f, 0f),
												float.PositiveInfinity ,(1 << LayerMask.NameToLayer("Pause")) );}
			else{
				hit = Physics2D.Raycast(new Vector2(MouseMapPos.x, MouseMapPos.y), new Vector2(0f, 0f));
			}
			if( hit ){
				if(hit.collider.gameObject.GetComponent<ButtonDefine>())
				{
					buttonPressed = hit.collider.gameObject.GetComponent<ButtonDefine>(); 
					if(!pause){
						if(buttonPressed.id == "Pause"){
							soundScript.PlaySound(3, false , 1f);
							PauseBtn.SetActive(true);
							// A time scale of 0 halts physics and FixedUpdate, which also freezes
							// the HUD timer.
							Time.timeScale = 0f;
							GetComponent<GLDraw>().enabled = false;
							pause = true;
							GetComponent<EndlessGameHUD>().DisappearTxt();
						}
						if(buttonPressed.id == "Summary_Restart"){
							soundScript.PlaySound(3, false , 1f);
							PauseBtn.SetActive(false);
							pause = false;
							
							// Summary_Restart hides the pause menu in any state but resets the
							// game only after game over.
							if( EndlessGameControl.gameState == GameState.gameover ){
								Time.timeScale = 1f;
								GetComponent<GLDraw>().enabled = true;
								// Checked before score is zeroed so the finished run can still
								// become the best score.
								EndlessGameControl.CheckHighscore();
								EndlessGameControl.score = 0;
								GLDraw.Count_fingers = 0;
								Summary_Show.SetActive(false);
								EndlessGameControl.gameState = GameState.playing;
								// The camera must be back at the origin before
								// EndlessGameBgMaker.Restart, which records its position.
								camera.transform.position = new Vector3(0f,0f,-10f);
								MyBall.GetComponent<EndlessGameBall>().Restart();
								GetComponent<EndlessGameBgMaker>().Restart();
								GetComponent<EndlessGameControl>().StartGame();
							}
						}
					}else{
						if(buttonPressed.id == "Restart"){
							soundScript.PlaySound(3, false , 1f);
							Time.timeScale = 1f;
							GetComponent<GLDraw>().enabled = true;
							EndlessGameControl.CheckHighscore();
							EndlessGameControl.score = 0;
							GLDraw.Count_fingers = 0;
							Summary_Show.SetActive(false);
							EndlessGameControl.gameState = GameState.playing;
							camera.transform.position = new Vector3(0f,0f,-10f);
							MyBall.GetComponent<EndlessGameBall>().Restart();
							GetComponent<EndlessGameBgMaker>().Restart();
							GetComponent<EndlessGameControl>().StartGame();
							
							PauseBtn.SetActive(false);
							pause = false;
						}
						if(buttonPressed.id == "HomeBtn"){
							soundScript.PlaySound(3, false , 1f);
							// Time scale is restored first so the next scene does not start
							// frozen.
							Time.timeScale = 1f;
							Loading.LoadScene = 0;
							Application.LoadLevel("LoadingScene");
						}
						if(buttonPressed.id == "Sound"){
							soundScript.PlaySound(3, false , 1f);
							// Pause_SoundBool tracks whether sound is on; each tap flips it and
							// swaps which of the two sound buttons is shown.
							if(Pause_SoundBool){
								soundScript.StopSound();
								PauseBtn_SoundOn.SetActive(true);
								PauseBtn_SoundOff.SetActive(false);
								Pause_SoundBool = false;
							}else{
								soundScript.ResumeSound();
								PauseBtn_SoundOn.SetActive(false);
								PauseBtn_SoundOff.SetActive(true);
								Pause_SoundBool = true;
							}
						}
						if(buttonPressed.id == "Back"){
							soundScript.PlaySound(1 , false , 1f);
							PauseBtn.SetActive(false);
							pause = false;
							
							// Closing the menu resumes play when the game is running; after game
							// over it only shows the summary text again.
							if(EndlessGameControl.gameState == GameState.playing){
								GetComponent<GLDraw>().enabled = true;
								Time.timeScale = 1f;
							}else{
								GetComponent<EndlessGameHUD>().ShowTxt();
							}
						}
					}
				}
			}
		}
	}
	
	
}
