/*
 * Applies a stored on/off flag to a MeshRenderer once at startup, in Awake or in Start depending
 * on initInAwake. The overload with no parameters applies the stored flag again; the bool overload
 * stores the flag and then applies it.
 */
using UnityEngine;

public class MeshRendererInit : MonoBehaviour
{
    public MeshRenderer targetRenderer;
    public bool targetFlag;
    public bool initInAwake = true;
    public void Reset()
    {
        targetRenderer = this.gameObject.GetComponent<MeshRenderer>();
    }

    void Awake()
    {
        if(initInAwake)
        {
            SetMeshRendererState(targetFlag);
        }
    }

    void Start ()
    {
        if(!initInAwake)
        {
            SetMeshRendererState(targetFlag);
        }
    }

    [ContextMenu("SetMeshRendererState")]
    public void SetMeshRendererState()
    {
        if (targetRenderer != null)
        {
            targetRenderer.enabled = targetFlag;
        }
        else
        {
            // A missing renderer is only logged, so startup goes on.
            Debug.LogError("Target MeshRenderer is null");
        }
    }

    public void SetMeshRendererState(bool flag)
    {
        targetFlag = flag;
        SetMeshRendererState();
    }
}
