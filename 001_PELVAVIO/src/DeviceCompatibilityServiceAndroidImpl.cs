/*
 * Reports device capabilities from two live readings. SystemInfo.systemMemorySize decides low
 * spec, and with it the 30 FPS cap and memory independence, which are its plain and its inverted
 * value. Screen width and height decide the aspect ratio.
 */
using UnityEngine;

/// <summary>
/// Device facts for Android: every device is supported; low spec means little memory, and the
/// aspect ratio comes from the screen size.
/// </summary>
public class DeviceCompatibilityServiceAndroidImpl : IDeviceCompatibilityService
{
    /// <summary>
    /// In megabytes, as Unity reports system memory; a device with exactly 1536 is not low spec.
    /// </summary>
    private const int LowSpecMemoryMegabytes = 1536;

    public bool IsLowSpecDevice()
    {
        return SystemInfo.systemMemorySize < LowSpecMemoryMegabytes;
    }

    public bool IsThisDeviceSupported()
    {
        return true;
    }

    public bool IsInputAccuracyCriticalDevice()
    {
        return false;
    }

    public bool Use30FPSCap()
    {
        return IsLowSpecDevice();
    }

    public bool HasAspectRatio(AspectRatioType aspectRatioType)
    {
        return GetAspectRatio() == aspectRatioType;
    }

    public bool IsMemoryIndependentDevice()
    {
        return !IsLowSpecDevice();
    }

    private static AspectRatioType GetAspectRatio()
    {
        int longSide = Mathf.Max(Screen.width, Screen.height);
        int shortSide = Mathf.Min(Screen.width, Screen.height);
        // A zero size would divide by zero, so it gives Unkown instead.
        if (shortSide <= 0)
        {
            return AspectRatioType.Unkown;
        }

        // For example, 1080x2340 gives about 2.17 and matches no case, giving Unkown; 1200x1920
        // gives 1.6, the 16:10 case. The three windows do not overlap, so the order of the checks
        // does not matter.
        float ratio = (float)longSide / shortSide;
        if (Mathf.Abs(ratio - 4f / 3f) < 0.05f)
        {
            return AspectRatioType.Ratio4to3;
        }
        if (Mathf.Abs(ratio - 16f / 10f) < 0.05f)
        {
            return AspectRatioType.Ratio16to10;
        }
        if (Mathf.Abs(ratio - 16f / 9f) < 0.05f)
        {
            return AspectRatioType.Ratio16to9;
        }
        return AspectRatioType.Unkown;
    }
}
