/*
 * Keeps the game's settings and progress on one object that survives scene loads, storing them as
 * an XML string in PlayerPrefs under "xmlData". Awake loads that record into the public fields,
 * keeps the first instance as the static data and destroys later copies, then picks a language on
 * first run. Other code changes the fields and calls Save to write them back. The static loading
 * object is shown by showLoading before a scene change and hidden after each level loads.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

//xml class
public class XMLData {
	/// <summary>
	/// Mirror of the persisted DataController fields, so XmlSerializer writes each public field as
	/// an element.
	/// </summary>
	public float lastLevel;
	public List<int> perfectLevels;
	public int currentZone;
	public bool sound;
	public bool music;
	public bool proVer;
	public bool shadow;
	public int attempts;
}

public class DataController : MonoBehaviour {
	
	static public DataController data;
	static public GameObject loading;

	public int currentZone = 1;

	public float lastLevel;
	public List<int> perfectLevels;

	public float zPos;
	public float xPos;
	public float startZPos;
	public float startXPos;

	public bool sound;
	public bool music;
	public bool proVer;
	public bool shadow;
	public bool showGUI;
	public bool splashed;
	public int attempts;

	void Awake () {
		
		loading = GameObject.Find ("loading");

		Load ();

		if (data == null) {
			DontDestroyOnLoad (gameObject);
			data = this;
		} else if (data != this) {
			Destroy (gameObject);
		}

		// An empty stored language means first run: Russian or Ukrainian systems get "ru" and all
		// others "en", then the current scene is reloaded so it starts with the language already
		// set.
		if (PlayerPrefs.GetString ("Language", "") == "") {
			if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian) {
				PlayerPrefs.SetString ("Language", "ru");
			} else {
				PlayerPrefs.SetString ("Language", "en");
			}
			PlayerPrefs.Save ();
			Application.LoadLevel (Application.loadedLevel);
		}
	}

	void OnGUI () {
		if (showGUI) {
			if (GUI.Button (new Rect(10, 0, 50, 50), "Save"))
				Save ();
			if (GUI.Button (new Rect(10, 50, 50, 50), "Load"))
				Load ();
			if (GUI.Button (new Rect(10, 100, 50, 50), "Clear")) {
				// 46 zero entries indexed by level number, so levels 0 to 45 fit.
				perfectLevels = new List<int>(new int[46]);
				// Clear writes only a default record to PlayerPrefs. The other in-memory fields
				// keep their values until Load is pressed.
				Clear ();
			}
			if (GUI.Button (new Rect(10, 150, 50, 50), "DelPrefs")) {
				PlayerPrefs.DeleteAll();
				PlayerPrefs.Save();
			}
		}
	}

	public void Save () {

		XMLData con = new XMLData();
		con.lastLevel = lastLevel;
		con.perfectLevels = perfectLevels;
		con.currentZone = currentZone;
		con.sound = sound;
		con.music = music;
		con.proVer = proVer;
		con.shadow = shadow;
		con.attempts = attempts;
		XmlSerializer ser = new XmlSerializer(typeof(XMLData)); 
		StringWriter textWriter = new StringWriter(); 
		ser.Serialize(textWriter, con);
		PlayerPrefs.SetString ("xmlData", textWriter.ToString ());

	}

	public void Load () {

		// The default "null" marks that no record is stored; in that case the current field values
		// are saved as the first record.
		if (PlayerPrefs.GetString ("xmlData", "null") != "null") {
			XmlSerializer ser = new XmlSerializer(typeof(XMLData));
			StringReader sr = new StringReader(PlayerPrefs.GetString("xmlData"));
			XMLData conClone = ser.Deserialize(XmlReader.Create(sr)) as XMLData; 
			lastLevel = conClone.lastLevel;
			perfectLevels = conClone.perfectLevels;
			currentZone = conClone.currentZone;
			sound = conClone.sound;
			music = conClone.music;
			proVer = conClone.proVer;
			shadow = conClone.shadow;
			attempts = conClone.attempts;
		} else {
			Save ();
		}
	}

	public void Clear () {

		XMLData con = new XMLData();
		con.lastLevel = 1;
		con.perfectLevels = new List<int>(new int[46]);
		con.currentZone = 1;
		con.sound = true;
		con.music = true;
		con.proVer = false;
		con.shadow = true;
		con.attempts = 0;
		XmlSerializer ser = new XmlSerializer(typeof(XMLData)); 
		StringWriter textWriter = new StringWriter(); 
		ser.Serialize(textWriter, con);
		PlayerPrefs.SetString ("xmlData", textWriter.ToString ());
	}

	public void ResetAll () {
		for (int i = 0; i < perfectLevels.Count; i++) {
			perfectLevels [i] = 0;
		}
		GetComponent <LevelsData> ().Clear ();
	}

	void OnLevelWasLoaded () {
		if (loading != null) {
			loading.SetActive (false);
		}
	}

	public void showLoading () {
		if (loading != null) {
			loading.SetActive(true);
			loading.GetComponent<loading>().enabled = true;
		}
	}
}
