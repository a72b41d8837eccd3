/*
 * Destroys its own GameObject as soon as it wakes.
 */
using UnityEngine;


public class PayPalPendingTransactions : MonoBehaviour
{
    void Awake()
    {
        Destroy(gameObject)
	;}
}
