using UnityEngine;

public class vrquitmenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	private void OnClick() {
		// Opens the headset's own system dialog so the user confirms quitting.
		OVRManager.PlatformUIConfirmQuit ();
	}
}
