/*
 * Contract for a persistent, string-keyed store of int, string and float values, with a cloud push
 * and a save. Init returns an IEnumerator, so it can be stepped as a coroutine. The getters take a
 * default value that is 0, an empty string or 0f when omitted. Save reports its outcome through a
 * bool callback.
 */
using System;
using System.Collections;

namespace PELVAVIO.Shared.vLatest.Interfaces
{
    public interface IPersistentKeyValueStorage
    {
        IEnumerator Init();
        void Clear();
        void PushToCloud();
        bool IsPushNeeded();
        void DeleteKey(string key);
        void DeleteAll();
        int GetInt(string key, int defaultValue = 0);
        string GetString(string key, string defaultValue = "");
        float GetFloat(string key, float defaultValue = 0f);
        void SetInt(string key, int value);
        void SetString(string key, string value);
        void SetFloat(string key, float value);
        bool HasKey(string key);

        void Save(Action<bool> callback);
    }
}
