using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The texts of the game in the player's language. The key is the English text.
/// </summary>
public class TranslationManager : MonoBehaviour {

	public static TranslationManager Instance;

	public enum Languages { English, Turkish }

	public Languages Language = Languages.English;

	static readonly Dictionary<string, string> Turkish = new Dictionary<string, string> {
		{ "Day 1 reward", "1. gün ödülü" },
		{ "1 Gem", "1 Elmas" },
		{ "5 Gems", "5 Elmas" },
		{ "Change permission in your device's app settings", "İzni cihazınızın uygulama ayarlarından değiştirin" },
		{ "Allow Storage permission to share your photos", "Fotoğraflarınızı paylaşmak için Depolama iznini verin" },
		{ "Settings", "Ayarlar" },
		{ "Yes!", "Evet!" }
	};

	void Awake () {
		Instance = this;
	}

	/// <summary>
	/// A text with no translation stays in English.
	/// </summary>
	public string Translate (string key) {
		string text;
		if (Language == Languages.Turkish && Turkish.TryGetValue (key, out text)) {
			return text;
		}
		return key;
	}
}
