using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests {
	[Fact]
	public void LaunchPicksTheLanguageOnceWritesDefaultsAndLoadsSavedProgress () {
		Game.Install ();
		Assert.Equal ("en", PlayerPrefs.GetString ("Language"));
		Assert.Contains ("<sound>true</sound>", Game.SavedData);
		Assert.True (MenuController.menu == null);
		Host.Frame ();
		MenuController reloaded = MenuController.menu;
		Host.Frame ();
		Assert.True (reloaded != null && reloaded == MenuController.menu);

		DataController.data.perfectLevels[2] = 2;
		Game.Relaunch ();
		Assert.Equal (2, DataController.data.perfectLevels[2]);
	}
}
