using UnityEngine;

/// <summary>
/// Marks the direction pad; the game rule switches it off while paused.
/// </summary>
public class DpadInputHelper : MonoBehaviour
{
}
