/*
 * Each frame, switches the LBLevel component and its content on within 12 units of the main
 * camera, and off beyond that.
 */
using UnityEngine;

public class nearCam : MonoBehaviour 
{
	// Update is called once per frame
	void Update () 
	{
		float dist = Vector3.Distance (transform.position,Camera.main.transform.position);
		
		if (dist < 12)
		{
			GetComponent<LBLevel>().enabled = true;
			GetComponent<LBLevel>().content.SetActive(true);
		}
		else
		{
			GetComponent<LBLevel>().content.SetActive(false);
			GetComponent<LBLevel>().enabled = false;
		}
	}
}
