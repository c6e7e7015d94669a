/// <summary>
/// Rules for picking a target: any, active, strongest, or strongest active.
/// </summary>
public enum TargetSelectionRule
{
    Any,
    Active,
    Strongest,
    StrongestActive
}
