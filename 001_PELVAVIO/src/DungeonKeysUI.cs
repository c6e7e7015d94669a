/*
 * Shows the player's dungeon keys, key-part progress and which dungeons are discovered. All three
 * values are read from the inventory each time the screen is added as a UI state. The instance
 * registers with MonoBehaviourRegistry in Awake and removes itself in OnDestroy, so other code can
 * look it up while it exists.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DungeonKeysUI : Chimera.UI.BaseUIScene
{
    private const string KEYSTRING = "item_key_dungeon";
    private const string KEYPARTSTRING = "item_key_dungeon_part";

    [SerializeField]
    private TextMeshProUGUI m_keyAmount;

    [SerializeField]
    private Animator m_rootAnimator;
  
    [SerializeField]
    private List<Animator> m_keyPartAnimators;
    [SerializeField]
    private List<Animator> m_dungeonAnimators;

    protected override void Awake()
    {
        base.Awake();

        MonoBehaviourRegistry.Instance.AddMonoBehaviour(this);
    }

    public void OnDestroy()
    {
        MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<DungeonKeysUI>();
    }

    public override void StartAddUiStateTransition(Chimera.UI.MenuAnimationTransition _eMenuTransition)
    {
        base.StartAddUiStateTransition(_eMenuTransition);
        SetSubstate("Default");
        SetData();
    }

    private void SetData()
    {
        int keyAmount = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, KEYSTRING);
        m_keyAmount.text = keyAmount.ToString();

        int partAmount = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, KEYPARTSTRING);
        // The first partAmount part animators get HasPart set to true; for example, with 2 parts,
        // indices 0 and 1 are true and the rest are false.
        for (int i = 0; i < m_keyPartAnimators.Count; i++)
        {
            m_keyPartAnimators[i].SetBool("HasPart", (i < partAmount));            
        }

        int currentChapter = DIContainerLogic.InventoryService.GetItemValue(DIContainer.Player.Inventory, "item_campaign_chapter");
        for (int i = 0; i < m_dungeonAnimators.Count; i++)
        {
            int neededPortion = 0;
            // Indices 0 to 4 need chapter 3, 5, 7, 9 and 11, and any later index keeps 0. With
            // chapter 6, for example, indices 0 and 1 are discovered and 2 to 4 are not.
            switch (i)
            {
                case 0:
                neededPortion = 3;
                break;
                case 1:
                neededPortion = 5;
                break;
                case 2:
                neededPortion = 7;
                break;
                case 3:
                neededPortion = 9;
                break;
                case 4:
                neededPortion = 11;
                break;
            }
            bool discovered = currentChapter >= neededPortion;
            m_dungeonAnimators[i].SetBool("IsDiscovered", discovered);
        }
    }
}
