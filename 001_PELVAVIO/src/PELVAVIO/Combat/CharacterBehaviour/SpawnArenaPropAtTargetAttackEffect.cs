/*
 * Spawns the configured arena prop at the GameObject passed as "target" in the trigger parameters,
 * instead of at the effect's own character. All setup, the count cap and the placement rules come
 * from SpawnArenaPropAttackEffect.
 */
using System.Collections.Generic;

using UnityEngine;

using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
    public class SpawnArenaPropAtTargetAttackEffect : SpawnArenaPropAttackEffect
    {
        #region IAttackEffect implementation

        public SpawnArenaPropAtTargetAttackEffect()
        {
        }

        public override bool Trigger(AttackEffectTriggers trigger, Dictionary<string, object> parameters)
        {
            if (!CanTrigger(trigger))
            {
                return false;
            }

            object value = null;
            if (!parameters.TryGetValue("target", out value))
            {
                return false;
            }

            GameObject gameObject = value as GameObject;
            if (gameObject == null)
            {
                return false;
            }

            // The target's transform also feeds GetCreator, so with Creator set to Target the
            // prop's creator comes from this object.
            SpawnArenaProp(gameObject.transform, false, m_participant);
            
            return true;
        }

        #endregion
    }
}
