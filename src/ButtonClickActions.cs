using UnityEngine;

/// <summary>
/// Shared button actions of the menu screens: the click sound and starting the chosen mission.
/// </summary>
public class ButtonClickActions : MonoBehaviour {

	public AudioClip clickSound;

	// Click sound plays only when the "Sounds" pref is exactly "True", as on every other screen.
	public void click()
	{
		if (PlayerPrefs.GetString("Sounds").Equals("True"))
		{
			GetComponent<AudioSource>().PlayOneShot(clickSound);
		}
	}

	// Starts the mission the player chose, through the mission screen's own PlayGame.
	public void PlaGame()
	{
		FindObjectOfType<UIManager>().PlayGame();
	}
}
