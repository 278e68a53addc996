// Stand-in for the M2H Localization package's Language and LanguageCode: string sheets per language, read from data files.
using System;
using System.Collections.Generic;
using System.IO;

// The game spells Chinese CN and ZH; both are the one Chinese value.
public enum LanguageCode { EN, CN, ZH = CN }

public static class Language
{
	// Sheet used by Get(key) without a sheet title.
	const string DEFAULT_SHEET = "Default";

	static LanguageCode currentLanguage = LanguageCode.EN;
	static Dictionary<string, Dictionary<string, string>> sheets = new Dictionary<string, Dictionary<string, string>>();

	public static LanguageCode CurrentLanguage()
	{
		return currentLanguage;
	}

	public static void SwitchLanguage(LanguageCode code)
	{
		currentLanguage = code;
	}

	public static string Get(string key)
	{
		return Get(key, DEFAULT_SHEET);
	}

	// A key missing from the current language's sheet falls back to English, then to the key itself.
	public static string Get(string key, string sheetTitle)
	{
		string value;
		if (Sheet(currentLanguage, sheetTitle).TryGetValue(key, out value) || Sheet(LanguageCode.EN, sheetTitle).TryGetValue(key, out value))
			return value;
		return key;
	}

	// Reads data/Languages/<EN|CN>/<sheetTitle>.txt once, as "key=value" lines; a missing file is an empty sheet.
	static Dictionary<string, string> Sheet(LanguageCode code, string sheetTitle)
	{
		string path = Path.Combine(AppContext.BaseDirectory, "data", "Languages", code == LanguageCode.EN ? "EN" : "CN", sheetTitle + ".txt");
		Dictionary<string, string> sheet;
		if (sheets.TryGetValue(path, out sheet))
			return sheet;
		sheet = new Dictionary<string, string>();
		if (File.Exists(path))
			foreach (string line in File.ReadAllLines(path))
			{
				int split = line.IndexOf('=');
				if (split > 0)
					sheet[line.Substring(0, split)] = line.Substring(split + 1);
			}
		sheets[path] = sheet;
		return sheet;
	}
}
