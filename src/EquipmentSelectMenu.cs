/*
 * Pressing the back button or any of the four equipment buttons does the same thing:
 * MenuNavigation.GoBack(1f).
 */
using UnityEngine;

public class EquipmentSelectMenu : MenuController
{		
	public override void OnButtonPress(string name)
	{
		if (name == "BackButton")
		{
			MenuNavigation.GoBack(1f);
		}
		else if (name == "EquipA" || name == "EquipB" || name == "EquipC" || name == "EquipD")
		{
			MenuNavigation.GoBack(1f);
		}
	}
}
