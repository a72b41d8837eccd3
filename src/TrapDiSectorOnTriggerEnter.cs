/*
 * Forwards this collider's trigger contacts to the reporter trap, ignoring them when none is set.
 */
using UnityEngine;

public class TrapDiSectorOnTriggerEnter : MonoBehaviour 
{
    public ItemTrap reporter;

    private void OnTriggerEnter(Collider c)
    {
        if (this.reporter != null)
        {
            this.reporter.OnTriggerEnter(c);
        }
    }
}
