using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PELVAVIO.Combat.ArenaProps
{
	/// <summary>
	/// Effect of an arena prop, initialized with its damage and level. Attack is a coroutine, and
	/// IsAttackFinished reports completion separately from it. When ScaleDamage is false, officers
	/// and flockers cannot alter the damage.
	/// </summary>
	public interface IArenaPropEffect
	{
        /// <summary>
        /// Init the specified prop.
        /// </summary>
        /// <param name="prop">Prop.</param>
	    void Init(ArenaProp prop, float damage, int level);

        /// <summary>
        /// Cleanup the prop.
        /// </summary>
	    void Cleanup();

        /// <summary>
        /// Hit the specified character.
        /// </summary>
        /// <param name="character">Character.</param>
	    void Hit(GameObject character);

        /// <summary>
        /// Stay the specified character.
        /// </summary>
        /// <param name="character">Character.</param>
	    void Stay(GameObject character);

        /// <summary>
        /// Leave the specified character.
        /// </summary>
        /// <param name="character">Character.</param>
	    void Leave(GameObject character);

	    /// <summary>
	    /// Attack this instance.
	    /// </summary>
	    IEnumerator Attack();

	    /// <summary>
	    /// Determines whether this instance is attack finished.
	    /// </summary>
	    /// <returns><c>true</c> if this instance is attack finished; otherwise, <c>false</c>.</returns>
	    bool IsAttackFinished();

        /// <summary>
        /// Turn end.
        /// </summary>
	    void TurnEnd();

        /// <summary>
        /// check if damage can be altered by other officers or flockers on the arena props.
        /// </summary>
        /// <returns><c>true</c>, if damage is scalable, <c>false</c> otherwise.</returns>
	    bool ScaleDamage();

	    /// <summary>
	    /// Determines whether this instance is blocking.
	    /// </summary>
	    /// <returns><c>true</c> if this instance is blocking; otherwise, <c>false</c>.</returns>
	    bool IsBlocking();

	    /// <summary>
	    /// Gets the last targets.
	    /// </summary>
	    /// <returns>The last targets.</returns>
	    List<ArenaPropEffectTarget> GetLastTargets();
	}
}
