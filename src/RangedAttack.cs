/*
 * Fires a nail-gun ray from the VR rig's center eye on each tap. OnTap turns the enabled flag into
 * RApaused and calls DoAttack, which first checks the GUI layer and sends OnClick to any GUI
 * object hit. Otherwise, unless paused or out of ammo, it spends one nail and passes any
 * Enemy-layer hit to ZombieDamage.
 */
using UnityEngine;

public class RangedAttack : MonoBehaviour {
  public float attackRange = 100f;
  public OVRCameraRig cameraController;
  public bool RApaused = false;

  void Awake () {
    TapDetector.Subscribe (OnTap, -1);
    BehaviourDisabler.Register ("pause", this);
    BehaviourDisabler.Register ("attack-stalled", this);
    // Starting disabled makes OnTap mark attacks as paused until the component is enabled.
    enabled = false;
    BehaviourDisabler.Register ("game-start", this);
  }

  public bool DoAttack (Vector2 attackPoint) {
    AudioStore.Play ("nailgun-fire");
    var origin = cameraController.centerEyeAnchor.position;
    var direction = cameraController.centerEyeAnchor.forward;
    var attackLine = new Ray (origin, direction);
    Debug.DrawRay (attackLine.origin, attackLine.direction * attackRange, Color.magenta);
    RaycastHit hit;
    // The GUI is checked before pause and ammo, so menus can still be clicked while paused or
    // empty, and clicking costs no ammo.
    bool didHit = Physics.Raycast (attackLine, out hit, attackRange, 1 << LayerMask.NameToLayer ("GUI"));
    if (didHit) {
      Debug.Log ("gui hit");
      hit.transform.gameObject.BroadcastMessage ("OnClick", SendMessageOptions.DontRequireReceiver);
    } else {
      if (RApaused) {
        Debug.Log ("rangedattack paused");
        return false;
      }
      var ammo = AmmoTracker.AmmoCount;
      if (ammo <= 0) {
        // out of nails
        return false;
      }
      // The nail is spent before the enemy raycast, so misses also use ammo.
      AmmoTracker.AmmoCount--;
      didHit = Physics.Raycast (attackLine, out hit, attackRange, 1 << LayerMask.NameToLayer ("Enemy"));
      if (didHit) {
        Debug.Log ("zombie nail hit");
        ZombieDamage damage = hit.transform.GetComponent<ZombieDamage>();
        if (damage != null) {
          // found a ZombieDamage script that can pass off the hit
          didHit = damage.processHit (attackLine, attackRange, Vector3.forward);
        } else {
          // if the attack hits an enemy without a damage script
          Debug.LogWarning("Attack hit enemy with no damage script attached");
          didHit = false;
          // associated particle effects should be set elsewhere as needed.
        }
      }
    }
    if (didHit) {
      AudioStore.Play ("nailgun-hit");
    }
    return didHit;
  }

  public bool OnTap (Vector2 location) {
    Debug.Log ("tap recived");

    if (!enabled) {
      RApaused = true;
    } else {
      RApaused = false;
    }
    return DoAttack (location);
  }

}
