/*
 * Moves a held chainsaw model toward a pose driven by input each frame, and runs a stall mini-game
 * in which the player must flick the input to restart it. Input comes from the mouse position
 * while Fire1 is held, or from the left stick otherwise; target.x drives pitch and height, and
 * target.y drives yaw and sideways position. startStalled freezes that steering. Each full flick
 * then counts one pull, and unstall restores normal control once requiredPulls have been counted.
 * The first instance is kept in a static field so pullLeft can report progress without a
 * reference.
 */
using UnityEngine;

public class Chainsaw : MonoBehaviour {
    [SerializeField] private float maxHorizontal = 45f;
    [SerializeField] private float maxVertical = 45f;
    [SerializeField] private float offsetVertical;
    [SerializeField] private float maxPosHorizontal = 0.5f;
    [SerializeField] private float maxPosVertical = 0.5f;
    [SerializeField] private float offsetPosVertical = 1f;

    [SerializeField] private Transform model;

    private int PullsToGo;

    public bool notstalled = true;
    public int requiredPulls = 4;

    private static Chainsaw _instance = null;
    public AudioClip stallAudio;
    public AudioClip pullAudio;
    public AudioClip restartAudio;

    /// <summary>
    /// Only the first instance survives; any later one destroys its whole GameObject, so pullLeft
    /// always reads the first.
    /// </summary>
    private void Awake() {
        if (_instance != null) {
            Debug.LogWarning("Duplicate StallHandler, Awake when one already exists");
            Destroy(gameObject);
            return;
        }
        _instance = this;
    }
    private float mousex;
    private float mousey;
    void Update() {
        Vector3 target;
        if (Input.GetButton("Fire1")) {
            // Maps a 290-pixel box centred on 1280 to the range 1 to -1; for example, x = 1425
            // gives (1425 - 1280) / -145 = -1.
            var mousex = (Mathf.Clamp(Input.mousePosition.x, 1135f, 1425f) - 1280f) / -145f;
            var mousey = (Mathf.Clamp(Input.mousePosition.y, 575f, 865f) - 720f) / -145f;

            target = new Vector3(mousey, mousex, 0);
        }
        else {
            target = new Vector3(Input.GetAxis("Left_Y_Axis"), Input.GetAxis("Left_X_Axis"));
        }

        if (notstalled) {
            // A lerp factor of deltaTime * 15 eases toward the pose; at 60 fps each frame closes
            // about a quarter of the remaining gap.
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(new Vector3(target.x * maxVertical + offsetVertical, target.y * maxHorizontal, 0)), Time.deltaTime * 15f);
            transform.position = Vector3.Lerp(transform.position, new Vector3(target.y * maxPosHorizontal, (target.x * -1f) * maxPosVertical + offsetPosVertical, transform.position.z), Time.deltaTime * 15f);
        }
        else {
            // A flick only counts after the input returns inside ±0.2, so one held push cannot
            // count several pulls.
            if (flicked) {
                if (target.x < .2f && target.x > -.2f && target.y < .2f && target.y > -.2f) {
                    flicked = false;
                    Debug.Log("flick reset:"+ PullsToGo);
                }
            }
            else if (target.x > .7f || target.x < -.7f || target.y > .7f || target.y < -.7f) {
                Debug.Log("flicks to go:" + PullsToGo);
                flicked = true;
                iTween.ShakeRotation(gameObject, Vector3.one * 5, 0.5f);
                AudioSource.PlayClipAtPoint(pullAudio, Vector3.zero);
                PullsToGo--;
                // Resetting the count here prepares it for the next stall before unstall runs.
                if (PullsToGo <= 0) {
                    PullsToGo = requiredPulls;
                    unstall();
                }
            }
        }
    }
    public bool flicked = true;
    public void unstall() {
        BehaviourDisabler.Broadcast("attack-stalled", true);
        AudioSource.PlayClipAtPoint(restartAudio, Vector3.zero);
        MessagePasser.send("attack-stalled-ended", null);
        MessagePasser.send("tutorial-stall-complete", null);
        notstalled = true;
    }
    Vector3 previousPosition;
    public void startStalled() {
        MessagePasser.send("tutorial-stall", null);
        flicked = true;
        PullsToGo = requiredPulls;
        notstalled = false;
        AudioSource.PlayClipAtPoint(stallAudio, Vector3.zero);
        iTween.ShakeRotation(gameObject, Vector3.one * 2, 1);
        // With a zero target this is a single partial step toward the rest pose: offsetVertical
        // pitch at offsetPosVertical height.
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(new Vector3(0 * maxVertical + offsetVertical, 0 * maxHorizontal, 0)), Time.deltaTime * 15f);
        transform.position = Vector3.Lerp(transform.position, new Vector3(0 * maxPosHorizontal, (0 * -1f) * maxPosVertical + offsetPosVertical, transform.position.z), Time.deltaTime * 15f);
    }

    public static float pullLeft {
        get {
            if(_instance == null)
                return 0;
            // Multiplying by 1f forces float division; for example, 3 pulls left of 4 gives 0.75.
            return (_instance.PullsToGo) / (_instance.requiredPulls * 1f);
        }
    }
}
