/*
 * Snapshots a character controller's attack behaviour, movement behaviour and attack-effect list
 * at construction. Reset writes them back onto the controller, which undoes any behaviour swapped
 * in since then.
 */
using System;
using System.Collections.Generic;

using Chimera.Library.Components.DotNet;
using PELVAVIO.Shared;
using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
	public class BehaviourCache
	{
		#region Member Variables

		private List<IAttackEffect> m_attackEffect = new List<IAttackEffect>();

		#endregion
		#region Construction

		public BehaviourCache( BaseCharacterController controller  )
		{
			Controller = controller;
			AttackBehaviour = controller.AttackBehaviour;
			MovementBehaviour = controller.MovementBehaviour;
			AttackEffect = AttackBehaviour.Effects;
		}

		#endregion
		#region Properties

		public ICombatBehaviour AttackBehaviour { get; set; }
		public IMovementBehaviour MovementBehaviour { get; set; }
		public VisualEffectTriggerGroup VFXTriggerGroup { get; set; }
		public List<IAttackEffect> AttackEffect 
		{
			get { return m_attackEffect; }
			set { m_attackEffect = value; }
		}
		public BaseCharacterController Controller { get; set; }

		#endregion


		public void Reset()
		{
			// Runs before the attack behaviour is reassigned, so the trigger entry removed is the
			// one keyed by the Guid of the behaviour being replaced, not the cached one.
			Controller.VFXTriggerGroup.RemoveEffect( Controller.AttackBehaviour.Guid );
			Controller.AttackBehaviour = AttackBehaviour;
			Controller.MovementBehaviour = MovementBehaviour;
			Controller.AttackBehaviour.Effects = AttackEffect;
		}
	}
}
