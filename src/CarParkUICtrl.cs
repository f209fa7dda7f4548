/*
 * Runs the level HUD and result panels for CarParkGameRule. Update redraws the mm:ss clock from
 * gameRule.time on every frame, and the rule calls the open, close and info methods as play
 * changes state. Panels are shown and hidden through named UITween entries.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CarParkUICtrl : MonoBehaviour
{
    public CarParkGameRule gameRule;
    public MissionInfoUI missionInfoUI;
    public Text gameTimeText;
    public Text infoText;
    public Text failInfoText;
    public GameObject pause;
    public GameObject win;
    public GameObject fail;
    public Text Bonue1;
    public Text Bonus2;
    public Text Bonus3;
    public Text totalBonus;
    public TwoStateButton yes1;
    public TwoStateButton yes2;
    public TwoStateButton yes3;


    public GameObject blackmask;
    public bool isShowFail;

    public GameObject[] ctrls;
    public TwoStateButton[] cameraButtons;

    /// <summary>
    /// Pending deactivation scheduled by ClosePause; OpenPause kills it so that a quickly reopened
    /// panel is not switched off one second later.
    /// </summary>
    Tween closePauseCall;
    
    void Start()
    {
        // The black mask is removed half a second after the scene starts.
        Destroy(blackmask, 0.5f);
        FreashCtrl();
    }

    public  void OpenPause()
    {
        if (closePauseCall != null)
        {
            closePauseCall.Kill();
        }
        pause.SetActive(true);
        UITween.ShowTween("Pause");
    }
    public void ClosePause()
    { 
        FreashCtrl();
        UITween.HideTween("Pause");
        // The panel stays active for one second so the hide tween can finish, unless reopened.
        closePauseCall = DOVirtual.DelayedCall(1, () => { pause.SetActive(false); });
    }

    public void OpenFail()
    {
        // isShowFail is never cleared here, so the fail panel opens at most once per scene.
        if (isShowFail == false)
        {
            fail.SetActive(true);
            UITween.ShowTween("Fail");
            isShowFail = true;
        }
    }
    public void FreashCtrl()
    {
        // Tells listeners to refresh the controls, both at start and each time the pause panel
        // closes.
        NotificationCenter.DefaultCenter.PostNotification(this,"FreashCtrl");

    }


    public void OpenWin()
    {
        win.SetActive(true);
        UITween.ShowTween("win");
    }


    /// <summary>
    /// Minutes and seconds: 125.7 gives "02:05".
    /// </summary>
    public string GetTimeString(float mtime)
    {
        int minutes = (int)(mtime / 60);
        int seconds = (int)(mtime - minutes * 60);

        return minutes.ToString("00") + ":" + seconds.ToString("00");
    }

    public void SetWinInfo(int mbonus1, int mbonus2, int mbonus3)
    {
        Bonue1.text = "+" + mbonus1;
        Bonus2.text = "+" + mbonus2;
        Bonus3.text = "+" + mbonus3;
        // The total covers only the three mission bonuses; a zero bonus leaves its tick in the
        // normal state.
        totalBonus.text = string.Empty + (mbonus1 + mbonus2 + mbonus3);
        if (mbonus1 == 0)
        {
            yes1.ChangeToNormal();
        }
        else
        {
            yes1.ChangeToSelect();
        }
        if (mbonus2 == 0)
        {
            yes2.ChangeToNormal();
        }
        else
        {
            yes2.ChangeToSelect();
        }
        if (mbonus3 == 0)
        {
            yes3.ChangeToNormal();
        }
        else
        {
            yes3.ChangeToSelect();
        }
    }

    void Update()
    {
        FreashTime();
    }

    public void ShowInfo(string info)
    {
        infoText.text = info;
        failInfoText .text = info;
        UITween.ShowTween("ShowInfo");
    }

    public void ShowMissionInfo(string info, bool issuccess)
    {
       missionInfoUI. ShowInfo(info, issuccess);
    }

    void FreashTime()
    {
        // Same arithmetic as GetTimeString. The countdown stops at most a frame below zero, for
        // example at -0.02, and truncation toward zero shows that as 00:00.
        int minutes = (int)(gameRule.time / 60);
        int seconds = (int)(gameRule.time - minutes * 60);


        gameTimeText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
    }

    
}
