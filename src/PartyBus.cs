using UnityEngine;

/// <summary>
/// The user's bus: the cab attached to it, and its collisions counted for the hit missions.
/// </summary>
public class PartyBus : MonoBehaviour
{
    public GameObject nowConnetBody;

    void OnCollisionEnter(Collision collision)
    {
        InGameMission mission = CarParkGameRule.single.ingameMission;
        mission.totalHitTimes++;
        if (collision.gameObject.GetComponentInParent<EasyTrafficSystem>() != null)
        {
            mission.npcHitTimes++;
        }
    }
}
