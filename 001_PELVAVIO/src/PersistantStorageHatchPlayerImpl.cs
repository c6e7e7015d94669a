/*
 * Keeps the player's settings in Unity PlayerPrefs on the device. Each getter, setter and delete
 * passes straight through to PlayerPrefs with the same key. Init finishes at once, and the cloud
 * members do nothing: IsPushNeeded always answers false. Save writes PlayerPrefs out and then
 * reports to the caller.
 */
using System;
using System.Collections;
using PELVAVIO.Shared.vLatest.Interfaces;
using UnityEngine;

/// <summary>
/// Key-value storage of the player's settings on the device (PlayerPrefs). The cloud copy of the
/// sign-in SDK is not used here: nothing is ever pushed.
/// </summary>
public class PersistantStorageHatchPlayerImpl : IPersistentKeyValueStorage
{
    public IEnumerator Init()
    {
        // The enumerator ends without yielding, so a caller running it as a coroutine has nothing
        // to wait for.
        yield break;
    }

    public void Clear()
    {
        // PlayerPrefs holds every key of the application, so this wipes all of them, exactly as
        // DeleteAll does.
        PlayerPrefs.DeleteAll();
    }

    public void PushToCloud()
    {
    }

    public bool IsPushNeeded()
    {
        return false;
    }

    public void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    public void DeleteAll()
    {
        PlayerPrefs.DeleteAll();
    }

    public int GetInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public string GetString(string key, string defaultValue = "")
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public float GetFloat(string key, float defaultValue = 0f)
    {
        return PlayerPrefs.GetFloat(key, defaultValue);
    }

    public void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public void Save(Action<bool> callback)
    {
        PlayerPrefs.Save();
        // The callback may be null; when given, it always receives true, since PlayerPrefs.Save
        // reports no result here.
        if (callback != null)
        {
            callback(true);
        }
    }
}
