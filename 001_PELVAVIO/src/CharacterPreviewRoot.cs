/*
 * Builds a debug preview scene: Awake pulls flocker, pig and arena-prop prefabs out of asset
 * providers into lists, then OnGUI draws immediate-mode buttons to pick a category, pick an entry
 * and spawn it under m_spawnRoot. Flockers and pigs can also spawn a paired "_UI" prefab under
 * m_spawnRTRoot, and every animator parameter change made in the side panel is mirrored onto that
 * second copy. The spawn lists and m_currentListDisplayList share the same order, so a clicked
 * button index selects the prefab directly. Awake must run the loaders before the providers are
 * destroyed.
 */
using System.Collections.Generic;
using Chimera.AssetManagement;
using PELVAVIO.Client;
using PELVAVIO.Client.AssetManagement;
using UnityEngine;
using PELVAVIO.Shared.vLatest.SharedGameData;
using UnityEngine.UI;
using System;

public class CharacterPreviewRoot : MonoBehaviour
{
    [SerializeField]
    private RenderTextureManager m_renderTextureManager;
    [SerializeField]
    private Transform m_characterRoot;
    /// <summary>
    /// Must exist on this same GameObject, because Awake calls into it straight away.
    /// </summary>
    private AssetManager m_assetManager;

    /// <summary>
    /// The one spawned preview instance; each load destroys the previous one before replacing it,
    /// and the parameter panel and shadow toggle act on it.
    /// </summary>
    public GameObject m_currentModel;
    /// <summary>
    /// Second copy built from the matching "_UI" prefab under m_spawnRTRoot; null when the chosen
    /// entry has no such prefab, and the parameter panel then drives only m_currentModel.
    /// </summary>
    public GameObject m_currentRTModel;

    public Transform m_spawnRoot;
    public Transform m_spawnRTRoot;

    SpawnType m_currentSpawnType;

    /// <summary>
    /// Names shown as buttons by DisplayList; rebuilt from one spawn list whenever a category
    /// opens, so position i names entry i of that list.
    /// </summary>
    List<string> m_currentListDisplayList = new List<string>();

    /// <summary>
    /// m_flockerList and m_flockerUIList grow together, so index i in one pairs with index i in the
    /// other; a UI slot holds null when no "_UI" prefab was found.
    /// </summary>
    List<GameObject> m_flockerList = new List<GameObject>();
    List<GameObject> m_flockerUIList = new List<GameObject>();

    /// <summary>
    /// Same index pairing as the flocker lists, for pigs.
    /// </summary>
    List<GameObject> m_pigList = new List<GameObject>();
    List<GameObject> m_pigUIList = new List<GameObject>();

    /// <summary>
    /// Props keep no UI pair list.
    /// </summary>
    List<GameObject> m_propList = new List<GameObject>();

    /// <summary>
    /// Holds a SpawnType cast to int naming the open submenu; SpawnType.None hides every submenu,
    /// and the switch at the end of OnGUI picks the menu to draw from it.
    /// </summary>
    int m_menuMainCategory = (int)SpawnType.None;
    /// <summary>
    /// Reported through IsParamaterMenuOpen; OnGUI sets it true whenever a model exists, even if
    /// that model has no Animator.
    /// </summary>
    bool m_parameterMenuOpen;
    /// <summary>
    /// Starts true in Awake; the toggle button flips it, and the pig and prop loaders read it for
    /// each new instance.
    /// </summary>
    bool m_useDynamicShadows;

    void Awake()
    {
        // AssetManager.Awake is called by hand so the manager is set up before LoadDisplayAssets
        // queries providers, whatever order Unity runs the two components' Awake methods in.
        m_assetManager = this.gameObject.GetComponent<AssetManager>();
        m_assetManager.Awake();

        m_currentSpawnType = SpawnType.None;

        LoadDisplayAssets();
        // Teardown comes only after loading because the loaders query the providers; the later
        // menu code reads only the filled lists.
        m_assetManager.DestroyAssetProviders();

        m_parameterMenuOpen = false;
        m_useDynamicShadows = true;
    }

    void LoadDisplayAssets()
    {
        LoadFlockerAssets();
        LoadPigAssets();
        LoadPropAssets();
    }

