/*
 * Tests for the menu's zone screens of level tiles and the book of level pages. Each fact builds
 * the menu with Game.Menu and may change saved progress in DataController.data, LevelsData.data or
 * PlayerPrefs. It then drives input through Game and Scenes and advances time with Host.Run and
 * Host.Frame. Finally it checks tile sprites and colours, page texts and visibility, the camera
 * target and the level that was loaded.
 */
using UnityEngine;
using Xunit;

public class BookTests {
	/// <summary>
	/// Levels 1–15 are on the first screen, 16–30 on the second, and everything above 30 on the
	/// third, so Tile(32) looks on lelvels3Screen. The tile is the screen's direct child named by
	/// the number. Switching the screen off and on wakes its hierarchy again, and the later asserts
	/// rely on that to see data changed after the menu was built.
	/// </summary>
	static buttonLevel Tile (int n) {
		MenuController menu = MenuController.menu;
		GameObject screen = n <= 15 ? menu.lelvels1Screen : (n <= 30 ? menu.lelvels2Screen : menu.lelvels3Screen);
		screen.SetActive (false);
		screen.SetActive (true);
		return screen.transform.Find (n.ToString ()).GetComponent<buttonLevel> ();
	}

	[Fact]
	public void TilesShowOpenOrClosedWithStarsAndAHitOpensTheBookPage () {
		MenuController menu = Game.Menu ();
		Scenes.Hit (GameObject.Find ("play"));
		// Two seconds cover the move to the zone screen before its state is read.
		Host.Run (2);
		Assert.True (menu.lelvels1Screen.activeSelf);
		GameObject tile = GameObject.Find ("1");
		Assert.Equal ("1", tile.GetComponentInChildren<tk2dTextMesh> ().text);
		Assert.Equal (5, tile.GetComponentInChildren<tk2dClippedSprite> ().spriteId);
		Assert.Equal (Color.white, tile.GetComponentInChildren<tk2dTextMesh> ().color);
		// On a fresh save, tile 16 shows sprite 17 with black text, against sprite 5 with white
		// text on the open tile 1.
		Assert.Equal (17, Tile (16).GetComponentInChildren<tk2dClippedSprite> ().spriteId);
		Assert.Equal (Color.black, Tile (16).GetComponentInChildren<tk2dTextMesh> ().color);

		Scenes.Hit (tile);
		Host.Run (2.5f);
		// Hitting a tile aims the camera at that level's book page, and only that page is enabled.
		Assert.Equal (Scenes.PageSpot (1).x, CameraMover.newX);
		Assert.True (menu.LevelsBook.activeSelf);
		Assert.True (Game.Page (1).enabled);
		Assert.False (Game.Page (2).enabled);

		tile.GetComponent<buttonLevel> ().loadLevel ();
		// loadLevel takes effect on the next frame, so a frame must pass before the loaded name is
		// checked.
		Host.Frame ();
		Assert.Equal ("level_1", Application.loadedLevelName);
	}

	[Fact]
	public void LevelsOpenByZoneUpTo31ThenByThePreviousRecordAndAllWithPro () {
		Game.Menu ();
		// The progress is written before Game.Relaunch, so the screens are built with it.
		for (int n = 1; n <= 15; n++) DataController.data.perfectLevels[n] = 3;
		for (int n = 16; n <= 20; n++) DataController.data.perfectLevels[n] = 2;
		Game.Relaunch ();
		// Zone 2 shows its stars one step up, clipped.
		Assert.Equal (1, Tile (16).GetComponentInChildren<tk2dClippedSprite> ().spriteId);
		Assert.Equal (0.35f, Tile (16).GetComponentInChildren<tk2dClippedSprite> ().ClipRect.x);
		// Tile 31 opens on the zone's progress, but 32 stays closed (17) while level 31 has no
		// record. A record of 4 on 31 opens 32, while 33 stays closed because 32 has none. proVer
		// then opens 45 regardless.
		Assert.Equal (6, Tile (31).GetComponentInChildren<tk2dClippedSprite> ().spriteId);
		Assert.Equal (17, Tile (32).GetComponentInChildren<tk2dClippedSprite> ().spriteId);
		LevelsData.data.Stat[31].record = 4;
		Assert.NotEqual (17, Tile (32).GetComponentInChildren<tk2dClippedSprite> ().spriteId);
		Assert.Equal (17, Tile (33).GetComponentInChildren<tk2dClippedSprite> ().spriteId);
		DataController.data.proVer = true;
		Assert.NotEqual (17, Tile (45).GetComponentInChildren<tk2dClippedSprite> ().spriteId);
	}

