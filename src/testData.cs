/*
 * Keeps a list of per-level stat records as XML under the persistent data path. Awake loads it,
 * and Load falls back to writing the current list when the file is missing or unreadable. Save
 * writes the list, and Clear replaces it with 46 empty entries. OnGUI shows these actions as
 * buttons when showGUI is set.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;

public class testData : MonoBehaviour 
{
    /// <summary>
    /// хранится ID-уровня, ракорд, ачивки для одного уровня
    /// </summary>
    [System.Serializable]
    public class Stats
    {
        public int int1;//храним рекорд
        public int int2;
        public int int3;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor on each type it serializes.
        /// </summary>
        public Stats(){}
    }


    /// <summary>
    /// Wraps the list so that XmlSerializer has a single root object to write and read.
    /// </summary>
    [System.Serializable]
    public class DataFile//вся инфа на всех 45 уровнях
    {
        public List<Stats> Stat;

        public DataFile(){}
    }


    //лист из всех уровней(индекс - айди)
    public List<Stats> Stat;
    public bool showGUI;

    void Awake()
    {
        Load();
    }

    void OnGUI()
    {
        if (showGUI)
        {
            if (GUI.Button(new Rect(10,150,50,50),"CPP"))
            {
                // CPP deletes every PlayerPrefs key, not only this file's data.
                PlayerPrefs.DeleteAll();
            }
            if (GUI.Button(new Rect(10, 200, 50, 50), "Save"))
            {
                Save();
            }
            if (GUI.Button(new Rect(10, 250, 50, 50), "Load"))
            {
                Load();
            }
            if (GUI.Button(new Rect(10, 300, 50, 50), "Clear"))
            {
                Clear();
            }
            if (GUI.Button(new Rect(10, 350, 50, 50), "Test"))
            {
                // Test throws if Stat has fewer than two entries.
                Debug.Log(Stat[1].int1.ToString());
            }
        }
    }

    //сохранение
    public void Save()
    {
        XmlSerializer serializer = new XmlSerializer(typeof(DataFile));
        FileStream file = File.Create(Application.persistentDataPath + "/testData.dat");
        DataFile data = new DataFile();
        data.Stat = Stat;
        serializer.Serialize(file, data);
        file.Close();

    }

    public void Load()
    {
        try//откуда читать. обработка ошибок
        {
            // When the file is missing, whatever the current list holds is written out instead.
            if (File.Exists(Application.persistentDataPath + "/testData.dat"))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(DataFile));
                using (FileStream file = File.Open(Application.persistentDataPath + "/testData.dat", FileMode.Open))
                {
                    DataFile data = (DataFile)serializer.Deserialize(file);
                    file.Close();
                    
                    Stat = data.Stat;
                    


                }
            }
            else
                Save();
        }
        catch (System.Exception)
        {
            // Any read or parse failure deletes the file and rewrites it from the current list, so
            // bad data is replaced rather than retried.
            File.Delete(Application.persistentDataPath + "/testData.dat");
            Save();
        }
    }

    public void Clear()
    {
        Stat = CreateList<Stats>(46);

        Save();
    }

    /// <summary>
    /// Fills the list with capacity new items, so the count equals capacity; 46 gives indices 0 to
    /// 45.
    /// </summary>
    private static List<T> CreateList<T>(int capacity) where T : new()
    {
        List<T> ts = new List<T>(capacity);
        for (int i = 0; i < capacity; i++) ts.Add(new T());
        return ts;
    }
	
}
