/*
 * Drives the main menu, where each screen sits at a camera target given by CameraMover.newX and
 * newZ. goBack moves that target one step back, and updateScreen activates the screen matching the
 * new target through resetActive. Update throws a brick on clicks that miss the UI, with a short
 * reload delay and no throw while swiping. Start sums the stars per zone and sets DataController's
 * currentZone from them. The static menu reference is set in Start, so other scripts can use it
 * only after that.
 */
using UnityEngine;
using System.Collections;

public class MenuController : MonoBehaviour {

	public static MenuController menu;

	public GameObject[] Screens;

	public static GameObject[] ResButtons;
	public float ReloadDelay = 0.3f;
	float timer = 0;

	public Camera UICamera;
	public Light light;

	public GameObject brick;

	// levels on foot constants
	const int sectorWidth = 20;

	// epilepsy
	[HideInInspector]
	public bool swiping = false;

	// screens (to swipe)
	public GameObject mainScreen;
	public GameObject optionsScreen;
	public GameObject langScreen;
	public GameObject aboutScreen;
	public GameObject exitScreen;

	public GameObject lelvels1Screen;
	public GameObject lelvels2Screen;
	public GameObject lelvels3Screen;

	// levelBook
	public GameObject LevelsBook;
	public GameObject LBNavigate;

	public GameObject followUs;
	public GameObject backButton;
	
	public tk2dTextMesh starsStat;
	public tk2dTextMesh buy_state_txt;

	[HideInInspector]
	public bool inTutor;
	[HideInInspector]
	public bool canThrow;
	[HideInInspector]
	public bool inited;

	public GameObject tutor;

	[HideInInspector]
	public int z1_stars;
	[HideInInspector]
	public int z2_stars;
	[HideInInspector]
	public int z3_stars;
	/// <summary>
	/// Star requirements: zone 2 needs 30 zone-1 stars, and zone 3 needs 55 from zones 1 and 2
	/// together.
	/// </summary>
	public static int z2_need_stars = 30;
	public static int z3_need_stars = 55;

	void Awake () {
		hideAll();
	}
	
