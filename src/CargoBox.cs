using UnityEngine;

/// <summary>
/// A cargo the disc can hold. While held it is not alone and has no loose Rigidbody.
/// </summary>
public class CargoBox : Cargocontrol
{
    public Vector3 positionOffset;
    public bool isAlone = true;

    public void SetNotAlone()
    {
        isAlone = false;
        Rigidbody rigid = GetComponent<Rigidbody>();
        if (rigid != null)
        {
            Destroy(rigid);
        }
    }

    public void Reset()
    {
        isAlone = true;
    }
}
