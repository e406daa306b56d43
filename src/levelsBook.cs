using UnityEngine;

/// <summary>
/// Empty behaviour, kept as a marker component.
/// </summary>
public class levelsBook : MonoBehaviour 
{
	
	
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
