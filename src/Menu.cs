/*
 * Runs the menu screens and the level flow. Update turns a left click into a raycast onto buttons,
 * and their ids play menu animations, pick a level, or pause and resume play. FixedUpdate watches
 * the shared static level and, whenever once is false, builds that level through SetLevels. The
 * pair level and once is the hand-off between the two: button handlers and GameStateMessage set
 * level and clear once, and the next FixedUpdate builds the level and sets once again. The
 * level-changing handlers call ClearLevel before clearing once, so the previous ball, goal and
 * sprites are removed first. FixedUpdate also picks music and background by level band.
 */
using UnityEngine;
using System.Collections.Generic;

public class Menu : MonoBehaviour 
{
	public static int highScore = 0;

	/// <summary>
	/// Coins collected in the current attempt; ball increments it and ClearLevel sets it back to 0.
	/// </summary>
	public static int scores;
	/// <summary>
	/// Current level number shared with other scripts: 0 means no level is running, 1 takes the
	/// HowToPlay path, 2 to 24 build a level, and 25 returns to the level list.
	/// </summary>
	public static int level;
	public static int Maxlevel;

	/// <summary>
	/// These three are set just before SetLevels for each level; CoolTimes is also passed along
	/// with the GameBegin message.
	/// </summary>
	public static int CoolTimes;
	public static int ObjectFingers;
	public static int ObjectGold;

	/// <summary>
	/// Set true by SetLevels and cleared by the home, select and level-25 paths; it gates the music
	/// bands and what pause and resume do.
	/// </summary>
	public static bool IsPlaying;
	public static List<int> highScoreList;

	public GameObject HowToPlay;

	public ButtonDefine buttonPressed;
	public GameObject EntireMenuAnimations;
	public GameObject PauseBtn;
	public GameObject LevelsListBtn;

	public GameObject ball;
	public GameObject goal;

	public GameObject GameLevels;

	public GameObject SummaryList;
	/// <summary>
	/// FixedUpdate indexes entries 0 to 4, so this list needs at least five backgrounds.
	/// </summary>
	public List<GameObject> BgPic;

	public GameObject PauseBtn_SoundOn;
	public GameObject PauseBtn_SoundOff;


	/// <summary>
	/// Shows the summary panel with its animation, sets hud.Summary and disables the GLDraw
	/// component on this object.
	/// </summary>
	private void Summary()
	{
		SummaryList.SetActive(true);
		SummaryList.animation.Play("Summary");
		hud.Summary = true;

		GetComponent<GLDraw>().enabled = false;
	}


	/// <summary>
	/// False means FixedUpdate still has to build the level for the current value of level; true
	/// stops it from building again on the next step.
	/// </summary>
	private bool once = false;
	private bool pause = false;


	/// <summary>
	/// The Level_&lt;n&gt; child activated for the current level; ClearLevel uses it to reset its
	/// pieces and hide it.
	/// </summary>
	private GameObject CurrGameLevel;

	private Vector3 Currballpos;
	private Vector3 Currgoalpos;

	/// <summary>
	/// Ball and goal instances spawned by SetLevels; ClearLevel hides them and destroys them after
	/// a delay.
	/// </summary>
	private GameObject TempGoal;
	private GameObject TempBall;



	/// <summary>
	/// Builds the level named by level: activates its child object, spawns the ball and goal at
	/// that child's marker positions, enables drawing, sends GameBegin and marks play as started.
	/// </summary>
	private void SetLevels()
	{
		GLDraw.Count_fingers = 0;

		// Requires a child named Level_<level>, for example "Level_7" for level 7; if it is
		// missing, FindChild returns null and reading .gameObject throws.
		CurrGameLevel = GameLevels.transform.FindChild ("Level_"+level).gameObject;

		CurrGameLevel.SetActive (true);

		Currballpos = CurrGameLevel.transform.FindChild ("Ball_Start_Position").transform.position;
		Currgoalpos = CurrGameLevel.transform.FindChild ("Goal_Position").transform.position;

		TempBall = (GameObject)GameObject.Instantiate (ball, Currballpos, Quaternion.identity);
		TempGoal = (GameObject)GameObject.Instantiate (goal, Currgoalpos, Quaternion.identity);


		GetComponent<GLDraw> ().enabled = true;

		// SendMessage reaches every component on this GameObject that has a GameBegin method,
		// passing CoolTimes.
		gameObject.SendMessage ("GameBegin", CoolTimes);

		// Without this, the next FixedUpdate would spawn a second ball and goal for the same
		// level.
		once = true;


		IsPlaying = true;
	}