    /// <summary>
    /// Merges every active provider that names AssetProviderFlockers as its merge target into that
    /// provider, then walks the combined entry list and keeps each non-UI entry that resolves to a
    /// GameObject, paired with its optional "_UI" sibling.
    /// </summary>
    void LoadFlockerAssets()
    {
        var assetProvider = DIContainer.GetAssetProvider("AssetProviderFlockers");
        var assetList2 = assetProvider.m_AssetInfos;

        // The merged providers' entries are appended to assetList2 so the loop below visits them
        // as well.
        foreach (var item in DIContainer.GetAllActiveAssetProviders())
        {
            if (item.m_AssetProviderToMergeWith == "AssetProviderFlockers")
            {
                assetList2.AddRange(item.m_AssetInfos);
                assetProvider.MergeAssetProviders(item);
            }
        }

        foreach (var item in assetList2)
        {
            string itemName = item.NameId;
            // Takes the last two characters, or the whole name when it is shorter than two;
            // "flocker_red_UI" gives "UI" and is skipped, because UI entries are reached through
            // their base entry's name plus "_UI" instead.
            string itemNameEnd = itemName.Substring(Math.Max(0, itemName.Length - 2));
            if (itemNameEnd == "UI")
                continue;

            string itemName_UI = itemName + "_UI";

            GameObject gameObject = DIContainer.GetAssetProvider("AssetProviderFlockers").GetObject(itemName) as GameObject;
            // The UI lookup may yield null; it is stored anyway so both lists keep the same length
            // and order.
            GameObject gameObject_UI = DIContainer.GetAssetProvider("AssetProviderFlockers").GetObject(itemName_UI) as GameObject;

            // Entries that don't resolve to a GameObject are left out of both lists together,
            // keeping the index pairing intact.
            if (gameObject != null)
            {
                m_flockerList.Add(gameObject);
                m_flockerUIList.Add(gameObject_UI);
            }
        }
    }

    /// <summary>
    /// Same merge-and-pair procedure as LoadFlockerAssets, applied to AssetProviderPigs.
    /// </summary>
    void LoadPigAssets()
    {
        var assetProvider = DIContainer.GetAssetProvider("AssetProviderPigs");
        var assetList2 = assetProvider.m_AssetInfos;

        foreach (var item in DIContainer.GetAllActiveAssetProviders())
        {
            if (item.m_AssetProviderToMergeWith == "AssetProviderPigs")
            {
                assetList2.AddRange(item.m_AssetInfos);
                assetProvider.MergeAssetProviders(item);
            }
        }

        foreach (var item in assetList2)
        {
            string itemName = item.NameId;
            string itemNameEnd = itemName.Substring(Math.Max(0, itemName.Length - 2));
            if (itemNameEnd == "UI")
                continue;
            string itemName_UI = itemName + "_UI";

            GameObject gameObject =
                DIContainer.GetAssetProvider("AssetProviderPigs").GetObject(itemName) as GameObject;
            GameObject gameObject_UI =
                DIContainer.GetAssetProvider("AssetProviderPigs").GetObject(itemName_UI) as GameObject;

            if (gameObject != null)
            {
                m_pigList.Add(gameObject);
                m_pigUIList.Add(gameObject_UI);
            }
        }
    }

    /// <summary>
    /// Props are read from AssetProviderArenaProps alone, with no merging and no "_UI" pair, though
    /// names ending in "UI" are still skipped.
    /// </summary>
    void LoadPropAssets()
    {
        foreach (var item in DIContainer.GetAssetProvider("AssetProviderArenaProps").m_AssetInfos)
        {
            string itemName = item.NameId;
            string itemNameEnd = itemName.Substring(Math.Max(0, itemName.Length - 2));
            if (itemNameEnd == "UI")
                continue;

            GameObject gameObject =
                DIContainer.GetAssetProvider("AssetProviderArenaProps").GetObject(itemName) as GameObject;
            if (gameObject != null)
                m_propList.Add(gameObject);
        }
    }

    public void ClearAssets()
    {

    }

