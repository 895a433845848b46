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
		// fadeOut lowers alpha and fadeIn raises it, at speed per second; CanvasGroup clamps it
		// to between 0 and 1.
		if (fadeOut) {
			cg.alpha -= Time.deltaTime * speed;
		}
		if (fadeIn) {
			cg.alpha += Time.deltaTime * speed;
		}
	}
}
