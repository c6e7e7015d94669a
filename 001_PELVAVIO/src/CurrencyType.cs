/// <summary>
/// Names the two currencies with explicit values: Eggs is 0 and Gold is 1.
/// </summary>
public enum CurrencyType
{
    Eggs = 0,
    Gold = 1
}
