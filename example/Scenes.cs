// The game's scenes, as the Unity editor would hold them: the menu (scene 0) and the 45 levels,
// each built from the objects and inspector values that the game's scripts read. Art and sounds
// are blank placeholders.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each builder makes a scene's objects from nothing and fills their inspector fields by hand; the
/// public helpers at the end send the contact, trigger and input events that physics and a player
/// would.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Sizes every per-level table: perfectLevels and Stat get Levels + 1 entries, so level n sits
	/// at index n and index 0 goes unused.
	/// </summary>
	public const int Levels = 45;

	// The menu camera's targets for the screens, as MenuController.updateScreen reads them.
	public static readonly Vector3 MainSpot = new Vector3 (0, 0, 0);
	/// <summary>
	/// Spots in a row are 20 apart on x; the exit and language spots sit 50 back on z, behind main
	/// and options.
	/// </summary>
	public static readonly Vector3 OptionsSpot = new Vector3 (20, 0, 0);
	public static readonly Vector3 AboutSpot = new Vector3 (40, 0, 0);
	public static readonly Vector3 ExitSpot = new Vector3 (0, 0, -50);
	public static readonly Vector3 LangSpot = new Vector3 (20, 0, -50);

	/// <summary>
	/// Menu strips this prefix with Substring (6), so the six characters of "level_" must stay as
	/// they are.
	/// </summary>
	public static string Code (int level) { return "level_" + level; }

	// The book page of a level stands where GameController.updateCamXZ and buttonLevel.go2LB
	// send the camera.
	public static Vector3 PageSpot (int level) { return new Vector3 (-15 * (23 - level), 0, 300); }
	/// <summary>
	/// Zone 1 is at x -20, zone 2 at 0 and zone 3 at 20, all at z 50, so neighbouring zones are 20
	/// apart on x.
	/// </summary>
	public static Vector3 ZoneSpot (int zone) { return new Vector3 (20 * (zone - 2), 0, 50); }

	/// <summary>
	/// Level takes its number from Application.loadedLevel, so the menu is added first and level n
	/// as the n-th scene after it; all 45 levels share the one Level builder.
	/// </summary>
	public static void Register () {
		Host.AddScene ("menu", Menu);
		for (int n = 1; n <= Levels; n++) Host.AddScene (Code (n), Level);
	}

	static GameObject Make (string name, GameObject parent, Vector3 local) {
		GameObject go = new GameObject (name);
		if (parent != null) go.transform.parent = parent.transform;
		// The local position is set after parenting, so it is taken relative to the parent rather
		// than kept as a world position.
		go.transform.localPosition = local;
		return go;
	}

	/// <summary>
	/// Each call makes a fresh object that holds just the one component of type T.
	/// </summary>
	static T Add<T> (string name, GameObject parent, Vector3 local) where T : Component, new() {
		return Make (name, parent, local).AddComponent<T> ();
	}

	// Something that a brick or a tap can hit.
	static GameObject Solid (string name, GameObject parent, Vector3 local) {
		GameObject go = Make (name, parent, local);
		// Every solid gets the same 2 by 1 by 0.2 box, whatever it stands for.
		go.AddComponent<BoxCollider> ().size = new Vector3 (2, 1, 0.2f);
		return go;
	}

	static tk2dTextMesh Text (string name, GameObject parent, Vector3 local) {
		return Add<tk2dTextMesh> (name, parent, local);
	}

	/// <summary>
	/// Clips and materials are empty apart from their names, which is what an AudioSource prints
	/// when it plays one.
	/// </summary>
	static AudioClip Clip (string name) { return new AudioClip { name = name }; }
	static Material Art (string name) { return new Material { name = name }; }

	/// <summary>
	/// Camera.main returns the enabled camera tagged MainCamera, so the tag decides which camera
	/// the scripts take as the main one.
	/// </summary>
	static GameObject Cam (string name, string tag, Vector3 position) {
		GameObject go = Make (name, null, position);
		go.tag = tag;
		go.AddComponent<Camera> ();
		return go;
	}

	static void Sounds () {
		// The menu and every level each build this same set of sounds, every clip known only by
		// its name.
		gameSounds s = Add<gameSounds> ("gameSounds", null, Vector3.zero);
		s.gameObject.AddComponent<AudioSource> ();
		s.woofs = new[] { Clip ("woof 1"), Clip ("woof 2") };
		s.knocks = new[] { Clip ("knock 1"), Clip ("knock 2"), Clip ("knock 3") };
		s.knock_glass = new[] { Clip ("glass 1"), Clip ("glass 2") };
		s.wrap = Clip ("wrap");
		s.starFall = Clip ("star fall");
		s.failSound = Clip ("fail");
		s.winSound = Clip ("win");
		s.winStarSound = Clip ("win with stars");
	}

	// A prefab: an inactive object that the scene keeps for Instantiate.
	static GameObject Brick (bool inMenu) {
		GameObject brick = Make ("brick", null, Vector3.zero);
		// The template is kept inactive so it never falls or collides itself; only its copies take
		// part.
		brick.SetActive (false);
		// Hit finds thrown bricks by this tag.
		brick.tag = "snaryad";
		brick.AddComponent<Rigidbody> ();
		brick.AddComponent<BoxCollider> ();
		// Menu bricks carry MenuBullet and a sound source; level bricks carry Forces instead.
		if (inMenu) {
			brick.AddComponent<AudioSource> ();
			brick.AddComponent<MenuBullet> ();
		} else {
			brick.AddComponent<Forces> ();
		}
		return brick;
	}

	static void Menu () {
		GameObject data = Make ("data", null, Vector3.zero);
		DataController dc = data.AddComponent<DataController> ();
		// Level n's stars live at index n; Program reads index 1 for level 1.
		dc.perfectLevels = new List<int> (new int[Levels + 1]);
		dc.sound = dc.music = dc.shadow = true;
		LevelsData ld = data.AddComponent<LevelsData> ();
		ld.Info = new List<LevelsData.Infos> ();
		ld.Stat = new List<LevelsData.Stats> ();
		levelsOrder order = data.AddComponent<levelsOrder> ();
		order.levels = new string[Levels];
		// Display order: slot n - 1 holds the code of level n.
		for (int n = 1; n <= Levels; n++) order.levels[n - 1] = Code (n);
		// The table is kept in code order, which is not the display order.
		List<string> codes = new List<string> (order.levels);
		// Ordinal order gives level_1, then level_10 to level_19, then level_2, level_20 and so
		// on, so an index into Info is not a level number.
		codes.Sort (System.StringComparer.Ordinal);
		foreach (string code in codes) {
			// Skips the six characters of "level_": "level_17" gives 17.
			int n = int.Parse (code.Substring (6));
			// Levels 1 to 15 are zone 1, 16 to 30 zone 2 and 31 to 45 zone 3; Level and the tile
			// loop below split the levels the same way.
			int zone = n >= 31 ? 3 : (n >= 16 ? 2 : 1);
			// Balls and star thresholds grow with the zone: zone 1 gets 6 balls and thresholds 2,
			// 3 and 4 for three, two and one stars, while zone 3 gets 10 balls and 4, 5 and 6.
			ld.Info.Add (new LevelsData.Infos {
				code = code, name = "Level " + n + "&Уровень " + n, bullets = 4 + 2 * zone,
				to3star = zone + 1, to2star = zone + 2, to1star = zone + 3 });
		}
		// Unlike Info, Stat is indexed by level number, and its entry 0 goes unused.
		for (int n = 0; n <= Levels; n++) ld.Stat.Add (new LevelsData.Stats ());
		// The overlay travels with the data object; DataController.showLoading shows it.
		Add<loading> ("loading", data, new Vector3 (0, -500, 0));
		Add<testData> ("testData", null, Vector3.zero).Stat = new List<testData.Stats> ();

		Sounds ();
		GameObject main = Cam ("Main Camera", "MainCamera", Vector3.zero);
		main.AddComponent<CameraMover> ();
		// The UI camera sits 1000 below the rest of the scene, so the interface objects parented
		// to it stand far from the world the main camera looks at.
		GameObject ui = Cam ("UI Camera", "UICamera", new Vector3 (0, -1000, 0));
		Light sun = Add<Light> ("light", null, new Vector3 (0, 30, 0));
		sun.gameObject.AddComponent<lightAwake> ();

		MenuController menu = Add<MenuController> ("menu", null, Vector3.zero);
		menu.gameObject.AddComponent<AudioSource> ().clip = Clip ("menu music");
		menu.UICamera = ui.GetComponent<Camera> ();
		menu.light = sun;
		menu.brick = Brick (true);
		menu.starsStat = Text ("stars", menu.gameObject, new Vector3 (0, 3, 10));

		// Each screen stands 10 along z from the spot the camera is sent to for it.
		menu.mainScreen = Make ("main", null, MainSpot + new Vector3 (0, 0, 10));
		menu.optionsScreen = Make ("options", null, OptionsSpot + new Vector3 (0, 0, 10));
		menu.aboutScreen = Make ("about", null, AboutSpot + new Vector3 (0, 0, 10));
		menu.exitScreen = Make ("exit", null, ExitSpot + new Vector3 (0, 0, 10));
		menu.langScreen = Make ("language", null, LangSpot + new Vector3 (0, 0, 10));
		menu.lelvels1Screen = Make ("levels 1", null, ZoneSpot (1) + new Vector3 (0, 0, 10));
		menu.lelvels2Screen = Make ("levels 2", null, ZoneSpot (2) + new Vector3 (0, 0, 10));
		menu.lelvels3Screen = Make ("levels 3", null, ZoneSpot (3) + new Vector3 (0, 0, 10));
		// The book stays at the origin; each page takes its own place from PageSpot.
		menu.LevelsBook = Make ("book", null, Vector3.zero);
		menu.Screens = new[] { menu.mainScreen, menu.optionsScreen, menu.aboutScreen, menu.exitScreen, menu.langScreen,
			menu.lelvels1Screen, menu.lelvels2Screen, menu.lelvels3Screen, menu.LevelsBook };

		// The interface seen by the UI camera: layer 5.
		menu.backButton = Solid ("back", ui, new Vector3 (-8, 5, 10));
		menu.LBNavigate = Make ("book arrows", ui, new Vector3 (0, -5, 10));
		// Only the back button and the book arrows are put on layer 5; no other object in the menu
		// gets that layer.
		menu.backButton.layer = menu.LBNavigate.layer = 5;

		// Main screen.
		GameObject screen = menu.mainScreen;
		// The navigate deltas are steps between spots: play's (-20, 50) leads from MainSpot (0, 0,
		// 0) to ZoneSpot (1) at (-20, 0, 50), settings' (20, 0) leads to OptionsSpot, and quit's
		// (0, -50) leads to ExitSpot.
		Navigate ("play", screen, new Vector3 (0, 2, 0), -20, 50);
		Navigate ("settings", screen, new Vector3 (4, 0, 0), 20, 0);
		Navigate ("quit", screen, new Vector3 (0, -3, 0), 0, -50);
		Solid ("tutorial", screen, new Vector3 (-4, 0, 0)).AddComponent<buttonTutorial> ();
		Solid ("rate", screen, new Vector3 (-4, -2, 0)).AddComponent<buttonRate> ();
		Solid ("more games", screen, new Vector3 (4, -2, 0)).AddComponent<buttonMore> ();
		menu.followUs = Make ("follow us", screen, new Vector3 (0, -4, 0));
		buttonURL url = Solid ("facebook", menu.followUs, Vector3.zero).AddComponent<buttonURL> ();
		url.URL = "https://www.facebook.com/";
		url.UI = true;

		// Settings.
		screen = menu.optionsScreen;
		Sound ("music", screen, new Vector3 (-4, 2, 0), true);
		Sound ("sound", screen, new Vector3 (-4, 0, 0), false);
		buttonShadows shadow = Solid ("shadows", screen, new Vector3 (-4, -2, 0)).AddComponent<buttonShadows> ();
		// The shadows button shows its state in a child text and is given the same light as the
		// menu.
		shadow.state = Text ("state", shadow.gameObject, new Vector3 (1, 0, 0));
		shadow.svet1 = sun;
		Solid ("pro", screen, new Vector3 (0, 2, 0)).AddComponent<buttonPro> ();
		menu.buy_state_txt = Text ("pro state", screen, new Vector3 (0, 1, 0));
		Solid ("consume", screen, new Vector3 (0, -1, 0)).AddComponent<consume> ();
		Solid ("reset", screen, new Vector3 (0, -3, 0)).AddComponent<resetButton> ();
		Solid ("fullscreen", screen, new Vector3 (4, -3, 0)).AddComponent<tk2dSprite> ().gameObject.AddComponent<screenChange> ();
		// From OptionsSpot (20, 0, 0), about's (20, 0) reaches AboutSpot (40, 0, 0) and language's
		// (0, -50) reaches LangSpot (20, 0, -50).
		Navigate ("about", screen, new Vector3 (4, 2, 0), 20, 0);
		Navigate ("language", screen, new Vector3 (4, 0, 0), 0, -50);
		Solid ("back", screen, new Vector3 (-4, 4, 0)).AddComponent<buttonBack> ();
		Solid ("back", menu.aboutScreen, new Vector3 (-4, 4, 0)).AddComponent<buttonBack> ();

		// Exit screen.
		screen = menu.exitScreen;
		// Both answers are buttonConfirm: cancel marks "no", while "yes" keeps the default, and
		// Program hits "yes" to quit.
		Solid ("no", screen, new Vector3 (-3, 0, 0)).AddComponent<buttonConfirm> ().cancel = true;
		Solid ("yes", screen, new Vector3 (3, 0, 0)).AddComponent<buttonConfirm> ();
		Solid ("rate and quit", screen, new Vector3 (0, -3, 0)).AddComponent<buttonQuitRate> ();

		// Zone screens with their tiles.
		GameObject[] zones = { menu.lelvels1Screen, menu.lelvels2Screen, menu.lelvels3Screen };
		for (int z = 1; z <= 3; z++) {
			screen = zones[z - 1];
			levelCifra sign = Add<levelCifra> ("zone sign", screen, new Vector3 (0, 4, 0));
			sign.gameObject.AddComponent<Renderer> ();
			sign.zoneLevel = z;
			sign.opened = Art ("zone " + z + " open");
			sign.closed = Art ("zone " + z + " closed");
			// Zone 1 has no left arrow and zone 3 no right one; each step of 20 on x is the gap
			// between ZoneSpot positions.
			if (z > 1) Navigate ("left", screen, new Vector3 (-8, 0, 0), -20, 0);
			if (z < 3) Navigate ("right", screen, new Vector3 (8, 0, 0), 20, 0);
		}
		for (int n = 1; n <= Levels; n++) {
			int i = (n - 1) % 15;
			// Each zone holds fifteen tiles in a 5 by 3 grid. For n = 7, i = 6 lands in zone 1 at
			// x (1 - 2) * 2.5 = -2.5 and y 2 - 1 * 2 = 0, because i / 5 is integer division. Each
			// tile is named by its number.
			GameObject tile = Solid (n.ToString (), zones[(n - 1) / 15], new Vector3 ((i % 5 - 2) * 2.5f, 2 - i / 5 * 2, 0));
			tile.AddComponent<MeshFilter> ();
			Text ("number", tile, new Vector3 (0, 0, -0.5f));
			// The stars sprite sits 0.01 nearer the camera than the number text.
			Add<tk2dClippedSprite> ("stars", tile, new Vector3 (0, -0.3f, -0.51f));
			tile.AddComponent<buttonLevel> ();
		}

		// The level book: a page for each level.
		for (int n = 1; n <= Levels; n++) Page (menu.LevelsBook, n);

		// The menu tutorial.
		tutorController tutor = Add<tutorController> ("tutorial", null, Vector3.zero);
		// inMenu is set only here; the tutorial that Level builds for level 2 leaves it false.
		tutor.inMenu = true;
		tutor.background = Make ("background", tutor.gameObject, Vector3.zero);
		tutor.windows = new[] { Make ("page 1", tutor.gameObject, Vector3.zero), Make ("page 2", tutor.gameObject, Vector3.zero), Make ("page 3", tutor.gameObject, Vector3.zero) };
		menu.tutor = tutor.gameObject;

		// The splash is a child of the main camera, 4 ahead of it on z, so it moves with the
		// camera.
		Add<Splash> ("splash", main, new Vector3 (0, 0, 4)).show = true;
		Add<privacyDialog> ("privacy", null, Vector3.zero);
		popUp news = Add<popUp> ("news", null, Vector3.zero);
		news.version = "1.1";
		news.ENmessage = "45 levels in three zones.";
		news.RUmessage = "45 уровней в трёх зонах.";
		Add<PaymentManager> ("payments", null, Vector3.zero);
	}

	static void Navigate (string name, GameObject screen, Vector3 local, int dx, int dz) {
		buttonNavigate b = Solid (name, screen, local).AddComponent<buttonNavigate> ();
		b.deltaX = dx;
		b.deltaZ = dz;
	}

	static void Sound (string name, GameObject screen, Vector3 local, bool music) {
		buttonSound b = Solid (name, screen, local).AddComponent<buttonSound> ();
		b.Music = music;
		b.spriteKrest = Add<tk2dSprite> ("cross", b.gameObject, Vector3.zero);
	}

	static void Page (GameObject book, int n) {
		// Page n stands at x -15 * (23 - n): page 1 at -330, page 23 at 0 and page 45 at 330, each
		// 15 from the next, and 10 along z from that spot.
		GameObject page = Make (n.ToString (), book, PageSpot (n) + new Vector3 (0, 0, 10));
		LBLevel p = page.AddComponent<LBLevel> ();
		// The page's script starts disabled and its content hidden; nothing in this builder turns
		// them on.
		p.enabled = false;
		page.AddComponent<nearCam> ();
		GameObject content = p.content = Make ("content", page, Vector3.zero);
		content.SetActive (false);
		p.thumb = Make ("thumb", content, new Vector3 (-3, 1, 0));
		p.stats = Make ("stats", content, new Vector3 (3, 1, 0));
		// The lock stands exactly where the stats do, and it starts hidden.
		p.zamok = Make ("lock", content, new Vector3 (3, 1, 0));
		p.zamok.SetActive (false);
		p.emptyStars = new GameObject[3];
		p.stars = new GameObject[3];
		p.chartStars = new tk2dClippedSprite[3];
		for (int i = 0; i < 3; i++) {
			p.emptyStars[i] = Make ("empty star " + (i + 1), p.stats, new Vector3 (i - 1, 1, 0));
			// Each filled star shares its place with an empty one, at x from -1 to 1; the filled
			// ones start hidden.
			p.stars[i] = Make ("star " + (i + 1), p.stats, new Vector3 (i - 1, 1, 0));
			p.stars[i].SetActive (false);
			// The chart stars form a column at x -1 on rows 0, -0.5 and -1, beside the 3, 2 and 1
			// star texts at x 1 on the same rows.
			p.chartStars[i] = Add<tk2dClippedSprite> ("chart star " + (i + 1), p.stats, new Vector3 (-1, -i * 0.5f, 0));
		}
		p.to3star_int = Text ("3 stars", p.stats, new Vector3 (1, 0, 0));
		p.to2star_int = Text ("2 stars", p.stats, new Vector3 (1, -0.5f, 0));
		p.to1star_int = Text ("1 star", p.stats, new Vector3 (1, -1, 0));
		p.attempts_int = Text ("attempts", p.stats, new Vector3 (1, -1.5f, 0));
		p.timeSpendTxt = Text ("time", p.stats, new Vector3 (1, -2, 0));
		p.record_int = Text ("record", p.stats, new Vector3 (1, -2.5f, 0));
		p.nameTxt = Text ("name", content, new Vector3 (0, 3, 0));
		p.starsStat = Text ("stars needed", content, new Vector3 (0, -3, 0));
		p.tip = Text ("tip", content, new Vector3 (0, -2, 0));
		p.ploskost = Make ("plane", content, Vector3.zero);
		// The play button stands at the middle of the screen when the camera is at the page.
		p.buttonPlay = Solid ("play", content, Vector3.zero).AddComponent<LBstartButton> ();
		// The locked play button stands on the same spot as the real one.
		p.buttonRed = Solid ("locked play", content, Vector3.zero);
	}

	static void Level () {
		// The level number is the scene's index, which Register keeps equal to n; zones split as
		// in Menu.
		int n = Application.loadedLevel;
		int zone = n >= 31 ? 3 : (n >= 16 ? 2 : 1);
		Sounds ();
		// The level camera starts at (0, 5, -12), above and behind the platform at the origin.
		GameObject main = Cam ("Main Camera", "MainCamera", new Vector3 (0, 5, -12));
		main.AddComponent<CameraMover> ();
		GameObject uiCam = Cam ("UI Camera", "UICamera", new Vector3 (0, -1000, 0));
		Light sun = Add<Light> ("light", null, new Vector3 (0, 30, 0));
		// Only level lights get soft shadows and the shadows script; the menu light gets
		// lightAwake instead.
		sun.shadows = LightShadows.Soft;
		sun.gameObject.AddComponent<shadows> ();

		GameController gc = Add<GameController> ("GameController", null, Vector3.zero);
		gc.gameObject.AddComponent<AudioSource> ();
		// This is GameController's own trigger box; TargetsIn and TargetsOut send it the targets
		// that enter and leave.
		gc.gameObject.AddComponent<BoxCollider> ().isTrigger = true;
		gc.UICamera = uiCam.GetComponent<Camera> ();
		gc.brick = Brick (false);
		// Every art and music name carries the zone number, so the three zones differ only in
		// these names.
		optionsZone options = gc.options = Add<optionsZone> ("options", null, Vector3.zero);
		options.platform_usual = Art ("zone " + zone + " platform");
		options.platform_good = Art ("zone " + zone + " platform, won");
		options.platform_bad = Art ("zone " + zone + " platform, failed");
		options.skyBox = Art ("zone " + zone + " sky");
		options.music = Clip ("zone " + zone + " music");
		gc.platform = Make ("basePlatform", null, Vector3.zero);
		gc.platform.AddComponent<Renderer> ();
		// Levels 2 and 3 skip these default targets at x -2, 0 and 2: level 2 gets only generated
		// ones, and level 3 places the same three itself in its case.
		if (n != 2 && n != 3) {
			for (int i = 0; i < 3; i++) Block ("target", gc.platform, new Vector3 (2 * i - 2, 1, 0));
		}

		// The interface, seen by the UI camera.
		GameObject hud = Make ("hud", uiCam, new Vector3 (0, 0, 10));
		Solid ("pause", hud, new Vector3 (8, 5, 0)).AddComponent<pauseButton> ();
		Add<tk2dTextMesh> ("level name", hud, new Vector3 (0, 4, 0)).gameObject.AddComponent<levelName> ();
		UIController ui = gc.ui = Add<UIController> ("ui", hud, Vector3.zero);
		// The ball template has no parent and starts inactive.
		ui.UISphere = Make ("ball", null, Vector3.zero);
		ui.UISphere.SetActive (false);
		ui.visible = Make ("visible", hud, Vector3.zero);
		ui.ballsRoom = Make ("balls", ui.visible, new Vector3 (-8, -5, 0));
		// The spawn point stands where the balls room is.
		ui.SpawnPoint = Make ("spawn", ui.visible, new Vector3 (-8, -5, 0)).transform;
		ui.star3 = Add<tk2dSprite> ("marker 3", ui.visible, Vector3.zero).gameObject;
		ui.star2 = Add<tk2dSprite> ("marker 2", ui.visible, Vector3.zero).gameObject;
		ui.star1 = Add<tk2dSprite> ("marker 1", ui.visible, Vector3.zero).gameObject;
		ui.moreBalls = Text ("more balls", ui.visible, new Vector3 (-2, -5, 0));
		ui.redPlus = Make ("red plus", ui.visible, new Vector3 (-1, -5, 0));
		ui.waitTxt = Text ("wait", hud, Vector3.zero).gameObject;
		ui.homeButton = Solid ("home", hud, new Vector3 (-10, 0, 0));
		ui.restartButton = Solid ("restart", hud, new Vector3 (10, 0, 0));
		ui.skipButton = Solid ("skip", hud, new Vector3 (0, -5, 0));
		ui.spheres = new List<GameObject> ();
		// Program reads this window's activeSelf after the targets leave the box.
		gc.winWindow = Make ("win", hud, Vector3.zero);
		Add<tk2dSprite> ("big star", gc.winWindow, Vector3.zero).gameObject.AddComponent<bigStar> ();

		// Only levels 2 to 5 get extra parts; every other level is just the platform and its three
		// targets.
		switch (n) {
		case 2:
			// A tutorial level: its targets drop in once the tutorial is closed.
			gc.TutorialLevel = true;
			tutorController tutor = Add<tutorController> ("tutorial", hud, Vector3.zero);
			tutor.background = Make ("background", tutor.gameObject, Vector3.zero);
			tutor.windows = new[] { Make ("page 1", tutor.gameObject, Vector3.zero), Make ("page 2", tutor.gameObject, Vector3.zero) };
			gc.tutor = tutor.gameObject;
			// The tutorial ball floats because its body ignores gravity, and its arrow sits 1
			// along +x.
			tutorSphere ball = Add<tutorSphere> ("tutorial ball", null, new Vector3 (-4, 5, 0));
			ball.gameObject.AddComponent<BoxCollider> ();
			ball.gameObject.AddComponent<Rigidbody> ().useGravity = false;
			ball.arrow = Make ("arrow", ball.gameObject, new Vector3 (1, 0, 0));
			// Three inactive shapes are dropped from 10 above the origin.
			Generate<Generator> (Shapes (3), new Vector3 (0, 10, 0));
			break;
		case 3:
			// Generators drop more targets.
			for (int i = 0; i < 3; i++) Block ("target", gc.platform, new Vector3 (2 * i - 2, 1, 0));
			// One container of two shapes feeds both the generator on the left and the cannon on
			// the right; only the cannon gets a speed.
			spawnObjects shapes = Shapes (2);
			Generate<Generator> (shapes, new Vector3 (-5, 10, 0));
			Generate<GeneratorPushka> (shapes, new Vector3 (5, 10, 0)).speed = 10;
			break;
		case 4:
			// Wind, with its bar and a calm zone over the platform.
			gc.isWind = true;
			gc.windMin = 0.01f;
			// Wind strength is bounded between 0.01 and 0.05.
			gc.windMax = 0.05f;
			Add<Renderer> ("wind bar", hud, new Vector3 (0, 5, 0)).gameObject.AddComponent<WindBar> ();
			GameObject calm = Make ("calm", gc.platform, new Vector3 (0, 1, 0));
			// The calm zone is a trigger tagged nowind, 1 above the platform.
			calm.tag = "nowind";
			calm.AddComponent<BoxCollider> ().isTrigger = true;
			break;
		case 5:
			// Moving parts.
			GameObject mover = Make ("mover", null, new Vector3 (0, 0, 5));
			// The mover is kinematic, so physics does not push it; horizontalMove gets an x speed
			// of 2 between -3 and 3.
			mover.AddComponent<Rigidbody> ().isKinematic = true;
			horizontalMove move = mover.AddComponent<horizontalMove> ();
			move.speed = new Vector3 (2, 0, 0);
			move.Min = -3;
			move.Max = 3;
			move.tuda = true;
			// A trigger carrying deadCollider, 20 below the platform.
			GameObject dead = Make ("dead zone", null, new Vector3 (0, -20, 0));
			dead.AddComponent<BoxCollider> ().isTrigger = true;
			dead.AddComponent<deadCollider> ();
			// A target 3 above the platform that also gets a constant force, random rotation and
			// an upward impulse of 5.
			GameObject spinner = Block ("target", gc.platform, new Vector3 (0, 3, 0));
			spinner.AddComponent<ConstantForce> ();
			spinner.AddComponent<randomRotaion> ();
			spinner.AddComponent<forceImpulse> ().impulse = new Vector3 (0, 5, 0);
			// The only block tagged needOne stands 2 along z.
			Block ("needOne", gc.platform, new Vector3 (0, 1, 2));
			main.AddComponent<cameraShake> ().shake = 0.5f;
			Add<Light> ("spot", null, new Vector3 (0, 10, 0)).gameObject.AddComponent<lightC> ();
			Make ("far zone", null, new Vector3 (0, 0, 100)).AddComponent<Zone> ().minDistance = 50;
			appear sign = Add<appear> ("sign", hud, new Vector3 (0, 3, 0));
			sign.distance = new Vector3 (0, 5, 0);
			sign.delay = 0.5f;
			sign.time = 0.5f;
			break;
		}
	}

	static spawnObjects Shapes (int count) {
		// The shapes are inactive templates tagged target, with no parent.
		spawnObjects shapes = Add<spawnObjects> ("shapes", null, Vector3.zero);
		shapes.shapes = new GameObject[count];
		for (int i = 0; i < count; i++) {
			shapes.shapes[i] = Block ("target", null, Vector3.zero);
			shapes.shapes[i].SetActive (false);
		}
		return shapes;
	}

	// A generator or a cannon, that drops the shapes one by one.
	static T Generate<T> (spawnObjects shapes, Vector3 position) where T : Component, new() {
		GameObject go = Make (typeof (T).Name, null, position);
		go.AddComponent<AudioSource> ().clip = Clip (typeof (T).Name);
		go.AddComponent<ParticleSystem> ();
		T g = go.AddComponent<T> ();
		// Generator and GeneratorPushka are filled through dynamic, by member name at run time, so
		// a member that either type lacks throws a RuntimeBinderException here rather than failing
		// to compile.
		dynamic d = g;
		d.container = shapes;
		// Each one spawns at its own position, and Bzz is its own particle system.
		d.spawnPoint = go.transform;
		d.Bzz = go.GetComponent<ParticleSystem> ();
		d.period = 0.5f;
		d.delay = 0.5f;
		return g;
	}

	static GameObject Block (string tag, GameObject parent, Vector3 local) {
		// Only the tag gives a block its role; every block gets the same body, box, sound source
		// and MovingBlock.
		GameObject block = Make ("block", parent, local);
		block.tag = tag;
		block.AddComponent<Rigidbody> ();
		block.AddComponent<BoxCollider> ();
		block.AddComponent<AudioSource> ();
		block.AddComponent<MovingBlock> ();
		return block;
	}

	// Host's part: the physics finds the targets inside GameController's box at the start.
	public static void TargetsIn () {
		// SendMessage calls OnTriggerEnter on GameController's object with each target's collider,
		// as physics would when a target is inside the box.
		foreach (GameObject go in Targets ()) GameController.gc.SendMessage ("OnTriggerEnter", go.collider);
	}

	// Host's part: the targets fall out of the box.
	public static void TargetsOut () {
		foreach (GameObject go in Targets ()) GameController.gc.SendMessage ("OnTriggerExit", go.collider);
	}

	// Host's part: where a point of the world shows on the screen of the main camera.
	public static Vector3 ScreenPoint (Vector3 world) {
		// This inverts Camera.ScreenPointToRay: tan (pi / 6) is half of the default 60 degree
		// field of view, and x is also divided by the aspect width / height. At 800 by 480, a
		// point 10 ahead and 1 to the right gives x (0.1 / 0.577 / 1.667 + 1) * 400, about 441.6,
		// and y 240. It holds only for points in front of the camera and a field of view of 60.
		Transform cam = Camera.main.transform;
		Vector3 p = cam.InverseTransformPoint (world);
		float tan = (float)System.Math.Tan (System.Math.PI / 6);
		return new Vector3 ((p.x / p.z / tan / Screen.width * Screen.height + 1) * Screen.width / 2, (p.y / p.z / tan + 1) * Screen.height / 2, 0);
	}

	// Host's part: the mouse goes to a point of the screen, and is pressed and released there.
	public static void Tap (Vector3 screen) {
		// Move, press and release each take one frame, so the button is seen up, then down, then
		// up again.
		Input.SetMouse (screen, false);
		Host.Frame ();
		Input.SetMouse (screen, true);
		Host.Frame ();
		Input.SetMouse (screen, false);
		Host.Frame ();
	}

	// Host's part: a tap throws a brick at the object, and the brick hits it.
	public static void Hit (GameObject target) {
		Tap (ScreenPoint (target.transform.position));
		// Of the bricks found by tag, the last one is taken to be the brick the tap just threw.
		GameObject[] bricks = GameObject.FindGameObjectsWithTag ("snaryad");
		GameObject brick = bricks[bricks.Length - 1];
		// Both sides get OnCollisionEnter, each with a Collision naming the other, as a real
		// contact would deliver to both.
		target.SendMessage ("OnCollisionEnter", new Collision (brick));
		brick.SendMessage ("OnCollisionEnter", new Collision (target));
	}

	/// <summary>
	/// Only objects tagged target count, so the needOne block is left out.
	/// </summary>
	public static GameObject[] Targets () { return GameObject.FindGameObjectsWithTag ("target"); }
}
