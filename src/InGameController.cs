using UnityEngine;

/// <summary>
/// Gameplay-side actions that InputControl hands on, such as leaving an expired weapon.
/// </summary>
public class InGameController : MonoBehaviour {

	// Switches the player to the next weapon through InputControl.
	public void ChangeWeapon()
	{
		FindObjectOfType<InputControl>().SwithcWeapon(true);
	}
}
