/*
 * An amplified AoE attack whose amplification is the number of spectators of a configured type
 * within the radius of the target point. While aiming, GetCollisionPoints flags spectators near
 * the target with the aim animation bool and keeps them in m_targetedSpectators. Those spectators
 * later jump alongside the attacker's jump. Once the explosion delay plus LeaveDelay has passed,
 * they are released and sent back to their default positions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
	public class SpectatorAoeAttackBehaviour : AmplifiedAoeAttackBehaviour
	{
		private Spectator.SpectatorType m_spectatorType;
		private string m_aimAnimation;
		private float m_leaveDelay;

		private List<Spectator> m_targetedSpectators = new List<Spectator>();

		protected float m_amplificationModifier;

		#region Behaviour

		public SpectatorAoeAttackBehaviour() : base()
		{
		}

		public override ICombatBehaviour Init( BaseCharacterController characterController, CombatSkillBalancingData skillBalancing )
		{
			base.Init( characterController, skillBalancing );

			if( !TryGetEnumFromParameters( "SpectatorType", out m_spectatorType, skillBalancing.Parameters ) )
			{
				m_spectatorType = Spectator.SpectatorType.Flocker;
			}

			if( !skillBalancing.Parameters.TryGetValue( "AimAnimation", out m_aimAnimation ) )
			{
				m_aimAnimation = string.Empty;
			}

			string param;
			if( !skillBalancing.Parameters.TryGetValue( "LeaveDelay", out param ) || !float.TryParse( param, out m_leaveDelay ) )
			{
				m_leaveDelay = 0f;
			}

			m_amplificationModifier = 0f;

			return this;
		}

		public override IEnumerator Execute( Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters )
		{
			yield return m_coreGame.StartCoroutine( base.Execute( speed, lastAttackInTurn, parameters ) );
		}

		public override void CleanUpAttackState( bool moved = true, bool callBase = true )
		{
			base.CleanUpAttackState( moved, callBase );
		}

		public override void GetCollisionPoints( float range, ref List<ShootingHUDCollisionInformationElement> list, out RaycastHit hitInfo )
		{
			// With no AimAnimation configured, m_targetedSpectators is never filled, so the jump
			// and return steps below move no spectators.
			if( !string.IsNullOrEmpty( m_aimAnimation ) )
			{
				Vector3 targetPosition = GetTargetPosition( range, out hitInfo );

				List<Spectator> currentTargets = new List<Spectator>();
				SpectatorManager specMan = MonoBehaviourRegistry.Instance.GetMonoBehaviour<SpectatorManager>();
				if( specMan != null )
				{
					currentTargets = specMan.GetAllSpectatorsWithinDistance( targetPosition, m_radius );
				}

				// Clears the aim flag only on spectators that dropped out of range, then sets it
				// on every current one, so a spectator that stays in range is never switched off.
				foreach( var targetSpec in m_targetedSpectators )
				{
					if( currentTargets.Contains( targetSpec ) )
						continue;

					targetSpec.SetAnimatorBool( m_aimAnimation, false );
				}

				foreach( var currentSpec in currentTargets )
				{
					currentSpec.SetAnimatorBool( m_aimAnimation, true );
				}

				m_targetedSpectators = currentTargets; 
			}

			base.GetCollisionPoints( range, ref list, out hitInfo );
		}

		protected override IEnumerator PerformRadialExplosionCoroutine( float delayBefore, float delayAfterwards, float radius, Transform impactTransform )
		{			
			// The base explosion runs on its own and is not awaited, and the release timer below
			// starts alongside it. Example: delayBefore 0.5 and LeaveDelay 1 release the
			// spectators one frame plus 1.5 s after this coroutine starts.
			CharacterController.StartCoroutine( base.PerformRadialExplosionCoroutine( delayBefore, delayAfterwards, radius, impactTransform ) );

			yield return null;
			if( delayBefore + m_leaveDelay > 0f )
			{
				yield return new WaitForSeconds( delayBefore + m_leaveDelay );
			}

			foreach( var spec in m_targetedSpectators )
			{
				spec.SetAnimatorBool( m_aimAnimation, false );
				m_coreGame.StartCoroutine( spec.MoveToDefaultPositions( "JumpBack" ) );
			}
		}

		/// <summary>
		/// Counts matching spectators without weighting: with three spectators in range, two of
		/// them of the configured type, the result is 2; without a SpectatorManager it is 0.
		/// </summary>
		protected override float CalculateAmplificationModifier( Vector3 targetPosition, float radius )
		{
			List<Spectator> currentTargets = new List<Spectator>();
			SpectatorManager specMan = MonoBehaviourRegistry.Instance.GetMonoBehaviour<SpectatorManager>();
			if( specMan != null )
			{
				currentTargets = specMan.GetAllSpectatorsWithinDistance( targetPosition, radius );
			}

			float amplificationModifier = 0f;
			foreach( var spec in currentTargets )
			{
				if( spec.Type != m_spectatorType ) continue;

				amplificationModifier++;
			}

			return amplificationModifier;
		}

		protected override IEnumerator PerformJumpToTarget( Vector3 targetPosition )
		{
			CharacterController.StartCoroutine( CharacterController.JumpToPosition( targetPosition, CharacterController.JumpHandler.GetSettings( "BlackJumpAttack" ), false ) );

			var tween = CharacterController.GetMotionTween();
			if( tween != null )
			{
				// Spectators are launched once the tween plays and are given its duration, so
				// their jump lasts as long as the attacker's; with no motion tween none are
				// launched.
				yield return new WaitUntil( () => tween.IsPlaying );

				foreach( var spec in m_targetedSpectators )
				{
					m_coreGame.StartCoroutine( spec.JumpTo( targetPosition, "JumpIntoBattle", Vector2.zero, tween.Duration, false ) );
				}

				yield return new WaitWhile( () => tween.IsPlaying );
			}
		}

		#endregion
	}
}
