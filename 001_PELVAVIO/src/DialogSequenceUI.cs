/*
 * Plays a scripted dialog sequence defined in balancing data. Each comma-separated entry is parsed
 * into a typed element, and m_messageIndex walks that list one step at a time. Show parses the
 * data and adds the UI state. StartAddUiStateTransition then renders both presenters, sets their
 * names, optionally loads a cutscene animator and runs the first element. OnContinueClicked
 * advances the index and runs the next element. Most non-dialog steps (tutorial panel, highlights,
 * map animation, prop refresh, item grant) call OnContinueClicked themselves, so runs of them
 * chain until a dialog line or the end. Past the end, the overlay, highlights and UI state are
 * removed, and RemoveUiStateCoroutine stops the presenter renders, re-shows the previous UI and
 * invokes the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Chimera.UI;
using TMPro;
using PELVAVIO.Client.GameDatas;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Bellanor.UI;
using Object = UnityEngine.Object;

public class DialogSequenceUI : BaseUIScene
{
  /// <summary>
  /// Left-side widgets, used whenever a dialog element is not marked as right; SetIcon, SetMessage,
  /// SetShouting and UpdateCharacter choose between the left and right sets through
  /// DialogSequenceElement.IsRight.
  /// </summary>
  [Header("Left")] [SerializeField]
  private RawImage m_leftPresenterImage;

  [SerializeField]
  private TextMeshProUGUI m_leftCharacterNameLabel;

  [SerializeField]
  private TextMeshProUGUI m_leftContentLabel;

  [SerializeField]
  private IconPlacementHandler m_leftContentIcon;

  [Header("Right")] 
  [SerializeField]
  private RawImage m_rightPresenterImage;

  [SerializeField]
  private TextMeshProUGUI m_rightCharacterNameLabel;

  [SerializeField]
  private TextMeshProUGUI m_rightContentLabel;

  [SerializeField]
  private IconPlacementHandler m_rightContentIcon;

  [Header("Tutorial")]
  [SerializeField]
  private Transform m_tutorialRoot;

  private string m_dialogId;
  /// <summary>
  /// Index into m_sequenceElements of the current step: Show resets it to 0, OnContinueClicked
  /// increments it, and a value equal to Count means the sequence has ended.
  /// </summary>
  private int m_messageIndex;

  private DialogSequenceBalancingData m_balancingData;
  /// <summary>
  /// Parsed steps in balancing order; Show refuses to continue when this is empty, so later code
  /// can read element 0 without a check.
  /// </summary>
  private List<SequenceElement> m_sequenceElements;
  
  /// <summary>
  /// Invoked last in RemoveUiStateCoroutine, after the dialog is hidden and the previous UI is
  /// shown again.
  /// </summary>
  private Action m_callback;

  /// <summary>
  /// UI child hidden when the dialog state is added; re-shown on removal only when m_showPreviousUI
  /// is true.
  /// </summary>
  private UIChild m_previousUIChild;

  private List<BaseUIElement> m_previousUIElements;

  private bool m_showPreviousUI;

  /// <summary>
  /// Guards DialogShowOverlay and DialogHideOverlay so the overlay is added and removed at most
  /// once per pairing.
  /// </summary>
  private bool m_overlayShown;

  public bool m_isOpen;

  /// <summary>
  /// Set by LoadMapAnimation from the cutscene object; ShowAnimation and SetMapAnimationState poll
  /// until it is non-null before firing triggers.
  /// </summary>
  private Animator m_mapAnimationAnimator;

  /// <summary>
  /// Tutorial panel currently shown; destroyed before a new one replaces it.
  /// </summary>
  private GameObject m_tutorialPanel;

  /// <summary>
  /// Set by SetData when the sequence holds any Animation or SetMapAnimationState entry; map UI is
  /// hidden in Show and restored when the sequence ends.
  /// </summary>
  private bool m_disableMapUI;

  private bool m_keepHotspots;

  /// <summary>
  /// Animators of the most recently rendered presenter on each side, filled by RenderPresenter and
  /// driven by ShowCharacterAnimation and StopCharacterAnimation.
  /// </summary>
  private Animator m_activeCharacterAnimatorLeft;
  private Animator m_activeCharacterAnimatorRight;

  [SerializeField]
  private Animator m_shoutBubbleLeft;

  [SerializeField]
  private Animator m_shoutBubbleRight;

  /// <summary>
  /// Objects moved under the dialog by HighlightComponents together with their original parents, so
  /// OnRemoveFinished can put them back.
  /// </summary>
  private List<TutorialHighlightInfo> m_activeTutorialHighlights = new List<TutorialHighlightInfo>();

  /// <summary>
  /// Runs as a RemoveFinished listener: each highlighted object goes back to its recorded parent
  /// with its world position kept, scale reset and local z zeroed. Its tutorial component is hidden
  /// when set, and its Hide trigger fires. The list is then cleared so the next sequence starts
  /// empty.
  /// </summary>
  private void OnRemoveFinished()
  {
    foreach (TutorialHighlightInfo highlight in m_activeTutorialHighlights)
    {
      GameObject highLightedObject = highlight.ObjectToHighlight;
      highLightedObject.transform.SetParent(highlight.OldParent, true);
      highLightedObject.transform.localScale = Vector3.one;
      highLightedObject.transform.localPosition = new Vector3(highLightedObject.transform.localPosition.x, highLightedObject.transform.localPosition.y, 0f);

      if (highlight.TutorialComponent != null)
      {
        highlight.TutorialComponent.Hide(true);
      }

      Animator objectToHighlightAnimator = highLightedObject.GetComponent<Animator>();
      // Each highlighted object must carry an Animator; HighlightComponents drives the same
      // component with Tutorial and Show.
      objectToHighlightAnimator.SetTrigger("Hide");
    }
    m_activeTutorialHighlights.Clear();
  }
  
  private void Start()
  {
    // Subscribing here ties highlight restoration to the end of this UI child's removal
    // transition.
    m_uiChild.RemoveFinished.AddListener(OnRemoveFinished);

    // Registration lets other code find this component through
    // MonoBehaviourRegistry.GetMonoBehaviour.
    MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
  }

  /// <summary>
  /// A null id, an unknown id or a sequence with no parsed steps returns early: no UI state is
  /// added and the callback is never invoked. Otherwise the state is reset for a fresh run starting
  /// at element 0.
  /// </summary>
  public void Show(string dialogId, Action callback, bool showPrevious = true, bool keepHotspots = false)
  {
    if (dialogId == null)
    {
      return;
    }

    m_dialogId = dialogId;
    m_callback = callback;
    m_messageIndex = 0;
    m_showPreviousUI = showPrevious;
    m_keepHotspots = keepHotspots;

    SetData(m_dialogId);

    if (m_balancingData == null || m_sequenceElements == null || m_sequenceElements.Count == 0)
    {
      return;
    }
    
    // m_disableMapUI was just recomputed by SetData, so the map UI is hidden only for sequences
    // that play map animations.
    if(m_disableMapUI)
    {
      SetMarkerAndHotspotVisibility(false);  
    }
    
    // Hosting the coroutine on m_UiRoot lets it run even if this object is still inactive, since
    // Unity cannot start coroutines on an inactive object.
    m_UiRoot.StartCoroutine(SetAnimatorValuesOnceEnabled());
    m_uiChild.AddUiState(gameObject.name);
  }

  /// <summary>
  /// The RightCharacter animator bool picks the speaking side; SwitchContentOnClick compares it
  /// against the next element's IsRight to tell a same-side line from a side change.
  /// </summary>
  public void SetCharacter(bool right)
  {
    anim.SetBool("RightCharacter", right);
  }

  /// <summary>
  /// Only elements naming a NewSpeaker change anything. The new presenter is rendered into its
  /// side's image, and the label uses the NewSpeakerLoca translation when given, otherwise a name
  /// derived by GetPresenterName.
  /// </summary>
  public void UpdateCharacter(DialogSequenceElement dialog)
  {
    if (string.IsNullOrEmpty(dialog.NewSpeaker))
    {
      return;
    }

    if (dialog.IsRight)
    {
      RenderPresenter(dialog.NewSpeaker, "DialogPresenterRight", m_rightPresenterImage);

      if (!string.IsNullOrEmpty(dialog.NewSpeakerLoca))
      {
        m_rightCharacterNameLabel.text = DIContainer.GetLocaService().Tr(dialog.NewSpeakerLoca);
      }
      else
      {
        m_rightCharacterNameLabel.text = GetPresenterName(dialog.NewSpeaker);  
      }
    }
    else
    {
      RenderPresenter(dialog.NewSpeaker, "DialogPresenterLeft", m_leftPresenterImage);

      if (!string.IsNullOrEmpty(dialog.NewSpeakerLoca))
      {
        m_leftCharacterNameLabel.text = DIContainer.GetLocaService().Tr(dialog.NewSpeakerLoca);
      }
      else
      {
        m_leftCharacterNameLabel.text = GetPresenterName(dialog.NewSpeaker);  
      }
    }
  }

  /// <summary>
  /// Only the current speaker's bubble is touched, so the other side's bubble keeps its last
  /// IsShouting value.
  /// </summary>
  public void SetShouting()
  {
    var dialog = m_sequenceElements[m_messageIndex] as DialogSequenceElement;
    if (dialog == null)
    {
      return;
    }
    if (dialog.IsRight)
    {
      m_shoutBubbleRight.SetBool("IsShouting", dialog.IsShouting);
    }
    else
    {
      m_shoutBubbleLeft.SetBool("IsShouting", dialog.IsShouting);
    }
  }

  /// <summary>
  /// Each entry has all spaces removed and is split on commas, with the first field naming the
  /// type. Example: "Dialog, intro, right, true" becomes [Dialog, intro, right, true], giving
  /// IsRight true, IsShouting true, Animation "Talk", and empty IconId, NewSpeaker and
  /// NewSpeakerLoca. Every type except PropStateRefresh reads content[1] unconditionally, so such
  /// entries need at least two fields.
  /// </summary>
  private void SetData(string dialogId)
  {
    m_balancingData = DIContainerBalancing.DialogSequenceBalancingDataProvider.GetBalancingData(dialogId);
    if (m_balancingData == null)
    {
      return;
    }

    // Reset per load so a flag from an earlier sequence does not carry over.
    m_disableMapUI = false;
    string[] content = null;
    m_sequenceElements = new List<SequenceElement>();
    
    foreach (string sequenceElement in m_balancingData.SequenceElements)
    {
      // Spaces are removed from the whole entry, including inside values such as ids.
      content = sequenceElement.Replace(" ", string.Empty).Split(',');

      if (content.Length == 0)
      {
        continue;
      }

      switch (content[0])
      {
        case "Dialog":
          var dialogSequenceElement = new DialogSequenceElement();
          dialogSequenceElement.SequenceType = content[0];
          dialogSequenceElement.LocaId = content[1];
          // Any side value other than "right", case-insensitively, and any missing value, puts the
          // line on the left.
          dialogSequenceElement.IsRight = content.Length > 2 ? content[2].ToLower().Equals("right") : false;
          dialogSequenceElement.IsShouting = content.Length > 3 ? content[3].ToLower().Equals("true") : false;
          dialogSequenceElement.Animation = content.Length > 4 ? content[4] : "Talk";
          dialogSequenceElement.IconId = content.Length > 5 ? content[5] : string.Empty;
          dialogSequenceElement.NewSpeaker = content.Length > 6 ? content[6] : string.Empty;
          dialogSequenceElement.NewSpeakerLoca = content.Length > 7 ? content[7] : string.Empty;
          m_sequenceElements.Add(dialogSequenceElement);
          break;
        case "Animation":
          var animationSequenceElement = new AnimationTriggerElement();
          animationSequenceElement.SequenceType = content[0];
          animationSequenceElement.TriggerName = content[1];
          animationSequenceElement.Delay = content.Length > 2 ? (float)Convert.ToDouble(content[2]) : 0;
          m_sequenceElements.Add(animationSequenceElement);
          m_disableMapUI = true;
          break;
        // Reuses AnimationTriggerElement; only SequenceType tells it apart from Animation when
        // OnContinueClicked dispatches.
        case "SetMapAnimationState":
          var setAnimationState = new AnimationTriggerElement();
          setAnimationState.SequenceType = content[0];
          setAnimationState.TriggerName = content[1];
          setAnimationState.Delay = content.Length > 2 ? (float)Convert.ToDouble(content[2]) : 0;
          m_sequenceElements.Add(setAnimationState);
          m_disableMapUI = true;
          break;
        case "TutorialHighlight":
          var tutorialHighLightElement = new TutorialHighLightElement();
          tutorialHighLightElement.SequenceType = content[0];
          tutorialHighLightElement.GameObjectTagToHighlight = content[1];

          // Optional fields absent from the entry keep the element's default values.
          if(content.Length > 2)
          {
            tutorialHighLightElement.HighlighterMarkerId = content[2];
          }
            
          if(content.Length > 3)
          {
            tutorialHighLightElement.HighlighterLocaId = content[3];
          }
            
          if(content.Length > 4)
          {
            tutorialHighLightElement.HighlighterAimDirection = content[4];
          }
            
          m_sequenceElements.Add(tutorialHighLightElement);
          break;
        case "Tutorial":
          var tutorialSequenceElement = new TutorialTriggerElement();
          tutorialSequenceElement.SequenceType = content[0];
          tutorialSequenceElement.TriggerName = content[1];
          // ShowTutorialPanel sets HasTutorialBoard true only when this is "Show", which is also
          // the default.
          tutorialSequenceElement.AnimatorProperty = content.Length > 2 ? content[2] : "Show";
          m_sequenceElements.Add(tutorialSequenceElement);
          break;
        case "AddItem":
          var addItemElement = new AddItemElement();
          addItemElement.SequenceType = content[0];
          addItemElement.itemName = content[1];
          m_sequenceElements.Add(addItemElement);
          break;
        case "PropStateRefresh":
          // Carries only its type; SetPropState reads everything it needs from
          // GameStateNavigation.
          var propStateSequenceElement = new SequenceElement();
          propStateSequenceElement.SequenceType = content[0];
          m_sequenceElements.Add(propStateSequenceElement);
          break;
        default:
          // Unknown types are logged and skipped, so they occupy no index in m_sequenceElements.
          DebugLog.Error(GetType(), "Unable to get the sequence type: " + content[0]);
          break;
      }
    }
  }

  /// <summary>
  /// Resolves the presenter id in order: "team_leader" is the player's first selected flocker,
  /// "cached_flocker" is the player's cached dialog flocker when one exists, then a flocker
  /// balancing id, then a pig balancing id. Asset ids get a "_UI" suffix. If nothing matches, an
  /// empty list is still passed to RenderContent. The last rendered object's Animator becomes the
  /// active animator for the side chosen by renderingType.
  /// </summary>
  private void RenderPresenter(string presenterId, string renderingType, RawImage target)
  {
    if (string.IsNullOrEmpty(presenterId) || target == null)
    {
      return;
    }

    PigBalancingData pigBalancingData;
    FlockerBalancingData flockerBalancingData;
    var itemsToBeRendered = new List<ContentNameAndModelPair>();

    string presenterName = presenterId;

    if (presenterId == "team_leader")
    {
      // Requires at least one selected flocker; index 0 is treated as the leader.
      int selectedTierId = DIContainer.Player.SelectedFlockerList[0];
      FlockerSharedGameData leaderFlocker = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory,
        selectedTierId);
      presenterName = leaderFlocker.BalancingData.NameId;
      itemsToBeRendered.Add(new ContentNameAndModelPair(leaderFlocker.BalancingData.AssetBaseId + "_UI",
        leaderFlocker));
    }
    else if (presenterId == "cached_flocker" && DIContainer.Player.CachedDialogFlocker != null)
    {
      itemsToBeRendered.Add(new ContentNameAndModelPair(DIContainer.Player.CachedDialogFlocker.BalancingData.AssetBaseId + "_UI",
        DIContainer.Player.CachedDialogFlocker));
    }
    else if (DIContainerBalancing.FlockerBalancingDataProvider.TryGetBalancingData(presenterName,
      out flockerBalancingData))
    {
      FlockerSharedGameData flockerData =
        new FlockerSharedGameData(presenterName, DIContainerBalancing.FlockerBalancingDataProvider);
      if (flockerData == null)
      {
        Debug.LogError("Unable to load FlockerSharedGameData for specified story presenter " + presenterName + "!");
        return;
      }

      itemsToBeRendered.Add(new ContentNameAndModelPair(flockerData.BalancingData.AssetBaseId + "_UI", flockerData));
    }
    else if (DIContainerBalancing.PigBalancingDataProvider.TryGetBalancingData(presenterName, out pigBalancingData))
    {
     var pigData = new PigGameData(pigBalancingData,
     new CombatParticipantSharedDataObject{NameId = pigBalancingData.NameId}
     ,0,1);
      if (pigData == null)
      {
        Debug.LogError("Unable to load FlockerSharedGameData for specified story presenter " + presenterName + "!");
        return;
      }

      itemsToBeRendered.Add(new ContentNameAndModelPair(pigData.BalancingData.CharacterAssetId + "_UI", pigData));
    }

    // renderingType doubles as the render slot key and, below, as the side selector:
    // "DialogPresenterRight" means right and any other value means left.
    m_uiChild.m_RenderTextureManager.RenderContent(renderingType, itemsToBeRendered, target);

    List<GameObject> renderedContent = m_uiChild.m_RenderTextureManager.GetRenderedContent(renderingType);
    if (renderedContent.Count == 0)
    {
      return;
    }

    // The last rendered object is taken as the newly rendered presenter.
    int index = renderedContent.Count - 1;

    if (renderingType == "DialogPresenterRight")
    {
      m_activeCharacterAnimatorRight = renderedContent[index].GetComponent<Animator>();
    }
    else
    {
      m_activeCharacterAnimatorLeft = renderedContent[index].GetComponent<Animator>();
    }
  }

  /// <summary>
  /// All three read the element at m_messageIndex, so the index must already point at the line
  /// being shown.
  /// </summary>
  public void SetContent()
  {
    SetIcon();
    SetMessage();
    SetShouting();
  }

  /// <summary>
  /// Initial names from the sequence's balancing data; a non-empty loca id takes precedence over a
  /// name derived from the presenter id.
  /// </summary>
  private void SetNames()
  {
    if (m_rightCharacterNameLabel != null)
    {
      if (string.IsNullOrEmpty(m_balancingData.PresenterRightLocaId))
      {
        m_rightCharacterNameLabel.text = GetPresenterName(m_balancingData.PresenterRightId);
      }
      else
      {
        m_rightCharacterNameLabel.text = DIContainer.GetLocaService().Tr(m_balancingData.PresenterRightLocaId);
      }
    }

    if (m_leftCharacterNameLabel != null)
    {
      if (string.IsNullOrEmpty(m_balancingData.PresenterLeftLocaId))
      {
        m_leftCharacterNameLabel.text = GetPresenterName(m_balancingData.PresenterLeftId);
      }
      else
      {
        m_leftCharacterNameLabel.text = DIContainer.GetLocaService().Tr(m_balancingData.PresenterLeftLocaId);
      }
    }
  }

  /// <summary>
  /// Builds a localization key ending in "_name". team_leader and cached_flocker use their
  /// flocker's LocaBaseId. Ids starting with "flocker" or "pig" map to their balancing loca id when
  /// found, and any other id is used as is. Example: "narrator" translates "narrator_name", and
  /// "cached_flocker" with no cached flocker falls through to "cached_flocker_name".
  /// </summary>
  private string GetPresenterName(string presenterName)
  {
    string locaId = presenterName;
    switch (presenterName)
    {
      case "team_leader":
        int selectedTierId = DIContainer.Player.SelectedFlockerList[0];
        FlockerSharedGameData leaderFlocker = FlockerSharedGameData.GetFlockerByUniqueId(DIContainer.Player.Inventory, selectedTierId);
        string pname = DIContainer.GetLocaService().Tr(leaderFlocker.BalancingData.LocaBaseId + "_name");
        return pname;
      case "cached_flocker":
        if (DIContainer.Player.CachedDialogFlocker != null)
        {
          string pname2 = DIContainer.GetLocaService().Tr(DIContainer.Player.CachedDialogFlocker.BalancingData.LocaBaseId + "_name");
          return pname2;
        }

        break;
      default:
        if (presenterName.StartsWith("flocker"))
        {
          FlockerBalancingData flockerData;
          if (DIContainerBalancing.FlockerBalancingDataProvider.TryGetBalancingData(presenterName, out flockerData))
          {
            locaId = flockerData.LocaBaseId;
          }
        }
        else
        {
          PigBalancingData pigData;
          if (presenterName.StartsWith("pig") && DIContainerBalancing.PigBalancingDataProvider.TryGetBalancingData(presenterName, out pigData))
          {
            locaId = pigData.LocaId;
          }
        }
        break;
    }

    return DIContainer.GetLocaService().Tr(locaId + "_name");
  }

  /// <summary>
  /// Hides the side's icon when the element has no IconId or the sprite provider returns no Sprite
  /// for the adjusted name; otherwise assigns the sprite and shows it.
  /// </summary>
  private void SetIcon()
  {
    DialogSequenceElement dialog = m_sequenceElements[m_messageIndex] as DialogSequenceElement;
    if (dialog == null)
    {
      return;
    }
    
    IconPlacementHandler contentIcon = dialog.IsRight ? m_rightContentIcon : m_leftContentIcon;
    if (contentIcon == null)
    {
      return;
    }

    if (string.IsNullOrEmpty(dialog.IconId))
    {
      contentIcon.gameObject.SetActive(false);
      return;
    }

    Sprite iconSprite =
      DIContainer.GetAssetProvider("AssetProviderSprites").GetObject(contentIcon.GetIconNameAdjustments(dialog.IconId)) as
        Sprite;

    if (iconSprite == null)
    {
      contentIcon.gameObject.SetActive(false);
    }
    else
    {
      contentIcon.SetIcon(iconSprite, null);
      contentIcon.gameObject.SetActive(true);
    }
  }

  private void SetMessage()
  {
    DialogSequenceElement dialog = m_sequenceElements[m_messageIndex] as DialogSequenceElement;
    if (dialog == null)
    {
      return;
    }
    
    TextMeshProUGUI messageText = dialog.IsRight ? m_rightContentLabel : m_leftContentLabel;
    if (messageText == null)
    {
      return;
    }

    messageText.text = DIContainer.GetLocaService().Tr(dialog.LocaId);

    // Check linecount after text was updated
    messageText.ForceMeshUpdate();
    // Example: a translation that wraps to three lines is aligned TopLeft, while a one-line text
    // stays centered in the bubble.
    messageText.alignment = (messageText.textInfo.lineCount > 1) ? TextAlignmentOptions.TopLeft : TextAlignmentOptions.Center;
  }

  /// <summary>
  /// The talking animation is stopped before the index moves, because StopCharacterAnimation reads
  /// the current element. Non-dialog steps run from here and mostly call back into this method, so
  /// one click can pass through several steps by recursion.
  /// </summary>
  public void OnContinueClicked()
  {
    StopCharacterAnimation();

    m_messageIndex++;
    if (m_messageIndex >= m_sequenceElements.Count)
    {
      // Highlight cleanup is hosted on the UIRoot found through the registry and is skipped when
      // none is registered.
      var uiRoot = MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>();
      if (uiRoot != null)
      {
        uiRoot.StartCoroutine(RemoveHighlights());
      }

      //remove dialog scene
      DialogHideOverlay();
      
      HideUIScene();
      
      if(m_disableMapUI)
      {
        SetMarkerAndHotspotVisibility(true);  
      }
      
      return;
    }

    if (m_sequenceElements[m_messageIndex].SequenceType == "Tutorial")
    {
      ShowTutorialPanel();
    }

    else if(m_sequenceElements[m_messageIndex].SequenceType == "TutorialHighlight")
    {
      HighlightComponents();
    }
    else if (m_sequenceElements[m_messageIndex].SequenceType == "Animation")
    {
      StartCoroutine(ShowAnimation());
    }
    else if (m_sequenceElements[m_messageIndex].SequenceType == "SetMapAnimationState")
    {
      StartCoroutine(SetMapAnimationState());
    }
    else if (m_sequenceElements[m_messageIndex].SequenceType == "PropStateRefresh")
    {
      SetPropState();
    }
    else if (m_sequenceElements[m_messageIndex].SequenceType == "AddItem")
    {
      AddItem();
    }
    else
    {
      DialogShowOverlay();
      StartCoroutine(SwitchContentOnClick());
    }
  }

  /// <summary>
  /// Finds every active object carrying the element's tag and reparents it under the dialog's UI
  /// child with its world position kept, then records the old parent. Its animator is switched into
  /// tutorial mode and shown, and the sequence advances at once. FindGameObjectsWithTag throws when
  /// the tag is not defined in the project.
  /// </summary>
  private void HighlightComponents()
  {
    SetOverlayState(true);
    
    TutorialHighLightElement tutorialHighLightInfo = m_sequenceElements[m_messageIndex] as TutorialHighLightElement;
    if (tutorialHighLightInfo == null)
    {
      return;
    }
    
    GameObject[] gameObjectsToHighlight = GameObject.FindGameObjectsWithTag(tutorialHighLightInfo.GameObjectTagToHighlight);

    foreach (var objectToHighlight in gameObjectsToHighlight)
    {
      Transform oldParent = objectToHighlight.transform.parent;
      
      objectToHighlight.transform.SetParent(m_uiChild.transform, true);
      objectToHighlight.transform.localScale = Vector3.one;
      objectToHighlight.transform.localPosition = new Vector3(objectToHighlight.transform.localPosition.x, objectToHighlight.transform.localPosition.y, 0f);

      Animator objectToHighlightAnimator = objectToHighlight.GetComponent<Animator>();
      objectToHighlightAnimator.SetBool("Tutorial", true);
      
      objectToHighlightAnimator.SetTrigger("Show");
      
      m_activeTutorialHighlights.Add(new TutorialHighlightInfo
      {
        ObjectToHighlight = objectToHighlight,
        OldParent = oldParent
      });
    }

    OnContinueClicked();
  }

  /// <summary>
  /// For every TutorialHighlight element, finds the tagged objects again and waits, one object at a
  /// time, until the "Updates" layer reaches Hidden, then clears the Tutorial bool. Objects without
  /// an Animator or without that layer are skipped.
  /// </summary>
  private IEnumerator RemoveHighlights()
  {
    foreach (SequenceElement element in m_sequenceElements)
    {
      if (element.SequenceType != "TutorialHighlight")
      {
        continue;
      }
      
      TutorialHighLightElement tutorialHighLightInfo = element as TutorialHighLightElement;
      if (tutorialHighLightInfo == null)
      {
        continue;
      }
    
      GameObject[] gameObjectsToHighlight = GameObject.FindGameObjectsWithTag(tutorialHighLightInfo.GameObjectTagToHighlight);

      foreach (var objectToHighlight in gameObjectsToHighlight)
      {
        Transform oldParent = objectToHighlight.transform.parent;
      
        objectToHighlight.transform.SetParent(oldParent, true);
        objectToHighlight.transform.localScale = Vector3.one;
        objectToHighlight.transform.localPosition = new Vector3(objectToHighlight.transform.localPosition.x, objectToHighlight.transform.localPosition.y, 0f);

        Animator objectToHighlightAnimator = objectToHighlight.GetComponent<Animator>();
        if (objectToHighlightAnimator == null)
        {
          continue;
        }
        
        var layerIndex = objectToHighlightAnimator.GetLayerIndex("Updates");
        if (layerIndex == -1)
        {
          continue;
        }

        while (!objectToHighlightAnimator.GetCurrentAnimatorStateInfo(layerIndex).IsName("Hidden"))
        {
          yield return null;
          
          // Unity's overloaded null check turns true once the animator is destroyed, which ends
          // the wait for that object.
          if (objectToHighlightAnimator == null)
          {
            break;
          }
        }
        if (objectToHighlightAnimator == null)
        {
          continue;
        }
        objectToHighlightAnimator.SetBool("Tutorial", false);
      }
    }
  }

  /// <summary>
  /// Replaces any previous panel with a new instance of the prefab that the tutorial asset provider
  /// returns for TriggerName, then advances at once. The panel stays visible through the following
  /// dialog lines until another Tutorial step replaces it.
  /// </summary>
  private void ShowTutorialPanel()
  {
    SetOverlayState(true);
    
    TutorialTriggerElement tutorialInfo = m_sequenceElements[m_messageIndex] as TutorialTriggerElement;
    if (tutorialInfo == null)
    {
      return;
    }

    if (m_tutorialPanel != null)
    {
      Destroy(m_tutorialPanel);
    }

    anim.SetBool("HasTutorialBoard", tutorialInfo.AnimatorProperty == "Show");
    
    m_tutorialPanel = Instantiate(DIContainer.GetAssetProvider("AssetProviderTutorialComponents")
      .GetObject(tutorialInfo.TriggerName)) as GameObject;
    
    if (m_tutorialPanel != null)
    {
      m_tutorialPanel.transform.SetParent(m_tutorialRoot, false);
    }

    OnContinueClicked();
  }

  /// <summary>
  /// On the same side, the bubble plays Continue unless this is element 0 or follows an Animation
  /// step (ShowAnimation has already hidden the bubble). The text is swapped once the Visibility
  /// layer is out of transition and at least halfway through its state. On a side change,
  /// RightCharacter flips instead. The bubble is then shown if hidden, and the speaker animation
  /// starts only after a bubble-visible state is reached.
  /// </summary>
  private IEnumerator SwitchContentOnClick()
  {
    DialogSequenceElement currentDialog = m_sequenceElements[m_messageIndex] as DialogSequenceElement;
    if (currentDialog == null)
    {
      yield break;
    }
    var layerIndex = anim.GetLayerIndex("Visibility");

    if (anim.GetBool("RightCharacter") == currentDialog.IsRight)
    {
      if (m_messageIndex != 0 && m_sequenceElements[m_messageIndex - 1].SequenceType != "Animation")
      {
        anim.SetTrigger("Continue");

        // One frame lets the animator take the trigger before its state is polled.
        yield return null;
        
        while (anim.IsInTransition(layerIndex) ||
               anim.GetCurrentAnimatorStateInfo(layerIndex).normalizedTime < 0.5f)
        {
          yield return null;
        }
      }

      // Character stays the same just update text
      UpdateCharacter(currentDialog);
      SetContent();
    }
    else
    {
      // Character changed
      UpdateCharacter(currentDialog);
      SetCharacter(currentDialog.IsRight);
      SetContent();
    }

    if (anim.GetCurrentAnimatorStateInfo(layerIndex).IsName("Hidden"))
    {
      anim.SetTrigger("Show");
    }

    yield return null;

    while (anim.GetCurrentAnimatorStateInfo(layerIndex).IsName("Hidden"))
    {
      yield return null;
    }

    while (!anim.GetCurrentAnimatorStateInfo(layerIndex).IsName("LeftBubble_Visible") &&
           !anim.GetCurrentAnimatorStateInfo(layerIndex).IsName("RightBubble_Visible"))
    {
      yield return null;
    }
    
    ShowCharacterAnimation();
  }

  /// <summary>
  /// Waits for the root's menu transition, hides and remembers the UI child of the current state,
  /// then adds the DialogSequence state without a transition animation.
  /// </summary>
  private IEnumerator ShowUISceneAfterTransition()
  {
    while (m_UiRoot.IsInTransition())
    {
      yield return null;
    }

    m_previousUIChild = m_UiRoot.GetUiChildForState(m_UiRoot.CurrentState);
    if (m_previousUIChild != null)
    {
      Animator anim = m_previousUIChild.GetComponent<Animator>();
      anim.SetTrigger("Hide");
    }

    //add dialog scene
    m_UiRoot.AddUiState("DialogSequence", string.Empty, MenuAnimationTransition.None);
  }

  private void HideUIScene()
  {
    //remove dialog scene
    m_uiChild.RemoveCurrentUiState();
  }
  
  /// <summary>
  /// Loads the map first when in Town and waits for the Map state. It then waits for
  /// LoadMapAnimation to supply the animator, so the sequence needs a CutsceneId. The dialog bubble
  /// and overlay are hidden, and the map animator is triggered with TriggerName. The step waits
  /// while base layer 0 stays in a state of that same name, so trigger and state must share it.
  /// </summary>
  private IEnumerator ShowAnimation()
  {
    ContentLoader contentLoader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
    
    if (contentLoader.m_GameStateNavigation.CurrentGameState == GameState.Town)
    {
      contentLoader.LoadMap();

      yield return new WaitUntil(() => contentLoader.m_GameStateNavigation.CurrentGameState == GameState.Map);   
    }
    
    while (m_mapAnimationAnimator == null)
    {
      yield return null;
    }
    
    // Set while the map animation plays and cleared only after the next step has been started.
    MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = true;
    AnimationTriggerElement animation = m_sequenceElements[m_messageIndex] as AnimationTriggerElement;

    DialogHideOverlay();
    if (!anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Visibility")).IsName("Hidden"))
    {
      anim.SetTrigger("Hide");
    }
    
    yield return null;
    
    while (!anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Visibility")).IsName("Hidden"))
    {
      yield return null;
    }
    
    m_mapAnimationAnimator.SetTrigger(animation.TriggerName);
    
    // Skips a frame so the trigger has moved the animator into its state before the wait checks
    // it.
    yield return null;
    
    while (m_mapAnimationAnimator != null && (m_mapAnimationAnimator.GetCurrentAnimatorStateInfo(0).IsName(animation.TriggerName)))
    {
      yield return null;
    }
    
    OnContinueClicked();
    
    MonoBehaviourRegistry.Instance.GetMonoBehaviour<UIRoot>().IsInMenuTransitionRunning = false;
  }
  
  /// <summary>
  /// Same map and animator preconditions as ShowAnimation, but it only fires the trigger and
  /// advances at once, without hiding the dialog or waiting for the animation.
  /// </summary>
  private IEnumerator SetMapAnimationState()
  {
    ContentLoader contentLoader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
    
    if (contentLoader.m_GameStateNavigation.CurrentGameState == GameState.Town)
    {
      contentLoader.LoadMap();

      yield return new WaitUntil(() => contentLoader.m_GameStateNavigation.CurrentGameState == GameState.Map);   
    }
    
    while (m_mapAnimationAnimator == null)
    {
      yield return null;
    }
    
    AnimationTriggerElement animation = m_sequenceElements[m_messageIndex] as AnimationTriggerElement;

    m_mapAnimationAnimator.SetTrigger(animation.TriggerName);
    
    OnContinueClicked();
  }

  public override void StartAddUiStateTransition(MenuAnimationTransition _eMenuTransition)
  {
    //Set to default state as other states would cause enter and exit animations to play again
    SetSubstate("Default");
    
    // Presenters and names are set from the sequence-level balancing data before the first element
    // runs; UpdateCharacter later overrides them per line.
    RenderPresenter(m_balancingData.PresenterLeftId, "DialogPresenterLeft", m_leftPresenterImage);
    RenderPresenter(m_balancingData.PresenterRightId, "DialogPresenterRight", m_rightPresenterImage);
    SetNames();
    
    // A cutscene is loaded whenever the id is not the empty string, so map-animation steps can
    // find m_mapAnimationAnimator.
    if (m_balancingData.CutsceneId != string.Empty)
    {
      StartCoroutine(LoadMapAnimation());
    }

    // m_sequenceElements is non-empty here because Show returns early otherwise; element 0 is
    // dispatched like OnContinueClicked dispatches later steps.
    if (m_sequenceElements[0].SequenceType == "Dialog")
    {
      SetContent();
      DialogSequenceElement dialogSequence = m_sequenceElements[0] as DialogSequenceElement;
      ShowCharacterAnimation();
    }
    else if (m_sequenceElements[0].SequenceType == "Tutorial")
    {
      ShowTutorialPanel();
    }

    else if (m_sequenceElements[0].SequenceType == "TutorialHighlight")
    {
      HighlightComponents();
    }
    else if (m_sequenceElements[0].SequenceType == "PropStateRefresh")
    {
      SetPropState();
    }
    else if (m_sequenceElements[0].SequenceType == "AddItem")
    {
      AddItem();
    }
    else if (m_sequenceElements[0].SequenceType == "Animation")
    {
      StartCoroutine(ShowAnimation());
    }
    else if (m_sequenceElements[m_messageIndex].SequenceType == "SetMapAnimationState")
    {
      StartCoroutine(SetMapAnimationState());
    }

    // Runs after the first element so the bubble appears with its content already set.
    StartCoroutine(AddUiStateCoroutine(_eMenuTransition));
  }

  /// <summary>
  /// Fires the element's Animation trigger ("Talk" unless the entry names another) on the current
  /// speaker's animator, when that side has one.
  /// </summary>
  private void ShowCharacterAnimation()
  {
    DialogSequenceElement dialog = m_sequenceElements[m_messageIndex] as DialogSequenceElement;
    if (dialog == null)
    {
      return;
    }
    
    if (dialog.IsRight && m_activeCharacterAnimatorRight != null)
    {
      m_activeCharacterAnimatorRight.SetTrigger(dialog.Animation);
    }
    else if (!dialog.IsRight && m_activeCharacterAnimatorLeft != null)
    {
      m_activeCharacterAnimatorLeft.SetTrigger(dialog.Animation);
    }
  }

  /// <summary>
  /// Must run before m_messageIndex is incremented, so the animator that gets Stop belongs to the
  /// line just finished.
  /// </summary>
  private void StopCharacterAnimation()
  {
    DialogSequenceElement dialog = m_sequenceElements[m_messageIndex] as DialogSequenceElement;
    if (dialog == null)
    {
      return;
    }
    
    if (dialog.IsRight && m_activeCharacterAnimatorRight != null)
    {
      m_activeCharacterAnimatorRight.ResetTrigger("Stop");
      m_activeCharacterAnimatorRight.SetTrigger("Stop");
    }
    else if (!dialog.IsRight && m_activeCharacterAnimatorLeft != null)
    {
      m_activeCharacterAnimatorLeft.ResetTrigger("Stop");
      m_activeCharacterAnimatorLeft.SetTrigger("Stop");
    }
  }

  private void SetOverlayState(bool state)
  { 
  }
  
  /// <summary>
  /// Only a first element of type Dialog or Tutorial shows the dialog. After one frame it adds the
  /// overlay, fires Show, enables m_impacter, and waits for a Visibility state tagged Visible.
  /// OnAddFinished is reported in every case, immediately when there is no animator controller.
  /// </summary>
  private IEnumerator AddUiStateCoroutine(MenuAnimationTransition menuTransition)
  {
    if (anim.runtimeAnimatorController != null)
    {
      if (m_sequenceElements[0].SequenceType == "Dialog" || m_sequenceElements[0].SequenceType == "Tutorial")
      {
        yield return null;
        
        DialogShowOverlay();

        anim.SetTrigger("Show");
        
        if (m_impacter != null)
        {
          m_impacter.enabled = true;  
        }
        
        while (!anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Visibility")).IsTag("Visible"))
        { 
          yield return null;
        }
      }
    }

    m_uiChild.OnAddFinished();
  }

  /// <summary>
  /// m_impacter is disabled before the hide animation starts.
  /// </summary>
  public override void StartRemoveUiStateTransition(MenuAnimationTransition _eMenuTransition)
  {
    if (m_impacter != null)
    {
      m_impacter.enabled = false;
    }
    
    StartCoroutine(RemoveUiStateCoroutine(_eMenuTransition));
  }

  /// <summary>
  /// Hides the dialog and waits for the Hidden state when there is a controller, then stops both
  /// presenter renders and reports removal. It resets the tutorial board flag, re-shows the
  /// previous UI if requested, and invokes the callback last, after the dialog is torn down.
  /// </summary>
  private IEnumerator RemoveUiStateCoroutine(MenuAnimationTransition menuTransition)
  {
    if (anim.runtimeAnimatorController != null)
    {
      anim.SetTrigger("Hide");
        
      while (!anim.GetCurrentAnimatorStateInfo(anim.GetLayerIndex("Visibility")).IsName("Hidden"))
      { 
        yield return null;
      }
    }
    m_uiChild.m_RenderTextureManager.StopRenderContent("DialogPresenterLeft");
    m_uiChild.m_RenderTextureManager.StopRenderContent("DialogPresenterRight");
    
    m_uiChild.OnRemoveFinished();

    anim.SetBool("HasTutorialBoard", false);

    if(m_showPreviousUI && m_previousUIChild != null)
    {
      Animator anim = m_previousUIChild.GetComponent<Animator>();
      anim.SetTrigger("Show");
    }
    
    
    if (m_callback != null)
    {
      m_callback();
    }

    SetOverlayState(false);
  }

  /// <summary>
  /// Animator parameters are set only once the animator is enabled and initialized; this polls each
  /// frame until then, and does nothing when the current element is not a dialog line.
  /// </summary>
  private IEnumerator SetAnimatorValuesOnceEnabled()
  {
    while (!anim.enabled || !anim.isInitialized)
    {
      yield return null;
    }

    DialogSequenceElement dialog = m_sequenceElements[m_messageIndex] as DialogSequenceElement;
    if (dialog == null)
    {
      yield break;
    }

    SetCharacter(dialog.IsRight);
    SetShouting();
  }

  /// <summary>
  /// Needs an object named exactly like CutsceneId. It is looked up first, and when it is absent
  /// the scene of that name is loaded additively and searched again. The object's Animator becomes
  /// m_mapAnimationAnimator, which unblocks the waiting map-animation steps.
  /// </summary>
  private IEnumerator LoadMapAnimation()
  {
    // Looked up now and again once the map has loaded; if present no additive scene load is made.
    GameObject mapAnimation = GameObject.Find(m_balancingData.CutsceneId);
    ContentLoader contentLoader = MonoBehaviourRegistry.Instance.GetMonoBehaviour<ContentLoader>();
    
    // Load the map first if the game is currently in the town
    if (contentLoader.m_GameStateNavigation.CurrentGameState == GameState.Town)
    {
      contentLoader.LoadMap();

      yield return new WaitUntil(() => contentLoader.m_GameStateNavigation.CurrentGameState == GameState.Map);   
      mapAnimation = GameObject.Find(m_balancingData.CutsceneId);
    }
    
    if (mapAnimation == null)
    {
      // The coroutine yields every frame until the additive scene load reports completion.
      AsyncOperation finish = SceneManager.LoadSceneAsync(m_balancingData.CutsceneId, LoadSceneMode.Additive);

      while (!finish.isDone)
      {
        yield return null;
      }

      if (mapAnimation == null)
      {
        mapAnimation = GameObject.Find(m_balancingData.CutsceneId);
      }
    }
    else
    {
      DebugLog.Error(GetType(), "Found the object because it was prespawned!");
    }

    if (mapAnimation == null)
    {
      DebugLog.Error(GetType(), "Could not load the map animation with ID: " + m_balancingData.CutsceneId);
      yield break;
    }
    
    m_mapAnimationAnimator = mapAnimation.GetComponent<Animator>();

    if (m_mapAnimationAnimator == null)
    {
      DebugLog.Error(GetType(), "There was no animator attached on the map");
      yield break;
    }
    
    DebugLog.Error(GetType(), "Finished loading scene");
  }

  /// <summary>
  /// Applies the island state that GameStateNavigation reports for the current props, then
  /// advances. A missing navigation, missing data or empty IslandStateId returns before
  /// OnContinueClicked, so the sequence stays on this step.
  /// </summary>
  public void SetPropState()
  {
    GameStateNavigation gameStateNavigation =
      MonoBehaviourRegistry.Instance.GetMonoBehaviour<GameStateNavigation>();

    if (gameStateNavigation == null)
    {
      DebugLog.Error(GetType(), "Unable to find the game state navigation");
      return;
    }

    MapAnimationBalancingData balancingData = gameStateNavigation.FindCurrentPropState();

    if (balancingData == null)
    {
      return;
    }

    string islandStateToSet = balancingData.IslandStateId;

    if (islandStateToSet == string.Empty)
    {
      return;
    }

    gameStateNavigation.SetPropStates(islandStateToSet);
    OnContinueClicked();
  }

  private void DialogShowOverlay()
  {
    if (m_overlayShown)
    {
      return;
    }

    m_overlayShown = true;
    // DialogHideOverlay removes it with the same name, value and tag.
    m_UiRoot.AddOverlay("TransparentOverlay", 10, "moose");
  }

  private void DialogHideOverlay()
  {
    if (!m_overlayShown)
    {
      return;
    }

    m_overlayShown = false;
    m_UiRoot.RemoveOverlay("TransparentOverlay", 10, "moose");
  }

  /// <summary>
  /// Does nothing without a MapUI; otherwise toggles the map UI and, unless m_keepHotspots is set,
  /// plays show or hide on every active ScoutTargetHotspotMarker found in the scene.
  /// </summary>
  public void SetMarkerAndHotspotVisibility(bool state)
  {
    MapUI mapUI = MonoBehaviourRegistry.Instance.GetMonoBehaviour<MapUI>();
    // Unity's bool conversion treats a destroyed MapUI as false as well.
    if (!mapUI)
    {
      return;
    }
    
    mapUI.SetMapUIShowState(state);
    
    if (!m_keepHotspots)
    {
      ScoutTargetHotspotMarker[] markers = Object.FindObjectsOfType<ScoutTargetHotspotMarker>();
      for (int i = 0; i < markers.Length; i++)
      {
        if (state)
        {
          markers[i].PlayShow();
        }
        else
        {
          markers[i].PlayHide();
        }
      }  
    }
  }

  /// <summary>
  /// itemName is sent to the server as a shop offer id; the sequence advances from
  /// EvaluateBuyOfferOnServer.
  /// </summary>
  private void AddItem()
  {
    AddItemElement itemElement = m_sequenceElements[m_messageIndex] as AddItemElement;
    if (itemElement == null)
    {
      return;
    }

    StartCoroutine(EvaluateBuyOfferOnServer(itemElement.itemName));
  }

  /// <summary>
  /// Returns without advancing while another server request holds the global flag. Otherwise it
  /// sends the purchase and polls each frame until the callback delivers a result. General server
  /// errors are checked first, then the offer-specific error. Changes are applied to the local
  /// player only on success, but the sequence advances either way.
  /// </summary>
  private IEnumerator EvaluateBuyOfferOnServer(string offer)
  {
    if (DIContainerWeb.IsRequestRunningOnServer)
    {
      yield break;
    }

    DIContainerWeb.IsRequestRunningOnServer = true;

    BuyShopOfferSharedDataObject buyOfferObject = null;
    DIContainerWeb.LogicLayer.BuyOfferFromShop(offer, o => { buyOfferObject = o; });

    while (buyOfferObject == null)
    {
      yield return null;
    }

    // A false result here skips the offer-error switch, so the flag is released and nothing is
    // applied.
    var succesfull = DIContainerWeb.GetAndHandleServerErrors(buyOfferObject.ServerError);
    if (succesfull)
    {
      switch (buyOfferObject.Error)
      {
        case BuyShopOfferError.None:
          break;
        case BuyShopOfferError.BalancingMissing:
          DIContainer.Logger.Log(GetType(), "Buy failed balancing missing");
          succesfull = false;
          break;
        case BuyShopOfferError.OfferNotShowable:
          DIContainer.Logger.Log(GetType(), "Buy failed not show-able");
          succesfull = false;
          break;
        case BuyShopOfferError.OfferNotBuyable:
          DIContainer.Logger.Log(GetType(), "Buy failed not buy-able");
          succesfull = false;
          break;
        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    DIContainerWeb.IsRequestRunningOnServer = false;

    if (succesfull)
    {
      // Apply changes on client side
      buyOfferObject.ApplyChangesOnPlayer(DIContainer.Player, DIContainerLogic.InventoryService, DIContainer.TimingService, DIContainerBalancing.QuestBalancingDataProvider, DIContainerBalancing.TaskBalancingDataProvider);
    }
    
    OnContinueClicked();
  }
}
