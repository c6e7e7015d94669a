/*
 * Holds effect prefabs for a prop and exposes their names, returning an empty string for any slot
 * left unassigned. GetTurnEndEffect reads TurnEffect.
 */
using UnityEngine;

public class ArenaPropVFXHandler : MonoBehaviour
{
    public GameObject ReceiveHitEffect;
    public GameObject DealHitEffect;
    public GameObject TurnEffect;
    public GameObject DeathEffect;

    public string GetReceiveHitEffect() { return ReceiveHitEffect == null ? string.Empty : ReceiveHitEffect.name; }
    public string GetDealHitEffect() { return DealHitEffect == null ? string.Empty : DealHitEffect.name; }
    public string GetTurnEndEffect() { return TurnEffect == null ? string.Empty : TurnEffect.name; }
    public string GetDeathEffect() { return DeathEffect == null ? string.Empty : DeathEffect.name; }
}
