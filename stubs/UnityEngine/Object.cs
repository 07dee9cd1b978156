// Stand-in for the Unity engine's objects and components, with only the members the scripts
// call (the old 3.x/4.x API: GameObject.active, Component.collider and particleEmitter), plus
// GameObject's constructor and AddComponent, with which a host builds a scene.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public string name { get; set; }

		public static Object FindObjectOfType (Type _type) {
			foreach (GameObject o in Engine.scene) {
				if (!o.active) continue;
				foreach (Component c in o.components) {
					if (_type.IsInstanceOfType(c)) return c;
				}
			}
			return null;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();

		public string tag { get; set; }
		public bool active { get; set; } = true;

		public GameObject (string _name) {
			name = _name;
			Engine.scene.Add(this);
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components) {
				if (c is T found) return found;
			}
			return null;
		}

		public static GameObject FindWithTag (string _tag) {
			return Engine.scene.Find(o => o.active && o.tag == _tag);
		}

		// Calls the named method, public or not, on every script of this object; an OnGUI pass
		// starts with GUI.enabled true, as in the engine.
		public void SendMessage (string _methodName) {
			if (_methodName == "OnGUI") GUI.enabled = true;
			foreach (Component c in components.ToArray()) {
				if (c is MonoBehaviour script) Engine.Call(script, _methodName);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Collider collider {
			get { return gameObject.GetComponent<Collider>(); }
		}

		public ParticleEmitter particleEmitter {
			get { return gameObject.GetComponent<ParticleEmitter>(); }
		}
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine (IEnumerator _routine) {
			Engine.StartCoroutine(_routine);
		}

		public void InvokeRepeating (string _methodName, float _time, float _repeatRate) {
			Engine.InvokeRepeating(this, _methodName, _time, _repeatRate);
		}

		public void CancelInvoke () {
			Engine.CancelInvoke(this);
		}
	}

	public class Collider : Component {
		public bool enabled { get; set; } = true;
	}

	public class ParticleEmitter : Component {
		public bool emit { get; set; } = true;
	}

	public class Texture2D : Object {
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public class GUISkin : Object {
	}

	public class GUIStyle {
		// The engine looks a style up by name in the current skin; nothing here draws with it.
		public static implicit operator GUIStyle (string _name) {
			return new GUIStyle();
		}
	}
}
