/// <summary>
/// Values are powers of two, so they combine as bit flags; for example, Hit | Stay is 10.
/// </summary>
public enum TriggerEvents
{
	Collision = 1,
	Hit       = 2,
	Leave     = 4,
	Stay      = 8,
	Destroy   = 16
}
