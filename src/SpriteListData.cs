/*
 * Finds the game's UI sprites by name (the ghost portraits, the save-slot scenario images, the
 * digits of UIImageNumbers): each is the Resources sprite "Sprites/<name>", kept once loaded.
 * A missing sprite gives null and a warning.
 */
using System.Collections.Generic;
using UnityEngine;

public static class SpriteListData
{
	const string SPRITE_PATH = "Sprites/";

	static readonly Dictionary<string, Sprite> sSprites = new Dictionary<string, Sprite>();

	public static Sprite GetSprite(string name)
	{
		Sprite sprite;
		if (sSprites.TryGetValue(name, out sprite) && sprite != null)
			return sprite;

		sprite = Resources.Load<Sprite>(SPRITE_PATH + name);
		if (sprite == null)
		{
			Utils.WDLogger.LogWarning("SpriteListData: no sprite " + name);
			return null;
		}
		sSprites[name] = sprite;
		return sprite;
	}
}
