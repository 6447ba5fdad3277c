using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace _Core
{
	/// <summary>
	/// Makes sprites, texts and buttons.
	/// </summary>
	public static class EntityFactory
	{
		/// <summary>
		/// A sprite of the whole texture at the top-left of the screen, as for backgrounds.
		/// </summary>
		public static Entity CreateSprite(string name, Texture2D texture)
		{
			return CreateSprite(name, texture, Vector2.Zero, Vector2.Zero);
		}

		/// <summary>
		/// An entity with nothing to draw yet; a Texture2DComponent is added to it afterwards.
		/// </summary>
		public static Entity CreateSprite(string name, Vector2 position)
		{
			return new Entity(name, position);
		}

		/// <summary>
		/// A sprite of the sprite sheet frame spriteName.
		/// </summary>
		public static Entity CreateSprite(string name, string spriteName, Vector2 position, float layerDepth)
		{
			SpriteSheetDB spriteSheetDb = GameBase.ptr.Database.Get(SpriteSheetDB.key) as SpriteSheetDB;
			SpriteSheet sheet = spriteSheetDb.GetSpriteSheetFromTextureName(spriteName);
			return CreateSprite(name, sheet.Texture, position, sheet.SourceRectangle(spriteName));
		}

		public static Entity CreateSprite(string name, Texture2D texture, Vector2 position, Vector2 origin)
		{
			Entity entity = new Entity(name, position);
			entity.Texture = texture;
			entity.Origin = origin;
			return entity;
		}

		/// <summary>
		/// A sprite of the part of the texture inside sourceRectangle.
		/// </summary>
		public static Entity CreateSprite(string name, Texture2D texture, Vector2 position, Rectangle sourceRectangle)
		{
			Entity entity = CreateSprite(name, texture, position, Vector2.Zero);
			entity.SourceRectangle = sourceRectangle;
			return entity;
		}

		public static Entity CreateSpriteCentreOrigin(string name, Texture2D texture, Vector2 position)
		{
			return CreateSprite(name, texture, position, new Vector2(texture.Width / 2f, texture.Height / 2f));
		}

		public static Entity CreateText(string name, FontType font, Vector2 position, string text, Color color)
		{
			return CreateText(name, font, position, text, color, Vector2.Zero, TextProperties.FontRegularLeft);
		}

		public static Entity CreateText(string name, FontType font, Vector2 position, string text, Color color, Vector2 origin, TextProperties textProperties)
		{
			Entity entity = new Entity(name, position);
			entity.Font = font;
			entity.Text = text;
			entity.Color = color;
			entity.Origin = origin;
			entity.TextProperties = textProperties;
			return entity;
		}

		/// <summary>
		/// A button: the pad button's icon at position and the label at position + textOffset.
		/// A new press of the pad button or of key calls handler.
		/// </summary>
		public static Entity CreateHighlightableUIButton(string name, string buttonSpriteName, Vector2 position, string text, Buttons button, Keys key, EventHandler handler, bool popup, FontType font, Vector2 textOffset = default(Vector2))
		{
			Entity entity = CreateHighlightableUIButton(name, buttonSpriteName, position, text, font, textOffset);
			entity.MakeButton(button, key, handler);
			return entity;
		}

		/// <summary>
		/// A button's icon and label that nothing presses.
		/// </summary>
		public static Entity CreateHighlightableUIButton(string name, string buttonSpriteName, Vector2 position, string text, FontType font, Vector2 textOffset)
		{
			Entity entity = CreateText(name, font, position, text, Color.White);
			entity.ButtonSpriteName = buttonSpriteName;
			entity.TextOffset = textOffset;
			entity.StateColoured = true;
			return entity;
		}
	}
}
