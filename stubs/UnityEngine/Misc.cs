// A plain stand-in of the Unity engine: colours, random numbers, settings, enums and inspector attributes.
using System;

namespace UnityEngine
{
	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1);
		public static Color red => new Color(1, 0, 0);
		public static Color cyan => new Color(0, 1, 1);
		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		static byte B(float f) => (byte)Math.Round(Math.Clamp(f, 0f, 1f) * 255);
		public static implicit operator Color32(Color c) => new Color32(B(c.r), B(c.g), B(c.b), B(c.a));
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random();
		// int: max excluded (a reversed range gives (max, min]); float: both ends included.
		public static int Range(int min, int max) => min == max ? min : min < max ? rng.Next(min, max) : rng.Next(max + 1, min + 1);
		public static float Range(float min, float max) => min + (float)(rng.Next() / (double)(int.MaxValue - 1)) * (max - min);
		public static Vector3 insideUnitSphere
		{
			get
			{
				float x, y, z;
				do { x = Range(-1f, 1f); y = Range(-1f, 1f); z = Range(-1f, 1f); } while (x * x + y * y + z * z > 1);
				return new Vector3(x, y, z);
			}
		}
	}

	public static class RenderSettings { public static Material skybox; }
	public static class QualitySettings { public static int vSyncCount = 1; }

	public class ScriptableObject : Object { }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public abstract class PropertyAttribute : Attribute { }
	public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
	public class SpaceAttribute : PropertyAttribute { public readonly float height; public SpaceAttribute(float height = 8) { this.height = height; } }
	public class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
	public class TextAreaAttribute : PropertyAttribute { }
	public class HideInInspector : Attribute { }
	/// <summary>
	/// Unity's AddComponentMenu keeps the menu path it is given and exposes it as componentMenu,
	/// but this stub drops the argument.
	/// </summary>
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public Type m_Type0; public RequireComponent(Type type) { m_Type0 = type; } }
	/// <summary>
	/// Unity's CreateAssetMenuAttribute carries fileName, menuName and order, but this stub has
	/// none of them.
	/// </summary>
	public class CreateAssetMenuAttribute : Attribute { }
}

namespace UnityEngine.Assertions { public static class Assert { } }
namespace UnityEngine.SocialPlatforms { public interface ILocalUser { } }
namespace UnityEngine.SocialPlatforms.Impl { public class LocalUser : ILocalUser { } }
