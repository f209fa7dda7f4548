/*
 * Fakes a radio equalizer by tweening UI bar heights with DOTween; StartPlay loops them, StopPlay
 * ends them.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CarInsideRadio : MonoBehaviour {
    public RectTransform[] bars;

    [ContextMenu("Play")]
    public void StartPlay() {

        for (int i = 0; i < bars.Length; i++) {
            bars[i].sizeDelta = new Vector2(15, Random.Range(0, 30));

            bars[i].DOSizeDelta(new Vector2(15, Random.Range(50, 113)), Random.Range(0.3f, 0.5f)).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
        }

    }

    [ContextMenu("Stop")]
    public void StopPlay() {
        for (int i = 0; i < bars.Length; i++) {
            // The yoyo loops never end on their own, so they are killed before the bars shrink to
            // zero height.
            bars[i].DOKill();

            bars[i].DOSizeDelta(new Vector2(15, 0), 0.5f);
        }
    }
}
