using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A component's named extra data, collected fresh on each GetExData call.
/// </summary>
public class EasyPrefabExData : MonoBehaviour
{
    public Dictionary<string, object> exData = new Dictionary<string, object>();

    public virtual void GetExData()
    {
        exData.Clear();
    }

    protected void RegisterValue(object value, string name)
    {
        exData[name] = value;
    }
}
