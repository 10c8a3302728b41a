/// <summary>
/// The build's language: none follows the device or the player's choice, cn forces Chinese, and the
/// YOUMUZI build reads the Chinese text only.
/// </summary>
public enum CUR_LAN
{
	none,
	YOUMUZI,
	cn
}
