/*
 * Keeps one instance across scenes, holding level info (Infos) and per-level play statistics
 * (Stats). Only the statistics are stored: Save serializes them as XML into the PlayerPrefs key
 * "xmlStat", and Load replaces Stat from that key. The first Load, with no stored key, saves the
 * current list as the starting data. GetLevelIndexByCode maps a level code to its position in
 * Info.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

public class LevelsData : MonoBehaviour {

	public bool showGUI;
	public List<Infos> Info;
	public List<Stats> Stat;
	public static LevelsData data;

	[System.Serializable]
	public class Infos {
		public string code;
		public int bullets;
		public int to3star;
		public int to2star;
		public int to1star;
		public string name = "&";
	}

	[System.Serializable]
	public class Stats {
		public int attempts;
		public int record;
		public float timeSpend;
	}

	public class XMLData {
		public List<Stats> Stat;
	}
	
	/// <summary>
	/// The first instance becomes data and survives scene loads, and later copies are destroyed.
	/// Load still runs in every Awake.
	/// </summary>
	void Awake () {
		if (data == null) {
			DontDestroyOnLoad(gameObject);
			data = this;
		}
		else if (data != this) {
			Destroy (gameObject);
		}

		Load ();
	}
	
	/// <summary>
	/// When showGUI is set, four debug buttons call Save, Load, Clear, or log attempts for Stat[1].
	/// </summary>
	void OnGUI () {
		if (showGUI) {
			if (GUI.Button(new Rect(10, 200, 50, 50), "Save"))
				Save ();
			if (GUI.Button(new Rect(10, 250, 50, 50), "Load"))
				Load ();
			if (GUI.Button(new Rect(10, 300, 50, 50), "Clear"))
				Clear ();
			if (GUI.Button(new Rect(10, 350, 50, 50), "Test"))
			    Debug.Log(Stat[1].attempts.ToString());
		}
	}

	public void Save () {
		XMLData myData = new XMLData();
		myData.Stat = Stat;
		XmlSerializer serializer = new XmlSerializer(typeof(XMLData));
		StringWriter textWriter = new StringWriter();
		serializer.Serialize(textWriter, myData);
		PlayerPrefs.SetString("xmlStat", textWriter.ToString());
	}
	
	public void Load () {
		// The default "null" marks a missing key, and then Save stores the current Stat as the
		// initial data.
		if(PlayerPrefs.GetString("xmlStat","null")!="null") {
			XmlSerializer deserializer = new XmlSerializer(typeof(XMLData));
			TextReader textReader = new StringReader(PlayerPrefs.GetString ("xmlStat"));
			XmlReaderSettings settings = new XmlReaderSettings();
			// With a null resolver, the reader does not resolve external resources while parsing
			// the stored XML.
			settings.XmlResolver = null;
			XmlReader xmlReader = XmlReader.Create(textReader, settings);
			XMLData myData = deserializer.Deserialize(xmlReader) as XMLData;
			Stat = myData.Stat;
		}
		else Save ();
	}
	
	/// <summary>
	/// Zeroes every statistic in place and saves at once, so the reset persists.
	/// </summary>
	public void Clear () {
		foreach (Stats stat in Stat) {
			stat.attempts = 0;
			stat.record = 0;
			stat.timeSpend = 0;
		}
		Save ();
	}

	/// <summary>
	/// Linear scan from index 0 that returns the first match. A code not present runs past the end
	/// of Info, and the list indexer throws.
	/// </summary>
	public int GetLevelIndexByCode(string code) {
		int index = -1;
		string curCode;
		do {
			index++;
			curCode = Info[index].code;
		} while(curCode != code);

		return index;
	}

}
