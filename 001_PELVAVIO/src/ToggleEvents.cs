/// <summary>
/// Names toggle events; Occupied is the only value.
/// </summary>
public enum ToggleEvents
{
	Occupied
}
