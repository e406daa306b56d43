/*
 * Hides this object after the main camera has stayed farther than minDistance for over one second;
 * coming closer resets the count, and so does re-enabling.
 */
using UnityEngine;

public class Zone : MonoBehaviour {
	public int minDistance;
	private float timer;
	private float distance;
	// Use this for initialization

	void OnEnable () {
		timer = 0;
	}
	
	// Update is called once per frame
	void Update () {
		distance = Vector3.Distance(transform.position, Camera.main.transform.position);
		if(distance > minDistance){
			timer += Time.deltaTime;
		} else{
			timer = 0f;
		}
		if(timer > 1){
			gameObject.SetActive(false);
		}
	
	}
}
