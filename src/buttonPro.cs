/*
 * Counts "snaryad" hits, each counted half a second late; the fifth hit and every later one call
 * ActivePro, and enabling the object restarts the count.
 */
using UnityEngine;

public class buttonPro : MonoBehaviour
{
	
	public int throws;
	
	void OnCollisionEnter (Collision collision)
	{
		if (collision.gameObject.tag == "snaryad")	
		{
			Invoke("Action",0.5f);
		}
	}
	
	void OnEnable()
	{
		throws = 0;
	}
	
	public void Action()
	{
		throws++;
		if (throws >= 5)
		{
			MenuController.menu.ActivePro();
		}
	}
}
