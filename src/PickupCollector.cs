/*
 * Turns taps into pickup collection. A tap is cast as a ray from the main camera against the
 * "Pickup" layer, and the hit object's Pickup component decides whether it was collected.
 */
using UnityEngine;

public class PickupCollector : MonoBehaviour
{
    public float pickupRange = 100f;

    void Awake()
    {
        // OnTap is registered with the value 80; its bool result tells TapDetector whether the tap
        // was used.
        TapDetector.Subscribe(OnTap, 80);
        // Starts disabled and is registered with BehaviourDisabler under "game-start".
        enabled = false;

        BehaviourDisabler.Register("game-start", this);
    }

    private bool OnTap(Vector2 location)
    {
        // Tap positions arrive scaled by screen height; multiplying restores pixels, so (0.5, 0.5)
        // on a 1080-pixel-high screen becomes (540, 540).
        location *= Screen.height;
        Ray ray = Camera.main.ScreenPointToRay(location);

        RaycastHit info;
        // The bit shift turns the layer index into a mask, so only colliders on the "Pickup" layer
        // within pickupRange can be hit.
        bool collected = Physics.Raycast(ray, out info, pickupRange, 1 << LayerMask.NameToLayer("Pickup"));

        if (collected)
        {
            Pickup pickup = info.transform.GetComponent<Pickup>();
            if (pickup != null)
            {
                collected = pickup.OnCollected();
            }
            else
            {
                Debug.LogWarning("Collected pickup with no pickup script attached");
                collected = false;
            }
        }

        return collected;
    }
}