	[Fact]
	public void TheBookPageShowsTheLevelItsThresholdsAndProgress () {
		Game.Menu ();
		LevelsData.data.Stat[1].attempts = 4;
		// 90061 seconds are 25 h, 1 min and 1 s (90000 + 60 + 1), so the time shows as 25:01:01
		// with hours not wrapped at 24.
		LevelsData.data.Stat[1].timeSpend = 90061;
		LBLevel page = Game.OpenPage (1);
		Assert.Equal ("Level 1", page.nameTxt.text);
		Assert.Equal ("2 THROWS", page.to3star_int.text);
		Assert.Equal ("3 THROWS", page.to2star_int.text);
		Assert.Equal ("4 THROWS", page.to1star_int.text);
		Assert.Equal ("4", page.attempts_int.text);
		Assert.Equal ("25:01:01", page.timeSpendTxt.text);
		Assert.Equal ("UNCOMPLETED!", page.record_int.text);
		Assert.True (page.buttonPlay.gameObject.activeSelf);
		Assert.False (page.stars[0].activeSelf);
		Assert.True (page.content.activeSelf);

		// On a fresh save, level 16 hides play and shows the red button with 0/30 stars. Its tip
		// stays hidden until showTip is called.
		page = Game.OpenPage (16);
		Assert.False (page.buttonPlay.gameObject.activeSelf);
		Assert.True (page.buttonRed.activeSelf);
		Assert.Equal ("0/30", page.starsStat.text);
		Assert.Equal ("COLLECT 30 STARS MORE TO PLAY", page.tip.text);
		Assert.False (page.tip.gameObject.activeSelf);
		page.showTip ();
		Assert.True (page.tip.gameObject.activeSelf);
		Assert.False (page.stars[0].activeInHierarchy || page.to1star_int.gameObject.activeSelf);

		// The language is read when a page is opened, so the next OpenPage shows the Russian name.
		PlayerPrefs.SetString ("Language", "ru");
		Assert.Equal ("Уровень 1", Game.OpenPage (1).nameTxt.text);
	}

	[Fact]
	public void PagesShowStarsForTheRecordByZoneAndLockPast31 () {
		Game.Menu ();
		// A record of 3 gives page 2 stars[1] but not stars[2], and gives page 17 stars[1] and
		// stars[2]. Page 32 shows a lock and the previous-level tip because level 31 has no
		// record.
		LevelsData.data.Stat[2].record = 3;
		LevelsData.data.Stat[17].record = 3;
		LevelsData.data.Stat[32].record = 4;
		Assert.True (Game.OpenPage (2).stars[1].activeSelf);
		Assert.False (Game.OpenPage (2).stars[2].activeSelf);
		Assert.Equal ("3 THROWS", Game.Page (2).record_int.text);
		LBLevel page = Game.OpenPage (17);
		Assert.True (page.stars[2].activeSelf && page.stars[1].activeSelf && !page.stars[0].activeSelf);
		page = Game.OpenPage (32);
		Assert.True (page.stars[2].activeSelf);
		Assert.True (page.zamok.activeSelf);
		Assert.False (page.stats.activeSelf);
		Assert.Equal ("COMPLETE PREVIOUS LEVEL", page.tip.text);
		Assert.Equal ("0/55", page.starsStat.text);
	}

	/// <summary>
	/// Russian picks its form from the last digits: a count ending in 1 (21) takes the first form,
	/// one ending in 2–4 (22) takes the second, and 13 and 25 take the third. English switches only
	/// between 1 and the rest.
	/// </summary>
	[Theory]
	[InlineData ("ru", 21, "21 БРОСОК", "21 ЗВЕЗДУ")]
	[InlineData ("ru", 22, "22 БРОСКА", "22 ЗВЕЗДЫ")]
	[InlineData ("ru", 13, "13 БРОСКОВ", "13 ЗВЕЗД")]
	[InlineData ("ru", 25, "25 БРОСКОВ", "25 ЗВЕЗД")]
	[InlineData ("en", 1, "1 THROW", "1 STAR")]
	[InlineData ("en", 2, "2 THROWS", "2 STARS")]
	public void PluralFormsFollowTheLanguage (string language, int count, string throws, string stars) {
		Game.Menu ();
		PlayerPrefs.SetString ("Language", language);
		Assert.Equal (throws, Game.Page (1).GetGoodTextThrows (count));
		Assert.Equal (stars, Game.Page (1).GetGoodTextStars (count));
	}

	[Fact]
	public void TheBookScrollsWithinItsEndsAndBackLeadsToTheZone () {
		MenuController menu = Game.Menu ();
		Game.OpenPage (1);
		// Turning left from page 1 stops at the book's end, -330. Turning right from page 45 stops
		// at the other end, 330.
		menu.LevelBookLeft ();
		Assert.Equal (-330, CameraMover.newX);
		menu.LevelBookRight ();
		Host.Run (2);
		// Two seconds let the turn finish, after which only the new page is enabled with its
		// content.
		Assert.True (Game.Page (2).enabled && Game.Page (2).content.activeSelf);
		Assert.False (Game.Page (1).enabled || Game.Page (1).content.activeSelf);
		Game.Key (KeyCode.Escape);
		Assert.Equal (Scenes.ZoneSpot (1), new Vector3 (CameraMover.newX, 0, CameraMover.newZ));
		Game.OpenPage (45);
		menu.LevelBookRight ();
		Assert.Equal (330, CameraMover.newX);

		// Zones 2 and 3 move their charts up once, however often the page is shown.
		foreach (int level in new[] { 17, 32 }) {
			Game.OpenPage (level);
			menu.LevelBookRight ();
			Host.Run (2);
			menu.LevelBookLeft ();
			Host.Run (2);
		}
		Assert.Equal (-0.7f, Game.Page (17).chartStars[1].transform.localPosition.y, 3);
		Assert.Equal (-0.2f, Game.Page (17).to3star_int.transform.localPosition.y, 3);
		Assert.Equal (-1.4f, Game.Page (32).chartStars[2].transform.localPosition.y, 3);
		Assert.Equal (-0.4f, Game.Page (32).to3star_int.transform.localPosition.y, 3);
	}

