using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Launches the game as the player does, on its own saved data, and reads what it shows.
public static class Game {
	public static readonly WebServer Web = WebServer.Start ();
	static string dir;

	// The game's static fields as a new process has them.
	static readonly Dictionary<FieldInfo, object> statics = typeof (DataController).Assembly.GetTypes ()
		.SelectMany (t => t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where (f => !f.IsLiteral && !f.IsInitOnly).ToDictionary (f => f, f => f.GetValue (null));

	static Game () {
		Scenes.Register ();
		Environment.SetEnvironmentVariable ("http_proxy", Web.url);
	}

	// A new install: no saved data; the first launch picks the language and reloads the menu.
	public static void Install () {
		dir = Path.Combine (Path.GetTempPath (), "game-test-" + Guid.NewGuid ().ToString ("N"));
		Web.online = true;
		Launch ();
		Host.Frame ();
	}

	// Starts the app again on the same saved data; every static starts over, as in a new process.
	public static void Launch () {
		foreach (var field in statics) field.Key.SetValue (null, field.Value);
		Singleton<AndroidInAppPurchaseManager>.instance = new AndroidInAppPurchaseManager ();
		Singleton<AndroidGoogleAnalytics>.instance = new AndroidGoogleAnalytics ();
		AndroidDialog.last = null;
		Application.persistentDataPath = dir;
		Host.Launch ();
	}

	// Installs and waits for the splash to give way to the main screen.
	public static MenuController Menu () {
		Install ();
		Host.Run (2.2f);
		return MenuController.menu;
	}

	// Saves the progress as the game does and launches again to the main screen.
	public static MenuController Relaunch () {
		DataController.data.Save ();
		LevelsData.data.Save ();
		PlayerPrefs.Save ();
		Launch ();
		Host.Run (2.2f);
		return MenuController.menu;
	}

	// Starts a level from the menu as the book's play button does, with its targets in the box.
	public static GameController Level (int n) {
		if (MenuController.menu == null) Menu ();
		DataController.data.showLoading ();
		Application.LoadLevel (Scenes.Code (n));
		Host.Frame ();
		Scenes.TargetsIn ();
		Host.Frame ();
		return GameController.gc;
	}

	public static void Key (KeyCode key) {
		Input.SetKey (key, true);
		Host.Frame ();
		Input.SetKey (key, false);
		Host.Frame ();
	}

	public static void Tap () { Scenes.Tap (new Vector3 (Screen.width / 2, Screen.height / 2, 0)); }

	// A press at one point, a drag to another, and the release.
	public static void Swipe (float dx, float dy) {
		Vector3 from = new Vector3 (400, 240, 0);
		Input.SetMouse (from, false);
		Host.Frame ();
		Input.SetMouse (from, true);
		Host.Frame ();
		Input.SetMouse (from + new Vector3 (dx, dy, 0), true);
		Host.Frame ();
		Input.SetMouse (from + new Vector3 (dx, dy, 0), false);
		Host.Frame ();
	}

	public static bool Shown (string start) { return Host.output.Any (l => l.StartsWith (start)); }

	public static LBLevel Page (int n) { return MenuController.menu.LevelsBook.transform.Find (n.ToString ()).GetComponent<LBLevel> (); }

	// Goes to the book page of a level, as a hit on its tile does.
	public static LBLevel OpenPage (int n) {
		MenuController menu = MenuController.menu;
		GameObject screen = n <= 15 ? menu.lelvels1Screen : (n <= 30 ? menu.lelvels2Screen : menu.lelvels3Screen);
		screen.SetActive (true);
		screen.transform.Find (n.ToString ()).GetComponent<buttonLevel> ().go2LB ();
		Host.Run (2.5f);
		return Page (n);
	}

	public static string SavedData { get { return PlayerPrefs.GetString ("xmlData"); } }
	public static string Dir { get { return dir; } }
}
