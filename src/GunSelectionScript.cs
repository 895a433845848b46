/*
 * Drives a weapon selection panel. On start it marks each rifle slot available or unavailable from
 * saved PlayerPrefs flags, and per-gun helpers refresh button sprites, label text and skin
 * sprites. SelectGun saves the choice and fires GunSelectionClicked, and LoadingStart is a
 * coroutine that counts down on a label and then fires the same event. While the component is
 * enabled, that event runs DisableThis, which restores time scale, applies the chosen gun's
 * default or skin textures and hides the panel. Guns are matched by fixed name strings mapped to
 * array slots 0 to 3.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class GunSelectionScript : MonoBehaviour
{
	public Text RifleM20Text, RifleSVDText, RifleAWMText, RifleAS50BText;
	
	public Sprite[] DefaultSprite;
	public Sprite[] PurchaseSprite;
	public Image[] SpriteReference;

	[HideInInspector]
	public bool isTimeStart;
	public float CountDownTimer;
	
	public string currentSelectedGun;
	[HideInInspector]
	public float minutes;
	[HideInInspector]
	public float seconds;
	public Button[] Buttons;
	public Sprite[] ButtonsColor;
	public GameObject[] unavialble;
	public GameObject[] avaialble;
	public delegate void OnGunSelection ();
	public OnGunSelection GunSelectionClicked;

	public delegate void WeaponTimeExpireed();
	public WeaponTimeExpireed WPN_Expired;
	
	public GameObject LoadingPanel;
	public GameObject GunSelectionPanel;
	public Text LoadingCounter;
	/// <summary>
	/// Whole seconds shown by LoadingStart, rewritten on every frame of the countdown.
	/// </summary>
	private int loadingCountDown = 5;

	/// <summary>
	/// One entry per gun; UpdateGunTexture uses the entry whose GunName equals currentSelectedGun.
	/// </summary>
	public GunsTextures[] gunsTexture;

	void Start ()
	{
		// "Select Gun" labels take back the text colour the buttons were made with.
		selectGunTextColor = Buttons [0].GetComponentInChildren<Text> ().color;
		GunSelectionPanel.SetActive (true);
		// Every slot is reset to unavailable first, so only slots whose saved flag is 1 end up
		// available; gun_1, gun_2 and gun_3 map to slots 0, 1 and 2.
		DisableAll ();
		if (PlayerPrefs.GetInt ("gun_1") == 1) {
			unavialble [0].SetActive (false);
			avaialble [0].SetActive (true);
		}
		if (PlayerPrefs.GetInt ("gun_2") == 1) {
			unavialble [1].SetActive (false);
			avaialble [1].SetActive (true);
		}
		if (PlayerPrefs.GetInt ("gun_3") == 1) {
			unavialble [2].SetActive (false);
			avaialble [2].SetActive (true);
		}
	}

	void DisableAll ()
	{
		foreach (GameObject gun in unavialble) {
			gun.SetActive (true);
		}
		foreach (GameObject gun in avaialble) {
			gun.SetActive (false);
		}
	}

	void UpdateSprite ()
	{
		foreach (Image sprte in SpriteReference) {
			// Image object names double as gun names, so an image named "Rifle SVD" whose saved
			// value is "ApplySkin" gets PurchaseSprite[1]; images whose names match no case keep
			// their sprite.
			if (PlayerPrefs.GetString (sprte.name + "_Skin").Equals ("ApplySkin")) {
				ChangeSpriteImage (sprte.name, "Buy");
			} else {
				ChangeSpriteImage (sprte.name, "default");
			}
		}
	}

	void UpdateGunTexture ()
	{
		foreach (GunsTextures gns in gunsTexture) {
			if (gns.GunName.Equals (currentSelectedGun)) {
				// The texture arrays are indexed in step with Mat_Ref, so DefaultTexture and
				// SkinTexture need at least as many entries as Mat_Ref.
				if (PlayerPrefs.GetString (currentSelectedGun + "_Skin").Equals ("ApplySkin")) {
					for (int i = 0; i < gns.Mat_Ref.Length; i++) {
						gns.Mat_Ref [i].mainTexture = gns.SkinTexture [i];
					}
				} else {
					for (int i = 0; i < gns.Mat_Ref.Length; i++) {
						gns.Mat_Ref [i].mainTexture = gns.DefaultTexture [i];
					}
				}
 			}
		}
	}

	[Serializable]
	public class GunsTextures
	{
		public string GunName;
		public Material[] Mat_Ref;
		public Texture[] DefaultTexture;
		public Texture[] SkinTexture;
	}

	/// <summary>
	/// Each name has a fixed slot (M20 0, SVD 1, AWM 2, AS50B 3), used for both SpriteReference and
	/// the chosen sprite array; any SkinType other than "Buy" selects the default sprites.
	/// </summary>
	void ChangeSpriteImage (string GunName, string SkinType)
	{
		print ("GunName" + GunName);
		if(SkinType.Equals("Buy")){
			switch (GunName) {
			case "Rifle M20":
				SpriteReference [0].sprite = PurchaseSprite [0];
				break;
			case "Rifle SVD":
				SpriteReference [1].sprite = PurchaseSprite [1];
				
				break;
			case "Rifle AWM":
				SpriteReference [2].sprite = PurchaseSprite [2];
				
				break;
			case "Rifle AS50B":
				SpriteReference [3].sprite = PurchaseSprite [3];
				break;
			}
		}else{
			switch (GunName) {
			case "Rifle M20":
				SpriteReference [0].sprite = DefaultSprite [0];
				break;
			case "Rifle SVD":
				SpriteReference [1].sprite = DefaultSprite [1];
				
				break;
			case "Rifle AWM":
				SpriteReference [2].sprite = DefaultSprite [2];
				
				break;
			case "Rifle AS50B":
				SpriteReference [3].sprite = DefaultSprite [3];
				break;
			}
		}

	}

	void OnEnable () {
		// DisableThis is subscribed only while enabled, so raising the event while this component
		// is disabled does not run it through this object.
		GunSelectionClicked += DisableThis;
	}

	void OnDisable () {
		GunSelectionClicked -= DisableThis;
	}

	void Update ()
	{

	}

	public void SelectGun (string GunName)
	{
		// The name must exist in the store's stat list; each matching entry saves the selection
		// and raises the event once.
		if (GunStoreController.Instance) {
			foreach (GunStoreController.GunStats guns in GunStoreController.Instance.AllGunsStat) {
				if (guns.GunName.Equals (GunName)) {
					PlayerPrefs.SetString ("SelectedGun", GunName);
					currentSelectedGun = guns.GunName;
					GunSelectionClicked ();
				}
			}
		}
	}

	void StartGameWithSelection ()
	{
		GunSelectionClicked ();
	}

	IEnumerator LoadingStart ()
	{

		float timeLeft = 6f;
		LoadingPanel.SetActive (true);

		while (timeLeft > 0) {
			// Counts down from 6 by one per second of game time; the int cast truncates, so 5.7
			// shows 5 and any value below 1 shows "Lets Go".
			timeLeft = Mathf.MoveTowards (timeLeft, 0, 1 * Time.deltaTime);
			loadingCountDown = (int)timeLeft;

			if (loadingCountDown == 0) {
				LoadingCounter.text = "Lets Go";

			} else {
				LoadingCounter.text = loadingCountDown.ToString ();
			}
			yield return null;
		}

		// The label stays on "Lets Go" for another 1.5 seconds before the event fires.
		yield return new WaitForSeconds (1.5f);
		GunSelectionClicked ();
		yield return null;
	}

	public void DisableThis ()
	{
		// Restores normal time scale before play continues.
		Time.timeScale = 1;
		UpdateGunTexture ();
		GunSelectionPanel.SetActive (false);
	}

	/// <summary>
	/// This overload only refreshes each store gun's button sprite and label through
	/// UpdateTimerText.
	/// </summary>
	public void UpdateAllText ()
	{
		foreach (GunStoreController.GunStats guns in GunStoreController.Instance.AllGunsStat) {
			UpdateTimerText (guns.GunName);
		}
	}

	void UpdateTimerText (string GunName)
	{
		UpdateButtonsColor (GunName);

	}

	/// <summary>
	/// Routes a remaining-time string to the named gun's label; unknown names are ignored.
	/// </summary>
	public void UpdateAllText (string GunName, string time)
	{
		switch (GunName) {
		case "Rifle M20":
			UpdateRifleM20Text (time);
			break;
		case "Rifle AWM":
			UpdateRifleAWMText (time);
			break;
		case "Rifle SVD":
			UpdateRifleSVDText (time);
			break;
		case "Rifle AS50B":
			UpdateRifleAS50BText (time);
			break;
		}

	}

	public void UpdateButtonsColor (string GunName)
	{
		// Depending on its gun's saved flag, each case sets either ButtonsColor[0] with white "not
		// available" text or ButtonsColor[1] with "Select Gun" in the colour captured at Start.
		switch (GunName) {
		case "Rifle M20":
			if (PlayerPrefs.GetInt ("gun_0") != 0) {
				Buttons [0].GetComponent<Image> ().sprite = ButtonsColor [0];
				Buttons [0].GetComponentInChildren<Text> ().text = "not available";
				Buttons [0].GetComponentInChildren<Text> ().color = Color.white;

			} else {
				Buttons [0].GetComponent<Image> ().sprite = ButtonsColor [1];
				Buttons [0].GetComponentInChildren<Text> ().text = "Select Gun";
				Buttons [0].GetComponentInChildren<Text> ().color = selectGunTextColor;
			}
			break;
		case "Rifle SVD":
			if (PlayerPrefs.GetInt ("gun_1") == 0) {
				Buttons [1].GetComponent<Image> ().sprite = ButtonsColor [0];
				Buttons [1].GetComponentInChildren<Text> ().text = "not available";
				Buttons [1].GetComponentInChildren<Text> ().color = Color.white;
			} else {
				Buttons [1].GetComponent<Image> ().sprite = ButtonsColor [1];
				Buttons [1].GetComponentInChildren<Text> ().text = "Select Gun";
				Buttons [1].GetComponentInChildren<Text> ().color = selectGunTextColor;
			}
			break;
		case "Rifle AWM":
			if (PlayerPrefs.GetInt ("gun_2") == 0) {
				Buttons [2].GetComponent<Image> ().sprite = ButtonsColor [0];
				Buttons [2].GetComponentInChildren<Text> ().text = "not available";
				Buttons [2].GetComponentInChildren<Text> ().color = Color.white;
			} else {
				Buttons [2].GetComponent<Image> ().sprite = ButtonsColor [1];
				Buttons [2].GetComponentInChildren<Text> ().text = "Select Gun";
				Buttons [2].GetComponentInChildren<Text> ().color = selectGunTextColor;
			}
			break;
		case "Rifle AS50B":
			if (PlayerPrefs.GetInt ("gun_3") == 0) {
				Buttons [3].GetComponent<Image> ().sprite = ButtonsColor [0];
				Buttons [3].GetComponentInChildren<Text> ().text = "not available";
				Buttons [3].GetComponentInChildren<Text> ().color = Color.white;
			} else {
				Buttons [3].GetComponent<Image> ().sprite = ButtonsColor [1];
				Buttons [3].GetComponentInChildren<Text> ().text = "Select Gun";
				Buttons [3].GetComponentInChildren<Text> ().color = selectGunTextColor;
			}
			break;
		}
	}
	/// <summary>
	/// Holds default(Color), transparent black, until Start captures it.
	/// </summary>
	Color selectGunTextColor;

	public void UpdateRifleM20Text (string time)
	{
		// When UnlockAll holds "Secessfull", the label shows "UnLimited" instead of the remaining
		// time.
		if (PlayerPrefs.GetString ("UnlockAll").Equals ("Secessfull")) {
			RifleM20Text.text = "UnLimited";
		} else {
			RifleM20Text.text = "REMAINING " + time;
		}

	}

	public void UpdateRifleSVDText (string time)
	{
		if (PlayerPrefs.GetString ("UnlockAll").Equals ("Secessfull")) {
			RifleSVDText.text = "UnLimited";
		} else {
			RifleSVDText.text = "REMAINING " + time;
		}
	}

	public void UpdateRifleAWMText (string time)
	{
		if (PlayerPrefs.GetString ("UnlockAll").Equals ("Secessfull")) {
			RifleAWMText.text = "UnLimited";
		} else {
			RifleAWMText.text = "REMAINING " + time;
		}
	}

	public void UpdateRifleAS50BText (string time)
	{
		if (PlayerPrefs.GetString ("UnlockAll").Equals ("Secessfull")) {
			RifleAS50BText.text = "UnLimited";
		}
	}
	
}
