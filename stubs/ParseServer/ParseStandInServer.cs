// Stand-in for the Parse service (parse.com REST API, the part ParseClass asks for): an HttpListener that answers
// GET /1/login?username=&password=, /1/users[/<id>] and /1/classes/<Class>[/<id>] (lists filtered by ?where=<json>)
// from the users and objects kept in a JSON file: { "users": [ {...} ], "classes": { "<Class>": [ {...} ] } }.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

/// <summary>
/// Answers Parse REST GET requests from a JSON file read once at Start, on a background loop that
/// ends when Stop closes the listener. Unlike Parse, it ignores the application and session headers
/// and never writes, so edits to the file are seen only at the next Start.
/// </summary>
public class ParseStandInServer
{
	string dataFilePath;
	HttpListener listener = new HttpListener();
	JsonObject data;

	public ParseStandInServer(string dataFilePath, string prefix)
	{
		this.dataFilePath = dataFilePath;
		listener.Prefixes.Add(prefix);
	}

	public void Start()
	{
		data = JsonNode.Parse(File.ReadAllText(dataFilePath)).AsObject();
		listener.Start();
		Task.Run(Serve);
	}

	public void Stop()
	{
		listener.Close();
	}

	async Task Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try {
				context = await listener.GetContextAsync();
			} catch (Exception) when (!listener.IsListening) {
				return;
			}
			JsonNode body;
			// Parse also takes POST, PUT and DELETE. Here any method other than GET gets 405.
			int status = context.Request.HttpMethod == "GET" ? Answer(context.Request.RawUrl, out body) : Fail(405, 100, "only GET is served", out body);
			byte[] bytes = Encoding.UTF8.GetBytes(body.ToJsonString());
			context.Response.StatusCode = status;
			context.Response.ContentType = "application/json";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}

	int Answer(string rawUrl, out JsonNode body)
	{
		string[] pathAndQuery = rawUrl.Split('?', 2);
		string[] path = pathAndQuery[0].Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
		Dictionary<string, string> query = new Dictionary<string, string>();
		if (pathAndQuery.Length > 1)
			foreach (string pair in pathAndQuery[1].Split('&'))
			{
				string[] nameValue = pair.Replace('+', ' ').Split('=', 2);
				query[Uri.UnescapeDataString(nameValue[0])] = nameValue.Length > 1 ? Uri.UnescapeDataString(nameValue[1]) : "";
			}

		if (path.Length < 2 || path[0] != "1")
			return Fail(404, 100, "unknown path", out body);
		if (path[1] == "login" && path.Length == 2)
			return Login(query, out body);

		IEnumerable<JsonNode> rows = null;
		int idAt = 0;
		if (path[1] == "users" && path.Length <= 3)
		{
			rows = (JsonArray)data["users"];
			idAt = 2;
		}
		else if (path[1] == "classes" && path.Length >= 3 && path.Length <= 4)
		{
			rows = (JsonArray)data["classes"]?[path[2]] ?? new JsonArray();
			idAt = 3;
		}
		if (rows == null)
			return Fail(404, 100, "unknown path", out body);

		if (path.Length > idAt)
		{
			JsonNode row = rows.FirstOrDefault(r => (string)r["objectId"] == path[idAt]);
			if (row == null)
				return Fail(404, 101, "object not found for get", out body);
			body = Public(row);
			return 200;
		}

		JsonObject where = null;
		if (query.ContainsKey("where"))
		{
			try {
				where = JsonNode.Parse(query["where"]).AsObject();
			} catch (Exception) {
				return Fail(400, 107, "invalid JSON", out body);
			}
		}
		body = new JsonObject { ["results"] = new JsonArray(rows.Where(r => Matches(r.AsObject(), where)).Select(Public).ToArray()) };
		return 200;
	}

	int Login(Dictionary<string, string> query, out JsonNode body)
	{
		string username, password;
		query.TryGetValue("username", out username);
		query.TryGetValue("password", out password);
		JsonNode user = ((JsonArray)data["users"]).FirstOrDefault(u => username != null && (string)u["username"] == username && (string)u["password"] == password);
		if (user == null)
			return Fail(404, 101, "invalid login parameters", out body);
		body = Public(user);
		body["sessionToken"] = "r:" + Guid.NewGuid().ToString("N");
		return 200;
	}

	static JsonNode Public(JsonNode row)
	{
		JsonObject copy = row.DeepClone().AsObject();
		copy.Remove("password");
		return copy;
	}

	static int Fail(int status, int code, string error, out JsonNode body)
	{
		body = new JsonObject { ["code"] = code, ["error"] = error };
		return status;
	}

	// Parse's where: { "key": value } for equality, or { "key": { "$lt"|"$lte"|"$gt"|"$gte"|"$ne": value } }.
	static bool Matches(JsonObject row, JsonObject where)
	{
		if (where == null)
			return true;
		foreach (KeyValuePair<string, JsonNode> condition in where)
		{
			JsonNode have = row[condition.Key];
			JsonObject operators = condition.Value as JsonObject;
			if (operators != null && operators.All(o => o.Key.StartsWith("$")))
			{
				foreach (KeyValuePair<string, JsonNode> o in operators)
					if (!Compare(o.Key, have, o.Value))
						return false;
			}
			else if (!JsonNode.DeepEquals(have, condition.Value))
				return false;
		}
		return true;
	}

	static bool Compare(string op, JsonNode have, JsonNode value)
	{
		if (op == "$ne")
			return !JsonNode.DeepEquals(have, value);
		if (have == null || value == null)
			return false;
		int c = have.GetValueKind() == JsonValueKind.Number && value.GetValueKind() == JsonValueKind.Number
			? have.GetValue<double>().CompareTo(value.GetValue<double>())
			: string.CompareOrdinal(have.ToString(), value.ToString());
		switch (op)
		{
		case "$lt": return c < 0;
		case "$lte": return c <= 0;
		case "$gt": return c > 0;
		case "$gte": return c >= 0;
		// Parse supports other query operators, such as $in or $exists. Here they never match.
		default: return false;
		}
	}
}
