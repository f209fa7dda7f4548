/*
 * Each static call acts on every UITween whose tweenName matches, and there can be several. It
 * first kills their running tweens, so a new show or hide never fights an earlier one.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// A named UI piece that scales in and out; the tweens run while the game is paused.
/// </summary>
public class UITween : MonoBehaviour
{
    public string tweenName;

    public static void ShowTween(string name)
    {
        foreach (UITween tween in FindAll(name))
        {
            tween.transform.DOKill();
            // ShowTween always restarts from zero, while HideTween shrinks from whatever scale the
            // piece has now.
            tween.transform.localScale = Vector3.zero;
            tween.transform.DOScale(Vector3.one, 0.3f).SetUpdate(true);
        }
    }

    public static void HideTween(string name)
    {
        foreach (UITween tween in FindAll(name))
        {
            tween.transform.DOKill();
            tween.transform.DOScale(Vector3.zero, 0.3f).SetUpdate(true);
        }
    }

    public static void SetTweenHide(string name)
    {
        foreach (UITween tween in FindAll(name))
        {
            tween.transform.DOKill();
            // The piece is hidden at once, with no animation.
            tween.transform.localScale = Vector3.zero;
        }
    }

    // Inactive pieces too.
    static List<UITween> FindAll(string name)
    {
        List<UITween> found = new List<UITween>();
        foreach (UITween tween in Resources.FindObjectsOfTypeAll<UITween>())
        {
            if (tween.tweenName == name)
            {
                found.Add(tween);
            }
        }
        return found;
    }
}
