/*
 * Exposes a lazily cached RectTransform for a minimap marker group object.
 */
using UnityEngine;

[AddComponentMenu("MiniMap/Marker Group")]
[RequireComponent(typeof(RectTransform))]
public class MarkerGroup : MonoBehaviour {

	RectTransform _rectTransform;
	public RectTransform MarkerGroupRect{
		get{
			if( !_rectTransform)
				_rectTransform = GetComponent<RectTransform>();
			return _rectTransform;
		}
	}
}
