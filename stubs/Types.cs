// Stand-in for the Unity engine's value types, device, audio, physics, resources and scene loading:
// not Unity, written for this project. Nothing is drawn, heard or simulated.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
  public struct Vector3 {
    public float x, y, z;

    public Vector3(float x, float y, float z) {
      this.x = x;
      this.y = y;
      this.z = z;
    }

    public static Vector3 forward => new Vector3(0, 0, 1);

    public float magnitude => MathF.Sqrt(Dot(this, this));

    public Vector3 normalized => this * (1 / this.magnitude);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

    public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
  }

  /// <summary>A rotation; the default (all zero) turns nothing, as identity does.</summary>
  public struct Quaternion {
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) {
      this.x = x;
      this.y = y;
      this.z = z;
      this.w = w;
    }

    public static Vector3 operator *(Quaternion q, Vector3 v) {
      var axis = new Vector3(q.x, q.y, q.z);
      var t = Vector3.Cross(axis, v) * 2;
      return v + t * q.w + Vector3.Cross(axis, t);
    }

    /// <summary>Yaw about y, then pitch about x, so that forward points along the direction.</summary>
    public static Quaternion LookRotation(Vector3 forward) {
      float yaw = MathF.Atan2(forward.x, forward.z) / 2;
      float pitch = -MathF.Asin(forward.normalized.y) / 2;
      return new Quaternion(MathF.Cos(yaw) * MathF.Sin(pitch), MathF.Sin(yaw) * MathF.Cos(pitch), -MathF.Sin(yaw) * MathF.Sin(pitch), MathF.Cos(yaw) * MathF.Cos(pitch));
    }
  }

  public static class Mathf {
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
  }

  public static class Random {
    private static System.Random random = new System.Random();

    public static int Range(int min, int max) => random.Next(min, max);
  }

  public static class Debug {
    public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

    public static void LogError(object message) => Console.WriteLine("Error: " + message);
  }

  public static class Time {
    public static float deltaTime;
    public static float unscaledDeltaTime;
    public static float timeScale = 1;
  }

  public class YieldInstruction {
    /// <summary>Asked once each frame after the yield.</summary>
    internal virtual bool KeepWaiting() => false;
  }

  public class WaitForSeconds : YieldInstruction {
    private float left;

    public WaitForSeconds(float seconds) {
      this.left = seconds;
    }

    internal override bool KeepWaiting() => (this.left -= Time.deltaTime) > 0;
  }

  public class WaitForSecondsRealtime : YieldInstruction {
    private float left;

    public WaitForSecondsRealtime(float seconds) {
      this.left = seconds;
    }

    internal override bool KeepWaiting() => (this.left -= Time.unscaledDeltaTime) > 0;
  }

  public class AsyncOperation : YieldInstruction {
    internal float left = 1;

    internal override bool KeepWaiting() => this.left > 0;
  }

  public struct LayerMask {
    public int value;

    public static implicit operator LayerMask(int value) => new LayerMask { value = value };
  }

  public struct RaycastHit {
    public Collider collider;
  }

  public static class Physics {
    /// <summary>The enabled colliders of active objects on the mask's layers within radius of the swept segment.</summary>
    public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, LayerMask layerMask) {
      // Each collider is tested as a single point at its transform's position, whereas Unity
      // sweeps the sphere against the collider's shape.
      var along = direction.normalized;
      return Engine.objects.Where(o => o.activeInHierarchy && (layerMask.value >> o.layer & 1) == 1)
        .SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled)
        .Where(c => {
          var offset = c.transform.position - origin;
          return (offset - along * Mathf.Clamp(Vector3.Dot(offset, along), 0, maxDistance)).magnitude <= radius;
        })
        .Select(c => new RaycastHit { collider = c }).ToArray();
    }
  }

  public class Collider : Component {
    public bool enabled = true;
  }

  public class Collision {
    public GameObject gameObject;
  }

  public class Rigidbody : Component {
    public Vector3 velocity;
  }

  public class Camera : Behaviour {
    public static Camera main => Engine.objects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy)?.GetComponent<Camera>();
  }

  public class Sprite : Object {
  }

  public class SpriteRenderer : Component {
    public Sprite sprite;
  }

  public class AudioClip : Object {
  }

  /// <summary>Keeps its one-shots in played, for the host to see.</summary>
  public class AudioSource : Component {
    public AudioClip clip;
    public bool loop;
    public bool mute;
    public bool isPlaying;
    public List<AudioClip> played = new List<AudioClip>();

    public void PlayOneShot(AudioClip clip) {
      this.played.Add(clip);
    }

    public void Play() {
      // isPlaying stays true until Stop is called; in Unity it turns false when a non-looping clip
      // ends.
      this.isPlaying = true;
    }

    public void Stop() {
      this.isPlaying = false;
    }
  }

  public static class Resources {
    /// <summary>Each file under Resources/path beside the program, as an AudioClip named after it.</summary>
    public static Object[] LoadAll(string path) {
      // Every file found becomes an empty AudioClip named after it, whatever the file holds,
      // whereas Unity loads the assets themselves.
      var folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
      var files = Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
      return files.Select(f => new AudioClip { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
    }
  }

  public static class Application {
    /// <summary>The last URL asked for.</summary>
    public static string openedURL;

    public static bool isLoadingLevel => SceneManagement.SceneManager.loading != null;

    /// <summary>
    /// The name is ignored and the load only clears the scene, whereas Unity loads the named level.
    /// </summary>
    public static AsyncOperation LoadLevelAsync(string name) => SceneManagement.SceneManager.loading = new AsyncOperation();

    public static void OpenURL(string url) {
      openedURL = url;
    }
  }

  /// <summary>The device; the host sets it.</summary>
  public static class SystemInfo {
    public static bool supportsGyroscope;
  }

  public static class Input {
    public static Gyroscope gyro = new Gyroscope();
  }

  public class Gyroscope {
    public bool enabled;
    public Quaternion attitude;
  }

  /// <summary>Nothing is simulated: the host sets particleCount, and Simulate only advances time.</summary>
  public class ParticleSystem : Component {
    public float duration;
    public float startLifetime;
    public bool isPlaying = true;
    public int particleCount;
    public float time;

    public void Stop() {
      this.isPlaying = false;
    }

    public void Play() {
      this.isPlaying = true;
    }

    /// <summary>
    /// withChildren and restart are ignored and no particle changes, unlike Unity, which runs the
    /// simulation.
    /// </summary>
    public void Simulate(float t, bool withChildren, bool restart) {
      this.time += t;
    }
  }

  public class ParticleSystemRenderer : Component {
    public int sortingOrder;
  }

  public class AddComponentMenu : Attribute {
    public AddComponentMenu(string menuName) {
    }
  }

  /// <summary>
  /// Only a marker here: AddComponent adds no required component, whereas Unity adds it.
  /// </summary>
  public class RequireComponent : Attribute {
    public RequireComponent(Type type) {
    }
  }
}

namespace UnityEngine.SceneManagement {
  /// <summary>A load takes one second of unscaled time; then the scene's objects go, but those kept by DontDestroyOnLoad.</summary>
  public static class SceneManager {
    internal static AsyncOperation loading;

    internal static void Advance() {
      if (loading != null && (loading.left -= Time.unscaledDeltaTime) <= 0) {
        foreach (var root in Engine.objects.Where(o => o.transform.parent == null && !o.keep).ToList()) {
          Object.Destroy(root);
        }
        loading = null;
      }
    }
  }
}
