using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace _Core
{
	/// <summary>
	/// A texture drawn at its entity's position, around origin, with the entity's colour, alpha
	/// and scale.
	/// </summary>
	public class Texture2DComponent
	{
		internal Texture2D Texture;
		internal Vector2 Origin;

		/// <summary>
		/// Stretch of the texture on top of the entity's scale.
		/// </summary>
		internal Vector2 Stretch = Vector2.One;

		private Entity owner;

		public Texture2DComponent(Entity owner, Texture2D texture, Vector2 origin)
		{
			this.owner = owner;
			Texture = texture;
			Origin = origin;
		}

		internal void Draw(SpriteBatch spriteBatch, Vector2 position, Color color)
		{
			spriteBatch.Draw(Texture, position, null, color, 0f, Origin, Stretch * owner.Scale, SpriteEffects.None, 0f);
		}
	}
}
