// Stand-in for Unity's physics (the engine is not on this machine): box colliders without rotation
// or scale, rays, and trigger contacts of moved rigidbodies.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityHost;

namespace UnityEngine {
  public class Rigidbody : Component {
    public bool isKinematic;
    internal bool moved;

    /// <summary>
    /// Moves at once; the frame's trigger contacts follow.
    /// </summary>
    public void MovePosition(Vector3 position) {
      transform.position = position;
      moved = true;
    }
  }

  public class Collider : Component {
    public bool isTrigger;
  }

  public class BoxCollider : Collider {
    public Vector3 center;
    public Vector3 size = new Vector3(1f, 1f, 1f);

    internal float Low(int axis) {
      return transform.position[axis] + center[axis] - size[axis] / 2;
    }

    internal float High(int axis) {
      return transform.position[axis] + center[axis] + size[axis] / 2;
    }
  }

  public static class Physics {
    private static readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

    /// <summary>
    /// The nearest collider, trigger or not, that the ray meets.
    /// </summary>
    public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
      hitInfo = new RaycastHit();
      float nearest = float.MaxValue;
      foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>()) {
        float near = 0f, far = float.MaxValue;
        for (int axis = 0; axis < 3; axis++) {
          if (ray.direction[axis] == 0f) {
            near = box.Low(axis) <= ray.origin[axis] && ray.origin[axis] <= box.High(axis) ? near : float.MaxValue;
            continue;
          }
          float low = (box.Low(axis) - ray.origin[axis]) / ray.direction[axis];
          float high = (box.High(axis) - ray.origin[axis]) / ray.direction[axis];
          near = Math.Max(near, Math.Min(low, high));
          far = Math.Min(far, Math.Max(low, high));
        }
        if (near <= far && near < nearest) {
          nearest = near;
          hitInfo.collider = box;
        }
      }
      return hitInfo.collider != null;
    }

    /// <summary>
    /// OnTriggerEnter goes to both objects when a moved rigidbody's collider starts to overlap
    /// another collider and either is a trigger.
    /// </summary>
    internal static void Contacts() {
      BoxCollider[] boxes = Object.FindObjectsOfType<BoxCollider>();
      foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>().Where(b => b.moved)) {
        body.moved = false;
        foreach (BoxCollider mine in body.gameObject.GetComponents<BoxCollider>()) {
          foreach (BoxCollider other in boxes.Where(b => b.gameObject != body.gameObject)) {
            if (!Enumerable.Range(0, 3).All(axis => mine.Low(axis) < other.High(axis) && other.Low(axis) < mine.High(axis))) {
              touching.Remove((mine, other));
            }
            else if (touching.Add((mine, other)) && (mine.isTrigger || other.isTrigger)) {
              Engine.SendAll(mine.gameObject, "OnTriggerEnter", other);
              Engine.SendAll(other.gameObject, "OnTriggerEnter", mine);
            }
          }
        }
      }
    }
  }
}
