// The game's tuning values and prices (formerly remote game variables), read from the settings file data/playtomic.txt.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class PlaytomicManager : MonoBehaviour {
	public string settingsFile = "playtomic.txt";
	public bool finishedGameVarsLoading;

	Dictionary<string, string> gameVars = new Dictionary<string, string>();
	Dictionary<string, string> gamePlayVars = new Dictionary<string, string>();

	public void Awake() {
		// "[GameVars]" and "[GamePlay]" lines start the two sets; other lines are key=value.
		Dictionary<string, string> current = gameVars;
		// The whole file is read synchronously in Awake. If the file is missing, ReadAllLines
		// throws, and finishedGameVarsLoading stays false.
		foreach (string raw in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "data", settingsFile))) {
			string line = raw.Trim();
			// Lines are trimmed, and lines before any header go into gameVars. "price = 50" is
			// stored as key "price" with value "50". A line starting with '=' is skipped, because
			// the index must be above zero. A later duplicate key overwrites the earlier value.
			if (line == "[GameVars]")
				current = gameVars;
			else if (line == "[GamePlay]")
				current = gamePlayVars;
			else if (line.IndexOf('=') > 0)
				current[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
		}
		finishedGameVarsLoading = true;
		if (DebugMode.DEBUG) Debug.Log("PlaytomicManager: loaded " + gameVars.Count + " game vars, " + gamePlayVars.Count + " gameplay vars");
	}

	public string GetValue(string _key) {
		return Lookup(gameVars, _key);
	}

	public string GetGamePlayValue(string _key) {
		return Lookup(gamePlayVars, _key);
	}

	string Lookup(Dictionary<string, string> _vars, string _key) {
		string value;
		// A null or missing key returns an empty string rather than null, so a caller that parses
		// the value receives empty text.
		if (_key != null && _vars.TryGetValue(_key, out value))
			return value;
		if (DebugMode.DEBUG) Debug.LogWarning("PlaytomicManager: no value for " + _key);
		return string.Empty;
	}
}
