// The profile's art: blank sprites for the eight internal avatars and the league frames EditPlayerProfile
// lists (PlayerAvatar_00 to _07, AvatarFrame_League_<frame>), in AssetProviderSprites.
using System.Collections.Generic;
using UnityEngine;

namespace PELVAVIO.Example
{
	internal static partial class Art
	{
		private static void AddProfileSprites(Dictionary<string, Object> sprites)
		{
			List<string> names = new List<string>();
			for (int i = 0; i < 8; i++)
			{
				names.Add("PlayerAvatar_" + i.ToString("00"));
			}
			foreach (string frame in new[] { "Empty", "Bronze", "Silver", "Gold", "Diamond", "Champion" })
			{
				names.Add("AvatarFrame_League_" + frame);
			}
			foreach (string name in names)
			{
				sprites[name] = Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f));
				sprites[name].name = name;
			}
		}
	}
}
