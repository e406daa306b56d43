using UnityEngine;

/// <summary>
/// Loading overlay that persists across scenes. It is turned on to hide the scene switch.
/// </summary>
public class loading : MonoBehaviour 
{
	public static loading data;
	void Start () 
	{
		if (data == null)
		{
	        DontDestroyOnLoad(this.gameObject);
	        data = this;
	    }
		else if (data != this)
		{
	        Destroy(this.gameObject);
	    } 
		// Disabled after setup, so OnEnable runs again on each later enable.
		enabled = false;
		DontDestroyOnLoad(this.gameObject);
	}
	
	void OnEnable()
	{
		// Only the kept overlay covers a switch: the scene's first enable comes before Start, and a
		// copy that a scene load brings is destroyed.
		if (data != this) return;
		// Requires an active object tagged UICamera whenever this is enabled.
		GameObject.FindWithTag("UICamera").SetActive(false);
		transform.position = Camera.main.transform.position;
		transform.rotation = Camera.main.transform.rotation;
	}
}
