/*
 * Saves the chosen control scheme, 0 to 2, under the PlayerPrefs key CtrlType and shows only the
 * matching yess marker; Start restores the saved choice, defaulting to 0.
 */
using UnityEngine;

public class CtrlChoose : MonoBehaviour {
    public GameObject[] yess;
    public int nowChoose;
	// Use this for initialization
	void Start () {
        nowChoose = PlayerPrefs.GetInt("CtrlType", 0);
        Freash();
	}
    void Freash()
    {
        for (int i = 0; i < yess.Length; i++)
        {
            yess[i].SetActive(false);
        }
        // yess needs at least three entries, since Choose3 saves index 2.
        yess[nowChoose].SetActive(true);
    }
    public void Choose1()
    {
        nowChoose =0;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }
    public void Choose2()
    {
        nowChoose = 1;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }
    public void Choose3()
    {
        nowChoose = 2;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Freash();
    }
}
