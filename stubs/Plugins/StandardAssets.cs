// Plain stand-in of Unity Standard Assets (cross-platform input, image effects) and Easy Touch Controls input: nothing is pressed, effects only keep state.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		public static bool GetButton(string name) { return false; }
		public static bool GetButtonDown(string name) { return false; }
	}
}

namespace UnityStandardAssets.ImageEffects
{
	public class DepthOfField : MonoBehaviour { public Transform focalTransform; }
	public class MotionBlur : MonoBehaviour { }
}

public static class ETCInput
{
	public static float GetAxis(string axis) { return 0f; }
}
