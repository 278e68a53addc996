// Stand-in for the UniParse package's UniParse (a parse.com REST client): makes the requests of ParseClass against
// the Parse REST API ("/1" + path) at the base URL in the environment variable PARSE_URL (default http://127.0.0.1:8765/).
using System;

public class UniParse
{
	static UniParse instance;

	public static UniParse Instance
	{
		get
		{
			if (instance == null)
				instance = new UniParse();
			return instance;
		}
	}

	public string sessionToken;

	string baseUrl = Environment.GetEnvironmentVariable("PARSE_URL") ?? "http://127.0.0.1:8765/";

	public HTTP.Request Request(string method, string path)
	{
		return new HTTP.Request(method, baseUrl.TrimEnd('/') + "/1" + path);
	}
}
