/*
 * Drives the game's menus through scripted hover, click, mouse and frame steps, then reads state
 * back from scene objects, static menu fields and Engine's record of drawn items. The tests cover
 * the main menu's highlight, its screen switches and the camera turns they cause, the instruction
 * cube's page order and wrap-around, the car grid and its launch into Skirmish, and the demo
 * picker carried into its arena. Every test ends by calling NoExceptions.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	// Hover a main-menu button (or nothing), click, and run the frames after.
	static void Press(string button, int frames)
	{
		Engine.Hover(button == null ? null : Find("/Buttons/" + button));
		Engine.Click();
		Frames(frames);
	}

	// The y-angle (degrees) that a direction points to.
	static float Yaw(Vector3 v)
	{
		// Atan2(x, z) gives 0 for +z and 90 for +x, within -180 to 180; for example, (0, 0, -1)
		// gives 180.
		return (float)(System.Math.Atan2(v.x, v.z) * 180 / System.Math.PI);
	}

	// The y-angle of the cube's page: the cube lies on its side (x 270), so its up is the page's back.
	static float Page()
	{
		return Yaw(-Find("InstructionCube").transform.up);
	}

	static CubeScript Cube()
	{
		return Find("InstructionCube").GetComponent<CubeScript>();
	}

	static bool Shows(string texture)
	{
		// Matching the suffix with a leading space keeps "ram" from matching a name that merely
		// ends in those letters.
		return Engine.Drawn.Exists(d => d.StartsWith("DrawTexture") && d.EndsWith(" " + texture));
	}

	[Fact]
	public void MainMenuHighlightsAndSwitchesScreens()
	{
		Program.Boot(false);
		Assert.Equal("MainMenu", Engine.Level);
		Transform cam = Find("Main Camera").transform;
		Engine.Hover(Find("/Buttons/Play Game"));
		Frames(1);
		Assert.Equal(Color.red, Find("/Buttons/Play Game").renderer.material.color);
		foreach (string other in new[] { "Instructions", "Credits", "Quit" })
			Assert.Equal(Color.white, Find("/Buttons/" + other).renderer.material.color);

		// A click with nothing hovered must leave both the menu state and the level unchanged.
		Press(null, 2);
		Assert.Equal(Main.menuState.mainM, Main.curMenuState);
		Assert.Equal("MainMenu", Engine.Level);

		Press("Instructions", 30);
		Assert.Equal(Main.menuState.instructions, Main.curMenuState);
		// After 30 frames the camera has started its turn but not finished it. The full turn
		// reaches -120 after 300 frames.
		Assert.InRange(Yaw(cam.forward), -119, -20);
		Frames(270);
		Assert.InRange(Yaw(cam.forward), -121, -119);
		Press("Back", 300);
		Assert.Equal(Main.menuState.mainM, Main.curMenuState);
		Assert.InRange(Yaw(cam.forward), -1, 1);
		Press("Credits", 300);
		Assert.Equal(Main.menuState.credits, Main.curMenuState);
		Assert.InRange(Yaw(cam.forward), 119, 121);
		// The state switches back within one frame, even though the camera would still be turning.
		Press("BackBtn", 1);
		Assert.Equal(Main.menuState.mainM, Main.curMenuState);
		Assert.False(Engine.Quit);

		// The host stops reading input once Quit is set; the stand-in itself runs on.
		Press("Quit", 1);
		Assert.True(Engine.Quit);
		// Play still loads CharSelect after Quit is set.
		Press("Play Game", 2);
		Assert.Equal("CharSelect", Engine.Level);
		NoExceptions();
	}

	[Fact]
	public void InstructionArrowsTurnTheCubesPages()
	{
		Program.Boot(false);
		// The click that opens the instructions reaches the cube too (Instructions has the right
		// arrow's id) but turns no page.
		Press("Instructions", 2);
		Assert.Equal(CubeScript.cubeState.intro, Cube().curCubeState);
		Press("ArrowRight", 1);
		Assert.Equal(CubeScript.cubeState.controls, Cube().curCubeState);
		Frames(400);
		// Pages sit 90 degrees apart: intro at 62, controls at 152, classes at 242 (read as -118)
		// and scoring at 332 (read as -28).
		Assert.InRange(Page(), 151, 153);
		Press("ArrowRight", 1);
		Press("ArrowRight", 1);
		Assert.Equal(CubeScript.cubeState.scoring, Cube().curCubeState);
		Press("ArrowLeft", 1);
		Assert.Equal(CubeScript.cubeState.classes, Cube().curCubeState);
		Press("ArrowLeft", 1);
		Assert.Equal(CubeScript.cubeState.controls, Cube().curCubeState);
		Press("Back", 400);
		Assert.Equal(Main.menuState.mainM, Main.curMenuState);
		// Leaving the instructions keeps the cube on its current page.
		Assert.Equal(CubeScript.cubeState.controls, Cube().curCubeState);
		Assert.InRange(Page(), 151, 153);
		NoExceptions();
	}

	[Fact]
	public void CubeWrapsBetweenScoringAndIntro()
	{
		Program.Boot(false);
		Press("Instructions", 2);
		Press("ArrowLeft", 400);
		Assert.Equal(CubeScript.cubeState.scoring, Cube().curCubeState);
		// Stepping left from intro wraps to scoring: 62 - 90 = -28.
		Assert.InRange(Page(), -29, -27);
		Press("ArrowRight", 400);
		Assert.Equal(CubeScript.cubeState.intro, Cube().curCubeState);
		// 332 + 90 = 422, which reads as 62, so stepping right from scoring lands back on intro.
		Assert.InRange(Page(), 61, 63);
		NoExceptions();
	}

	[Fact]
	public void CarSelectShowsCarsAndStartsTheChosenOne()
	{
		ToCharSelect();
		string[] shown = { "banna", "lightLabel", "ram", "spectre", "mediumLabel", "spread", "kovec", "heavyLabel", "homing" };
		for (int i = 0; i < 3; i++)
		{
			// Cells 1, 4 and 7 should each draw only their own three textures (j / 3 == i). For
			// example, i = 1 expects spectre, mediumLabel and spread.
			Cell(1 + 3 * i);
			Frames(1);
			for (int j = 0; j < 9; j++)
				Assert.Equal(j / 3 == i, Shows(shown[j]));
		}
		Transform car = Find("Kovek").transform;
		float yaw = Yaw(car.forward);
		Frames(30);
		// Kovek turns one degree per frame, so 30 frames add 30 degrees.
		Assert.InRange(Yaw(car.forward) - yaw, 29.9f, 30.1f);

		// Clicking cell 11 returns to MainMenu and removes MainCameraMenu.
		Cell(11);
		Engine.Click();
		Frames(2);
		Assert.Equal("MainMenu", Engine.Level);
		Assert.Null(Find("MainCameraMenu"));
		Press("Play Game", 2);
		Engine.Hover(null);
		Pick(8);
		Assert.Equal("Skirmish", Engine.Level);
		Assert.Equal(8, SkirmishLoad.id);
		Assert.Equal("Union Jack", GameObject.FindWithTag("Player").name);

		// Reset starts the second pick from a fresh boot.
		Engine.Reset();
		ToCharSelect();
		Pick(10);
		Assert.Equal("Skirmish", Engine.Level);
		// Cell 10 is accepted with any car id from 1 to 9.
		Assert.InRange(SkirmishLoad.id, 1, 9);
		Assert.NotNull(GameObject.FindWithTag("Player"));
		NoExceptions();
	}

	[Fact]
	public void DemoPickerSetsTheCarAndSurvivesTheLoad()
	{
		Program.Boot(true);
		Frames(1);
		// The box's title, the label, the toolbar and the Play button.
		foreach (string part in new[] { "SSMB Demo", "Select Car:", "Toolbar", "Play" })
			Assert.Contains(Engine.Drawn, d => d.Contains(part));
		Menu1Script picker = Find("Menu").GetComponent<Menu1Script>();
		Engine.MoveMouse(450, 768 - 90);
		Engine.Click();
		Frames(1);
		// The click at x 450, y 768 - 90 must set CarSelect to 2.
		Assert.Equal(2, picker.CarSelect);
		Engine.MoveMouse(300, 768 - 450);
		Engine.Click();
		Frames(2);
		Assert.Equal("DemoArena", Engine.Level);
		// The same picker instance must survive the level load and keep its choice.
		Assert.Same(picker, Find("Menu").GetComponent<Menu1Script>());
		Assert.Equal(2, picker.CarSelect);
		// It draws nothing in the arena.
		Assert.Empty(Engine.Drawn);
		NoExceptions();
	}
}
