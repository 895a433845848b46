/*
 * Holds renderer and transform references, kept hidden from the inspector.
 */
using UnityEngine;

public class T4MBillBObjSC : MonoBehaviour
{

	[HideInInspector]public Renderer Render;
	[HideInInspector]public Transform Transf;

}
