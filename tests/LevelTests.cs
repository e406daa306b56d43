/*
 * Tests for play inside a level. Game.Level loads a level and Host.Run advances time past its
 * opening delays. Game.Tap throws, Scenes.TargetsOut and TargetsIn move the targets, and the
 * asserts read the GameController and the saved progress in LevelsData, DataController and
 * PlayerPrefs. Level-specific parts, such as generators, movers, wind, kill zones and the level
 * tutorial, are reached by sending their trigger and collision messages directly or through
 * Host.PhysicsStep.
 */
using UnityEngine;
using Xunit;

public class LevelTests {
	/// <summary>
	/// This is the screen point whose tap opens the pause menu.
	/// </summary>
	static readonly Vector3 PausePoint = new Vector3 (733, 448, 0);

	// Waits out the first delay, sets how many throws were used, and lets the targets out.
	static void Win (GameController gc, int throws) {
		Host.Run (1);
		// The used throws are set directly instead of tapped. With the 6 balls level 1 starts
		// with, 3 throws leave currBullets at 3. The frame after TargetsOut lets the win be
		// noticed.
		gc.currBullets = gc.startBullets - throws;
		Scenes.TargetsOut ();
		Host.Frame ();
	}

	static GameController Reload (GameController gc) {
		// The reload happens on the next frame and makes a new controller, so the one after the
		// reload is read from GameController.gc and the argument is not reused. TargetsIn puts the
		// targets back before play resumes.
		gc.reloadLevel ();
		Host.Frame ();
		Scenes.TargetsIn ();
		Host.Frame ();
		return GameController.gc;
	}

	[Fact]
	public void TheLoadingOverlayCoversTheSwitchAndHidesAfterTheLoad () {
		GameController gc = Game.Level (1);
		gc.loadMenu ();
		Assert.True (DataController.loading.activeSelf);
		// Both vectors are compared through ToString so they are formatted the same way before
		// comparing. No interface camera exists while the overlay is up.
		Assert.Equal (new Vector3 (0, 5, -12).ToString (), DataController.loading.transform.position.ToString ());
		Assert.Null (GameObject.FindWithTag ("UICamera"));
		Host.Frame ();
		Assert.Equal (0, Application.loadedLevel);
		Assert.False (DataController.loading.activeSelf);
		// The copy that came with the menu leaves its interface camera on.
		Assert.NotNull (GameObject.FindWithTag ("UICamera"));
	}

	[Fact]
	public void ALevelStartsWithItsNumberNameZoneThresholdsAndBalls () {
		Game.Menu ();
		PlayerPrefs.SetString ("Language", "ru");
		GameController gc = Game.Level (16);
		Assert.Equal (16, gc.levelNum);
		Assert.Equal ("Уровень 16", gc.levelName);
		Assert.Equal (2, gc.levelZone);
		// Level 16 is in zone 2, with thresholds of 3, 4 and 0 throws and 8 balls.
		Assert.Equal (new[] { 3, 4, 0, 8 }, new[] { gc.to3star, gc.to2star, gc.to1star, gc.currBullets });
		Assert.Equal (1, LevelsData.data.Stat[16].attempts);
		Assert.True (Game.Shown ("analytics: view Loaded Level #16 level_16"));
		Assert.True (Game.Shown ("sound: zone 2 music"));
		tk2dTextMesh name = GameObject.Find ("level name").GetComponent<tk2dTextMesh> ();
		Host.Run (1);
		Assert.Equal ("Уровень 16", name.text);
		// One second in, the level name is halfway through its fade.
		Assert.InRange (name.color.a, 0.4f, 0.6f);
		Host.Run (2);
		Assert.Equal (6, gc.ui.spheres.Count);
		// Of the 8 balls, 6 are drawn as spheres and the other 2 show as "+2". star1 is null
		// because to1star is 0.
		Assert.Equal ("+2", gc.ui.moreBalls.text);
		Assert.True (gc.ui.moreBalls.gameObject.activeSelf);
		Assert.Equal ("Sphere4", gc.ui.star3.transform.parent.name);
		Assert.Equal ("Sphere5", gc.ui.star2.transform.parent.name);
		Assert.Null (gc.ui.star1);
	}

	[Fact]
	public void ATapThrowsABrickAndTakesABall () {
		GameController gc = Game.Level (1);
		Host.Run (1);
		Game.Tap ();
		Assert.Equal (5, gc.currBullets);
		GameObject brick = Assert.Single (GameObject.FindGameObjectsWithTag ("snaryad"));
		Assert.Equal (30, brick.rigidbody.velocity.magnitude, 3);
		Assert.True (Game.Shown ("sound: woof"));
		Host.Frame ();
		// == goes through UnityEngine.Object's operator, which treats a destroyed object as null.
		// Assert.Null would see only a live reference, so it could not check that the sphere was
		// destroyed after the frame.
		Assert.True (gc.ui.spheres[0] == null);
	}

