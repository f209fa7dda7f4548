using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The message shown when a mission completes (green) or fails (red).
/// </summary>
public class MissionInfoUI : MonoBehaviour
{
    public Text info;

    public void ShowInfo(string text, bool success)
    {
        info.text = text;
        info.color = success ? Color.green : Color.red;
        UITween.ShowTween("MissionInfo");
    }
}
