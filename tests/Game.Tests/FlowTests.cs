/*
 * Checks the match flow end to end by booting the game and driving it with simulated mouse, key
 * and fire input through Engine. It then runs frames and reads back what the last frame drew, as
 * text lines in Engine.Drawn. Each drawn line carries the kind of draw, then its rect in
 * Rect.ToString form, then its text or texture name. So helpers pick lines by kind and by a width
 * or height fragment, and cut out the text after the rect. Script fields such as kills and the
 * countdown are set directly to reach a state without playing it out, and a frame or two is run so
 * the scripts act on them.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The match flow as a player meets it: HUD, match timer, pause, results, restart, and the demo's
// phaser.
public class FlowTests : GameTest
{
	/// <summary>
	/// The enemies come in SkirmishLoad's own order, which both the HUD portraits and the EndMatch
	/// slots follow.
	/// </summary>
	static GameObject[] Enemies()
	{
		return Find("Skirmish2").GetComponent<SkirmishLoad>().EnemyArray;
	}

	/// <summary>
	/// Maps a car to its HUD portrait through GameTest's parallel cars and pics arrays, after
	/// stripping the (Clone) suffix; a name not in cars gives index -1 and an
	/// IndexOutOfRangeException.
	/// </summary>
	static string Pic(GameObject car)
	{
		return pics[System.Array.IndexOf(cars, car.name.Replace("(Clone)", ""))];
	}

	// The texts of the last frame's GUI draws of one kind whose rect has this size ("width:92.25,"
	// or "height:161.68)").
	static string[] Drawn(string kind, string size)
	{
		// A line such as "Label (x:10, y:5, width:92.25, height:40) 007" matches kind Label and
		// size "width:92.25,", and the Substring skips the first ')' and the space after it to
		// give "007"; the trailing comma or ')' in size stops 92.25 from also matching 92.255.
		return Engine.Drawn.Where(d => d.StartsWith(kind + " ") && d.Contains(size))
			.Select(d => d.Substring(d.IndexOf(')') + 2)).ToArray();
	}

	// Clicks the middle of the button drawn last frame with this text or texture.
	static void ClickButton(string text)
	{
		// Single throws unless exactly one button drawn last frame ends with this text, so a
		// missing or doubled button fails the test here.
		string drawn = Engine.Drawn.Single(d => d.StartsWith("Button ") && d.EndsWith(") " + text));
		// The first four numbers are the rect's x, y, width and height; GUI rects count y from the
		// top while MoveMouse counts from the bottom, so with Screen.height 768 a rect at y 100
		// and height 40 is clicked at 768 - 120 = 648.
		float[] r = Regex.Matches(drawn, @"-?[\d.]+").Select(m => float.Parse(m.Value, CultureInfo.InvariantCulture)).ToArray();
		Engine.MoveMouse(r[0] + r[2] / 2, Screen.height - (r[1] + r[3] / 2));
		Engine.Click();
		Frames(2);
	}

	/// <summary>
	/// Kills go to the player and to the first enemies in EnemyArray order; the countdown at 0 then
	/// ends the match within the two frames, as the timer test shows by the results window.
	/// </summary>
	static void EndMatch(int player, params int[] enemies)
	{
		GameObject.FindWithTag("MainCamera").GetComponent<MoveScript>().kills = player;
		for (int i = 0; i < enemies.Length; i++)
			Enemies()[i].GetComponent<EnemyScript>().kills = enemies[i];
		Find("Timer").GetComponent<GameTimer>().countDownSeconds = 0;
		Frames(2);
	}

	[Fact]
	public void HudShowsPortraitsKillsSpecialAndTally()
	{
		// With Spectre taken, both other medium cars, Kuru Teru among them, are enemies.
		StartMatch(4);
		GameObject[] enemies = Enemies();
		enemies[2].GetComponent<EnemyScript>().kills = 7;
		enemies[5].GetComponent<EnemyScript>().kills = 12;
		GameObject.FindWithTag("MainCamera").GetComponent<MoveScript>().kills = 4;
		Frames(1);
		Assert.Equal(enemies.Select(Pic), Drawn("DrawTexture", "width:93.09,"));
		// Skip(1) drops the first label of that width, the timer; the rest are each enemy's kills
		// and last the player's, padded to three digits.
		Assert.Equal(new[] { "000", "000", "007", "000", "000", "012", "004" }, Drawn("Label", "width:92.25,").Skip(1));
		Assert.Equal("4", Find("Kills").guiText.text);
		string tally = Find("Tally").guiText.text;
		Assert.StartsWith("Death Match Kill Count \n\nPlayer  kills: 4\n", tally);
		Assert.DoesNotContain("(Clone)", tally);
		foreach (GameObject e in enemies)
		{
			string name = e.name.Replace("(Clone)", "");
			// The tally writes Kuru Teru as Mecha and BOB as Bob, so the expected names are mapped
			// the same way.
			name = name == "Kuru Teru" ? "Mecha" : name == "BOB" ? "Bob" : name;
			Assert.Contains("\n" + name + " kills: " + e.GetComponent<EnemyScript>().kills + "\n", tally);
		}
		Rect bg = Find("Timer").guiTexture.pixelInset;
		Assert.Equal(new float[] { Screen.width / 14, Screen.height / 15 }, new[] { bg.width, bg.height });
		// The special icon reads specialOn while ready; after Return it reads specialOff 30 frames
		// later and specialOn again 220 frames after that.
		Assert.Contains("specialOn", Drawn("DrawTexture", "width:97.52,"));
		Engine.Press(KeyCode.Return);
		Frames(30);
		Assert.Equal(new[] { "specialOff" }, Drawn("DrawTexture", "width:97.52,"));
		Frames(220);
		Assert.Equal(new[] { "specialOn" }, Drawn("DrawTexture", "width:97.52,"));
	}

	[Fact]
	public void TimerCountsDownTurnsRedAndEndsTheMatch()
	{
		StartMatch(2);
		GameTimer timer = Find("Timer").GetComponent<GameTimer>();
		Frames(60);
		Assert.Equal("119", Drawn("Label", "width:92.25,")[0]);
		Assert.Equal(new Color(1, 1, 0), timer.timerStyle.normal.textColor);
		// Set to 32, the display shows 031 two frames on and is still yellow; 60 more frames reach
		// 030, where it turns red.
		timer.countDownSeconds = 32;
		Frames(2);
		Assert.Equal("031", Drawn("Label", "width:92.25,")[0]);
		Assert.Equal(new Color(1, 1, 0), timer.timerStyle.normal.textColor);
		Frames(60);
		Assert.Equal("030", Drawn("Label", "width:92.25,")[0]);
		Assert.Equal(new Color(1, 0, 0), timer.timerStyle.normal.textColor);
		Assert.False(Rankings.isRanked);
		// 1800 more frames run the countdown out to 000; ranking has then happened and the results
		// are drawn in a window.
		Frames(1800);
		Assert.Equal("000", Drawn("Label", "width:92.25,")[0]);
		Assert.True(Rankings.isRanked);
		Assert.Contains(Engine.Drawn, d => d.StartsWith("Window "));
	}

	[Fact]
	public void PauseStopsPlayAndItsButtonsWork()
	{
		StartMatch(3);
		Frames(30);
		Engine.Press(KeyCode.Escape);
		Frames(1);
		Transform enemy = Enemies()[0].transform;
		Vector3 at = enemy.position;
		float time = Time.time;
		// For these 60 paused frames timeScale stays 0, and neither the enemy's position nor
		// Time.time moves.
		Frames(60);
		Assert.True(PauseMenu.paused);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(at, enemy.position);
		Assert.Equal(time, Time.time);
		Assert.Equal(new[] { "resumeBtn", "charBtn", "menuBtn" }, Drawn("Button", "width:206.87,"));
		ClickButton("resumeBtn");
		Frames(30);
		Assert.False(PauseMenu.paused);
		Assert.NotEqual(at, enemy.position);
		Assert.True(Time.time > time);
		// Escape resumes too, though no game time passes while paused.
		Engine.Press(KeyCode.Escape);
		Frames(30);
		Engine.Press(KeyCode.Escape);
		Frames(1);
		Assert.False(PauseMenu.paused);
		Frames(30);

		Engine.Press(KeyCode.Escape);
		Frames(1);
		// Choosing a car from the pause menu must start a match unpaused, timeScale back at 1 and
		// the pause buttons gone.
		ClickButton("charBtn");
		Assert.Equal("CharSelect", Engine.Level);
		Pick(4);
		Assert.Equal("Skirmish", Engine.Level);
		Frames(30);
		Assert.False(PauseMenu.paused);
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(Drawn("Button", "width:206.87,"));

		Engine.Press(KeyCode.Escape);
		Frames(1);
		ClickButton("menuBtn");
		Assert.Equal("MainMenu", Engine.Level);
		Assert.False(PauseMenu.paused);
		NoExceptions();
	}

	[Fact]
	public void ResultsRankTheCarsAndLeadToANewMatch()
	{
		StartMatch(1);
		GameObject[] e = Enemies();
		// Player 3 kills, enemies 0 to 5 get 1, 0, 0, 0, 2, 1: the top three are the player (3),
		// enemy 4 (2) and enemy 0 (1), which stays ahead of enemy 5 on the tie.
		EndMatch(3, 1, 0, 0, 0, 2, 1);
		Assert.Equal(new[] { "bananaPic", Pic(e[4]), Pic(e[0]) }, Drawn("DrawTexture", "height:161.68)"));
		Assert.Equal(new[] { "003", "002", "001" }, Drawn("Label", "width:126.42,"));
		// The you marker is drawn once, at the first-place x of 17.66.
		Assert.Single(Engine.Drawn, d => d.StartsWith("DrawTexture (x:17.66,") && d.EndsWith(") you"));
		Assert.Contains(Engine.Drawn, d => d.EndsWith(") Congratulations!!! You Came in First!!!"));

		ClickButton("charSelectBtn");
		Assert.Equal("CharSelect", Engine.Level);
		Pick(5);
		// In the new match the static restSeconds reads 119 after 60 frames and no results window
		// is left over.
		Frames(60);
		Assert.Equal(119, GameTimer.restSeconds);
		Assert.DoesNotContain(Engine.Drawn, d => d.StartsWith("Window "));
		Find("Timer").GetComponent<GameTimer>().countDownSeconds = 0;
		Frames(2);
		// Leaving the second match's results by menuBtn loads the main menu and clears isRanked.
		ClickButton("menuBtn");
		Assert.Equal("MainMenu", Engine.Level);
		Assert.False(Rankings.isRanked);
		NoExceptions();
	}

	[Fact]
	public void ResultsKeepTiedCarsInOrderWithThePlayerLast()
	{
		StartMatch(1);
		GameObject[] e = Enemies();
		// The light enemies (slots 0 and 4) share the player's portrait: the place is still the player's.
		Rankings r = GameObject.FindWithTag("MainCamera").GetComponent<Rankings>();
		r.tomPic = r.bisonPic = r.bananaPic;
		Frames(1);
		// Kills are player 2 and enemies 4, 2, 0, 2, 0, 0: enemy 0 leads with 4, its portrait
		// bananaPic only by the swap above, then enemies 1 and 3 on 2; the player, also on 2,
		// comes after them in 4th, so no you marker is drawn.
		EndMatch(2, 4, 2, 0, 2, 0, 0);
		Assert.Equal(new[] { "bananaPic", Pic(e[1]), Pic(e[3]) }, Drawn("DrawTexture", "height:161.68)"));
		Assert.Equal(new[] { "004", "002", "002" }, Drawn("Label", "width:126.42,"));
		Assert.DoesNotContain(Engine.Drawn, d => d.EndsWith(") you"));
		Assert.Contains(Engine.Drawn, d => d.EndsWith("Just Missed It, You Placed 4th."));
	}

	[Fact]
	public void NoEnemyLeftLoadsTheMainMenu()
	{
		StartMatch(1);
		Frames(10);
		Assert.Equal("Skirmish", Engine.Level);
		foreach (GameObject enemy in Enemies())
			Object.Destroy(enemy);
		Frames(2);
		Assert.Equal("MainMenu", Engine.Level);
	}

	[Fact]
	public void PhaserSpendsChargesAndRefills()
	{
		// Boot(true) starts the demo, whose Play button leads to DemoArena.
		Program.Boot(true);
		Frames(1);
		ClickButton("Play");
		Assert.Equal("DemoArena", Engine.Level);
		GUITexture bar = Find("PhaserBar").guiTexture;
		Engine.HoldFire(true);
		Frames(5);
		Assert.Equal(5, Beams());
		// The bar follows charges left out of 20 over 256 pixels: 5 spent leaves 15, and 15 / 20 *
		// 256 = 192; at 10 charges it is 128.
		Assert.Equal(192, bar.pixelInset.width);
		// 25 frames held: 20 beams, then none while the charges are at 0.
		Frames(20);
		Assert.Equal(20, Beams());
		Assert.Equal(0, bar.pixelInset.width);
		Engine.HoldFire(false);
		// Two refills in 240 frames.
		Frames(240);
		Assert.Equal(20, Beams());
		Assert.Equal(128, bar.pixelInset.width);
		Engine.HoldFire(true);
		Frames(10);
		Engine.HoldFire(false);
		// Ten held frames spend the 10 refilled charges, one beam each, taking the total to 30.
		Assert.Equal(30, Beams());
		Find("aPlayerCamera").GetComponent<MoveScript>().phaserMode = true;
		// Three refills in 100 frames (one without phaserMode).
		Frames(100);
		// From 0 charges, three refills of 5 give 15, so 192 pixels again.
		Assert.Equal(192, bar.pixelInset.width);
	}

	static int Beams()
	{
		// Counts every live object named Beam(Clone), whichever car fired it.
		return Engine.Objects.Count(o => o.name == "Beam(Clone)");
	}
}
