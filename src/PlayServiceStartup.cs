using UnityEngine;

public class PlayServiceStartup : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	}
}
