/*
 * Destroys anything that enters this trigger and leaves an effect, loaded from Resources, at its
 * position; the effect is removed one second later.
 */
using UnityEngine;

public class deadCollider: MonoBehaviour 
{
	void OnTriggerEnter(Collider other)
	{
		DestroyBlock(other.gameObject);
	}
	
	public void DestroyBlock(GameObject o)
	{	
		var effect = (GameObject)Instantiate(Resources.Load("Prefabs/mashines/Bzzz"),o.transform.position,Quaternion.identity);
			Destroy(effect,1f);	
		Destroy(o);
	}
}
