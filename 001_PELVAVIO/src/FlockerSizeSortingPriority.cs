/// <summary>
/// Ranks flocker sizes for sorting with explicit values, from Small at 0 to Fat at 4.
/// </summary>
public enum FlockerSizeSortingPriority
{
    Small = 0,
    Regular = 1,
    Strong = 2,
    Tall = 3,
    Fat = 4
}
