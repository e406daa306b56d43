/*
 * A click hides the arrow if one is set, lets gravity act, pushes the body with an impulse of 9
 * along X and plays woofs[1]; every collision plays knocks[2].
 */
using UnityEngine;

public class tutorSphere : MonoBehaviour 
{
    public GameObject arrow;
	void OnMouseDown()
	{	
        if (arrow != null)
            arrow.SetActive(false);
		rigidbody.useGravity = true;
        rigidbody.AddForce(9f,0f,0f,ForceMode.Impulse);
		
		gameSounds.data.audio.PlayOneShot(gameSounds.data.woofs[1]);
	}
	
	void OnCollisionEnter(Collision other)
	{
		
			gameSounds.data.audio.PlayOneShot(gameSounds.data.knocks[2]);
		
	}
}
