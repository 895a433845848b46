/*
 * Acts as one persistent MonoBehaviour that fronts the game's ad networks (AdMob through
 * UM_AdManager, Unity Ads, Chartboost), Firebase analytics, in-app billing, social sharing and
 * scene loading. Start switches services on according to the inspector flags, and each network's
 * callbacks then keep its ads cached or mark them ready. Game code calls moment methods such as
 * OnGamePause, which return early when the RemoveAds preference holds "true" and otherwise show
 * the first ready interstitial in an order of networks that differs per moment. Rewarded videos
 * store the reward type and value in fields that the Unity Ads and Chartboost callbacks later pass
 * to OnRewardedVideoCallBack listeners. Dialogs and loading screens are created under the canvas
 * held in CanvasObj, which is replaced whenever a scene loads.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using ChartboostSDK;
using UnityEngine.Advertisements;
using UnityEngine;

namespace Zalrotro {
/// <summary>
/// Only the first instance to wake survives scene changes, and Instance finds that object lazily.
/// </summary>
public class IntegrationManager : MonoBehaviour
{

   /// <summary>
   /// When true, billing connection results, successful purchases and the not-connected error
   /// appear as DialogBox popups; when false those paths show nothing.
   /// </summary>
   public bool ShowDialog;
   /// <summary>
   /// Parent for every instantiated dialog and loading screen. OnLevelWasLoaded replaces it with
   /// the first Canvas of each new scene, and ShowDialogue, LoadScene and the billing popups all
   /// read it.
   /// </summary>
   GameObject CanvasObj;

	/// <summary>
	/// Holds the last reported result; every path writes it only when a listener is subscribed.
	/// </summary>
	RewardVideoResults rewardVideoResults;
	RewardType rewardType;

	/// <summary>
	/// Awake never assigns this, so it is filled only by the lookup in Instance.
	/// </summary>
	protected static IntegrationManager _instance = null;


	public event OnRewardedVideo OnRewardedVideoCallBack;
	/// <summary>
	/// Listeners receive the mapped result plus the reward type and value captured when the video
	/// was requested, not values supplied by the ad network.
	/// </summary>
	public delegate void OnRewardedVideo(RewardVideoResults _result, RewardType _rewardType, int _valueOfReward );

	public static IntegrationManager Instance 
	{
		get
		{

			// Resolved on first access by scanning loaded objects and then cached; it stays null
			// if no IntegrationManager exists yet.
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(IntegrationManager)) as IntegrationManager;
			}
			return _instance;
		}

	}

	public GameObject DialogBox;
	public GameObject Loading;
	/// <summary>
	/// Inspector switches; Start consults only hasAnalytics, hasGoogleMobileAds, hasUnityAds and
	/// hasChartboostAds to decide which services to start.
	/// </summary>
	public bool hasServices;
	public bool hasUnityAds;
	public bool hasGoogleMobileAds;
	public bool hasChartboostAds;
	bool hasLocalNotification;
	public bool hasAnalytics;
	public bool hasInappPurchases;


	public void SetCanvas(GameObject _parent)
	{
		CanvasObj = _parent;
	}


	public GameObject GetCanvas()
	{
		return CanvasObj;
	}


	/// <summary>
	/// Creates a copy of the DialogBox prefab under the current canvas and fills it. SetParent with
	/// false keeps the prefab's local layout rather than its world position. The canvas must
	/// already be set through SetCanvas or a scene load.
	/// </summary>
	public void ShowDialogue(string label,string desc,string btnTxt,string action)
	{
		GameObject instDialog = Instantiate (DialogBox);
		instDialog.transform.SetParent (GetCanvas().transform,false);
		DialogBox _dialog = instDialog.GetComponent<DialogBox> ();
		_dialog.setDialog (label,desc,btnTxt,action);
	}

	/// <summary>
	/// The loading prefab starts the load before it is moved under the canvas; the two overloads
	/// differ only in naming the scene or giving its build index.
	/// </summary>
	public void LoadScene(string sceneName)
	{
		GameObject instLoading = Instantiate (Loading);
		instLoading.GetComponent<Loading>().LoadScene(sceneName);
		instLoading.transform.SetParent (GetCanvas().transform,false);
	}

	public void LoadScene(int sceneIndex)
	{
		GameObject instLoading = Instantiate (Loading);
		instLoading.GetComponent<Loading>().LoadScene(sceneIndex);
		instLoading.transform.SetParent (GetCanvas().transform,false);
	}





	/// <summary>
	/// ObjCreated is static, so it outlives scene loads: the first manager to wake is kept across
	/// scenes, and any copy in a later-loaded scene destroys itself, leaving the original's
	/// inspector settings in force.
	/// </summary>
	static bool ObjCreated;
	void Awake()
	{
		if (!ObjCreated)
		{
			DontDestroyOnLoad(this.gameObject);
			ObjCreated = true;
		}
		else
		{
			Destroy(this.gameObject);
		}
	}


	/// <summary>
	/// Runs on each scene load and points CanvasObj at the first Canvas found, so later popups
	/// appear in the new scene.
	/// </summary>
	void OnLevelWasLoaded()
	{
		SetCanvas(FindObjectOfType<Canvas>().gameObject);
	}


	/// <summary>
	/// Seeds RemoveAds with "false" only when the key is absent, leaving a stored "true" untouched.
	/// Every ad guard compares the string with "true", so any other value lets ads show.
	/// </summary>
	void Start()
	{	
		if (!PlayerPrefs.HasKey("RemoveAds"))
		{
			PlayerPrefs.SetString("RemoveAds","false");
		}
			

		// Services start in a fixed order: analytics, AdMob, Unity Ads, then Chartboost.
		if(hasAnalytics)
		{
			StartGoogleAnalytics();
		}

		if(hasGoogleMobileAds)
		{
			StartAdmob();
		}

		if(hasUnityAds)
		{
			StartUnityAds();
		}


		if (hasChartboostAds) 
		{
			StartChartboost ();
		}


	}




	[Header("	***Google Ads Settings***")]
	public myPlatform Settings;

	/// <summary>
	/// Serialized so the inspector can edit the ad unit IDs; PlatformType picks which platform's
	/// slots in GoogleMobileAdSettings StartAdmob writes them to.
	/// </summary>
	[System.Serializable]
	public class myPlatform
	{
		public typeOfPlatform PlatformType;
		public enum typeOfPlatform
		{
			Google,
			Windows,
			IOS
		}


		public string Name = "Google Mobile Ads";
		[Tooltip("Please enter the Banner ads ID ~AldeVia")]
		[Space(10)]
		public string AdmobBannerID = string.Empty;
		[Tooltip("Please enter the Admob interstitial ads ID ~AldeVia")]
		[Space(10)]
		public string AdmobInterstetialID = string.Empty;
		/// <summary>
		/// Hidden in the inspector, so it cannot be edited there; StartAdmob still passes its
		/// stored value on.
		/// </summary>
		[Space(10)]
		[Tooltip("Please enter the Admob rewarded video ads ID ~AldeVia")]
		[HideInInspector]
		public string AdmobRewardedVideoID = string.Empty;


		public string getBannerID()
		{
			return AdmobBannerID;
		}

		public string getInterstitialID()
		{
			return AdmobInterstetialID;
		}

		public string getRewardedID()
		{
			return AdmobRewardedVideoID;
		}

	}




	/// <summary>
	/// Handle returned by CreateAdBanner. Until StartAdmob runs it is 0, and ShowBanner, HideBanner
	/// and IsBannerOnScreen pass it as it stands.
	/// </summary>
	int banner = 0;

	/// <summary>
	/// Copies the three IDs into the chosen platform's GoogleMobileAdSettings fields (the Google
	/// case also hands the rewarded ID to AndroidAdMobController), then initialises UM_AdManager,
	/// requests the first interstitial, subscribes the load and close handlers and creates a
	/// bottom-centre smart banner.
	/// </summary>
	public void StartAdmob()
	{
		if (Settings.PlatformType == myPlatform.typeOfPlatform.Google)
		{
			GoogleMobileAdSettings.Instance.Android_BannersUnitId = Settings.getBannerID();
			GoogleMobileAdSettings.Instance.Android_InterstisialsUnitId = Settings.getInterstitialID();
			GoogleMobileAdSettings.Instance.Android_RewardedVideoAdUnitId = Settings.getRewardedID();

			AndroidAdMobController.Instance.SetRewardedVideoAdUnitID(Settings.getRewardedID());

		}
		else if (Settings.PlatformType == myPlatform.typeOfPlatform.IOS)
		{
			GoogleMobileAdSettings.Instance.IOS_BannersUnitId = Settings.getBannerID();
			GoogleMobileAdSettings.Instance.IOS_InterstisialsUnitId = Settings.getInterstitialID();
			GoogleMobileAdSettings.Instance.IOS_RewardedVideoAdUnitId = Settings.getRewardedID();
		}
		else if (Settings.PlatformType == myPlatform.typeOfPlatform.Windows)
		{
			GoogleMobileAdSettings.Instance.WP8_BannersUnitId = Settings.getBannerID();
			GoogleMobileAdSettings.Instance.WP8_InterstisialsUnitId = Settings.getInterstitialID();
			GoogleMobileAdSettings.Instance.WP8_RewardedVideoAdUnitId = Settings.getRewardedID();
		}



		UM_AdManager.ResetActions();
		UM_AdManager.Init();

		UM_AdManager.StartInterstitialAd();
		UM_AdManager.LoadInterstitialAd();

		// The closed handler reloads and the loaded handler sets isInterstitialsAvailable, so the
		// interstitial cycles through load, show, close and reload.
		UM_AdManager.OnInterstitialClosed += InterstitialsClosed;
		UM_AdManager.OnInterstitialLoaded += InterstitialsLoaded;
		banner = UM_AdManager.CreateAdBanner(TextAnchor.LowerCenter,GADBannerSize.SMART_BANNER);

	}

	/// <summary>
	/// Respects RemoveAds, whereas HideBanner does not, so a banner can still be hidden after ads
	/// are removed.
	/// </summary>
	public void ShowBanner()
	{

		if (PlayerPrefs.GetString ("RemoveAds").Equals ("true")) 
		{
			return;
		}

		UM_AdManager.ShowBanner(banner);
		}

	public void HideBanner()
	{
		UM_AdManager.HideBanner(banner);
	}

	public bool IsBannerOnScreen()
	{
		return UM_AdManager.IsBannerOnScreen (banner);
	}


	/// <summary>
	/// Repeats HideBanner within this one call until IsBannerOnScreen reports false.
	/// </summary>
	public void HideBannerForcefully()
	{
		while(IsBannerOnScreen())
		{
			UM_AdManager.HideBanner(banner);
		}
	}


	bool isInterstitialsAvailable = false;
	/// <summary>
	/// Set by the loaded callback and cleared when the ad is shown. The game-moment methods check it
	/// before choosing AdMob.
	/// </summary>
	void InterstitialsLoaded(){
		isInterstitialsAvailable = true;

	}

	/// <summary>
	/// Reloading on close is what lets isInterstitialsAvailable become true again after
	/// ShowAdmobInterstetials cleared it.
	/// </summary>
	void InterstitialsClosed() {
		UM_AdManager.LoadInterstitialAd();
	}

	public void ShowAdmobInterstetials()
	{
		if (PlayerPrefs.GetString ("RemoveAds").Equals ("true")) 
		{
			return;
		}
		// Shows without checking isInterstitialsAvailable; the flag is cleared right after, so the
		// moment methods skip AdMob until the next load callback.
		UM_AdManager.ShowInterstitialAd ();
		isInterstitialsAvailable = false;
	}



	[Tooltip("Please enter the Unity ID according to your plateform ~AldeVia")]
	public string UnityAdsIDs = string.Empty;
	[Space(10)]
	[Header("	***Unity Ads Settings***")]
	public bool UnityTestAds;
	/// <summary>
	/// Reward value paired with rewardType. Both are set only by the parameterized rewarded-video
	/// methods and read back by every rewarded result callback, so a parameterless show reports
	/// whatever was stored before (0 and the enum's default if nothing was).
	/// </summary>
	int _value;
	bool ageGate;
	/// <summary>
	/// Newest-first log of Chartboost callbacks, trimmed by AddLog.
	/// </summary>
	List<string> delegateHistory = new List<string>();
	/// <summary>
	/// Placement used for rewarded checks and shows. Skippable videos use the default placement
	/// through the parameterless IsReady and Show.
	/// </summary>
	string UnityAds_zoneID = "rewardedVideo";
	/// <summary>
	/// Initialises only when an ID is set, the platform is supported and Unity Ads is not already
	/// running, logging which of these cases stopped it. Test mode is passed explicitly only when
	/// UnityTestAds is true.
	/// </summary>
	public void StartUnityAds()
	{
		string gameId = UnityAdsIDs;


		if(string.IsNullOrEmpty(gameId))
		{
			Debug.LogError("Failed to initialize Unity Ads. Game ID is null or empty.");

		}
		else if(!Advertisement.isSupported)
		{
			Debug.LogWarning("Unable to initialize Unity Ads. Platform not supported.");
		}
		else if (Advertisement.isInitialized)
		{
			Debug.Log("Unity Ads is already initialized.");
		}
		else
		{
			Debug.Log(string.Format("Initialize Unity Ads using Game ID {0} with Test Mode {1}.", gameId, (UnityTestAds ? "enabled" : "disabled")));

			if(UnityTestAds)	
				Advertisement.Initialize(gameId, UnityTestAds);
			else
				Advertisement.Initialize(gameId);
		}



	}

	public bool hasUnityAds_SkippableVideo()
	{
		return Advertisement.IsReady ();
	}


	public bool hasUnityAds_RewardedVideo()
	{
		return Advertisement.IsReady (UnityAds_zoneID);
	}


	/// <summary>
	/// Checked at the Default location, the same location StartChartboost caches at.
	/// </summary>
	public bool hasChartBoostAds_RewardedVideo()
	{
		return Chartboost.hasRewardedVideo (CBLocation.Default);
	}


	public void ShowUnity_SkipableVideo()
	{

		if (PlayerPrefs.GetString ("RemoveAds").Equals ("true")) {
			return;
		}
		if (Advertisement.IsReady())
		{
			Advertisement.Show();
		}
	}


	/// <summary>
	/// Unlike the skippable video, this ignores RemoveAds. The reward is stored only when the video
	/// is ready, so if nothing is ready the call does nothing and no callback fires.
	/// </summary>
	public void ShowUnityAds_RewardedVideo(RewardType _rewardType,int valueOfReward)
	{
		if (Advertisement.IsReady(UnityAds_zoneID))
		{
			_value = valueOfReward;
			rewardType = _rewardType;
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;



			Advertisement.Show (UnityAds_zoneID, options);

		}
	}

	/// <summary>
	/// Reports the reward type and value left over from the last parameterized request.
	/// </summary>
	public void ShowUnityAds_RewardedVideo()
	{
		if (Advertisement.IsReady(UnityAds_zoneID))
		{
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;
			Advertisement.Show (UnityAds_zoneID, options);

		}
	}




	/// <summary>
	/// Reports the ad's result (Finished as Completed, Skipped, Failed) with the stored reward type
	/// and value to listeners. Nothing is sent if there are no subscribers.
	/// </summary>
	private void HandleShowResult(ShowResult result)
	{

		if (OnRewardedVideoCallBack != null)
		{
			rewardVideoResults = result == ShowResult.Finished ? RewardVideoResults.Completed : result == ShowResult.Skipped ? RewardVideoResults.Skipped : RewardVideoResults.Failed;
			OnRewardedVideoCallBack (rewardVideoResults, rewardType, _value);
		}


	}





	/// <summary>
	/// Please use this function when the Loading Screen Starts
	/// </summary>
	public void OnLoadingScreen()
	{
		if (PlayerPrefs.GetString ("RemoveAds").Equals ("true")) 
		{
			return;
		}

		// Order here: AdMob first, then the Unity Ads skippable video, then Chartboost. If none is
		// ready, nothing is shown.
		if (isInterstitialsAvailable) {
			ShowAdmobInterstetials ();
		} else if (hasUnityAds_SkippableVideo ()) {
			// RemoveAds and readiness are already checked above, so Show is called directly rather
			// than through ShowUnity_SkipableVideo.
			Advertisement.Show ();

		} else if (Chartboost.hasInterstitial (CBLocation.Default)) {
			Chartboost.showInterstitial (CBLocation.Default);

		} else {

		}

	}

	/// <summary>
	/// Please use this function when the game [user Click's Pause]
	/// </summary>
	public void OnGamePause()
	{
		if (PlayerPrefs.GetString ("RemoveAds").Equals ("true")) 
		{
			return;
		}
		// Order here: Unity Ads, then Chartboost, then AdMob.
		if (hasUnityAds_SkippableVideo ()) {
			Advertisement.Show ();

		} else if (Chartboost.hasInterstitial (CBLocation.Default)) {

			Chartboost.showInterstitial(CBLocation.Default);

		} else if (isInterstitialsAvailable) {
			ShowAdmobInterstetials();

		} else {

		}




	}


	/// <summary>
	/// Please use this function when the game [user Loss the game]
	/// </summary>
	public void OnGameFailed()
	{

		if (PlayerPrefs.GetString ("RemoveAds").Equals ("true")) 
		{
			return;
		}
		// Order here: Chartboost first, then Unity Ads, then AdMob.
		if (Chartboost.hasInterstitial (CBLocation.Default)) {

			Chartboost.showInterstitial (CBLocation.Default);

		} else if (hasUnityAds_SkippableVideo ()) {
			Advertisement.Show ();

		} else if (isInterstitialsAvailable) {
			ShowAdmobInterstetials ();

		} else {

		}


	}


	/// <summary>
	/// Please use this function when the game  [user Complete the game]
	/// </summary>
	public void OnGameCompleted()
	{
		if (PlayerPrefs.GetString ("RemoveAds").Equals ("true")) 
		{
			return;
		}
		// Same order as OnGamePause: Unity Ads, Chartboost, then AdMob.
		if (hasUnityAds_SkippableVideo ()) {
			Advertisement.Show ();

		} else if (Chartboost.hasInterstitial (CBLocation.Default)) {
			Chartboost.showInterstitial (CBLocation.Default);

		} else if (isInterstitialsAvailable) {
			ShowAdmobInterstetials ();

		} else {

		}

	}




	/// <summary>
	/// Please use this function when the user pressed [back button from the setting screen]
	/// </summary>
	public void OnExitScreen()
	{

		if (PlayerPrefs.GetString ("RemoveAds").Equals ("true")) 
		{
			return;
		}
		// Only Chartboost and Unity Ads are tried here, so a loaded AdMob interstitial stays
		// available for a later moment.
		if (Chartboost.hasInterstitial(CBLocation.Default))
		{

			Chartboost.showInterstitial (CBLocation.Default);

		}  else if (hasUnityAds_SkippableVideo()) {
			Advertisement.Show ();
		}
		else {

		}
	}



	/// <summary>
	/// Please use this function when the user pressed [replay button]
	/// </summary>
	public void OnReplayButton()
	{
		if (PlayerPrefs.GetString ("RemoveAds").Equals ("true")) 
		{
			return;
		}
		// Same order as OnLoadingScreen and OnHomeButton: AdMob, Unity Ads, then Chartboost.
		if (isInterstitialsAvailable)
		{
			ShowAdmobInterstetials ();

		}
		else if (hasUnityAds_SkippableVideo()) {
			Advertisement.Show ();

		}else if (Chartboost.hasInterstitial (CBLocation.Default)) {
			Chartboost.showInterstitial (CBLocation.Default);

		}  else {

		}

	}



	/// <summary>
	/// Please use this function when user pressed [home button]
	/// </summary>
	public void OnHomeButton()
	{
		if (PlayerPrefs.GetString ("RemoveAds").Equals ("true")) 
		{
			return;
		}
		// AdMob is tried first, so a ready interstitial is used and its flag is cleared before
		// Unity Ads or Chartboost are considered.
		if (isInterstitialsAvailable)
		{
			ShowAdmobInterstetials ();

		}
		else if (hasUnityAds_SkippableVideo()) {
			Advertisement.Show ();

		} else if (Chartboost.hasInterstitial (CBLocation.Default)) {


			Chartboost.showInterstitial (CBLocation.Default);

		}  else {

		}
	}

	/// <summary>
	/// Please use this function when user pressed [back button from the setting screen]
	/// </summary>
	public void OnSettingScreen()
	{
		if (PlayerPrefs.GetString ("RemoveAds").Equals ("true")) 
		{
			return;
		}
		// Same two networks, in the same order, as OnExitScreen.
		if (Chartboost.hasInterstitial(CBLocation.Default))
		{

			Chartboost.showInterstitial (CBLocation.Default);

		}  else if(hasUnityAds_SkippableVideo()) {
			Advertisement.Show ();
		}
		else {

		}
	}



	[Space(10)]


	[Header("	***Chartboost***")]
	[Tooltip("Please Enter App ID & App Signature ~AldeVia")]
	public string AppID = string.Empty;
	public string AppSignature = string.Empty;

	bool autocache = true;
	bool showRewardedVideo = true;










	/// <summary>
	/// Initialises the Android Native Firebase Analytics wrapper, enables collection, and sets the
	/// minimum session and timeout durations. Start calls it once when hasAnalytics is set.
	/// </summary>
	public void StartGoogleAnalytics()
	{
		
		SA.AndroidNative.Firebase.Analytics.Init();


		SA.AndroidNative.Firebase.Analytics.SetEnabled(true);
		SA.AndroidNative.Firebase.Analytics.SetMinimumSessionDuration(10000);
		SA.AndroidNative.Firebase.Analytics.SetSessionTimeoutDuration (1800000);

	}

	public void UpdateAnalytics(string ScreenName)
	{
		// Logs an event named after the screen with no parameters; the explicit cast picks the
		// dictionary overload for the null argument.
		SA.AndroidNative.Firebase.Analytics.LogEvent (ScreenName, (Dictionary<string, object>)null);
	}






	public bool isConnectedInapp()
	{
		return UM_InAppPurchaseManager.Client.IsConnected;
	}

	/// <summary>
	/// Only shows a popup when ShowDialog is set and changes no state; the purchase methods rely on
	/// the client's IsConnected instead.
	/// </summary>
	void OnConnectFinished(UM_BillingConnectionResult result) {

		if(result.isSuccess)
		{

			if (ShowDialog) {

				GameObject instDialog = Instantiate (DialogBox);
				instDialog.name = "MyPopup";
				instDialog.transform.SetParent (CanvasObj.transform, false);
				instDialog.GetComponent<DialogBox> ().setDialog ("Billing Initiated Success", "Successful to purchased (inapp)", "OK", "ok");
			}
		} else {

			if (ShowDialog) {
				GameObject instDialog = Instantiate (DialogBox);
				instDialog.name = "MyPopup";
				instDialog.transform.SetParent (CanvasObj.transform, false);
				instDialog.GetComponent<DialogBox> ().setDialog ("Billing Initiated Failed", "Failed to purchased (inapp)", "OK", "ok");
			}
		}
	}

	public event OnInappItemPurchase OnItemPurchased;
	/// <summary>
	/// Raised for every finished purchase flow, success or failure, with the product id taken from
	/// the result.
	/// </summary>
	public delegate void OnInappItemPurchase(bool _result , string _productID);

	void OnPurchaseFlowFinishedAction(UM_PurchaseResult result) {

		// Each purchase call adds this handler anew, so removing it first means one finished flow
		// runs it once rather than once per earlier purchase.
		UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;


		// Only successes produce a popup; failures reach listeners through OnItemPurchased alone.
		if(result.isSuccess)
		{
			if (ShowDialog) {
				GameObject instDialog = Instantiate (DialogBox);
				instDialog.name = "MyPopup";
				instDialog.transform.SetParent (CanvasObj.transform, false);
				string _dialogText = "InApps Successful Purchase_" + result.product.id;
				instDialog.GetComponent<DialogBox> ().setDialog ("Successful Purchase", _dialogText, "OK", "ok");
			}
		} 


		if (OnItemPurchased != null)
		{
			OnItemPurchased (result.isSuccess,result.product.id);
		}

	}




	/// <summary>
	/// Buys a fixed test product id through the same finished handler that real purchases use.
	/// </summary>
	public void TestPurchase() {
		if(UM_InAppPurchaseManager.Client.IsConnected) {
			UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;

			UM_InAppPurchaseManager.Client.Purchase("android.test.Purchased");

		} else {
			if (ShowDialog) {
				GameObject instDialog = Instantiate (DialogBox);
				instDialog.name = "MyPopup";
				instDialog.transform.SetParent (CanvasObj.transform, false);
				string _dialogText = "Inapp manager not initiated (Inapp)";
				instDialog.GetComponent<DialogBox> ().setDialog ("Error", _dialogText, "OK", "ok");
			}
		}




	}


	/// <summary>
	/// Checks ownership first. An owned product gets an optional popup, and the method neither
	/// starts a purchase nor raises OnItemPurchased.
	/// </summary>
	public void Purchase_NonConsumable(string InAppID) {
		if(UM_InAppPurchaseManager.Client.IsConnected)
		{
			if(UM_InAppPurchaseManager.Client.IsProductPurchased(InAppID)) {
				if (ShowDialog) {
					GameObject instDialog = Instantiate (DialogBox);
					instDialog.name = "MyPopup";
					instDialog.transform.SetParent (CanvasObj.transform, false);
					string _dialogText = "You have already purchased this product: " + InAppID+" (Inapp)";
					instDialog.GetComponent<DialogBox> ().setDialog ("Already purchased", _dialogText, "OK", "ok");
				}
			} 
			else {

				// The handler is added before Purchase so that a result reported during the call
				// still reaches it.
				UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;

				UM_InAppPurchaseManager.Client.Purchase(InAppID);


			}
		} else {
			if (ShowDialog) {
				GameObject instDialog = Instantiate (DialogBox);
				instDialog.name = "MyPopup";
				instDialog.transform.SetParent (CanvasObj.transform, false);
				string _dialogText = "Inapp manager not initiated (Inapp)";
				instDialog.GetComponent<DialogBox> ().setDialog ("Error", _dialogText, "OK", "ok");
			}
		}

	}

	/// <summary>
	/// Skips the ownership check, so the same id can be bought repeatedly.
	/// </summary>
	public void Purchase_Consumable(string InAppID) {
		if(UM_InAppPurchaseManager.Client.IsConnected) {

			UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;

			UM_InAppPurchaseManager.Client.Purchase(InAppID);

		}else {
			if (ShowDialog) {
				GameObject instDialog = Instantiate (DialogBox);
				instDialog.name = "MyPopup";
				instDialog.transform.SetParent (CanvasObj.transform, false);
				string _dialogText = "Inapp manager not initiated (Inapp)";
				instDialog.GetComponent<DialogBox> ().setDialog ("Error", _dialogText, "OK", "ok");
			}
		}
	}

	/// <summary>
	/// Reads the Android billing inventory directly rather than the UM client, and relies on the
	/// product's details being present in that inventory.
	/// </summary>
	public string getLocalizePrice(string ProductID)
	{
		return AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails (ProductID).LocalizedPrice;
	}


	/// <summary>
	/// Creates the SDK with AppID and AppSignature, turns on auto-caching, and preloads an
	/// interstitial and a rewarded video at the Default location that every Chartboost show and
	/// check here uses. It then subscribes the close, complete and dismiss handlers.
	/// </summary>
	void StartChartboost()
	{
		Chartboost.CreateWithAppId(AppID, AppSignature);
		Chartboost.setAutoCacheAds(true);
		Chartboost.cacheInterstitial(CBLocation.Default); 

		Chartboost.cacheRewardedVideo (CBLocation.Default);

		Chartboost.didCloseInterstitial += ClosedChartboostInterstitials;


		// Called when a video has been viewed and the user should get their reward
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		// Dismissal is reported to listeners as Skipped.
		Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
	}

	/// <summary>
	/// Shows without checking hasInterstitial; the moment methods do their own check before calling
	/// Chartboost directly.
	/// </summary>
	public void ShowChartBoost_Interstitial()
	{
		if (PlayerPrefs.GetString ("RemoveAds").Equals ("true")) {
			return;
		}
		Chartboost.showInterstitial (CBLocation.Default);
	}

	/// <summary>
	/// Uses the reward fields from the last parameterized request, like the parameterless Unity Ads
	/// overload.
	/// </summary>
	public void ShowChartBoost_RewardedVideo()
	{
		Chartboost.showRewardedVideo (CBLocation.Default);
	
	}
	/// <summary>
	/// Stores the reward before showing, and unlike the Unity Ads version it stores it even when no
	/// video is cached.
	/// </summary>
	public void ShowChartBoost_RewardedVideo(RewardType _rewardType,int valueOfReward)
	{
		_value = valueOfReward;
		rewardType = _rewardType;
		Chartboost.showRewardedVideo (CBLocation.Default);

	}

	/// <summary>
	/// Re-caches after each close so the next hasInterstitial check can succeed.
	/// </summary>
	private void ClosedChartboostInterstitials(CBLocation location){
		Chartboost.cacheInterstitial(CBLocation.Default);
	}








	/// <summary>
	/// Reports Failed with the stored reward fields and records the error in the log history.
	/// </summary>
	private void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
	{
		AddLog(string.Format("didFailToLoadRewardedVideo: {0} at location {1}", error, location));
		if (OnRewardedVideoCallBack != null)
		{
			rewardVideoResults = RewardVideoResults.Failed;
			OnRewardedVideoCallBack (rewardVideoResults, rewardType, _value);
		}
	}

	private void didDismissRewardedVideo(CBLocation location)
	{
		AddLog("didDismissRewardedVideo: " + location);
		if (OnRewardedVideoCallBack != null)
		{
			rewardVideoResults = RewardVideoResults.Skipped;
			OnRewardedVideoCallBack (rewardVideoResults, rewardType, _value);
		}
	}

	/// <summary>
	/// Only logs; a close produces no listener callback.
	/// </summary>
	private void didCloseRewardedVideo(CBLocation location)
	{
		AddLog("didCloseRewardedVideo: " + location);


	}

	// Called when a video has been viewed and the user should get their reward
	private void didCompleteRewardedVideo(CBLocation location, int reward)
	{
		// The next video is cached before listeners run. The reward argument from Chartboost is
		// only logged, and listeners get the stored _value instead.
		Chartboost.cacheRewardedVideo (CBLocation.Default);
		AddLog(string.Format("didCompleteRewardedVideo: reward {0} at location {1}", reward, location));
		if (OnRewardedVideoCallBack != null)
		{
			rewardVideoResults = RewardVideoResults.Completed;
			OnRewardedVideoCallBack (rewardVideoResults, rewardType, _value);
		}

	}

	/// <summary>
	/// Keeps the 20 newest entries, newest first. For example, inserting a 21st entry makes the
	/// count 21, and RemoveRange(20, 1) drops the oldest one at index 20.
	/// </summary>
	private void AddLog(string text)
	{
		Debug.Log(text);
		delegateHistory.Insert(0, text + "\n");
		var count = delegateHistory.Count;
		if (count > 20)
		{
			delegateHistory.RemoveRange(20, count - 20);
		}
	}




	[Space(10)]

	[Header("	***Social Sharing Settings***")]
	public bool CanShare = true;
	public Texture2D ShareTexture;
	public typeOfSharing ShareType;
	[TextArea]
	public string Description;
	public enum typeOfSharing
	{
		Native_Text,
		Native_ScreenShot,
		Facebook_Text,
		Facebook_ScreenShot,
		Facebook_Texture,
		WhatsApp,
		Twitter_text,
		Twitter_ScreenShot

	}




	/// <summary>
	/// Does nothing when CanShare is false; otherwise it dispatches on ShareType to the same calls
	/// the Share_ methods make, though those methods do not check CanShare. WhatsApp sends
	/// ShareTexture, not a screenshot.
	/// </summary>
	public void Share()
	{



		if (CanShare) {


			if (ShareType == typeOfSharing.Facebook_Text)
			{
				UM_ShareUtility.FacebookShare(Description);

			} else if (ShareType == typeOfSharing.Facebook_ScreenShot)
			{
				StartCoroutine (PostFBScreenshot ());

			} else if (ShareType == typeOfSharing.Facebook_Texture)
			{
				UM_ShareUtility.FacebookShare (Description, ShareTexture);

			} else if (ShareType == typeOfSharing.Native_Text)
			{
				UM_ShareUtility.ShareMedia (Application.productName, Description);

			} else if (ShareType == typeOfSharing.Native_ScreenShot)
			{
				StartCoroutine (PostScreenshot ());
			} else if (ShareType == typeOfSharing.Twitter_text)
			{
				UM_ShareUtility.TwitterShare (Description);
			} else if (ShareType == typeOfSharing.Twitter_ScreenShot)
			{
				StartCoroutine (PostTwitterScreenshot ());

			} else if (ShareType == typeOfSharing.WhatsApp)
			{
				UM_ShareUtility.WhatsappShare (Description, ShareTexture);
			}
		}
	}


	public void Share_Facebook_Text()
	{
		UM_ShareUtility.FacebookShare(Description);
	}

	public void Share_Facebook_ScreenShot()
	{
		StartCoroutine(PostFBScreenshot());
	}

	public void Share_Facebook_Texture()
	{
		UM_ShareUtility.FacebookShare(Description, ShareTexture);

	}
	public void Share_Native_Text()
	{
		UM_ShareUtility.ShareMedia(Application.productName, Description);

	}


	public void Share_Native_ScreenShot()
	{
		StartCoroutine(PostScreenshot());
	}

	public void Share_Twitter_text()
	{
		UM_ShareUtility.TwitterShare(Description);
	}


	public void Share_Twitter_ScreenShot()
	{
		StartCoroutine(PostTwitterScreenshot());
	}

	public void Share_WhatsApp_Texture()
	{
		UM_ShareUtility.WhatsappShare(Description, ShareTexture);
	}



	/// <summary>
	/// Waits for the end of the frame so the screen is fully rendered before ReadPixels copies it.
	/// The RGB24 texture, without mipmaps, matches the screen size; Apply uploads the pixels, and
	/// the texture is destroyed once the share call returns.
	/// </summary>
	private IEnumerator PostScreenshot()
	{
		yield return new WaitForEndOfFrame();
		// Create a texture the size of the screen, RGB24 format
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D( width, height, TextureFormat.RGB24, false );
		// Read screen contents into the texture
		tex.ReadPixels( new Rect(0, 0, width, height), 0, 0 );
		tex.Apply();



		UM_ShareUtility.ShareMedia (Application.productName, Description, tex);

		Destroy(tex);

	}


	/// <summary>
	/// Same capture as PostScreenshot, sent to Twitter with the description.
	/// </summary>
	private IEnumerator PostTwitterScreenshot()
	{
		yield return new WaitForEndOfFrame();
		// Create a texture the size of the screen, RGB24 format
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D( width, height, TextureFormat.RGB24, false );
		// Read screen contents into the texture
		tex.ReadPixels( new Rect(0, 0, width, height), 0, 0 );
		tex.Apply();


		UM_ShareUtility.TwitterShare(Description, tex);

		Destroy(tex);
	}

	/// <summary>
	/// Same capture as PostScreenshot, sent to Facebook with the description.
	/// </summary>
	private IEnumerator PostFBScreenshot()
	{
		yield return new WaitForEndOfFrame();
		// Create a texture the size of the screen, RGB24 format
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tex = new Texture2D( width, height, TextureFormat.RGB24, false );
		// Read screen contents into the texture
		tex.ReadPixels( new Rect(0, 0, width, height), 0, 0 );
		tex.Apply();


		UM_ShareUtility.FacebookShare(Description, tex);

		Destroy(tex);
	}


	}
}
