/*
 * Collects player input into public flags and axis values that other player components read,
 * merging cross-platform buttons with movement driven by a NavMeshAgent. Update calls
 * CharacterMove first, which, while a destination set by SetPlayerDest is active, turns the
 * agent's desired velocity into strafe and forward values and holds sprint. Update then adds those
 * values to moveInput and reads the fire, reload and weapon-select buttons. Public methods called
 * from UI set the zoom, crouch, grenade and weapon-selection flags directly. A list of guns
 * matching the selected gun name is kept in step with GunSelectionScript events and cycled by
 * GetNextGunNumber.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class InputControl : MonoBehaviour {

	FPSPlayer FPSPlayerComponent;
	FPSRigidBodyWalker ref_FPSRigidBody;

	/// <summary>
	/// Flags written in Update are rewritten every frame it runs. Those set by the public methods
	/// below stay as set until something changes them again.
	/// </summary>
	[HideInInspector]
	public bool fireHold;
	[HideInInspector]
	public bool firePress;
	[HideInInspector]
	public bool reloadPress;
	[HideInInspector]
	public bool fireModePress;
	[HideInInspector]
	public bool jumpHold;
	[HideInInspector]
	public bool jumpPress;
	[HideInInspector]
	public bool crouchHold;
	[HideInInspector]
	public bool proneHold;
	[HideInInspector]
	public bool sprintHold;
	[HideInInspector]
	public bool zoomHold;
	[HideInInspector]
	public bool zoomPress;
	[HideInInspector]
	public bool leanLeftHold;
	[HideInInspector]
	public bool leanRightHold;
	[HideInInspector]
	public bool useHold;
	[HideInInspector]
	public bool usePress;
	[HideInInspector]
	public bool usePressUp;
	[HideInInspector]
	public bool toggleCameraHold;
	[HideInInspector]
	public bool toggleCameraDown;
	[HideInInspector]
	public bool grenadeHold;
	[HideInInspector]
	public bool deadzonePress;
	[HideInInspector]
	public bool meleePress;
	[HideInInspector]
	public bool flashlightPress;
	[HideInInspector]
	public bool holsterPress;
	[HideInInspector]
	public bool dropPress;
	[HideInInspector]
	public bool bulletTimePress;

	[HideInInspector]
	public bool moveHold;
	[HideInInspector]
	public bool movePress;
	[HideInInspector]
	public bool throwHold;
	[HideInInspector]
	public bool helpPress;
	[HideInInspector]
	public bool menuPress;
	[HideInInspector]
	public bool pausePress;

	[HideInInspector]
	public bool selectNextPress;
	[HideInInspector]
	public bool selectPrevPress;
	[HideInInspector]
	public bool selectGrenPress;
	[HideInInspector]
	public bool selectWeap1Press;
	[HideInInspector]
	public bool selectWeap2Press;
	[HideInInspector]
	public bool selectWeap3Press;
	[HideInInspector]
	public bool selectWeap4Press;
	[HideInInspector]
	public bool selectWeap5Press;
	[HideInInspector]
	public bool selectWeap6Press;
	[HideInInspector]
	public bool selectWeap7Press;
	[HideInInspector]
	public bool selectWeap8Press;
	[HideInInspector]
	public bool selectWeap9Press;
	[HideInInspector]
	public bool selectWeap0Press;
	[HideInInspector]
	public float mouseWheel;

	[HideInInspector]
	public bool leftHold;
	[HideInInspector]
	public bool rightHold;
	[HideInInspector]
	public bool forwardHold;
	[HideInInspector]
	public bool backHold;

	/// <summary>
	/// Movement added by CharacterMove while the agent is walking, in local space: x is strafe and
	/// y is forward.
	/// </summary>
	[HideInInspector]
	public float moveXButton;
	[HideInInspector]
	public float moveYButton;

	Vector2 moveInput;
	Vector2 lookInput;
	[HideInInspector]
	public float deadzone = 0.25f;

	/// <summary>
	/// Final movement axes, rebuilt each Update as the agent value plus moveInput. For example, 0.5
	/// from the agent plus 0 from moveInput gives 0.5.
	/// </summary>
	[HideInInspector]
	public float moveX;
	[HideInInspector]
	public float moveY;

	[HideInInspector]
	public float lookX;
	[HideInInspector]
	public float lookY;

	[HideInInspector]
	public bool xboxDpadLeftHold;
	[HideInInspector]
	public bool xboxDpadRightHold;
	[HideInInspector]
	public bool xboxDpadUpHold;
	[HideInInspector]
	public bool xboxDpadDownHold;
	[HideInInspector]
	public bool xboxDpadLeftPress;
	[HideInInspector]
	public bool xboxDpadRightPress;
	[HideInInspector]
	public bool xboxDpadUpPress;
	[HideInInspector]
	public bool xboxDpadDownPress;
	bool xbdpLstate;
	bool xbdpRstate;
	bool xbdpUstate;
	bool xbdpDstate;

	public CameraControl cameraconroller;
	/// <summary>
	/// Sniper holds the entries of Guns whose object name matches the currently selected gun;
	/// activeGunIndex indexes into Sniper, not Guns.
	/// </summary>
	public List<WeaponBehavior> Guns;
	public List<WeaponBehavior> Sniper;
	int sniperGunNo = -1;
	public string CurrentGunName = "non";
	public GameObject WeaponSwitcherButton;
	public int activeGunIndex;

	public NavMeshAgent navMeshAgent;

	private Transform DestPoint;
	public AudioClip[] MovingSound;
	AudioSource audioSource;

	public GameObject thisObject;

	public GunSelectionScript ref_GunSelectionScript;
	public GamePlayController ref_GameController;
	public InGameController ref_InGameController;

	bool isThirdPerson;

	/// <summary>
	/// Adds a fresh AudioSource for the movement sounds. Any reference left unassigned in the
	/// Inspector falls back to the first matching object found in the scene.
	/// </summary>
	void Awake()
	{
		thisObject = gameObject;
		audioSource = thisObject.AddComponent<AudioSource>();
		FPSPlayerComponent = GetComponent<FPSPlayer>();
		ref_FPSRigidBody = GetComponent<FPSRigidBodyWalker>();

		if (cameraconroller == null) {
			cameraconroller = FindObjectOfType<CameraControl> ();
		}
		if (ref_GunSelectionScript == null) {
			ref_GunSelectionScript = FindObjectOfType<GunSelectionScript> ();
		}
		if (ref_GameController == null) {
			ref_GameController = FindObjectOfType<GamePlayController> ();
		}
		if (ref_InGameController == null) {
			ref_InGameController = FindObjectOfType<InGameController> ();
		}
		navMeshAgent = GetComponent<NavMeshAgent>();
	
	}

	/// <summary>
	/// Appends every gun in Guns named like the current selection to Sniper, without clearing it
	/// first, then resolves activeGunIndex against the updated list. After a selection, zoom is
	/// turned off and sprint is held on.
	/// </summary>
	public void SetInitailReferences(){
		for (int i = 0; i < Guns.Count; i++) 
		{
			if (Guns [i].gameObject.name.Equals (ref_GunSelectionScript.currentSelectedGun)) 
			{
				Sniper.Add (Guns [i]);

			}
		}
		UpdateGunIndex ();
		zoomHold = false;
		sprintHold = true;
	
	}

	void OnEnable(){
		// The handlers are added here and taken off in OnDisable so repeated enable cycles do not
		// stack subscriptions; ref_GunSelectionScript must already be set, which Awake does.
		ref_GunSelectionScript.WPN_Expired += RemoveWeaponFromList;
		ref_GunSelectionScript.GunSelectionClicked += SetInitailReferences;
	}

	void OnDisable(){
		ref_GunSelectionScript.WPN_Expired -= RemoveWeaponFromList;
		ref_GunSelectionScript.GunSelectionClicked -= SetInitailReferences;
	}

	/// <summary>
	/// The loop does not stop at a match, so the last matching entry sets the name and index. With
	/// no match, both keep their previous values.
	/// </summary>
	public void UpdateGunIndex(){
		for (int i = 0; i < Sniper.Count; i++) 
		{
			if (Sniper [i].gameObject.name.Equals (ref_GunSelectionScript.currentSelectedGun)) 
			{
				CurrentGunName = Sniper [i].gameObject.name;
				print ("CurrentGunName" + CurrentGunName);
				print ("GunIndex" + i);
				activeGunIndex = i;

			}
		}
	}

	/// <summary>
	/// Runs when the selected weapon expires. It calls ChangeWeapon on InGameController once for
	/// each Sniper entry it removes.
	/// </summary>
	public void RemoveWeaponFromList(){

		// Removing inside a forward loop shifts later items down by one, so the index steps back
		// to check the item that moved into the removed one's place.
		for (int i = 0; i < Sniper.Count; i++) 
		{
			if (Sniper [i].gameObject.name.Equals (ref_GunSelectionScript.currentSelectedGun)) 
			{
				Sniper.RemoveAt (i);
				i--;
				ref_InGameController.ChangeWeapon ();

			}
		}
	
	}

	public string GetGunName()
	{
		return CurrentGunName;
	}

	/// <summary>
	/// Returns the index of the last matching entry, or -1 when nothing in Sniper matches.
	/// </summary>
	int CurrentGunNo(){
		int gunNo = -1;
		for (int i = 0; i < Sniper.Count; i++) 
		{
			if (Sniper [i].gameObject.name.Equals (ref_GunSelectionScript.currentSelectedGun)) 
			{

				gunNo = i;

			}
		}
		return gunNo;
	}

	/// <summary>
	/// Steps forward one entry. For example, with 3 entries and activeGunIndex at 2, the increment
	/// gives 3, which is above 2, so it wraps to 0.
	/// </summary>
	public string GetNextGunNumber()
	{
		activeGunIndex++;
		// Wraps to 0 past the last entry; with an empty Sniper list no gun is left, so the name
		// becomes "non".
		if (activeGunIndex > Sniper.Count - 1) {
			activeGunIndex = 0;
		
		}
		print ("Number" + activeGunIndex);
		CurrentGunName = Sniper.Count > 0 ? Sniper [activeGunIndex].gameObject.name : "non";
		return CurrentGunName;
	}
	Transform lastPoint;
	[HideInInspector]
	public bool changePoint;
	/// <summary>
	/// Asking for the same Transform as the previous call does nothing, so repeated taps neither
	/// replay the sound nor restart the path. Otherwise it enables the agent, drops zoom, plays a
	/// random movement clip, and sends the agent to the point.
	/// </summary>
	public void SetPlayerDest(Transform point)
	{
		if (point.Equals (lastPoint)) {

			return; // Return if want to move player to same point
		}

		lastPoint = point;// set last point

		print ("AgentMove");

		navMeshAgent.enabled = true;
		changePoint = true;
		if (zoomHold) zoomHold = false;
		// Random.Range with ints excludes the upper bound, so the index covers every clip from 0
		// to Length - 1.
		int soundIndex = Random.Range (0, MovingSound.Length);
		audioSource.PlayOneShot (MovingSound [soundIndex]);
		navMeshAgent.Resume ();
		DestPoint = point;
		navMeshAgent.SetDestination (DestPoint.position);
		changePoint = true;
	}

	/// <summary>
	/// Runs only while a destination is active. Beyond 1 unit from the end, it converts the agent's
	/// desired world velocity into this transform's local space and forces sprint with zoom and
	/// reload off. Within 1 unit, it zeroes movement, stops and disables the agent, and ends the
	/// move.
	/// </summary>
	public void CharacterMove()
	{
		if (changePoint) {
			if (navMeshAgent.remainingDistance > 1f) 
			{
				zoomHold = false;
				reloadPress = false;
				ref_FPSRigidBody.sprintActive = true;
				sprintHold = true;
				Vector3 pathVelocity = navMeshAgent.desiredVelocity;
				// Local x becomes strafe and local z becomes forward, so a path straight ahead
				// yields moveYButton > 0 and moveXButton near 0.
				pathVelocity = transform.InverseTransformDirection (pathVelocity);
				moveXButton = pathVelocity.x;
				moveYButton = pathVelocity.z;
				lookX = pathVelocity.x;
				lookY = pathVelocity.y;
			} 
			else 
			{
				ref_FPSRigidBody.sprintActive = false;
				sprintHold = false;
				moveXButton = 0;
				moveYButton = 0;
				navMeshAgent.Stop ();
				navMeshAgent.enabled = false;
				changePoint = false;//change point to false and player stop moving
			}
		}
	
	}
	void Update()
	{
		// While restarting or without an FPSPlayer, only fireHold is cleared, so a held fire
		// cannot carry over.
		if(FPSPlayerComponent && !FPSPlayerComponent.restarting)
		{
			CharacterMove ();
			
				
			moveX = moveXButton + moveInput.x;
			moveY = moveYButton + moveInput.y;


			// Mouse look is read only when no agent move is active; during a move, lookX and lookY
			// come from CharacterMove.
			if (!changePoint) {
				lookX = ETCInput.GetAxis ("Mouse X") + AccelerateInput (lookInput.x);
				lookY = ETCInput.GetAxis ("Mouse Y") + AccelerateInput (lookInput.y);
			}


			if (CrossPlatformInputManager.GetButton("Fire"))
			{
					fireHold = true;
				
			}
			else
			{
					fireHold = false;
					}
			
			// GetButtonDown is true only on the frame the button goes down, unlike fireHold, which
			// stays true while it is held.
			firePress = CrossPlatformInputManager.GetButtonDown("Fire");
		
			reloadPress = CrossPlatformInputManager.GetButtonDown("Reload");
			mouseWheel = Input.GetAxis("Mouse Scroll Wheel");
			selectNextPress = Input.GetButtonDown("Select Next Weapon");
			selectPrevPress = Input.GetButtonDown("Select Previous Weapon");
			selectGrenPress = Input.GetButtonDown("Select Next Grenade");

		}
		else
		{
			fireHold = false;
		}
	}

	public void Zooming()
	{
		// Toggles rather than sets, so each call flips zoom; calls made during a reload are
		// ignored.
		if(!FPSPlayerComponent.IronsightsComponent.reloading && !isThirdPerson)
		{
			zoomHold = !zoomHold;
		}
	}
	/// <summary>
	/// SwitchZoom and ToggleZoom swap which of ZoomImage and WeaponCamera is shown.
	/// </summary>
	public void SwitchZoom()
	{
		ZoomImage.SetActive (false);
		WeaponCamera.gameObject.SetActive (true);
	}
	public void ToggleZoom()
	{
		WeaponCamera.gameObject.SetActive (false);
		ZoomImage.SetActive (true);
	}
	public void SwithcWeapon(bool check)
	{
		Debug.Log ("Switch = " + check);
		selectNextPress = check;
	}

	/// <summary>
	/// grenadeHold is only changed when grenades remain or the stored UnlockAll preference matches
	/// a fixed value. Otherwise it keeps its previous value.
	/// </summary>
	public void GernadeFire(bool Fire)
	{
		if (GunStoreController.Instance.GetGrenadeCount () > 0) {
			grenadeHold = Fire;
		} else if(PlayerPrefs.GetString("UnlockAll").Equals("Secessfull")) {
			grenadeHold = Fire;

		}
	}

	public void UpdateGrenadeText(){
		GunStoreController.Instance.ConsumeGrenade ();
		ref_GameController.UpdateGrenateText ();
	}
	int isZoom = 1;
	/// <summary>
	/// Holds crouch for 0.2 seconds. Stopping the named coroutine first means a second tap restarts
	/// the timer instead of an earlier one clearing crouch early.
	/// </summary>
	public void Prone()
	{
		crouchHold = true;
		StopCoroutine ("changeState");
		StartCoroutine("changeState");
	}

	IEnumerator changeState()
	{
		yield return new WaitForSeconds (0.2f);
		crouchHold = false;
	}
	public void CrouchAction()
	{
		if (crouchHold) {
			crouchHold = false;
		} else {
			crouchHold = true;
		}
	}
	/// <summary>
	/// All selection flags are cleared first, so at most one stays set. Indices 1 to 9 map to their
	/// flag; any other index, including 0, leaves every flag false.
	/// </summary>
	public void ChangeWeapon(int index)
	{
		RemoveAllWeapons ();
		if(index == 1)
			selectWeap1Press = true;
		else if(index == 2)
			selectWeap2Press = true;
			else if(index == 3)
				selectWeap3Press = true;
				else if(index == 4)
					selectWeap4Press = true;
					else if(index == 5)
					selectWeap5Press = true;
					else if(index == 6)
					selectWeap6Press = true;
					else if(index == 7)
					selectWeap7Press = true;
					else if(index == 8)
					selectWeap8Press = true;
					else if(index == 9)
					selectWeap9Press = true;
		
	}
	public GameObject ZoomImage;
	public WeaponBehavior ref_WeaponBehavior;
	public void RemoveAllWeapons()
	{
		selectWeap1Press = false;
		selectWeap2Press = false;
		selectWeap3Press = false;
		selectWeap4Press = false;
		selectWeap5Press = false;
		selectWeap6Press = false;
		selectWeap7Press = false;
		selectWeap8Press = false;
		selectWeap9Press = false;
		selectWeap0Press = false;

	}
	public Camera WeaponCamera;
	float StoreFarFlipView;
	/// <summary>
	/// Sets forward and sprint on; nothing here clears them again.
	/// </summary>
	public void MoveFarward()
	{
		Debug.Log ("Move MFr Move");
		forwardHold = true;
		sprintHold = true;
	}

	/// <summary>
	/// Applies a squared response that keeps the sign and is scaled to frame time. For example,
	/// input 0.5 gives 0.25 × 0.5 × 2 = 0.25, then × smoothDeltaTime × 60, which stays near 0.25 at
	/// 60 fps. Input −0.5 gives about −0.25.
	/// </summary>
	private float AccelerateInput(float input)
	{
		return (0.25f * (input) * (Mathf.Abs(input) * 4)) * Time.smoothDeltaTime * 60f;
	}

}