	[Fact]
	public void NoThrowTooEarlyOnTheInterfaceWhilePausedOrSwiping () {
		GameController gc = Game.Level (1);
		// A tap at 0.5 s is too early to throw. At 1 s the first tap throws, and the second tap
		// right after it does not.
		Host.Run (0.5f);
		Game.Tap ();
		Assert.Equal (6, gc.currBullets);
		Host.Run (0.5f);
		Game.Tap ();
		Game.Tap ();
		Assert.Equal (5, gc.currBullets);
		Host.Run (0.4f);
		Scenes.Tap (PausePoint);
		Assert.True (gc.menuShow);
		// Taps while paused, and the horizontal swipe after resuming, throw nothing, so
		// currBullets stays at 5.
		Game.Tap ();
		Game.Key (KeyCode.Escape);
		Assert.False (gc.menuShow);
		Game.Swipe (100, 0);
		Assert.Equal (5, gc.currBullets);
	}

	[Fact]
	public void KnockingTheTargetsOutWinsWithStarsAndARecordThatIsSaved () {
		GameController gc = Game.Level (1);
		Host.Run (1);
		Game.Tap ();
		Scenes.TargetsOut ();
		Host.Frame ();
		Assert.True (gc.finished && gc.winWindow.activeSelf);
		Assert.True (Game.Shown ("sound: win with stars"));
		// On a win the platform switches to the good material, and the record and stars are saved
		// in the xmlStat preference.
		Assert.Equal (gc.options.platform_good, gc.platform.renderer.material);
		Assert.Equal (1, LevelsData.data.Stat[1].record);
		Assert.Equal (3, DataController.data.perfectLevels[1]);
		Assert.Contains ("<record>1</record>", PlayerPrefs.GetString ("xmlStat"));
		Assert.False (gc.ui.visible.activeSelf);
		Host.Run (1);
		Assert.InRange (GameObject.Find ("big star").GetComponent<tk2dSprite> ().scale.x, 0.5f, 0.8f);
	}

	[Theory]
	[InlineData (1, 3, 2, "win with stars")]
	[InlineData (1, 4, 1, "win with stars")]
	[InlineData (16, 3, 2, "win with stars")]
	[InlineData (16, 5, 0, "win")]
	[InlineData (31, 4, 1, "win with stars")]
	[InlineData (31, 5, 0, "win")]
	public void StarsDependOnTheZoneAndTheThrows (int level, int throws, int stars, string sound) {
		GameController gc = Game.Level (level);
		Win (gc, throws);
		Assert.Equal (stars, DataController.data.perfectLevels[level]);
		Assert.Equal ("sound: " + sound, Host.output.FindLast (l => l.StartsWith ("sound: win")));
	}

	[Fact]
	public void TheRecordAndStarsChangeOnlyWhenTheRecordImproves () {
		GameController gc = Game.Level (1);
		Win (gc, 3);
		gc = Reload (gc);
		Win (gc, 4);
		// A worse run of 4 throws keeps record 3 and its 2 stars. A better run of 2 throws
		// replaces both. Attempts count the first load and the two reloads.
		Assert.Equal (3, LevelsData.data.Stat[1].record);
		Assert.Equal (2, DataController.data.perfectLevels[1]);
		gc = Reload (gc);
		Win (gc, 2);
		Assert.Equal (2, LevelsData.data.Stat[1].record);
		Assert.Equal (3, DataController.data.perfectLevels[1]);
		Assert.Equal (3, LevelsData.data.Stat[1].attempts);
	}

	[Fact]
	public void TheLastThrowWithTargetsLeftFails () {
		GameController gc = Game.Level (1);
		Host.Run (0.5f);
		// The first wait makes the first tap land at 1 s, so all six taps throw and use up every
		// ball.
		for (int i = 0; i < 6; i++) {
			Host.Run (0.5f);
			Game.Tap ();
		}
		Assert.False (gc.failed);
		// The fail comes only after a further delay once the last ball is gone.
		Host.Run (0.6f);
		Assert.True (gc.failed && gc.menuShow);
		Assert.True (Game.Shown ("sound: fail"));
		Assert.Equal (gc.options.platform_bad, gc.platform.renderer.material);
	}

