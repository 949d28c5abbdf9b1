// Stand-in for the Unity engine: what the scripts call, and the frames and input that Host runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;
using N = System.Numerics;

namespace UnityEngine {
  public class Object {
    public string name { get; set; }
    /// <summary>
    /// Only a null check: a destroyed object still tests true here, whereas in Unity it tests
    /// false.
    /// </summary>
    public static implicit operator bool(Object o) => o != null;
    /// <summary>
    /// Only GameObjects can be destroyed; passing a component throws an invalid cast, while Unity
    /// removes that component.
    /// </summary>
    public static void Destroy(Object o) { Host.destroyed.Add((GameObject)o); }
    public static T FindObjectOfType<T>() => Host.scene.Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

    // Copies the component's object with all its components
    public static T Instantiate<T>(T o) where T : Component {
      GameObject g = new(o.gameObject.name);
      // The copy keeps the name unchanged and gets no children, whereas Unity adds "(Clone)" to
      // the name and copies the children too.
      g.components = o.gameObject.components.Select(c => { Component k = (Component)c.MemberwiseClone(); k.gameObject = g; return k; }).ToList();
      return (T)g.components[o.gameObject.components.IndexOf(o)];
    }
  }

  public class GameObject : Object {
    public List<Component> components = new();
    public bool activeSelf = true;
    public GameObject(string n) { name = n; AddComponent<Transform>(); Host.scene.Add(this); }
    public Transform transform => (Transform)components[0];
    public T AddComponent<T>() where T : Component, new() { T c = new() { gameObject = this }; components.Add(c); return c; }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    /// <summary>
    /// Children on inactive objects are included, while Unity's call without includeInactive skips
    /// them.
    /// </summary>
    public T[] GetComponentsInChildren<T>() => components.OfType<T>().Concat(transform.Cast<Transform>().SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
    public void SetActive(bool a) { activeSelf = a; }
    public static GameObject Find(string n) => Host.scene.FirstOrDefault(g => g.name == n && g.activeSelf);
  }

  public class Component : Object {
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T GetComponentInParent<T>() => GetComponent<T>() != null || !transform.parent ? GetComponent<T>() : transform.parent.GetComponentInParent<T>();
  }

  public class Behaviour : Component {
    public bool enabled = true;
    internal bool started;
  }

  public class MonoBehaviour : Behaviour {
    /// <summary>
    /// Only WaitForSeconds is timed. Any other yield, null included, is due at once and can resume
    /// in the same frame, while Unity waits for the next frame.
    /// </summary>
    public void StartCoroutine(string m) { Host.step((IEnumerator)GetType().GetMethod(m, Host.any).Invoke(this, null)); }
  }

  public class Transform : Component, IEnumerable {
    public Vector3 position, localScale = new(1, 1, 1);
    public Transform parent;
    N.Quaternion q = N.Quaternion.Identity;
    public IEnumerator GetEnumerator() => Host.scene.Where(g => g.transform.parent == this).Select(g => g.transform).GetEnumerator();
    public Vector3 TransformDirection(Vector3 v) => N.Vector3.Transform(v, q);

