/*
 * Fires the shapes of container in order from spawnPoint, one per period after delay while play is
 * allowed, and marks GameController spawned only after the last one. Each shot gets an impulse of
 * speed along spawnPoint's local down direction and moves this object one unit along its own up
 * axis.
 */
using UnityEngine;

public class GeneratorPushka : MonoBehaviour {

	public spawnObjects container;
	public Transform spawnPoint;
	public float speed;
	public ParticleSystem Bzz;
	private int count;
	private int i;
	private float timer;
	public float period;
	public float delay;
	private float delaytimer;

	private Vector3 startPos;

	// Use this for initialization
	void Start () {
		count = 0;
		foreach (GameObject obj in container.shapes) {
			count++;
		}
		GameController.gc.spawned = false;
		startPos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		// Each frame moves the object 5% of the way back to its starting local position, undoing
		// the kick from each shot over several frames.
		transform.localPosition = Vector3.Slerp (transform.localPosition, startPos, 0.05f);
		delaytimer += Time.deltaTime;
		if (delaytimer > delay) {
			timer += Time.deltaTime;
			if (timer > period && i < count && GameController.gc.canPlay) {
				GameObject cube = (GameObject)Instantiate (container.shapes[i], spawnPoint.position, Quaternion.identity);
				cube.GetComponent<Rigidbody>().AddForce(spawnPoint.TransformDirection(Vector3.down) * speed, ForceMode.Impulse);
				transform.Translate (Vector3.up, Space.Self);
				timer = 0;
				i++;
				Bzz.Play ();
				GetComponent<AudioSource>().Play ();
			}	
		}
		if (i == count) {
			GameController.gc.spawned = true;
		}
	}
}
