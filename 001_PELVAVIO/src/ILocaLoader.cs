using System;
using System.Collections;
using System.Collections.Generic;
using Chimera.AssetManagement;
using UnityEngine;
using Bellanor.AssetManagement;

public interface ILocaLoader
{
    event Action<string> LocaChanged;

	/// <summary>
	/// Load returns the table directly; LoadAsync passes it to onFinished when loading is done.
	/// </summary>
	Dictionary<string,string> Load(string language);
	IEnumerator LoadAsync(string language, Action<Dictionary<string, string>> onFinished);

    /// <summary>
    /// Injects a list of assets. These assets will have priority over resources bundle over web.
    /// </summary>
    /// <param name="textAsset">List of all assets.</param>
    ILocaLoader InjectLocaAsset(List<UnityTextObject> textAsset);

	bool IsAsynch { get; }
}