	/// <summary>
	/// True while the start screen is showing; the home handlers play LevelAndEndlessToStart only
	/// when it is false, so the animation is not replayed.
	/// </summary>
	private bool IsMainNow = false;



	/// <summary>
	/// Undoes SetLevels and restores the level's pieces. It resets score and finger count, resets
	/// coin, bubble and Laser children, deletes SpritePrefab-tagged objects, removes the ball and
	/// goal, hides the summary and deactivates the level object.
	/// </summary>
	private void ClearLevel()
	{
		GLDraw.Count_fingers = 0;

		scores = 0;

		if( CurrGameLevel != null )
		{
			// Only direct children of the level object are checked by name, and nothing is reset
			// when level is 0. A child named coin has its first child reactivated, while bubble
			// and Laser children get their Restart.
			for( int i = 0; i < CurrGameLevel.transform.childCount; i++ )
			{
				if( CurrGameLevel.transform.GetChild (i).name == "coin" )
				{
					if( level != 0 )
						CurrGameLevel.transform.GetChild (i).gameObject.transform.GetChild(0).gameObject.SetActive(true);
				}
				if( CurrGameLevel.transform.GetChild (i).name == "bubble" )
				{
					if( level != 0 )
						CurrGameLevel.transform.GetChild (i).GetComponent<bubble>().Restart();
				}
				if( CurrGameLevel.transform.GetChild (i).name == "Laser" )
				{
					if( level != 0 )
						CurrGameLevel.transform.GetChild (i).GetComponent<LaserControl>().Restart();
				}
			}
		}


		// Removes every object in the scene tagged SpritePrefab, not only those under the current
		// level.
		GameObject[] gos = GameObject.FindGameObjectsWithTag("SpritePrefab");
		
		foreach(GameObject go in gos)
		{
			GameObject.Destroy(go) ;
		}

		hud.Summary = false;

		// Deactivating first hides the goal and ball right away, and Destroy removes them one
		// second later.
		if( TempGoal != null )
		{
			TempGoal.SetActive( false );

			GameObject.Destroy (TempGoal, 1f);
		}
		
		if( TempBall != null )
		{
			TempBall.SetActive( false );

			GameObject.Destroy (TempBall, 1f);
		}

		hud.gameStarted = false;

		SummaryList.SetActive(false);

		GLDraw.Count_fingers = 0;

		GetComponent<GLDraw>().enabled = false;

		if( CurrGameLevel != null )
		{
			CurrGameLevel.SetActive( false );
		}
	}



	public GameObject SoundGenerater;

	private SoundManager soundScript;

	/// <summary>
	/// Level for which the band check last ran; Start sets it to -1 so the first FixedUpdate sees a
	/// change.
	/// </summary>
	private int MusicLevel;

	/// <summary>
	/// True means the band for the current level has not been applied yet; false means it has.
	/// </summary>
	private bool MusicOnce;

	/// <summary>
	/// Starts with no level running, on the start screen, with the level count fixed at 36, and
	/// requests sound 6.
	/// </summary>
	private void Start()
	{
		level = 0;

		Maxlevel = 36;

		IsMainNow = true;


		MusicLevel = -1;
		MusicOnce = true;


		soundScript = SoundGenerater.GetComponent <SoundManager>();

		soundScript.PlaySound (6, true, 0.5f);
	}


	private bool Pause_SoundBool = true;


