using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace _Core
{
	/// <summary>
	/// The game object: its managers, its screen stack and its sprite batch. Each frame the top
	/// screen gets the input and the update, screens that asked to go are removed, and the
	/// screens and the shared entity managers are drawn.
	/// </summary>
	public class GameBase : Game
	{
		public static GameBase ptr;

		private GraphicsDeviceManager graphics;
		private SpriteBatch spriteBatch;
		internal List<GameScreen> screens = new List<GameScreen>();

		public AudioManager AudioManager { get; private set; }
		public RandomGenerator Rand { get; private set; }
		public TextureManager TextureManager { get; private set; }
		public FontManager FontManager { get; private set; }
		public Database Database { get; private set; }
		public EntityManagerContainer EntityManagerContainer { get; private set; }
		public InputState InputState { get; private set; }
		public Resolution Resolution { get; private set; }
		public StorageManager Storage { get; private set; }
		public Difficulty Difficulty { get; set; }

		public GameBase()
		{
			ptr = this;
			graphics = new GraphicsDeviceManager(this);
			graphics.PreferredBackBufferWidth = Resolution.Width;
			graphics.PreferredBackBufferHeight = Resolution.Height;
			Content = new CoreContentManager(Services, "Content");
			IsMouseVisible = true;
			AudioManager = new AudioManager();
			Rand = new RandomGenerator();
			TextureManager = new TextureManager();
			FontManager = new FontManager();
			Database = new Database();
			EntityManagerContainer = new EntityManagerContainer();
			InputState = new InputState();
			Resolution = new Resolution();
			Storage = new StorageManager();
		}

		/// <summary>
		/// Default settings: every sound switch on and normal difficulty. Runs once, before
		/// LoadContent.
		/// </summary>
		protected virtual void initGameSettings()
		{
			AudioManager.MusicEnabled = true;
			AudioManager.SoundEffectsEnabled = true;
			AudioManager.VoiceEnabled = true;
			Difficulty = Difficulty.Normal;
			EntityManagerContainer.Init();
		}

		protected override void Initialize()
		{
			initGameSettings();
			base.Initialize();
		}

		protected override void LoadContent()
		{
			spriteBatch = new SpriteBatch(GraphicsDevice);
			base.LoadContent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				DisposeGraphics(graphics);
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Disposes a game's graphics device and deletes its GL context at once. MonoGame deletes
		/// the context only in a later frame of a run loop, by then after the game's SDL has quit,
		/// and that crashes the next game of the process, such as the error handler.
		/// </summary>
		internal static void DisposeGraphics(GraphicsDeviceManager graphics)
		{
			graphics.Dispose();
			typeof(GraphicsDevice).GetMethod("DisposeContexts", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
		}

		/// <summary>
		/// The name of the save file.
		/// </summary>
		public virtual string storageContainerName()
		{
			return "save";
		}

		/// <summary>
		/// Pushes the screen on top of the stack and loads it.
		/// </summary>
		public void AddScreen(GameScreen screen)
		{
			screens.Add(screen);
			screen.LoadContent();
		}

		/// <summary>
		/// The sprite sheet frame of a pad button's icon.
		/// </summary>
		public string ButtonToTextureName(Buttons button)
		{
			switch (button)
			{
				case Buttons.A: return "button_a";
				case Buttons.B: return "button_b";
				case Buttons.X: return "button_x";
				case Buttons.Y: return "button_y";
				case Buttons.Start: return "button_start";
				case Buttons.Back: return "button_back";
				case Buttons.LeftShoulder: return "button_left_shoulder";
				default: return "button_right_shoulder";
			}
		}

		/// <summary>
		/// The colour of a piece of interface in a state: button and menu labels are white when
		/// chosen or active, grey when not, dark grey when they can't be chosen; shadows are black.
		/// </summary>
		public virtual Color GetColor(UiComponent uiComponent, UiState state)
		{
			switch (uiComponent)
			{
				case UiComponent.ButtonText:
					switch (state)
					{
						case UiState.Unselected: return Color.Gray;
						case UiState.Faded:
						case UiState.Null:
						case UiState.TEXT_DISABLED: return Color.DarkGray;
						default: return Color.White;
					}
				case UiComponent.ButtonTextShadow: return Color.Black;
				case UiComponent.Accent: return Color.Gold;
				case UiComponent.Secondary: return Color.Gray;
				default: return Color.White;
			}
		}

		/// <summary>
		/// The font asset of a font type: every type is one of the five fonts the game loads.
		/// </summary>
		public virtual string GetFontString(FontType font)
		{
			switch (font)
			{
				case FontType.Small:
				case FontType.Button:
				case FontType.DefaultSmall:
				case FontType.Hud:
				case FontType.NormalFont:
				case FontType.Substitute14:
				case FontType.FONT_TIMES_NEW_ROMAN_30:
					return "fonts/FontSmall";
				case FontType.Large:
				case FontType.SpookyLarge:
				case FontType.PirateText42:
					return "fonts/FontLarge";
				case FontType.MCASmall:
				case FontType.PirateText36:
					return "fonts/FontMcaSmall";
				case FontType.MCALarge:
					return "fonts/FontMcaLarge";
				default:
					return "fonts/FontMedium";
			}
		}

		protected override void Update(GameTime gameTime)
		{
			InputState.Update();
			AudioManager.Update(gameTime);
			if (screens.Count > 0)
			{
				GameScreen top = screens[screens.Count - 1];
				top.HandleInput(InputState);
				top.Update(gameTime);
			}
			RemoveDeletedScreens();
			base.Update(gameTime);
		}

		/// <summary>
		/// Removes every screen that asked to go; the screen left on top, if it was not the top
		/// before, is told it has been entered.
		/// </summary>
		private void RemoveDeletedScreens()
		{
			GameScreen top = screens.Count > 0 ? screens[screens.Count - 1] : null;
			foreach (GameScreen screen in screens.ToArray())
			{
				if (screen.IsDeleted)
				{
					screens.Remove(screen);
					screen.OnExit();
					screen.UnloadContent();
				}
			}
			if (screens.Count > 0 && screens[screens.Count - 1] != top)
			{
				screens[screens.Count - 1].OnEnter();
			}
		}

		protected override void Draw(GameTime gameTime)
		{
			GraphicsDevice.Clear(Resolution.BackgroundColor);
			int first = screens.Count - 1;
			while (first > 0 && screens[first].IsPopup())
			{
				first--;
			}
			foreach (GameScreen screen in screens.GetRange(System.Math.Max(first, 0), screens.Count - System.Math.Max(first, 0)))
			{
				BeginSpriteBatch();
				screen.Draw(spriteBatch);
				spriteBatch.End();
			}
			BeginSpriteBatch();
			EntityManagerContainer.Draw(spriteBatch);
			spriteBatch.End();
			base.Draw(gameTime);
		}

		private void BeginSpriteBatch()
		{
			spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, DepthStencilState.Default, RasterizerState.CullNone, null, Resolution.getTransformationMatrix());
		}
	}
}
