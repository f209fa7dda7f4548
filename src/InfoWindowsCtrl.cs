/*
 * Runs one question dialog at a time: AddInfo records the asking object and method names and shows
 * the window; Yes or No hides it and sends the chosen method name to that object.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The question dialog: its Yes and No buttons send the named method to the asking object.
/// </summary>
public class InfoWindowsCtrl : MonoBehaviour
{
    public static InfoWindowsCtrl single;

    public GameObject window;
    public GameObject noButton;
    public Text info;

    private GameObject target;
    private string yesMethod;
    private string noMethod;

    void Awake()
    {
        // AddInfo works only after an InfoWindowsCtrl has woken.
        single = this;
    }

    public static void AddInfo(GameObject target, string text, string yesMethod, bool onlyYes, string noMethod)
    {
        // A new question replaces the target and methods of any question still open.
        single.target = target;
        single.yesMethod = yesMethod;
        single.noMethod = noMethod;
        single.info.text = text;
        // With onlyYes the No button is hidden.
        single.noButton.SetActive(!onlyYes);
        single.window.SetActive(true);
    }

    public void OnYes()
    {
        Close(yesMethod);
    }

    public void OnNo()
    {
        Close(noMethod);
    }

    void Close(string method)
    {
        window.SetActive(false);
        // With no target or no method name, the dialog only closes.
        if (target != null && !string.IsNullOrEmpty(method))
        {
            target.SendMessage(method);
        }
    }
}
