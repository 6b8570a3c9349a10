// Stand-in for the Unity engine, not the engine itself: the scene objects and components that the
// scripts in src/ call, holding state only (no drawing, sound or real physics), and the host side
// (Engine) that runs a frame, taps keys and buttons, builds levels and keeps the GUI draws.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host side: what the engine itself would do around the scripts.
	/// </summary>
	public static class Engine
	{
		public static List<GameObject> scene = new List<GameObject>();
		public static Dictionary<int, Action> levels = new Dictionary<int, Action>();
		public static List<(Rect rect, Texture2D texture, string text, Color color)> draws = new List<(Rect, Texture2D, string, Color)>();
		internal static HashSet<object> down = new HashSet<object>(), up = new HashSet<object>();
		static HashSet<object> taps = new HashSet<object>();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static List<(MonoBehaviour owner, IEnumerator routine, int frame)> waiting = new List<(MonoBehaviour, IEnumerator, int)>();
		internal static int frame;

		/// <summary>
		/// Taps a KeyCode or a named button: down during the next frame, up in the frame after.
		/// </summary>
		public static void Tap(object keyOrButton)
		{
			taps.Add(keyOrButton);
		}

		public static void Frame()
		{
			frame++;
			Time.time = frame * Time.deltaTime;
			up = down;
			down = taps;
			taps = new HashSet<object>();
			foreach(MonoBehaviour b in Behaviours())
			{
				if(started.Add(b))
					b.Send("Start");
			}
			Triggers();
			Send("Update");
			foreach(var w in waiting.ToArray())
			{
				if(w.frame <= frame)
				{
					waiting.Remove(w);
					if(!w.owner.gameObject.destroyed)
						w.owner.Step(w.routine);
				}
			}
			Send("LateUpdate");
			draws.Clear();
			GUI.color = Color.white;
			Send("OnGUI");
		}

		static void Send(string message)
		{
			foreach(MonoBehaviour b in Behaviours().Where(started.Contains))
				b.Send(message);
		}

		static List<MonoBehaviour> Behaviours()
		{
			return Live<MonoBehaviour>().Where(b => b.enabled).ToList();
		}

		internal static List<Collider> Colliders()
		{
			return Live<Collider>().Where(c => c.enabled).ToList();
		}

		static IEnumerable<T> Live<T>()
		{
			return scene.Where(g => g.live).SelectMany(g => g.components.OfType<T>());
		}

		/// <summary>
		/// Needs no Rigidbody and sends the messages only to the trigger's own object, and to the
		/// other object only if that one is a trigger too; Unity requires a Rigidbody on one side
		/// and tells both objects.
		/// </summary>
		static void Triggers()
		{
			List<Collider> cs = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach(Collider t in cs.Where(c => c.isTrigger))
			{
				foreach(Collider o in cs)
				{
					if(o.gameObject != t.gameObject && t.Overlaps(o))
						now.Add((t, o));
				}
			}
			foreach(var p in now)
				p.Item1.gameObject.Send(touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter", p.Item2);
			foreach(var p in touching.Where(p => !now.Contains(p)).ToList())
				p.Item1.gameObject.Send("OnTriggerExit", p.Item2);
			touching = now;
		}
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// Takes the object and its children out of the scene at once and does nothing for a
		/// component; Unity waits until the end of the frame and does remove a destroyed component.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if(go == null)
				return;
			foreach(GameObject child in go.children.ToList())
				Destroy(child);
			go.destroyed = true;
			Engine.scene.Remove(go);
		}

		/// <summary>
		/// Copies only the original's own components, shallowly, and not its child objects, which
		/// Unity clones along with it.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject from = (GameObject)original;
			GameObject copy = new GameObject(from.name + "(Clone)");
			copy.tag = from.tag;
			copy.active = from.active;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach(Component c in from.components.Where(c => !(c is Transform)))
			{
				Component cc = (Component)c.MemberwiseClone();
				cc.gameObject = copy;
				copy.components.Add(cc);
			}
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		public bool active = true;
		internal bool destroyed;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		internal bool live
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.live); }
		}

		internal IEnumerable<GameObject> children
		{
			get { return Engine.scene.Where(g => g.transform.parent == transform); }
		}

		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public void SetActive(bool value)
		{
			active = value;
		}

		/// <summary>
		/// Fills the new component as the engine's serialiser would: public arrays left null become
		/// empty, public strings left null become "".
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			foreach(FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(c) == null))
			{
				if(f.FieldType.IsArray)
					f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if(f.FieldType == typeof(string))
					f.SetValue(c, "");
			}
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return components.OfType<T>().Concat(children.SelectMany(g => g.GetComponentsInChildren<T>())).ToArray();
		}

		public static GameObject Find(string name)
		{
			return Engine.scene.FirstOrDefault(g => g.name == name && g.live);
		}

		internal void Send(string message, object arg)
		{
			foreach(MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				b.Send(message, arg);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;

		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Runs the routine up to its first yield at once; a later frame resumes it, the first one at
		/// least the wait's seconds later (time moves by a fixed step).
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Step(routine);
		}

		internal void Step(IEnumerator routine)
		{
			if(routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				int frames = wait == null ? 1 : (int)Math.Ceiling(wait.seconds / Time.deltaTime - 0.001f);
				Engine.waiting.Add((this, routine, Engine.frame + Math.Max(1, frames)));
			}
		}

		/// <summary>
		/// Calls the named message, private or public, while this behaviour is enabled on a live object.
		/// </summary>
		internal void Send(string message, params object[] args)
		{
			MethodInfo m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(m != null && enabled && gameObject.live)
				m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material own;

		public Material material { get { return own ?? (own = new Material()); } }
	}

	public class Material : Object
	{
		public Color color;
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			offsets[propertyName] = offset;
		}

		public Vector2 GetTextureOffset(string propertyName)
		{
			return offsets.GetValueOrDefault(propertyName);
		}
	}

	/// <summary>
	/// A box of the given size around its transform's position.
	/// </summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);

		internal bool Overlaps(Collider other)
		{
			for(int i = 0; i < 3; i++)
			{
				if(Math.Abs(transform.position[i] - other.transform.position[i]) > (size[i] + other.size[i]) / 2)
					return false;
			}
			return true;
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;

		/// <summary>
		/// Only sets a flag, which stays true until Stop; in Unity isPlaying turns false by itself
		/// when a clip that does not loop ends.
		/// </summary>
		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class Light : Behaviour
	{
	}

	public class Texture2D : Object
	{
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Transform transform;
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest enabled collider box on a live object that the ray meets within the distance;
		/// a box the ray starts inside is not hit.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			foreach(Collider c in Engine.Colliders())
			{
				float near = 0, far = distance;
				bool inside = true;
				for(int i = 0; i < 3; i++)
				{
					float o = origin[i] - c.transform.position[i], h = c.size[i] / 2;
					inside &= Math.Abs(o) <= h;
					if(direction[i] == 0 && Math.Abs(o) > h)
						far = -1;
					else if(direction[i] != 0)
					{
						float t1 = (-h - o) / direction[i], t2 = (h - o) / direction[i];
						near = Math.Max(near, Math.Min(t1, t2));
						far = Math.Min(far, Math.Max(t1, t2));
					}
				}
				if(!inside && near <= far)
				{
					hitInfo = new RaycastHit { point = origin + direction * near, transform = c.transform };
					distance = near;
				}
			}
			return hitInfo.transform != null;
		}
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.down.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return Engine.up.Contains(key);
		}

		public static bool GetButtonDown(string buttonName)
		{
			return Engine.down.Contains(buttonName);
		}
	}

	public enum KeyCode
	{
		E,
		F,
		I
	}

	public static class Application
	{
		public static int loadedLevel;

		/// <summary>
		/// Destroys every object in the scene and runs the builder that the host registered for the level.
		/// </summary>
		public static void LoadLevel(int index)
		{
			foreach(GameObject g in Engine.scene.ToList())
				Object.Destroy(g);
			loadedLevel = index;
			Engine.levels[index]();
		}
	}

	public static class GUI
	{
		public static Color color = Color.white;

		public static void DrawTexture(Rect position, Texture2D image)
		{
			Engine.draws.Add((position, image, null, color));
		}

		public static void Label(Rect position, string text)
		{
			Engine.draws.Add((position, null, text, color));
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1920 by 1080, where Unity reports the real size of the screen or window.
		/// </summary>
		public static int width = 1920;
		public static int height = 1080;
	}

	public static class Time
	{
		public static float time;
		/// <summary>
		/// A fixed 20 ms step, so each Frame moves Time.time on by exactly 0.02 s; Unity measures
		/// deltaTime from the real frame time.
		/// </summary>
		public static float deltaTime = 0.02f;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		/// <summary>
		/// Does nothing here; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}
	}
}
