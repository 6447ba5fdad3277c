/*
 * A pause overlay shown over a running PaGameScreen. It dims the screen and offers resume,
 * purchase, save, audio toggles and exit to menu. Each closing path sets deleteMe; exiting also
 * sets the game screen's exitGame flag for that screen to act on. Saving copies the game's current
 * state into a PaStorage and writes it to the storage container.
 */
using System;
using _Core;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace _Game
{
	internal class PaMainMenuScreenOptions : GameScreen
	{
		private FontType font = FontType.NormalFont;

		private EntityManager entityManager = new EntityManager();

		private UIMenu menu;

		/// <summary>
		/// The running game whose state is saved and whose exitGame flag is set.
		/// </summary>
		private PaGameScreen game;

		/// <summary>
		/// Stays set after the first save, so later Save presses in this overlay do nothing.
		/// </summary>
		private PaStorage storage;

		private Entity entitySoundEffects;

		private Entity entityMusic;

		private Entity entityVoice;

		public PaMainMenuScreenOptions(PaGameScreen _game)
		{
			game = _game;
			// A full-screen black texture at 80% opacity dims the game underneath.
			Texture2D texture = TextureHelper.CreateTexture(GameBase.ptr.GraphicsDevice, Resolution.Width, Resolution.Height, Color.Black * 0.8f);
			Entity entity = EntityFactory.CreateSprite("background_overlay", texture);
			entity.FadeIn();
			entityManager.Add(entity);
			InitMenu();
		}

		private void InitMenu()
		{
			GameBase.ptr.Resolution.SetBackgroundColor(Color.Blue);
			menu = new UIMenu(true, TextProperties.CentreAlign, Temp.Vector2(Resolution.WidthHalf, Resolution.SafeAreaYOffset + 270f), GameBase.ptr.InputState.ActivePlayerIndex(), null, true);
			Texture2D texture = GameBase.ptr.TextureManager.Get("textures/ui/menu_bar");
			menu.Add("Resume game", ResumeMenuEntrySelected, texture, font);
			if (Purchase.CanPlayerBuyGame(GameBase.ptr.InputState.ActivePlayerIndex()))
			{
				menu.Add("Purchase", PurchaseMenuEntrySelected, texture, font);
			}
			// Save is offered only outside trial mode, when storage can save, and when the
			// location is not Max, the same value a fresh PaStorage starts with.
			if (!Purchase.IsTrialMode() && GameBase.ptr.Storage.CanSave() && game.gameLocation != PirateAdventureLocation.Max)
			{
				menu.Add("Save game", SaveGameMenuEntrySelected, texture, font);
			}
			// References kept so the toggle handlers can relabel these entries.
			entitySoundEffects = menu.Add(GetSoundEffectsString(), entitySoundEffectsSelected, texture, font);
			entityMusic = menu.Add(GetMusicString(), entityMusicSelected, texture, font);
			entityVoice = menu.Add(GetVoiceString(), entityVoiceSelected, texture, font);
			menu.Add("Exit to main menu", ExitMenuEntrySelected, texture, font);
			menu.Initialise();
		}

		public override void LoadContent()
		{
			base.LoadContent();
		}

		private string GetSoundEffectsString()
		{
			return "Sound Effects: " + ((!GameBase.ptr.AudioManager.SoundEffectsEnabled) ? "Turn on" : "Turn off");
		}

		private string GetMusicString()
		{
			return "Music: " + ((!GameBase.ptr.AudioManager.MusicEnabled) ? "Turn on" : "Turn off");
		}

		private string GetVoiceString()
		{
			return "Voice: " + ((!GameBase.ptr.AudioManager.VoiceEnabled) ? "Turn on" : "Turn off");
		}

		private void entitySoundEffectsSelected(object sender, EventArgs e)
		{
			GameBase.ptr.AudioManager.SoundEffectsEnabled = !GameBase.ptr.AudioManager.SoundEffectsEnabled;
			entitySoundEffects.SetText(GetSoundEffectsString());
		}

		private void entityMusicSelected(object sender, EventArgs e)
		{
			GameBase.ptr.AudioManager.MusicEnabled = !GameBase.ptr.AudioManager.MusicEnabled;
			entityMusic.SetText(GetMusicString());
		}

		private void entityVoiceSelected(object sender, EventArgs e)
		{
			GameBase.ptr.AudioManager.VoiceEnabled = !GameBase.ptr.AudioManager.VoiceEnabled;
			entityVoice.SetText(GetVoiceString());
		}

		private void SaveGameMenuEntrySelected(object sender, EventArgs e)
		{
			if (storage == null)
			{
				storage = new PaStorage();
				storage.gameLocation = game.gameLocation;
				storage.actions = game.actions;
				storage.playerStats = game.playerStats;
				storage.battlesStrength.Clear();
				storage.mapLocationsRevealed = game.mapLocationsRevealed;
				// Battle strengths are stored in game.battles order, one current strength per
				// battle.
				foreach (Battle battle in game.battles)
				{
					storage.battlesStrength.Add(battle.strength);
				}
				GameBase.ptr.Storage.Write(storage, GameBase.ptr.storageContainerName());
				// The "Game saved" text lives in entityManager, so it shows until the overlay
				// closes.
				Entity item = EntityFactory.CreateText(string.Empty, FontType.Hud, Temp.Vector2(Resolution.WidthHalf, Resolution.SafeAreaYOffset + 150), "Game saved", Color.White, Vector2.Zero, TextProperties.CentreAlign);
				entityManager.Add(item);
			}
		}

		private void ResumeMenuEntrySelected(object sender, EventArgs e)
		{
			deleteMe = true;
		}

		/// <summary>
		/// Closes the overlay as well as opening the purchase screen.
		/// </summary>
		private void PurchaseMenuEntrySelected(object sender, EventArgs e)
		{
			Purchase.ShowPurchaseScreen(GameBase.ptr.InputState.ActivePlayerIndex());
			deleteMe = true;
		}

		/// <summary>
		/// Closes the overlay and leaves ending the game to the game screen through its flag.
		/// </summary>
		private void ExitMenuEntrySelected(object sender, EventArgs e)
		{
			deleteMe = true;
			game.exitGame = true;
		}

		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);
			entityManager.Update(gameTime);
			menu.Update(gameTime);
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			base.Draw(spriteBatch);
			entityManager.Draw(spriteBatch);
			menu.Draw(spriteBatch);
		}

		/// <summary>
		/// B, Back or Start marks the overlay for closing, but the menu still receives that same
		/// input afterwards.
		/// </summary>
		public override bool HandleInput(InputState input)
		{
			if (base.HandleInput(input))
			{
				return true;
			}
			if (input.IsNewButtonPress(Buttons.B) || input.IsNewButtonPress(Buttons.Back) || input.IsNewButtonPress(Buttons.Start))
			{
				deleteMe = true;
			}
			return menu.HandleInput(input);
		}

		public override void OnExit()
		{
			base.OnExit();
		}

		public override void OnEnter()
		{
			GameBase.ptr.Resolution.SetBackgroundColor(Color.Blue);
			base.OnEnter();
		}

		/// <summary>
		/// Overlay type and IsPopup returning true mark this as a screen drawn over another.
		/// </summary>
		public override ScreenType Type()
		{
			return ScreenType.Overlay;
		}

		public override bool IsPopup()
		{
			return true;
		}
	}
}
