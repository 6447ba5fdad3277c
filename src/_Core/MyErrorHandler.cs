/*
 * Builds the whole message once in the constructor and draws it every frame in the title-safe
 * corner. LoadContent makes the sprite batch and loads the small font from the "Content" folder.
 * Update polls the keyboard and player one's pad, and Exit ends the run.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace _Core
{
	/// <summary>
	/// A game of its own that shows an exception that ended the game: its message and stack
	/// trace, until the window is closed or Escape, Enter or the pad's Back is pressed.
	/// </summary>
	public class MyErrorHandler : Game
	{
		private GraphicsDeviceManager graphics;
		private SpriteBatch spriteBatch;
		private SpriteFont font;

		internal string Text;

		public MyErrorHandler(Exception ex)
		{
			graphics = new GraphicsDeviceManager(this);
			graphics.PreferredBackBufferWidth = Resolution.Width;
			graphics.PreferredBackBufferHeight = Resolution.Height;
			Content = new ContentManager(Services, "Content");
			Window.Title = "Error";
			// Wrap keeps existing line breaks, so the heading, the type-and-message line and each
			// stack trace line start fresh lines, each then cut at spaces to 110 characters; a
			// null stack trace adds nothing, since concatenating null gives an empty string.
			Text = StringHelper.Wrap("An error has occurred and the game has to close.\n\n" + ex.GetType().Name + ": " + ex.Message + "\n\n" + ex.StackTrace, 110);
		}

		protected override void LoadContent()
		{
			spriteBatch = new SpriteBatch(GraphicsDevice);
			font = Content.Load<SpriteFont>("fonts/FontSmall");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				GameBase.DisposeGraphics(graphics);
			}
			base.Dispose(disposing);
		}

		protected override void Update(GameTime gameTime)
		{
			KeyboardState keyboard = Keyboard.GetState();
			// This reads held keys, not new presses, so any frame in which one of these is down
			// exits; only player one's pad is checked.
			if (keyboard.IsKeyDown(Keys.Escape) || keyboard.IsKeyDown(Keys.Enter) || GamePad.GetState(PlayerIndex.One).IsButtonDown(Buttons.Back))
			{
				Exit();
			}
			base.Update(gameTime);
		}

		protected override void Draw(GameTime gameTime)
		{
			GraphicsDevice.Clear(Color.DarkBlue);
			spriteBatch.Begin();
			// The text sits at (64, 36), one twentieth of 1280 and 720, drawn at 0.75 scale. Begin
			// has no transformation matrix, so these are back-buffer pixels.
			spriteBatch.DrawString(font, Text, new Vector2(Resolution.SafeAreaXOffset, Resolution.SafeAreaYOffset), Color.White, 0f, Vector2.Zero, 0.75f, SpriteEffects.None, 0f);
			spriteBatch.End();
			base.Draw(gameTime);
		}
	}
}
