// Stand-in for Unity's immediate-mode GUI: nothing is painted; each control drawn in a frame is
// recorded (kind, text, style, image), a button returns true in the frame after the host clicks it,
// and a text field returns what the host typed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// Imitates Unity's immediate-mode GUI without painting: each control drawn in a frame's OnGUI
	/// calls is recorded with its kind, text, style name, image name and owning script. Click picks
	/// a recorded button and its ordinal among same-looking buttons, so that in the next frame only
	/// that occurrence, matched by kind, text and owner, returns true once.
	/// </summary>
	public class Texture : Object { }

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { }
		public Texture2D() { }
	}

	public class Font : Object { }

	public class GUIContent {
		public string text;
		public Texture image;

		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
	}

	public class GUIStyleState {
		public Texture2D background;
		public Color textColor = Color.white;
	}

	public class RectOffset {
		public int left;
		public int right;
		public int top;
		public int bottom;
	}

	public class GUIStyle {
		public string name = "";
		public int fontSize;
		public Font font;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState onHover = new GUIStyleState();
		public RectOffset padding = new RectOffset();

		public GUIStyle() { }

		public static implicit operator GUIStyle(string str) { return GUI.skin.GetStyle(str); }
	}

	// Styles are made on first asking, by name.
	public class GUISkin : Object {
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>(StringComparer.OrdinalIgnoreCase);

		public GUIStyle GetStyle(string styleName) {
			// An unknown name makes a new empty style here, while Unity's GetStyle logs an error
			// for a style that the skin does not have.
			if (!styles.TryGetValue(styleName, out GUIStyle style)) styles[styleName] = style = new GUIStyle { name = styleName };
			return style;
		}

		public GUIStyle button { get { return GetStyle("button"); } }
		public GUIStyle box { get { return GetStyle("box"); } }
		public GUIStyle label { get { return GetStyle("label"); } }
	}

	public class GUIUtility {
		/// <summary>
		/// Does nothing here; Unity's version changes GUI.matrix so that controls drawn after it
		/// are rotated.
		/// </summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
	}

	// One control drawn in a frame.
	public sealed class GUIControl {
		public string kind;
		public string text;
		public string style;
		public string image;
		public string owner;

		public override string ToString() {
			return kind + " \"" + (text ?? "").Replace("\n", "\\n") + "\" style=" + style + (image != null ? " image=" + image : "") + " (" + owner + ")";
		}
	}

	public class GUI {
		public delegate void WindowFunction(int id);

		static readonly GUISkin defaultSkin = new GUISkin { name = "default" };
		static GUISkin current;
		static List<GUIControl> drawing = new List<GUIControl>();
		static List<GUIControl> last = new List<GUIControl>();
		static GUIControl clickNext;
		static int clickOrdinal;
		static string typedNext;
		internal static string owner;

		public static int depth;
		public static Color color = Color.white;

		public static GUISkin skin {
			get { return current ?? defaultSkin; }
			set { current = value; }
		}

		// The controls drawn in the last whole frame.
		public static IReadOnlyList<GUIControl> controls { get { return last; } }

		// The button of the last frame at that place in the list is pressed in the next frame.
		public static bool Click(int index) {
			if (index < 0 || index >= last.Count || last[index].kind != "button") return false;
			clickNext = last[index];
			clickOrdinal = last.Take(index).Count(c => Same(c, clickNext));
			return true;
		}

		public static bool Click(string text) {
			int index = last.FindIndex(c => c.kind == "button" && string.Equals(c.text?.Trim(), text.Trim(), StringComparison.OrdinalIgnoreCase));
			if (index < 0) index = last.FindIndex(c => c.kind == "button" && string.Equals(c.image, text.Trim(), StringComparison.OrdinalIgnoreCase));
			if (index < 0) index = last.FindIndex(c => c.kind == "button" && c.text != null && c.text.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
			return Click(index);
		}

		// What the player types replaces the text of the next text field drawn.
		public static void Type(string text) { typedNext = text; }

		internal static void Reset() {
			drawing = new List<GUIControl>();
			last = new List<GUIControl>();
			clickNext = null;
			typedNext = null;
			current = null;
		}

		internal static void BeginFrame() { drawing = new List<GUIControl>(); }

		internal static void BeginCall(string script) {
			owner = script;
			current = null;
			depth = 0;
			color = Color.white;
		}

		internal static void EndFrame() {
			last = drawing;
			clickNext = null;
			owner = null;
		}

		static GUIControl Record(string kind, string text, Texture image, GUIStyle style) {
			var c = new GUIControl { kind = kind, text = text, style = style?.name ?? kind, image = image?.name, owner = owner };
			drawing.Add(c);
			return c;
		}

		static bool Same(GUIControl a, GUIControl b) { return a.kind == b.kind && a.text == b.text && a.owner == b.owner; }

		// The clicked button is the one drawn by the same script with the same text, counted in order.
		static bool Pressed(GUIControl c) {
			if (clickNext == null || !Same(c, clickNext) || drawing.Count(d => Same(d, c)) - 1 != clickOrdinal) return false;
			clickNext = null;
			return true;
		}

		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }

		public static void Box(Rect position, string text) { Record("box", text, null, skin.box); }
		public static void Box(Rect position, GUIContent content) { Record("box", content.text, content.image, skin.box); }
		public static void Box(Rect position, string text, GUIStyle style) { Record("box", text, null, style); }
		public static void Box(Rect position, GUIContent content, GUIStyle style) { Record("box", content.text, content.image, style); }

		public static bool Button(Rect position, string text) { return Pressed(Record("button", text, null, skin.button)); }
		public static bool Button(Rect position, GUIContent content) { return Pressed(Record("button", content.text, content.image, skin.button)); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Pressed(Record("button", text, null, style)); }
		public static bool Button(Rect position, GUIContent content, GUIStyle style) { return Pressed(Record("button", content.text, content.image, style)); }

		public static void Label(Rect position, string text) { Record("label", text, null, skin.label); }
		public static void Label(Rect position, GUIContent content) { Record("label", content.text, content.image, skin.label); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("label", text, null, style); }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { Record("label", content.text, content.image, style); }

		public static string TextField(Rect position, string text) {
			if (typedNext != null) {
				text = typedNext;
				typedNext = null;
			}
			Record("textfield", text, null, skin.GetStyle("textfield"));
			return text;
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical) {
			return scrollPosition;
		}

		public static void EndScrollView() { }

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) {
			Record("window", text, null, skin.GetStyle("window"));
			func(id);
			return clientRect;
		}
	}
}
