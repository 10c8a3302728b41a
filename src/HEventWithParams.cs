/// <summary>
/// An HEvent that also carries the arguments given after its type, as an array.
/// </summary>
public class HEventWithParams : HEvent
{
	public object[] paras;

	public HEventWithParams(string type, params object[] paras) : base(type)
	{
		this.paras = paras;
	}
}
