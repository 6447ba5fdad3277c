using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace _Core
{
	/// <summary>
	/// Texture cache. Add loads ahead of use; Get loads any texture it has not seen yet.
	/// </summary>
	public class TextureManager : GenericContainer<string, Texture2D>
	{
		public void Add(string assetName)
		{
			Get(assetName);
		}

		/// <summary>
		/// The texture, or, when it has no file, a size texture filled with color in its place.
		/// </summary>
		public Texture2D Get(string assetName, Point size, Color color)
		{
			try
			{
				return Get(assetName);
			}
			catch (ContentLoadException)
			{
				Texture2D texture = TextureHelper.CreateTexture(GameBase.ptr.GraphicsDevice, size.X, size.Y, color);
				Set(assetName, texture);
				return texture;
			}
		}

		protected override Texture2D Load(string assetName)
		{
			return GameBase.ptr.Content.Load<Texture2D>(assetName);
		}
	}
}
