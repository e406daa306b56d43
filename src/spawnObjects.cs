/*
 * Holds an inspector array of shape objects; it has no behaviour of its own.
 */
using UnityEngine;

public class spawnObjects : MonoBehaviour 
{
	public GameObject[] shapes;
}
