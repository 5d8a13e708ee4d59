// Stand-in for Unity's scene objects (the engine is not on this machine): objects, components and
// behaviours, in the simplest form of what Unity documents for them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityHost;

namespace UnityEngine {
  public class Object {
    public string name;

    public static GameObject Instantiate(GameObject original) {
      return Instantiate(original, original.transform.position, Quaternion.identity);
    }

    /// <summary>
    /// A clone of the object, its children and its components with their field values.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
      GameObject clone = original.Clone();
      clone.transform.position = position;
      return clone;
    }

    /// <summary>
    /// Takes effect at the end of the frame.
    /// </summary>
    public static void Destroy(Object obj) {
      Engine.destroys.Add(obj);
    }

    public static void DontDestroyOnLoad(Object target) {
      ((target as Component)?.gameObject ?? (GameObject)target).keep = true;
    }

    public static T FindObjectOfType<T>() where T : Object {
      return FindObjectsOfType<T>().FirstOrDefault();
    }

    public static T[] FindObjectsOfType<T>() where T : Object {
      return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
    }
  }

  public sealed class GameObject : Object {
    internal readonly List<Component> components = new List<Component>();
    internal bool keep;

    public GameObject(string name = "New Game Object", params Type[] components) {
      this.name = name;
      Engine.objects.Add(this);
      transform = (Transform)AddComponent(typeof(Transform));
      foreach (Type type in components) {
        AddComponent(type);
      }
    }

    public Transform transform { get; private set; }

    public bool activeSelf { get; private set; } = true;

    public bool activeInHierarchy {
      get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
    }

    /// <summary>
    /// In this stub only the flag changes; Unity also sends OnEnable or OnDisable to the object's
    /// behaviours.
    /// </summary>
    public void SetActive(bool value) {
      activeSelf = value;
    }

    public static GameObject Find(string name) {
      return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public T GetComponent<T>() {
      return components.OfType<T>().FirstOrDefault();
    }

    public T[] GetComponents<T>() {
      return components.OfType<T>().ToArray();
    }

    public T AddComponent<T>() where T : Component {
      return (T)AddComponent(typeof(T));
    }

    /// <summary>
    /// Adds what the type's RequireComponent attributes name first, then runs Awake.
    /// </summary>
    public Component AddComponent(Type type) {
      foreach (RequireComponent require in type.GetCustomAttributes<RequireComponent>(true)) {
        if (!components.Any(require.requiredComponent.IsInstanceOfType)) {
          AddComponent(require.requiredComponent);
        }
      }
      Component component = (Component)Activator.CreateInstance(type, true);
      component.gameObject = this;
      components.Add(component);
      Engine.Send(component, "Awake");
      return component;
    }

    internal GameObject Clone() {
      GameObject clone = new GameObject(name) { activeSelf = activeSelf };
      clone.transform.position = transform.position;
      foreach (Component component in components.Skip(1)) {
        Component copy = component.Copy();
        copy.gameObject = clone;
        clone.components.Add(copy);
      }
      foreach (Transform child in transform.children) {
        child.gameObject.Clone().transform.SetParent(clone.transform, false);
      }
      return clone;
    }
  }

  public class Component : Object {
    public GameObject gameObject { get; internal set; }

    public Transform transform {
      get { return gameObject.transform; }
    }

    public T GetComponent<T>() {
      return gameObject.GetComponent<T>();
    }

    /// <summary>
    /// This is a shallow copy, so fields keep pointing at the original objects. Unity's Instantiate
    /// instead points references within the cloned hierarchy at their clones.
    /// </summary>
    internal Component Copy() {
      return (Component)MemberwiseClone();
    }
  }

  public class Behaviour : Component {
    public bool enabled = true;
    internal bool started;
  }

  public class MonoBehaviour : Behaviour {
    public static void print(object message) {
      Debug.Log(message);
    }
  }

  /// <summary>
  /// Position only: children keep their offset from the parent.
  /// </summary>
  public class Transform : Component {
    internal readonly List<Transform> children = new List<Transform>();
    private Transform parentTransform;
    private Vector3 localPosition;

    public Vector3 position {
      get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
      set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
    }

    public Transform parent {
      get { return parentTransform; }
      set { SetParent(value); }
    }

    public void SetParent(Transform parent, bool worldPositionStays = true) {
      Vector3 world = position;
      parentTransform?.children.Remove(this);
      parentTransform = parent;
      parent?.children.Add(this);
      if (worldPositionStays) {
        position = world;
      }
    }

    public Transform GetChild(int index) {
      return children[index];
    }
  }

  [AttributeUsage(AttributeTargets.Field)]
  public sealed class SerializeField : Attribute { }

  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
  public sealed class RequireComponent : Attribute {
    public readonly Type requiredComponent;

    public RequireComponent(Type requiredComponent) {
      this.requiredComponent = requiredComponent;
    }
  }
}
