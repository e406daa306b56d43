/*
 * Holds the shared sound clips and audio source, reached through the static data field set in
 * Awake, so the most recently awakened instance wins. The volume is 1 or 0 from DataController's
 * sound flag, applied at Start and whenever switchVolume is called.
 */
using UnityEngine;

public class gameSounds : MonoBehaviour 
{

    public static gameSounds data;
	
	public AudioClip[] woofs;
	public AudioClip[] knocks;
	public AudioClip[] knock_glass;
	public AudioClip wrap;
	public AudioClip starFall;
    public AudioClip failSound;
    public AudioClip winSound;
    public AudioClip winStarSound;
	
	void Awake () 
	{
        data = this;
    }

    void Start()
    {
        if (DataController.data.sound)
        {
            audio.volume = 1;
        }
        else
        {
            audio.volume = 0;
        }
    }
	
	public void switchVolume()
    {
        if (DataController.data.sound)
        {
            audio.volume = 1;
        }
        else
        {
            audio.volume = 0;
        }
    }

    
}
