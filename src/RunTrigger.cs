/*
 * Sends OnRunTrigger to any Enemy-tagged collider that enters this trigger; objects without a
 * receiver are skipped.
 */
using UnityEngine;

public class RunTrigger : MonoBehaviour
{

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            other.SendMessage("OnRunTrigger", SendMessageOptions.DontRequireReceiver);
        }
    }
}
