using UnityEngine;

/// <summary>
/// Fullscreen toggle that persists across scenes. The sprite shows the current mode.
/// </summary>
public class screenChange : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
		DontDestroyOnLoad(gameObject);
	}
	
	void OnMouseUp()
	{
		if (Screen.fullScreen)
		{
			Screen.fullScreen = false;
			GetComponent<tk2dSprite>().SetSprite(25);
		}
		else
		{
			Screen.fullScreen = true;
			GetComponent<tk2dSprite>().SetSprite(26);
		}
	}
}
