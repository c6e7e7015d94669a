using System;
using UnityEngine;

/// <summary>
/// The client's versions, read once from the text resource "Versions": one "Name=Value" per line
/// (StoreVersion, ServerApiVersion). A version the resource does not give stays empty.
/// </summary>
public class VersionLoader
{
    public const string ResourcePath = "Versions";

    public string StoreVersion { get; private set; }

    public string ServerApiVersion { get; private set; }

    public VersionLoader()
    {
        StoreVersion = string.Empty;
        ServerApiVersion = string.Empty;

        TextAsset versions = Resources.Load(ResourcePath) as TextAsset;
        if (versions == null)
        {
            return;
        }

        foreach (string line in versions.text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
        {
            int separator = line.IndexOf('=');
            if (separator <= 0)
            {
                continue;
            }

            string name = line.Substring(0, separator).Trim();
            string value = line.Substring(separator + 1).Trim();
            if (name == "StoreVersion")
            {
                StoreVersion = value;
            }
            else if (name == "ServerApiVersion")
            {
                ServerApiVersion = value;
            }
        }
    }
}
