/*
 * Lazily caches the arrow's RectTransform, logging an error if none exists, and sets its world
 * rotation on request.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("MiniMap/Map arrow")]
public class MapArrow : MonoBehaviour {

	RectTransform _arrowRect;
	public RectTransform ArrowRect{
		get{
			if(!_arrowRect)
			{
				_arrowRect = GetComponent<RectTransform>();
				if(!_arrowRect)
					Debug.LogError("RectTransform not found. MapArrow script must by attached to an Image.");
			}
			return _arrowRect;
		}
	}

	public void rotate(Quaternion quat){
		ArrowRect.rotation = quat;
	}
}
