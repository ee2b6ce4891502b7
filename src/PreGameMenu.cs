/*
 * EquipmentLeft opens equipment selection. StartButton hides this menu, clears the navigation
 * stack and starts the game.
 */
using UnityEngine;

public class PreGameMenu : MenuController
{
	public override void OnButtonPress(string name)
	{
		if (name == "EquipmentLeft")
		{
			MenuNavigation.GoTo("Menu-Equipment-Select", 1f);
		}
		else if (name == "StartButton")
		{
			Hide(Vector3.down, 1f);
			MenuNavigation.ClearStack();
			GameStates.StartGame();
		}
	}
}
