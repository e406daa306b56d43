/*
 * Half a second after a "snaryad" hit, Action calls PaymentManager.consume.
 */
using UnityEngine;

public class consume : MonoBehaviour 
{
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "snaryad")
        {
            Invoke("Action", 0.5f);
        }
    }

    public void Action()
    {
        PaymentManager.consume();
    }
}
