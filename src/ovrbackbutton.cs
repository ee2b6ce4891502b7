using UnityEngine;
using System.Collections;

public class ovrbackbutton : MonoBehaviour
{
    public GameObject pausemenu;
    public GameObject ovrcamera;
    public GameObject stallhandler;
    public float heldtime = 0;
    //makes it so you don't get platform menus when you pause
    public float maxheldtime = 2f;
    //used to determine what should happen when you open pause menu

    public bool dead= false;
    public bool gamestart = false;

    // Use this for initialization
    void Start()
    {
        pausemenu.SetActive(false);
        MessagePasser.subscribe("player-death", onDeath);
        MessagePasser.subscribe("game-start", onGameStart);
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // realtimeSinceStartup is not scaled by Time.timeScale, so the hold is timed in real
            // seconds even when game time is slowed or stopped.
            heldtime = Time.realtimeSinceStartup;
        }

        // A release more than maxheldtime after the press counts as a long press: pressed at 10.0
        // s and released at 12.5 s with a 2 s limit opens the global menu.
        if(Input.GetKeyUp(KeyCode.Escape))
        {
            //if realtimesincestartup - heldtime is > maxheldtime
                //then you long held this button and want to open the platformui
            if(Time.realtimeSinceStartup > (heldtime+maxheldtime))
            {
                heldtime = 0;
                Debug.Log("gear vr open global menu");
            OVRManager.PlatformUIGlobalMenu();
            }
            else
            {
                //else you instant pressed this button while in game to pause or unpause
                //only want this to happen while you the player isn't dead
                if(dead == false)
                {
                    // Whether the pause menu is active serves as the paused state.
                    if(pausemenu.activeSelf)
                    {
                        Unpause();
                    }
                    else
                    {
                        Pause();
                    }
                }
            }
            heldtime = 0;
        }

    }
    public void onGameStart(string message, System.Collections.Hashtable messageArgs)
    {
        gamestart = true;
    }

    /// <summary>
    /// Nothing here clears this flag. After death, short presses do nothing, but long presses still
    /// open the global menu.
    /// </summary>
    public void onDeath(string message, System.Collections.Hashtable messageArgs)
    {
        dead = true;
    }

    public void Pause()
    {
        // show pause menu, disable stallhandler
        pausemenu.SetActive(true);
        stallhandler.SetActive(false);
        ovrcamera.transform.eulerAngles = new Vector3(0, 90, 0);
        GUIAudio.PlayAccept();
        // Before game-start, pausing only changes the menu, view and sound.
        if(gamestart)
        {
            Hashtable messageArgs = new Hashtable();
            messageArgs.Add("paused", true);
            MessagePasser.send("pause", messageArgs);
            BehaviourDisabler.Broadcast("pause", false);
        }

    }
    public void Unpause()
    {
        // resume game, send tutorial closing message, enable things again
        MessagePasser.send("close-tutorial", null);
        Debug.Log("sent close-tutorial");
        GUIAudio.PlayCancel();
        if(gamestart)
        {
            Hashtable messageArgs = new Hashtable();
            messageArgs.Add("paused", false);
            MessagePasser.send("pause", messageArgs);
            BehaviourDisabler.Broadcast("pause", true);
        }
        pausemenu.SetActive(false);
        // Sets the rotation from Pause back to zero.
        ovrcamera.transform.eulerAngles = new Vector3(0, 0, 0);
        stallhandler.SetActive(true);
    }

}
