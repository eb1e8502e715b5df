using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine and the scripts' statics as a fresh start leaves them, then
// boots the game as play/ builds it; the log is kept so a test can check that no script threw.
public abstract class GameTest
{
	// The select grid's order (classes by row) and the HUD's portrait for each car.
	protected static readonly string[] cars = { "Banana", "Blue Bison", "Homeless Tom", "Spectre", "Croc", "Kuru Teru", "Kovek", "Union Jack", "BOB" };
	protected static readonly string[] pics = { "bananaPic", "bisonPic", "tomPic", "spectrePic", "crocPic", "kuruPic", "kovecPic", "jackPic", "bobPic" };

	protected readonly StringWriter log = new StringWriter();

	protected GameTest()
	{
		Engine.Reset();
		Main.curMenuState = Main.menuState.mainM;
		CubeScript.isCubeRightMove = CubeScript.isCubeLeftMove = false;
		PauseMenu.paused = false;
		GameTimer.restSeconds = 10;
		Rankings.isRanked = Rankings.isSorted = false;
		FireScript.isSpecialActive = true;
		MainGameGUI.picArray = new int[6];
		SkirmishLoad.id = 0;
		Console.SetError(log);
	}

	protected static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
			Engine.Frame();
	}

	// From the main menu through the car select, as a player would, to a match with car n (1 to 9,
	// in the select grid's order).
	protected static void StartMatch(int car)
	{
		ToCharSelect();
		Pick(car);
	}

	// Main menu to the car select, the mouse over no object.
	protected static void ToCharSelect()
	{
		Program.Boot(false);
		Engine.Hover(Find("/Buttons/Play Game"));
		Engine.Click();
		Frames(2);
		Engine.Hover(null);
	}

	// On the car select screen, picks car n (1 to 9, 10 random).
	protected static void Pick(int car)
	{
		Cell(car);
		Engine.Click();
		Frames(3);
	}

	// The mouse over car-select cell n (1 to 9, 10 random, 11 back), in pixels from the bottom.
	protected static void Cell(int n)
	{
		int row = n > 9 ? 3 : (n - 1) / 3, col = n == 10 ? 2 : n == 11 ? 0 : (n - 1) % 3;
		Engine.MoveMouse(73 + col * 128 + 64, 768 - (219 + row * 128 + 64));
	}

	protected static GameObject Find(string path)
	{
		return GameObject.Find(path);
	}

	protected void NoExceptions()
	{
		Assert.DoesNotContain("Exception", log.ToString());
	}
}
