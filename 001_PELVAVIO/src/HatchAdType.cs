/// <summary>
/// Ad kinds; a value's name is the placement name it is shown under (RewardVideo → "RewardVideo").
/// </summary>
public enum HatchAdType
{
    RewardVideo
}
