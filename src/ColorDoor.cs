/*
 * Cycles this renderer's material through red, green and yellow scaled by 0.5, alpha included, 0.3
 * s each, linearly and forever.
 */
using DG.Tweening;
using UnityEngine;

public class ColorDoor : MonoBehaviour {
    Material mat;
	// Use this for initialization
	void Start () {
        mat = GetComponent<Renderer>().material;
        var Seq = DOTween.Sequence();
        Seq.Append(mat.DOColor(Color.red*0.5f, 0.3f));
        Seq.Append(mat.DOColor(Color.green * 0.5f, 0.3f));
        Seq.Append(mat.DOColor(Color.yellow * 0.5f, 0.3f)).SetLoops(-1).SetEase(Ease.Linear);
	}
	
}
