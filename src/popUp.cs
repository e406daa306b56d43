/*
 * Shows a what's-new message once per version value: Start compares version with the stored
 * "lastVer" and, if they differ, schedules ShowPopUp 2.5 s later.
 */
using UnityEngine;

public class popUp : MonoBehaviour 
{

	public bool showVer;	// показать окно с информацией об обновлении или нет
	public string version;
	public string RUmessage;

	public string ENmessage;

	// Use this for initialization
	void Start () 
	{
		string lastVer = PlayerPrefs.GetString("lastVer"); 
		if (lastVer != version)
		{
			// The version is stored before the message shows, so quitting during the delay still
			// skips the message next time.
			PlayerPrefs.SetString ("lastVer",version);
			Invoke("ShowPopUp",2.5f);
		}
	}
	
	public void ShowPopUp()
	{
		if (PlayerPrefs.GetString ("Language") == "ru")
		{
			AndroidMessage.Create("Что нового в версии " + version, RUmessage);
		}
		else
		{
			AndroidMessage.Create("Whats new in ver." + version, ENmessage);
		}
		Destroy(this);
	}
}
