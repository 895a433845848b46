/*
 * Fills a reusable dialog with title, description and button text, then runs an action chosen by a
 * string key when accept is pressed. Every action ends by hiding the dialog rather than destroying
 * it, so the same object can be set up again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;  

namespace Zalrotro{
	public class DialogBox : MonoBehaviour {

		public Text TitleTxt;
		public Text DescTxt;
		public Text BtnTxt;
		public Button AcceptBtn;
		public Button RejectButton;
		string CurrentAction = string.Empty;

		public void setDialog(string _title , string _desc , string _btnName , string _action)
		{
			TitleTxt.text = _title;
			DescTxt.text = _desc;
			BtnTxt.text = _btnName;
			CurrentAction = _action;
			// Clearing first keeps repeat calls from stacking actions on the button.
			AcceptBtn.onClick.RemoveAllListeners ();
			AcceptBtn.onClick.AddListener (() => ActionOfBtn ());
			// Only these two titles show and wire the reject button; for others it keeps its
			// current state.
			if (_title.Equals ("Exit") || _title.Equals("Review")) {
				RejectButton.gameObject.SetActive (true);
				RejectButton.onClick.RemoveAllListeners ();
				RejectButton.onClick.AddListener (CloseDialog);
			}
		}

		/// <summary>
		/// An unknown key does nothing but still closes the dialog.
		/// </summary>
		void ActionOfBtn()
		{
			if(CurrentAction.Equals("ok")){
				Debug.Log ("collect reward");
			} else if(CurrentAction.Equals("PolicyYes")){
				PlayerPrefs.SetFloat ("PolicyAgreed", 1);
			} else if(CurrentAction.Equals("quit")){
				Application.Quit ();
			} else if(CurrentAction.Equals("review")){
				Application.OpenURL ("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
			}
			CloseDialog ();
		}

		void CloseDialog()
		{
			this.gameObject.SetActive (false);
		}
	}
}
