/*
 * Runs the game's menu scene under a simulated host and checks what the player sees and what
 * persists across restarts: language choice, saved progress, splash, privacy consent, the star
 * total and zone unlocking, thrown bricks, camera navigation, settings toggles, Pro and billing,
 * store links, reset, fullscreen and the debug panels. Each test starts the game through Game
 * (Install, Menu, Level, Relaunch), then advances simulated time with Host.Run or Host.Frame
 * before asserting, because much of the menu reacts after a delay. Input is driven through Scenes
 * and Game helpers. Persisted state is read back through PlayerPrefs, Game.SavedData and the data
 * singletons.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests {
	/// <summary>
	/// Opens the settings screen and waits two seconds so the camera has time to settle there;
	/// callers look up settings buttons by name right after this.
	/// </summary>
	static void ToSettings () {
		Scenes.Hit (GameObject.Find ("settings"));
		Host.Run (2);
	}

	[Fact]
	public void LaunchPicksTheLanguageOnceWritesDefaultsAndLoadsSavedProgress () {
		Game.Install ();
		Assert.Equal ("en", PlayerPrefs.GetString ("Language"));
		Assert.Contains ("<sound>true</sound>", Game.SavedData);
		// Right after Install no menu exists yet. It appears after one frame, and a second frame
		// must keep the same instance rather than build a new one.
		Assert.True (MenuController.menu == null);
		Host.Frame ();
		MenuController reloaded = MenuController.menu;
		Host.Frame ();
		Assert.True (reloaded != null && reloaded == MenuController.menu);

		// A change made to the live data must come back after Relaunch, which shows that progress
		// is written out and read in again.
		DataController.data.perfectLevels[2] = 2;
		Game.Relaunch ();
		Assert.Equal (2, DataController.data.perfectLevels[2]);
	}

	[Theory]
	[InlineData ("ru-RU", "ru")]
	[InlineData ("de-DE", "en")]
	public void TheLanguageComesFromTheSystem (string culture, string language) {
		// The culture is restored in finally so later tests don't inherit it. The language is
		// still read afterwards, so the assertion checks the stored pref, not the live culture.
		// Any culture other than Russian falls back to "en".
		CultureInfo saved = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo (culture);
		try {
			Game.Install ();
		} finally {
			CultureInfo.CurrentCulture = saved;
		}
		Assert.Equal (language, PlayerPrefs.GetString ("Language"));
	}

	[Fact]
	public void ProgressSavedOnQuitSurvivesARestart () {
		GameController gc = Game.Level (1);
		Host.Run (1);
		Scenes.TargetsOut ();
		Host.Frame ();
		// Progress from the finished level has to survive Quit followed by a fresh Launch. Its
		// three stars give the "3/90" total, with one attempt and a record of 0.
		Application.Quit ();
		Game.Launch ();
		Host.Run (2.2f);
		Assert.Equal (3, DataController.data.perfectLevels[1]);
		Assert.Equal (0, LevelsData.data.Stat[1].record);
		Assert.Equal (1, LevelsData.data.Stat[1].attempts);
		Assert.Equal ("3/90", MenuController.menu.starsStat.text);
	}

	[Fact]
	public void TheSplashGivesWayToTheMainScreen () {
		Game.Install ();
		// At one second the splash is still up and the main screen is hidden. By 2.2 seconds the
		// splash is gone and the splashed flag is set.
		Host.Run (1);
		Assert.False (MenuController.menu.mainScreen.activeSelf);
		Assert.NotNull (GameObject.Find ("splash"));
		Host.Run (1.2f);
		Assert.True (MenuController.menu.mainScreen.activeSelf);
		Assert.True (DataController.data.splashed);
		Assert.Null (GameObject.Find ("splash"));
	}

	[Fact]
	public void ThePrivacyPolicyIsFetchedAndAcceptingItStoresConsent () {
		Game.Install ();
		Host.Run (2.6f);
		Assert.True (Game.Shown ("dialog: Privacy Policy | <html><body>Placeholder page for http://"));
		// In this dialog the NO result is the one that stores acceptance and starts analytics.
		// After a relaunch no dialog is shown again.
		AndroidDialog.last.answer (AndroidDialogResult.NO);
		Assert.Equal ("accepted", PlayerPrefs.GetString ("PP"));
		Assert.True (Game.Shown ("analytics: tracking started"));
		Game.Relaunch ();
		Host.Run (1);
		Assert.False (Game.Shown ("dialog:"));
	}

	[Fact]
	public void DecliningThePolicyQuitsAndANetworkErrorShowsNoDialog () {
		Game.Install ();
		Host.Run (2.6f);
		// A YES answer quits without storing consent. When the second install is offline, it logs
		// instead of showing the dialog and still stores nothing.
		AndroidDialog.last.answer (AndroidDialogResult.YES);
		Assert.True (Host.quit);
		Assert.Equal ("", PlayerPrefs.GetString ("PP"));

		Game.Install ();
		Game.Web.online = false;
		Host.Run (2.6f);
		Assert.False (Game.Shown ("dialog:"));
		Assert.True (Game.Shown ("log: "));
		Assert.Equal ("", PlayerPrefs.GetString ("PP"));
	}

	[Fact]
	public void WhatsNewShowsOncePerVersion () {
		Game.Menu ();
		Host.Run (1);
		Assert.False (Game.Shown ("message:"));
		// Setting lastVer to an older version makes the next launch show the notes once. The
		// launch after that shows nothing, because the version has been recorded.
		PlayerPrefs.SetString ("lastVer", "1.0");
		Game.Relaunch ();
		Host.Run (0.4f);
		Assert.True (Game.Shown ("message: Whats new in ver.1.1 | 45 levels in three zones."));
		Game.Relaunch ();
		Host.Run (0.4f);
		Assert.False (Game.Shown ("message:"));
	}

	[Fact]
	public void TheStarTotalCountsEveryZoneAndUnlocksTheNext () {
		Game.Menu ();
		// Ten zone-one levels at 3 stars give 30, plus 2 on index 16 gives 32 of 90. That meets
		// the 30-star zone-one rule but stays below 55, so the zone is 2.
		for (int n = 1; n <= 10; n++) DataController.data.perfectLevels[n] = 3;
		DataController.data.perfectLevels[16] = 2;
		MenuController menu = Game.Relaunch ();
		Assert.Equal ("32/90", menu.starsStat.text);
		Assert.Equal (2, DataController.data.currentZone);
	}

	[Theory]
	[InlineData (29, 0, 1)]
	[InlineData (30, 0, 2)]
	[InlineData (25, 30, 3)]
	public void ZonesUnlockAt30ZoneOneStarsOr55FromZonesOneAndTwo (int zone1, int zone2, int zone) {
		Game.Menu ();
		// Index 0 counts toward zone 1.
		DataController.data.perfectLevels[0] = zone1 % 3;
		for (int n = 1; n <= zone1 / 3; n++) DataController.data.perfectLevels[n] = 3;
		for (int n = 16; n < 16 + zone2 / 2; n++) DataController.data.perfectLevels[n] = 2;
		Game.Relaunch ();
		Assert.Equal (zone, DataController.data.currentZone);
	}

	[Fact]
	public void ABrickIsThrownAtTheTapKnocksOnceAndIsGoneInThreeSeconds () {
		Game.Menu ();
		Game.Tap ();
		GameObject brick = Assert.Single (GameObject.FindGameObjectsWithTag ("snaryad"));
		// The brick must leave fast along z, and it plays a sound on launch.
		Assert.True (brick.rigidbody.velocity.z > 20);
		Assert.True (Game.Shown ("sound: woof"));
		// The collision is delivered directly against the "play" object. Afterwards the collider
		// is a trigger, so later contacts can't knock again. The brick is removed within about
		// three seconds.
		brick.SendMessage ("OnCollisionEnter", new Collision (GameObject.Find ("play")));
		Assert.True (brick.collider.isTrigger);
		Assert.StartsWith ("sound: knock", Host.output.Last ());
		Host.Run (3.1f);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("snaryad"));
	}

	[Fact]
	public void NoBrickOnTheInterfaceWhileSwipingOrTooSoon () {
		MenuController menu = Game.Menu ();
		// With the back button active, a tap at this point counts as the interface and throws
		// nothing, and so does a swipe. Two quick taps then yield only one brick, because the
		// second comes too soon.
		menu.backButton.SetActive (true);
		Scenes.Tap (new Vector3 (67, 448, 0));
		Game.Swipe (100, 0);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("snaryad"));
		Game.Tap ();
		Game.Tap ();
		Assert.Single (GameObject.FindGameObjectsWithTag ("snaryad"));
	}

	[Fact]
	public void NavigationMovesTheCameraToTheScreenThatShowsAndBackReturns () {
		MenuController menu = Game.Menu ();
		ToSettings ();
		// Settings moves the camera target to x = 20, and two seconds are enough to arrive. The
		// first Escape sends it back to 0. The second pulls it to z = -50 and shows the exit
		// screen, where "no" returns to z = 0 without quitting.
		Assert.Equal (20, CameraMover.newX);
		Assert.True (menu.optionsScreen.activeSelf);
		Assert.InRange (Camera.main.transform.position.x, 19.5f, 20.5f);
		Game.Key (KeyCode.Escape);
		Assert.Equal (0, CameraMover.newX);
		Assert.True (menu.followUs.activeSelf);
		Game.Key (KeyCode.Escape);
		Assert.Equal (-50, CameraMover.newZ);
		Host.Run (2);
		Assert.True (menu.exitScreen.activeSelf);
		Scenes.Hit (GameObject.Find ("no"));
		Host.Run (0.6f);
		Assert.Equal (0, CameraMover.newZ);
		Assert.False (Host.quit);
	}

	[Fact]
	public void SoundAndMusicTogglesAreSaved () {
		MenuController menu = Game.Menu ();
		ToSettings ();
		// Muting music updates the flag, the menu volume and the saved data at once. Both mutes
		// must still hold after a relaunch, with the music cross mark shown.
		Scenes.Hit (GameObject.Find ("music"));
		Assert.False (DataController.data.music);
		Assert.Equal (0, menu.audio.volume);
		Scenes.Hit (GameObject.Find ("sound"));
		Assert.Equal (0, gameSounds.data.audio.volume);
		Assert.Contains ("<music>false</music>", Game.SavedData);
		menu = Game.Relaunch ();
		ToSettings ();
		Assert.True (GameObject.Find ("music").GetComponent<buttonSound> ().spriteKrest.gameObject.activeSelf);
		Assert.Equal (0, menu.audio.volume);
		Assert.Equal (0, gameSounds.data.audio.volume);
	}

	[Fact]
	public void TheShadowsToggleIsSavedAndTheLightsFollowIt () {
		MenuController menu = Game.Menu ();
		ToSettings ();
		// Turning shadows off updates the label, the menu light and the save. Lights in both a
		// relaunched menu and a level must then come up without shadows.
		Scenes.Hit (GameObject.Find ("shadows"));
		Assert.Equal ("OFF", GameObject.Find ("state").GetComponent<tk2dTextMesh> ().text);
		Assert.Equal (LightShadows.None, menu.light.shadows);
		Assert.Contains ("<shadow>false</shadow>", Game.SavedData);
		Game.Relaunch ();
		Assert.Equal (LightShadows.None, GameObject.Find ("light").GetComponent<Light> ().shadows);
		Game.Level (1);
		Assert.Equal (LightShadows.None, GameObject.Find ("light").GetComponent<Light> ().shadows);
	}

	[Fact]
	public void ProIsFiveHitsAwayAndUnlocksEveryZone () {
		MenuController menu = Game.Menu ();
		ToSettings ();
		// Each hit is followed by 0.6 seconds of waiting. Five such hits activate Pro, which also
		// raises the zone to 3 and is saved.
		for (int i = 0; i < 5; i++) {
			Scenes.Hit (GameObject.Find ("pro"));
			Host.Run (0.6f);
		}
		Assert.True (DataController.data.proVer);
		Assert.Equal (3, DataController.data.currentZone);
		Assert.Equal ("ACTIVATED", menu.buy_state_txt.text);
		Assert.Contains ("<proVer>true</proVer>", Game.SavedData);
	}

	[Fact]
	public void BillingAnswersUnpaidUnlessPaidAndConsumeNeedsOwnership () {
		Game.Menu ();
		// Without payment, purchasing leaves proVer false and logs response 1. Consuming while
		// proVer is set but nothing is owned also leaves it unchanged.
		PaymentManager.purchasePremium ();
		Assert.False (DataController.data.proVer);
		Assert.True (Game.Shown ("log: Purchased Responce: 1"));
		DataController.data.proVer = true;
		PaymentManager.consume ();
		Assert.True (DataController.data.proVer);

		// Once "premium" is paid, purchasing sets proVer, and the consume button clears it again.
		Singleton<AndroidInAppPurchaseManager>.instance.pay ("premium");
		PaymentManager.purchasePremium ();
		Assert.True (DataController.data.proVer);
		ToSettings ();
		Scenes.Hit (GameObject.Find ("consume"));
		Host.Run (0.6f);
		Assert.False (DataController.data.proVer);
	}

	[Fact]
	public void StoreAndLinkButtonsOpenTheirPagesAndQuit () {
		MenuController menu = Game.Menu ();
		Scenes.Hit (GameObject.Find ("rate"));
		Host.Run (0.4f);
		Scenes.Hit (GameObject.Find ("more games"));
		Host.Run (0.6f);
		Assert.True (Game.Shown ("url: https://play.google.com/store/apps/details?id="));
		Assert.True (Game.Shown ("url: market://search?q=pub:"));
		Scenes.Tap (Scenes.ScreenPoint (GameObject.Find ("facebook").transform.position));
		Assert.True (Game.Shown ("page: openURL(https://www.facebook.com/)"));

		Game.Key (KeyCode.Escape);
		Host.Run (2);
		// Choosing to rate and quit records rated = 1, opens the store page and quits. After a
		// relaunch that button no longer appears, and "yes" quits directly.
		Scenes.Hit (GameObject.Find ("rate and quit"));
		Host.Run (0.6f);
		Assert.Equal (1, PlayerPrefs.GetInt ("rated"));
		Assert.True (Game.Shown ("url: market://details?id="));
		Assert.True (Host.quit);
		Game.Relaunch ();
		Assert.Null (GameObject.Find ("rate and quit"));
		Game.Key (KeyCode.Escape);
		Host.Run (2);
		Scenes.Hit (GameObject.Find ("yes"));
		Host.Run (0.6f);
		Assert.True (Host.quit);
	}

	[Fact]
	public void ResetWipesAllProgressAndReloadsTheMenu () {
		Game.Menu ();
		DataController.data.perfectLevels[1] = 3;
		LevelsData.data.Stat[1].record = 2;
		MenuController menu = Game.Relaunch ();
		ToSettings ();
		Scenes.Hit (GameObject.Find ("reset"));
		// Reset clears the live data and the xmlStat pref at once. After 0.6 seconds the old menu
		// reference compares equal to null and a new menu shows 0/90.
		Assert.Equal (0, DataController.data.perfectLevels[1]);
		Assert.Equal (0, LevelsData.data.Stat[1].record);
		Assert.DoesNotContain ("<record>2</record>", PlayerPrefs.GetString ("xmlStat"));
		Host.Run (0.6f);
		Assert.True (menu == null && MenuController.menu != null);
		Assert.Equal ("0/90", MenuController.menu.starsStat.text);
	}

	[Fact]
	public void TheFullscreenButtonTogglesTheMode () {
		Game.Menu ();
		ToSettings ();
		GameObject button = GameObject.Find ("fullscreen");
		// Each tap flips fullscreen and swaps the button sprite. The 0.4-second wait separates the
		// two taps.
		Scenes.Tap (Scenes.ScreenPoint (button.transform.position));
		Assert.True (Screen.fullScreen);
		Assert.Equal (26, button.GetComponent<tk2dSprite> ().spriteId);
		Host.Run (0.4f);
		Scenes.Tap (Scenes.ScreenPoint (button.transform.position));
		Assert.False (Screen.fullScreen);
		Assert.Equal (25, button.GetComponent<tk2dSprite> ().spriteId);
	}

	[Fact]
	public void DebugPanelsSaveAndClearAndTestDataKeepsItsFile () {
		Game.Menu ();
		string file = Path.Combine (Game.Dir, "testData.dat");
		Assert.Contains ("<DataFile", File.ReadAllText (file));
		DataController.data.perfectLevels[1] = 3;
		// The debug buttons are tapped only while showGUI is set. The first tap saves the 3-star
		// level and the second clears it. The flag is reset before the testData panel is used.
		DataController.data.showGUI = true;
		Scenes.Tap (new Vector3 (35, 480 - 25, 0));
		Assert.Contains ("<int>3</int>", Game.SavedData);
		Scenes.Tap (new Vector3 (35, 480 - 125, 0));
		Assert.Equal (0, DataController.data.perfectLevels[1]);
		Assert.DoesNotContain ("<int>3</int>", Game.SavedData);
		DataController.data.showGUI = false;

		GameObject.Find ("testData").GetComponent<testData> ().showGUI = true;
		Scenes.Tap (new Vector3 (35, 480 - 325, 0));
		// Split gives one more piece than there are separators, so 47 pieces means the file holds
		// 46 "<Stats>" entries.
		Assert.Equal (47, File.ReadAllText (file).Split ("<Stats>").Length);
	}

	[Fact]
	public void AnUnreadableTestDataFileIsReplaced () {
		Game.Menu ();
		string file = Path.Combine (Game.Dir, "testData.dat");
		// A file that isn't XML must be rewritten with a valid DataFile on the next launch.
		File.WriteAllText (file, "not xml");
		Game.Relaunch ();
		Assert.Contains ("<DataFile", File.ReadAllText (file));
	}
}