    // Degrees, turned about z, then x, then y.
    public Vector3 localEulerAngles {
      get {
        N.Vector3 f = TransformDirection(Vector3.forward), r = TransformDirection(Vector3.right), u = TransformDirection(Vector3.up);
        return new(deg(Math.Asin(Math.Clamp(-f.Y, -1, 1))), deg(Math.Atan2(f.X, f.Z)), deg(Math.Atan2(r.Y, u.Y)));
      }
      set { q = N.Quaternion.CreateFromYawPitchRoll(rad(value.y), rad(value.x), rad(value.z)); }
    }
    public void Rotate(float x, float y, float z) { q *= N.Quaternion.CreateFromYawPitchRoll(rad(y), rad(x), rad(z)); }
    public void RotateAround(Vector3 point, Vector3 axis, float angle) {
      N.Quaternion r = N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), rad(angle));
      N.Vector3 p = point;
      position = p + N.Vector3.Transform(position - p, r);
      q = r * q;
    }
    public void LookAt(Vector3 point) {
      N.Vector3 d = point - (N.Vector3)position;
      localEulerAngles = new(deg(Math.Atan2(-d.Y, Math.Sqrt(d.X * d.X + d.Z * d.Z))), deg(Math.Atan2(d.X, d.Z)), 0);
    }
    static float rad(float d) => d * MathF.PI / 180;
    static float deg(double a) => (float)Math.Round((a * 180 / Math.PI + 360) % 360, 3) % 360;
  }

  public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
  }

  public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static readonly Vector3 zero = new(0, 0, 0), forward = new(0, 0, 1), back = new(0, 0, -1), right = new(1, 0, 0), left = new(-1, 0, 0), up = new(0, 1, 0), down = new(0, -1, 0);
    public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f, v.z * f);
    public static implicit operator N.Vector3(Vector3 v) => new(v.x, v.y, v.z);
    public static implicit operator Vector3(N.Vector3 v) => new(v.X, v.Y, v.Z);
    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
  }

  public struct Color {
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
  }

  public struct Rect { public Rect(float x, float y, float width, float height) { } }
  public struct Ray { }
  public struct RaycastHit { public Vector3 point; }
  public struct AnimatorStateInfo { }
  public enum KeyCode { Space, A, D, S, W, X, Escape, Mouse0, Mouse1 }

  public static class Mathf {
    public static float Clamp(float v, float min, float max) => Math.Clamp(v, min, max);
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
    public static float Min(float a, float b) => Math.Min(a, b);
    public static int RoundToInt(float f) => (int)Math.Round(f);
  }

  /// <summary>
  /// A fixed step of 1/64 s per frame, where Unity measures the step.
  /// </summary>
  public static class Time { public static float deltaTime = 1 / 64f, time, realtimeSinceStartup; }
  public static class Cursor { public static bool visible = true; }
  public static class Screen { public static int width = 800; }

  public static class Input {
    public static Vector3 mousePosition;
    public static bool GetKey(KeyCode k) => Host.keys.Contains(k);
    public static bool GetKeyUp(KeyCode k) => Host.last.Contains(k) && !GetKey(k);
    public static bool GetMouseButtonDown(int b) => GetKey(KeyCode.Mouse0 + b) && !Host.last.Contains(KeyCode.Mouse0 + b);
    public static float GetAxis(string a) => Host.axes.GetValueOrDefault(a);
  }

  public static class PlayerPrefs {
    static Dictionary<string, string> prefs = new();
    public static void SetString(string k, string v) { prefs[k] = v; }
    /// <summary>
    /// Kept in memory only, so nothing survives the process, unlike Unity's saved prefs.
    /// </summary>
    public static string GetString(string k) => prefs.GetValueOrDefault(k, "");
  }

  public static class Application {
    public static void OpenURL(string url) { Console.WriteLine("open " + url); }
    /// <summary>
    /// Sets Host.quit instead of ending the player.
    /// </summary>
    public static void Quit() { Console.WriteLine("quit"); Host.quit = true; }
  }

  // The ray hits the object that the host points at, where it has a collider.
  public static class Physics {
    public static bool Raycast(Ray ray, out RaycastHit hit) {
      hit = new() { point = Host.hover?.transform.position ?? default };
      return Host.hover?.GetComponent<Collider>() != null;
    }
  }

  // True in the frame that the mouse is released on the object whose OnGUI asks.
  public static class GUI { public static bool Button(Rect r, string text) => Host.gui; }

  public class Collider : Component { }

  public class Rigidbody : Component {
    public Vector3 velocity;
    public bool freezeRotation;
    /// <summary>
    /// Only velocity moves the body, once per Update, with no gravity or collisions as in Unity's
    /// physics.
    /// </summary>
    void Update() { transform.position = (N.Vector3)transform.position + velocity * Time.deltaTime; }
  }

  public class Camera : Behaviour {
    public float fieldOfView = 60;
    /// <summary>
    /// The first Camera in scene order, ignoring the MainCamera tag and whether the camera is
    /// active, which Unity's Camera.main does not ignore.
    /// </summary>
    public static Camera main => FindObjectOfType<Camera>();
    public Ray ScreenPointToRay(Vector3 p) => new();
  }

  public class Animation : Behaviour {
    public string playing;
    Dictionary<string, AnimationState> states = new();
    public void Play(string clip) { playing = clip; }
    /// <summary>
    /// Any clip name gets a new state here, while Unity gives null for a clip the component lacks.
    /// </summary>
    public AnimationState this[string clip] => states.TryGetValue(clip, out AnimationState s) ? s : states[clip] = new();
  }

  public class AnimationState { public float speed = 1; }
  public class Animator : Behaviour { public bool applyRootMotion = true; }

  public class StateMachineBehaviour {
    public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
  }

  public class AudioClip : Object { }
  public class Sprite : Object { }

  public class AudioSource : Behaviour {
    public void PlayOneShot(AudioClip clip, float volume) { if (enabled) Console.WriteLine("sound " + clip.name); }
  }

  public class Material {
    public Color color = new(1, 1, 1, 1);
    public Vector2 mainTextureOffset;
    public void SetTextureOffset(string n, Vector2 offset) { mainTextureOffset = offset; }
  }

  public class Renderer : Component { public Material material = new(); }
  public class SkinnedMeshRenderer : Renderer { }
  public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }

  public class WaitForSeconds {
    public float seconds;
    public WaitForSeconds(float s) { seconds = s; }
  }

  // What the engine does each frame, and the input that the host sets before it.
  public static class Host {
    public static List<GameObject> scene = new();
    public static HashSet<KeyCode> keys = new(), last = new();
    public static Dictionary<string, float> axes = new();
    public static GameObject hover;
    public static bool quit;
    internal static bool gui;
    internal static List<GameObject> destroyed = new();
    internal const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    static GameObject hovered;
    static List<(IEnumerator e, float due)> waits = new();

    public static void clear() {
      scene.Clear(); keys.Clear(); last.Clear(); axes.Clear(); waits.Clear();
      hover = hovered = null;
      quit = false;
      Time.time = Time.realtimeSinceStartup = 0;
    }

    public static void frame() {
      Time.time = Time.realtimeSinceStartup += Time.deltaTime;
      bool up = hover && Input.GetKeyUp(KeyCode.Mouse0);
      List<Component> now = live().ToList();
      foreach (Behaviour b in now.OfType<Behaviour>().Where(b => !b.started)) { b.started = true; call(b, "Start"); }
      if (hover != hovered) { send(hovered, "OnMouseExit"); send(hover, "OnMouseEnter"); hovered = hover; }
      if (hover && Input.GetMouseButtonDown(0)) { send(hover, "OnPointerDown"); send(hover, "OnMouseDown"); }
      if (up) { send(hover, "OnPointerUp"); hover.GetComponent<Button>()?.onClick.Invoke(); send(hover, "OnMouseUp"); }
      foreach (Component c in now) call(c, "Update");
      foreach (var w in waits.Where(w => w.due <= Time.time).ToList()) { waits.Remove(w); step(w.e); }
      foreach (Component c in live()) { gui = up && c.gameObject == hover; call(c, "OnGUI"); }
      scene.RemoveAll(destroyed.Contains);
      destroyed.Clear();
      last = new(keys);
    }

    internal static void step(IEnumerator e) {
      if (e.MoveNext()) waits.Add((e, Time.time + ((e.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    static IEnumerable<Component> live() => scene.ToList().Where(g => g.activeSelf).SelectMany(g => g.components.ToList()).Where(c => (c as Behaviour)?.enabled != false);
    static void send(GameObject g, string m) { g?.components.ForEach(c => call(c, m)); }
    static void call(Component c, string m) {
      MethodInfo f = c.GetType().GetMethod(m, any);
      f?.Invoke(c, new object[f.GetParameters().Length]);
    }
  }
}

namespace UnityEngine.UI {
  public class RawImage : Behaviour { public Color color = new(1, 1, 1, 1); }
  public class Image : Behaviour { public Sprite overrideSprite; }

  public class Button : Behaviour {
    public Image image;
    public ButtonClickedEvent onClick = new();
    public class ButtonClickedEvent {
      Action listeners;
      public void AddListener(Action a) { listeners += a; }
      public void Invoke() { listeners?.Invoke(); }
    }
  }
}

namespace UnityEngine.EventSystems {
  public class PointerEventData { }
  public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
  public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}
