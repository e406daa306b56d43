/*
 * Grows a tk2d sprite from zero toward a uniform scale of 0.8, eased by SmoothDamp over about half
 * a second; the z scale serves as the current value.
 */
using UnityEngine;

public class bigStar : MonoBehaviour {

	private float yVelocity;
	private tk2dSprite sprite;
	// Use this for initialization
	void Start () {
		sprite = GetComponent<tk2dSprite>();
		sprite.scale = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () {
		float newScale = Mathf.SmoothDamp(sprite.scale.z, 0.8f, ref yVelocity, 0.5f);
		sprite.scale = new Vector3(newScale, newScale, newScale);
	}
}