	void Start () {
		if (DataController.data.music) {
			audio.Play ();
			audio.volume = 1;
		}
		else {
			audio.Stop();
			audio.volume = 0;
		}
		if (DataController.data.shadow) light.shadows = LightShadows.Hard;
		else light.shadows = LightShadows.None;
		if (DataController.data.proVer) {
			if(PlayerPrefs.GetString("Language") == "ru") buy_state_txt.text = "АКТИВИРОВАНО";
			else buy_state_txt.text = "ACTIVATED";
		}

		menu = this;

		if (DataController.data.splashed && DataController.data.zPos == 0) {
			mainScreen.SetActive(true);
			mainScreen.tag = "Active";
		}

		tutor.SetActive(false);
		inTutor = false;
		canThrow = true;

		z1_stars = sumZoneStars(1);
		z2_stars = sumZoneStars(2);
		z3_stars = sumZoneStars(3);
		starsStat.text = (z1_stars + z2_stars + z3_stars) +"/90";
		// For example z1 = 32 and z2 = 20 gives 52 < 55, but 32 >= 30, so the current zone is 2.
		DataController.data.currentZone = z1_stars + z2_stars >= z3_need_stars ? 3 : (z1_stars >= z2_need_stars ? 2 : 1);
	}
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) goBack();

		if( Input.GetKey(KeyCode.R) ) {
			Application.LoadLevel(Application.loadedLevel);
		}

		// timer counts time since the last throw that had a rigidbody; only those throws reset it.
		timer += Time.deltaTime;

		// Any horizontal mouse movement while the button is held marks a swipe.
		if (Input.GetMouseButton(0) && Input.GetAxis("Mouse X") != 0) {
			swiping = true;
		}

		// This check runs before the swipe flag is cleared below, so the release that ends a swipe
		// never throws.
		if (Input.GetMouseButtonUp(0) && timer > ReloadDelay && !swiping && canThrow && DataController.data.splashed) {

			RaycastHit hit;
			Ray uiRay = UICamera.ScreenPointToRay(Input.mousePosition);

			// Layer 5 is Unity's built-in UI layer; a hit on it or on layer 8 means the click was
			// meant for the menu.
			if (Physics.Raycast(uiRay, out hit) && (hit.collider.gameObject.layer == 5 || hit.collider.gameObject.layer == 8)) {
				// не кидаем...
			}
			else {
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				// The brick starts at the camera ray's origin and flies along the ray at 25 units
				// per second. The integer Random.Range gives spins from -5 to 4.
				GameObject brickInstance = (GameObject)Instantiate(brick, ray.origin, Quaternion.identity);
				if (brickInstance.rigidbody != null) {
					brickInstance.rigidbody.velocity = ray.direction * 25f;
					brickInstance.rigidbody.angularVelocity = new Vector3(Random.Range(-5,5), Random.Range(-5,5), Random.Range(-5,5));
					timer = 0;
				}
				gameSounds.data.audio.PlayOneShot(gameSounds.data.woofs[Random.Range(0, gameSounds.data.woofs.Length)]);
			}
		}

		if (swiping && Input.GetMouseButtonUp(0)) {
			swiping = false;
		}
	}

	/// <summary>
	/// Each known camera target, compared exactly, maps to one screen. Level screens sit at z 50
	/// with x -20, 0 or 20, the level book at z 300, options at (20, 0), about at (40, 0), exit at
	/// (0, -50) and language at (20, -50). A target matching none activates nothing.
	/// </summary>
	public void updateScreen () {
		// Временные костыли, ппц
		canThrow = true;
		LBNavigate.SetActive(false);
		followUs.SetActive(false);

		if (CameraMover.newX == 0 && CameraMover.newZ == 0) {
			StartCoroutine(resetActive(mainScreen));
			backButton.SetActive(false);
			followUs.SetActive(true);
		}
		else if (CameraMover.newX == -sectorWidth && CameraMover.newZ == 50) {
			StartCoroutine(resetActive(lelvels1Screen));
			backButton.SetActive(true);
		}
		else if (CameraMover.newX == 0 && CameraMover.newZ == 50) {
			StartCoroutine(resetActive(lelvels2Screen));
			backButton.SetActive(true);
		}
		else if (CameraMover.newX == sectorWidth && CameraMover.newZ == 50) {
			StartCoroutine(resetActive(lelvels3Screen));
			backButton.SetActive(true);
		}
		else if (CameraMover.newZ == 300) {
			// Throwing is turned off while the level book is shown.
			canThrow = false;
			LBNavigate.SetActive(true);
			backButton.SetActive(true);
			StartCoroutine(resetActive(LevelsBook));
		}
		else if (CameraMover.newX == sectorWidth && CameraMover.newZ == 0) {
			StartCoroutine(resetActive(optionsScreen));
		}
		else if (CameraMover.newX == 0 && CameraMover.newZ == -50) {
			StartCoroutine(resetActive(exitScreen));
		}
		else if (CameraMover.newX == 2 * sectorWidth && CameraMover.newZ == 0) {
			StartCoroutine(resetActive(aboutScreen));
		}
		else if (CameraMover.newX == sectorWidth && CameraMover.newZ == -50) {
			StartCoroutine(resetActive(langScreen));
			backButton.SetActive(true);
		}
	}

	// Включает экраны, если они выключены
	IEnumerator resetActive (GameObject obj) {
		// Plays the transition sound and activates the screen 0.1 s later, then tags it "Active".
		gameSounds.data.audio.PlayOneShot(gameSounds.data.wrap);
		yield return new WaitForSeconds(0.1f);

		if (!obj.activeInHierarchy) {
			obj.SetActive(true);
		}

		obj.tag = "Active";
	}

	public void hideAll () { // ПРИ СТАРТЕ ВЫКЛЮЧАЕМ ВСЕ ЭКРАНЫ
		foreach (GameObject screen in Screens) {
			screen.SetActive(false);
		}
	}

	/// <summary>
	/// Pages the book by 15 along x. A target below 330 moves right, so from 0 it stops at 330;
	/// LevelBookLeft mirrors this at -330.
	/// </summary>
	public void LevelBookRight () {
		if (CameraMover.newX < 330) CameraMover.newX += 15;
	}
	public void LevelBookLeft () {
		if (CameraMover.newX > -330) CameraMover.newX -= 15;
	}

	public void goBack () {
		if (!inTutor) {
			DataController.data.startZPos = DataController.data.zPos = DataController.data.xPos = 0; // супер трюк!
			switch ((int)CameraMover.newZ) {
			case 300:
				// Maps the book's x back to a zone sector: -135 gives -20, 90 gives 0 and 120
				// gives 20.
				CameraMover.newX = CameraMover.newX <= -120 ? -sectorWidth : (CameraMover.newX <= 105 ? 0 : sectorWidth); // захован костыль
				CameraMover.newZ = 50;
				break;
			case 50:
				CameraMover.newX = 0;
				CameraMover.newZ = 0;
				break;
			case 0:
				// Steps one sector toward the centre, so 40 goes to 20 and 20 goes to 0. At x 0 it
				// moves to the exit screen at z -50.
				if (CameraMover.newX != 0) CameraMover.newX = Mathf.Sign(CameraMover.newX) * (Mathf.Abs(CameraMover.newX) - sectorWidth);
				else CameraMover.newZ = -50;
				break;
			case -50:
				// Only z changes, so from the language screen at (20, -50) this returns to options
				// at (20, 0).
				CameraMover.newZ = 0;
				break;
			}
		}
		else {
			// During the tutorial Back only closes it, but updateScreen still runs.
			tutor.SetActive(false);
			inTutor = false;
		}

		updateScreen ();
	}

	/// <summary>
	/// Sets the saved camera position to the level sector of the zone that lastLevel falls in. A
	/// lastLevel of 46 or more changes only startZPos.
	/// </summary>
	public void backCam () { // Возврат камеры, в случае выбора уровня меньше последнего открытого
		if (DataController.data.lastLevel < 16) {
			DataController.data.currentZone = 1;
			DataController.data.zPos = 45f;
			DataController.data.xPos = -sectorWidth;
		}
		else if (DataController.data.lastLevel < 31) {
			DataController.data.currentZone = 2;
			DataController.data.zPos = 45f;
			DataController.data.xPos = 0;
		}
		else if (DataController.data.lastLevel < 46) {
			DataController.data.currentZone = 3;
			DataController.data.zPos = 45f;
			DataController.data.xPos = sectorWidth;
		}
		DataController.data.startZPos = 5f;
	}

	public int sumZoneStars (int zone) {
		int result = 0;
		switch (zone) {
		case 1 :
			// Zone 1 sums 16 entries, indices 0 to 15; zones 2 and 3 sum 15 each, and any other
			// zone returns 0.
			for (int i = 0; i <= 15; i++) result += DataController.data.perfectLevels[i];
			break;
		case 2 :
			for (int i = 16; i <= 30; i++) result += DataController.data.perfectLevels[i];
			break;
		case 3 :
			for (int i = 31; i <= 45; i++) result += DataController.data.perfectLevels[i];
			break;
		}
		return result;
	}

	/// <summary>
	/// Sets proVer, which makes LBLevel open every level. It also raises currentZone to 3 and
	/// saves.
	/// </summary>
	public void ActivePro () {
		DataController.data.proVer = true;
		DataController.data.currentZone = 3;
		DataController.data.Save();
		if(PlayerPrefs.GetString("Language") == "ru") buy_state_txt.text = "АКТИВИРОВАНО";
		else buy_state_txt.text = "ACTIVATED";
	}

	public void enableShadows () {
		DataController.data.shadow = true;
		DataController.data.Save();
		light.shadows = LightShadows.Hard;
	}

	public void disableShadows () {
		DataController.data.shadow = false;
		DataController.data.Save();
		light.shadows = LightShadows.None;
	}

	/// <summary>
	/// A null object is ignored.
	/// </summary>
	public void switchObj (GameObject o, bool state) {
		if (o != null) o.SetActive(state);
	}
}
