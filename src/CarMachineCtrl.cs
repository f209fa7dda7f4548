using UnityEngine;

/// <summary>
/// The bus cab: cockpit controls for the first-person camera, indicators, hazard lights and wipers.
/// </summary>
public class CarMachineCtrl : MonoBehaviour
{
    public GameObject cockpit;
    public bool leftFlash;
    public bool rightFlash;
    public bool doubleFlash;
    public bool swper;

    public void SetFristCamera()
    {
        cockpit.SetActive(true);
    }

    public void SetNoFristCamera()
    {
        cockpit.SetActive(false);
    }

    public void ToggleLeftFlash()
    {
        leftFlash = !leftFlash;
    }

    public void ToggleRightFlash()
    {
        rightFlash = !rightFlash;
    }

    public void ToggleDoubleFlash()
    {
        doubleFlash = !doubleFlash;
    }

    public void ToggleSwper()
    {
        swper = !swper;
    }
}
