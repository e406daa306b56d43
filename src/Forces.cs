/*
 * Pushes a thrown body by a wind vector at every physics step until it settles. The push stops
 * once the body stays inside a "nowind" trigger for more than one second in a single stay, which
 * parents it to basePlatform. It also stops after any collision, which zeroes wind.
 */
using UnityEngine;
using System.Collections;

public class Forces : MonoBehaviour {

	public Vector3 wind;
	public bool entered;
	private float timer;

	void Start () {
		timer = 0;
	}

	void FixedUpdate () {
		if (!entered)
			transform.GetComponent<Rigidbody>().velocity += wind;

	}

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "nowind") {
			StartCoroutine ("UpdateBullet");
		}
	}

	void OnTriggerStay (Collider other) {
		if (other.gameObject.tag == "nowind") {
			if (!entered) {
				timer += Time.deltaTime;
			}
			if (timer > 1) {
				transform.parent = GameObject.Find ("basePlatform").transform;
				entered = true;
			}
				
		}
	}

	void OnCollisionEnter (Collision other) {
		wind = Vector3.zero;
		if (other.gameObject.tag == "target") {
			transform.GetComponent<Rigidbody>().mass = 1;
		}
	}

	void OnGUI () {
	}

	void OnTriggerExit (Collider other) {
		if (other.gameObject.tag == "nowind") {
			timer = 0;
		}
	}

	/// <summary>
	/// Sets mass to 1 five seconds after entering a "nowind" trigger, as a target hit does at once.
	/// </summary>
	private IEnumerator UpdateBullet () {
		yield return new WaitForSeconds(5);

		GetComponent<Rigidbody>().mass = 1;
	}
}