    void OnGUI()
    {
        // The top row runs left to right at x 10, 185, 360 and 535 in steps of 175; the shadow
        // button is 170 wide, 20 wider than the others.
        var itemRect = new Rect(10.0f, 10.0f, 150, 40f);
        if (DebugUI.ScalingButton(ref itemRect, "Load Flocker", false, false))
        {
            // Each category button toggles. Opening rebuilds m_currentListDisplayList from that
            // category's list, and pressing it again while open sets None and hides the submenu.
            // Opening another category replaces the names, so only one submenu shows at a time.
            if (m_menuMainCategory != (int)SpawnType.Flocker)
            {
                m_currentListDisplayList.Clear();
                foreach (var item in m_flockerList)
                    m_currentListDisplayList.Add(item.name);

                m_menuMainCategory = (int)SpawnType.Flocker;
            }
            else
            {
                m_menuMainCategory = (int)SpawnType.None;
            }
        }

        itemRect.x += 175;

        if (DebugUI.ScalingButton(ref itemRect, "Load Pig", false, false))
        {
            if (m_menuMainCategory != (int)SpawnType.Pig)
            {
                m_currentListDisplayList.Clear();
                foreach (var item in m_pigList)
                    m_currentListDisplayList.Add(item.name);

                m_menuMainCategory = (int)SpawnType.Pig;
            }
            else
            {
                m_menuMainCategory = (int)SpawnType.None;
            }
        }

        itemRect.x += 175;

        if (DebugUI.ScalingButton(ref itemRect, "Load Prop", false, false))
        {
            if (m_menuMainCategory != (int)SpawnType.Prop)
            {
                m_currentListDisplayList.Clear();
                foreach (var item in m_propList)
                    m_currentListDisplayList.Add(item.name);

                m_menuMainCategory = (int)SpawnType.Prop;
            }
            else
            {
                m_menuMainCategory = (int)SpawnType.None;
            }
        }

        itemRect.x += 175;
        itemRect.width += 20;

        // Only one of the two labelled buttons is drawn per frame, chosen by the current flag;
        // pressing it flips the flag and, if the current model carries a ShadowManager, switches
        // its shadow type at once.
        if (m_useDynamicShadows == true)
        {
            if (DebugUI.ScalingButton(ref itemRect, "Dynamic Shadows: ON", false, false))
            {
                m_useDynamicShadows = false;

                if (m_currentModel != null && m_currentModel.GetComponent<ShadowManager>() != null)
                {
                    m_currentModel.GetComponent<ShadowManager>()._shadowType = ShadowManager.ShadowType.StaticShadow;
                }
            }
        }
        else
        {
            if (DebugUI.ScalingButton(ref itemRect, "Dynamic Shadows: OFF", false, false))
            {
                m_useDynamicShadows = true;

                if (m_currentModel != null && m_currentModel.GetComponent<ShadowManager>() != null)
                {
                    m_currentModel.GetComponent<ShadowManager>()._shadowType = ShadowManager.ShadowType.DynamicShadow;
                }
            }
        }

        // A model without an Animator still counts as an open parameter menu but gets no panel.
        if (m_currentModel != null)
        {
            Animator targetAnimator = m_currentModel.GetComponent<Animator>();
            Animator targetAnimatorRT = null;

            if (m_currentRTModel != null)
            {
                targetAnimatorRT = m_currentRTModel.GetComponent<Animator>();
            }

            m_parameterMenuOpen = true;
            if (targetAnimator)
            {
                GUIStyle guistyle = new GUIStyle();
                guistyle.normal.textColor = Color.white;
                guistyle.hover.textColor = Color.white;
                guistyle.alignment = TextAnchor.MiddleCenter;

                Rect itemRectEvents = itemRect;
                // The panel column sits 200 from the right screen edge, starting 20 below the top
                // row; its background box is 20 further left, 250 wide and as tall as the screen.
                itemRectEvents.x = Screen.width - 200;
                itemRectEvents.y += 20;
                itemRectEvents.width = 150;
                itemRectEvents.height = 40;

                Rect groupRectEvents = itemRectEvents;
                groupRectEvents.x -= 20;
                groupRectEvents.y = 0;
                groupRectEvents.height = Screen.height;
                groupRectEvents.width = 250;
                GUI.backgroundColor = Color.black;
                GUI.Box(groupRectEvents, "Parameters");

                // Each parameter is read from targetAnimator every frame and written back, so the
                // widget shows the live value; each write is repeated on the RT animator when one
                // exists. Rows advance y by 30 for a bool, 60 for a float or int (label plus
                // field) and 50 for a trigger.
                foreach (var parameter in targetAnimator.parameters)
                {
                    if (parameter.type == AnimatorControllerParameterType.Bool)
                    {
                        bool boolParam = GUI.Toggle(itemRectEvents, targetAnimator.GetBool(parameter.name), parameter.name);
                        targetAnimator.SetBool(parameter.name, boolParam);

                        if (targetAnimatorRT)
                        {
                            targetAnimatorRT.SetBool(parameter.name, boolParam);
                        }

                        itemRectEvents.y += 30;
                    }
                    else if (parameter.type == AnimatorControllerParameterType.Float)
                    {
                        GUI.Label(itemRectEvents, parameter.name);
                        itemRectEvents.y += 20;
                        // The slider only spans -1 to 1.
                        float floatParam = GUI.HorizontalSlider(itemRectEvents, targetAnimator.GetFloat(parameter.name), -1.0f, 1.0f);
                        targetAnimator.SetFloat(parameter.name, floatParam);

                        if (targetAnimatorRT)
                        {
                            targetAnimatorRT.SetFloat(parameter.name, floatParam);
                        }
                        itemRectEvents.y += 40;
                    }
                    else if (parameter.type == AnimatorControllerParameterType.Int)
                    {
                        GUI.Label(itemRectEvents, parameter.name);
                        itemRectEvents.y += 20;

                        string value = GUI.TextField(itemRectEvents, targetAnimator.GetInteger(parameter.name).ToString());

                        int temp;
                        // Text that isn't a whole number sets the parameter to 0; clearing the
                        // field or typing a lone "-" writes 0 instead of keeping the old value.
                        bool res = int.TryParse(value, out temp);

                        if (res == true)
                        {
                            targetAnimator.SetInteger(parameter.name, temp);
                            if (targetAnimatorRT != null)
                            {
                                targetAnimatorRT.SetInteger(parameter.name, temp);
                            }
                        }
                        else
                        {
                            targetAnimator.SetInteger(parameter.name, 0);
                            if (targetAnimatorRT != null)
                            {
                                targetAnimatorRT.SetInteger(parameter.name, 0);
                            }
                        }

                        itemRectEvents.y += 40;
                    }
                    else if (parameter.type == AnimatorControllerParameterType.Trigger)
                    {
                        // A trigger fires only on the frame its button is clicked.
                        if (GUI.Button(itemRectEvents, parameter.name))
                        {
                            targetAnimator.SetTrigger(parameter.name);
                            if (targetAnimatorRT != null)
                            {
                                targetAnimatorRT.SetTrigger(parameter.name);
                            }
                        }

                        itemRectEvents.y += 50;
                    }
                }
            }
        }
        else
        {
            m_parameterMenuOpen = false;
        }
        // Submenu columns start at y 50, below the top row; the flocker, pig and prop columns sit
        // under their category buttons at x 10, 185 and 360, and the animation column sits at x
        // 520.
        Rect menuMain_rect = new Rect(10.0f, 50.0f, 150, 30);
        Rect menuPig_rect = new Rect(10.0f + 175, 50.0f, 150, 30);
        Rect menuAni_rect = new Rect(10.0f + 510, 50.0f, 150, 30);
        Rect menuProp_rect = new Rect(10.0f + 350, 50.0f, 150, 30);

        switch (m_menuMainCategory)
        {
            case (int)SpawnType.Flocker:
                CreateMenu_LoadFlocker(ref menuMain_rect);
                break;
            case (int)SpawnType.Pig:
                CreateMenu_LoadPig(ref menuPig_rect);
                break;
            case (int)SpawnType.Animation:
                CreateMenu_PlayAnimations(ref menuAni_rect);
                break;
            case (int)SpawnType.Prop:
                CreateMenu_LoadProp(ref menuProp_rect);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Treats the displayed names as animator state names: a click plays that state on the
    /// animators of both the main and the RT model.
    /// </summary>
    void CreateMenu_PlayAnimations(ref Rect rect)
    {
        var rect3 = rect;

        int selectedCombatAbilityIndex = DisplayList(m_currentListDisplayList, ref rect3);

        if (selectedCombatAbilityIndex < 0)
            return;

        var animator = m_currentModel.GetComponent<Animator>();
        var animator2 = m_currentRTModel.GetComponent<Animator>();

        if (animator != null)
        {
            animator.Play(m_currentListDisplayList[selectedCombatAbilityIndex]);
        }

        if (animator2 != null)
        {
            animator2.Play(m_currentListDisplayList[selectedCombatAbilityIndex]);
        }
    }

    /// <summary>
    /// On a click, replaces both preview instances with the pig and its UI prefab at the same
    /// index; m_currentListDisplayList was built from m_pigList, so clicking name i selects
    /// m_pigList[i] and m_pigUIList[i].
    /// </summary>
    void CreateMenu_LoadPig(ref Rect rect)
    {
        var rect3 = rect;

        int selectedCombatAbilityIndex = DisplayList(m_currentListDisplayList,
            ref rect3);

        if (selectedCombatAbilityIndex < 0)
            return;

        Destroy(m_currentModel);
        Destroy(m_currentRTModel);

        // Spawned at the root's position with no rotation, then parented under m_spawnRoot.
        m_currentModel =
            Instantiate(m_pigList[selectedCombatAbilityIndex], m_spawnRoot.position,
                Quaternion.identity) as GameObject;

        if (m_currentModel != null)
        {
            m_currentSpawnType = SpawnType.Pig;
            m_currentModel.transform.parent = m_spawnRoot;

            // Only the off state is written here; with the toggle on, the ShadowManager setting of
            // the new instance is left as it came.
            if (m_useDynamicShadows == false && m_currentModel.GetComponent<ShadowManager>() != null)
            {
                m_currentModel.GetComponent<ShadowManager>()._shadowType = ShadowManager.ShadowType.StaticShadow;
            }
        }

        // The RT slot is set to null when there is no UI prefab, so the parameter panel does not
        // act on the instance that was just destroyed.
        m_currentRTModel = m_pigUIList[selectedCombatAbilityIndex] == null ? null :
            Instantiate(m_pigUIList[selectedCombatAbilityIndex], m_spawnRTRoot.position,
                Quaternion.identity) as GameObject;
        if (m_currentRTModel != null)
        {
            m_currentRTModel.transform.parent = m_spawnRTRoot;
        }
    }

    /// <summary>
    /// Props get no RT copy, so only m_currentModel is replaced and m_currentRTModel keeps whatever
    /// an earlier flocker or pig load left there.
    /// </summary>
    void CreateMenu_LoadProp(ref Rect rect)
    {
        var rect3 = rect;

        int selectedCombatAbilityIndex = DisplayList(m_currentListDisplayList,
            ref rect3);

        if (selectedCombatAbilityIndex < 0)
            return;

        Destroy(m_currentModel);

        m_currentModel =
            Instantiate(m_propList[selectedCombatAbilityIndex], m_spawnRoot.position,
                Quaternion.identity) as GameObject;

        if (m_currentModel != null)
        {
            m_currentSpawnType = SpawnType.Prop;
            m_currentModel.transform.parent = m_spawnRoot;

            if (m_useDynamicShadows == false && m_currentModel.GetComponent<ShadowManager>() != null)
            {
                m_currentModel.GetComponent<ShadowManager>()._shadowType = ShadowManager.ShadowType.StaticShadow;
            }
        }
    }


    /// <summary>
    /// Replaces both preview instances with the flocker at the clicked index and with its UI
    /// prefab, if one exists.
    /// </summary>
    void CreateMenu_LoadFlocker(ref Rect rect)
    {
        var rect2 = rect;

        int selectedCombatAbilityIndex = DisplayList(m_currentListDisplayList, ref rect2);


        if (selectedCombatAbilityIndex < 0)
            return;

        if (m_flockerList[selectedCombatAbilityIndex] == null)
            return;

        Destroy(m_currentModel);
        Destroy(m_currentRTModel);

        m_currentModel = (GameObject)Instantiate(m_flockerList[selectedCombatAbilityIndex], m_spawnRoot.position, Quaternion.identity);
        if (m_currentModel != null)
        {
            m_currentSpawnType = SpawnType.Flocker;
            m_currentModel.transform.parent = m_spawnRoot;
        }

        m_currentRTModel = m_flockerUIList[selectedCombatAbilityIndex] == null ? null : (GameObject)Instantiate(m_flockerUIList[selectedCombatAbilityIndex], m_spawnRTRoot.position, Quaternion.identity);
        if (m_currentRTModel != null)
        {
            m_currentRTModel.transform.parent = m_spawnRTRoot;
        }
    }

    /// <summary>
    /// Draws a button for each entry of the provided list, wrapping into a new column when the list gets too long.
    /// </summary>
    /// <returns>The index of the clicked entry, or -1 if none was clicked.</returns>
    /// <param name="list">List.</param>
    /// <param name="rect">rect.</param>
    int DisplayList(List<string> list, ref Rect rect)
    {
        // Returns on the first clicked entry, so later buttons are not drawn that frame. rect is
        // passed by ref so the button call can move it; once y passes 700, the next entry starts a
        // new column 150 to the right at y 50.
        for (int i = 0; i < list.Count; i++)
        {
            if (DebugUI.ScalingButton(ref rect, list[i], true, false))
            {
                return i;
            }
            if (rect.y > 700.0f)
            {
                rect.x += 150;
                rect.y = 50;
            }
        }
        return -1;
    }


    void Update()
    {
    }

    /// <summary>
    /// Lets other code check whether a model is loaded; true after any OnGUI pass that found
    /// m_currentModel set.
    /// </summary>
    public bool IsParamaterMenuOpen()
    {
        return m_parameterMenuOpen;
    }
}
