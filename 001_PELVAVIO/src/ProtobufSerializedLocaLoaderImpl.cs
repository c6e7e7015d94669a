using System;
using System.Collections;
using System.Collections.Generic;
using Bellanor.AssetManagement;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.SharedDataObjects;
using UnityEngine;

/// <summary>
/// Reads the texts of one language from a loca asset: a SerializedLocalizedTextsSharedDataObject
/// (LanguageId and the texts by key) written with the loca serializer. Injected assets are looked
/// at first, by their LanguageId; else the resource ResourceFolder + "loca_" + language is read.
/// </summary>
public class ProtobufSerializedLocaLoaderImpl : ILocaLoader
{
    public const string ResourceFolder = "Loca/";
    public const string AssetNamePrefix = "loca_";

    private ISerializer m_serializer;
    private readonly List<UnityTextObject> m_injectedAssets = new List<UnityTextObject>();

    public event Action<string> LocaChanged;

    public bool IsAsynch
    {
        get { return false; }
    }

    public ProtobufSerializedLocaLoaderImpl Init(ISerializer serializer)
    {
        m_serializer = serializer;
        return this;
    }

    public ILocaLoader InjectLocaAsset(List<UnityTextObject> textAsset)
    {
        if (textAsset != null)
        {
            m_injectedAssets.InsertRange(0, textAsset);
        }
        return this;
    }

    /// <summary>
    /// The texts of the language, or null when no loca asset holds that language.
    /// </summary>
    public Dictionary<string, string> Load(string language)
    {
        foreach (UnityTextObject asset in m_injectedAssets)
        {
            SerializedLocalizedTextsSharedDataObject texts = Read(asset != null ? asset.Data : null);
            if (texts != null && texts.LanguageId == language)
            {
                return Loaded(language, texts);
            }
        }

        TextAsset resource = Resources.Load(ResourceFolder + AssetNamePrefix + language) as TextAsset;
        if (resource != null)
        {
            SerializedLocalizedTextsSharedDataObject texts = Read(resource.bytes);
            if (texts != null)
            {
                return Loaded(language, texts);
            }
        }

        return null;
    }

    public IEnumerator LoadAsync(string language, Action<Dictionary<string, string>> onFinished)
    {
        yield return null;
        Dictionary<string, string> texts = Load(language);
        if (onFinished != null)
        {
            onFinished(texts);
        }
    }

    private SerializedLocalizedTextsSharedDataObject Read(byte[] data)
    {
        if (data == null)
        {
            return null;
        }
        return m_serializer.DeserializeFromBytes<SerializedLocalizedTextsSharedDataObject>(data);
    }

    private Dictionary<string, string> Loaded(string language, SerializedLocalizedTextsSharedDataObject texts)
    {
        if (LocaChanged != null)
        {
            LocaChanged(language);
        }
        return texts.Texts ?? new Dictionary<string, string>();
    }
}
