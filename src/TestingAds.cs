/*
 * Maps command strings passed to TestThis onto IntegrationManager singleton calls for banners,
 * interstitials, skippable and rewarded videos, a consumable purchase and sharing. Start gives the
 * manager this object as its canvas only when none is set yet. For rewarded video and purchases, a
 * result handler is subscribed just before the request, and each handler removes itself when it
 * runs. Unmatched command strings do nothing.
 */
using System;
using Zalrotro;
using UnityEngine;

public class TestingAds : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (IntegrationManager.Instance.GetCanvas () == null) {
			IntegrationManager.Instance.SetCanvas (this.gameObject);
		}
	}
	
	/// <summary>
	/// Matching is exact and case-sensitive, and a null command throws when Equals is called on it.
	/// </summary>
	public void TestThis (string command) {
		if (command.Equals("ShowBanner")) {
			IntegrationManager.Instance.ShowBanner ();
		}else if (command.Equals("HideBanner")) {
			IntegrationManager.Instance.HideBanner ();
		}else if (command.Equals("ShowInterstitial")) {
			IntegrationManager.Instance.ShowAdmobInterstetials ();
		}else if (command.Equals("ShowUnitySkip")) {
			IntegrationManager.Instance.ShowUnity_SkipableVideo ();
		}else if (command.Equals("ShowUnityRewarded")) {
			// The handler is attached and the video requested only when one is available, so
			// nothing is subscribed when no video can play.
			if (IntegrationManager.Instance.hasUnityAds_RewardedVideo ()) {
				IntegrationManager.Instance.OnRewardedVideoCallBack += RewardedVideoResult;
				IntegrationManager.Instance.ShowUnityAds_RewardedVideo (RewardType.Cash,100);
			}
		}else if (command.Equals("ShowChartboostInterstitial")) {
			IntegrationManager.Instance.ShowChartBoost_Interstitial ();
		}else if (command.Equals("ShowChartboostVideo")) {
			IntegrationManager.Instance.ShowChartBoost_RewardedVideo (RewardType.Gold,50);
		}else if (command.Equals("CashPack")) {
			if (IntegrationManager.Instance.hasInappPurchases) {
				IntegrationManager.Instance.OnItemPurchased += InappPurchased;
				IntegrationManager.Instance.Purchase_Consumable("cp_1");
			}
		}else if (command.Equals("Share")) {
			IntegrationManager.Instance.Share ();
		}
	}

	void RewardedVideoResult (RewardVideoResults _result, RewardType typeOfReward, int Value)
	{
		print ("RESULT: " + _result + " Reward Type: " + typeOfReward + " Value: " + Value);
		switch (_result) {
		case RewardVideoResults.Completed:
			switch (typeOfReward) {
			case RewardType.Cash:
				break;
			case RewardType.Gold:
				break;
			}
			break;
		case RewardVideoResults.Skipped:
			break;
		case RewardVideoResults.Failed:
			break;
		}

		// Removing the handler here keeps a later ShowUnityRewarded request from adding a second
		// subscription and printing each result twice.
		IntegrationManager.Instance.OnRewardedVideoCallBack -= RewardedVideoResult;
	}

	void InappPurchased(bool _result, string _productID)
	{
		print ("RESULT: " + _result + " Product ID: " + _productID);
		// Unsubscribing after each result means the next CashPack purchase attaches exactly one
		// handler again.
		IntegrationManager.Instance.OnItemPurchased -= InappPurchased;
	}
}
