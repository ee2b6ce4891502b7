/*
 * Drives the game-over overlay. Awake indexes the child colliders, renderers and text meshes by
 * object name, hides every renderer, and subscribes to "player-death" and "time-up". On death it
 * shows the overlay, fills in the scores, hides the time-up extras, slides the pause panel away
 * and disables it, then navigates to the game-over menu. A time-up message sets timeOver and
 * reveals the unlock and restore controls; OnButtonPress handles those buttons only after timeOver
 * is set. Once "unlimited_mode" is owned, Update hides the unlock and time elements every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameOverUI : MenuController
{	
	public Camera uiCamera;
	public PauseUI pauseMenu;

	private Dictionary<string, Collider> buttons;
	private Dictionary<string, Renderer> sprites;
	private Dictionary<string, TextMesh> text;

	private bool timeOver;


	void Awake()
	{
		buttons = new Dictionary<string, Collider>();
		Collider[] cols = GetComponentsInChildren<Collider>(true);
		foreach (Collider col in cols)
		{
			// Children with the same name collapse into one entry, and the last one found wins.
			buttons[col.name] = col;
		}

		sprites = new Dictionary<string, Renderer>();
		Renderer[] rends = GetComponentsInChildren<Renderer>(true);
		foreach (Renderer r in rends)
		{
			sprites[r.name] = r;
		}

		text = new Dictionary<string, TextMesh>();
		TextMesh[] textRends = GetComponentsInChildren<TextMesh>(true);
		foreach (TextMesh tm in textRends)
		{
			text[tm.name] = tm;
		}

		// The overlay stays invisible until doDeath runs.
		SetVisibility(false);
		
		MessagePasser.subscribe("player-death", doDeath);
		MessagePasser.subscribe("time-up", doTimeUp);
	}
	void Update()
	{
		if (StoreHandler.ItemOwned("unlimited_mode"))
		{
			SetSpriteVisible("UnlockButton", false);
			SetSpriteVisible("UnlockText", false);
			SetSpriteVisible("TimeBox", false);
			SetSpriteVisible("TimeText", false);
		}
	}
	
	private void SetVisibility(bool visible)
	{
		foreach (Renderer r in sprites.Values)
		{
			r.enabled = visible;
		}
	}

	private void SetSpriteVisible(string name, bool visible)
	{
		// Names that have no matching child are ignored, so a missing element hides nothing and
		// throws nothing.
		if (!sprites.ContainsKey(name))
		{
			return;
		}
		sprites[name].enabled = visible;
	}

	private void SetText(string name, string value)
	{
		if (!text.ContainsKey(name))
		{
			return;
		}
		text[name].text = value;
	}

	public void doDeath(string message, Hashtable messageArgs)
	{
		SetVisibility(true);
		
		int score = ScoreTracker.Score;
		int high = ProgressTracker.highScore;

		SetText("CurrentScoreText", "" + score);
		// The comparison is strict. For example, with score 120 and high 120, the old high-score
		// box shows "120" and the new-high-score sprite stays hidden.
		if (score > high)
		{
			ProgressTracker.highScore = score;
			SetSpriteVisible("NewHighScore", true);
			SetSpriteVisible("HighScoreBox", false);
			SetSpriteVisible("HighScoreText", false);
		}
		else
		{
			SetSpriteVisible("NewHighScore", false);
			SetSpriteVisible("HighScoreBox", true);
			SetSpriteVisible("HighScoreText", true);
			SetText("HighScoreText", "" + high);
		}

		SetSpriteVisible("TimeBox", false);
		SetSpriteVisible("TimeText", false);
		SetSpriteVisible("TimeUpSign", false);
		SetSpriteVisible("UnlockButton", false);
		SetSpriteVisible("UnlockText", false);
		SetSpriteVisible("RestoreButton", false);
		
		PauseUI pause = pauseMenu.GetComponent<PauseUI>();
		// The panel is moved off with endHide and then disabled, so its Update stops reading
		// Escape.
		pause.Move(PauseUI.Movement.endHide);
		pause.enabled = false;
		
		MenuNavigation.GoTo("Menu-Game-Over", 2.5f);
	}
	
	public void doTimeUp(string message, Hashtable messageArgs)
	{
		timeOver = true;
		SetSpriteVisible("TimeBox", true);
		SetSpriteVisible("TimeText", true);
		SetSpriteVisible("TimeUpSign", true);
		SetSpriteVisible("UnlockButton", true);
		SetSpriteVisible("UnlockText", true);
		// The restore button is never shown on WP8.
		if (Application.platform != RuntimePlatform.WP8Player)
		{
			SetSpriteVisible("RestoreButton", true);
		}
	}
	
	public override void OnButtonPress(string name)
	{
		// This check is separate from the timeOver block, so continue works whether or not time
		// ran out.
		if (name == "ContinueButton")
		{
			GUIAudio.PlayAccept();
			GameStates.RestartGame();
		}
		if (timeOver)
		{
			if (name == "UnlockButton")
			{
				GUIAudio.PlayAccept();
				StoreHandler.PurchaseItem("unlimited_mode");
			}
			else if (name == "RestoreButton")
			{
				GUIAudio.PlayAccept();
				StoreHandler.RestorePurchases();
			}
		}
	}
}
