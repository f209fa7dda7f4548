// Stand-in for the RCC vehicle-physics package's car controller: no driving model; speed follows the
// car's Rigidbody.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl = true;
    // km/h
    public float speed;
    public float maxspeed = 80;

    void Update()
    {
        Rigidbody rigid = GetComponent<Rigidbody>();
        if (rigid != null)
        {
            speed = rigid.velocity.magnitude * 3.6f;
        }
    }
}
