using UnityEngine;

/// <summary>
/// The level's NPC cars (its children), and the user car's last upright pose for car resets.
/// </summary>
public class EasyTrafficSystem : MonoBehaviour
{
    public Vector3 oldCarPosition;
    public Vector3 oldCarAngle;

    public void ClearCars()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }

    void Update()
    {
        RCCCarControllerV2 car = CarParkGameRule.single == null ? null : CarParkGameRule.single.userCar;
        // Not while a fade is under way: a car reset lifts the car out of the way under one.
        if (car != null && !FadeEffect.IsFading && Vector3.Dot(car.transform.up, Vector3.up) > 0.9f)
        {
            oldCarPosition = car.transform.position;
            oldCarAngle = car.transform.eulerAngles;
        }
    }
}
