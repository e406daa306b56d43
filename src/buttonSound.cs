/*
 * Toggles either music or sound effects, chosen by the Music flag, on a "snaryad" hit with no
 * delay; spriteKrest is shown while the chosen channel is off. Start only matches the sprite to
 * DataController, while Action flips the flag, updates playback and saves.
 */
using UnityEngine;

public class buttonSound : MonoBehaviour 
{
	
	public tk2dSprite spriteKrest;
	public bool Music;
	
	// Use this for initialization
	void Start () 
	{
		if (Music)
		{
			if (DataController.data.music)
			{
				spriteKrest.gameObject.SetActive(false);
			}
			else
			{
				spriteKrest.gameObject.SetActive(true);
			}
		}
		else
		{
			if (DataController.data.sound)
			{
				spriteKrest.gameObject.SetActive(false);
			}
			else
			{
				spriteKrest.gameObject.SetActive(true);
			}
		}
	}
	
	void OnCollisionEnter (Collision collision) 
	{
		if (collision.gameObject.tag == "snaryad")
		{
			Action();
		}
	}
	
	public void Action()
	{
		if (Music)
		{
			if (DataController.data.music)
			{
				// Turning music off both stops the menu audio source and zeroes its volume;
				// turning it on restarts playback at volume 1.
				DataController.data.music = false;
				spriteKrest.gameObject.SetActive(true);
				MenuController.menu.audio.Stop();
				MenuController.menu.audio.volume = 0;
			}
			else
			{
				DataController.data.music = true;
				spriteKrest.gameObject.SetActive(false);
				MenuController.menu.audio.Play();
				MenuController.menu.audio.volume = 1;
			}
		}
		else
		{
			if (DataController.data.sound)
			{
				// The flag must be set before switchVolume, which reads DataController.data.sound
				// to choose volume 0 or 1.
				DataController.data.sound = false;
				spriteKrest.gameObject.SetActive(true);
				gameSounds.data.switchVolume();
			}
			else
			{
				DataController.data.sound = true;
				spriteKrest.gameObject.SetActive(false);
				gameSounds.data.switchVolume();
			}
		}
		DataController.data.Save();
	}
}
