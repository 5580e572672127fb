// Stand-in for the engine: immediate-mode GUI that keeps what each frame drew, textures and GUI textures.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class GUIStyleState { }

	public class GUIStyle
	{
		public string name;
		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;

		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height)
				.Contains(new Vector2(screenPosition.x, screenPosition.y));
		}
	}

	public class GUIText : Behaviour { }

	/// <summary>One thing a frame drew: kind is button, label or texture; rect is on the screen.</summary>
	public struct Drawn
	{
		public string kind, name;
		public Rect rect;
		public override string ToString() { return kind + " " + name; }
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
		internal static List<Drawn> drawing = new List<Drawn>();

		static Rect Draw(string kind, string name, Rect r)
		{
			Vector3 t = matrix.translation, s = matrix.scale;
			Rect onScreen = new Rect(r.x * s.x + t.x, r.y * s.y + t.y, r.width * s.x, r.height * s.y);
			drawing.Add(new Drawn { kind = kind, name = name, rect = onScreen });
			return onScreen;
		}

		public static bool Button(Rect position, string text) { return Button(position, text, null); }

		/// <summary>
		/// Returns true in the frame of the click itself, and only for the first button drawn under
		/// the click, since the click is then cleared. Unity needs a press and a release on the
		/// same button.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Rect onScreen = Draw("button", string.IsNullOrEmpty(text) && style != null ? style.name : text, position);
			if (EngineHost.Click == null || !onScreen.Contains(EngineHost.Click.Value)) return false;
			EngineHost.Click = null;
			return true;
		}

		public static void Label(Rect position, string text, GUIStyle style) { Draw("label", text, position); }
		public static void Label(Rect position, Texture image) { DrawTexture(position, image); }
		public static void DrawTexture(Rect position, Texture image) { Draw("texture", image == null ? "" : image.name, position); }
	}
}
