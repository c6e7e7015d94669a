/*
 * Handlers for a debug combat panel that change the running battle: time scale and frame rate, two
 * gameplay toggles, turn counters, health, instant win or loss, and prop and pig counters.
 * Handlers that touch the battle look up CoreGamePlayBase, CoreGamePlayPvP, TimeScaleMgr or
 * CombatUI through MonoBehaviourRegistry on every call, so they act on whatever battle is loaded
 * at that moment. The two toggles read their value back after flipping it and write it to their
 * serialized label.
 */
using System.Collections.Generic;
using Chimera.Library.Components.DotNet;
using Chimera.UI;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

public class DebugCombat : MonoBehaviour
{
    [SerializeField]
    private TMPro.TextMeshProUGUI m_frameRateLabel;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_cameraModeLabel;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_frameTrapLabel;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_dragEverywhereLabel;

    private int m_frameRateSetting = 0;

    /// <summary>
    /// Any slider value other than exactly 1 disables TimeScaleMgr; for example, 0.5 runs the game
    /// at half speed with the manager off, and returning to exactly 1 turns it back on.
    /// </summary>
    public void TimescaleChanged(float sliderValue)
    {
        //We disable this as we overwreite the timescale manually
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<TimeScaleMgr>().enabled = (sliderValue == 1f);
        Time.timeScale = sliderValue;
    }

    /// <summary>
    /// Cycles through 60, 30, 10 and 1 FPS and wraps after 1. The counter starts at 0 but is
    /// incremented before use, so the first press gives 30, then 10, 1 and 60.
    /// </summary>
    public void FrameRateChanged()
    {
        //cycle frame rate modes
        m_frameRateSetting++;
        if (m_frameRateSetting >= 4)
        {
            m_frameRateSetting = 0;
        }

        switch (m_frameRateSetting)
        {
            case 0:
                Application.targetFrameRate = 60;
                break;

            case 1:
                Application.targetFrameRate = 30;
                break;

            case 2:
                Application.targetFrameRate = 10;
                break;

            case 3:
                Application.targetFrameRate = 1;
                break;
        }
        
        m_frameRateLabel.text = "FPS : " + Application.targetFrameRate;
    }

    public void ChangeFlockerUpdateMode()
    {
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().FlockerUpdateMode = !MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().FlockerUpdateMode;
        m_cameraModeLabel.text = "FlockerUpdateMode : " + (MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().FlockerUpdateMode ? "Dana" : "Robin");
    }

    /// <summary>
    /// The label shows the negated flag, so it reads True while m_frameTrapDisabled is false.
    /// </summary>
    public void FrameTrapChanged()
    {
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().m_frameTrapDisabled = !MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().m_frameTrapDisabled;
        m_frameTrapLabel.text = "FrameTrap enabled : " + !MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().m_frameTrapDisabled;
    }