	[Fact]
	public void ANeedOneBlockOutFailsUnlessTheLevelIsWon () {
		GameController gc = Game.Level (5);
		Collider needOne = GameObject.FindGameObjectsWithTag ("needOne")[0].collider;
		gc.SendMessage ("OnTriggerExit", needOne);
		// A needOne block leaving the controller's trigger fails the level with cubeFail set.
		Assert.True (gc.failed && gc.cubeFail);

		gc = Game.Level (5);
		Win (gc, 1);
		// The needOne collider is fetched again because level 5 was loaded anew. After the win,
		// its exit no longer fails.
		gc.SendMessage ("OnTriggerExit", needOne = GameObject.FindGameObjectsWithTag ("needOne")[0].collider);
		Assert.False (gc.failed);
	}

	[Fact]
	public void PauseShowsTheMenuAndHomeKeepsTheTimeAndOpensTheBookAtTheLevel () {
		GameController gc = Game.Level (10);
		Game.Key (KeyCode.Escape);
		Assert.True (gc.menuShow);
		// After 0.6 s of pause, the home button has slid to x -1.5, compared to one decimal place.
		Host.Run (0.6f);
		Assert.Equal (-1.5f, gc.ui.homeButton.transform.localPosition.x, 1);
		Game.Key (KeyCode.Escape);
		Host.Run (1);
		gc.loadMenu ();
		// Play ran 0.6 s paused plus 1 s unpaused. The saved 0.9–1.3 s shows that the paused time
		// was not counted.
		Assert.InRange (LevelsData.data.Stat[10].timeSpend, 0.9f, 1.3f);
		Host.Frame ();
		Host.Run (2.5f);
		Assert.Equal (Scenes.PageSpot (10).x, CameraMover.newX);
		Assert.True (MenuController.menu.LevelsBook.activeSelf);
		Assert.True (Game.Page (10).enabled);

		// Leaving level 45 opens the book at page 45 as well.
		Game.Level (45).loadMenu ();
		Host.Frame ();
		Host.Run (2.5f);
		Assert.True (Game.Page (45).enabled);
	}

	[Fact]
	public void NextRestartAndTheRKeyLoadWhereTheyShould () {
		GameController gc = Game.Level (10);
		gc.loadNextLevel ();
		Host.Frame ();
		Host.Run (2.5f);
		Assert.True (Game.Page (11).enabled);
		gc = Reload (Game.Level (10));
		Assert.Equal ("level_10", Application.loadedLevelName);
		// The two loads of level 10 and the reload make 3 attempts. The R key reloads again,
		// making 4.
		Assert.Equal (3, LevelsData.data.Stat[10].attempts);
		Game.Key (KeyCode.R);
		Assert.Equal (4, LevelsData.data.Stat[10].attempts);
		// Moving to the next level after level 45 opens the about screen instead of a page.
		Game.Level (45).loadNextLevel ();
		Host.Frame ();
		Host.Run (1);
		Assert.True (MenuController.menu.aboutScreen.activeSelf);
	}

	[Fact]
	public void GeneratorsDropTheirShapesAndHoldTheWinUntilDone () {
		GameController gc = Game.Level (3);
		Assert.False (gc.spawned);
		Host.Run (0.2f);
		Scenes.TargetsOut ();
		Host.Run (1);
		// While the generator is still dropping shapes, the level does not finish even with the
		// targets out. It drops two clones, one of them falling at -10.
		Assert.False (gc.finished);
		Assert.Equal (2, System.Array.FindAll (Scenes.Targets (), t => t.name == "block(Clone)").Length);
		Assert.Contains (Scenes.Targets (), t => t.rigidbody.velocity.y == -10);
		Assert.True (Game.Shown ("sound: Generator") && Game.Shown ("sound: GeneratorPushka"));
		Host.Run (0.6f);
		// Once spawning is done, the pending win goes through.
		Assert.True (gc.spawned && gc.finished);
	}

	[Fact]
	public void MovingPartsOfALevelDoTheirWork () {
		GameController gc = Game.Level (5);
		Vector3 rest = new Vector3 (0, 5, -12);
		// The camera starts away from its rest point (0, 5, -12) and reaches it within 1.1 s.
		Assert.NotEqual (rest.ToString (), Camera.main.transform.position.ToString ());
		GameObject spinner = Scenes.Targets ()[3];
		Assert.Equal (new Vector3 (0, 5, 0).ToString (), spinner.rigidbody.angularVelocity.ToString ());
		Host.Run (1.1f);
		Assert.Equal (rest.ToString (), Camera.main.transform.position.ToString ());
		Assert.InRange (GameObject.Find ("mover").transform.position.x, 1.5f, 3);
		Assert.NotEqual (Vector3.zero.ToString (), spinner.constantForce.torque.ToString ());
		Assert.NotEqual (Quaternion.identity, GameObject.Find ("spot").transform.rotation);
		// GameObject.Find returns only objects active in the hierarchy, so "far zone" is either
		// inactive or absent.
		Assert.Null (GameObject.Find ("far zone"));
		Assert.Equal (new Vector3 (0, 3, 0).ToString (), GameObject.Find ("sign").transform.localPosition.ToString ());

		GameObject.Find ("dead zone").SendMessage ("OnTriggerEnter", spinner.collider);
		Host.Frame ();
		// The == treats a destroyed object as null, which shows that the dead zone destroyed the
		// spinner after the frame. The Bzzz effect it spawns is gone a second later.
		Assert.True (spinner == null);
		Assert.NotNull (GameObject.Find ("Bzzz(Clone)"));
		Host.Run (1);
		Assert.Null (GameObject.Find ("Bzzz(Clone)"));
	}

