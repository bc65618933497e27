// Stand-in for the car-controller asset's camera and settings (not to be had): the members the play screen uses.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public enum CameraMode { Behind, Driver, Top }

    public CameraMode cameraMode;
    public float height, LocalHeight;

    public void ChangeCamera() => cameraMode = (CameraMode)(((int)cameraMode + 1) % 3);
}

public class RCC_Settings
{
    public static RCC_Settings Instance { get; internal set; } = new RCC_Settings();

    public bool useSteeringWheelForSteering, useAccelerometerForSteering;
}
