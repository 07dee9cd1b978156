using UnityEngine;

public static class Crypto {
	public static int Load_int_key (string _key) {
		return PlayerPrefs.GetInt(_key);
	}
	
	public static void Save_int_key (string _key, int _value) {
		PlayerPrefs.SetInt(_key, _value);
	}
	
	// Layouts use a 480x320 grid inside the 960x640 space that GUI.matrix scales, so each figure
	// doubles.
	public static Rect Rect2 (float _x, float _y, float _width, float _height) {
		return new Rect(_x*2, _y*2, _width*2, _height*2);
	}
}
