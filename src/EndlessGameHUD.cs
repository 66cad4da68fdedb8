/*
 * Draws the in-game timer and scores with OnGUI and a delayed game-over summary. Its flags are
 * static, so GameBegin resets them for every instance; Start and GameStartState call it.
 * GameOverState disables GLDraw and after one second stops the timer and shows the summary panel;
 * a further one-second delay then reveals the line count, score and time. DisappearTxt and ShowTxt
 * let the pause menu hide and restore that summary.
 */
using UnityEngine;
using System.Collections;

public class EndlessGameHUD : MonoBehaviour
{
	public Font myfont;
	public Font mySummaryfont;
	public GameObject Summary_Show;
	
	float countTime;
	float aspect;
	
	GUIStyle whiteFont;
	GUIStyle blackFont;
	GUIStyle SummaryFont;

	static bool gameStarted ;
	static float initTime;
	
	static bool Summary ;
	static bool once;
	
	static bool SummaryPlus ;
	
	/// <summary>
	/// Resetting once and SummaryPlus makes the next game over repeat both delays.
	/// </summary>
	public static void GameBegin(){
		gameStarted = true;
		Summary = false;
		initTime = Time.time;
		SummaryPlus = false;
		once = true;
	}
	
	void Start(){
		whiteFont = new GUIStyle();
		// Sizes scale with screen height against 480: at 960 pixels aspect is 2, so the main fonts
		// become 80 and the summary font 70.
		aspect = Screen.height/480f;
		
		whiteFont.normal.background = null;
		whiteFont.normal.textColor = new Color(255f, 255f, 255f);
		whiteFont.fontSize = (int)(40*aspect);
		whiteFont.font = myfont;
		
		blackFont = new GUIStyle();
		blackFont.normal.background = null;
		blackFont.normal.textColor = new Color(0f, 0f, 0f);
		blackFont.fontSize = (int)(40*aspect);
		blackFont.font = myfont;
		
		
		SummaryFont = new GUIStyle();
		SummaryFont.normal.background = null;
		SummaryFont.normal.textColor = new Color(255f, 255f, 255f);
		SummaryFont.fontSize = (int)(35*aspect);
		SummaryFont.font = mySummaryfont;
		 
		
		Summary_Show.SetActive(false);
		GameBegin();
	}
	
	void FixedUpdate(){
		if(gameStarted){
			// Time.time is scaled time, so the count stops while time scale is 0 and stops for
			// good once gameStarted is cleared.
			countTime = Time.time - initTime;
		}
	}
	
	
	IEnumerator DelaySummary(float delaytime){
		// WaitForSeconds uses scaled time, so the timer keeps running for this second and the wait
		// stalls while time scale is 0.
		yield return new WaitForSeconds(delaytime);
		gameStarted = false;
		Summary = true;
		Summary_Show.SetActive(true);
	}
	
	public void GameOverState(){
		GetComponent<GLDraw>().enabled = false;
		StartCoroutine("DelaySummary",1f);
	}
	
	public void GameStartState(){
		GetComponent<GLDraw>().enabled = true;
		GameBegin();
	}
	
	public void DisappearTxt(){
		Summary = false;
	}
	public void ShowTxt(){
		Summary = true;
	}
	
	IEnumerator Delay(float delaytime){
		yield return new WaitForSeconds(delaytime);
		SummaryPlus = true;
		once = false;
	}
	
	void OnGUI(){
		if(gameStarted){
			// Each label is drawn black and then white 5 units lower, giving a shadow; "f2" shows
			// 12.3456 as 12.35.
			GUI.Label(new Rect(Screen.width/2-50*aspect,10*aspect,150*aspect,50*aspect), countTime.ToString("f2"), blackFont);
			GUI.Label(new Rect(Screen.width/2-50*aspect,15*aspect,150*aspect,50*aspect), countTime.ToString("f2"), whiteFont);
			
			GUI.Label(new Rect(80*aspect,10*aspect,200*aspect,50*aspect), 	"Score: " + EndlessGameControl.score, blackFont);
			GUI.Label(new Rect(80*aspect,15*aspect,200*aspect,50*aspect), 	"Score: " + EndlessGameControl.score, whiteFont);
			
			GUI.Label(new Rect(Screen.width-230*aspect,10*aspect,200*aspect,50*aspect), "Best: " + EndlessGameControl.bestScore, blackFont);
			GUI.Label(new Rect(Screen.width-230*aspect,15*aspect,200*aspect,50*aspect), "Best: " + EndlessGameControl.bestScore, whiteFont);
		}
		if(Summary){
			// Delay clears once after one second, after which no further Delay coroutines are
			// started here and SummaryPlus shows the stats.
			if(once){
				StartCoroutine("Delay", 1f);
			}
			if(SummaryPlus){
				GUI.Label(new Rect(Screen.width/2-120*aspect ,180*aspect,200*aspect,50*aspect), 	"Number of Lines: " + GLDraw.Count_fingers, SummaryFont);
				GUI.Label(new Rect(Screen.width/2-120*aspect ,246*aspect,200*aspect,50*aspect), 	"Score: " + EndlessGameControl.score, SummaryFont);
				GUI.Label(new Rect(Screen.width/2-120*aspect ,320*aspect,200*aspect,50*aspect), 	"Time: " + countTime.ToString("f2") , SummaryFont);
			}
		}
	}
}
