/*
 * Fades an Image, or a Text if there is no Image, from alpha 0 up to its authored alpha each time
 * the object is enabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FadeInController : MonoBehaviour {
	Text text;
	Image image;
	Color col;
	/// <summary>
	/// −1 means "not yet captured". The first enable records the authored alpha, and later enables
	/// keep it instead of reading a part-faded value.
	/// </summary>
	float targetAlpha = -1;
	
	void OnEnable()
	{
		if(GetComponent<Image>() != null)
		{
			image = GetComponent<Image>();
			col = image.color;
			if (targetAlpha < 0) targetAlpha = col.a;
			col.a = 0;
			image.color = col;
			StartCoroutine(FadeInImage());
		}
		else 
		{
			text = GetComponent<Text>();
			col = text.color;
			if (targetAlpha < 0) targetAlpha = col.a;
			col.a = 0;
			text.color = col;
			StartCoroutine(FadeInText());
		}
	}
	
	IEnumerator FadeInText()
	{
		while (col.a != targetAlpha)
		{
			// MoveTowards steps 0.9 per second and stops exactly on the target, so the loop ends;
			// a fade to 1 takes about 1.1 seconds.
			col.a = Mathf.MoveTowards(col.a, targetAlpha, 0.9f*Time.deltaTime);
			text.color = col;
			yield return null;
		}
	}
	
	IEnumerator FadeInImage()
	{
		while(col.a != targetAlpha)
		{
			col.a = Mathf.MoveTowards(col.a, targetAlpha, 0.9f*Time.deltaTime);
			image.color = col;
			yield return null;
		}
	}
}
