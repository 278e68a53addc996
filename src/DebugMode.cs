// The game's global diagnostics switch: on in this build.
public static class DebugMode {
	public static bool DEBUG = true;
}
