using UnityEngine;

/// <summary>
/// One step of a level's mission chain. A park or container area below the active node completes
/// it, and completing starts the next nodes.
/// </summary>
public class MissionNode : EasyPrefabExData
{
    public bool isStartNode;
    public MissionNode[] nextNodes;
    public bool isActive;

    void Start()
    {
        MissionInit();
        if (isStartNode)
        {
            MissionStart();
        }
    }

    public virtual void MissionInit()
    {
    }

    public virtual void MissionStart()
    {
        isActive = true;
    }

    public virtual void MissionComplete()
    {
        isActive = false;
        if (nextNodes == null)
        {
            return;
        }
        foreach (MissionNode node in nextNodes)
        {
            if (node != null)
            {
                node.MissionStart();
            }
        }
    }

    void ParkOK(GameObject target)
    {
        if (isActive)
        {
            MissionComplete();
        }
    }

    void ContainOK()
    {
        if (isActive)
        {
            MissionComplete();
        }
    }
}
