using UnityEngine;

/// <summary>
/// Fullscreen toggle that persists across scenes. The sprite shows the current mode.
/// </summary>
public class screenChange : MonoBehaviour 
{
	static screenChange data;
	
	// Use this for initialization
	void Start () 
	{
		// One toggle is kept; the copy that a reload of its scene brings destroys itself.
		if (data == null)
		{
			DontDestroyOnLoad(gameObject);
			data = this;
		}
		else if (data != this)
		{
			Destroy(gameObject);
		}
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
