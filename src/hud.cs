/*
 * Runs a level countdown and draws the in-game and results GUI. GameBegin sets the end time and
 * FixedUpdate counts down to it; at zero it stops the timer, sends "TimesUp" to the object named
 * Camera and plays sound 13. OnGUI draws the timer, score and level while gameStarted is set. When
 * the static Summary flag is set, OnGUI waits about a second, then shows the results and scores
 * the level once. It shows stars, saves the best result under "level"+N in PlayerPrefs and unlocks
 * the next level. Clearing Summary resets the one-shot flags for the next round.
 */
using UnityEngine;
using System.Collections;

public class hud : MonoBehaviour {
	/// <summary>
	/// Absolute Time.time at which the countdown ends.
	/// </summary>
	private float CoolTimes = 0.0f;	
	/// <summary>
	/// Seconds left; it is updated only while gameStarted, so after the timer stops it keeps the
	/// last value that the summary reads.
	/// </summary>
	private float countTime;
	private float aspect;

	
	public GameObject StarA;
	public GameObject StarB;
	public GameObject StarC;
	public GameObject Title_Cleared; 
	public GameObject Title_Failed; 	
	public GameObject LevelList; 
	public GameObject SummaryBg;
	

	public Font myfont; 
	public Font mySummaryfont; 
	private GUIStyle whiteFont;
	private GUIStyle blackFont;
	private GUIStyle SummaryFont;
	private bool onceA = false;
	private bool onceB = false;
	/// <summary>
	/// These are static, so other classes can read them and every hud shares them; Start resets
	/// gameStarted and Summary but not SummaryPlus.
	/// </summary>
	static public bool SummaryPlus  = false ;

	private float initTime;
	static public bool gameStarted = false;
	static public bool Summary = false;

	//   サウンドの処理
	private GameObject SoundGenerater;
	private SoundManager soundScript;
	
	
	// Use this for initialization
	void Start () {
		gameStarted = false;
		Summary = false;
		whiteFont = new GUIStyle();
		// Scales all sizes to a 480-pixel-tall layout, so at a 720-pixel screen aspect is 1.5 and
		// 32-point text becomes 48.
		aspect = Screen.height / 480.0f;
	    whiteFont.normal.background = null; 
	    whiteFont.normal.textColor = new Color(255.0f,255.0f,255.0f);
	    whiteFont.fontSize = (int)(32.0f*aspect); 
		whiteFont.font = myfont;
		
		blackFont = new GUIStyle();
	    blackFont.normal.background = null; 
	    blackFont.normal.textColor = new Color(0f,0f,0f);
	    blackFont.fontSize = (int)(32.0f*aspect); 
		blackFont.font = myfont;
		
		SummaryFont = new GUIStyle();
	    SummaryFont.normal.background = null; 
	    SummaryFont.normal.textColor = new Color(255.0f,255.0f,255.0f);
	    SummaryFont.fontSize = (int)(35.0f*aspect); 
		SummaryFont.font = mySummaryfont; 
		// The scene must contain an object named Sound that has a SoundManager.
		SoundGenerater = GameObject.Find ("Sound").gameObject;

		soundScript = SoundGenerater.GetComponent<SoundManager>();
	}
	
	 void FixedUpdate () {
		if (gameStarted)
		{
			// For example, GameBegin(30) at Time.time 12 sets CoolTimes to 42, so at Time.time 40
			// this is 2.
			countTime = CoolTimes - Time.time;
			if(countTime <= 0.0)
			{
				gameStarted = false;
				GameObject.Find("Camera").SendMessage("GameStateMessage", "TimesUp");
				soundScript.PlaySound(13,false,1.0f);
			}
		}
	}
	//           カウントダウンを始める処理          //
	public void GameBegin(float newtime)
	{
		gameStarted = true;
		initTime = newtime;
		CoolTimes = newtime + Time.time;
		StarA.SetActive(false);
		StarB.SetActive(false);
		StarC.SetActive(false);
	}
	/// <summary>
	/// After the wait, this reveals the summary text and sets onceA so OnGUI stops starting the
	/// delay.
	/// </summary>
	private IEnumerator Delay(float delaytime){
		yield return new WaitForSeconds(delaytime);
		SummaryPlus = true;
		onceA = true;
	}
	/// <summary>
	/// Stars B and C appear 0.25 s and 0.5 s after star A, so they show one after another.
	/// </summary>
	private IEnumerator DelayShowStarB(GameObject star){
		yield return new WaitForSeconds(0.25f);
		star.SetActive(true);
		star.animation.Play("DemoStar01");
	}
	private IEnumerator DelayShowStarC(GameObject star){
		yield return new WaitForSeconds(0.50f);
		star.SetActive(true);
		star.animation.Play("DemoStar01");
	}
	

