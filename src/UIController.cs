/*
 * Drives the in-level ammo display. Start reads the ball count and star thresholds from
 * GameController, and removes star tiers and the skip button by level zone. Once play may begin,
 * Update spawns up to six ball icons, one every 0.4 s, and counts any further balls on a "+N"
 * label. Update also slides the home, restart and skip buttons in or out with the menu state.
 * DestroyBall removes an icon by its sphere number and drops any star it carries.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIController:MonoBehaviour {
	public GameObject UISphere;
	public GameObject star3;
	public GameObject star2;
	public GameObject star1;
	public GameObject visible;
	public GameObject redPlus;
	public GameObject homeButton;
	public GameObject restartButton;
	public GameObject skipButton;
	public GameObject waitTxt;
	/// <summary>
	/// Spawned icons in spawn order; DestroyBall indexes this list by sphere number minus one,
	/// which matches as long as it held nothing before the first spawn.
	/// </summary>
	public List<GameObject> spheres;
	public Transform SpawnPoint;
	public tk2dTextMesh moreBalls;
	public GameObject ballsRoom;
	private int bullets;
	private int visibleBullets;
	private int invisibleBullets;
	private int starBul3; 
	private int starBul2;
	private int starBul1;
	/// <summary>
	/// Starts at 1 and names each spawned icon, so the icon for ball n is "Sphere" + n.
	/// </summary>
	private int sphereID = 1;
	private float timer;
	private bool uiShowed;
	// Use this for initialization
	void Start () {
		bullets = GameController.gc.currBullets;
		starBul3 = GameController.gc.to3star;
		starBul2 = GameController.gc.to2star;
		starBul1 = GameController.gc.to1star;
		visible.SetActive(false);
		// Only six icons fit; with 9 balls this is 3 and the label reads "+3".
		invisibleBullets = bullets - 6;
		if(invisibleBullets > 0){
			moreBalls.text = "+" + invisibleBullets.ToString();
			// Two-digit counts get a smaller scale so the text fits.
			if(invisibleBullets >= 10){
				moreBalls.scale = new Vector3(0.6f, 0.6f, 0.6f);
			} else{
				moreBalls.scale = new Vector3(0.7f, 0.7f, 0.7f);
			}
		}
		moreBalls.gameObject.SetActive(false);
		if(GameController.gc.freeCam){
			redPlus.SetActive(false);
		}
		if(GameController.gc.levelZone == 2){
			// Null stars are skipped by the spawn and DestroyBall checks, so zone 2 shows two
			// stars and zone 3 shows one.
			star1 = null;
		} else if(GameController.gc.levelZone == 3){
			Destroy(skipButton.gameObject);
			star1 = null;
			star2 = null;
			skipButton = null;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(uiShowed){
			timer += Time.deltaTime;
			// Spawns at most one icon per 0.4 s, and only while fewer than six are visible and
			// balls remain.
			if(bullets > 0 && timer > 0.4f && visibleBullets < 6){
				GameObject newSphere = (GameObject)Instantiate(UISphere, SpawnPoint.position, Quaternion.identity);
				newSphere.name = "Sphere" + sphereID;
				newSphere.transform.parent = ballsRoom.transform;
				spheres.Add(newSphere);
				bullets--;
				visibleBullets++;
				// Sphere IDs start at 1, so with starBul3 equal to 2 the third star rides on
				// Sphere3; at most one star attaches to each icon.
				if(sphereID - 1 == starBul3){
					star3.transform.parent = newSphere.transform;
					star3.transform.localPosition = new Vector3(0, 0, -0.2f);
				} else if(sphereID - 1 == starBul2 && star2 != null){
					star2.transform.parent = newSphere.transform;
					star2.transform.localPosition = new Vector3(0, 0, -0.2f);
				} else if(sphereID - 1 == starBul1 && star1 != null){
					star1.transform.parent = newSphere.transform;
					star1.transform.localPosition = new Vector3(0, 0, -0.2f);
				}

				sphereID++;
				// The "+N" label appears only once all six icon slots are filled.
				if(visibleBullets == 6 && invisibleBullets > 0){
					moreBalls.gameObject.SetActive(true);
				}
				
				timer = 0f;
			}

			// The tween is restarted every frame; buttons sit close in while the menu is shown and
			// far off-screen otherwise.
			if(GameController.gc.menuShow){
				iTween.MoveTo(homeButton, iTween.Hash("position", new Vector3(-1.5f, 0, 0), "isLocal", true,
					"time", 0.5f, "easeType", iTween.EaseType.easeOutCubic));
				iTween.MoveTo(restartButton, iTween.Hash("position", new Vector3(1.5f, 0, 0), "isLocal", true,
					"time", 0.5f, "easeType", iTween.EaseType.easeOutCubic));
				if(skipButton != null){
					iTween.MoveTo(skipButton, iTween.Hash("position", new Vector3(0, -1.5f, 0), "isLocal", true,
						"time", 0.5f, "easeType", iTween.EaseType.easeOutCubic));
				}
			} else{
				iTween.MoveTo(homeButton, iTween.Hash("position", new Vector3(-10f, 0, 0), "isLocal", true,
					"time", 0.5f, "easeType", iTween.EaseType.easeOutCubic));
				iTween.MoveTo(restartButton, iTween.Hash("position", new Vector3(10f, 0, 0), "isLocal", true,
					"time", 0.5f, "easeType", iTween.EaseType.easeOutCubic));
				if(skipButton != null){
					iTween.MoveTo(skipButton, iTween.Hash("position", new Vector3(0, -5f, 0), "isLocal", true,
						"time", 0.5f, "easeType", iTween.EaseType.easeOutCubic));
				}
			}
			// The wait text shows once all targets are gone, the level has spawned and shooting
			// has started, and the level has not failed.
			if(GameController.gc.targets == 0 && GameController.gc.spawned && !GameController.gc.failed && GameController.gc.shootingStarted){
				waitTxt.SetActive(true);
			}
		}
		if(!uiShowed){
			// Tutorial levels keep the UI hidden until canPlay is set.
			if(!GameController.gc.TutorialLevel || GameController.gc.canPlay){
				showUI();
			}
		}
	}

	/// <summary>
	/// i is the sphere number, not a list index, so spheres[i - 1] is that icon.
	/// </summary>
	public void DestroyBall(int i){
		if(i - 1 == starBul3){
			freeStar(star3);
		}
		if(i - 1 == starBul2 && star2 != null){
			freeStar(star2);
		}
		if(i - 1 == starBul1 && star1 != null){
			freeStar(star1);
		}
		Destroy(spheres[i - 1]);
		visibleBullets--;
		// Lowers the hidden count even when it is already zero, so the label stays hidden from
		// then on.
		invisibleBullets --;
		if(invisibleBullets > 0){
			moreBalls.text = "+" + invisibleBullets.ToString();
		} else{
			moreBalls.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Detaches the star, plays the fall sound and adds a Rigidbody so it drops under physics; it
	/// is destroyed two seconds later.
	/// </summary>
	public void freeStar(GameObject star){
		star.transform.parent = null;
		gameSounds.data.audio.PlayOneShot(gameSounds.data.starFall);
		star.AddComponent<Rigidbody>();
		Destroy(star, 2f);
	}

	public void showUI(){
		visible.SetActive(true);
		waitTxt.SetActive(false);
		uiShowed = true;
	}

	public void hideUI(){
		visible.SetActive(false);
	}
}
