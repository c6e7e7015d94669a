/// <summary>
/// Names the three gacha option states: Basic, Premium and Premium10.
/// </summary>
public enum GachaRoolOptionState
{
    Basic,
    Premium,
    Premium10
}
