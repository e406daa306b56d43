/*
 * Spawns the shapes of container in order at spawnPoint, one per period once delay has passed and
 * only while play is allowed. It sets GameController.gc.spawned to false at start and to true once
 * all shapes are placed, which holds back the win check. An empty list sets it true on the first
 * frame.
 */
using UnityEngine;

public class Generator : MonoBehaviour {

	public spawnObjects container;
	public Transform spawnPoint;
	public ParticleSystem Bzz;
	private int count;
	private int i;
	private float timer;
	public float period;
	public float delay;
	private float delaytimer;

	// Use this for initialization
	void Start () {
		count = 0;
		foreach (GameObject obj in container.shapes) {
			count++;
		}
		GameController.gc.spawned = false;
	}
	
	// Update is called once per frame
	void Update () {
		delaytimer += Time.deltaTime;
		if (delaytimer > delay) {
			timer += Time.deltaTime;
			if (timer > period && i < count && GameController.gc.canPlay) {
				Instantiate (container.shapes[i], spawnPoint.position, Quaternion.identity);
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
