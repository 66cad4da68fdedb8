/*
 * Checks, one branch at a time, the rules behind what the player sees. These cover stroke and ink
 * limits, star and save rules, level bands and wrap-around, coin sound cycling, level reset, and
 * the endless run's background, camera, best score and bounds. Each case is reached through the
 * same Play driver and event log.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that what a player does rests on.
/// </summary>
public class RuleTests : Play {
	[Fact]
	public void GLDrawDropsOnePointStrokesAndStopsInkAtEightUnits() {
		OpenMenu(2);
		Run("click level2");
		// Two drag positions make a one-point stroke, which creates nothing and is not counted.
		Assert.DoesNotContain("created", Run("drag 300 200 320 200"));
		Assert.Equal(0, GLDraw.Count_fingers);
		// Points one world unit (48 pixels) apart: the ninth and later find no ink left.
		Run("drag 100 100 148 100 196 100 244 100 292 100 340 100 388 100 436 100 484 100 532 100 580 100 628 100");
		// The eight kept points span seven gaps of 48 pixels, which is 336, plus 3 pixels on each
		// side, giving 342.
		Assert.Equal(8 * 48 - 48 + 2 * 3, Obj("SpritePrefab(Clone)").GetComponent<SpriteRenderer>().sprite.texture.width);
		Assert.Equal(1, GLDraw.Count_fingers);
	}

	[Fact]
	public void GLDrawPaintsTheStrokeRedOnAClearTexture() {
		OpenMenu(2);
		Run("click level2", "drag 300 200 320 200 340 220");
		Texture2D texture = Obj("SpritePrefab(Clone)").GetComponent<SpriteRenderer>().sprite.texture;
		// The counted span, 320,200 to 340,220, is 20 by 20, and 3 pixels on each side make 26 by
		// 26. Pixel (13, 13) lies on the diagonal stroke and (23, 3) lies off it.
		Assert.Equal(new[] { 26, 26 }, new[] { texture.width, texture.height });
		Color stroke = texture.GetPixel(13, 13), clear = texture.GetPixel(23, 3);
		Assert.Equal(new[] { 1f, 0f, 0f, 1f }, new[] { stroke.r, stroke.g, stroke.b, stroke.a });
		Assert.Equal(0f, clear.a);
	}

	[Theory]
	[InlineData(4, true, 36)]
	[InlineData(2, false, 36)]
	[InlineData(4, false, 0)]
	public void EachRuleAloneEarnsOneStar(int level, bool drawLine, int waitSeconds) {
		// Each row meets just one rating rule, so only StarA shows, with sound 10, and the level
		// saves 1.
		OpenMenu(level);
		Run("click level" + level);
		if (drawLine) Run("drag 300 200 320 200 340 200");
		string summary = Run("wait " + waitSeconds, "hit ball(Clone) goal(Clone)", "wait 1.5");
		Assert.Contains("shown SummaryList/StarA\nanimation SummaryList/StarA DemoStar01\nsound 10 played\n", summary);
		Assert.DoesNotContain("StarB", summary);
		Assert.Contains("saved level" + level + " = 1", summary);
	}

	[Fact]
	public void RunningOutOfTimeFailsAndSavesNothing() {
		OpenMenu(2);
		// Waiting 50.1 seconds runs past the 50.00 countdown, so the level fails with sound 13.
		string failed = Run("click level2", "wait 50.1");
		Assert.Contains("shown SummaryList\nanimation SummaryList Summary\nsound 13 played\n", failed);
		string summary = Run("wait 1.1");
		Assert.Contains("shown SummaryList/Title_Failed", summary);
		Assert.DoesNotContain("Star", summary);
		Assert.DoesNotContain("saved", summary);
	}

	[Fact]
	public void ABetterEarlierRatingAndARatedNextLevelAreKept() {
		// The stored 3 for level2 beats this run's 2, and level3 is already rated, so it is not
		// reset to 4 and nothing is saved.
		PlayerPrefs.SetInt("level2", 3);
		PlayerPrefs.SetInt("level3", 2);
		OpenMenu();
		string summary = Run("click level2", "hit ball(Clone) goal(Clone)", "wait 1.1");
		Assert.Contains("sound 11 played", summary);
		Assert.DoesNotContain("saved", summary);
		Assert.DoesNotContain("level3", summary);
		Assert.True(Obj("level2").transform.FindChild("ThreeStar").gameObject.activeSelf);
	}

	/// <summary>
	/// The rows sit on the edges of each band. Level 5 plays sound 3 with background 0, levels 6 to
	/// 10 sound 4 and background 1, 11 to 15 sound 5 and background 2, 16 to 19 background 3, and
	/// 20 background 4. Exactly one BgPic is shown.
	/// </summary>
	[Theory]
	[InlineData(5, 3, 0)]
	[InlineData(6, 4, 1)]
	[InlineData(10, 4, 1)]
	[InlineData(11, 5, 2)]
	[InlineData(15, 5, 2)]
	[InlineData(16, 5, 3)]
	[InlineData(19, 5, 3)]
	[InlineData(20, 5, 4)]
	public void LevelMusicAndBackgroundFollowTheLevelBands(int level, int sound, int background) {
		OpenMenu(level);
		string play = Run("click level" + level, "wait 0.1");
		Assert.Contains("sound " + sound + " played looping", play);
		Assert.Equal(new[] { background.ToString() }, Lines(play, "shown BgPic"));
	}

	[Fact]
	public void NextLevelAfterTwentyFourReturnsToTheListAndAfterThirtySixWrapsToOne() {
		OpenMenu(24);
		Run("click level24", "hit ball(Clone) goal(Clone)", "wait 1.1");
		string list = Run("click Summary_NextLevel", "wait 0.1");
		Assert.Contains("animation EntireMenuAnimations LeftToRightB", list);
		Assert.Contains("shown LevelList", list);
		Run("click level24", "hit ball(Clone) goal(Clone)", "wait 1.1");
		// Setting Menu.level to Maxlevel makes the next level wrap to level 1, which opens with
		// the tutorial.
		Menu.level = Menu.Maxlevel;
		Assert.Contains("shown HowToPlay\nshown GameLevels/Level_1\n", Run("click Summary_NextLevel", "wait 0.1"));
	}

	[Fact]
	public void CoinSoundsRunSevenToNineThenRepeatAndStopAfterTheNinth() {
		OpenMenu(4);
		Run("click level4");
		GameObject coin = Obj("coin").transform.GetChild(0).gameObject;
		List<string> sounds = new List<string>();
		for (int i = 0; i < 10; i++) {
			// The coin is re-enabled before each hit. The tenth hit plays no sound, so
			// FirstOrDefault yields null.
			coin.SetActive(true);
			sounds.Add(Lines(Run("hit ball(Clone) coin"), "sound ").FirstOrDefault());
		}
		Assert.Equal(new[] { "7", "8", "9", "7", "8", "9", "7", "8", "9", null }, sounds.Select(s => s == null ? null : s.Replace(" played", "")));
	}

	[Fact]
	public void LeavingALevelRestoresItsBubbleAndRestartsItsLaser() {
		OpenMenu(4);
		// Leaving mid-level puts the bubble back at the origin as a trigger in state "out".
		// Re-entering restarts the laser timer, so the laser switches off again within 6.1
		// seconds.
		Run("click level4", "hit ball(Clone) bubble", "move bubble 2 2", "wait 1", "click Pause", "click Pause_SelectBtn");
		GameObject b = Obj("bubble");
		Assert.Equal(Vector3.zero, b.transform.position);
		Assert.True(b.collider2D.isTrigger);
		Assert.Equal("out", bubble.CurrentState);
		Assert.Contains("hidden GameLevels/Level_4/Laser/LaserLight", Run("click level4", "wait 6.1"));
	}

	[Fact]
	public void EndlessBackgroundsSpawnAboveShiftWithTheClimbAndGoFarBelow() {
		string start = OpenEndless();
		Assert.Equal(1, Count(start, "created BgTrees"));
		GameObject first = Obj("BgPic(Clone)");
		// The background moves at half the ball's climb, so 9 gives 4.5. BgTrees appears at 10, a
		// BgPic at 58.95 at 30, and the first one survives at 100 but is destroyed at 101, where
		// Unity's == reports it as null.
		string climb = Run("move Ball 0 9", "wait 0.02");
		Assert.Equal(4.5f, first.transform.position.y);
		Assert.DoesNotContain("created", climb);
		Assert.Contains("created BgTrees", Run("move Ball 0 10", "wait 0.02"));
		Assert.Contains("created BgPic(Clone) at (0, 58.95)", Run("move Ball 0 30", "wait 0.02"));
		Run("move Ball 0 100", "wait 0.02");
		Assert.False(first == null);
		Assert.Contains("destroyed BgPic(Clone)", Run("move Ball 0 101", "wait 0.02"));
		Assert.True(first == null);
	}

	[Fact]
	public void EndlessCameraNeverGoesDownAndTheBestScoreIsKept() {
		PlayerPrefs.SetInt("BestScore", 7);
		OpenEndless();
		// The camera stays at 4 after the ball drops to 2. A score of 4 keeps the stored 7, while
		// 9 replaces it.
		Assert.Contains("label: Score: 4", Run("move Ball 0 4", "move Ball 0 2"));
		Assert.Equal(4f, Obj("Camera").transform.position.y);
		Assert.Contains("saved BestScore = 7", Run("click Pause", "click Restart"));
		Assert.Contains("saved BestScore = 9", Run("move Ball 0 9", "click Pause", "click Restart"));
		Assert.Equal(9, PlayerPrefs.GetInt("BestScore"));
	}

	/// <summary>
	/// The run ends between y -6 and -7 below, and between x 10 and 11 to the right.
	/// </summary>
	[Theory]
	[InlineData(0, -7, true)]
	[InlineData(11, 0, true)]
	[InlineData(0, -6, false)]
	[InlineData(10, 0, false)]
	public void EndlessRunEndsOnceTheBallLeavesTheCameraWindow(int x, int y, bool ends) {
		OpenEndless();
		Assert.Equal(ends, Run("move Ball " + x + " " + y).Contains("hidden Ball"));
	}

	[Fact]
	public void SoundsPlayedWhileSoundIsOffStayMuted() {
		OpenMenu(2);
		Run("click level2", "click Pause", "click Pause_Sound");
		// Sound 1, played while sound is off, stays muted until sound is turned back on.
		Assert.Contains("sound 1 played muted", Run("click Pause_Back"));
		Assert.Contains("sound 3 unmuted", Run("click Pause", "click Pause_Sound"));
	}
}
