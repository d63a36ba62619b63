// A stand-in for the Unity engine: the immediate GUI records what it draws, and gizmos likewise.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
		public int fontSize;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public static class GUI
	{
		public class Item
		{
			public string kind;
			public Rect rect;
			public string text;
			public override string ToString()
			{
				return string.Format("{0} ({1:0.#}, {2:0.#}, {3:0.#}, {4:0.#}) {5}", kind, rect.x, rect.y, rect.width, rect.height, (text ?? "").Replace("\n", "\\n"));
			}
		}

		// What this frame drew, and the host's click for this frame (top-left origin).
		public static List<Item> drawn = new List<Item>();
		public static Vector2? click;
		internal static bool taken;

		static void Draw(string kind, Rect rect, string text) { drawn.Add(new Item { kind = kind, rect = rect, text = text }); }

		public static void Label(Rect position, string text, GUIStyle style) { Draw("Label", position, text); }
		public static void Box(Rect position, string text, GUIStyle style = null) { Draw("Box", position, text); }
		public static void DrawTexture(Rect position, Texture image) { Draw("Texture", position, image == null ? null : image.name); }

		// The first button this frame that holds the click takes it.
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Draw("Button", position, text);
			if (taken || click == null || !position.Contains(click.Value)) return false;
			taken = true;
			return true;
		}
	}

	public static class Gizmos
	{
		public static Color color;
		public static List<string> drawn = new List<string>();
		public static void DrawLine(Vector3 from, Vector3 to) { drawn.Add("Line " + from + " " + to); }
		public static void DrawWireSphere(Vector3 center, float radius) { drawn.Add("WireSphere " + center + " " + radius); }
	}
}
