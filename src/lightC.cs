using UnityEngine;

/// <summary>
/// Spins the object about its forward axis at 50 degrees per second.
/// </summary>
public class lightC : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.Rotate(Vector3.forward*Time.deltaTime*50);
	}
}
