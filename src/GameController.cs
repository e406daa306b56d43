/*
 * Runs one level: Start reads its settings from LevelsData and DataController, each qualifying
 * mouse release fires a brick from the camera, and the level ends in a win or a failure. Targets
 * are counted by this object's trigger, which Start resizes. When none remain inside and all
 * generator shapes have spawned, CheckCubes picks the win sound, and LevelComplete stores the star
 * rating and saves both data stores. A needOne object leaving the trigger fails the level, as do
 * targets still inside after the last brick.
 */
using UnityEngine;

public class GameController : MonoBehaviour {
	public static GameController gc;

	public optionsZone options;

	public GameObject brick;

	public GameObject platform;
	public bool isUnlim;
	[HideInInspector]
	public int currBullets;
	[HideInInspector]
	public int startBullets;
	[HideInInspector]
	public int to3star;
	[HideInInspector]
	public int to2star;
	[HideInInspector]
	public int to1star;

	public bool freeCam;
	public bool onlyGreens;
	public bool constRotate;
	public float rotateSpeed;
	public bool isWind;
	public float windMax;
	public float windMin;
	
	private float timer;
	private float gameTime;
	private float firstDelay = 0.75f;
	private float ReloadDelay = 0.3f;

	public UIController ui;

	public bool shootingStarted;
	[HideInInspector]
	public bool canPlay;
	[HideInInspector]
	public bool menuShow;
	[HideInInspector]
	public bool lastOne;

	public bool TutorialLevel;
	private bool tutorShowed;
	public GameObject tutor;
	[HideInInspector]
	public bool failed;
	public Camera UICamera;
	public GameObject winWindow;
	[HideInInspector]
	public bool swiping;
	[HideInInspector]
	public bool finished;
	[HideInInspector]
	public bool spawned = true;
	[HideInInspector]
	public Vector3 wind;
	public int targets;
	public bool isSleep;
	[HideInInspector]
	public bool cubeFail;
	private bool winSend;

	[HideInInspector]
	public int levelIndex;
	[HideInInspector]
	public string levelCode;
	[HideInInspector]
	public int levelNum;
	[HideInInspector]
	public int levelZone;
	[HideInInspector]
	public string levelName;

	void Awake () {
		gc = this;

		GetComponent <AudioSource>().volume = 0;
	}
	
	void Start () { 
		if (DataController.data.music) {
			GetComponent <AudioSource>().volume = 1;
		} else {
			Destroy(GetComponent <AudioSource>());
		}

		levelCode = Application.loadedLevelName;
		levelIndex = LevelsData.data.GetLevelIndexByCode (levelCode);
		levelNum = GetLevelNumByCode (levelCode);
		levelName = LevelsData.data.Info [levelIndex].name;

		Singleton<AndroidGoogleAnalytics>.instance.SendView("Loaded Level #" + levelNum + " " + Application.loadedLevelName);

		//language
		if (PlayerPrefs.GetString ("Language") == "ru") {
			// Level names hold two languages split by '&': for "A&B", "ru" keeps "B" and any other
			// language keeps "A".
			levelName = levelName.Remove (0, levelName.IndexOf ('&') + 1);
		} else {
			levelName = levelName.Remove (levelName.IndexOf ('&'));
		}

		// Levels 1-15 are zone 1, 16-30 are zone 2, and 31 and up are zone 3; for example, level
		// 20 gives 2.
		levelZone = levelNum >= 31 ? 3 : (levelNum >= 16 ? 2 : 1);

		RenderSettings.skybox = options.skyBox;
		platform.GetComponent<Renderer> ().material = options.platform_usual;
		if (DataController.data.music) {
			GetComponent<AudioSource> ().clip = options.music;
			GetComponent<AudioSource> ().Play ();
		}
		LevelsData.data.Stat [levelNum].attempts++;

		failed = false;
		shootingStarted = false;
		// Play is held for the tutorial unless the showedTutor_ flag for this level code is 1.
		if (TutorialLevel && PlayerPrefs.GetInt ("showedTutor_" + levelCode) != 1) {
			canPlay = false;
			tutorShowed = false;
		} else {
			canPlay = true;
			tutorShowed = true;
		}
		if (tutor != null)
			tutor.SetActive (false);
		lastOne = false;

		if (isWind) {
			UpdateWind ();
		}

		failed = false;
		finished = false;
		menuShow = false;
		winWindow.SetActive (false);
		isSleep = true;
		cubeFail = false;
		
		startBullets = currBullets = LevelsData.data.Info [levelIndex].bullets;
		// Thresholds a zone does not use stay 0, so zone 3 rates by to3star alone and zone 2 by
		// to3star and to2star.
		to1star = to2star = to3star = 0;
		switch (levelZone) {
		case 1:
			to3star = LevelsData.data.Info [levelIndex].to3star;
			to2star = LevelsData.data.Info [levelIndex].to2star;
			to1star = LevelsData.data.Info [levelIndex].to1star;
			break;
		case 2:	
			to3star = LevelsData.data.Info [levelIndex].to3star;
			to2star = LevelsData.data.Info [levelIndex].to2star;
			break;
		case 3:
			to3star = LevelsData.data.Info [levelIndex].to3star;
			break;
		}

		DataController.data.lastLevel = levelNum;

		BoxCollider col = collider as BoxCollider;
		col.size = new Vector3 (30, 50, 30);
	}

