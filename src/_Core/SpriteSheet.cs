using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace _Core
{
	/// <summary>
	/// One texture holding named sprites, each a rectangle of it. Loaded with
	/// Content.Load&lt;SpriteSheet&gt; from an atlas PNG and a text file of "name x y width height"
	/// lines.
	/// </summary>
	public class SpriteSheet
	{
		internal Texture2D Texture;

		internal Dictionary<string, Rectangle> sprites = new Dictionary<string, Rectangle>();

		public Rectangle SourceRectangle(string spriteName)
		{
			return sprites[spriteName];
		}
	}
}
