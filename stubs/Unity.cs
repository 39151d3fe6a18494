// Stand-in for the Unity engine: only the members this game calls; player/Program.cs runs its frames.
using System.Collections;
using System.Reflection;

namespace UnityEngine {
public class Object {
	public string name;
	internal bool dead;
	public static bool operator ==(Object a, Object b) => a is null || a.dead ? b is null || b.dead : ReferenceEquals(a, b);
	public static bool operator !=(Object a, Object b) => !(a == b);
	public static Object FindObjectOfType(Type t) => GameObject.all.Where(g => g.activeSelf).SelectMany(g => g.components).FirstOrDefault(t.IsInstanceOfType);
	/// <summary>
	/// The object and its components go at once, unlike Unity, which defers destruction to the end
	/// of the frame. Child GameObjects are not destroyed with it here.
	/// </summary>
	public static void Destroy(GameObject g) { g.dead = true; g.components.ForEach(c => c.dead = true); GameObject.all.Remove(g); }
	public static void DontDestroyOnLoad(GameObject g) => g.keep = true;
}

public class Component : Object {
	public GameObject gameObject;
}

public class GameObject : Object {
	public static List<GameObject> all = new();
	public List<Component> components = new();
	public bool activeSelf = true, keep;
	GameObject parent;
	public GameObject(string n, GameObject p = null) { name = n; parent = p; all.Add(this); }
	string Path => parent == null ? name : parent.Path + "/" + name;
	public static GameObject Find(string p) => all.Find(g => g.activeSelf && g.Path == p);
	public void SetActive(bool a) => activeSelf = a;
	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	public T AddComponent<T>() where T : Component, new() {
		var x = new T { gameObject = this };
		components.Add(x);
		(x as MonoBehaviour)?.Call("Awake");
		return x;
	}
}

public class MonoBehaviour : Component {
	internal bool started;
	List<IEnumerator> coroutines = new();
	Dictionary<string, float> invokes = new();
	internal bool Live => !dead && gameObject.activeSelf;
	internal void Call(string m) => GetType().GetMethod(m, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
	public void StartCoroutine(IEnumerator e) { if (e.MoveNext()) coroutines.Add(e); }
	public void Invoke(string m, float t) => invokes[m] = t;
	internal void Tick() {
		// Each coroutine moves one step every frame whatever it yields, unlike Unity, which
		// honours waits such as WaitForSeconds.
		foreach (var e in coroutines.ToList()) if (!e.MoveNext()) coroutines.Remove(e);
		foreach (var (m, t) in invokes.ToList()) if ((invokes[m] = t - Time.deltaTime) <= 0) { invokes.Remove(m); Call(m); }
	}
}

// One frame: a pending resolution applies, then Start, Update, coroutines and Invokes, then OnGUI draws the screen.
public static class Engine {
	public static void Frame() {
		Screen.Apply();
		var bs = GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
		foreach (var b in bs) if (b.Live && !b.started) { b.started = true; b.Call("Start"); }
		foreach (var b in bs) if (b.Live) b.Call("Update");
		foreach (var b in bs) if (b.Live) b.Tick();
		GUI.drawn.Clear();
		foreach (var b in bs) if (b.Live) b.Call("OnGUI");
		GUI.click = null;
	}
}

public static class GUI {
	public static Color color;
	public static Vector2? click;
	public static List<(string text, Rect rect, Color color)> drawn = new();
	public static bool Button(Rect r, string t, GUIStyle s) { drawn.Add((t, r, color)); return click is Vector2 p && r.Contains(p); }
	public static void DrawTexture(Rect r, Texture t) { if (t != null) drawn.Add((null, r, color)); }
}

public static class Screen {
	public static int width = Size("width", 1024), height = Size("height", 768);
	static int w, h;
	static int Size(string k, int d) => PlayerPrefs.GetInt("Screen " + k) is > 0 and var v ? v : d;
	public static void SetResolution(int width, int height, bool fullscreen, int refreshRate) { w = width; h = height; }
	internal static void Apply() {
		if (w == 0) return;
		PlayerPrefs.SetInt("Screen width", width = w);
		PlayerPrefs.SetInt("Screen height", height = h);
		w = 0;
	}
}

public static class PlayerPrefs {
	const string file = "PlayerPrefs.txt";
	static Dictionary<string, int> p = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(a => a[0], a => int.Parse(a[1])) : new();
	public static int GetInt(string k) => p.GetValueOrDefault(k);
	public static void SetInt(string k, int v) { p[k] = v; Save(); }
	public static void DeleteAll() { p.Clear(); Save(); }
	static void Save() => File.WriteAllLines(file, p.Select(e => e.Key + "=" + e.Value));
}

public static class Resources {
	public static Object Load(string path) {
		var f = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path);
		Object o = null;
		if (File.Exists(f + ".png")) { var b = File.ReadAllBytes(f + ".png"); o = new Texture2D(b[18] << 8 | b[19], b[22] << 8 | b[23]); }
		else if (File.Exists(f + ".txt")) o = new TextAsset { text = File.ReadAllText(f + ".txt") };
		else if (File.Exists(f + ".wav")) o = new AudioClip();
		if (o != null) o.name = System.IO.Path.GetFileName(path);
		return o;
	}
}

public static class Application {
	public static bool quit;
	public static void Quit() => quit = true;
}

public static class Debug {
	public static void LogError(object m) => Console.Error.WriteLine(m);
}

public static class Time {
	/// <summary>
	/// Fixed at one sixtieth of a second, unlike Unity, where deltaTime is the measured length of
	/// the last frame.
	/// </summary>
	public const float deltaTime = 1 / 60f;
}

public static class Mathf {
	public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
	public static int RoundToInt(float f) => (int)Math.Round(f);
}

public record struct Color(float r, float g, float b, float a) { public static Color white = new(1, 1, 1, 1); }
public record struct Vector2(float x, float y) { public static Vector2 zero; }
public record struct Rect(float x, float y, float width, float height) {
	public Vector2 center => new(x + width / 2, y + height / 2);
	public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
}

public class Texture : Object { public int width, height; }
public enum TextureFormat { ARGB32 }
public class Texture2D : Texture {
	public static Texture2D whiteTexture = new(4, 4);
	public Texture2D(int w, int h, TextureFormat f = 0, bool mipChain = false) { width = w; height = h; }
	/// <summary>
	/// SetPixel and Apply do nothing here, unlike Unity, which stores the colour and uploads the
	/// pixels on Apply.
	/// </summary>
	public void SetPixel(int x, int y, Color c) { }
	public void Apply() { }
}
public class Sprite : Object {
	public Texture2D texture;
	public static Sprite Create(Texture2D t, Rect r, Vector2 pivot) => new() { texture = t };
}
public class TextAsset : Object { public string text; }
public class AudioClip : Object { }
// The sound device: prints what it would play.
public class AudioSource : Component { public void PlayOneShot(AudioClip c, float volume) => Console.WriteLine($"SE {c.name} volume {volume}"); }
public class GUIStyleState { public Color textColor; }
public class GUIStyle { public int fontSize; public GUIStyleState normal = new(); public GUIStyle(string s = null) { } }
public class GUISkin : Object { }
public class SerializeField : Attribute { }
}

namespace UnityEngine.UI {
public class Image : Component { public Sprite sprite; }
}

namespace UnityEngine.SceneManagement {
public static class SceneManager {
	public static Dictionary<string, Action> scenes = new();
	public static string active;
	public static void LoadScene(string n) {
		foreach (var g in GameObject.all.Where(g => !g.keep).ToList()) Object.Destroy(g);
		// The new scene is built inside this call, unlike Unity, whose LoadScene finishes loading
		// in the next frame.
		scenes[active = n]();
	}
}
}
