/*
 * Slides an object in from an offset each time it is enabled. It can also slide it back out later
 * and destroy it. Awake captures the resting local position once, so moving the object before
 * enabling changes nothing.
 */
using UnityEngine;
using System.Collections;

public class appear : MonoBehaviour {
	public Vector3 distance;
	private Vector3 startPos;
	public float delay;
	public float time;
	public float timeBeforeAway;
	public bool awayDie;
	public bool showLog;


	void Awake(){
		startPos = transform.localPosition;
	}

	// Use this for initialization
	void OnEnable () {
		transform.localPosition = startPos + distance;
		StartCoroutine(iMove(delay));
	}

	IEnumerator iMove(float waitTime){
		transform.localPosition = startPos + distance;
		yield return new WaitForSeconds(waitTime);
		iTween.MoveTo(gameObject, iTween.Hash("position", startPos, "isLocal", true, "time", time, "easeType", iTween.EaseType.easeOutCubic));
		if(timeBeforeAway > 0){
			// Counted from when the in-tween starts, so delay is applied again here.
			yield return new WaitForSeconds(delay + time + timeBeforeAway);
			iTween.MoveTo(gameObject, iTween.Hash("position", startPos + distance, "isLocal", true, "time", time, "easeType", iTween.EaseType.easeOutCubic));
			if(awayDie){
				// The extra 0.5 s lets the out-tween finish before destruction.
				Destroy(gameObject, time + 0.5f);
			}
		}

		
	}
	
}
