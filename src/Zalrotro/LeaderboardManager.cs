/*
 * Connects a player name label and leaderboard and achievement actions to UM_GameServiceManager.
 * When hasServices is true at enable time, it subscribes to player connect and disconnect events
 * and to Google Play connection results; OnDisable removes them. The UI actions check hasServices
 * and the connection state: if connected they act, and the leaderboard view submits hiScore first;
 * otherwise they only request a connection. While connected, Update requests the player's small
 * photo once, guarded by isAvatarLoaded.
 */
using UnityEngine;
using UnityEngine.UI;
using SA.Common.Pattern;
using SA.Common.Models;

namespace Zalrotro
{
	public class LeaderboardManager : MonoBehaviour {

		/// <summary>
		/// This leaderboard ID is used for score submission, for opening the board and for loading
		/// its info.
		/// </summary>
		public string LeaderBoard = "leaderboard_high_score";

		public bool isAvatarLoaded;

		public Texture2D defaultIcon;

		public Image PlayerIcon;
		public Text PlayerName;

		/// <summary>
		/// SubmitScore sends this value, and nothing in this class changes it.
		/// </summary>
		private int hiScore = 100;

		/// <summary>
		/// Read in OnEnable, so it must be set before the object is enabled for the event handlers
		/// to be attached.
		/// </summary>
		public bool hasServices;

		void Awake()
		{
		}
			
		/// <summary>
		/// Unsubscribes unconditionally; removing a handler that was never added leaves a C# event
		/// unchanged.
		/// </summary>
		void OnDisable()
		{
			UM_GameServiceManager.OnPlayerConnected -= OnPlayerConnected;
			UM_GameServiceManager.OnPlayerDisconnected -= OnPlayerDisconnected;

			GooglePlayConnection.ActionConnectionResultReceived -= OnConnectionResult;	
		}

		void OnEnable()
		{
			if (hasServices) {
				UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
				UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisconnected;

				GooglePlayConnection.ActionConnectionResultReceived += OnConnectionResult;	
			}
		}

		private  void OnConnectionResult(GooglePlayConnectionResult result)
		{
			// Appends the result code's text to the label instead of replacing it, so each result
			// adds to the shown name.
			PlayerName.text+=result.code.ToString();
		}
	
		void OnPlayerConnected()
		{
			if(UM_GameServiceManager.Instance.Player != null) {
				PlayerName.text = UM_GameServiceManager.Instance.Player.Name;
			}
		}
		
		void OnPlayerDisconnected()
		{
		}

		public void Share()
		{
			IntegrationManager.Instance.Share();
		}

		void SubmitScore()
		{
			UM_GameServiceManager.Instance.SubmitScore (LeaderBoard, hiScore, 0L);
		}

		public void ProfileAction()
		{
			if (hasServices) {
				ShowLeaderBoardUI ();
			}
		}

		public void ShowAchievementUI()
		{
			if (hasServices) {
				// When not connected, this call only starts a connection, and the user must
				// trigger the action again afterwards.
				if (UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
					UM_GameServiceManager.Instance.ShowAchievementsUI ();
				} else {
					UM_GameServiceManager.Instance.Connect ();
				}
			}
		}

		public void ResetAchievements()
		{
			if (hasServices) {
				if (UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
					UM_GameServiceManager.Instance.ResetAchievements ();
				} else {
					UM_GameServiceManager.Instance.Connect ();
				}
			}
		}

		public void SubmitAchievement(string ACH_ID,bool isInceamentalACH,float incValue)
		{
			// Unlike the UI actions, this checks neither hasServices nor the connection state.
			if (isInceamentalACH) {
				UM_GameServiceManager.Instance.IncrementAchievement (ACH_ID, incValue);
			}else{
				UM_GameServiceManager.Instance.UnlockAchievement (ACH_ID);
			}
		}

		public void ShowLeaderBoardUI()
		{
			if (hasServices) {
				if (UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
					SubmitScore ();
					UM_GameServiceManager.Instance.ShowLeaderBoardUI (LeaderBoard);
				} else {
					UM_GameServiceManager.Instance.Connect ();
				}
			}
		}

		void OnScoreSubmitted(GK_LeaderboardResult result) {
			if(result.IsSucceeded) {
				GK_Score score = result.Leaderboard.GetCurrentPlayerScore(GK_TimeSpan.ALL_TIME, GK_CollectionType.FRIENDS);
				IOSNativePopUpManager.showMessage("Leaderboard " + score.LongScore, "Score: " + score.LongScore + "\nRank:" + score.Rank );
			}
		}
		
		void OnAuthFinished(SA.Common.Models.Result res) {
			if(res.IsSucceeded) {
				IOSNativePopUpManager.showMessage("Player Authed ", "ID: " + GameCenterManager.Player.Id + "\nAlias: " + GameCenterManager.Player.Alias);
				GameCenterManager.LoadLeaderboardInfo(LeaderBoard);
			} else {
				IOSNativePopUpManager.showMessage("Game Center ", "Player authentication failed");
			}
		}	

		// Use this for initialization
		void Start () {
			// Covers a connection made before the handlers were subscribed in OnEnable, whose
			// event was not received.
			if (UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
				OnPlayerConnected();
			}
		}

		void Update(){

			if (hasServices) {
				
				if (UM_GameServiceManager.Instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
					if (UM_GameServiceManager.Instance.Player.SmallPhoto != null) {
						Texture2D newAvatar = UM_GameServiceManager.Instance.Player.SmallPhoto;
					} else {
						// The flag is set before the request, so Update, which runs every frame,
						// sends only one load request while the photo is still null.
						if (!isAvatarLoaded) {
							isAvatarLoaded = true;
							UM_GameServiceManager.Instance.Player.LoadSmallPhoto ();
						}
					}
				}
			}
		}
	}
}