	[Theory]
	[InlineData (15, 1)]
	[InlineData (16, 2)]
	[InlineData (31, 3)]
	public void BackFromABookPageLeadsToItsZoneScreen (int level, int zone) {
		Game.Menu ();
		Game.OpenPage (level);
		Game.Key (KeyCode.Escape);
		Assert.Equal (Scenes.ZoneSpot (zone), new Vector3 (CameraMover.newX, 0, CameraMover.newZ));
		Assert.Equal (0, DataController.data.xPos);
	}

	[Fact]
	public void ThePlayButtonStartsTheLevelBehindTheLoadingOverlay () {
		Game.Menu ();
		Game.OpenPage (1);
		Game.Tap ();
		Assert.Equal ("level_1", Application.loadedLevelName);
		// The overlay is placed at the page's x, compared to one decimal place, and is already
		// inactive when checked.
		Assert.Equal (Scenes.PageSpot (1).x, DataController.loading.transform.position.x, 1);
		Assert.False (DataController.loading.activeSelf);
		Assert.Equal (-300, DataController.data.startZPos);
		Host.Frame ();
		// levelNum is set only once a frame has run in the loaded level.
		Assert.Equal (1, GameController.gc.levelNum);
	}

	[Fact]
	public void SharingPostsAScreenshotWithTheResult () {
		Game.Menu ();
		Game.OpenPage (1).shareFB ();
		Host.Frame ();
		// The share output carries a Russian title, an English message and a separate line ending
		// with the 800x480 image.
		Assert.True (Game.Shown ("share: Мой результат | Can't complete level 'Level 1' in "));
		Assert.True (Game.Shown ("share:") && Host.output.Exists (l => l.EndsWith (" | image 800x480 | face")));
	}

	[Theory]
	[InlineData ("en", 2, "I've completed level 'Level 1' for 3 throws and won 2 stars in ")]
	[InlineData ("ru", 3, "Я в игре ")]
	[InlineData ("ru", 0, "Никак не могу пройти уровень 'Уровень 1' в игре ")]
	public void TheSharedMessageTellsTheRecordAndStars (string language, int stars, string start) {
		Game.Menu ();
		PlayerPrefs.SetString ("Language", language);
		DataController.data.perfectLevels[1] = stars;
		// With no stars the record is left at 0, which picks the cannot-complete wording.
		// Otherwise the record is 3 throws.
		LevelsData.data.Stat[1].record = stars == 0 ? 0 : 3;
		string message = Game.OpenPage (1).getMessage ();
		Assert.StartsWith (start, message);
		if (stars == 3) Assert.Contains ("прошел уровень 'Уровень 1' за 3 броска и получил 3 звезды!", message);
	}

	[Fact]
	public void TheMenuTutorialTurnsPagesWithSwipesAndBlocksThrows () {
		MenuController menu = Game.Menu ();
		Scenes.Hit (GameObject.Find ("tutorial"));
		tutorController tutor = menu.tutor.GetComponent<tutorController> ();
		Assert.True (menu.tutor.activeSelf && menu.inTutor && !menu.canThrow);
		// A swipe with y 100 moves the tutorial forward one window, and y -100 moves it back.
		Game.Swipe (0, 100);
		Assert.Equal (1, tutor.windex);
		Game.Swipe (0, -100);
		Assert.Equal (0, tutor.windex);
		// The page swiped back to within the second stays once the hide of the one left is due.
		Host.Run (1.1f);
		Assert.True (tutor.windows[0].activeSelf);
		Assert.False (tutor.windows[1].activeSelf);
		Game.Swipe (0, 100);
		Game.Swipe (0, 100);
		Assert.Equal (1, GameObject.FindGameObjectsWithTag ("snaryad").Length);
		// The swipe past the last window closes the tutorial after about a second, and throwing is
		// allowed again.
		Game.Swipe (0, 100);
		Host.Run (1.2f);
		Assert.False (menu.tutor.activeSelf);
		Assert.True (menu.canThrow);

		Scenes.Hit (GameObject.Find ("tutorial"));
		// Escape closes a reopened tutorial at once and clears inTutor.
		Game.Key (KeyCode.Escape);
		Assert.False (menu.tutor.activeSelf || menu.inTutor);
	}
}
