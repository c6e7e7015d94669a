using System;
using Chimera.AssetManagement;
using Chimera.UI;
using TMPro;
using PELVAVIO.Shared;
using UnityEngine;
using UnityEngine.UI;

public class LoadingBarStateSetup {
    public string Tag;
    public string Label;
    public string AdditionalLabel;
    public LoadingBarState BarState;
    public int Priority;
    public float Progress;
    public Action ClickAction;

    /// <summary>
    /// Equality uses only Tag, so setups with different labels or progress but the same tag compare
    /// equal. GetHashCode is not overridden to match.
    /// </summary>
    public override bool Equals(object obj) {
        // If the object is null, they can't be equal
        if (obj == null) return false;

        // Check if both objects are of the same reference type
        var loadingBarStateSetup = obj as LoadingBarStateSetup;

        // If the cast fails or the other object is not of the same type, they are not equal
        if (loadingBarStateSetup == null) return false;

        // Compare the Tag fields for equality
        return loadingBarStateSetup.Tag == Tag;
    }

    /// <summary>
    /// Progress never goes backwards. For example, a stored 0.6 updated with 0.4 stays at 0.6.
    /// </summary>
    public LoadingBarStateSetup UpdateLoadingStateSetup(float progress, string loca) {
        Progress = Mathf.Max(progress, Progress);
        Label = loca;
        return this;
    }
    public LoadingBarStateSetup SetLoadingStateSetup(string tag, int priority, string message, float progress, string progressLabel) {
        Tag = tag;
        Priority = priority;
        Label = message;
        AdditionalLabel = progressLabel;
        Progress = progress;
        BarState = LoadingBarState.LoadingBar;
        return this;
    }

    /// <summary>
    /// Progress and a previous ClickAction are kept as they were. Only the fields assigned here
    /// change.
    /// </summary>
    public LoadingBarStateSetup SetErrorStateSetup(string tag, int priority, string errorLabel, string buttonLabel, Action onClickAction) {
        Tag = tag;
        Priority = priority;
        Label = errorLabel;
        AdditionalLabel = buttonLabel;
        BarState = LoadingBarState.ErrorButton;
        ClickAction = onClickAction;
        return this;
    }

    /// <summary>
    /// ClickAction and AdditionalLabel from an earlier state are left unchanged.
    /// </summary>
    public LoadingBarStateSetup SetErrorStateSetup(string tag, int priority, string errorLabel) {
        Tag = tag;
        Priority = priority;
        Label = errorLabel;
        BarState = LoadingBarState.ErrorText;
        return this;
    }
}
