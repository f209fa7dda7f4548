/*
 * Shows a loading screen whose Image fill acts as a progress bar, then moves on to the scene named
 * in the static loadName. LoadScene stores that target and opens the loading scene. There, async
 * mode starts loading one second after Start and the fill follows the operation's progress;
 * otherwise a keepTime countdown fills the bar before a fade changes scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
///<summary>
///加载场景，加载进度条的实现
///</summary>
public class Loading : MonoBehaviour {
    public static string loadName;

    AsyncOperation async;
    int progress = 0;
    public float value = 0f;//滑动条参数值
    public float keepTime = 0;//保持时间
    private float totleTime = 0;
    bool isStart;
    public bool isAsync = true;
    public Image image;
    void Start() {
        TimeManager.scale = 1;
        // totleTime keeps the starting countdown for the fill fraction; e.g. keepTime 2 with 0.5 s
        // left gives 1 - 0.5/2 = 0.75.
        totleTime = keepTime;
        if (isAsync) {
            Invoke("StartLoadScene", 1f);
        }
    }
    void StartLoadScene() {
        isStart = true;
        StartCoroutine(loadScene());
    }

    IEnumerator loadScene()
    {
       async = Application.LoadLevelAsync(loadName);
        yield return async;//异步load
    }

    void OnGUI()
    {
    }
    void Update() {
        if (isAsync)
        {
            // isStart keeps Update from reading async before the delayed StartLoadScene has
            // created it.
            if (isStart)
            {
                //滑动条的变化
                progress = (int)(async.progress * 100);
                value = async.progress;
            }
        }
        else
        {
            if(keepTime<=0)
                FadeEffect.DoChangeScene(loadName, 0.5f, 0.2f);
            else
            {
                keepTime -= Time.deltaTime;
                value = 1 - keepTime/totleTime;
            }
        }
        image.fillAmount = value;
    }

    public static void LoadScene(string sceneName, string loadingScene)
    {
        loadName = sceneName;
        ChangeScene.StartChange(loadingScene, 2f);
    }
}
