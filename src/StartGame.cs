/*
 * Starts loading the Main scene asynchronously and shows its progress in the Bar image's fill
 * amount.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartGame : MonoBehaviour {
	public Image Bar;
	private AsyncOperation op;
	void Start () {
		op = Application.LoadLevelAsync("Main");
	}

    // Update is called once per frame
    void Update () {
        if (!op.isDone)
        {
            Bar.fillAmount = op.progress;
        }
    }
}
