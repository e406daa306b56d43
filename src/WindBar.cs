/*
 * Animates a wind indicator by scrolling its texture at a rate set by wind strength. Outside
 * tutorials it also stretches the bar to the wind's size and direction. For example, wind -0.5
 * gives x-scale -3, mirroring the bar, tiles the texture 6 times and scrolls it 3 units per
 * second.
 */
using UnityEngine;

public class WindBar : MonoBehaviour {
	private float wind;
	private float offset;
	private bool toLeft;
	public bool tutorial;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(tutorial){
			// Tutorial uses a fixed 0.2 wind with no scale change.
			wind = 0.2f;
			offset += Time.deltaTime * Mathf.Abs(wind) * 6;
			renderer.material.mainTextureOffset = new Vector2(-offset, 0);
		} else{
			wind = GameController.gc.wind.x;
			if(wind < 0){
				toLeft = true;
			} else {
				toLeft = false;
			}
			offset += Time.deltaTime * Mathf.Abs(wind) * 6;

			if(toLeft){
				transform.localScale = new Vector3(wind*6, 0.25f, 1);
			} else{
				transform.localScale = new Vector3(Mathf.Abs(wind)*6, 0.25f, 1);
			}
			renderer.material.mainTextureScale  = new Vector2(Mathf.Abs(wind)*6*2, 1);
			renderer.material.mainTextureOffset = new Vector2(-offset, 0);
		}
	}
}