	void OnHUI () {
	}

	public void Update () {

		if (Input.GetKey (KeyCode.R)) {
			Application.LoadLevel (Application.loadedLevel);
		}

		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (failed) {
				menuShow = true;
			} else if (finished) {
				menuShow = false;
			} else {
				menuShow = !menuShow;
			}
		}

		timer += Time.deltaTime;
		if (canPlay && !menuShow && tutorShowed)
			gameTime += Time.deltaTime;

		// One timer serves three gates: the tutorial popup after firstDelay, the first shot, and
		// the reload gap, since each shot sets it back to 0.
		if (timer > firstDelay && !tutorShowed && tutor != null && TutorialLevel) {
			if (PlayerPrefs.GetInt ("showedTutor_" + levelCode) == 1) {
				canPlay = true;
			} else {
				tutor.SetActive (true);
			}
			tutorShowed = true;
		}

		// A drag with horizontal mouse motion marks a swipe. The release that ends it is not a
		// shot, because swiping is cleared only further down, after the fire check.
		if (Input.GetMouseButton (0) && Input.GetAxis("Mouse X") != 0) {
			swiping = true;
		}
		if (timer > firstDelay || shootingStarted) {
			if (canPlay || failed) {
				if (!swiping) {
					// A shot needs a release, at least ReloadDelay since the last shot, and a
					// bullet left unless the level is unlimited.
					if (Input.GetMouseButtonUp (0) && timer > ReloadDelay && (currBullets > 0 || isUnlim)) {
						if (!menuShow) {
							RaycastHit hit;
							Ray uiRay = UICamera.ScreenPointToRay (Input.mousePosition);
							// A UICamera ray that hits any collider counts as a UI press and fires
							// nothing.
							if (!Physics.Raycast (uiRay, out hit)) {
								Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
								GameObject cube = (GameObject)Instantiate (brick, ray.origin, Quaternion.identity);
								if (cube.GetComponent<Rigidbody>() != null) {
									cube.GetComponent<Rigidbody>().velocity = ray.direction * 30;
									cube.GetComponent<Rigidbody>().angularVelocity = new Vector3 (Random.Range (-5, 5), Random.Range (-5, 5), Random.Range (-5, 5));
									if (isWind) {
										cube.GetComponent<Forces> ().wind = wind;
									}
									timer = 0;
									if (!isUnlim) {
										currBullets--;
										// Passes the number of shots used; with startBullets 5,
										// the first shot passes 1.
										ui.DestroyBall(startBullets - currBullets);
									}
								}
								gameSounds.data.GetComponent<AudioSource> ().PlayOneShot (gameSounds.data.woofs [Random.Range (0, gameSounds.data.woofs.Length)]);
								if (isWind) {
									UpdateWind ();
								}
								if (!isUnlim && currBullets==0) {
									lastOne = true;
								}
							}
						}
					}
					// Set on every non-swiping frame once the first delay has passed, so
					// CheckCubes starts running even before any shot.
					shootingStarted = true;
				}
			}
		}

