/// <summary>
/// Two channel values, none and muzhiwan.
/// </summary>
public enum channelID
{
	none,
	muzhiwan
}
