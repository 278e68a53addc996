// Analytics events with up to three name/value parameters, set one by one and then sent with the event through FlurryBinding.
using UnityEngine;

public static class FlurryControl2 {
	/// <summary>
	/// paramName and paramValue feed only LogEventWithParameters, and the numbered fields feed only
	/// LogEventWithThreeParameters. Nothing clears them after an event, so a parameter that is not
	/// set again is sent with its last value.
	/// </summary>
	static string paramName, paramValue;
	static string paramNameOne, paramValueOne, paramNameTwo, paramValueTwo, paramNameThree, paramValueThree;

	public static void SetParamName(string _name) { paramName = _name; }
	public static void SetParamValue(string _value) { paramValue = _value; }
	public static void SetParamNameOne(string _name) { paramNameOne = _name; }
	public static void SetParamValueOne(string _value) { paramValueOne = _value; }
	public static void SetParamNameTwo(string _name) { paramNameTwo = _name; }
	public static void SetParamValueTwo(string _value) { paramValueTwo = _value; }
	public static void SetParamNameThree(string _name) { paramNameThree = _name; }
	public static void SetParamValueThree(string _value) { paramValueThree = _value; }

	public static void LogEvent(string _event) {
		FlurryBinding.logEvent(_event, false);
	}

	public static void LogEventWithParameters(string _event) {
		// The parameter is appended to the event name as text: event "Buy" with name "item" and
		// value "Hat" is logged as "Buy {item=Hat}". An unset field shows as empty text, because
		// concatenating null gives "".
		FlurryBinding.logEvent(_event + " {" + paramName + "=" + paramValue + "}", false);
	}

	public static void LogEventWithThreeParameters(string _event) {
		// Uses the same text format with three pairs separated by ", ", for example "Buy {a=1,
		// b=2, c=3}".
		FlurryBinding.logEvent(_event + " {" + paramNameOne + "=" + paramValueOne + ", " + paramNameTwo + "=" + paramValueTwo + ", " + paramNameThree + "=" + paramValueThree + "}", false);
	}
}