		if (lastOne && !failed && canPlay) {
			// While the last brick is out and the level is live, each frame schedules a check half
			// a second later. DetectFail fails the level only if targets remain and isSleep holds.
			Invoke ("DetectFail", 0.5f);
		}

		if (constRotate) {
			platform.transform.Rotate (0, rotateSpeed * Time.deltaTime, 0);
		}
		if (swiping && Input.GetMouseButtonUp (0)) {
			swiping = false;
		}
		if (!failed && shootingStarted && tutorShowed)
			CheckCubes ();
	}

	void FixedUpdate () {
		isSleep = true;
	}

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "target") {
			targets++;
		}
	}

	void OnTriggerExit (Collider other) {
		if (other.gameObject.tag == "target") {
			targets--;
		}

		// A needOne object leaving the volume fails the level unless the level is already
		// finished.
		if (other.gameObject.tag == "needOne" && !finished) {
			cubeFail = true;
			LevelFailed ();
		}
	}

	void DestroyBlock (GameObject o) {
		GameObject effect = (GameObject)Instantiate (Resources.Load("Prefabs/mashines/Bzzz"), o.transform.position, Quaternion.identity);
		Destroy (effect, 1f);
		Destroy (o);
	}

	public void UpdateWind () {
		// The int overload excludes the upper bound, so this yields 1 or 2 and picks wind toward
		// +x or -x.
		switch (Random.Range(1, 3)) {
			case 1:
				wind = new Vector3 (Random.Range (windMin, windMax), 0, 0);
				break;
			case 2:
				wind = new Vector3 (-Random.Range (windMax, windMin), 0, 0);
				break;
		}
	}

	public void CheckCubes () {
		if (targets == 0) {
			if (isSleep || onlyGreens) {
				// spawned stays false while a generator still has shapes to place, and winSend
				// keeps the win from firing twice.
				if (!cubeFail && spawned && !winSend) {
					winSend = true;
					// The star sound plays when the shots used are within any threshold; with
					// to3star 2 and the others 0, 2 shots qualify and 3 do not.
					if (startBullets-currBullets <= to1star || startBullets-currBullets <= to2star || startBullets-currBullets <= to3star) {
						LevelWinStar ();
					} else {
						LevelWin ();
					}
					LevelComplete ();
				}
			}
		}
	}

	public void DebugWin () {
		if (!winSend) {
			// Counts one shot as used, then rates the same way as CheckCubes.
			currBullets--;
			winSend = true;
			if (startBullets-currBullets <= to1star || startBullets-currBullets <= to2star || startBullets-currBullets <= to3star) {
				LevelWinStar ();
			} else {
				LevelWin ();
			}
			LevelComplete ();
		}
	}

	public void DetectFail () {
		if (targets > 0 && isSleep && !failed) {
			LevelFailed ();
		}
	}

	public void LevelComplete () {
		canPlay = false;
		ui.hideUI ();
		int bul = startBullets - currBullets;
		// The rating is rewritten only for a new best: fewer shots than the record, or a first
		// clear where the record is 0.
		if (bul < LevelsData.data.Stat [levelNum].record || LevelsData.data.Stat [levelNum].record == 0) {
			LevelsData.data.Stat [levelNum].record = bul;
			if (levelZone == 1) {
				// Zone 1 rates 0-3, zone 2 rates 0-2 and zone 3 rates 0-1; for example, zone 2
				// with to3star 3, to2star 5 and 4 shots stores 1.
				if (bul <= to3star) {
					DataController.data.perfectLevels [levelNum] = 3;
				} else if (bul <= to2star) {
					DataController.data.perfectLevels [levelNum] = 2;
				} else if (bul <= to1star) {
					DataController.data.perfectLevels [levelNum] = 1;
				} else {
					DataController.data.perfectLevels [levelNum] = 0;
				}
			} else if (levelZone == 2) { 
				if (bul <= to3star) {
					DataController.data.perfectLevels [levelNum] = 2;
				} else if (bul <= to2star) {
					DataController.data.perfectLevels [levelNum] = 1;
				} else {
					DataController.data.perfectLevels [levelNum] = 0;
				}
			} else if (levelZone == 3) {
				if (bul <= to3star) {
					DataController.data.perfectLevels [levelNum] = 1;
				} else {
					DataController.data.perfectLevels [levelNum] = 0;
				}
			}

		}
		// Both stores are saved even when no new record was set.
		DataController.data.Save ();
		LevelsData.data.Save ();
	}

	public void LevelFailed () {
		if (!failed) {
			failed = true;
			menuShow = true;
			ui.waitTxt.SetActive(false);
			if(DataController.data.music){
				GetComponent <AudioSource>().Stop();
			}
			gameSounds.data.GetComponent<AudioSource> ().PlayOneShot (gameSounds.data.failSound);
			platform.GetComponent<Renderer> ().material = options.platform_bad;
		}
	}
	
	public void LevelWin () {
		finished = true;
		platform.GetComponent<Renderer>().material = options.platform_good;
		if(DataController.data.music){
			GetComponent <AudioSource>().Stop();
		}
		gameSounds.data.GetComponent<AudioSource> ().PlayOneShot (gameSounds.data.winSound);
		winWindow.SetActive (true);
	}

	public void LevelWinStar () {
		finished = true;
		platform.GetComponent<Renderer>().material = options.platform_good;
		if(DataController.data.music){
			GetComponent <AudioSource>().Stop();
		}
		gameSounds.data.GetComponent<AudioSource> ().PlayOneShot (gameSounds.data.winStarSound);
		winWindow.SetActive (true);
	}

	public void loadNextLevel () {
		// Played time accrues only while play is allowed, no menu is shown and the tutorial is
		// done. It is added here before the scene changes.
		LevelsData.data.Stat [levelNum].timeSpend += gameTime;
		LevelsData.data.Save ();

		// Scene 0 gets the camera placed at the next level here, and at the current level in
		// loadMenu.
		updateCamXZ(1);
		DataController.data.showLoading();
		Application.LoadLevel (0);
	}

	public void loadMenu () {
		LevelsData.data.Stat [levelNum].timeSpend += gameTime;
		LevelsData.data.Save ();

		updateCamXZ(0);
		DataController.data.showLoading();
		Application.LoadLevel (0);
	}

	public void reloadLevel () {
		LevelsData.data.Stat [levelNum].timeSpend += gameTime;
		LevelsData.data.Save ();
		DataController.data.showLoading();
		Application.LoadLevel (levelCode);
	}

	public void switchMenu () {
		if (failed || finished) {
			menuShow = true;
		} else {
			menuShow = !menuShow;
		}
	}

	public void updateCamXZ (int i) {
		if (levelNum+i <= 45) {
			// Example: levelNum 10 with i 1 gives -15*(23-11) = -180. Past level 45 a fixed
			// position is used.
			DataController.data.xPos = -15*(23 - (levelNum + i));
			DataController.data.startZPos = 300;
			DataController.data.zPos = 300;
		} else {
			DataController.data.xPos = 40;
			DataController.data.startZPos = -50;
			DataController.data.zPos = 0;
		}
	} 

	public int GetLevelNumByCode(string code) {
		int i = -1;
		string s;
		do {
			i++;
			// Returns the 1-based position of code in levelsOrder. The code must be in the list,
			// since the loop stops only on a match.
			s = levelsOrder.data.levels [i];
		} while (s != code);
		return i + 1;
	}
}