	//         各変数を画面に表示          //
	void OnGUI(){
		if (gameStarted)
		{
        	// Each label is drawn twice: a black copy 4*aspect lower, then white on top, which
        	// gives a drop shadow.
        	GUI.Label(new Rect(Screen.width/2 - 50*aspect,4*aspect, 150*aspect, 50*aspect), countTime.ToString("f2"), blackFont);
    	    GUI.Label(new Rect(Screen.width/2 - 50*aspect,0*aspect, 150*aspect, 50*aspect), countTime.ToString("f2"), whiteFont);

			GUI.Label(new Rect(80*aspect,4*aspect, 200*aspect, 50*aspect), "Score: "+ Menu.scores, blackFont);
			GUI.Label(new Rect(80*aspect,0*aspect, 200*aspect, 50*aspect), "Score: "+ Menu.scores, whiteFont);

			GUI.Label(new Rect(Screen.width - 200*aspect,4*aspect, 200*aspect, 50*aspect), "Level: "+ Menu.level, blackFont);
			GUI.Label(new Rect(Screen.width - 200*aspect,0*aspect, 200*aspect, 50*aspect), "Level: "+ Menu.level, whiteFont);
		}
		
		if(Summary)
		{ 
			if(!onceA){
				StartCoroutine( "Delay" , 1.0f ) ;
			}
			if(SummaryPlus){
				GUI.Label(new Rect(Screen.width/2 - 120*aspect,180*aspect, 200*aspect, 50*aspect), "Number of Lines: "+ GLDraw.Count_fingers, SummaryFont); 
				GUI.Label(new Rect(Screen.width/2 - 120*aspect,246*aspect, 200*aspect, 50*aspect), "Gold Earned: "+ Menu.scores, SummaryFont); 
				GUI.Label(new Rect(Screen.width/2 - 120*aspect,320*aspect, 200*aspect, 50*aspect), "Elapsed Seconds: "+ (initTime - countTime).ToString("f2"), SummaryFont);
				
				if(!onceB){
					// The level earns a point for each of these: fewer lines than
					// Menu.ObjectFingers (but not zero), all gold collected, and more than 30% of
					// the time left. For example, with initTime 60 and 25 seconds left, 25 > 18
					// earns a point. Running out of time sets the result to -1.
					int LevelResult = 0;
					
					if(Menu.ObjectFingers > GLDraw.Count_fingers && GLDraw.Count_fingers != 0){
						LevelResult++; 
					}
					if(Menu.ObjectGold - Menu.scores == 0){
						LevelResult++; 
					}
					if(countTime > (initTime*0.3)){ //残り時間が30%より多い時点でクリアしたら 
						LevelResult++; 
					}
					if(countTime <= 0){
						LevelResult = -1;
					}
					
					// A result of 0 still shows the cleared title, but it gives no stars and saves
					// nothing.
					if(LevelResult < 0){
						Title_Failed.SetActive(true);
					}
					else 
					{
						Title_Cleared.SetActive(true);
					}
										
					if(LevelResult == 1){
						StarA.SetActive(true);
						StarA.animation.Play("DemoStar01");
						soundScript.PlaySound(10,false,0.5f);
					}
					if(LevelResult == 2){
						
						StarA.SetActive(true);
						StarA.animation.Play("DemoStar01");
						StartCoroutine( "DelayShowStarB" , StarB  );
						soundScript.PlaySound(11,false,0.5f);
					}
					if(LevelResult == 3){
						
						StarA.SetActive(true);
						StarA.animation.Play("DemoStar01");
						StartCoroutine( "DelayShowStarB" , StarB  );
						StartCoroutine( "DelayShowStarC" , StarC  );
						soundScript.PlaySound(12,false,0.5f);
					}
					
					if(LevelResult > 0){

		 				// The stored value is 0 when the level was never unlocked (the GetInt
		 				// default), 4 when it is unlocked but not yet cleared, and 1 to 3 for the
		 				// best star count.
		 				int SumresultStar = PlayerPrefs.GetInt("level" + Menu.level);
						GameObject item = (LevelList.transform.FindChild("level" + Menu.level )).gameObject;
						// This saves when the result is better, or on the first clear of an
						// unlocked level. For example, stored 4 and result 1 saves 1, while stored
						// 3 and result 2 keeps 3.
						if(LevelResult > SumresultStar || SumresultStar == 4){
							PlayerPrefs.SetInt("level" + Menu.level, LevelResult);

		 					GameObject OneStarShow =  (item.transform.FindChild( "OneStar")).gameObject;
		 					GameObject TwoStarShow =  (item.transform.FindChild( "TwoStar")).gameObject;
		 					GameObject ThreeStarShow =  (item.transform.FindChild( "ThreeStar")).gameObject;
		 				 	OneStarShow.SetActive(false);
		 				 	TwoStarShow.SetActive(false);
		 					ThreeStarShow.SetActive(false);
		 					if ( LevelResult == 1 ){ OneStarShow.SetActive(true); }
		 					if ( LevelResult == 2 ){ TwoStarShow.SetActive(true); }
		 					if ( LevelResult == 3 ){ ThreeStarShow.SetActive(true); }
							PlayerPrefs.SetInt("level" + Menu.level ,LevelResult);
						}
						else
						{
		 					GameObject lockObj =  (item.transform.FindChild( "lock" )).gameObject; 
							lockObj.SetActive(false);     //ロックをオフ
		 					item.GetComponent<BoxCollider2D>().enabled = true;
		
						}
						
						if(Menu.level < Menu.Maxlevel)
						{
							// The next level is unlocked only if it has no key yet; storing 4
							// makes sure its first clear is saved.
							if(PlayerPrefs.GetInt("level" + (Menu.level +1).ToString()) == 0){
		 						item = (LevelList.transform.FindChild("level" + (Menu.level +1).ToString() )).gameObject;
		 						GameObject lockObj =  (item.transform.FindChild( "lock" )).gameObject; 
								lockObj.SetActive(false);     //ロックをオフ
		 						item.GetComponent<BoxCollider2D>().enabled = true;
								PlayerPrefs.SetInt("level" + (Menu.level +1).ToString() , 4);							
							}
						}
						
					
					}
					// Scoring and saving run once per summary, even though OnGUI is called many
					// times.
					onceB = true;
				}

			}
		}
		else
		{
			Title_Cleared.SetActive(false);
			Title_Failed.SetActive(false);
			SummaryPlus = false;
			onceA = false;
			onceB = false;

		}

	}
}
