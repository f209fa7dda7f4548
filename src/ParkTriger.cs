using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One trigger volume of a ParkArea, keeping what is inside it.
/// </summary>
public class ParkTriger : MonoBehaviour
{
    public List<GameObject> inside = new List<GameObject>();

    void OnTriggerEnter(Collider other)
    {
        Prune();
        if (!inside.Contains(other.gameObject))
        {
            inside.Add(other.gameObject);
        }
    }

    void OnTriggerExit(Collider other)
    {
        Prune();
        inside.Remove(other.gameObject);
    }

    public bool Contains(GameObject target)
    {
        Prune();
        return inside.Contains(target);
    }

    void Prune()
    {
        // Destroyed objects compare equal to null.
        inside.RemoveAll(item => item == null);
    }
}
