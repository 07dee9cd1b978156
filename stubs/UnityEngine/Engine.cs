// Stand-in for the part of the Unity engine that no Unity API names: the frame loop, the
// renderer's record of what GUI drew, and the pointer. A host (the example or a test) drives the
// scripts through it; it is not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		// What the GUI calls drew since the last frame step, in call order; rects as the script
		// passed them, in GUI.matrix space.
		public static readonly List<(string kind, Rect rect, string text)> drawn = new List<(string kind, Rect rect, string text)>();

		internal static readonly List<GameObject> scene = new List<GameObject>();
		private static readonly List<(MonoBehaviour target, string method, float due, float repeat)> invokes = new List<(MonoBehaviour target, string method, float due, float repeat)>();
		private static readonly List<IEnumerator> coroutines = new List<IEnumerator>();
		private static readonly Queue<Action> answers = new Queue<Action>();
		private static float clock;

		// One frame: Time.deltaTime is set, due InvokeRepeating calls fire in time order, answers
		// posted since the last frame are delivered, active objects get Update, and coroutines
		// started before this frame resume. A press lasts one frame; what was drawn is cleared.
		public static void Step (float _deltaTime) {
			Time.deltaTime = _deltaTime;
			clock += _deltaTime;
			IEnumerator[] waiting = coroutines.ToArray();
			while (true) {
				int next = -1;
				for (int i = 0; i < invokes.Count; i++) {
					if (invokes[i].due <= clock && (next < 0 || invokes[i].due < invokes[next].due)) next = i;
				}
				if (next < 0) break;
				var call = invokes[next];
				invokes[next] = (call.target, call.method, call.due + call.repeat, call.repeat);
				Call(call.target, call.method);
			}
			while (answers.Count > 0) answers.Dequeue()();
			foreach (GameObject o in scene.ToArray()) {
				if (o.active) o.SendMessage("Update");
			}
			foreach (IEnumerator c in waiting) {
				if (!c.MoveNext()) coroutines.Remove(c);
			}
			Input.down = false;
			Input.click = false;
			drawn.Clear();
		}

		// A press at a point in GUI coordinates (screen pixels from the top left): seen this frame
		// by Input.anyKeyDown and by the first GUI.Button under it, and held until Release.
		public static void Press (float _x, float _y) {
			Input.pointer = new Vector2(_x, _y);
			Input.down = Input.held = Input.click = true;
		}

		public static void Move (float _x, float _y) {
			Input.pointer = new Vector2(_x, _y);
		}

		public static void Release () {
			Input.down = Input.held = Input.click = false;
		}

		internal static void Post (Action _answer) {
			answers.Enqueue(_answer);
		}

		internal static void Load () {
			scene.Clear();
			invokes.Clear();
			coroutines.Clear();
			answers.Clear();
			drawn.Clear();
			clock = 0;
		}

		internal static void StartCoroutine (IEnumerator _routine) {
			if (_routine.MoveNext()) coroutines.Add(_routine);
		}

		internal static void InvokeRepeating (MonoBehaviour _target, string _method, float _time, float _repeatRate) {
			invokes.Add((_target, _method, clock + _time, _repeatRate));
		}

		internal static void CancelInvoke (MonoBehaviour _target) {
			invokes.RemoveAll(call => call.target == _target);
		}

		internal static void Call (MonoBehaviour _target, string _method) {
			MethodInfo m = _target.GetType().GetMethod(_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (m != null) m.Invoke(_target, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
