/*
 * Shows a splash for two seconds on the first menu visit, then activates and tags the main screen,
 * records that the splash was shown, and destroys itself; later visits or show false skip straight
 * to HideSplash.
 */
using UnityEngine;

public class Splash:MonoBehaviour {
	public bool show;
	// Use this for initialization
	void Start () {
		if(DataController.data.splashed){
			Destroy(gameObject);
		}
		if(!show){
			HideSplash();
		}
		transform.localPosition = new Vector3(0, 0, 4);
		Invoke("HideSplash", 2f);
			
	}

	public void HideSplash(){
		MenuController.menu.mainScreen.SetActive(true);
		MenuController.menu.mainScreen.tag = "Active";
		DataController.data.splashed = true;
		Destroy(gameObject);
	}

}
