// Stand-in for the Oculus VR rig and platform (OVRCameraRig, OVRManager): the rig holds the centre eye, which the host
// turns with the head input; the platform dialogs are a headset's own, so asking for one is only logged.
using UnityEngine;

public class OVRCameraRig : MonoBehaviour
{
    public Transform centerEyeAnchor;
}

public static class OVRManager
{
    public static void PlatformUIConfirmQuit() { Debug.Log("OVRManager: platform quit dialog asked for"); }
    public static void PlatformUIGlobalMenu() { Debug.Log("OVRManager: platform global menu asked for"); }
}
