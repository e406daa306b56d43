/*
 * On each enable, shows the opened material when zoneLevel has been reached or proVer is set, and
 * the closed one otherwise.
 */
using UnityEngine;

public class levelCifra : MonoBehaviour 
{
	public int zoneLevel;
	public Material opened;
	public Material closed;
	
	void OnEnable()
	{
		if (zoneLevel <= DataController.data.currentZone || DataController.data.proVer)
		{
			renderer.material = opened;
		}
		else
		{
			renderer.material = closed;
		}
	}
}
