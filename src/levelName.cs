using UnityEngine;

/// <summary>
/// Shows the level name, which fades out at half an alpha unit per second.
/// </summary>
public class levelName : MonoBehaviour 
{
	private tk2dTextMesh name;
	// Use this for initialization
	void Start () 
	{
		// The small delay lets GameController set levelName first.
		Invoke("GetName",0.01f);
		name = GetComponent<tk2dTextMesh>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		Color color = name.color;
		color.a = color.a - Time.deltaTime/2;
		name.color = color;
	}
	
	public void GetName()
	{
		name.text = GameController.gc.levelName;
	}
}
