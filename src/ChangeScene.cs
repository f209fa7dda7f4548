using DG.Tweening;
using UnityEngine;

/// <summary>
/// Loads a scene after a delay, on unscaled time.
/// </summary>
public static class ChangeScene
{
    public static void StartChange(string scene, float time)
    {
        DOVirtual.DelayedCall(time, () => Application.LoadLevel(scene));
    }
}