	/// <summary>
	/// Receives state strings by SendMessage; ball sends "finished" when it reaches the goal.
	/// "finished" and "TimesUp" both show the summary, while "restart" only clears once, so the
	/// next FixedUpdate rebuilds without ClearLevel.
	/// </summary>
	public void GameStateMessage(string state)
	{
		if (state == "finished")
		{
			Summary();

			hud.gameStarted = false;
		}

		if (state == "restart") 
		{
			once = false;
		}
		
		if (state == "TimesUp") 
		{
			Summary();
			
			hud.gameStarted = false;
		}
	}



	/// <summary>
	/// Unity does not call FixedUpdate while Time.timeScale is 0, so pausing freezes both the music
	/// switch and the building of levels.
	/// </summary>
	private void FixedUpdate()
	{
		// A change of level reopens the band check. For example, going from 5 to 6 sets MusicOnce
		// true, and the 6-to-10 band below then plays sound 4, stops 3, 5 and 6 and shows
		// BgPic[1].
		if( MusicLevel != level )
		{
			MusicLevel = level;
			MusicOnce = true;
		}


		// The bands cover levels up to 25 and are applied once per level while playing or while
		// the summary shows. Levels 0 to 5 use sound 3 with BgPic[0], 6 to 10 use sound 4 with
		// BgPic[1], and 11 to 15, 16 to 19 and 20 to 25 use sound 5 with BgPic[2], [3] and [4].
		if( IsPlaying || hud.Summary )
		{
			if( level <= 5 && MusicOnce )
			{
				soundScript.PlaySound (3, true, 0.5f);

				soundScript.StopPlayThisSound(4);

				soundScript.StopPlayThisSound(5);

				soundScript.StopPlayThisSound(6);

				BgPic[0].SetActive(true);
				BgPic[1].SetActive(false);
				BgPic[2].SetActive(false);
				BgPic[3].SetActive(false);
				BgPic[4].SetActive(false);

				
				MusicOnce = false;
			}
			
			if( level > 5 && level <= 10 && MusicOnce )
			{
				soundScript.PlaySound (4, true, 0.5f);
				
				soundScript.StopPlayThisSound(3);
				
				soundScript.StopPlayThisSound(5);
				
				soundScript.StopPlayThisSound(6);

				BgPic[0].SetActive(false);
				BgPic[1].SetActive(true);
				BgPic[2].SetActive(false);
				BgPic[3].SetActive(false);
				BgPic[4].SetActive(false);

				
				MusicOnce = false;
			}
			
			if( level > 10 && level <= 15 && MusicOnce )
			{
				soundScript.PlaySound (5, true, 0.5f);
				
				soundScript.StopPlayThisSound(3);
				
				soundScript.StopPlayThisSound(4);
				
				soundScript.StopPlayThisSound(6);

				BgPic[0].SetActive(false);
				BgPic[1].SetActive(false);
				BgPic[2].SetActive(true);
				BgPic[3].SetActive(false);
				BgPic[4].SetActive(false);

				
				MusicOnce = false;
			}
			
			if( level > 15 && level < 20 && MusicOnce )
			{
				soundScript.PlaySound (5, true, 0.5f);
				
				soundScript.StopPlayThisSound(3);
				
				soundScript.StopPlayThisSound(4);
				
				soundScript.StopPlayThisSound(6);

				BgPic[0].SetActive(false);
				BgPic[1].SetActive(false);
				BgPic[2].SetActive(false);
				BgPic[3].SetActive(true);
				BgPic[4].SetActive(false);

				
				MusicOnce = false;
			}
			
			// Levels above 25 match no band, so for them the music and background stay as they
			// were.
			if( level >= 20 && level <= 25 && MusicOnce )
			{
				soundScript.PlaySound (5, true, 0.5f);
				
				soundScript.StopPlayThisSound(3);
				
				soundScript.StopPlayThisSound(4);
				
				soundScript.StopPlayThisSound(6);

				BgPic[0].SetActive(false);
				BgPic[1].SetActive(false);
				BgPic[2].SetActive(false);
				BgPic[3].SetActive(false);
				BgPic[4].SetActive(true);
				
				MusicOnce = false;
			}
		}
		else
		{
			// Once a band has been applied, leaving play switches back to sound 6 and hides all
			// backgrounds. Setting MusicOnce true makes this happen only once.
			if( MusicOnce == false )
			{
				soundScript.PlaySound (6, true, 0.5f);
				
				soundScript.StopPlayThisSound(3);
				
				soundScript.StopPlayThisSound(4);
				
				soundScript.StopPlayThisSound(5);

				BgPic[0].SetActive(false);
				BgPic[1].SetActive(false);
				BgPic[2].SetActive(false);
				BgPic[3].SetActive(false);
				BgPic[4].SetActive(false);
				
				MusicOnce = true;
			}
		}


		// Level 100 only sets once and builds nothing.
		if (level == 100 && once==false) 
		{	
			
			once=true;
		}
		
		// Level 1 spawns nothing here: it shows HowToPlay and activates the level object, and the
		// HowToPlay button in Update later calls SetLevels with its own settings.
		if (level == 1 && once==false) 
		{		
			HowToPlay.SetActive(true);
			
			once=true;

			CurrGameLevel = GameLevels.transform.FindChild ("Level_"+level).gameObject;
			
			CurrGameLevel.SetActive (true);
		}

		// Levels 2 to 24 each use 10 fingers and CoolTimes 50, with ObjectGold set per level (for
		// example 4 on level 10 and 9 on level 20), and then call SetLevels.
		if (level == 2 && once==false) 
		{		
			ObjectFingers = 10;
			ObjectGold = 0;
			CoolTimes = 50;
			
			SetLevels();
		}

		if (level == 3 && once==false) 
		{		
			ObjectFingers = 10;
			ObjectGold = 0;
			CoolTimes = 50;
			
			SetLevels();
		}

		if (level == 4 && once==false) 
		{		
			ObjectFingers = 10;
			ObjectGold = 1;
			CoolTimes = 50;
			
			SetLevels();
		}


		if (level == 5 && once==false) 
		{		
			ObjectFingers = 10;
			ObjectGold = 0;
			CoolTimes = 50;
			
			SetLevels();
		}

		if (level == 6 && once==false) 
		{		
			ObjectFingers = 10;
			ObjectGold = 3;
			CoolTimes = 50;
			
			SetLevels();
		}

		if (level == 7 && once==false) 
		{		
			ObjectFingers = 10;
			ObjectGold = 3;
			CoolTimes = 50;
			
			SetLevels();
		}

		if (level == 8 && once==false) 
		{		
			ObjectFingers = 10;
			ObjectGold = 3;
			CoolTimes = 50;
			
			SetLevels();
		}


		if (level == 9 && once==false) 
		{		
			ObjectFingers = 10;
			ObjectGold = 3;
			CoolTimes = 50;
			
			SetLevels();
		}

		if (level == 10 && once==false) 
		{		
			ObjectFingers = 10;
			ObjectGold = 4;
			CoolTimes = 50;
			
			SetLevels();
		}

		if (level == 11 && once==false) 
		{		
			ObjectFingers = 10;
			ObjectGold = 3;
			CoolTimes = 50;
			
			SetLevels();
		}

		if (level == 12 && once==false) 
		{		
			ObjectFingers = 10;
			ObjectGold = 3;
			CoolTimes = 50;
			
			SetLevels();
		}


		if (level == 13 && once==false) 
		{		
			ObjectFingers = 10;
			ObjectGold = 3;
			CoolTimes = 50;
			
			SetLevels();
		}

		if (level == 14 && once==false) 
		{		
			ObjectFingers = 10;
			ObjectGold = 3;
			CoolTimes = 50;
			
			SetLevels();
		}

		if (level == 15 && once==false) 
		{		
			ObjectFingers = 10;
			ObjectGold = 6;
			CoolTimes = 50;
			
			SetLevels();
		}

		if (level == 16 && once==false) 
		{		
			ObjectFingers = 10;
			ObjectGold = 6;
			CoolTimes = 50;
			
			SetLevels();
		}

		if (level == 17 && once==false) 
		{		
			ObjectFingers = 10;
			ObjectGold = 3;
			CoolTimes = 50;
			
			SetLevels();
		}

		if (level == 18 && once==false) 
		{		
			ObjectFingers = 10;
			ObjectGold = 3;
			CoolTimes = 50;
			
			SetLevels();
		}

		if (level == 19 && once==false) 
		{		
			ObjectFingers = 10;
			ObjectGold = 3;
			CoolTimes = 50;
			
			SetLevels();
		}

		if (level == 20 && once==false) 
		{		
			ObjectFingers = 10;
			ObjectGold = 9;
			CoolTimes = 50;
			
			SetLevels();
		}

		if (level == 21 && once==false) 
		{		
			ObjectFingers = 10;
			ObjectGold = 3;
			CoolTimes = 50;
			
			SetLevels();
		}

		if (level == 22 && once==false) 
		{		
			ObjectFingers = 10;
			ObjectGold = 0;
			CoolTimes = 50;
			
			SetLevels();
		}

		if (level == 23 && once==false) 
		{		
			ObjectFingers = 10;
			ObjectGold = 0;
			CoolTimes = 50;
			
			SetLevels();
		}

		if (level == 24 && once==false) 
		{		
			ObjectFingers = 10;
			ObjectGold = 0;
			CoolTimes = 50;
			
			SetLevels();
		}

		// Level 25 builds no level. It ends play, slides the menu with LeftToRightB, clears the
		// previous level and shows the level list, so advancing past level 24 lands on level
		// selection.
		if (level == 25 && once==false) 
		{
			IsPlaying = false;



			soundScript.PlaySound (1, false, 1.0f);

			IsMainNow = false;

			EntireMenuAnimations.animation.Play("LeftToRightB");
			
			ClearLevel ();
			
			LevelsListBtn.SetActive(true);
			
			once=true;
		}
	}
	
