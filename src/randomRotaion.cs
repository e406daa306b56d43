using UnityEngine;

/// <summary>
/// Applies a new random torque every frame. Integer Range gives whole values from -10 to 9.
/// </summary>
public class randomRotaion : MonoBehaviour 
{
	private Vector3 torque;
	// Update is called once per frame
	void Update () 
	{
		torque.x = Random.Range(-10,10);
		torque.y =  Random.Range(-10,10);
		torque.z =  Random.Range(-10,10);
		
		constantForce.torque = torque;
	}
}
