// Stand-in for Vuforia's CameraDevice, the phone's camera: it keeps which camera runs and whether the torch is on,
// and prints it.
using System;

namespace Vuforia
{
    public class CameraDevice
    {
        public enum CameraDirection
        {
            CAMERA_BACK,
            CAMERA_FRONT
        }

        public static readonly CameraDevice Instance = new CameraDevice();
        public CameraDirection direction = CameraDirection.CAMERA_BACK;
        public bool torch;

        public bool Init(CameraDirection cameraDirection)
        {
            direction = cameraDirection;
            return true;
        }

        public bool Deinit()
        {
            return true;
        }

        public bool Start()
        {
            Console.WriteLine("CameraDevice: " + direction + " camera runs");
            return true;
        }

        public bool Stop()
        {
            return true;
        }

        public bool SetFlashTorchMode(bool on)
        {
            torch = on;
            Console.WriteLine("CameraDevice: torch " + (on ? "on" : "off"));
            return true;
        }
    }
}
