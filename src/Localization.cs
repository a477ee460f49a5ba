using System.Collections.Generic;

/// <summary>
/// The game's texts by key.
/// </summary>
public static class Localization {

	static Dictionary<string, string> texts = new Dictionary<string, string> {
		{ "win", "You win!" },
		{ "lose", "You lose!" },
		{ "pause", "Pause" },
	};

	public static string getText (string key) {
		return texts[key];
	}
}
