// Stand-in for the Unity engine's object model and frame loop: not Unity, written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
  public class Object {
    public string name;

    internal virtual bool Alive => true;

    public static implicit operator bool(Object obj) {
      return (object)obj != null && obj.Alive;
    }

    /// <summary>
    /// Destruction happens at once here, unlike Unity, which destroys at the end of the frame. The
    /// stub also takes only GameObjects and calls no OnDisable or OnDestroy.
    /// </summary>
    public static void Destroy(GameObject obj) {
      obj.transform.parent = null;
      obj.Kill();
    }

    public static void DestroyImmediate(GameObject obj) {
      Destroy(obj);
    }

    public static void DontDestroyOnLoad(GameObject target) {
      target.keep = true;
    }

    public static T[] FindObjectsOfType<T>() {
      return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
    }

    /// <summary>Clones the hierarchy at the root; references into it point into the clone.</summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
      var map = new Dictionary<Object, Object>();
      var clone = Copy(original, null, map);
      foreach (var component in map.Values.OfType<Component>().Where(c => !(c is Transform))) {
        foreach (var field in Fields(component)) {
          if (field.GetValue(component) is Object value && map.TryGetValue(value, out var copy)) {
            field.SetValue(component, copy);
          }
        }
      }
      clone.transform.position = position;
      clone.transform.rotation = rotation;
      clone.SetActive(original.activeSelf);
      return clone;
    }

    private static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map) {
      var clone = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = parent != null && original.active };
      clone.transform.parent = parent;
      clone.transform.position = original.transform.position;
      clone.transform.rotation = original.transform.rotation;
      map[original] = clone;
      map[original.transform] = clone.transform;
      foreach (var component in original.components.Where(c => !(c is Transform))) {
        var copy = (Component)Activator.CreateInstance(component.GetType());
        // Every instance field is copied, private and unserialized ones included, whereas a Unity
        // clone keeps only serialized fields.
        foreach (var field in Fields(component)) {
          field.SetValue(copy, field.GetValue(component));
        }
        if (copy is Behaviour behaviour) {
          behaviour.awoken = behaviour.started = false;
        }
        copy.gameObject = clone;
        clone.components.Add(copy);
        map[component] = copy;
      }
      foreach (var child in original.transform.children) {
        Copy(child.gameObject, clone.transform, map);
      }
      return clone;
    }

    /// <summary>The fields of a component's own classes and of Behaviour, not those of Component.</summary>
    private static IEnumerable<FieldInfo> Fields(Component component) {
      for (var type = component.GetType(); type != typeof(Component); type = type.BaseType) {
        foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
          yield return field;
        }
      }
    }
  }

  public class GameObject : Object {
    public string tag = "Untagged";
    public int layer;
    public Transform transform;
    internal bool active = true;
    internal bool destroyed;
    internal bool keep;
    internal List<Component> components = new List<Component>();

    public GameObject(string name) {
      this.name = name;
      this.transform = new Transform { gameObject = this };
      this.components.Add(this.transform);
      Engine.objects.Add(this);
    }

    internal override bool Alive => !this.destroyed;

    public bool activeSelf => this.active;

    public bool activeInHierarchy => this.active && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy);

    /// <summary>
    /// Turning an object off calls nothing here, whereas Unity calls OnDisable on its enabled
    /// behaviours.
    /// </summary>
    public void SetActive(bool value) {
      bool was = this.activeInHierarchy;
      this.active = value;
      if (!was && this.activeInHierarchy) {
        this.Wake();
      }
    }

    private void Wake() {
      foreach (var behaviour in this.components.OfType<Behaviour>().ToList()) {
        behaviour.Wake();
      }
      foreach (var child in this.transform.children.Where(c => c.gameObject.active).ToList()) {
        child.gameObject.Wake();
      }
    }

    internal void Kill() {
      this.destroyed = true;
      Engine.objects.Remove(this);
      foreach (var child in this.transform.children) {
        child.gameObject.Kill();
      }
    }

    public T AddComponent<T>() where T : Component, new() {
      var component = new T { gameObject = this };
      this.components.Add(component);
      if (component is Behaviour behaviour && this.activeInHierarchy) {
        behaviour.Wake();
      }
      return component;
    }

    public T GetComponent<T>() {
      return this.components.OfType<T>().FirstOrDefault();
    }

    public T GetComponentInChildren<T>() {
      return this.transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).Prepend(this.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public T GetComponentInParent<T>() {
      var found = this.GetComponent<T>();
      return found != null || this.transform.parent == null ? found : this.transform.parent.gameObject.GetComponentInParent<T>();
    }

    /// <summary>Calls the named method on each behaviour of this object, as the host's taps and contacts do.</summary>
    public void SendMessage(string methodName, object value = null) {
      // A method that no behaviour has is ignored silently, whereas Unity's default option logs an
      // error.
      foreach (var behaviour in this.components.OfType<Behaviour>().ToList()) {
        behaviour.Call(methodName, value);
      }
    }
  }

  public class Component : Object {
    public GameObject gameObject;

    internal override bool Alive => this.gameObject.Alive;

    public Transform transform => this.gameObject.transform;

    public string tag => this.gameObject.tag;

    public T GetComponent<T>() {
      return this.gameObject.GetComponent<T>();
    }

    public T GetComponentInChildren<T>() {
      return this.gameObject.GetComponentInChildren<T>();
    }

    public T GetComponentInParent<T>() {
      return this.gameObject.GetComponentInParent<T>();
    }
  }

  public class Transform : Component {
    /// <summary>
    /// Position and rotation are stored exactly as set and never follow the parent, unlike Unity's
    /// world-space values, which move with it.
    /// </summary>
    public Vector3 position;
    public Quaternion rotation;
    internal List<Transform> children = new List<Transform>();
    private Transform parentTransform;

    public Transform parent {
      get { return this.parentTransform; }
      set {
        this.parentTransform?.children.Remove(this);
        this.parentTransform = value;
        value?.children.Add(this);
      }
    }

    public Transform root => this.parent == null ? this : this.parent.root;

    public Vector3 forward => this.rotation * Vector3.forward;

    public void LookAt(Transform target) {
      this.rotation = Quaternion.LookRotation(target.position - this.position);
    }
  }

  public class Behaviour : Component {
    /// <summary>
    /// A plain field: changing it calls neither OnEnable nor OnDisable, as Unity would.
    /// </summary>
    public bool enabled = true;
    internal bool awoken;
    internal bool started;

    internal bool Running => this.Alive && this.enabled && this.awoken && this.gameObject.activeInHierarchy;

    internal void Wake() {
      if (!this.awoken) {
        this.awoken = true;
        this.Call("Awake");
      }
      if (this.enabled && this.Alive) {
        this.Call("OnEnable");
      }
    }

    internal void Call(string method, object value = null) {
      var info = this.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
      info?.Invoke(this, info.GetParameters().Length == 0 ? null : new[] { value });
    }
  }

  public class MonoBehaviour : Behaviour {
    public void StartCoroutine(IEnumerator routine) {
      this.Run(routine, null);
    }

    public void StartCoroutine(string methodName) {
      this.Run((IEnumerator)this.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null), methodName);
    }

    public void StopCoroutine(string methodName) {
      Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
    }

    private void Run(IEnumerator routine, string name) {
      var started = new Engine.Routine { owner = this, body = routine, name = name };
      Engine.routines.Add(started);
      started.Step();
    }
  }

  /// <summary>The host's side: one call runs one frame; Clear empties the scene.</summary>
  public static class Engine {
    internal static List<GameObject> objects = new List<GameObject>();
    internal static List<Routine> routines = new List<Routine>();
    internal static int frameCount;

    internal class Routine {
      public MonoBehaviour owner;
      public IEnumerator body;
      public string name;
      public int frame;

      public void Step() {
        this.frame = frameCount;
        if (!this.body.MoveNext()) {
          routines.Remove(this);
        }
      }
    }

    public static void Frame(float seconds) {
      frameCount++;
      Time.unscaledDeltaTime = seconds;
      Time.deltaTime = seconds * Time.timeScale;
      var behaviours = objects.SelectMany(o => o.components).OfType<Behaviour>().ToList();
      foreach (var behaviour in behaviours.Where(b => b.Running && !b.started)) {
        behaviour.started = true;
        behaviour.Call("Start");
      }
      foreach (var behaviour in behaviours.Where(b => b.Running)) {
        behaviour.Call("Update");
      }
      foreach (var routine in routines.ToList()) {
        if (!routine.owner) {
          routines.Remove(routine);
        } else if (routine.frame != frameCount && !(routine.body.Current is YieldInstruction wait && wait.KeepWaiting())) {
          routine.Step();
        }
      }
      SceneManagement.SceneManager.Advance();
    }

    public static void Clear() {
      foreach (var root in objects.Where(o => o.transform.parent == null).ToList()) {
        Object.Destroy(root);
      }
      routines.Clear();
      SceneManagement.SceneManager.loading = null;
      Time.timeScale = 1;
    }
  }
}
