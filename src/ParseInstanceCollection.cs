/*
 * Result holder for a list request: status code, URI, error, parsed items, and a completion flag.
 */
using UnityEngine;
public class ParseInstanceCollection
{
    public ParseClass parseClass;
    public string error;
    public ParseInstance[] items;
    public string uri;
    public bool isDone = true;
	public int code = -1;
 
    public ParseInstanceCollection(ParseClass parseClass)
    {
        this.parseClass = parseClass;
    }
}
