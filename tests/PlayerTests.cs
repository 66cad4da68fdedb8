/*
 * Drives the whole game through the Play base class, one scenario per test. Start or OpenMenu
 * brings the game up, Run feeds scripted clicks, waits, drags, hits and moves and returns the
 * event log, and the assertions read that log with Count, Lines and Clock or inspect live objects
 * through Obj and Engine. Many checks match multi-line log fragments, so they also fix the order
 * in which events happen. Saved progress is put into PlayerPrefs before the game is started.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each thing a player does with the game, started as a player starts it.
/// </summary>
public class PlayerTests : Play {
	[Fact]
	public void StartUpBarFillsThenOpensTheMenuWithItsMusic() {
		string bar = Start("wait 1");
		// The newest Mid segment is the one farthest right, and the tail is expected 0.38 units
		// past it.
		float newest = Engine.Objects().Where(go => go.name == "Mid(Clone)").Max(go => go.transform.position.x);
		Assert.Equal(newest + 0.38f, Obj("Tail(Clone)").transform.position.x, 3);
		string all = bar + Run("wait 8");
		// By the end of the wait 24 segments exist, and the last one, at (4.55, -2.09), is logged
		// directly before the Menu scene loads and sound 6 starts looping.
		Assert.Equal(24, Count(all, "created Mid(Clone)"));
		Assert.Contains("created Mid(Clone) at (4.55, -2.09)\nscene Menu loaded\nsound 6 played looping\n", all);
	}

	[Fact]
	public void MenuButtonsClickAndTurnThePages() {
		OpenMenu();
		// Each of the eight clicks plays sound 1, and the animations come out in click order. The
		// first four and the last carry names that differ from the buttons that start them, and
		// the test spells them as the game logs them.
		string pages = Run("click Play", "click Select_Levels", "click LevelsToUp", "click LevelsAndEndlessToUp", "click LeftToRightA", "click RightToLeftB", "click LeftToRightB", "click Gift");
		Assert.Equal(8, Count(pages, "sound 1 played"));
		Assert.Equal(new[] { "StartToLevelAndEndless", "LevelAndEndlesToLevels", "LevelsToLevelAndEndles", "LevelAndEndlessToStart", "LeftToRightA", "RightToLeftB", "LeftToRightB", "RightToLeftC" }, Lines(pages, "animation EntireMenuAnimations "));
		Assert.Contains("animation EntireMenuAnimations LevelAndEndlessToStart", Run("click HomeBtn"));
		// Once back on the start page, a second HomeBtn click starts no animation.
		Assert.DoesNotContain("animation", Run("click HomeBtn"));
		Assert.Contains("quit", Run("click Quit"));
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void LevelListShowsLocksAndStarsFromSavedProgress() {
		string fresh = OpenMenu();
		// A fresh menu shows a lock on every level except level1, and clicking the locked level2
		// plays no sound 14.
		Assert.Equal(35, Count(fresh, "/lock"));
		Assert.DoesNotContain("level1/lock", fresh);
		Assert.DoesNotContain("sound 14", Run("click level2"));
		// The value 2 shows as a two-star rating. The value 4 is what the goal test saves for a
		// newly unlocked level, so level4 is open and clickable but shows no stars. Start reloads
		// the game so the prefs are read.
		PlayerPrefs.SetInt("level3", 2);
		PlayerPrefs.SetInt("level4", 4);
		string saved = Start("wait 9");
		Assert.Contains("shown LevelList/level3/TwoStar", saved);
		Assert.DoesNotContain("level3/lock", saved);
		Assert.DoesNotContain("level4/lock", saved);
		Assert.True(Obj("level4").GetComponent<BoxCollider2D>().enabled);
		Assert.Contains("sound 14 played", Run("click level3"));
	}

	[Fact]
	public void ChosenLevelIsBuiltWithItsCountdownMusicAndBackground() {
		OpenMenu(2);
		string chosen = Run("click level2");
		// Clicking level2 builds the level at once: the ball and goal at fixed spots, the
		// countdown label at 50.00, and the score and level labels.
		foreach (string line in new[] { "sound 14 played", "hidden LevelList", "shown GameLevels/Level_2", "created ball(Clone) at (-6, 3)", "created goal(Clone) at (6, -3)", "label: 50.00", "label: Score: 0", "label: Level: 2" }) {
			Assert.Contains(line, chosen);
		}
		// A tenth of a second later the level music and the first background are on, and the
		// countdown reads 49.90.
		string playing = Run("wait 0.1");
		Assert.Contains("sound 3 played looping", playing);
		Assert.Contains("shown BgPic0", playing);
		Assert.Contains("label: 49.90", playing);
		// Going home through the pause menu, or through the summary after reaching the goal,
		// brings sound 6 back looping.
		Assert.Contains("sound 6 played looping", Run("click Pause", "click Pause_HomeBtn", "wait 0.1"));
		Assert.Contains("sound 6 played looping", Run("click level2", "hit ball(Clone) goal(Clone)", "click HomeBtn", "wait 0.1"));
	}

	[Fact]
	public void LevelOneOpensWithTheTutorialCard() {
		OpenMenu();
		// Level 1 shows the tutorial card and sets up no labels until the card is clicked.
		string card = Run("click level1", "wait 0.1");
		Assert.Contains("shown HowToPlay", card);
		Assert.Contains("shown GameLevels/Level_1", card);
		Assert.DoesNotContain("label:", card);
		string play = Run("click HowToPlay");
		Assert.Contains("hidden HowToPlay", play);
		// After the card is dismissed, the countdown starts at 30 and Menu holds 30, 3 and 0 in
		// CoolTimes, ObjectFingers and ObjectGold.
		Assert.Equal(30f, Clock(play), 0.05);
		Assert.Equal(new[] { 30, 3, 0 }, new[] { Menu.CoolTimes, Menu.ObjectFingers, Menu.ObjectGold });
	}

	[Fact]
	public void DragDrawsALineBodyAndUsesInk() {
		OpenMenu(2);
		Run("click level2");
		// The press is at x 300 and the move, without releasing, is 48 pixels, one world unit.
		// That shrinks the LineDistance bar from 26 by 3.25.
		Engine.SetMouse(new Vector3(300f, 200f), true, true, false);
		Engine.Step();
		Engine.SetMouse(new Vector3(348f, 200f), false, true, false);
		Engine.Step();
		Assert.Equal(26f - 3.25f, Obj("LineDistance").transform.localScale.x, 3);
		Assert.Contains("created SpritePrefab(Clone)", Run("drag 300 200 320 200 340 200 360 200"));
		GameObject line = Obj("SpritePrefab(Clone)");
		Texture2D texture = line.GetComponent<SpriteRenderer>().sprite.texture;
		// The texture is the stroke's pixel span plus 3 pixels on each side. The span counted runs
		// from 320 to 360, giving 40 by 0, so the texture is 46 by 6.
		Assert.Equal(new[] { 40 + 2 * 3, 0 + 2 * 3 }, new[] { texture.width, texture.height });
		Assert.NotNull(line.GetComponent<PolygonCollider2D>());
		// The finished stroke is a physics body with mass 0.3, and GLDraw counts one finished
		// stroke.
		Assert.Equal(0.3f, line.rigidbody2D.mass, 3);
		Assert.Equal(1, GLDraw.Count_fingers);
		// Leaving the level through the pause menu destroys the drawn stroke.
		Assert.Contains("destroyed SpritePrefab(Clone)", Run("click Pause", "click Pause_SelectBtn"));
	}

	[Fact]
	public void LevelObjectsScoreThrowBackAndCarryTheBall() {
		OpenMenu(4);
		Run("click level4", "wait 0.1");
		GameObject ball = Obj("ball(Clone)");
		Vector3 start = ball.transform.position;
		// A coin hit hides the coin, plays sound 7 and adds one to the score.
		string coin = Run("hit ball(Clone) coin");
		Assert.Contains("hidden GameLevels/Level_4/coin/coin\nsound 7 played\n", coin);
		Assert.Contains("label: Score: 1", coin);
		// The ball is moved to (1, 1) before it hits Ding_Collider. The particle is logged at (0,
		// 0) when created but ends at (1, 1), and the ball goes back to where the level placed it.
		string ding = Run("move ball(Clone) 1 1", "hit ball(Clone) Ding_Collider");
		Assert.Contains("animation Camera CameraShake\ncreated particle(Clone) at (0, 0)\nsound 0 played\n", ding);
		Assert.Equal(new Vector3(1f, 1f, 0f), Obj("particle(Clone)").transform.position);
		Assert.Equal(start, ball.transform.position);
		// Dropping to y -9 also sends the ball back to its start.
		Run("move ball(Clone) 0 -9");
		Assert.Equal(start, ball.transform.position);
		Object.Instantiate(Obj("bubble"), new Vector3(3f, -3f, 0f), Quaternion.identity);
		// After the ball touches the bubble, moving the bubble to (2, 2) carries the ball with it.
		// When the bubble then hits Ding_Collider, the ball returns to its start and the bubble to
		// the origin.
		Run("wait 0.02", "hit ball(Clone) bubble", "move bubble 2 2");
		Assert.Equal(new Vector3(2f, 2f, 0f), ball.transform.position);
		Run("hit bubble Ding_Collider");
		Assert.Equal(start, ball.transform.position);
		Assert.Equal(Vector3.zero, Obj("bubble").transform.position);
	}

	[Fact]
	public void LevelObjectsRunLasersFiresWindBonesStarAndRope() {
		OpenMenu(4);
		Run("click level4", "wait 0.1");
		GameObject ball = Obj("ball(Clone)");
		// Inside the laser light the ball's gravity becomes -0.05, and leaving the light restores
		// 1.
		Run("hit ball(Clone) LaserLight");
		Assert.Equal(-0.05f, ball.rigidbody2D.gravityScale);
		Run("leave ball(Clone) LaserLight");
		Assert.Equal(1f, ball.rigidbody2D.gravityScale);
		// Touching MagicFireA hides the ball and moves it to (5, 2). Half a second later a spark
		// appears there and the ball is shown again, each step with sound 15.
		string fire = Run("hit ball(Clone) MagicFireA");
		Assert.Contains("hidden ball(Clone)\ncreated spark(Clone) at (0, 0)\nsound 15 played\n", fire);
		Assert.Equal(new Vector3(5f, 2f, 0f), ball.transform.position);
		Assert.Contains("created spark(Clone) at (5, 2)\nshown ball(Clone)\nsound 15 played\n", Run("wait 0.5"));
		// A stroke touching the wind is pushed upward.
		Run("drag 300 200 320 200 340 200", "hit SpritePrefab(Clone) wind");
		Assert.True(Obj("SpritePrefab(Clone)").rigidbody2D.velocity.y > 0f);
		// Over six seconds the star turns 300 degrees, compared to the nearest whole degree. In
		// the same span the laser switches off and three bones are made and three removed, while a
		// bone found afterwards is partly faded.
		float turned = Obj("Star").transform.rotation.eulerAngles.z;
		string later = Run("wait 6");
		Assert.Equal(turned + 300f, Obj("Star").transform.rotation.eulerAngles.z, 0);
		Assert.Contains("hidden GameLevels/Level_4/Laser/LaserLight", later);
		Assert.Equal(3, Count(later, "created Bone(Clone)"));
		Assert.Equal(3, Count(later, "destroyed Bone(Clone)"));
		Assert.True(Obj("Bone(Clone)").GetComponent<SpriteRenderer>().color.a < 1f);
		// Moving the box moves the first point of the rope's line to (1, 1).
		Run("move box 1 1");
		Assert.Equal(new Vector3(1f, 1f, 0f), Obj("Rope").GetComponent<LineRenderer>().positions[0]);
	}

	[Fact]
	public void ReachingTheGoalRatesSavesAndUnlocksTheNextLevel() {
		OpenMenu(2);
		string goal = Run("click level2", "hit ball(Clone) goal(Clone)");
		// Reaching the goal logs the goal animation, the summary, the hiding of the ball and sound
		// 2, in exactly this order.
		Assert.Contains("animation ball(Clone) goal\nshown SummaryList\nanimation SummaryList Summary\nhidden ball(Clone)\nsound 2 played\n", goal);
		string summary = Run("wait 1.1");
		// After 1.1 seconds the summary fills in, level2 is saved as 2, and level3 is unlocked and
		// saved as 4. StarB appears 0.3 seconds later.
		foreach (string line in new[] { "label: Number of Lines: 0", "label: Gold Earned: 0", "label: Elapsed Seconds: ", "shown SummaryList/Title_Cleared", "sound 11 played", "saved level2 = 2", "hidden LevelList/level3/lock", "saved level3 = 4" }) {
			Assert.Contains(line, summary);
		}
		Assert.Contains("shown SummaryList/StarB", Run("wait 0.3"));
	}

	[Fact]
	public void SummaryButtonsRestartGoOnOrReturnToTheList() {
		OpenMenu(4);
		// The coin is taken in the first run so that the restart can be seen to show it again.
		Run("click level4", "hit ball(Clone) coin", "hit ball(Clone) goal(Clone)", "wait 1.1");
		string restart = Run("click Summary_RestartCurrentLevel", "wait 0.1");
		Assert.Contains("shown GameLevels/Level_4/coin/coin", restart);
		Assert.Contains("created ball(Clone)", restart);
		Run("hit ball(Clone) goal(Clone)", "wait 1.1");
		// Summary_NextLevel moves from level 4 to level 5, and Summary_SelectLevels goes back to
		// the list.
		string next = Run("click Summary_NextLevel", "wait 0.1");
		Assert.Contains("shown GameLevels/Level_5", next);
		Assert.Contains("label: Level: 5", next);
		Run("hit ball(Clone) goal(Clone)", "wait 1.1");
		Assert.Contains("shown LevelList\nanimation EntireMenuAnimations RightToLeftB\n", Run("click Summary_SelectLevels"));
	}

	[Fact]
	public void LevelPauseFreezesPlayAndItsButtonsAct() {
		OpenMenu(2);
		float before = Clock(Run("click level2", "wait 1"));
		// While paused, a second of waiting and a drag update no labels and create nothing.
		string paused = Run("click Pause", "wait 1", "drag 300 200 320 200 340 200");
		Assert.Contains("shown PauseBtn", paused);
		Assert.DoesNotContain("label:", paused);
		Assert.DoesNotContain("created", paused);
		// The paused second is not counted: the countdown is only 0.04 below its reading before
		// the pause.
		Assert.Equal(before - 0.04f, Clock(Run("click Pause_Back")), 0.005);
		string off = Run("click Pause", "click Pause_Sound");
		// Turning sound off mutes 16 sounds and shows the sound-on button in the pause menu.
		Assert.Equal(16, Count(off, " muted\n"));
		Assert.Contains("shown PauseBtn/PauseBtn_SoundOn", off);
		Assert.Contains("sound 3 unmuted", Run("click Pause_Sound"));
		// Restart, home and select from the pause menu each act, and select returns to the list
		// with RightToLeftB.
		Assert.Contains("created ball(Clone)", Run("click Pause_Restart", "wait 0.1"));
		Assert.Contains("animation EntireMenuAnimations LevelAndEndlessToStart", Run("click Pause", "click Pause_HomeBtn"));
		Assert.Contains("shown LevelList\nanimation EntireMenuAnimations RightToLeftB\n", Run("click level2", "click Pause", "click Pause_SelectBtn"));
	}

	[Fact]
	public void EndlessRunClimbsWithTheBall() {
		// The endless scene is reached through LoadingScene, which builds 24 segments. The stored
		// best of 3 is then shown beside a score of 0.
		PlayerPrefs.SetInt("BestScore", 3);
		OpenMenu();
		string run = Run("click Endless_Level", "wait 4");
		Assert.Contains("scene LoadingScene loaded", run);
		Assert.Equal(24, Count(run, "created Mid(Clone)"));
		Assert.Contains("scene EndlessGame loaded", run);
		Assert.Contains("created BgPic(Clone) at (0, 0)", run);
		Assert.Contains("label: Score: 0\nlabel: Best: 3\n", run);
		// Raising the ball by 4 makes the score 4 and lifts the camera to 4. After one more step
		// the background sits at 2, half of the camera's rise.
		Assert.Contains("label: Score: 4", Run("move Ball 0 4"));
		Assert.Equal(4f, Obj("Camera").transform.position.y);
		Run("wait 0.02");
		Assert.Equal(2f, Obj("BgPic(Clone)").transform.position.y);
		Assert.Contains("created SpritePrefab(Clone)", Run("drag 300 200 320 200 340 200"));
	}

	[Fact]
	public void EndlessCrashEndsTheRunAndSummaryRestartStartsANewOne() {
		OpenEndless();
		Run("move Ball 0 5");
		string crash = Run("hit Ball EndlessGame_Collider");
		// A crash at height 5 spawns an explosion at the ball, plays sound 2, hides the ball,
		// starts an iTween on the camera and disables drawing.
		Assert.Contains("created Explore(Clone) at (0, 5)\ncreated particle(Clone) at (0, 0)\nsound 2 played\nhidden Ball\n", crash);
		Assert.NotNull(Obj("Camera").GetComponent<iTween>());
		Assert.False(Obj("Camera").GetComponent<GLDraw>().enabled);
		// The summary shows after 1.1 seconds, and its numbers after another 1.1.
		Assert.Contains("shown Summary_Show", Run("wait 1.1"));
		string numbers = Run("wait 1.1");
		Assert.Contains("label: Number of Lines: 0\nlabel: Score: 5\nlabel: Time: ", numbers);
		// Restarting saves the run's 5 as the new best, brings the ball back, removes the
		// background and returns the camera to (0, 0, -10). The endless clock then counts up
		// again, reading 2 after two seconds.
		string restart = Run("click Pause", "click Back", "click Summary_Restart", "wait 2");
		Assert.Contains("saved BestScore = 5", restart);
		Assert.Contains("shown Ball", restart);
		Assert.Contains("destroyed BgPic(Clone)", restart);
		Assert.Equal(new Vector3(0f, 0f, -10f), Obj("Camera").transform.position);
		Assert.Equal(2f, Clock(restart), 0.05);
		// Once the run has restarted, the summary button is no longer active.
		Assert.Contains("no active object named Summary_Restart", Run("click Summary_Restart"));
	}

	[Fact]
	public void EndlessPauseFreezesTimeAndItsButtonsAct() {
		OpenEndless();
		string paused = Run("click Pause");
		Assert.Contains("shown PauseBtn", paused);
		// While paused the clock stands still, and after Back it gains the full second.
		Assert.Equal(Clock(paused), Clock(Run("wait 1")));
		Assert.Equal(Clock(paused) + 1f, Clock(Run("click Back", "wait 1")), 0.05);
		// Restart from pause resets the clock, so it reads 2 after two seconds.
		Assert.Equal(2f, Clock(Run("click Pause", "click Restart", "wait 2")), 0.05);
		string off = Run("click Pause", "click Sound");
		Assert.Contains("sound 3 muted", off);
		Assert.Contains("shown PauseBtn/PauseBtn_SoundOn", off);
		Assert.Contains("sound 3 unmuted", Run("click Sound"));
		// HomeBtn returns to the menu through LoadingScene and StartLoading.
		string home = Run("click HomeBtn", "wait 4", "wait 9");
		Assert.Contains("scene LoadingScene loaded", home);
		Assert.Contains("scene StartLoading loaded", home);
		Assert.Contains("scene Menu loaded", home);
	}
}
