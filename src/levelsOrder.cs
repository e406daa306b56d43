using UnityEngine;

/// <summary>
/// Level codes in display order: index 0 is level 1. Persistent singleton, like LevelsData.
/// </summary>
public class levelsOrder : MonoBehaviour {

	public static levelsOrder data;
	public string[] levels;

	void Awake () {
		// The first instance survives scene loads; later copies destroy themselves.
		if (data == null) {
			DontDestroyOnLoad(gameObject);
			data = this;
		}
		else if (data != this) {
			Destroy (gameObject);
		}
	}
}
