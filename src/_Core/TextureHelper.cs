using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace _Core
{
	public static class TextureHelper
	{
		/// <summary>
		/// A new texture of the given size filled with one colour.
		/// </summary>
		public static Texture2D CreateTexture(GraphicsDevice graphicsDevice, int width, int height, Color color)
		{
			Texture2D texture = new Texture2D(graphicsDevice, width, height);
			Color[] data = new Color[width * height];
			for (int i = 0; i < data.Length; ++i)
			{
				data[i] = color;
			}
			texture.SetData(data);
			return texture;
		}

		/// <summary>
		/// A new texture holding the part of source inside sourceRectangle; the part of the
		/// rectangle that lies outside source is left transparent.
		/// </summary>
		public static Texture2D CopyFrom(Texture2D source, Rectangle sourceRectangle)
		{
			Texture2D texture = new Texture2D(source.GraphicsDevice, sourceRectangle.Width, sourceRectangle.Height);
			Rectangle inside = Rectangle.Intersect(sourceRectangle, source.Bounds);
			Color[] data = new Color[sourceRectangle.Width * sourceRectangle.Height];
			if (inside.Width > 0 && inside.Height > 0)
			{
				Color[] part = new Color[inside.Width * inside.Height];
				source.GetData(0, inside, part, 0, part.Length);
				for (int y = 0; y < inside.Height; ++y)
				{
					int row = (inside.Y - sourceRectangle.Y + y) * sourceRectangle.Width + inside.X - sourceRectangle.X;
					System.Array.Copy(part, y * inside.Width, data, row, inside.Width);
				}
			}
			texture.SetData(data);
			return texture;
		}
	}
}
