/*
 * Holds a zone's platform materials, music clip and skybox; it has no behaviour of its own.
 */
using UnityEngine;

public class optionsZone : MonoBehaviour 
{
	public Material platform_usual;
	public Material platform_good;
	public Material platform_bad;
	public AudioClip music;
	public Material skyBox;
}
