// Stand-in for the Unity engine's immediate-mode GUI and input, with only the members the scripts
// call. Nothing is rendered: each call appends what it would draw to Engine.drawn, and the pointer
// that Engine.Press sets is what Input, Event.current and GUI.Button see.
using System;

namespace UnityEngine {
	public static class GUI {
		public static int depth { get; set; }
		public static GUISkin skin { get; set; }
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
		public static bool enabled { get; set; } = true;

		public static void DrawTexture (Rect _position, Texture2D _image) {
			Engine.drawn.Add(("DrawTexture", _position, _image == null ? null : _image.name));
		}

		public static void Label (Rect _position, string _text, GUIStyle _style) {
			Engine.drawn.Add(("Label", _position, _text));
		}

		public static void Box (Rect _position, string _text) {
			Engine.drawn.Add(("Box", _position, _text));
		}

		// True for the press of this frame inside the button, while GUI.enabled; the press is
		// used up.
		public static bool Button (Rect _position, string _text, GUIStyle _style) {
			Engine.drawn.Add(("Button", _position, _text));
			if (!enabled || !Input.click || !_position.Contains(Event.current.mousePosition)) return false;
			Input.click = false;
			return true;
		}

		// The scroll position comes back kept within the content; the record's text is "x,y".
		public static Vector2 BeginScrollView (Rect _position, Vector2 _scrollPosition, Rect _viewRect) {
			_scrollPosition.x = Math.Clamp(_scrollPosition.x, 0, Math.Max(0, _viewRect.width - _position.width));
			_scrollPosition.y = Math.Clamp(_scrollPosition.y, 0, Math.Max(0, _viewRect.height - _position.height));
			Engine.drawn.Add(("ScrollView", _position, _scrollPosition.x + "," + _scrollPosition.y));
			return _scrollPosition;
		}

		public static void EndScrollView () {
		}
	}

	public class Event {
		public static Event current {
			get { return new Event(); }
		}

		// The pointer in the space of the current GUI.matrix.
		public Vector2 mousePosition {
			get { return GUI.matrix.InversePoint(Input.pointer); }
		}
	}

	public static class Input {
		internal static Vector2 pointer;
		internal static bool down;
		internal static bool held;
		internal static bool click;

		public static bool anyKeyDown {
			get { return down; }
		}

		public static bool anyKey {
			get { return held; }
		}

		// Screen pixels from the bottom left, as in the engine.
		public static Vector3 mousePosition {
			get { return new Vector3(pointer.x, Screen.height - pointer.y, 0); }
		}
	}

	public static class Screen {
		public static int width { get; set; } = 960;
		public static int height { get; set; } = 640;
	}
}
