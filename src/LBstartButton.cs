/*
 * On click shows loading, loads the scene named by the level code that LBLevel.openLevel stored,
 * and resets DataController's camera positions for the new scene.
 */
using UnityEngine;

public class LBstartButton : MonoBehaviour {

	[HideInInspector]
	public string levelCode;
	
	void OnMouseUpAsButton() {
		DataController.data.showLoading();
		Application.LoadLevel(levelCode);
		DataController.data.zPos = DataController.data.xPos = 0;
		DataController.data.startZPos = -300;
	}
}
