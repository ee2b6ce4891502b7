/*
 * Routes post-game button presses by name to GameStates menu or restart; unknown names are
 * ignored.
 */
using UnityEngine;

public class PostGameMenu : MenuController 
{

	public override void OnButtonPress(string name)
	{
		switch(name)
		{
			case "MenuButton"        : GameStates.GoToMenu(); 
			break;
			case "RestartButton"       : GameStates.RestartGame(); 
			break;
		}
	}
}
