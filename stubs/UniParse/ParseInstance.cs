// Stand-in for the UniParse package's ParseInstance: one Parse object or reply, filled in by ParseClass.
using System.Collections;

public class ParseInstance
{
	public ParseClass parseClass;
	public Hashtable json = new Hashtable();
	public string error;
	public string uri;
	public bool isDone = true;
	public int code = -1;

	public ParseInstance(ParseClass parseClass)
	{
		this.parseClass = parseClass;
	}

	public T Get<T>(string key)
	{
		return (T)json[key];
	}
}
