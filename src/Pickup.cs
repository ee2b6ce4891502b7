/*
 * Base class for pickups. Update makes the pickup bob and sway and collects it automatically once
 * it has lived longer than pickuptime. Subclasses decide in OnCollected what collecting gives.
 */
using UnityEngine;

public abstract class Pickup : MonoBehaviour
{
    public float movementTimer = 0f;
    public abstract bool OnCollected();
    public float baseHeight = 0.5f;
    public float pickuptime = 5.0f;

    void Update()
    {
        // After pickuptime (5 s by default), OnCollected is called every frame until the subclass
        // destroys the object; a refused collection is simply retried on the next frame.
        if(movementTimer > pickuptime)
        {
            OnCollected();
        }

        movementTimer += Time.deltaTime;
        Vector3 pos = transform.position;
        // The height swings by half of baseHeight around baseHeight; with 0.5 it moves between
        // 0.25 and 0.75.
        pos.y = baseHeight + Mathf.Sin(movementTimer) * baseHeight * 0.5f;

        transform.localPosition = pos;

        // The cosine gives a yaw that swings between -30 and 30 degrees, a quarter cycle out of
        // step with the bob.
        float angle = Mathf.Cos(movementTimer) * 30.0f;
        transform.localRotation = Quaternion.AngleAxis(angle, Vector3.up);
    }
}
