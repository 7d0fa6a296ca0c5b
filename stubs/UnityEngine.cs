// Stand-in for the Unity engine: only the called members and a frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics.Vector3;

namespace UnityEngine {
  public enum KeyCode { A, D, S, W, Space, LeftShift, LeftControl }
  public enum ForceMode { Impulse }

  public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public Vector3 normalized => N.Normalize(this);
    public static implicit operator N(Vector3 v) => new N(v.x, v.y, v.z);
    public static implicit operator Vector3(N v) => new Vector3(v.X, v.Y, v.Z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => (N)a + (N)b;
    public static Vector3 operator -(Vector3 a, Vector3 b) => (N)a - (N)b;
    public static Vector3 operator *(Vector3 a, float d) => (N)a * d;
    public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
  }

  public static class Time {
    public static float timeScale = 1, unscaledDeltaTime;
    public static float deltaTime => unscaledDeltaTime * timeScale;
  }

  public static class Input {
    static KeyCode[] held = { }, last = { };
    static float mouseX, mouseY;
    public static void Set(KeyCode[] keys, float x, float y) => (last, held, mouseX, mouseY) = (held, keys, x, y);
    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !last.Contains(key);
    public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : mouseY;
  }

  public static class Random {
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
  }

  public static class Mathf {
    public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime) {
      float omega = 2 / smoothTime, t = Time.deltaTime, change = current - target;
      float slope = currentVelocity + omega * change, decay = MathF.Exp(-omega * t);
      float result = target + (change + slope * t) * decay;
      currentVelocity = (currentVelocity - omega * slope * t) * decay;
      if ((target - current) * (target - result) < 0) (result, currentVelocity) = (target, 0);
      return result;
    }

    public static float PerlinNoise(float x, float y) {
      int left = (int)MathF.Floor(x), bottom = (int)MathF.Floor(y);
      float dx = x - left, dy = y - bottom;
      float Corner(int i, int j) {
        uint hash = (uint)((left + i) * 73856093 ^ (bottom + j) * 19349663) * 2654435761;
        float angle = (hash ^ hash >> 15) * 1.4629181e-9f;
        return MathF.Cos(angle) * (dx - i) + MathF.Sin(angle) * (dy - j);
      }
      float Mix(float a, float b, float t) => a + (b - a) * t * t * t * (t * (t * 6 - 15) + 10);
      return Mix(Mix(Corner(0, 0), Corner(1, 0), dx), Mix(Corner(0, 1), Corner(1, 1), dx), dy) * 0.7071f + 0.5f;
    }
  }

  public class Mesh {
    Vector3[] points = { };
    public Vector3[] vertices { get => points.ToArray(); set => points = value.ToArray(); }
    /// <summary>
    /// Both bodies are empty here, while Unity recomputes the mesh's normals and bounds.
    /// </summary>
    public void RecalculateNormals() { }
    public void RecalculateBounds() { }
  }

  public class GameObject {
    static List<GameObject> scene = new List<GameObject>();
    static bool awake;
    List<Component> components = new List<Component>();
    public string name;
    public Transform transform;
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name) {
      this.name = name;
      scene.Add(this);
      transform = AddComponent<Transform>();
    }

    public T AddComponent<T>() where T : Component, new() {
      var component = new T { gameObject = this };
      components.Add(component);
      return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value) {
      bool disabled = activeSelf && !value;
      activeSelf = value;
      // Activating an object again sends no OnEnable here, unlike Unity.
      if (disabled) components.OfType<MonoBehaviour>().ToList().ForEach(s => s.Send("OnDisable"));
    }

    public static void NewScene() {
      scene.Clear();
      awake = false;
      Time.timeScale = 1;
    }

    public static void Frame(float seconds) {
      Time.unscaledDeltaTime = seconds;
      var scripts = scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
      // Only scripts present at the first frame get Awake and OnEnable, whereas Unity also calls
      // them for components added later.
      if (!awake) scripts.ForEach(s => { s.Send("Awake"); s.Send("OnEnable"); });
      awake = true;
      foreach (var script in scripts.Where(s => s.gameObject.activeSelf && !s.started)) {
        script.started = true;
        script.Send("Start");
      }
      // FixedUpdate runs once per frame here, whereas Unity runs it at a fixed timestep, possibly
      // several times or not at all in one frame.
      if (Time.timeScale > 0) Send(scripts, "FixedUpdate");
      Send(scripts, "Update");
    }

    static void Send(List<MonoBehaviour> scripts, string message) {
      foreach (var script in scripts.Where(s => s.gameObject.activeSelf)) script.Send(message);
    }
  }

  public class Component {
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    /// <summary>
    /// This does nothing here, while Unity keeps the object across scene loads.
    /// </summary>
    public static void DontDestroyOnLoad(GameObject target) { }
  }

  public class MonoBehaviour : Component {
    internal bool started;
    internal void Send(string message) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
  }

  public class Transform : Component {
    public Vector3 position, eulerAngles;
    /// <summary>
    /// There is no parent hierarchy, so local and world values are the same, unlike Unity.
    /// </summary>
    public Vector3 localPosition { get => position; set => position = value; }
    public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }
    public Vector3 forward => Turn(N.UnitZ);
    public Vector3 right => Turn(N.UnitX);
    public Vector3 up => Turn(N.UnitY);
    public void Rotate(Vector3 eulers) => eulerAngles += eulers;

    N Turn(N v) {
      var angles = (N)eulerAngles * MathF.PI / 180;
      return N.Transform(v, System.Numerics.Quaternion.CreateFromYawPitchRoll(angles.Y, angles.X, angles.Z));
    }
  }

  public class Rigidbody : Component {
    public Vector3 velocity;
    /// <summary>
    /// The mode and mass are ignored, and the force is added straight to velocity. Unity's Impulse
    /// mode divides by mass.
    /// </summary>
    public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
  }

  public class Camera : Component { }

  public class MeshFilter : Component {
    public Mesh sharedMesh;
  }
}

namespace UnityEngine.UI {
  public class Text : Component {
    public string text;
  }
}

namespace UnityEngine.SceneManagement { }
