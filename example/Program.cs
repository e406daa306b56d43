// The start: does the Unity player's part for the game's scripts (scenes, frames, input,
// contacts) and plays one short session, printing what the player would see.
using System;
using System.IO;
using UnityEngine;

public static class Program {
	static void Say (string line) { Console.WriteLine ("> " + line); }

	public static int Main () {
		// The save folder is named after the process id, so runs side by side never share saved
		// data; Application.persistentDataPath points at it, and it is deleted at the end.
		string dir = Path.Combine (Path.GetTempPath (), "game-session-" + Environment.ProcessId);
		Application.persistentDataPath = dir;
		WebServer web = WebServer.Start ();
		// The http_proxy variable now holds the local server's url, so HTTP requests made by code
		// that honours that variable are sent to that server.
		Environment.SetEnvironmentVariable ("http_proxy", web.url);
		Scenes.Register ();

		Host.Launch ();
		Host.Frame ();
		Say ("first launch: language \"" + PlayerPrefs.GetString ("Language") + "\" picked, the menu reloaded");
		Host.Run (2.2f);
		MenuController menu = MenuController.menu;
		Say ("splash gone; main screen shown: " + menu.mainScreen.activeSelf + ", stars " + menu.starsStat.text);
		Host.Run (0.5f);
		Say ("the privacy policy is accepted");
		AndroidDialog.last.answer (AndroidDialogResult.NO);

		Scenes.Hit (GameObject.Find ("play"));
		Host.Run (1.5f);
		Say ("a brick hit play: zone 1 levels shown: " + menu.lelvels1Screen.activeSelf);
		Host.Run (0.3f);
		Scenes.Hit (GameObject.Find ("1"));
		Host.Run (2.5f);
		LBLevel page = menu.LevelsBook.transform.Find ("1").GetComponent<LBLevel> ();
		Say ("a brick hit tile 1: the book shows \"" + page.nameTxt.text + "\": 3 stars for " + page.to3star_int.text
			+ ", 2 for " + page.to2star_int.text + ", 1 for " + page.to1star_int.text + "; record " + page.record_int.text);

		// The centre of the screen is where the open book page puts its play button, so this tap
		// presses it.
		Scenes.Tap (new Vector3 (Screen.width / 2, Screen.height / 2, 0));
		Say ("play tapped: the loading overlay covered the camera at " + DataController.loading.transform.position
			+ " while " + Application.loadedLevelName + " loaded; now hidden: " + !DataController.loading.activeSelf);
		// One more frame after the load lets the new scene's scripts start before
		// GameController.gc is read.
		Host.Frame ();
		GameController gc = GameController.gc;
		Say ("level " + gc.levelNum + " \"" + gc.levelName + "\", zone " + gc.levelZone + ", " + gc.currBullets + " balls");
		// TargetsIn and TargetsOut send the trigger events that report the targets entering and
		// later leaving GameController's box; the targets do not move there by themselves.
		Scenes.TargetsIn ();
		Host.Run (1);
		Scenes.Tap (new Vector3 (Screen.width / 2, Screen.height / 2, 0));
		Host.Run (0.5f);
		Say ("a brick thrown: " + gc.currBullets + " balls left, " + gc.targets + " targets in the box");
		Scenes.TargetsOut ();
		Host.Run (0.5f);
		Say ("the targets left the box: win window shown: " + gc.winWindow.activeSelf + ", stars "
			+ DataController.data.perfectLevels[1] + ", record " + LevelsData.data.Stat[1].record);

		gc.loadMenu ();
		Host.Frame ();
		Host.Run (2.5f);
		// Loading builds the menu scene anew, so the menu and the page are looked up again rather
		// than kept from before.
		menu = MenuController.menu;
		page = menu.LevelsBook.transform.Find ("1").GetComponent<LBLevel> ();
		Say ("home: back on the book at level 1: record " + page.record_int.text + ", attempts " + page.attempts_int.text
			+ ", stars " + menu.starsStat.text);

		for (int i = 0; i < 3; i++) {
			// Escape is held for exactly one frame and then released, so each pass counts as a
			// single press; the 1.5 seconds after it let each screen change settle before the
			// next.
			Input.SetKey (KeyCode.Escape, true);
			Host.Frame ();
			Input.SetKey (KeyCode.Escape, false);
			Host.Run (1.5f);
		}
		Say ("back three times: exit screen shown: " + menu.exitScreen.activeSelf);
		Scenes.Hit (GameObject.Find ("yes"));
		Host.Run (1);
		Directory.Delete (dir, true);
		// The exit code is 0 only when the game asked the host to quit, which is what hitting the
		// exit screen's yes is for.
		return Host.quit ? 0 : 1;
	}
}
