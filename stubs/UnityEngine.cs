// Stand-in for UnityEngine, the Unity 4 engine: only the members that the scripts call, plus Engine, the
// frame loop that a host drives (Start once, then Update, coroutines and OnGUI each frame). Not Unity's
// code: GUI calls are recorded as text for the host to print, and there is no geometry, so a collider's
// screen area is given by the host's scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Engine
	{
		public static event Action<string> Reported;
		public static readonly List<string> Drawn = new List<string>();
		public static bool Quitting;
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> sScenes = new Dictionary<string, Action>();
		static string sPendingScene;

		public static GameObject[] SceneObjects { get { return Objects.ToArray(); } }
		public static void Report(string message) { if (Reported != null) Reported(message); }
		public static void AddScene(string name, Action build) { sScenes[name] = build; }
		internal static void LoadLater(string name) { sPendingScene = name; }

		public static void Reset()
		{
			foreach (GameObject g in SceneObjects) Object.Destroy(g);
			Coroutines.Clear();
			sPendingScene = null;
			Quitting = false;
			Time.time = 0;
			Time.frameCount = 0;
		}

		public static void LoadScene(string name)
		{
			if (!sScenes.ContainsKey(name)) { Report("error Level '" + name + "' couldn't be loaded"); return; }
			foreach (GameObject g in SceneObjects) Object.Destroy(g);
			Coroutines.Clear();
			sScenes[name]();
			Report("scene " + name);
		}

		/// <summary>Loads the scene that Application.LoadLevel asked for during the frame; true if there was one.</summary>
		public static bool LoadPending()
		{
			string scene = sPendingScene;
			sPendingScene = null;
			if (scene != null) LoadScene(scene);
			return scene != null;
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours())
			{
				if (!b.mStarted) { b.mStarted = true; Call(b, "Start"); }
			}
			Send("Update");
			foreach (Coroutine c in Coroutines.ToArray()) c.Step();
			Drawn.Clear();
			// OnGUI runs once a frame here, while Unity calls it several times a frame, once for
			// each GUI event such as layout and repaint.
			Send("OnGUI");
		}

		public static void Send(string message, params object[] args)
		{
			// Unlike Unity, which sends Update and OnGUI only to enabled behaviours, this ignores
			// enabled and reaches every behaviour on an active object.
			foreach (MonoBehaviour b in Behaviours()) Call(b, message, args);
		}

		static MonoBehaviour[] Behaviours()
		{
			return Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.mComponents.OfType<MonoBehaviour>()).ToArray();
		}

		// Unity logs what a script throws and goes on.
		internal static void Call(MonoBehaviour b, string message, params object[] args)
		{
			MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null || b.mDestroyed) return;
			try { method.Invoke(b, args); }
			catch (TargetInvocationException e) { Report("error " + e.InnerException.Message); }
		}
	}

	public class Coroutine
	{
		readonly MonoBehaviour mOwner;
		readonly IEnumerator mRoutine;
		object mWait;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			mOwner = owner;
			mRoutine = routine;
			Engine.Coroutines.Add(this);
			Step();
		}

		internal void Step()
		{
			WaitForSeconds seconds = mWait as WaitForSeconds;
			WWW www = mWait as WWW;
			if (!mOwner.mDestroyed && ((seconds != null && Time.time < seconds.mUntil) || (www != null && !www.isDone))) return;
			try
			{
				if (!mOwner.mDestroyed && mRoutine.MoveNext()) { mWait = mRoutine.Current; return; }
			}
			catch (Exception e) { Engine.Report("error " + e.Message); }
			Engine.Coroutines.Remove(this);
		}
	}

	public class Object
	{
		public string name;
		internal bool mDestroyed;

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.mDestroyed; }
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || (!a && !b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Destruction happens at once here, with OnDestroy and removal, while Unity puts it off
		/// until after the current update loop.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (!o) return;
			if (o is MonoBehaviour b) Engine.Call(b, "OnDestroy");
			o.mDestroyed = true;
			if (o is Component c) c.gameObject.mComponents.Remove(c);
			if (o is GameObject g)
			{
				foreach (Component part in g.mComponents.ToArray()) Destroy(part);
				foreach (Transform child in g.transform.mChildren.ToArray()) Destroy(child.gameObject);
				g.transform.parent = null;
				Engine.Objects.Remove(g);
			}
		}

		// Copies the original's components, not its children.
		public static Object Instantiate(Object original)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.SetActive(source.activeSelf);
			foreach (Component c in source.mComponents)
			{
				if (!(c is Transform)) copy.Attach((Component)c.MemberwiseClone());
			}
			return copy;
		}

		/// <summary>
		/// Includes components on inactive objects, unlike Unity, which returns only active ones.
		/// </summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			Component[] found = Engine.Objects.SelectMany(g => g.mComponents).Where(type.IsInstanceOfType).ToArray();
			Array result = Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return (Object[])result;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> mComponents = new List<Component>();
		bool mActive = true;

		public GameObject(string name)
		{
			this.name = name;
			Engine.Objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return mActive; } }
		public bool activeInHierarchy { get { return mActive && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { mActive = value; }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return Attach((Component)Activator.CreateInstance(type)); }
		internal Component Attach(Component c)
		{
			c.gameObject = this;
			c.name = name;
			mComponents.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return mComponents.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(string type) { return mComponents.FirstOrDefault(c => c.GetType().Name == type); }
		/// <summary>
		/// Includes inactive children, unlike Unity's overload without arguments, which skips them.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return mComponents.OfType<T>().Concat(transform.mChildren.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Transform : Component
	{
		internal readonly List<Transform> mChildren = new List<Transform>();
		Transform mParent;
		public Vector3 localPosition;

		public Transform parent
		{
			get { return mParent; }
			set
			{
				if (mParent is Transform old) old.mChildren.Remove(this);
				mParent = value;
				if (value is Transform added) added.mChildren.Add(this);
			}
		}
		public int childCount { get { return mChildren.Count; } }
		public Transform GetChild(int index) { return mChildren[index]; }
		/// <summary>
		/// Matches a direct child's name only, while Unity's Find also takes a path such as "a/b".
		/// </summary>
		public Transform Find(string name) { return mChildren.FirstOrDefault(t => t.gameObject.name == name); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mStarted;
		/// <summary>
		/// Returns nothing, while Unity's StartCoroutine returns the Coroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { new Coroutine(this, routine); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Material
	{
		public Texture mainTexture;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>Not Unity's: where the collider lies on the screen, in GUI coordinates.</summary>
		public Rect screenArea;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Animation : Behaviour
	{
		public void Play(string animation) { Engine.Report("animation " + animation + " " + name); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		bool mPlaying;
		public void Play()
		{
			if (clip) Engine.Report("audio play " + clip.name);
			mPlaying = clip;
		}
		public void Pause()
		{
			if (mPlaying) Engine.Report("audio pause " + clip.name);
			mPlaying = false;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return (Camera)FindObjectsOfType(typeof(Camera)).FirstOrDefault(); } }
		/// <summary>
		/// Keeps the screen point as the ray's origin, while Unity gives a world-space ray from the
		/// camera.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray { origin = position }; }
	}

	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		// Hits the first enabled collider whose screen area holds the ray's screen point.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			Vector2 point = new Vector2(ray.origin.x, Screen.height - ray.origin.y);
			hitInfo = new RaycastHit();
			hitInfo.collider = Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.mComponents.OfType<Collider>())
				.FirstOrDefault(c => c.enabled && c.screenArea.Contains(point));
			return hitInfo.collider;
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Font : Object { }

	public static class Resources
	{
		// Missing art: a blank placeholder named after the asset.
		public static Object Load(string path) { return new Texture2D(64, 64) { name = path.Substring(path.LastIndexOf('/') + 1) }; }
		public static Object Load(string path, Type systemTypeInstance) { return Load(path); }
	}

	public enum TextAnchor { MiddleCenter }

	public struct Color
	{
		public float r, g, b, a;
		public static Color white { get { return new Color { r = 1, g = 1, b = 1, a = 1 }; } }
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
	}

	public struct Matrix4x4 { }

	public static class GUIUtility
	{
		// The rotation is not printed.
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
	}

	public static class GUI
	{
		public static Matrix4x4 matrix;

		public static void DrawTexture(Rect position, Texture image) { Draw("texture " + (image ? image.name : "none"), position); }
		public static void Label(Rect position, string text) { Draw("label \"" + text + "\"", position); }
		public static bool Button(Rect position, string text) { return Button(position, text, null); }
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Draw(text != "" || style == null ? "button \"" + text + "\"" : "button [" + style.name + "]", position);
			return Tapped(position);
		}
		public static bool Toggle(Rect position, bool value, string text)
		{
			Draw("toggle \"" + text + "\" " + (value ? "on" : "off"), position);
			return Tapped(position) != value;
		}

		static bool Tapped(Rect position)
		{
			return Input.GetMouseButtonUp(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}
		static void Draw(string what, Rect position) { Engine.Drawn.Add(what + " " + position); }
	}

	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>The host sets the frame's input: touches, the mouse, the key pressed and the key held.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static bool mouseUp;
		public static KeyCode key;
		public static KeyCode keyDown;
		public static int touchCount { get { return touches.Length; } }
		/// <summary>
		/// Only button 0 can report, while Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKey(KeyCode code) { return code != KeyCode.None && code == key; }
		public static bool GetKeyDown(KeyCode code) { return code != KeyCode.None && code == keyDown; }
	}

	public static class Time
	{
		/// <summary>
		/// Fixed here, while Unity measures each frame.
		/// </summary>
		public static float deltaTime = 0.05f;
		public static float time;
		public static int frameCount;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed here, while Unity reports the device's screen.
		/// </summary>
		public static int width = 480;
		public static int height = 800;
		public static float dpi = 240;
	}

	public static class Mathf
	{
		public const float Rad2Deg = (float)(180 / Math.PI);
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }
		public bool Contains(Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
		public override string ToString() { return FormattableString.Invariant($"{x:0.#},{y:0.#} {width:0.#}x{height:0.#}"); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Report("log " + message); }
		public static void LogError(object message) { Engine.Report("error " + message); }
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Engine.LoadLater(name); }
		public static void Quit()
		{
			Engine.Quitting = true;
			Engine.Report("quit");
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> sValues = new Dictionary<string, string>();
		public static string GetString(string key) { return sValues.TryGetValue(key, out string value) ? value : ""; }
		public static void SetString(string key, string value) { sValues[key] = value; }
	}

	public static class Caching
	{
		public static bool ready = true;
	}

	public class WaitForSeconds
	{
		internal readonly float mUntil;
		public WaitForSeconds(float seconds) { mUntil = Time.time + seconds; }
	}

	/// <summary>A real HTTP GET (HttpClient honours http_proxy); done from the frame after it starts.</summary>
	public class WWW
	{
		static readonly HttpClient sClient = new HttpClient();
		readonly int mFrame = Time.frameCount;
		readonly string mUrl;
		readonly Task mTask;
		byte[] mBytes;
		string mError;

		public WWW(string url)
		{
			mUrl = url;
			mTask = Fetch();
		}

		async Task Fetch()
		{
			try
			{
				HttpResponseMessage response = await sClient.GetAsync(mUrl).ConfigureAwait(false);
				mBytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				if (!response.IsSuccessStatusCode) mError = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) { mError = e.Message; }
		}

		/// <summary>
		/// The version is ignored and nothing is cached, while Unity keeps bundles in its cache by
		/// version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		/// <summary>
		/// False in the frame the download started, then it blocks until the download finishes,
		/// while Unity's isDone never waits.
		/// </summary>
		public bool isDone
		{
			get
			{
				if (Time.frameCount == mFrame) return false;
				mTask.Wait();
				return true;
			}
		}
		public string error { get { mTask.Wait(); return mError; } }
		public byte[] bytes { get { mTask.Wait(); return mBytes; } }
		public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
		string FileName { get { return mUrl.Substring(mUrl.LastIndexOf('/') + 1); } }

		// A PNG gives its header's size; anything else Unity's 8x8 question mark.
		public Texture2D texture
		{
			get
			{
				byte[] b = bytes;
				bool png = b != null && b.Length > 24 && Encoding.ASCII.GetString(b, 1, 3) == "PNG";
				return new Texture2D(png ? BigEndian(b, 16) : 8, png ? BigEndian(b, 20) : 8) { name = FileName };
			}
		}
		static int BigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }

		public AudioClip GetAudioClip(bool threeD, bool stream) { return new AudioClip { name = FileName }; }
		public AssetBundle assetBundle { get { return error == null ? new AssetBundle(text) : null; } }
	}

	/// <summary>A bundle of this stand-in is a text file naming its assets, one a line; it has no main asset.</summary>
	public class AssetBundle : Object
	{
		readonly string[] mAssets;
		internal AssetBundle(string text) { mAssets = text.Split('\n').Select(line => line.Trim()).ToArray(); }
		public Object mainAsset { get { return null; } }

		public Object Load(string name)
		{
			if (!mAssets.Contains(name)) return null;
			GameObject prefab = new GameObject(name);
			prefab.AddComponent<Renderer>();
			prefab.AddComponent<Collider>();
			Engine.Objects.Remove(prefab);
			return prefab;
		}

		/// <summary>
		/// Does nothing, while Unity frees the bundle.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