	/// <summary>
	/// Handles at most one left-button press per frame; Update keeps running while Time.timeScale
	/// is 0, so the pause buttons still respond.
	/// </summary>
	private void Update () 
	{	
		if(Input.GetMouseButtonDown(0))
		{

			Vector2 pos = Input.mousePosition;
			// Converts the click to world coordinates on this object's camera.
			Vector3 wp = camera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));
			
			RaycastHit2D hit;

			// While paused, only buttons on the Pause layer can be hit; otherwise the Main, Levels
			// and Summary layers are searched.
			if( pause == true )
			{
				hit = Physics2D.Raycast(new Vector2(wp.x, wp.y),  new Vector2(0,0), Mathf.Infinity, 1 << LayerMask.NameToLayer("Pause"));
			}
			else
			{
				// With a zero direction, the cast reports only a collider that lies under the
				// click point.
				hit = Physics2D.Raycast(new Vector2(wp.x, wp.y),  new Vector2(0,0), Mathf.Infinity, 1 << LayerMask.NameToLayer("Main") | 1 << LayerMask.NameToLayer("Levels") | 1 << LayerMask.NameToLayer("Summary") );
			}
			
			if (hit)
			{
				// Hits without a ButtonDefine are ignored. The checks below are separate ifs on id
				// (and on who for level buttons), not an else chain.
				if(hit.collider.gameObject.GetComponent<ButtonDefine>() != null)
				{
					buttonPressed = hit.collider.gameObject.GetComponent<ButtonDefine>();


					if( pause == false )
					{
						if(buttonPressed.id == "Play")
						{
							soundScript.PlaySound (1, false, 1.0f);

							IsMainNow = false;
							EntireMenuAnimations.animation.Play("StartToLevelAndEndless");
						}


						if(buttonPressed.id == "Quit")
						{
							soundScript.PlaySound (1, false, 1.0f);

							Application.Quit();
						}
						
						if(buttonPressed.id == "Select_Levels")
						{

							soundScript.PlaySound (1, false, 1.0f);

							IsMainNow = false;
							EntireMenuAnimations.animation.Play ("LevelAndEndlesToLevels");
						}

						if(buttonPressed.id == "Endless_Level")
						{

							soundScript.PlaySound (1, false, 1.0f);

							IsMainNow = false;
							Loading.LoadScene = 2;
							level = 0;
							Application.LoadLevel("LoadingScene");
						}
						
						if(buttonPressed.id == "LevelsToUp")
						{

							soundScript.PlaySound (1, false, 1.0f);

							IsMainNow = false;
							EntireMenuAnimations.animation.Play ("LevelsToLevelAndEndles");
						}
						
						if(buttonPressed.id == "LevelsAndEndlessToUp")
						{
							
							soundScript.PlaySound (1, false, 1.0f);
							
							IsMainNow = true;
							EntireMenuAnimations.animation.Play ("LevelAndEndlessToStart");
						}

						if(buttonPressed.id == "LeftToRightA")
						{
							
							soundScript.PlaySound (1, false, 1.0f);

							IsMainNow = false;
							EntireMenuAnimations.animation.Play ("LeftToRightA");
						}

						if(buttonPressed.id == "RightToLeftB")
						{
							
							soundScript.PlaySound (1, false, 1.0f);

							IsMainNow = false;
							EntireMenuAnimations.animation.Play ("RightToLeftB");
						}

						if(buttonPressed.id == "LeftToRightB")
						{
							
							soundScript.PlaySound (1, false, 1.0f);

							IsMainNow = false;
							EntireMenuAnimations.animation.Play ("LeftToRightB");
						}

						if(buttonPressed.id == "Gift")
						{
							
							soundScript.PlaySound (1, false, 1.0f);

							IsMainNow = false;
							EntireMenuAnimations.animation.Play ("RightToLeftC");
						}




						// Level buttons are recognised by who rather than id. Setting level from
						// idLevel and clearing once lets the next FixedUpdate build that level.
						if(buttonPressed.who == "Levels")
						{	
							soundScript.PlaySound (14, false, 0.5f);
							
							LevelsListBtn.SetActive(false);
							
							level = buttonPressed.idLevel;
							
							once = false;

							IsMainNow = false;
						}



						// Completes the level-1 path started in FixedUpdate, using 3 fingers, 0
						// gold and CoolTimes 30 instead of the regular values.
						if(buttonPressed.id == "HowToPlay")
						{	
							soundScript.PlaySound (14, false, 0.5f);

							HowToPlay.SetActive(false);
							
							ObjectFingers = 3;
							ObjectGold = 0;
							CoolTimes = 30;
							
							SetLevels();
						}



						// Pausing always opens the pause panel. Only during play does it also stop
						// hud.gameStarted, clear hud.SummaryPlus when the summary is up, disable
						// GLDraw and set timeScale to 0.
						if(buttonPressed.id == "Pause")
						{
							
							soundScript.PlaySound (1, false, 1.0f);

							if( pause == false )
							{
								PauseBtn.SetActive(true);
								
								pause = true;


								if( IsPlaying == true )
								{
									hud.gameStarted = false;

									if( hud.Summary == true )
									{
										hud.SummaryPlus = false;
									}

									GetComponent<GLDraw>().enabled = false;

									Time.timeScale = 0;
								}
							}
						}
						
						if(buttonPressed.id == "HomeBtn")
						{
							
							soundScript.PlaySound (1, false, 1.0f);
							
							ClearLevel ();
							
							LevelsListBtn.SetActive(true);
							
							// Plays the return animation only when the start screen is not already
							// showing.
							if( IsMainNow == false )
							{
								EntireMenuAnimations.animation.Play ("LevelAndEndlessToStart");
								
								IsMainNow = true;
							}

							IsPlaying = false;
						}



						if(buttonPressed.id == "Summary_SelectLevels")
						{
							soundScript.PlaySound (1, false, 1.0f);
		
							ClearLevel ();
							
							IsMainNow = false;
							
							LevelsListBtn.SetActive(true);

							EntireMenuAnimations.animation.Play ("RightToLeftB");

							IsPlaying = false;
						}



						// ClearLevel runs first, while CurrGameLevel still points at the finished
						// level, and then level advances and wraps at Maxlevel: 36 becomes 1, and
						// 24 becomes 25, which leads back to the level list.
						if(buttonPressed.id == "Summary_NextLevel")
						{
							soundScript.PlaySound (1, false, 1.0f);

							
							IsMainNow = false;
							
							ClearLevel();
							
							if( level < Maxlevel )
								level++;
							else
								level = 1;
							
							once = false;
						}



						if(buttonPressed.id == "Summary_RestartCurrentLevel")
						{
							soundScript.PlaySound (1, false, 1.0f);

							ClearLevel();
							
							once = false;
						}
					}
					else
					{


						// Handlers for the pause layer. Restart resumes time before ClearLevel and
						// clears once to rebuild the same level; when not playing it only closes
						// the panel.
						if(buttonPressed.id == "Pause_Restart")
						{

							soundScript.PlaySound (1, false, 1.0f);

							PauseBtn.SetActive(false);
							
							pause = false;

							if( IsPlaying == true )
							{
								hud.gameStarted = false;

								if( hud.Summary == true )
								{
									hud.SummaryPlus = true;
								}

								GetComponent<GLDraw>().enabled = true;
								
								Time.timeScale = 1;

								ClearLevel();
								
								once = false;
							}
						}

						
						if(buttonPressed.id == "Pause_HomeBtn")
						{
							
							soundScript.PlaySound (1, false, 1.0f);
							
							PauseBtn.SetActive(false);
							
							pause = false;
							
							ClearLevel ();
							
							LevelsListBtn.SetActive(true);
							
							if( IsMainNow == false )
							{
								EntireMenuAnimations.animation.Play ("LevelAndEndlessToStart");
								
								IsMainNow = true;
							}

							if( IsPlaying == true )
							{
								GetComponent<GLDraw>().enabled = false;
								
								Time.timeScale = 1;
								
								IsPlaying = false;
							}
						}




						// Pause_SoundBool true means sound is on. Each press flips it, calls
						// StopSound or ResumeSound, and swaps which of the two sound buttons is
						// visible.
						if(buttonPressed.id == "Pause_Sound")
						{

							soundScript.PlaySound (1, false, 1.0f);

							if( Pause_SoundBool == true )
							{
								soundScript.StopSound();
								
								PauseBtn_SoundOn.SetActive(true);
								PauseBtn_SoundOff.SetActive(false);
								
								Pause_SoundBool = false;






							}
							else
							{
								soundScript.ResumeSound();
								
								PauseBtn_SoundOn.SetActive(false);
								PauseBtn_SoundOff.SetActive(true);
								
								Pause_SoundBool = true;
							}
						}


						// Resuming turns time and drawing back on. If the summary was showing,
						// SummaryPlus is restored and gameStarted stays false; otherwise
						// gameStarted is set again.
						if(buttonPressed.id == "Pause_Back")
						{
							
							soundScript.PlaySound (1, false, 1.0f);
							
							PauseBtn.SetActive(false);
							
							pause = false;

							if( IsPlaying == true )
							{

								if( hud.Summary == true )
								{
									hud.SummaryPlus = true;

									hud.gameStarted = false;
								}
								else
								{
									hud.gameStarted = true;
								}

								GetComponent<GLDraw>().enabled = true;
								
								Time.timeScale = 1;
							}
						}


						
						// Same as the pause-panel home path, except that it slides to the level
						// list with RightToLeftB and does not change IsMainNow.
						if(buttonPressed.id == "Pause_SelectBtn")
						{
							
							soundScript.PlaySound (1, false, 1.0f);
							
							PauseBtn.SetActive(false);
							
							pause = false;
							
							ClearLevel();
							
							LevelsListBtn.SetActive(true);
							
							EntireMenuAnimations.animation.Play("RightToLeftB");

							if( IsPlaying == true )
							{							
								GetComponent<GLDraw>().enabled = false;
								
								Time.timeScale = 1;
								
								IsPlaying = false;
							}
						}
						
					}
				}
			}
		}
	}
}
