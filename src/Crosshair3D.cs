using UnityEngine;

/// <summary>
/// Crosshair 3D.
/// Attach this script to an object in first child to create forward facing 3D crosshair suitable for VR.
/// This has a few modes:
///
/// 1. Dynamic - this will show a depth which is the distance to the nearest object and will show nothing if no distance is found
/// 2. DynamicObjects - will only find distance to objects which are on the specified object and gui layer
/// 3. FixedDepth - will show a crosshair at a fixed depth but allows the crosshair to be scaled
/// </summary>
public class Crosshair3D : MonoBehaviour
{
  public GameObject attackobject;
  RangedAttack attackScript;

	public enum CrosshairMode{
		Dynamic,
		DynamicObjects,
		FixedDepth
	}


	public CrosshairMode mode;

  void Start()
  {
    // Stays null if attackobject has no RangedAttack, which the RightShoulder handler checks for.
    attackScript=attackobject.GetComponent<RangedAttack>();
  }

	// Object layer for dynamic objects mode
	public int objectLayer = 8;

	// Gui layer for dynamic objects mode
	public int GuiLayer = 9;

	// Offset from object used in dynamic mode
	public float offsetFromObjects = 0.1f;

  // Depth used in fixed depth mode
	public float fixedDepth = 3.0f;

	// Main rig controller is used to determine camera direction and position
	public OVRCameraRig cameraController;

	// Cache the transform
	Transform thisTransform;

	Material crosshairMaterial;

	// Setup the controller connected to the rig
	void Awake()
	{

		thisTransform = transform;
		// Disabling the script keeps LateUpdate from reading a null camera rig.
		if(cameraController==null)
		{
			Debug.LogError("ERROR: missing camera controller object on " + name);
			enabled = false;
			return;
		}

		// Reading material makes a per-renderer copy, which OnDestroy destroys.
		crosshairMaterial = GetComponent<Renderer>().material;

	}

  void OnDestroy()
  {
    if (crosshairMaterial != null)
    {
      Destroy(crosshairMaterial);
    }
  }

	void LateUpdate()
  {
    if (Input.GetButtonDown("LeftShoulder"))
    {
      Debug.Log("LeftShoulder restart game");
      // The rest of this method still runs this frame.
      Application.LoadLevel("game");
    }

		Vector3 position = cameraController.centerEyeAnchor.position;

    Vector3 forwardDir = cameraController.centerEyeAnchor.forward;

   // Shown again every frame, so a hide in DynamicObjects mode lasts only one frame.
   GetComponent<Renderer>().enabled=true;

		switch (mode)
		{
			case CrosshairMode.Dynamic:
				Ray ray = new Ray(position, forwardDir);
				RaycastHit hit;
				// With no hit, the crosshair keeps its last position.
				if (Physics.Raycast(ray, out hit))
				{
					// Scale to correct depth
					thisTransform.position = hit.point + (-forwardDir * offsetFromObjects);
					thisTransform.forward = -forwardDir;

				}
				break;

			case CrosshairMode.DynamicObjects:
				Ray ray2 = new Ray(position, forwardDir);
				RaycastHit hit2;
				if (Physics.Raycast(ray2, out hit2))
				{
					if (hit2.transform.gameObject.layer == objectLayer || hit2.transform.gameObject.layer == GuiLayer)
					{
						// Scale to correct depth
						thisTransform.position = hit2.point + (-forwardDir * offsetFromObjects);
						thisTransform.forward = -forwardDir;
					}
					else
					{
						GetComponent<Renderer>().enabled=false;
					}

				}
				break;
			case CrosshairMode.FixedDepth:
				thisTransform.position = position + (forwardDir * fixedDepth);
				thisTransform.forward = -forwardDir;
				break;
		}

    if (Input.GetButtonDown("RightShoulder"))
    {
      Debug.Log("RightShoulder");

      // call into the Attack scripts

      if (attackScript != null)
        attackScript.OnTap(new Vector2(0, 0));


    }
	}
}
