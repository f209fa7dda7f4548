/*
 * Update first forgets the sent object once it is no longer in all triggers, then sends the
 * message for a tagged object that is in all of them. So the message fires again for the same car
 * only after it leaves at least one trigger and comes back. Triggers are gathered once in Awake,
 * so ParkTriger children added later are not seen.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sends its message upwards, once per stay, when an object with targetTag is inside all of its
/// ParkTriger children. A player's car that enters and leaves without that counts a failed park.
/// </summary>
public class ParkArea : MonoBehaviour
{
    public string targetTag = "Player";
    public string message = "ParkOK";

    ParkTriger[] trigers;
    GameObject sent;
    List<GameObject> entered = new List<GameObject>();
    List<GameObject> parked = new List<GameObject>();

    void Awake()
    {
        trigers = GetComponentsInChildren<ParkTriger>();
    }

    void Update()
    {
        if (sent != null && !InsideAll(sent))
        {
            sent = null;
        }
        GameObject target = FindTarget();
        // A target equal to sent was already reported during this stay and is skipped, so the
        // message goes out once per stay, not once per frame.
        if (target != null && target != sent)
        {
            sent = target;
            // Only a Player area records parked cars, and CountParkFail uses that record to tell a
            // finished park from a failed one.
            if (targetTag == "Player" && !parked.Contains(target))
            {
                parked.Add(target);
            }
            gameObject.SendMessageUpwards(message, target);
        }
        CountParkFail();
    }

    /// <summary>
    /// Only the first trigger's list is scanned, because an object inside all triggers must be
    /// inside that one. With no triggers nothing is found, even though InsideAll would return true
    /// on an empty set.
    /// </summary>
    GameObject FindTarget()
    {
        if (trigers.Length == 0)
        {
            return null;
        }
        foreach (GameObject item in trigers[0].inside)
        {
            if (item != null && item.CompareTag(targetTag) && InsideAll(item))
            {
                return item;
            }
        }
        return null;
    }

    bool InsideAll(GameObject target)
    {
        foreach (ParkTriger triger in trigers)
        {
            if (!triger.Contains(target))
            {
                return false;
            }
        }
        return true;
    }

    bool InsideAny(GameObject target)
    {
        foreach (ParkTriger triger in trigers)
        {
            if (triger.Contains(target))
            {
                return true;
            }
        }
        return false;
    }

    void CountParkFail()
    {
        // Only an area the player's car can park in counts its failures.
        if (targetTag != "Player")
        {
            return;
        }
        foreach (ParkTriger triger in trigers)
        {
            foreach (GameObject item in triger.inside)
            {
                if (item != null && item.CompareTag("Player") && !entered.Contains(item))
                {
                    entered.Add(item);
                }
            }
        }
        foreach (GameObject item in entered.ToArray())
        {
            if (item == null || !InsideAny(item))
            {
                entered.Remove(item);
                // parked.Remove both tests and clears the record. A car that parked and then left
                // counts nothing, and it must park again before its next exit counts as clean.
                // Example: a car enters one trigger and drives out, so parkFailTimes rises by one.
                // A destroyed car is dropped without counting.
                if (item != null && !parked.Remove(item) && CarParkGameRule.single != null)
                {
                    CarParkGameRule.single.ingameMission.parkFailTimes++;
                }
            }
        }
    }
}
