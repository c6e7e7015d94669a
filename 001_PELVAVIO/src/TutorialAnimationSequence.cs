/*
 * Data classes for the steps of a tutorial sequence. Each step extends `SequenceElement`, whose
 * `SequenceType` string names the kind of step. The subclasses add the fields that kind needs:
 * dialog text and speaker settings, animator trigger names with a delay or property, highlight
 * target and marker data, a camera destination, or an item name. `TutorialHighlightInfo` holds
 * per-object highlight state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SequenceElement
{
    public string SequenceType;
}

public class DialogSequenceElement : SequenceElement
{
    public string LocaId { get; set; }
    public string IconId { get; set; }
    public bool IsRight { get; set; }
    public bool IsShouting { get; set; }
    public string Animation { get; set; }
    public string NewSpeaker { get; set; }
    public string NewSpeakerLoca { get; set; }
}
public class AnimationTriggerElement : SequenceElement
{
    public string TriggerName { get; set; }
    public float Delay { get; set; }
}

public class TutorialTriggerElement : SequenceElement
{
    public string TriggerName { get; set; }
    public string AnimatorProperty { get; set; }
}

/// <summary>
/// State for one highlighted object: the object itself, the transform recorded as `OldParent`,
/// whether it is highlighted, and its `TutorialComponent`.
/// </summary>
public class TutorialHighlightInfo
{
    public GameObject ObjectToHighlight { get; set; }
    public Transform OldParent { get; set; }
    public bool IsHighlighted { get; set; }
    public TutorialComponent TutorialComponent { get; set; }
}

public class TutorialHighLightElement : SequenceElement
{
    public string TriggerName { get; set; }
    public string GameObjectTagToHighlight { get; set; }
    public string HighlighterMarkerId { get; set; }
    public string HighlighterLocaId { get; set; }
    public string HighlighterAimDirection { get; set; }
    private List<string> m_gameObjectsToHighlight = new List<string>();
}

public class CameraMoveElement : SequenceElement
{
    public Vector3 Destination;
}

public class AddItemElement : SequenceElement
{
    public string itemName;
}
