/*
 * Runs an area skill as a coroutine: it plays start effects, waits an optional delay, gathers
 * every target within the radius into a list of timed impacts, and fires each impact once its
 * delay has passed. Init reads the radius, spread duration, start delay and ignore rules from
 * balancing parameters before Execute runs. Execute builds the impact list through CollectImpacts,
 * which subclasses override to change who is hit, and drains it with ExecuteImpacts. Each impact's
 * delay grows with its distance from the centre, so hits travel outward from the centre. Objects
 * added through AddIgnore are skipped until CleanUpAttackState clears the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PELVAVIO.Shared.vLatest;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Combat.CharacterBehaviour
{
  public class AffectAreaBehaviour : BaseAttackBehaviour
  {
    protected float m_radius = 4.0f;    // radius of affected area
    protected float m_duration = 1.0f;  // duration between innermost and outermost impact, -1 == all effects play at the same time
    protected float m_startDelay = 0.0f;         // start delay
    protected bool m_dynamicDelay = true;    // delay between innermost and outermost impact is based on distance, otherwise all impacts play at once

    protected bool m_ignoreSelf;        // ignore self as victim
    protected bool m_ignoreFlockers, m_ignorePigs, m_ignoreProps;   // ignore flockers, pigs, or props
    protected List<GameObject> m_ignoreList = new List<GameObject>(); // any manually added gameobjects to ignore
    protected bool m_preferCenter;      // use the center passed in the parameters instead of the character's position

    public AffectAreaBehaviour() : base() { }

    /// <summary>
    /// Each numeric parameter that is present but cannot be parsed falls back to its default; a
    /// missing one leaves the field at its current value. float.TryParse uses the current culture.
    /// Base Init runs last, after all fields are set.
    /// </summary>
    public override ICombatBehaviour Init(BaseCharacterController characterController, CombatSkillBalancingData skillBalancing)
    {
      string sValue = string.Empty;
      if (skillBalancing.Parameters.TryGetValue("Radius", out sValue))
      {
        if (!float.TryParse(sValue, out m_radius))
          m_radius = 4.0f;
      }
      if (skillBalancing.Parameters.TryGetValue("Duration", out sValue))
      {
        if (!float.TryParse(sValue, out m_duration))
          m_duration = 1.0f;
      }
      if (skillBalancing.Parameters.TryGetValue("StartDelay", out sValue))
      {
        if (!float.TryParse(sValue, out m_startDelay))
          m_startDelay = 0f;
      }
      // The field starts as true, but after Init it is true only when the key exists; its value is
      // ignored.
      m_dynamicDelay = skillBalancing.Parameters.ContainsKey("DynamicDelay");

      // The flags come from substring matches on one string, so "Self,Pigs" sets only m_ignoreSelf
      // and m_ignorePigs. Without "Ignore", only the IgnoreSelf key is read and the other three
      // flags keep their current values.
      if (skillBalancing.Parameters.TryGetValue("Ignore", out sValue))
      {
        m_ignoreSelf = sValue.Contains("Self");
        m_ignoreFlockers = sValue.Contains("Flockers");
        m_ignorePigs = sValue.Contains("Pigs");
        m_ignoreProps = sValue.Contains("Props");
      }
      else
      {
        m_ignoreSelf = skillBalancing.Parameters.ContainsKey("IgnoreSelf");
      }
      m_preferCenter = skillBalancing.Parameters.ContainsKey("PreferCenter");

      return base.Init(characterController, skillBalancing);
    }

    /// <summary>
    /// Marks the attack unfinished, fires the start effects and animation, waits for the start
    /// delay, gathers and runs the impacts, then fires the end animation and finish effects before
    /// marking the attack finished. Targets are gathered only after the start delay, so their
    /// positions at that moment decide who is hit and when.
    /// </summary>
    public override IEnumerator Execute(Vector3 speed, bool lastAttackInTurn, Dictionary<string, object> parameters)
    {
      m_attackFinished = false;

      if (parameters == null)
        parameters = new Dictionary<string, object>();

      // Dictionary.Add throws if the caller's dictionary already holds "speed" or
      // "lastAttackInTurn", so callers must not put those keys in.
      parameters.Add("speed", speed);
      parameters.Add("lastAttackInTurn", lastAttackInTurn);

      Transform center = null;
      // The passed centre is used only when PreferCenter is set and the value really is a
      // Transform; any other case falls back to the character's own transform.
      if (m_preferCenter && parameters.ContainsKey("center"))
      {
        object objectValue = parameters["center"];
        center = objectValue as Transform;
      }
      if (center == null)
      {
        center = CharacterController.transform;
      }
      List<GameObject> list = new List<GameObject>() { center.gameObject };
      TriggerVisualEffect(VFXTrigger.Start, list, new Dictionary<GameObject, Vector3>());

      PrepareAttackEffects(speed, lastAttackInTurn, parameters);

      CharacterController.GetAssetController().SetTrigger(SkillBalancing.AnimStart);

      if(m_startDelay > 0)
        yield return new WaitForSeconds(m_startDelay);

      List<DelayedImpact> impacts = CollectImpacts(center, m_radius, parameters);
      // The impact loop runs on the core game's coroutine host, and this coroutine waits for it to
      // finish, so the end animation plays after the last impact.
      yield return m_coreGame.StartCoroutine(ExecuteImpacts(impacts));

      CharacterController.GetAssetController().SetTrigger(SkillBalancing.AnimEnd);
      TriggerVisualEffect(VFXTrigger.Finish);
      FinishAttackEffects(parameters);

      m_attackFinished = true;
    }

    /// <summary>
    /// Each frame, adds the frame time and then fires every impact whose delay has been reached.
    /// With dynamic delay off, every impact fires in the first frame. Because time is added before
    /// the check, even zero-delay impacts wait one frame. Walking the list backwards lets RemoveAt
    /// run without skipping entries. Within one frame impacts fire in reverse list order.
    /// </summary>
    protected virtual IEnumerator ExecuteImpacts(List<DelayedImpact> impacts)
    {
      float time = 0.0f;
      while (impacts.Count > 0)
      {
        time += Time.deltaTime;
        for(int i = impacts.Count-1; i >= 0; i--)
        {
          if(!m_dynamicDelay || impacts[i].m_Delay <= time)
          {
            impacts[i].m_ImpactAction();
            impacts.RemoveAt(i);
          }
        }
        yield return null;
      }
    }

    /// <summary>
    /// Gathers in a fixed order: pigs, spectators, props (including rubble), then flockers.
    /// Spectators share the pig flag, so ignoring pigs also ignores spectators.
    /// </summary>
    protected virtual List<DelayedImpact> CollectImpacts(Transform origin, float radius, Dictionary<string, object> parameters)
    {
      List<DelayedImpact> impacts = new List<DelayedImpact>();
      if (!m_ignorePigs)
      {
        CollectPigImpacts(ref impacts, origin, radius, parameters);
        CollectSpectatorImpacts(ref impacts, origin, radius);
      }
      if (!m_ignoreProps)
        CollectPropImpacts(ref impacts, origin, radius);
      if (!m_ignoreFlockers)
        CollectFlockerImpacts(ref impacts, origin, radius);
      return impacts;
    }

    protected void CollectPigImpacts(ref List<DelayedImpact> impacts, Transform origin, float radius, Dictionary<string, object> parameters)
    {
      List<BaseCharacterController> pigs = m_coreGame.GetAllEnemiesWithinDistance(origin.position, radius);
      if (pigs != null)
      {
        //exclude self if pig and self is ignored
        if (m_ignoreSelf && CharacterController is PigCharacterController)
          pigs.Remove(CharacterController);
          
        foreach (PigCharacterController pig in pigs)
        {
          // A pig is skipped if either its asset controller's object or its own object was added
          // through AddIgnore.
          if (m_ignoreList.Contains(pig.GetAssetController().gameObject) || m_ignoreList.Contains(pig.gameObject))
            continue;
          AddPigImpact(ref impacts, origin.position, pig, parameters);
        }       
      }
    }

    /// <summary>
    /// Places the hit point on the pig's capsule surface facing the origin, raised by half of the
    /// taller capsule (attacker's or pig's). Delay is the distance divided by m_radius, capped at
    /// 1, times m_duration. With radius 4 and duration 1, a pig 2 units away is hit after 0.5 s,
    /// and one 6 units away after 1 s. If the origin is at the pig's position, Unity normalizes the
    /// zero vector to zero and the hit point sits at the pig's centre.
    /// </summary>
    protected void AddPigImpact(ref List<DelayedImpact> impacts, Vector3 origin, PigCharacterController pig, Dictionary<string, object> parameters)
    {
      Vector3 hitPoint = pig.transform.position + (origin - pig.transform.position).normalized * pig.GetCapsuleCollider().radius;
      if (CharacterController.GetCapsuleCollider().height > pig.GetCapsuleCollider().height)
        hitPoint.y += CharacterController.GetCapsuleCollider().height * 0.5f;
      else
        hitPoint.y += pig.GetCapsuleCollider().height * 0.5f;

      float delay = Mathf.Min(1.0f, (origin - pig.transform.position).magnitude / m_radius) * m_duration;

      // The closure captures the local pig and the same parameters dictionary by reference, so
      // later changes to that dictionary are seen when the impact fires.
      BaseCharacterController localPig = pig;
      impacts.Add(new DelayedImpact(delay, delegate ()
      {
        UpdateHitImpactPig(localPig, hitPoint, true, parameters);
      }));
    }

    protected void CollectPropImpacts(ref List<DelayedImpact> impacts, Transform origin, float radius)
    {
      float delay = 0.0f;

      //do ArenaProps first
      List<ArenaProp> props = m_coreGame.GetAllArenaPropsWithinDistance(origin.position, radius, null);
      if (props != null)
      {
        foreach (ArenaProp prop in props)
        {
          // Only props whose balancing enables range activation can be hit by area skills.
          if (!prop.GetBalancing().RangeActivation || m_ignoreList.Contains(prop.gameObject))
            continue;
          AddPropImpact(ref impacts, origin.position, prop);
        }
      }

      List<RubblePiece> rubbles = m_coreGame.GetAllRubbleWithinDistance(origin.position, radius);
      if (rubbles != null)
      {
        foreach (RubblePiece rubble in rubbles)
        {
          if (m_ignoreList.Contains(rubble.gameObject))
            continue;
          // Rubble uses the same distance-based delay, but it is pushed by a force instead of
          // running the hit-impact path.
          delay = Mathf.Min(1.0f, (origin.position - rubble.transform.position).magnitude / m_radius) * m_duration;

          Vector3 direction = rubble.transform.position - origin.position;
          // The push direction keeps the horizontal offset from the origin and replaces the height
          // with a random value from 0 to 1, so rubble is pushed away and somewhat upward.
          direction.y = UnityEngine.Random.Range(0, 1.0f);

          RubblePiece localRubble = rubble;
          impacts.Add(new DelayedImpact(delay, delegate ()
            {
              localRubble.ApplyForce(direction, FactorSpeedAmount);
            }));
        }
      }
    }

    /// <summary>
    /// The hit point is the closest point on the prop collider's bounds to the origin, or the
    /// prop's position if it has no collider. It is raised by half the attacker's capsule height,
    /// not the prop's.
    /// </summary>
    protected void AddPropImpact(ref List<DelayedImpact> impacts, Vector3 origin, ArenaProp prop)
    {
      Collider collider = prop.GetComponent<Collider>();
      Vector3 hitPoint = collider != null ? collider.ClosestPointOnBounds(origin) : prop.transform.position;
      hitPoint.y += CharacterController.GetCapsuleCollider().height * 0.5f;

      float delay = Mathf.Min(1.0f, (origin - prop.transform.position).magnitude / m_radius) * m_duration;

      ArenaProp localProp = prop;
      impacts.Add(new DelayedImpact(delay, delegate ()
      {
        UpdateHitImpactProp(localProp, hitPoint);
      }));
    }

    protected void CollectSpectatorImpacts(ref List<DelayedImpact> impacts, Transform origin, float radius)
    {
      float delay = 0.0f;

      // Spectators are looked up through the registry, and none are hit if no manager is
      // registered.
      SpectatorManager spectatorManager = MonoBehaviourRegistry.Instance.GetMonoBehaviour<SpectatorManager>();
      if (spectatorManager != null)
      {
        Vector3 hitPoint = origin.position;
        List<Spectator> spectators = spectatorManager.GetAllSpectatorsWithinDistance(origin.position, radius);
        foreach (Spectator spectator in spectators)
        {
          if (m_ignoreList.Contains(spectator.gameObject))
            continue;
          hitPoint = spectator.transform.position;
          CapsuleCollider cc = spectator.GetComponentInChildren<CapsuleCollider>();
          // A spectator with a capsule collider in its children is hit on the capsule's surface
          // facing the origin. A spectator without one is hit at its position.
          if (cc != null)
            hitPoint = spectator.transform.position + (origin.position - spectator.transform.position).normalized * cc.radius;
          delay = Mathf.Min(1.0f, (origin.position - spectator.transform.position).magnitude / m_radius) * m_duration;
          Spectator localSpectator = spectator;
          impacts.Add(new DelayedImpact(delay, delegate ()
            {
              UpdateHitImpactSpectator(localSpectator, hitPoint);
            }));
        }
      }
    }

    /// <summary>
    /// At most one flocker per team is hit: the team is considered only if its own transform is
    /// within the radius, and then only its closest eligible flocker takes the impact.
    /// </summary>
    protected void CollectFlockerImpacts(ref List<DelayedImpact> impacts, Transform origin, float radius)
    {
      float targetHeights = CharacterController.GetCapsuleCollider().height;
      float delay = 0.0f;

      //player flockers
      FlockerTeam team = m_coreGame.GetPlayerFlockerTeam();
      if (team != null && (team.transform.position - origin.position).magnitude <= radius)
      {
        FlockerCharacterController flocker = GetClosestFlocker(origin.position, team) as FlockerCharacterController;
        if (flocker != null)
        {
          Vector3 hitPoint = flocker.transform.position + (origin.position - flocker.transform.position).normalized * flocker.GetCapsuleCollider().radius;
          hitPoint.y += targetHeights > flocker.GetCapsuleCollider().height ? targetHeights * 0.5f : flocker.GetCapsuleCollider().height * 0.5f;
          delay = Mathf.Min(1.0f, (origin.position - flocker.transform.position).magnitude / m_radius) * m_duration;
          FlockerTeam playerTeam = team;
          impacts.Add(new DelayedImpact(delay, delegate ()
          {
            // CurrentDamage is read when the impact fires, so the player team takes the attacker's
            // damage at that moment.
            UpdateHitImpactPlayer(playerTeam, CharacterController.CurrentDamage, flocker);
          }));
        }
      }

      //opponent flockers
      if(m_coreGame is CoreGamePlayPvP)
      {
        CoreGamePlayPvP pvpGame = m_coreGame as CoreGamePlayPvP;
        team = pvpGame.GetOpponentFlockerTeam();
        if (team != null && (team.transform.position - origin.position).magnitude <= radius)
        {
          FlockerCharacterController flocker = GetClosestFlocker(origin.position, team) as FlockerCharacterController;
          if (flocker != null)
          {
            Vector3 hitPoint = flocker.transform.position + (origin.position - flocker.transform.position).normalized * flocker.GetCapsuleCollider().radius;
            hitPoint.y += targetHeights > flocker.GetCapsuleCollider().height ? targetHeights * 0.5f : flocker.GetCapsuleCollider().height * 0.5f;
            delay = Mathf.Min(1.0f, (origin.position - flocker.transform.position).magnitude / m_radius) * m_duration;
            // For the opponent team, damage is read now, while the impacts are collected, and
            // stored in the closure.
            float damage = CharacterController.CurrentDamage;
            impacts.Add(new DelayedImpact(delay, delegate ()
            {
              UpdateHitImpactPvP(team, damage, hitPoint);
            }));
          }
        }
      }
    }
    
    /// <summary>
    /// Builds a new parameter set with the team, damage, flocker and the face anchor's position as
    /// hit point, triggers the ImpactPlayer effects, then plays the flocker's hit reaction.
    /// </summary>
    protected virtual void UpdateHitImpactPlayer(FlockerTeam team, float damage, FlockerCharacterController flocker)
    {
      if (team == null)
        return;

      var parameters = new Dictionary<string, object>();
      parameters["target"] = team.gameObject;
      parameters["damage"] = damage;
      parameters["flocker"] = flocker;
      parameters["hitpoint"] = flocker.GetAssetController().GetAnchor(AssetControllerAnchor.AnchorFace, true).position;
      TriggerAttackEffects(AttackEffectTriggers.ImpactPlayer, parameters);

      if (flocker != null)
        flocker.PlayGetHit();
    }

    /// <summary>
    /// Returns the team's closest flocker, or null when even that one lies outside m_radius, since
    /// every other flocker is farther away. When self is ignored and the closest flocker is the
    /// caster, it scans the rest of the team for the nearest one within m_radius. The search
    /// distance starts at m_radius + 10, so any flocker within the radius can win.
    /// </summary>
    private BaseCharacterController GetClosestFlocker(Vector3 position, FlockerTeam team)
    {
      BaseCharacterController closestFlocker = team.GetClosestFlockerToPosition(position);
      if ((closestFlocker.transform.position - position).magnitude > m_radius)
        return null;
      if (!m_ignoreSelf || CharacterController != closestFlocker)
        return closestFlocker;

      closestFlocker = null;

      List<FlockerCharacterController> flockers = new List<FlockerCharacterController>(team.GetFlockerList());
      flockers.Remove(CharacterController as FlockerCharacterController);

      float distance = m_radius + 10;
      foreach (FlockerCharacterController flocker in flockers)
      {
        float newDistance = (flocker.transform.position - position).magnitude;
        if (newDistance > m_radius || newDistance > distance)
          continue;
        distance = newDistance;
        closestFlocker = flocker;
      }
     
      return closestFlocker;
    }

    /// <summary>
    /// Clearing the ignore list here means ignores added with AddIgnore last for one attack only.
    /// </summary>
    public override void CleanUpAttackState(bool moved = true, bool callBase = true)
    {
      base.CleanUpAttackState(moved, callBase);

      m_ignoreList.Clear();
    }

    /// <summary>
    /// Duplicates are rejected, so one RemoveIgnore call always lifts an ignore.
    /// </summary>
    public override void AddIgnore(GameObject obj)
    {
      if (m_ignoreList.Contains(obj))
        return;
      m_ignoreList.Add(obj);
    }

    public override void RemoveIgnore(GameObject obj)
    {
      if (!m_ignoreList.Contains(obj))
        return;
      m_ignoreList.Remove(obj);
    }
  }
}