    /// <summary>
    /// Sets every player flocker's turn counter to 0. In PvP the opponent's flockers are also set
    /// to 0 and get TurnAvailable cleared. Outside PvP the lookup yields null and that step is
    /// skipped.
    /// </summary>
    public void SkillUsed()
    {
        //debug_skillused button
        List<FlockerCharacterController> flockers = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().m_PlayerFlockerTeam.GetFlockerList();
        foreach (FlockerCharacterController flocker in flockers)
        {
            flocker.SetTurnCounter(0);
        }
        if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayPvP>() != null)
        {
            var enemies = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayPvP>().m_opponentFlockerTeam.GetFlockerList();
            foreach (FlockerCharacterController flocker in enemies)
            {
                flocker.SetTurnCounter(0);
                flocker.TurnAvailable = false;
            }
        }
    }

    /// <summary>
    /// Hits a random pig with float.MaxValue damage, which is more than any finite health; nothing
    /// happens when GetRandomPig returns null.
    /// </summary>
    public void KillPig()
    {
        //get random pig
        PigCharacterController pig = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GetRandomPig();
        if (pig != null)
        {
            pig.ExecuteHit(null, float.MaxValue, false, false);
        }
    }

    public void HealPlayer()
    {
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().m_PlayerFlockerTeam.ResetHealth();
    }

    public void HealOpponent()
    {
        if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayPvP>() != null)
        {
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayPvP>().m_opponentFlockerTeam.ResetHealth();
        }
    }

    /// <summary>
    /// In PvP only the opponent team's health is set to zero. Otherwise every non-null pig gets
    /// zero health and is defeated. Both paths then set PlayerMovement and call CheckForGameEnd to
    /// evaluate the result.
    /// </summary>
    public void Win()
    {
        CoreGamePlayPvP pvpGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayPvP>();
        CoreGamePlayBase base1 = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();

        //PVP?
        if (pvpGame != null)
        {
            pvpGame.m_opponentFlockerTeam.Health = 0;
            MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().State = GameLoopStates.PlayerMovement;
        }
        else
        {
            if (base1 == null)
            {
                Debug.LogError("coreGameplaybase not found");
                return;
            }
            //kill all pigs

            List<PigCharacterController> pigs = base1.GetPigList();
            // Going from the end keeps the indices not yet visited valid if DefeatPig removes the
            // pig from this list.
            for (int i = pigs.Count - 1;i >= 0;i--)
            {
                if (pigs[i] == null)
                {
                    continue;
                }
                pigs[i].CurrentHealth = 0;
                pigs[i].DefeatPig(null);
            }
        }

        base1.State = GameLoopStates.PlayerMovement;
        base1.CheckForGameEnd();
    }

    /// <summary>
    /// Sets the player team's health to 1 and refreshes the combat UI health bar so it shows the
    /// new value.
    /// </summary>
    public void AlmostLost()
    {
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().m_PlayerFlockerTeam.Health = 1f;
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CombatUI>().m_playerHealthBar.UpdateHealth();
    }

    public void Lose()
    {
        MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>().GameEndCheat();
    }

    public void UnlockSecretDungeonRoom()
    {
        DIContainer.Player.AddOfflineRequirement("unlock_secret_dungeon_room", 1);
    }

    /// <summary>
    /// If the provider's object isn't a GameObject, the as cast yields null and nothing is spawned.
    /// </summary>
    public void SpawnFruitCannonAsset()
    {
        var provider = DIContainer.GetAssetProvider("AssetProviderArenaProps");
        GameObject prefab = provider.GetObject("ArenaProp_FruitCannon_Bare") as GameObject;
        if(prefab != null)
        {
            GameObject instance = GameObject.Instantiate(prefab);
        }
    }

    /// <summary>
    /// Adds 1 to each prop's destruction counter, so 2 becomes 3. It returns early when there is no
    /// gameplay instance or the list is null or empty.
    /// </summary>
    public void IncreasePropTurnCounters()
    {
        CoreGamePlayBase gameplay = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();

        if(gameplay == null)
        {
            return;
        }
        List<ArenaProp> arena = gameplay.GetArenaPropList();
        if(arena == null || arena.Count <= 0)
        {
            return;
        }
        foreach(ArenaProp prop in arena)
        {
            prop.SetDestructionCounter(prop.GetDestructionCounter() + 1);
        }
    }

    /// <summary>
    /// Shifts each pig's turn counter but never below 0: a counter of 2 with an adjustment of -5
    /// gives max(-3, 0) = 0. Passive skill timers get the unclamped adjustment, and each counter is
    /// then shown.
    /// </summary>
    public void AdjustPigAttackCounter(int adjustment)
    {
        CoreGamePlayBase gameplay = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();

        if(gameplay == null)
        {
            return;
        }
        List<PigCharacterController> pigs = gameplay.GetPigList();
        if(pigs == null || pigs.Count <= 0)
        {
            return;
        }
        foreach(PigCharacterController pig in pigs)
        {
            pig.SetTurnCounter(Mathf.Max(pig.TurnCounter + adjustment,0));
            pig.IncreasePassiveSkillTimers(adjustment);
            //show turn counters
            pig.ShowTurnCounter(true,true);
        }
    }

    public void ToggleAutoBattle()
    {
        CoreGamePlayBase gameplay = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();

        if(gameplay == null)
        {
            return;
        }

        gameplay.ToggleAutoBattle();    }
}
