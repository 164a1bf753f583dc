namespace GameEngine.Cameras
{
    /// <summary>
    /// An effect that CameraManager updates each frame, after the active camera.
    /// </summary>
    public class HFCameraEffect : HFEffect
    {
    }
}
