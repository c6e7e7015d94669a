/// <summary>
/// Answers device questions such as low spec, support, a 30 FPS cap and aspect ratio.
/// </summary>
public interface IDeviceCompatibilityService
{
    bool IsLowSpecDevice();
    bool IsThisDeviceSupported();
    bool IsInputAccuracyCriticalDevice();
    bool Use30FPSCap();
    bool HasAspectRatio(AspectRatioType aspectRatioType);
    bool IsMemoryIndependentDevice();
}
