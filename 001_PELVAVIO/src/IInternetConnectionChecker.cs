using System;

/// <summary>
/// Checks if the device has an internet connection.
/// </summary>
public interface IInternetConnectionChecker
{
    /// <summary>
    /// Checks if the device has an internet connection.
    /// </summary>
    /// <param name="isAvailableCallback">Callback which provides if the internet connection is available.</param>
    void CheckInternetConnection(Action<bool> isAvailableCallback);
}
