/*
 * Extends the pig throw attack so that a second skill starts when the throw launches its
 * projectile. Init can build that drop behaviour by reflection from its balancing entry. Execute
 * hooks StartDrop to the asset controller's OnProjectileStart and then awaits the base throw.
 * CleanUpAttackState removes the hook again. The drop skill runs on its own coroutine and is not
 * awaited by the throw.
 */
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class PigThrowAndDropAttackBehaviour : PigThrowAttackBehaviour
    {
        #region private members
        private string m_dropBehaviourName;
        private ICombatBehaviour m_dropBehaviour;
        #endregion

        #region public methods
        public PigThrowAndDropAttackBehaviour() : base()
        {
        }

        public override ICombatBehaviour Init(BaseCharacterController characterController, PELVAVIO.Shared.vLatest.BalancingData.CombatSkillBalancingData skillBalancing)
        {
            base.Init(characterController, skillBalancing);

            m_dropBehaviour = null;
            m_dropBehaviourName = string.Empty;

            if (skillBalancing.Parameters.TryGetValue("DropBehaviour", out m_dropBehaviourName) && !string.IsNullOrEmpty(m_dropBehaviourName))
            {
                CombatSkillBalancingData balancing = DIContainerBalancing.CombatSkillBalancingDataProvider.GetBalancingData(m_dropBehaviourName);
                if (balancing != null)
                {
                    // Type lookup ignores case and throws if "PELVAVIO.Combat.CharacterBehaviour."
                    // + TargetingBehaviour + "Behaviour" does not exist.
                    m_dropBehaviour = System.Activator.CreateInstance(System.Type.GetType("PELVAVIO.Combat.CharacterBehaviour." + balancing.TargetingBehaviour + "Behaviour", true, true)) as ICombatBehaviour;
                    m_dropBehaviour.Init(characterController, balancing);
                }
            }

            return this;
        }

        public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters)
        {
            // Removing first keeps a single subscription across repeated executions; removing an
            // absent handler does nothing.
            this.CharacterController.GetAssetController().OnProjectileStart -= StartDrop;
            this.CharacterController.GetAssetController().OnProjectileStart += StartDrop;

            yield return m_coreGame.StartCoroutine(base.Execute(speed, lastAttackInTurn, parameters));
        }

        public override void CleanUpAttackState(bool moved = true, bool callBase = true)
        {
            base.CleanUpAttackState(moved, callBase);

            // Unsubscribed after the base cleanup, so later projectile events from other skills do
            // not start the drop.
            this.CharacterController.GetAssetController().OnProjectileStart -= StartDrop;
        }

        private void StartDrop()
        {
            if (m_dropBehaviour != null)
            {
                // Runs with zero speed, not last in turn, and a fresh dictionary, since the drop
                // behaviour Adds its own keys.
                m_coreGame.StartCoroutine(m_dropBehaviour.Execute(Vector3.zero, false, new Dictionary<string, object>()));
            }
        }
        #endregion
    }
}
