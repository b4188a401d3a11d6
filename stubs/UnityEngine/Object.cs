// Stands in for Unity (UnityEngine), which is not available here: objects, components and scripts,
// with only the members the game's scripts call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
  /// <summary>
  /// Imitates Unity's objects for the game's scripts: a destroyed object equals null and is false,
  /// and Destroy only marks an object until the host ends the frame.
  /// </summary>
  public class Object {
    string object_name;
    internal bool dying;      // Destroy was called: no more messages, gone at the end of the frame
    internal bool destroyed;  // gone: == null from now on

    public virtual string name { get { return object_name; } set { object_name = value; } }

    public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
    public static bool operator ==(Object a, Object b) { return (!a || !b) ? !a && !b : ReferenceEquals(a, b); }
    public static bool operator !=(Object a, Object b) { return !(a == b); }
    public override bool Equals(object o) { return ReferenceEquals(this, o); }
    public override int GetHashCode() { return base.GetHashCode(); }

    // Clones a GameObject with copies of its components, placed at the point; their Awake runs now.
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
      // Only a GameObject can be cloned here, and the rotation argument is ignored; Unity clones
      // any Object and applies the rotation.
      GameObject source = (GameObject)original;
      GameObject clone = new GameObject(source.name + "(Clone)");
      clone.tag = source.tag;
      clone.transform.position = position;
      foreach (Component c in source.components.Where(c => !(c is Transform))) {
        Component copy = (Component)c.MemberwiseClone();
        copy.gameObject = clone;
        if (copy is Renderer r) r.material = new Material(r.material);
        if (copy is MonoBehaviour m) m.awoken = m.started = false;
        clone.Add(copy);
      }
      Host.WakeAll();
      return clone;
    }

    public static void Destroy(Object o) {
      if (!o || o.dying) return;
      o.dying = true;
      Host.dying.Add(o);
    }
    public static void DestroyObject(Object o) { Destroy(o); }
    public static void DontDestroyOnLoad(Object o) { ((GameObject)o).keep = true; }
  }

  public class GameObject : Object {
    internal readonly List<Component> components = new List<Component>();
    internal bool keep;
    public string tag = "Untagged";
    public readonly Transform transform;

    public GameObject(string name) {
      this.name = name;
      transform = AddComponent<Transform>();
      Host.objects.Add(this);
    }
    public Renderer renderer { get { return GetComponent<Renderer>(); } }
    public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
    public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(c => !c.destroyed); }
    public T AddComponent<T>() where T : Component, new() { T c = new T(); c.gameObject = this; Add(c); return c; }
    internal void Add(Component c) {
      components.Add(c);
      if (c is MonoBehaviour m) Host.to_wake.Add(m);
    }

    public static GameObject Find(string name) { return Host.scene.FirstOrDefault(o => o.name == name); }
    public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.scene.Where(o => o.tag == tag).ToArray(); }
    public static GameObject FindGameObjectWithTag(string tag) { return Host.scene.FirstOrDefault(o => o.tag == tag); }
  }

  public class Component : Object {
    public GameObject gameObject;
    public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
    public Transform transform { get { return gameObject.transform; } }
    public Renderer renderer { get { return gameObject.renderer; } }
    public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
    public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
  }

  public class Behaviour : Component { }

  public class MonoBehaviour : Behaviour {
    internal bool awoken, started;
  }

  public class Transform : Component {
    public Vector3 position;
  }
}
