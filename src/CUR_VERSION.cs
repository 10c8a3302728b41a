/// <summary>
/// Two values of the build's version setting, V_1 and V_2.
/// </summary>
public enum CUR_VERSION
{
	V_1,
	V_2
}
