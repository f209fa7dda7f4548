using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The list of the level's three missions, each with a done or failed mark.
/// </summary>
public class TaskPlanel : MonoBehaviour
{
    public Text[] missionTexts;
    public GameObject[] doneMarks;
    public GameObject[] failMarks;

    public void showTaskPanel()
    {
        string[] texts = CarParkGameRule.single.ingameMission.levelData.missionText;
        for (int i = 0; i < missionTexts.Length; i++)
        {
            missionTexts[i].text = texts[i];
        }
    }

    public void showMissionComplete(int index)
    {
        SetMarks(index, true);
    }

    public void showMissionFail(int index)
    {
        SetMarks(index, false);
    }

    void SetMarks(int index, bool done)
    {
        doneMarks[index - 1].SetActive(done);
        failMarks[index - 1].SetActive(!done);
    }
}
