// Stand-in for the Unity engine's value types, with only the members the scripts call.
namespace UnityEngine {
	public struct Vector2 {
		public float x;
		public float y;

		public Vector2 (float _x, float _y) {
			x = _x;
			y = _y;
		}

		public static Vector2 up {
			get { return new Vector2(0, 1); }
		}

		public static Vector2 operator + (Vector2 _a, Vector2 _b) {
			return new Vector2(_a.x + _b.x, _a.y + _b.y);
		}

		public static Vector2 operator * (Vector2 _a, float _d) {
			return new Vector2(_a.x * _d, _a.y * _d);
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3 (float _x, float _y, float _z) {
			x = _x;
			y = _y;
			z = _z;
		}

		public static Vector3 zero {
			get { return new Vector3(0, 0, 0); }
		}
	}

	// Only Quaternion.identity is used, so a rotation holds nothing.
	public struct Quaternion {
		public static Quaternion identity {
			get { return new Quaternion(); }
		}
	}

	// Keeps the translation and scale of a TRS matrix; rotation is not applied (only
	// Quaternion.identity is passed).
	public struct Matrix4x4 {
		internal Vector3 translation;
		internal Vector3 scale;

		public static Matrix4x4 TRS (Vector3 _pos, Quaternion _q, Vector3 _s) {
			return new Matrix4x4 { translation = _pos, scale = _s };
		}

		internal Vector2 InversePoint (Vector2 _p) {
			return new Vector2((_p.x - translation.x) / scale.x, (_p.y - translation.y) / scale.y);
		}
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect (float _x, float _y, float _width, float _height) {
			x = _x;
			y = _y;
			width = _width;
			height = _height;
		}

		public bool Contains (Vector2 _point) {
			return _point.x >= x && _point.x < x + width && _point.y >= y && _point.y < y + height;
		}
	}
}
