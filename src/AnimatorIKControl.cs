using UnityEngine;

/// <summary>
/// Marks the animated crane operator figure; only its GameObject is used.
/// </summary>
public class AnimatorIKControl : MonoBehaviour
{
}
