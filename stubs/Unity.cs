// Plain stand-ins for Unity (a frame loop for its player loop, no renderer), its Input System,
// TextMeshPro, NaughtyAttributes and UnityHawk: only the members called.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityEngine {
  public class Object {
    /// <summary>
    /// Only null gives false here, while Unity also gives false for a destroyed object.
    /// </summary>
    public static implicit operator bool(Object o) => o != null;
  }

  public class SerializeField : Attribute { }
  public class ExecuteInEditMode : Attribute { }

  public class GameObject : Object {
    public bool activeSelf = true;

    public T AddComponent<T>() where T : MonoBehaviour, new() {
      var c = new T { gameObject = this };
      // The serializer leaves no string null.
      foreach (var f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
        if (f.FieldType == typeof(string)) f.SetValue(c, f.GetValue(c) ?? "");
      }
      MonoBehaviour.all.Add(c);
      return c;
    }

    public void SetActive(bool value) => activeSelf = value;
  }

  public class MonoBehaviour : Object {
    public static List<MonoBehaviour> all = new();
    public GameObject gameObject;
    public bool enabled = true;
    bool started;
    static List<IEnumerator> routines = new();

    public T GetComponent<T>() => all.Where(b => b.gameObject == gameObject).OfType<T>().FirstOrDefault();

    public void StartCoroutine(IEnumerator routine) {
      if (routine.MoveNext()) routines.Add(routine);
    }

    public static void Frame(float dt) {
      Time.deltaTime = dt;
      Time.time += dt;
      foreach (var b in all.ToArray()) {
        if (!b.enabled) continue;
        if (!b.started) {
          b.started = true;
          // OnEnable is sent just before Start, on the first enabled frame, instead of when the
          // component is added as in Unity. Awake and OnDisable are never sent.
          b.Send("OnEnable");
          b.Send("Start");
        }
        b.Send("Update");
      }
      foreach (var r in routines.ToArray()) {
        if (!(r.Current is WaitForSeconds w && w.end > Time.time) && !r.MoveNext()) routines.Remove(r);
      }
    }

    void Send(string message) {
      // Only non-public methods are found, so a public Update or Start is never called, unlike in
      // Unity.
      GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
    }
  }

  public class WaitForSeconds {
    internal float end;
    public WaitForSeconds(float seconds) => end = Time.time + seconds;
  }

  public class ScriptableObject : Object { }

  public class TextAsset : Object {
    public string text;
  }

  public class RenderTexture : Object {
    public int width, height;
    public RenderTexture(int width, int height) => (this.width, this.height) = (width, height);
    public RenderTexture(RenderTexture other) : this(other.width, other.height) { }
    public void Release() { }
  }

  public class Material : Object {
    public Dictionary<string, float> floats = new();
    public void SetFloat(string name, float value) => floats[name] = value;
  }

  public static class Graphics {
    /// <summary>
    /// Does nothing, while Unity draws the source into the destination through the material.
    /// </summary>
    public static void Blit(RenderTexture source, RenderTexture dest, Material mat, int pass) { }
  }

  public static class Mathf {
    // A critically damped spring, stepped implicitly over Time.deltaTime.
    public static float SmoothDamp(float current, float target, ref float velocity, float smoothTime) {
      float omega = 2 / smoothTime, dt = Time.deltaTime, k = 1 + omega * dt;
      velocity = (velocity - omega * omega * dt * (current - target)) / (k * k);
      return current + velocity * dt;
    }

    public static float Repeat(float t, float length) => t - MathF.Floor(t / length) * length;

    // Smooth and within 0..1, though not Perlin noise.
    public static float PerlinNoise(float x, float y) => 0.5f + 0.5f * MathF.Sin(x + y);
  }

  public static class Random {
    public static float Range(float min, float max) => min + (max - min) * System.Random.Shared.NextSingle();
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
  }

  public static class Time {
    public static float time, deltaTime;
  }

  public static class Debug {
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogError(object message) => Console.Error.WriteLine(message);
  }

  public static class Application {
    /// <summary>
    /// Always true, while Unity gives false in edit mode.
    /// </summary>
    public static bool isPlaying => true;
  }
}

namespace UnityEngine.Audio {
  public class AudioMixer : Object {
    public Dictionary<string, float> floats = new();
    public void SetFloat(string name, float value) => floats[name] = value;
  }
}

namespace UnityEngine.UI {
  public class RawImage : MonoBehaviour {
    public RenderTexture texture;
  }
}

namespace UnityEngine.Events {
  public class UnityEvent {
    Action listeners;
    public void AddListener(Action call) => listeners += call;
    public void Invoke() => listeners?.Invoke();
  }
}

namespace UnityEngine.InputSystem {
  public class InputActionReference : Object {
    public InputAction action = new();
  }

  public class InputAction {
    bool enabled;
    public event Action<CallbackContext> performed;
    public void Enable() => enabled = true;
    public void Press() {
      if (enabled) performed?.Invoke(default);
    }
    public struct CallbackContext { }
  }
}

namespace TMPro {
  public class TMP_Text : MonoBehaviour {
    public string text;
  }
}

namespace NaughtyAttributes {
  public class ReadOnlyAttribute : Attribute { }
  public class ButtonAttribute : Attribute { }
}

namespace UnityHawk {
  public class Emulator : MonoBehaviour {
    public RenderTexture Texture;
    public bool IsRunning;
    Dictionary<string, Func<string, string>> methods = new();
    public void RegisterMethod(string name, Func<string, string> method) => methods[name] = method;
    // The emulated game's side of a call.
    public string Call(string name, string argument) => methods[name](argument);
  }
}
