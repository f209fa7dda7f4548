/*
 * Keeps a list of the colliders that overlap this trigger volume and pass TriggerCondition, and
 * exposes how many there are through hitCount. Enter events add to the list and exit events remove
 * from it; each hitCount read filters the list again, so destroyed colliders, and colliders now
 * under this object's root, are dropped.
 */
using UnityEngine;
using System.Collections.Generic;
public class CraneLimitTrigger : MonoBehaviour
{
    public List<Collider> colliderList = new List<Collider>();

    public int hitCount
    {
        get
        {
            // Walks backward so that RemoveAt does not shift an element that has not been checked
            // yet.
            for(int i = colliderList.Count - 1; i >= 0; i--)
            {
                if(!TriggerCondition(colliderList[i],true))
                {
                    colliderList.RemoveAt(i);
                }
            }
            return colliderList.Count;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (TriggerCondition(other, true))
        {
            DealCollider(other, true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (TriggerCondition(other, false))
        {
            DealCollider(other, false);
        }
    }

    //flag == true add
    //flag == false remove
    public void DealCollider(Collider other,bool addFlag)
    {
        // Purges destroyed colliders, which compare equal to null in Unity, before any add or
        // remove.
        for (int i = colliderList.Count-1; i >= 0; i--)
        {
            if(colliderList[i] == null)
            {
                colliderList.RemoveAt(i);
            }
        }
        if(other!= null)
        {
            if(addFlag)
            {
                // Prevents duplicates, so a collider that enters twice still counts once.
                if(!colliderList.Contains(other))
                {
                    colliderList.Add(other);
                }
            }
            else
            {
                if(colliderList.Contains(other))
                {
                    colliderList.Remove(other);
                }
            }
        }
    }

    public bool TriggerCondition(Collider other,bool enterFlag)
    {
        if(other != null)
        {
            // Accepts solid colliders, and also trigger colliders whose name contains "Water". On
            // exit the root check is skipped, so a collider that has since joined this hierarchy,
            // such as attached cargo, can still be removed.
            if(!other.isTrigger || other.name.Contains("Water"))
            {
                //impact can trigger collide
                if(!enterFlag || other.transform.root != this.transform.root)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
