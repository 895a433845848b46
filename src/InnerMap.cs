/*
 * Caches the minimap image's RectTransform and reports a radius for placing content inside it.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("MiniMap/Inner map")]
[RequireComponent(typeof(Image))]
public class InnerMap : MonoBehaviour {

	RectTransform _innerMapRect;
	public RectTransform InnerMapRect{
		get{
			if( !_innerMapRect)
				_innerMapRect = GetComponent<RectTransform>();
			return _innerMapRect;
		}
	}

	/// <summary>
	/// Takes the smaller absolute coordinate of the bottom-left local corner; a 200 by 100 rect
	/// with centred pivot gives 50.
	/// </summary>
	public float getMapRadius(){
		Vector3[] corner = new Vector3[4];
		InnerMapRect.GetLocalCorners(corner);
		float radius;
		if(Mathf.Abs(corner[0].x) < Mathf.Abs(corner[0].y)) radius = Mathf.Abs( corner[0].x) ; else radius = Mathf.Abs( corner[0].y);
		return radius;
	}
}
