/// <summary>
/// An event with only a type string, the key that dispatchEvent looks listeners up by.
/// </summary>
public class HEvent
{
	public string type;

	public HEvent(string type)
	{
		this.type = type;
	}
}
