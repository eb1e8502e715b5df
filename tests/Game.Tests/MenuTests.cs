using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void PlayGameLoadsCharSelect()
	{
		Program.Boot(false);
		Assert.Equal("MainMenu", Engine.Level);
		Engine.Hover(Find("/Buttons/Play Game"));
		Engine.Click();
		Frames(2);
		Assert.Equal("CharSelect", Engine.Level);
		NoExceptions();
	}
}