	[Fact]
	public void BlocksKnockAndAMovingBlockHoldsTheWin () {
		GameController gc = Game.Level (1);
		GameObject block = Scenes.Targets ()[0];
		Host.Run (1);
		GameObject brick = new GameObject ("thrown");
		brick.AddComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 10);
		block.SendMessage ("OnCollisionEnter", new Collision (brick));
		Assert.StartsWith ("sound: knock", Host.output[Host.output.Count - 1]);

		// A moving block knocks on the ground too, which has no rigidbody.
		block.rigidbody.velocity = new Vector3 (1, 0, 0);
		Host.Run (0.3f);
		// The output is cleared so the last line can only come from the ground collision.
		Host.output.Clear ();
		block.SendMessage ("OnCollisionEnter", new Collision (new GameObject ("ground")));
		Assert.StartsWith ("sound: knock", Host.output[Host.output.Count - 1]);

		// Each physics step reports the block as still inside the controller's trigger. While the
		// block moves, the win is held, and it goes through on the frame after the block stops.
		Host.PhysicsStep = () => block.SendMessage ("OnTriggerStay", gc.collider);
		Scenes.TargetsOut ();
		Host.Run (0.5f);
		Assert.False (gc.finished);
		block.rigidbody.velocity = Vector3.zero;
		Host.Frame ();
		Assert.True (gc.finished);
	}

	[Fact]
	public void WindPushesBricksShowsOnItsBarAndStopsInTheCalmZone () {
		GameController gc = Game.Level (4);
		Host.Run (1);
		// The wind bar's x scale is six times the wind's x, compared to 3 decimal places.
		Assert.Equal (Mathf.Abs (gc.wind.x) * 6, Mathf.Abs (GameObject.Find ("wind bar").transform.localScale.x), 3);
		Game.Tap ();
		GameObject brick = GameObject.FindGameObjectsWithTag ("snaryad")[0];
		Forces forces = brick.GetComponent<Forces> ();
		Assert.InRange (Mathf.Abs (forces.wind.x), 0.01f, 0.05f);
		Collider calm = GameObject.Find ("calm").collider;
		brick.SendMessage ("OnTriggerEnter", calm);
		// The calm zone is entered once and then reported on every physics step. After 1.1 s the
		// brick is parented to basePlatform, and its velocity no longer changes.
		Host.PhysicsStep = () => brick.SendMessage ("OnTriggerStay", calm);
		Host.Run (1.1f);
		Assert.True (forces.entered);
		Assert.Equal ("basePlatform", brick.transform.parent.name);
		Vector3 v = brick.rigidbody.velocity;
		Host.Run (0.1f);
		Assert.Equal (v.ToString (), brick.rigidbody.velocity.ToString ());
	}

	[Fact]
	public void TheLevelTutorialShowsOnceAndItsBallFliesWhenClicked () {
		GameController gc = Game.Level (2);
		Host.Run (1);
		Assert.True (gc.tutor.activeSelf);
		Assert.False (gc.canPlay);
		GameObject ball = GameObject.Find ("tutorial ball");
		// Tapping the ball's screen point throws it at (9, 0, 0) with gravity turned on.
		Scenes.Tap (Scenes.ScreenPoint (ball.transform.position));
		Assert.Equal (new Vector3 (9, 0, 0).ToString (), ball.rigidbody.velocity.ToString ());
		Assert.True (ball.rigidbody.useGravity);
		Assert.True (Game.Shown ("sound: woof 2"));
		Game.Swipe (0, 100);
		Game.Swipe (0, 100);
		Host.Run (1.1f);
		Assert.True (gc.canPlay);
		Assert.False (gc.tutor.activeSelf);
		// Closing the tutorial stores showedTutor_level_2 = 1, so after a reload the level is
		// playable at once and the tutorial stays hidden.
		Assert.Equal (1, PlayerPrefs.GetInt ("showedTutor_level_2"));
		gc = Reload (gc);
		Host.Run (1);
		Assert.True (gc.canPlay);
		Assert.False (gc.tutor.activeSelf);
	}
}
