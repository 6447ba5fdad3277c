using System.Collections.Generic;

namespace _Core
{
	/// <summary>
	/// The sprite sheets by name, kept in the Database under key.
	/// </summary>
	public class SpriteSheetDB
	{
		public const string key = "SpriteSheetDB";

		private Dictionary<string, SpriteSheet> sheets = new Dictionary<string, SpriteSheet>();

		public void Set(string name, SpriteSheet sheet)
		{
			sheets[name] = sheet;
		}

		/// <summary>
		/// The sheet that holds the sprite, or null when none does.
		/// </summary>
		public SpriteSheet GetSpriteSheetFromTextureName(string spriteName)
		{
			foreach (SpriteSheet sheet in sheets.Values)
			{
				if (sheet.sprites.ContainsKey(spriteName))
				{
					return sheet;
				}
			}
			return null;
		}
	}
}
