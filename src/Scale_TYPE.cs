/// <summary>
/// An enum with the single value MOVE_Y.
/// </summary>
public enum Scale_TYPE
{
	MOVE_Y
}
