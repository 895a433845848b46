using UnityEngine;

public class TestingRigidbodyCS : MonoBehaviour {

    private GameObject ball1;
	// Use this for initialization
	void Start () {
	    ball1 = GameObject.Find("Sphere1");

	    LeanTween.rotateAround(ball1, Vector3.forward, -90, 1.0f);

	    // The delay matches the 1-second rotation, so the move starts afterwards. A repeat of -1
	    // loops forever.
	    LeanTween.move(ball1, new Vector3(2, 0, 7), 1.0f).setDelay(1).setRepeat(-1);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
