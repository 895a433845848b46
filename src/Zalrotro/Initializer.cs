using UnityEngine;

namespace Zalrotro{
public class Initializer : MonoBehaviour {

		public GameObject CanvasObj;
		public GameObject LoadingPrefab; 
        public string YourFirstGameLevelName = "MainMenu"; // Set Your First Game Level Name which you want to be your first scene
		// Use this for initialization
		void Start () {

			if (IntegrationManager.Instance.GetCanvas () != null) {
				CanvasObj = IntegrationManager.Instance.GetCanvas ();
			} else {
				// Falls back to any scene Canvas and stores it in IntegrationManager so later
				// scenes reuse it.
				Canvas canvas = FindObjectOfType<Canvas> ();
				CanvasObj = canvas != null ? canvas.gameObject : null;
				if (CanvasObj != null) {
					IntegrationManager.Instance.SetCanvas (CanvasObj);
				}
			}
			goToMainMenu ();
		}

		void goToMainMenu()
		{
			// With game services and billing, loading continues from the player connect or
			// disconnect callbacks instead of here.
			if (IntegrationManager.Instance.hasServices && IntegrationManager.Instance.hasInappPurchases) {
				UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
				UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisconnected;
			}
			if (IntegrationManager.Instance.hasInappPurchases) {
				UM_InAppPurchaseManager.Client.OnServiceConnected += OnConnectFinished;
				// With billing, loading waits for OnConnectFinished; without it the first scene
				// loads at once.
				UM_InAppPurchaseManager.Client.Connect();
			} else {
				HidePreloader ();
			}
		}

		void HidePreloader()
		{
			AndroidNativeUtility.HidePreloader ();
			GameObject loadingObj = Instantiate (LoadingPrefab);
			loadingObj.GetComponent<Loading> ().LoadScene (YourFirstGameLevelName);
			// The loading UI is parented to the canvas without keeping world position, so it lays
			// out in canvas space.
			if (CanvasObj != null) {
				loadingObj.transform.SetParent (CanvasObj.transform , false);
			}
		}

		void OnPlayerConnected () {
			AndroidNativeUtility.ShowPreloader("Loading", "Please wait...");
			HidePreloader ();
			// Each handler removes itself after use so the first scene is loaded only once per
			// event.
			UM_GameServiceManager.OnPlayerConnected -= OnPlayerConnected;
		}

		void OnPlayerDisconnected () {
			AndroidNativeUtility.ShowPreloader("Loading", "Please wait...");
			HidePreloader ();
			UM_GameServiceManager.OnPlayerDisconnected -= OnPlayerDisconnected;
		}

		void OnDestroy () {
			UM_GameServiceManager.OnPlayerConnected -= OnPlayerConnected;
			UM_GameServiceManager.OnPlayerDisconnected -= OnPlayerDisconnected;
		}

		void OnConnectFinished (UM_BillingConnectionResult result ) {
			if (IntegrationManager.Instance.hasServices) {
				// After billing connects, game services connect only if not already connected; the
				// player callbacks then load the scene. Already connected, it loads at once.
				if (UM_GameServiceManager.Instance.ConnectionSate != UM_ConnectionState.CONNECTED) {
					UM_GameServiceManager.Instance.Connect ();
				} else {
					HidePreloader ();
				}
			} else {
				HidePreloader ();
			}
			UM_InAppPurchaseManager.Client.OnServiceConnected -= OnConnectFinished;
		}
	}
}
