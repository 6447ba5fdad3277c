using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace _Core
{
	/// <summary>
	/// SpriteFont cache; a FontType is turned into its asset name by GameBase.GetFontString.
	/// </summary>
	public class FontManager
	{
		private Dictionary<string, SpriteFont> fonts = new Dictionary<string, SpriteFont>();

		public void Add(string assetName)
		{
			fonts[assetName] = GameBase.ptr.Content.Load<SpriteFont>(assetName);
		}

		public SpriteFont Get(FontType font)
		{
			string assetName = GameBase.ptr.GetFontString(font);
			if (!fonts.ContainsKey(assetName))
			{
				Add(assetName);
			}
			return fonts[assetName];
		}
	}
}
