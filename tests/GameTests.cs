// Plays the game through the example's levels and input lines, as a player would.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GameTests {
	/// <summary>
	/// Console output goes to this writer, so the tests can check the printed ad, sound, vibrate
	/// and URL lines.
	/// </summary>
	private readonly StringWriter output = new StringWriter();

	// Each test starts the program anew on a device without an accelerometer.
	public GameTests () {
		// The engine's classes are static and outlive a test, so the prefs, the accelerometer, the
		// quit flag and the time scale are reset before Host.Start loads Menu.
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		SystemInfo.supportsAccelerometer = false;
		Application.hasQuit = false;
		Time.timeScale = 1f;
		Host.Start();
	}

	private static void Do (params string[] lines) {
		foreach (string line in lines) {
			Host.Step(line);
		}
	}

	private static Vector3 At (string name) {
		// Throws if no active object has that name, as when it was removed.
		return GameObject.Find(name).transform.position;
	}

	private static string Texture (string name) {
		return GameObject.Find(name).GetComponent<GUITexture>().texture.name;
	}

	private static string Text (string name) {
		return GameObject.Find(name).guiText.text;
	}

	private static int Bots () {
		return GameObject.FindGameObjectsWithTag("Finish").Length;
	}

	// Sideways part of the car's heading: below 0 to the left, above 0 to the right.
	private static float Heading () {
		// The forward vector (0, 0, 1) turned by the car's rotation; its x is 0 when the car faces
		// straight ahead.
		return (GameObject.Find("Car").transform.rotation * new Vector3(0f, 0f, 1f)).x;
	}

	// The points of the next frame: a tenth of the distance, 50, and what the pickups gave.
	private static void AssertPoints (int pickups) {
		// Uses the distance from before the frame: z 305 with 20 from pickups expects "Points:
		// 100", since 305 / 10 is 30 in integer division.
		float z = At("Car").z;
		Do("wait 0.02");
		Assert.Equal("Points: " + ((int)z / 10 + 50 + pickups), Text("GUI_Point"));
	}

	// A race to game over: three crashes into the first bot; returns the final points.
	private static int Race () {
		// "wait 2.1" is 105 frames, enough for the first bot, which appears near 2 s; three hits
		// then cost the three lives.
		Do("level gamePlay_1", "wait 2.1", "hit Bot(Clone)", "wait 0.1", "hit Bot(Clone)", "wait 0.1", "hit Bot(Clone)");
		Assert.False(PlayerControl.isAlive);
		return int.Parse(Text("GUI_FinalPoint"));
	}

	private static void SetTable (params int[] scores) {
		// The five high-score keys in rank order; Table reads them back in the same order, with 0
		// for a missing key.
		string[] keys = { "1st", "2nd", "3rd", "4th", "5th" };
		for (int i = 0; i < 5; i++) {
			PlayerPrefs.SetInt(keys[i], scores[i]);
		}
	}

	private static int[] Table () {
		return new[] { PlayerPrefs.GetInt("1st"), PlayerPrefs.GetInt("2nd"), PlayerPrefs.GetInt("3rd"), PlayerPrefs.GetInt("4th"), PlayerPrefs.GetInt("5th") };
	}

	[Fact]
	public void MenuShowsTheBannerAndEscapeTogglesTheExitTable () {
		// The banner comes up with the menu, before any frame has run.
		Assert.Contains("ad: banner YOUR_BANNER_AD_UNIT_ID 320x50 at Top shown", output.ToString());
		Do("wait 0.1");
		Assert.NotEqual(0.6f, At("Play_Button").y);
		Do("press Escape");
		Assert.Equal(0.5f, At("GUI_Exit_Table").y);
		Assert.Equal(new[] { 0.37f, 0.37f, 0.37f }, new[] { At("YES_Button").y, At("NO_Button").y, At("Vote_Button").y });
		float standing = At("Play_Button").y;
		Do("wait 0.3");
		// While the exit table is open the play button stops bobbing, and a second Escape starts
		// it again.
		Assert.Equal(standing, At("Play_Button").y);
		Do("press Escape", "wait 0.1");
		Assert.Equal(1.5f, At("GUI_Exit_Table").y);
		Assert.Equal(1.2f, At("YES_Button").y);
		Assert.NotEqual(standing, At("Play_Button").y);
		Do("level Menu");
		Assert.Contains("ad: banner YOUR_BANNER_AD_UNIT_ID 320x50 at Top destroyed", output.ToString());
	}

	[Fact]
	public void ExitTableVotesAndQuits () {
		// YES_Button stays off screen at y 1.2 until Escape opens the table, so this click is
		// refused and the game goes on.
		Do("click YES_Button");
		Assert.False(Application.hasQuit);
		Do("press Escape", "click Vote_Button", "click YES_Button");
		Assert.Contains("open URL: market://details?id=com.example.racing3d", output.ToString());
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void HoverHighlightsAButtonAndLeaveRestoresIt () {
		Do("hover Play_Button");
		Assert.Equal("onRetry", Texture("Play_Button"));
		Do("leave Play_Button");
		Assert.Equal("retry", Texture("Play_Button"));
		Assert.Equal(0.2f, At("Play_Button").z, 3);
	}

	[Fact]
	public void ResetDeletesTheHighScoresAfterConfirmation () {
		PlayerPrefs.SetInt("1st", 500);
		Do("level HighScore", "click Reset_Button");
		// Reset_Button brings the confirmation table to 0.55 and moves the first score line off
		// screen.
		Assert.Equal(0.55f, At("Reset_Table").y);
		Assert.Equal(1.2f, At("GUI_1").y);
		Do("click YES_Button");
		Assert.Equal(0, PlayerPrefs.GetInt("1st"));
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void RaceStartsWithThreeLivesAndTheHud () {
		Do("level gamePlay_1", "wait 1");
		Assert.Contains("ad: banner YOUR_BANNER_AD_UNIT_ID 320x50 at Top hidden", output.ToString());
		Assert.Equal(new[] { 0.94f, 0.94f, 0.94f }, new[] { At("GUI_Life_1").y, At("GUI_Life_2").y, At("GUI_Life_3").y });
		Assert.True(At("Car").z > 40f);
		Assert.Matches("^Points: [0-9]+$", Text("GUI_Point"));
		Assert.Matches("^Speed: [0-9]+km/h$", Text("GUI_Speed"));
	}

	[Fact]
	public void ArrowsTurnTheCarAndATiltMovesItSideways () {
		Do("level gamePlay_1", "hold LeftArrow", "wait 0.3");
		Assert.True(Heading() < -0.01f);
		Assert.True(At("Car").x < 1000f);
		Do("release LeftArrow", "hold RightArrow", "wait 0.6");
		Assert.True(Heading() > 0.01f);
		Do("release RightArrow", "wait 2");
		Assert.Equal(0f, Heading(), 2);
		// Pausing in the middle of a turn, releasing and resuming lets the heading settle back to
		// straight.
		Do("hold LeftArrow", "wait 0.3", "click GUI_Pause", "release LeftArrow", "press Escape", "wait 2");
		Assert.Equal(0f, Heading(), 2);
		float x = At("Car").x;
		Do("tilt 0.5", "wait 0.2");
		Assert.True(At("Car").x > x + 1f);
	}

	[Fact]
	public void TheRoadBoundsKeepTheCarOnTheRoad () {
		Do("level gamePlay_1", "tilt 1", "wait 2");
		// Full tilt either way stops the car at a bound about 25 units from its start at x 1000.
		Assert.InRange(At("Car").x, 1024f, 1027f);
		Do("tilt -1", "wait 3");
		Assert.InRange(At("Car").x, 972f, 975f);
	}

	[Fact]
	public void PauseButtonAndEscapePauseAndResume () {
		Do("level gamePlay_1", "wait 0.5", "click GUI_Pause");
		float z = At("Car").z;
		Do("wait 1");
		// While paused the car does not move; Escape then resumes, pauses again and resumes.
		Assert.Equal(z, At("Car").z);
		Assert.True(PlayerControl.onPause);
		Assert.Equal(new[] { 0.35f, 0.35f }, new[] { At("GUI_Continue").y, At("GUI_Exit").y });
		Do("press Escape");
		Assert.False(PlayerControl.onPause);
		Assert.Equal(new[] { 1.2f, 1.2f, 0.935f }, new[] { At("GUI_Continue").y, At("GUI_Exit").y, At("GUI_Pause").y });
		Do("press Escape");
		Assert.True(PlayerControl.onPause);
		Assert.Equal(new[] { 0.35f, 1.2f }, new[] { At("GUI_Continue").y, At("GUI_Pause").y });
		Do("press Escape", "wait 0.1");
		Assert.True(At("Car").z > z);
	}

	[Fact]
	public void TrafficComesEveryTwoSecondsAheadButNotWhilePaused () {
		Do("level gamePlay_1", "wait 1.9");
		Assert.Equal(0, Bots());
		Do("wait 0.2");
		Assert.Equal(1, Bots());
		// A bot appears about every 2 s, between 1200 and 4000 ahead of the camera; paused time
		// spawns none and stops the camera's audio.
		Assert.InRange(GameObject.Find("Bot(Clone)").transform.position.z, At("Main Camera").z + 1200f, At("Main Camera").z + 4000f);
		Do("wait 2", "press Escape");
		Assert.Equal(2, Bots());
		Do("wait 4");
		Assert.Equal(2, Bots());
		Assert.False(GameObject.Find("Main Camera").GetComponent<AudioSource>().isPlaying);
		Do("press Escape", "wait 0.1");
		Assert.True(GameObject.Find("Main Camera").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void ThePoolHandsOutNineBotsThenNone () {
		Do("level gamePlay_1", "wait 18.1");
		// At 18.1 s nine bots are out, and the pool gives no more in the next 4 s.
		Assert.Equal(9, Bots());
		Do("wait 4");
		Assert.Equal(9, Bots());
	}

	[Fact]
	public void CrashesCostLivesAndTheThirdEndsTheRace () {
		Do("level gamePlay_1", "wait 2.1", "hit Bot(Clone)", "wait 0.1");
		Assert.Contains("vibrate", output.ToString());
		// A crash vibrates, plays the auCrash placeholder and hides the last visible life icon by
		// moving it to y 1.2.
		Assert.Contains("sound: auCrash", output.ToString());
		Assert.Equal(1.2f, At("GUI_Life_3").y);
		Do("hit Bot(Clone)", "wait 0.1");
		Assert.Equal(1.2f, At("GUI_Life_2").y);
		Assert.True(PlayerControl.isAlive);
		Do("hit Bot(Clone)", "wait 0.1");
		Assert.False(PlayerControl.isAlive);
		// Game over removes all bots and shows the final points at 0.55; with an empty table they
		// are saved as first, so GUI_Top shows gold.
		Assert.Equal(0, Bots());
		Assert.Equal(0.55f, At("GUI_FinalPoint").y);
		Assert.Equal(int.Parse(Text("GUI_FinalPoint")), PlayerPrefs.GetInt("1st"));
		Assert.Equal(0.25f, At("GUI_Top").y);
		Assert.Equal("gold", Texture("GUI_Top"));
		Assert.Contains("drawn gameOver", output.ToString());
	}

	[Fact]
	public void CoinCountsOnceAndLifeGivesALifeBackUpToThree () {
		Do("level gamePlay_1", "pick Coin");
		AssertPoints(20);
		Do("pick Coin");
		AssertPoints(20);
		// A crash, then a life pickup: the points from pickups rise from 20 to 220, the third icon
		// shows again, and Life moves from 2500 to 7500.
		Do("wait 2.1", "hit Bot(Clone)", "pick Life", "wait 0.02");
		AssertPoints(220);
		Assert.Equal(0.94f, At("GUI_Life_3").y);
		Assert.Equal(7500f, At("Life").z);
		// Picking Life at three lives adds none, since three crashes still end the race.
		Do("pick Life", "hit Bot(Clone)", "wait 0.1", "hit Bot(Clone)", "wait 0.1", "hit Bot(Clone)");
		Assert.False(PlayerControl.isAlive);
	}

	[Fact]
	public void ContinueAfterGameOverStartsANewRace () {
		Race();
		// Continue reloads the race with the time scale back at 1, all three lives and the final
		// points hidden.
		Do("click GUI_Continue", "wait 0.1");
		Assert.Equal("gamePlay_1", Application.loadedLevelName);
		Assert.True(PlayerControl.isAlive);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1.2f, At("GUI_FinalPoint").y);
		Assert.Equal(0.94f, At("GUI_Life_3").y);
	}

	[Fact]
	public void SpeedGrowsMoreSlowlyInEachBand () {
		Do("level gamePlay_1", "wait 1");
		// At 1, 3, 6 and 15 s the speed is 9, 25, 35 and 55 km/h, so after the first second it
		// gains 8, then about 3.3, then about 2.2 km/h per second.
		Assert.Equal("Speed: 9km/h", Text("GUI_Speed"));
		Do("wait 2");
		Assert.Equal("Speed: 25km/h", Text("GUI_Speed"));
		Do("wait 3");
		Assert.Equal("Speed: 35km/h", Text("GUI_Speed"));
		Do("wait 9");
		Assert.Equal("Speed: 55km/h", Text("GUI_Speed"));
	}

	[Fact]
	public void TheRankPutsTheScoreIntoTheTopFive () {
		// The test relies on every Race ending with the same points p; each table is set so that p
		// lands at a known rank.
		int p = Race();
		SetTable(p - 1, p - 2, p - 3, p - 4, p - 5);
		Race();
		Assert.Equal(1, PlayerControl.rank);
		Assert.Equal(new[] { p, p - 1, p - 2, p - 3, p - 4 }, Table());
		SetTable(p + 10, p - 1, p - 2, p - 3, p - 4);
		Race();
		Assert.Equal(2, PlayerControl.rank);
		Assert.Equal(new[] { p + 10, p, p - 1, p - 2, p - 3 }, Table());
		SetTable(p + 30, p + 20, p + 10, p - 1, p - 2);
		Race();
		Assert.Equal(3, PlayerControl.rank);
		Assert.Equal(new[] { p + 30, p + 20, p + 10, p, p - 1 }, Table());
		Assert.Equal(0.25f, At("GUI_Top").y);
		SetTable(p + 50, p + 40, p + 30, p + 20, p + 10);
		// rank is static and keeps the last race's value, so it is set to 0 to show that a score
		// below the table leaves it unchanged.
		PlayerControl.rank = 0;
		Race();
		Assert.Equal(0, PlayerControl.rank);
		Assert.Equal(new[] { p + 50, p + 40, p + 30, p + 20, p + 10 }, Table());
		Assert.Equal(1.2f, At("GUI_Top").y);
	}

	[Fact]
	public void TheInterstitialIsShownAtGameOverEveryOtherRace () {
		// count is static; starting it at 0 makes the first race's game over show the interstitial
		// and the second's not.
		PlayerControl.count = 0;
		Race();
		Assert.Contains("ad: interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown", output.ToString());
		// Clears what was printed, so the next check sees only the second race.
		output.GetStringBuilder().Clear();
		Race();
		Assert.DoesNotContain("ad: interstitial", output.ToString());
	}
}
