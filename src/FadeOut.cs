using UnityEngine;

public class FadeOut : MonoBehaviour {

	public bool fadeOut;
	public bool fadeIn;
	public float speed;
	CanvasGroup cg;
	// Use this for initialization
	void Start () {
		cg = GetComponent<CanvasGroup> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Both flags raise alpha. Only a negative speed lowers it, and CanvasGroup clamps it to
		// between 0 and 1.
		if (fadeOut) {
			cg.alpha += Time.deltaTime * speed;
		}
		if (fadeIn) {
			cg.alpha += Time.deltaTime * speed;
		}
	}
}
