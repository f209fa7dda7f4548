/*
 * Attaches a camera name string to a GameObject, editable in the Inspector.
 */
using UnityEngine;

public class CarCameraButton : MonoBehaviour {
    public string cameraName;
}
