/*
 * A "snaryad" hit opens the menu tutorial at once and blocks throwing; tutorController sets
 * canThrow back to true when the tutorial closes.
 */
using UnityEngine;

public class buttonTutorial : MonoBehaviour
{

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "snaryad")
        {
            Action();
        }
    }

    
    public void Action()
    {
        MenuController.menu.tutor.SetActive(true);
        MenuController.menu.inTutor = true;
        MenuController.menu.canThrow = false;
    }
}
