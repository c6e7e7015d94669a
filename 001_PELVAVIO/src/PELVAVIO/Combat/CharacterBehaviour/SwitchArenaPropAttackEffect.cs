/*
 * Attack effect that turns an arena prop it hits into another prop type named in balancing. Init
 * resolves the prop balancing and caches the core gameplay object. Trigger checks the trigger and
 * the hit target. SwitchProp then builds the replacement, copies the old prop's state onto it and
 * swaps the two in the core game.
 */
using System.Collections.Generic;
using PELVAVIO.Combat.ArenaProps;
using PELVAVIO.Shared.vLatest.BalancingData;
using PELVAVIO.Shared.vLatest.Generic;
using PELVAVIO.Shared.vLatest.SharedDataObjects.ServerRequests.Combat;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class SwitchArenaPropAttackEffect : EmptyAttackEffect
    {
        private CoreGamePlayBase m_coreGame = null;
        private ArenaPropBalancingData m_propBalancing = null;

        public override void Init(int index, BaseCharacterController characterController, CombatSkillBalancingData skillBalancing, AttackEffectBalancingData balancingData, int skillLevel, ICombatBehaviour skill)
        {
            base.Init(index, characterController, skillBalancing, balancingData, skillLevel, skill);

            string propName;
            // Without a usable prop balancing, m_propBalancing stays null and Trigger refuses
            // every call.
            if (!TryGetStringFromParameters("Prop", out propName, balancingData.Parameters, skillBalancing.Parameters))
            {
                DIContainer.Logger.Error(GetType(), "Unable to get prop from balancing to switch to!");
                m_propBalancing = null;
            }
            else
            {
                m_propBalancing = DIContainerBalancing.ArenaPropBalancingDataProvider.GetBalancingData(propName);
            }

            if (m_propBalancing == null)
            {
                DIContainer.Logger.Error(GetType(), $"Missing balancing for arena prop '{propName}', unable to switch arena props!");
            }

            // Cached here, so Trigger and SwitchProp depend on Init having run.
            m_coreGame = MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>();
        }

        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            // Make sure the effect can be triggered with the specified trigger and parameters
            if (!CanTrigger(trigger) || m_propBalancing == null)
            {
                return false;
            }

            object targetObject = null;
            // The target is passed in the parameters under the "target" key and must be a
            // GameObject carrying an ArenaProp.
            if (!parameters.TryGetValue("target", out targetObject))
            {
                return false;
            }

            GameObject target = targetObject as GameObject;
            if (target == null)
            {
                return false;
            }

            // Switch the arena prop to target
            ArenaProp prop = target.GetComponent<ArenaProp>();
            if (prop == null)
            {
                return false;
            }

            SwitchProp(prop);

            return true;
        }

        private void SwitchProp(ArenaProp target)
        {
            // Check if we can switch the prop
            if (target.BalancingData.NameId == m_propBalancing.NameId)
            {
                // A prop that is already of the target type is left alone.
                return;
            }

            // Create a new prop to replace the old prop
            CombatParticipantSharedDataObject participant = new CombatParticipantSharedDataObject();
            // The replacement keeps the old prop's level and is created with the old prop's
            // creator.
            participant.NameId = m_propBalancing.NameId;
            participant.PartType = ParticipantType.Prop;
            participant.Level = target.ParticipantData.Level;
            ArenaProp newProp = CombatArenaPropFactory.CreateArenaProp(participant, target.Creator);
            // If the factory yields nothing, the old prop stays in place untouched.
            if (newProp == null)
            {
                return;
            }

            // Set new prop to the position of old prop
            newProp.transform.SetParent(target.transform.parent);
            newProp.transform.position = target.transform.position;
            newProp.transform.rotation = target.transform.rotation;
            newProp.transform.localScale = target.transform.localScale;
            // Health and the destruction counter carry over, so damage already dealt stays in
            // effect.
            newProp.CurrentHealth = target.CurrentHealth;
            newProp.SetDestructionCounter(target.GetDestructionCounter());

            // Add new prop to core game
            m_coreGame.RemoveProp(target);
            m_coreGame.AddArenaProp(newProp);

            // Destroy old prop
            target.SkipDestructionCleanUp = true;
            // The flag is set before Destroy, which Unity carries out at the end of the frame,
            // after the old prop has already left the core game.
            Object.Destroy(target.gameObject);
        }
    }
}
