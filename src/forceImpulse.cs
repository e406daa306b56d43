/*
 * Applies impulse once, as a torque impulse, when the object starts.
 */
using UnityEngine;

public class forceImpulse : MonoBehaviour 
{
	public Vector3 impulse;
	
	void Start () 
	{
		rigidbody.AddTorque (impulse, ForceMode.Impulse);
    }
}
