/// <summary>
/// How a SmoothFollowData preset moves the camera.
/// </summary>
public enum CameraMotionType
{
    Follow
}
