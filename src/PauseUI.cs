/*
 * Slides a pause panel vertically between three y positions with iTween and maps taps and Escape
 * to pause, resume, restart and quit. Start computes the positions from the UI camera size and
 * leaves the component disabled until "game-start" slides the panel in. Pause and Unpause each
 * send a "pause" message and a BehaviourDisabler broadcast. While a tween runs, the moving flag
 * makes both input paths ignore input, until iTween calls doneMoving.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PauseUI : MonoBehaviour
{
  public enum Movement
  {
    pauseShow,
    playHide,
    startShow,
    endHide
  }

  public Camera uiCamera;

  /// <summary>
  /// These are in the same units as UICamera.getSize, and the positions computed in Start are
  /// derived from them.
  /// </summary>
  public float totalHeight = 626;
  public float activationAreaHeight = 107;

  private float hidePos;
  private float playPos;
  private float pausePos;

  private bool paused;
  private bool moving;

  private Dictionary<string, Collider> buttons;

	// Use this for initialization
	void Start ()
  {
    buttons = new Dictionary<string, Collider>();
    Collider[] cols = GetComponentsInChildren<Collider>(true);
    foreach (Collider col in cols)
    {
      buttons[col.name] = col;
    }

    // UICamera's Awake must have run before this, because getSize reads its static instance.
    TapDetector.Subscribe(OnTap, 100);
    MessagePasser.subscribe("game-start", OnGameStart);

    Vector2 uiSize = UICamera.getSize();
    // For example, with a view height of 10: hidePos = 5 + 626 = 631, playPos = 631 - 107 = 524,
    // and pausePos = 5.
    hidePos = uiSize.y / 2 + totalHeight;
    playPos = hidePos - activationAreaHeight;
    pausePos = uiSize.y / 2;
    enabled = false;
	}

  // Update is called once per frame
  void Update ()
  {
    if (moving)
    {
      return;
    }

    // GetKeyDown is true only on the press's first frame, so a held key pauses or resumes once.
    if (Input.GetKeyDown(KeyCode.Escape))
    {
      if (paused)
      {
        Unpause();
      }
      else
      {
        Pause();
      }
    }
  }
  
  private void OnGameStart(string message, Hashtable args)
  {
    Move(Movement.startShow);
    enabled = true;
  }

  /// <summary>
  /// Returns true when one of the panel's buttons handled the tap and false otherwise, including
  /// any tap made while a move is running.
  /// </summary>
  private bool OnTap(Vector2 location)
  {
    if (moving)
    {
      return false;
    }

    // Scaling both coordinates by Screen.height means location is treated as a fraction of screen
    // height on both axes.
    Vector2 pixel = location * Screen.height;
    Ray ray = uiCamera.ScreenPointToRay(pixel);
    RaycastHit hit;
    // While the game is unpaused, only the pause button is tested; resume, restart and quit are
    // ignored.
    if (!paused)
    {
      if (buttons["PauseButton"].Raycast(ray, out hit, 100f))
      {
        Pause();
        return true;
      }
    }
    else
    {
      if (buttons["PauseButton"].Raycast(ray, out hit, 100f))
      {
        Unpause();
        return true;
      }

      if (buttons["ResumeButton"].Raycast(ray, out hit, 100f))
      {
        Unpause();
        return true;
      }

      if (buttons["RestartButton"].Raycast(ray, out hit, 100f))
      {
        // Restart
        GUIAudio.PlayAccept();
        // Restart and Quit both clear the pause state before reloading "game". Only Restart sets
        // StartMenu.skipMenu.
        Hashtable args = new Hashtable();
        args.Add("paused", false);
        MessagePasser.send("pause", args);
        BehaviourDisabler.Broadcast("pause", true);
        StartMenu.skipMenu = true;
        Application.LoadLevel("game");
        return true;
      }

      if (buttons["QuitButton"].Raycast(ray, out hit, 100f))
      {
        // Quit
        GUIAudio.PlayCancel();
        Hashtable args = new Hashtable();
        args.Add("paused", false);
        MessagePasser.send("pause", args);
        BehaviourDisabler.Broadcast("pause", true);
        Application.LoadLevel("game");
        return true;
      }
    }
    return false;
  }

  private void Pause()
  {
    GUIAudio.PlayAccept();
    paused = true;
    Move(Movement.pauseShow);
    Hashtable args = new Hashtable();
    args.Add("paused", true);
    MessagePasser.send("pause", args);
    BehaviourDisabler.Broadcast("pause", false);
  }

  private void Unpause()
  {
    GUIAudio.PlayCancel();
    paused = false;
    Move(Movement.playHide);
    Hashtable args = new Hashtable();
    args.Add("paused", false);
    MessagePasser.send("pause", args);
    BehaviourDisabler.Broadcast("pause", true);
  }

  /// <summary>
  /// Each move sets moving to true before the tween starts. The panel stays locked until the
  /// tween's oncomplete callback clears it.
  /// </summary>
  public void Move(Movement move)
  {
    Hashtable args = new Hashtable();
    moving = true;
    // iTween finds this callback by method name, so renaming doneMoving would leave moving stuck
    // at true.
    args["oncomplete"] = "doneMoving";
    // Moves that show the panel take 2/3 s, and the two hide moves override this to 1/3 s. The
    // tween ignores the time scale, so it still runs while the game is paused.
    args["time"] = 2f / 3f;
    args["ignoretimescale"] = true;
    switch (move)
    {
      case Movement.startShow:
        // startShow and playHide both end at playPos. They differ only in easing and duration.
        args["position"] = Vector3.up * playPos;
        args["easetype"] = iTween.EaseType.easeOutQuad;
        break;
      case Movement.endHide:
        args["position"] = Vector3.up * hidePos;
        args["easetype"] = iTween.EaseType.easeInQuad;
        args["time"] = 1f / 3f;
        break;
      case Movement.pauseShow:
        args["position"] = Vector3.up * pausePos;
        args["easetype"] = iTween.EaseType.easeOutBounce;
        break;
      case Movement.playHide:
        args["position"] = Vector3.up * playPos;
        args["easetype"] = iTween.EaseType.easeInQuad;
        args["time"] = 1f / 3f;
        break;
      default:
        Debug.LogWarning("PauseUI recieved invalid movement type");
        break;
    }
    iTween.MoveTo(gameObject, args);
  }
  
  private void doneMoving()
  {
    moving = false;
  }
}
