/*
 * Shows a tutorial popup the first time the message named by messageName arrives. OnActivate
 * pauses the game, marks a "target" transform if one is passed, and starts PopupRoutine.
 * PopupRoutine shows the child TutorialSprites, fills in the text and icon, polls the continue
 * sprite every frame, then hides everything, unpauses and destroys this component. The triggered
 * names are kept in a static dictionary shared by every instance, and a player death stops this
 * instance from opening.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialPopup : MonoBehaviour
{
	public string messageName;
	public string popupText;
	public Sprite iconSprite;

	private Transform popupTarget;

	private static Dictionary<string, bool> popupTriggered;

	// Use this for initialization
	private void Awake()
	{
		// messageName must already be set when Awake runs, because the subscription uses its value
		// at that moment.
		MessagePasser.subscribe(messageName, OnActivate);
		MessagePasser.subscribe("player-death", OnPlayerDeath);
		enabled = false;
		if (popupTriggered == null)
		{
			popupTriggered = new Dictionary<string, bool>();
		}
	}

	private float waitTimer;
	private bool disabled;

	void OnActivate(string messageType, Hashtable args)
	{
		if (disabled)
		{
			return;
		}
		// Another popup with the same messageName that has already fired suppresses this one.
		if (popupTriggered.ContainsKey(messageName))
		{
			return;
		}
		if (args != null && args.ContainsKey("target"))
		{
			popupTarget = args["target"] as Transform;
			TutorialIndicatorSpawner.Show(popupTarget.position);
		}
		popupTriggered.Add(messageName, true);
		Hashtable pauseArgs = new Hashtable();
		pauseArgs["paused"] = true;
		MessagePasser.send("pause", pauseArgs);
		BehaviourDisabler.Broadcast("pause", false);
		// Setting disabled stops repeated messages from starting a second routine before Destroy
		// runs.
		disabled = true;
		StartCoroutine(PopupRoutine());
	}

	private IEnumerator PopupRoutine()
	{
		TutorialSprite[] sprites = GetComponentsInChildren<TutorialSprite>();
		Dictionary<string, TutorialSprite> spriteLookup = new Dictionary<string, TutorialSprite>();
		foreach (TutorialSprite sprite in sprites)
		{
			sprite.Show();
			spriteLookup.Add(sprite.name, sprite);
		}

		// The children must be named TextBox, Icon and ContinueButton. Two children with the same
		// name make the Add above throw.
		TutorialSprite textBox = spriteLookup["TextBox"];
		TutorialSprite icon = spriteLookup["Icon"];
		textBox.contents = popupText;
		icon.sprite = iconSprite;

		TutorialSprite continueSprite = spriteLookup["ContinueButton"];
		// OnPressed clears the press flag as it reads it, so only a fresh press ends the wait.
		while (!continueSprite.OnPressed())
		{
			yield return new WaitForEndOfFrame();
		}

		GUIAudio.PlayAccept();
		
		foreach (TutorialSprite sprite in sprites)
		{
			sprite.Hide();
		}

		TutorialIndicatorSpawner.Hide();
		Hashtable pauseArgs = new Hashtable();
		pauseArgs["paused"] = false;
		MessagePasser.send("pause", pauseArgs);
		BehaviourDisabler.Broadcast("pause", true);
		// Only this component is destroyed; its GameObject and child sprites stay.
		Destroy(this);
	}
	
	
	private void OnPlayerDeath(string messageType, Hashtable args)
	{
		disabled = true;
	}
}
