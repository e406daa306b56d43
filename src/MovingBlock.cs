/*
 * Gives a physics block its start-up behaviour and its in-play reactions. At start it can drop
 * gravity and add a random spin, snap a cube to a random 90-degree orientation, and mute or unmute
 * its audio from the sound setting. While the block moves it keeps the shared GameController from
 * marking the scene as asleep. Collisions play a knock sound whose loudness follows the impact
 * speed. Update only feeds the timer that limits how often those sounds can play.
 */
using UnityEngine;


public class MovingBlock:MonoBehaviour {
	public bool zeroGravity;
	public bool showVel;
	public bool isCube;
	public bool dontSleep;
	/// <summary>
	/// Parent captured in Start, so the block can be re-attached after OnTriggerStay detaches it.
	/// </summary>
	private Transform dom;
	private float timer;
	// Use this for initialization
	void Start () {
		dom = transform.parent;
		if(zeroGravity){

			// Integer overloads: power is 5 to 9, and ran is 1 or 2, with 2 turned into -1, so the
			// same-sized torque spins one way or the other about all three axes.
			float power = Random.Range(5, 10);
			float ran = Random.Range(1, 3);
			if(ran == 2f) ran = -1;
			rigidbody.useGravity = false;
			rigidbody.AddTorque(ran*power, ran*power, ran*power);
		}

		if(isCube){
			// ran is 0 to 8; for example, ran 0 gives no turn about back and -90 degrees about
			// left.
			int ran = Random.Range(0, 9);
			transform.Rotate(Vector3.back, 90*ran);
			transform.Rotate(Vector3.left, 90*(ran - 1));
		}

		if(DataController.data.sound){
			audio.volume = 1f;
		} else{
			audio.volume = 0f;
		}
	}

	void OnTriggerStay(Collider other){
		// Any motion above 0.15 in either speed keeps the shared sleep flag cleared, unless
		// dontSleep exempts this block.
		if(rigidbody.velocity.magnitude > 0.15f || 
			rigidbody.angularVelocity.magnitude > 0.15f)
		{
			if(!dontSleep){
				GameController.gc.isSleep = false;
			}
		}
		if(GameController.gc.constRotate){
			// Fast blocks leave their parent so the rotating parent does not drag them, and slow
			// ones return to dom.
			if(rigidbody.velocity.magnitude > 10){
				transform.parent = null;
			} else{
				transform.parent = dom;
			}
		}
	
	}

	void Update(){
		timer += Time.deltaTime;
	}

	void OnCollisionEnter(Collision other){
		// A static collider, such as the ground, has no rigidbody and stands still.
		float otherVel = other.gameObject.rigidbody != null ? other.gameObject.rigidbody.velocity.magnitude : 0f;
		// At least one side must be moving faster than 0.5, and timer must exceed 0.25 s since the
		// last knock, so repeated contacts don't stack sounds.
		if(otherVel > 0.5f ||
			rigidbody.velocity.magnitude > 0.5f){
			if(DataController.data.sound && timer > 0.25f){
				timer = 0f;
				// Volume is the sum of both speeds, so 0.4 and 0.3 give 0.7.
				float power = otherVel + rigidbody.velocity.magnitude;
				audio.volume = power;
				rigidbody.constraints = RigidbodyConstraints.None;
				if(other.gameObject.tag == "glass"){
					audio.PlayOneShot(gameSounds.data.knock_glass[Random.Range(0, gameSounds.data.knock_glass.Length)]);
				} else{
					audio.PlayOneShot(gameSounds.data.knocks[Random.Range(0, gameSounds.data.knocks.Length)]);
				}
			}
		}

	}

	void OnGUI(){
		if(showVel){
			// Debug readout shows squared magnitudes, not raw speeds.
			GUI.Label(new Rect(10, 60, 1000, 20), "angularVelocity =  " + rigidbody.angularVelocity.sqrMagnitude.ToString());
			GUI.Label(new Rect(10, 80, 1000, 20), "velocity =  " + rigidbody.velocity.sqrMagnitude.ToString());
			GUI.Label(new Rect(10, 100, 1000, 20), "IsSleeping =  " + rigidbody.IsSleeping().ToString());
		}
	}
}
