// Stand-in for the Unity engine (namespace UnityEngine): the types and members that src/ calls, with Unity's
// meaning, run by Host.cs in place of the engine's player loop. Nothing is drawn, played or simulated by physics.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		// A clone of a GameObject and its components, whose references to the original or its components
		// point to the clone.
		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be cloned here; passing a Component throws
			// InvalidCastException, where Unity clones the component's object. Children are not
			// cloned, unlike Unity, which copies the whole hierarchy.
			GameObject src = (GameObject)original, go = new GameObject(src.name + "(Clone)");
			var map = new Dictionary<Object, Object> { { src, go } };
			go.components.Clear();
			foreach (Component c in src.components)
			{
				var copy = (Component)c.MemberwiseClone();
				map[c] = copy;
				go.components.Add(copy);
				if (copy is MonoBehaviour)
					((MonoBehaviour)copy).started = false;
			}
			foreach (Component c in go.components)
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Object value = f.GetValue(c) as Object, mapped;
						if (!ReferenceEquals(value, null) && map.TryGetValue(value, out mapped))
							f.SetValue(c, mapped);
					}
			go.transform = (Transform)map[src.transform];
			go.transform.parent = null;
			go.transform.children = new List<Transform>();
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelf = src.activeSelf;
			return go;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var go = (GameObject)Instantiate(original);
			go.transform.position = position;
			go.transform.rotation = rotation;
			return go;
		}

		public static void Destroy(Object obj) => Destroy(obj, 0);

		// Takes effect at the end of the frame in which t scaled seconds have passed.
		public static void Destroy(Object obj, float t)
		{
			if (obj)
				Host.destroys.Add(new KeyValuePair<Object, double>(obj, Host.time + t));
		}

		internal virtual void Kill() => destroyed = true;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal List<Component> components = new List<Component>();

		public Transform transform { get; internal set; }
		public bool activeSelf { get; internal set; }
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public GUITexture guiTexture => GetComponent<GUITexture>();

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			activeSelf = true;
			transform = (Transform)AddComponent(typeof(Transform));
			foreach (Type t in components)
				AddComponent(t);
			Host.objects.Add(this);
		}

		// A UI Image gets a RectTransform in place of the plain Transform, as in Unity.
		public Component AddComponent(Type componentType)
		{
			var c = (Component)Activator.CreateInstance(componentType);
			c.gameObject = this;
			components.Add(c);
			if (c is UI.Image && !(transform is RectTransform))
			{
				var rect = new RectTransform { gameObject = this, position = transform.position };
				components[0] = transform = rect;
			}
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();
		public void SetActive(bool value) => activeSelf = value;

		public static GameObject Find(string name) => Host.objects.Find(g => g.name == name && g.activeInHierarchy);
		public static GameObject FindWithTag(string tag) => Host.objects.Find(g => g.tag == tag && g.activeInHierarchy);
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

		/// <summary>
		/// A message that no script receives passes silently here, whereas Unity logs an error by
		/// default.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
				Host.Call(b, methodName, value);
		}

		internal override void Kill()
		{
			base.Kill();
			foreach (Component c in components)
				c.Kill();
			foreach (Transform child in transform.children)
				child.gameObject.Kill();
			Host.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public AudioSource audio => GetComponent<AudioSource>();
		public GUITexture guiTexture => GetComponent<GUITexture>();
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time) => StartCoroutine(Later(methodName, time));

		System.Collections.IEnumerator Later(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Host.Call(this, methodName);
		}

		public void StartCoroutine(string methodName) => StartCoroutine((System.Collections.IEnumerator)Host.Call(this, methodName));
		public void StartCoroutine(System.Collections.IEnumerator routine) => Host.Resume(new Host.Routine { owner = this, routine = routine });
	}

	// Positions and angles are the object's own: a parent groups its children, it does not move them.
	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 eulerAngles;
		public Transform parent { get; internal set; }
		internal List<Transform> children = new List<Transform>();

		public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }
		public Quaternion rotation { get => new Quaternion { eulerAngles = eulerAngles }; set => eulerAngles = value.eulerAngles; }

		public void SetParent(Transform p)
		{
			if (parent != null)
				parent.children.Remove(this);
			parent = p;
			// A null parent throws here, whereas Unity's SetParent(null) detaches the object.
			p.children.Add(this);
		}

		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// Adds the angles to the Euler angles, whereas Unity composes the rotation in the object's
		/// own axes, so results differ when several axes turn.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) => eulerAngles += new Vector3(xAngle, yAngle, zAngle);

		// Moves along the object's own axes: Unity turns around z, then x, then y.
		public void Translate(Vector3 v)
		{
			double rad = Math.PI / 180, x = eulerAngles.x * rad, y = eulerAngles.y * rad, z = eulerAngles.z * rad;
			double x1 = v.x * Math.Cos(z) - v.y * Math.Sin(z), y1 = v.x * Math.Sin(z) + v.y * Math.Cos(z);
			double y2 = y1 * Math.Cos(x) - v.z * Math.Sin(x), z2 = y1 * Math.Sin(x) + v.z * Math.Cos(x);
			position += new Vector3((float)(x1 * Math.Cos(y) + z2 * Math.Sin(y)), (float)y2, (float)(z2 * Math.Cos(y) - x1 * Math.Sin(y)));
		}

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			double deg = 180 / Math.PI;
			eulerAngles = new Vector3((float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * deg), (float)(Math.Atan2(d.x, d.z) * deg), 0);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
	}

	public static class RectTransformUtility
	{
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			// Ignores the camera, pivot and size: the result is the point minus the rect's
			// position, and the method always returns true.
			localPoint = new Vector2(screenPoint.x - rect.position.x, screenPoint.y - rect.position.y);
			return true;
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() => $"({x:F1}, {y:F1})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3();
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => this / magnitude;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 d = target - current;
			float distance = d.magnitude;
			return distance <= maxDistanceDelta ? target : current + d / distance * maxDistanceDelta;
		}

		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public static implicit operator Vector4(Color c) => new Vector4 { x = c.r, y = c.g, z = c.b, w = c.a };
		public static implicit operator Color(Vector4 v) => new Color(v.x, v.y, v.z, v.w);
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static float Round(float f) => (float)Math.Round(f);
		public static float InverseLerp(float a, float b, float value) => a != b ? Clamp((value - a) / (b - a), 0, 1) : 0;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		// Takes effect at the end of the frame.
		public static void LoadLevel(int index) => Host.pending = index;
		public static void OpenURL(string url) => Console.WriteLine("open URL " + url);

		public static void Quit()
		{
			Console.WriteLine("quit");
			Host.quit = true;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		/// <summary>
		/// Values live only in memory for this run; Unity keeps PlayerPrefs between runs.
		/// </summary>
		public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) => ints[key] = value;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying { get; private set; }
		// Seconds played since Play started the clip from its beginning; the host's frame advances it.
		public float time;

		public void Play()
		{
			isPlaying = true;
			time = 0;
		}

		public void Stop() => isPlaying = false;
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		internal static KeyCode? down;
		internal static float horizontal, vertical;
		public static bool GetKeyDown(KeyCode key) => down == key;
		/// <summary>
		/// Any axis name other than "Horizontal" reads the vertical value, whereas Unity throws
		/// ArgumentException for an axis that isn't set up.
		/// </summary>
		public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : vertical;
	}

	public enum AndroidActivityIndicatorStyle { Large = 0 }

	// The device's activity indicator: each call prints what the device would do.
	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) => Console.WriteLine("activity indicator style " + style);
		public static void StartActivityIndicator() => Console.WriteLine("activity indicator started");
		public static void StopActivityIndicator() => Console.WriteLine("activity indicator stopped");
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Texture : Object { }
	public class RenderTexture : Texture { }

	public class Texture2D : Texture
	{
		Color[,] pixels;
		public Texture2D(int width, int height) { pixels = new Color[width, height]; }
		public void SetPixel(int x, int y, Color color) => pixels[x, y] = color;
		public void Apply() { }
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class Shader : Object
	{
		/// <summary>
		/// Always returns a new shader, even for an unknown name, whereas Unity returns null when
		/// no shader is found.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		public Shader shader;
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		Dictionary<string, float> floats = new Dictionary<string, float>();

		public Material(Shader shader) { this.shader = shader; }
		public void SetTexture(string name, Texture value) => textures[name] = value;
		public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture value) ? value : null;
		public void SetFloat(string name, float value) => floats[name] = value;
		public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0;

		public override string ToString() => shader.name + string.Concat(textures.Select(p => $" {p.Key}={p.Value?.name}")) + string.Concat(floats.Select(p => $" {p.Key}={p.Value:0.###}"));
	}

	// Draws nothing: keeps what was last blitted.
	public static class Graphics
	{
		public static Texture lastSource, lastDestination;
		public static Material lastMaterial;

		public static void Blit(Texture source, RenderTexture dest, Material mat)
		{
			lastSource = source;
			lastDestination = dest;
			lastMaterial = mat;
		}
	}

	public class Camera : Behaviour { }
	public class Collider : Component { public bool isTrigger; }
	public class Rigidbody : Component { public bool freezeRotation; }

	public class Collision
	{
		public GameObject gameObject;
		public Collision(GameObject gameObject) { this.gameObject = gameObject; }
	}

	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }
	public class ExecuteInEditMode : Attribute { }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
