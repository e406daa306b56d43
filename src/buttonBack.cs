/*
 * Resets CameraMover.newX to zero half a second after a snaryad-tagged collision.
 */
using UnityEngine;

public class buttonBack : MonoBehaviour {

	public buttonBack ()
	{
		
	}

	//Движение назад
	void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.tag == "snaryad") {
			// Invoke finds Action by its name, so renaming Action breaks this call.
			Invoke("Action", 0.5f);
		}
	}

	public void Action()
	{
		CameraMover.newX = 0;
	}
}
