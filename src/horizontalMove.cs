/*
 * Moves a rigidbody back and forth along one axis between Min and Max in local space, and fixes
 * the rotation of bodies that rest on it.
 */
using UnityEngine;

public class horizontalMove : MonoBehaviour 
{
	public Vector3 speed;
	public float Min;
	public float Max;
	public bool tuda;
		
	void FixedUpdate () 
	{
		// The axis is the first positive component of speed, checked x, then y, then z; if none is
		// positive the direction never flips. Example: with speed.x 2 and Max 5, at x 5.1 tuda
		// flips and the motion reverses at 2 units per second.
		if (speed.x > 0)
		{
			if (transform.localPosition.x < Min || transform.localPosition.x > Max)
			{
				tuda = !tuda;
			}
		}
		else
		if (speed.y > 0)
		{
			if (transform.localPosition.y < Min || transform.localPosition.y > Max)
			{
				tuda = !tuda;
			}
		}
		else
		if (speed.z > 0)
		{
			if (transform.localPosition.z < Min || transform.localPosition.z > Max)
			{
				tuda = !tuda;
			}
		}
		if (tuda)
		{
			rigidbody.MovePosition(rigidbody.position +  speed*Time.deltaTime);
		}
		else
		{
			rigidbody.MovePosition(rigidbody.position - speed*Time.deltaTime);
		}
    }
	
	void OnCollisionStay(Collision other)
	{
		if (speed.x > 0)
		{
			// This replaces every constraint on the touching body, not only the named rotation
			// axis.
			other.gameObject.rigidbody.constraints = RigidbodyConstraints.FreezeRotationY;
		}
		else
		if (speed.y > 0)
		{
			other.gameObject.rigidbody.constraints = RigidbodyConstraints.FreezeRotationY;	
		}
		else
		if (speed.z > 0)
		{
			other.gameObject.rigidbody.constraints = RigidbodyConstraints.FreezeRotationX;	
		}
	}
}
