/*
 * A thrown menu object destroys itself 3 seconds after start. Its volume follows the sound
 * setting, and each collision makes it a trigger and plays a random knock.
 */
using UnityEngine;

public class MenuBullet : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Destroy(this.gameObject, 3);
		if (DataController.data.sound) audio.volume = 1;
		else audio.volume = 0;
	}

	void OnCollisionEnter (Collision other) {
		collider.isTrigger = true;
		audio.PlayOneShot(gameSounds.data.knocks[Random.Range(0, gameSounds.data.knocks.Length)]);
	}
}
