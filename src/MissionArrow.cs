using UnityEngine;

/// <summary>
/// The arrow that points the way, level with the ground, to its target.
/// </summary>
public class MissionArrow : MonoBehaviour
{
    public Transform lookTarget;

    public void ChangeColor(Color color)
    {
        GetComponent<Renderer>().material.color = color;
    }

    void Update()
    {
        if (lookTarget == null)
        {
            return;
        }
        Vector3 direction = lookTarget.position - transform.position;
        direction = new Vector3(direction.x, 0, direction.z);
        if (direction.sqrMagnitude > 0)
        {
            transform.forward = direction;
        }
    }
}
