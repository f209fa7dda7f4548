using UnityEngine;

/// <summary>
/// The top-up canvas (Resources "PPAddCanvas"): a watched ad adds one PP. The ads stand-in never
/// reports a watched ad, so no top-up succeeds here.
/// </summary>
public class PPAdderCanvas : MonoBehaviour
{
    public event System.Action OnAddSucceed;

    public void OnWatchAd()
    {
        SDKManager.Instance().ShowRewardVideo(AddSucceed);
    }

    void AddSucceed()
    {
        PPSystem.Instance().nowPP += 1;
        if (OnAddSucceed != null)
        {
            OnAddSucceed();
        }
        Destroy(gameObject);
    }
}
