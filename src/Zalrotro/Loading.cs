/*
 * Starts an asynchronous scene load by name or build index and mirrors its progress each frame in
 * a percentage label and a fill image. Loads of the scene named Gameplay set ShowAds, so that once
 * progress passes 0.5, IntegrationManager.OnLoadingScreen is called a single time.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Zalrotro
{
	public class Loading : MonoBehaviour {

		AsyncOperation asynchOperation;

		public Text LoadingPercentage;
		public Image LoadingFiller;
		public bool ShowAds;

		public void LoadScene(string SceneName){
			if (SceneName == "Gameplay") {
				ShowAds = true;
			} else {
				ShowAds = false;
			}
			asynchOperation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync (SceneName);
		}

		public void LoadScene(int SceneIndex){
			// Reduces the build path to a bare file name so the index overload applies the same
			// Gameplay check as the name overload.
			if (System.IO.Path.GetFileNameWithoutExtension (UnityEngine.SceneManagement.SceneUtility.GetScenePathByBuildIndex (SceneIndex)) == "Gameplay") {
				ShowAds = true;
			} else {
				ShowAds = false;
			}
			asynchOperation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync (SceneIndex);
		}
		
		// Update is called once per frame
		void Update () {
			if (asynchOperation != null) {
				// For example, progress 0.42 is shown as "42.0 %" and 0.05 as "05.0 %".
				LoadingPercentage.text = (asynchOperation.progress * 100).ToString ("00.0")+" %";
				LoadingFiller.fillAmount = asynchOperation.progress;

				if (asynchOperation.progress > 0.5f && ShowAds) {
					IntegrationManager.Instance.OnLoadingScreen ();
					ShowAds = false;
				}
			}
		}
	}
}
