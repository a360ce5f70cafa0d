// Stand-in for UnityEngine's immediate GUI and screen: GUI, GUILayout, GUIStyle, GUIStyleState, Screen and Gizmos.
// Nothing is drawn; GUI.Button answers a click that the host queued on its text.
namespace UnityEngine
{
	public static class GUI
	{
		/// <summary>True once for each click the host queued on this text.</summary>
		public static bool Button(Rect position, string text)
		{
			return Host.ConsumeGuiClick(text);
		}

		public static void Label(Rect position, string text)
		{
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
		}

		public static void DrawTexture(Rect position, Texture image)
		{
		}
	}

	public static class GUILayout
	{
		public static void Label(string text)
		{
		}
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	[System.Serializable]
	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment = TextAnchor.UpperLeft;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}

	/// <summary>Editor drawing: nothing is drawn.</summary>
	public static class Gizmos
	{
		public static Color color = Color.white;

		public static void DrawCube(Vector3 center, Vector3 size)
		{
		}

		public static void DrawWireCube(Vector3 center, Vector3 size)
		{
		}

		public static void DrawSphere(Vector3 center, float radius)
		{
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}

		public static void DrawIcon(Vector3 center, string name)
		{
		}
	}
}
