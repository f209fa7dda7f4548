using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A full-screen black fade, made on first use and kept across scenes. A fade under way ignores
/// new calls.
/// </summary>
public class FadeEffect : MonoBehaviour
{
    private static FadeEffect single;

    private Image image;
    private bool fading;

    public static bool IsFading
    {
        get { return single != null && single.fading; }
    }

    /// <summary>
    /// Fades to black, holds, fades back. The target and message are not used.
    /// </summary>
    public static void DoFade(float fadeTime, GameObject target, string message, float holdTime)
    {
        Get().Fade(fadeTime, holdTime, null);
    }

    public static void DoChangeScene(string scene, float fadeTime, float holdTime)
    {
        Get().Fade(fadeTime, holdTime, () => Application.LoadLevel(scene));
    }

    static FadeEffect Get()
    {
        if (single == null)
        {
            GameObject go = new GameObject("FadeEffect", typeof(RectTransform));
            DontDestroyOnLoad(go);
            single = go.AddComponent<FadeEffect>();
            single.image = go.AddComponent<Image>();
            single.image.color = new Color(0, 0, 0, 0);
        }
        return single;
    }

    void Fade(float fadeTime, float holdTime, TweenCallback whenBlack)
    {
        if (fading)
        {
            return;
        }
        fading = true;
        image.DOFade(1, fadeTime).SetUpdate(true).OnComplete(() =>
        {
            if (whenBlack != null)
            {
                whenBlack();
            }
            DOVirtual.DelayedCall(holdTime, () =>
            {
                image.DOFade(0, fadeTime).SetUpdate(true).OnComplete(() => fading = false);
            });
        });
    }
}
