// The start-up scenes: Splash (its bar loads Main) and Main (the services and the first level).
using UnityEngine;
using UnityEngine.UI;
using Zalrotro;

namespace Host
{
	static partial class Scenes
	{
		static void Splash()
		{
			var canvas = Canvas();
			MainCamera();
			Go("StartGame").AddComponent<StartGame>().Bar = Img("Bar", canvas.gameObject);
		}

		static void MainScene()
		{
			var canvas = Canvas();
			MainCamera();
			var im = Go("IntegrationManager").AddComponent<IntegrationManager>();
			im.hasServices = im.hasUnityAds = im.hasGoogleMobileAds = im.hasChartboostAds = im.hasAnalytics = im.hasInappPurchases = true;
			im.ShowDialog = true;
			im.Description = "Hunt deer and chiefs in the wild! Can you beat my score?";
			im.UnityAdsIDs = "1234567";
			im.AppID = "chartboost-app";
			im.AppSignature = "chartboost-signature";
			im.Settings = new IntegrationManager.myPlatform { AdmobBannerID = "banner-id", AdmobInterstetialID = "interstitial-id", AdmobRewardedVideoID = "rewarded-id" };
			im.DialogBox = DialogPrefab();
			im.Loading = LoadingPrefab();
			var init = Go("Initializer").AddComponent<Initializer>();
			init.YourFirstGameLevelName = "MainMenuNew";
			init.LoadingPrefab = LoadingPrefab();
		}

		// The dialog box: title, description, the accept button with its label, and the reject
		// button that only the Exit and Review dialogs turn on.
		public static GameObject DialogPrefab()
		{
			return Prefab("DialogBox", go =>
			{
				var d = go.AddComponent<DialogBox>();
				d.TitleTxt = Txt("Title", go);
				d.DescTxt = Txt("Description", go);
				d.AcceptBtn = Btn("AcceptBtn", go);
				d.BtnTxt = Txt("Text", d.AcceptBtn.gameObject);
				d.RejectButton = Btn("RejectButton", go, "No");
				d.RejectButton.gameObject.SetActive(false);
			});
		}

		public static GameObject LoadingPrefab()
		{
			return Prefab("Loading", go =>
			{
				var l = go.AddComponent<Loading>();
				l.LoadingPercentage = Txt("LoadingPercentage", go);
				l.LoadingFiller = Img("LoadingFiller", go);
			});
		}
	}
}
