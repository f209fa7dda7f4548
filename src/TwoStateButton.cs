using UnityEngine;

/// <summary>
/// A button drawn normal or selected; buttonName says what it selects.
/// </summary>
public class TwoStateButton : MonoBehaviour
{
    public string buttonName;
    public GameObject normal;
    public GameObject select;

    public void ChangeToNormal()
    {
        normal.SetActive(true);
        select.SetActive(false);
    }

    public void ChangeToSelect()
    {
        normal.SetActive(false);
        select.SetActive(true);
    }
}
