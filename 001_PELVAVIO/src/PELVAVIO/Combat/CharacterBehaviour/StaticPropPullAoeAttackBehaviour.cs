/*
 * A pull AoE attack that can also move tagged arena props. Before the base attack runs, Execute
 * collects objects with the MovementTag tag within the helper's radius of the impact point. For
 * each arena prop without a moveable component, it adds an ArenaPropMoveable configured from
 * balancing values. CleanUpAttackState destroys the added components and clears the props'
 * references to them.
 */
using System.Collections;
using System.Collections.Generic;

using PELVAVIO.Shared.vLatest.BalancingData;
using UnityEngine;

namespace PELVAVIO.Combat.CharacterBehaviour
{
	public class StaticPropPullAoeAttackBehaviour : PullAoeAttackBehaviour
	{
		private string m_propTag;

		private float m_moveableMaxSpeed;
		private float m_moveablePushModifier;
		private float m_moveableDeceleration;
		private string m_moveableDecelerationCurve;

		private List<GameObject> m_targets;
		private Dictionary<ArenaProp, ArenaPropMoveable> m_moveables;

		#region Behaviour

		public StaticPropPullAoeAttackBehaviour() : base()
		{
		}

		public override ICombatBehaviour Init( BaseCharacterController characterController, CombatSkillBalancingData skillBalancing )
		{
			base.Init( characterController, skillBalancing );

			if( !skillBalancing.Parameters.TryGetValue( "MovementTag", out m_propTag ) )
			{
				m_propTag = string.Empty;
			}

			// Defaults when a value is missing or unparseable: max speed 60, push modifier 1,
			// deceleration 80, curve named default.
			string paramString;
			if( !skillBalancing.Parameters.TryGetValue( "MoveableMaxSpeed", out paramString ) || !float.TryParse( paramString, out m_moveableMaxSpeed ) )
			{
				m_moveableMaxSpeed = 60f;
			}

			if( !skillBalancing.Parameters.TryGetValue( "MoveablePushModifier", out paramString ) || !float.TryParse( paramString, out m_moveablePushModifier ) )
			{
				m_moveablePushModifier = 1f;
			}

			if( !skillBalancing.Parameters.TryGetValue( "MoveableDeceleration", out paramString ) || !float.TryParse( paramString, out m_moveableDeceleration ) )
			{
				m_moveableDeceleration = 80f;
			}

			if( !skillBalancing.Parameters.TryGetValue( "MoveableDecelerationCurve", out m_moveableDecelerationCurve ) )
			{
				m_moveableDecelerationCurve = "default";
			}

			return this;
		}

		public override IEnumerator Execute( Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters )
		{
			// An empty tag skips prop handling and leaves m_moveables null, so cleanup has nothing
			// to remove.
			if( !string.IsNullOrEmpty( m_propTag ) )
			{
				Vector3 position = CharacterController.transform.position;
				// The attacker's own position is used unless the active attack marker is an
				// AttackMarkerBlack, in which case its impact marker position is taken instead.
				AttackMarkerBase marker = m_coreGame.GetShootingHUD().GetAttackMarker( SkillBalancing.AttackMarker );
				if( marker != null && ( marker as AttackMarkerBlack ) != null )
				{
					position = ( marker as AttackMarkerBlack ).GetImpactMarker().position;
				}

				m_targets = GetAllGameObjectsWithTag( position, m_helper.Radius, new List<string> { m_propTag }, true );
				MakeTargetsMoveable();
			}

			yield return m_coreGame.StartCoroutine( base.Execute( speed, lastAttackInTurn, parameters ) );
		}

		public override void CleanUpAttackState( bool moved = true, bool callBase = true )
		{
			base.CleanUpAttackState( moved, callBase );

			RemoveMoveables();
			if( m_moveables != null ) m_moveables.Clear();
			m_moveables = null;
		}

		private void MakeTargetsMoveable()
		{
			m_moveables = new Dictionary<ArenaProp, ArenaPropMoveable>();

			foreach( var target in m_targets )
			{
				var prop = target.GetComponent<ArenaProp>();
				if( prop == null ) continue;

				var existingMoveable = target.GetComponent<ArenaPropMoveable>();
				// Props that already have a moveable are skipped and not recorded, so cleanup
				// never removes a component this behaviour did not add.
				if( existingMoveable != null ) continue;

				var moveable = target.AddComponent<ArenaPropMoveable>();
				moveable.SetParameters( m_moveableMaxSpeed, m_moveablePushModifier, m_moveableDeceleration, m_moveableDecelerationCurve );
				// Obstacle hits are checked against the prop's own layer plus ArenaBorders.
				moveable.SetObstacleHitLayerMask( LayerMask.GetMask( LayerMask.LayerToName( target.layer ), "ArenaBorders" ) );

				prop.SetMoveable( moveable );

				m_moveables.Add( prop, moveable );
			}
		}

		private void RemoveMoveables()
		{
			// Entries are null-checked because a prop or its component may have been destroyed
			// since it was added; Destroy on the component removes only that component, not the
			// prop's GameObject.
			if( m_moveables == null ) return;
			foreach( var moveablePair in m_moveables )
			{
				if( moveablePair.Key != null )
				{
					moveablePair.Key.SetMoveable( null );
				}

				if( moveablePair.Value != null )
				{
					GameObject.Destroy( moveablePair.Value );
				}
			}
		}

		#endregion
	}
}
