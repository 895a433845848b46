using UnityEngine;

/// <summary>
/// Start is empty, so this component runs no setup.
/// </summary>
public class PlayServiceStartup : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
	}
}
