/*
 * When a collider tagged Player enters, sends a game trigger event with this trigger type and then
 * deactivates this object so it cannot fire again while inactive.
 */
using UnityEngine;

public class Trigger : MonoBehaviour
{
    public TriggerType triggerType;
    
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            GameEventDispatcher.Dispatch(this, new OnActionGameTrigger(triggerType));
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
