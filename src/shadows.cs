using UnityEngine;

/// <summary>
/// Only switches shadows off; it never turns them on.
/// </summary>
public class shadows : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		if (!DataController.data.shadow)
		{
			GetComponent<Light>().shadows = LightShadows.None;
		}
	}
}
