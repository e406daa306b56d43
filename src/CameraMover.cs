using UnityEngine;

/// <summary>
/// Moves the menu camera toward the target newX, newY, newZ, and reports vertical swipes in the
/// menu and in levels through swiper.
/// </summary>
public class CameraMover : MonoBehaviour {

	public static float newX;
	public static float newY;
	public static float newZ;
	public static CameraMover swiper;

	public float speed = 5f;
	public float minSwipe = 50f;

	// True only in the frame in which a vertical swipe ends.
	[HideInInspector]
	public bool swipeUp;
	[HideInInspector]
	public bool swipeDown;

	bool inMenu;
	bool shown;
	Vector3 pressPos;

	void Awake () {
		swiper = this;
	}

	void Start () {
		inMenu = Application.loadedLevel == 0;
		if (inMenu) {
			newX = DataController.data.xPos;
			newZ = DataController.data.zPos;
			transform.position = new Vector3(DataController.data.startXPos, newY, DataController.data.startZPos);
		}
	}

	void Update () {
		swipeUp = swipeDown = false;
		if (Input.GetMouseButtonDown(0)) pressPos = Input.mousePosition;
		if (Input.GetMouseButtonUp(0)) {
			Vector3 d = Input.mousePosition - pressPos;
			if (Mathf.Abs(d.y) > minSwipe && Mathf.Abs(d.y) > Mathf.Abs(d.x)) {
				swipeUp = d.y > 0;
				swipeDown = d.y < 0;
			}
		}

		if (!inMenu) return;

		// After a level or a reload, the screen at the stored position shows at once.
		if (!shown) {
			shown = true;
			if (DataController.data.splashed) MenuController.menu.updateScreen();
		}
		transform.position = Vector3.Lerp(transform.position, new Vector3(newX, newY, newZ), speed * Time.deltaTime);
	}
}
