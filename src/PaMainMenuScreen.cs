/*
 * The title and main menu screen. It first shows only a background and a "press Start" prompt;
 * pressing Start removes the prompt and builds the main menu. The menu can be swapped for an
 * options menu, and it is rebuilt whenever the screen is entered again or the purchase state
 * changes. Loading a save is two-step: a menu entry starts a PaStorage read, and Update later
 * pushes the game screen once that read reports done.
 */
using System;
using _Core;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace _Game
{
	internal class PaMainMenuScreen : GameScreen
	{
		private FontType font = FontType.NormalFont;

		private const int backgroundFadeTime = 250;

		private EntityManager entityManager = new EntityManager();

		/// <summary>
		/// Cleared when switching to options or back to the main menu; it is updated, drawn and
		/// given input each frame.
		/// </summary>
		private EntityManager entityManagerCredits = new EntityManager();

		/// <summary>
		/// Holds the Start prompt; while it is non-empty, the screen counts as still waiting for
		/// Start.
		/// </summary>
		private EntityManager entityManagerStart = new EntityManager();

		private UIMenu menu;

		/// <summary>
		/// Non-null only while a loaded save waits to be turned into a game screen.
		/// </summary>
		private PaStorage storage;

		private const int widthOffset = 200;

		/// <summary>
		/// Set when the menu was built with a buyable Purchase entry; UpdatePurchase compares it
		/// with the live state to know when to rebuild.
		/// </summary>
		private bool canPurchase;

		/// <summary>
		/// Set when the menu was built in trial mode with a Purchase entry whose UiState is Null.
		/// </summary>
		private bool isInTrialCannotPurchase;

		/// <summary>
		/// Kept so the toggle handlers can relabel their own entries after flipping a setting.
		/// </summary>
		private Entity entitySoundEffects;

		private Entity entityMusic;

		private Entity entityVoice;

		/// <summary>
		/// Builds no menu here; InitMainMenu runs only after Start is pressed or when the screen is
		/// entered again.
		/// </summary>
		public PaMainMenuScreen()
		{
			GameBase.ptr.Resolution.SetBackgroundColor(Color.Blue);
			Entity entity = EntityFactory.CreateSprite("background", GameBase.ptr.TextureManager.Get("textures/ui/main_menu"));
			entityManager.Add(entity);
			// The Start icon sits 100 left of centre and 500 below the safe-area offset; its label
			// goes 35 to the right and 4 up from it.
			Vector2 vector = Temp.Vector2(Resolution.WidthHalf - 100f, Resolution.SafeAreaYOffset + 500f);
			entity = EntityFactory.CreateSprite("ui_start", GameBase.ptr.ButtonToTextureName(Buttons.Start), vector, 0f);
			entity.FadeIn();
			entityManagerStart.Add(entity);
			entity = EntityFactory.CreateText("text", FontType.NormalFont, new Vector2(vector.X + 35f, vector.Y - 4f), "Start", Color.Black);
			entityManagerStart.Add(entity);
		}

		/// <summary>
		/// Replaces menu with a new one. The three branches exclude each other: a buyable game gets
		/// Purchase, trial without purchase gets a Purchase entry with UiState Null, and only
		/// otherwise is Continue offered, if storage can save and the save file exists.
		/// </summary>
		private void InitMainMenu()
		{
			menu = new UIMenu(true, TextProperties.CentreAlign, Temp.Vector2(Resolution.WidthHalf, Resolution.SafeAreaYOffset + 250f), GameBase.ptr.InputState.ActivePlayerIndex(), null, true);
			Texture2D texture2D = GameBase.ptr.TextureManager.Get("textures/ui/menu_bar");
			menu.Add("New game", newPlayMenuEntrySelected, texture2D, font, 250);
			if (Purchase.CanPlayerBuyGame(GameBase.ptr.InputState.ActivePlayerIndex()))
			{
				canPurchase = true;
				menu.Add("Purchase", PurchaseMenuEntrySelected, texture2D, font, 250);
			}
			else if (Purchase.IsTrialMode())
			{
				isInTrialCannotPurchase = true;
				Entity entity = menu.Add("Purchase", PurchaseMenuEntrySelected, texture2D, font, 250);
				entity.UiState = UiState.Null;
			}
			else if (GameBase.ptr.Storage.CanSave() && GameBase.ptr.Storage.FileExists(GameBase.ptr.storageContainerName()))
			{
				menu.Add("Continue game", LoadGameMenuEntrySelected, texture2D, font, 250);
			}
			menu.Add("Options", OptionsMenuEntrySelected, texture2D, font, 250);
			menu.Add("Credits", CreditsMenuEntrySelected, texture2D, font, 250);
			menu.Add("Exit", ExitMenuEntrySelected, texture2D, font, 250);
			menu.Initialise();
		}

		/// <summary>
		/// The Back entry runs OnInitMainMenu, which builds a new main menu in place of this one.
		/// </summary>
		private void InitOptionsMenu()
		{
			menu = new UIMenu(true, TextProperties.CentreAlign, Temp.Vector2(Resolution.WidthHalf, Resolution.SafeAreaYOffset + 230f), GameBase.ptr.InputState.ActivePlayerIndex(), null, true);
			Texture2D texture2D = GameBase.ptr.TextureManager.Get("textures/ui/menu_bar");
			entitySoundEffects = menu.Add(GetSoundEffectsString(), entitySoundEffectsSelected, texture2D, font, 250);
			entityMusic = menu.Add(GetMusicString(), entityMusicSelected, texture2D, font, 250);
			entityVoice = menu.Add(GetVoiceString(), entityVoiceSelected, texture2D, font, 250);
			menu.Add("Back", OnInitMainMenu, texture2D, font, 250);
			menu.Initialise();
		}

		/// <summary>
		/// Empties the current menu but leaves the object in place; OnEnter rebuilds the main menu
		/// when this screen is entered again.
		/// </summary>
		private void InitCredits()
		{
			menu.Clear();
			GameBase.ptr.AddScreen(new PaCreditsScreen());
		}

		public void OnInitMainMenu(object sender, EventArgs args)
		{
			entityManagerCredits.Clear();
			InitMainMenu();
		}

		public override void LoadContent()
		{
			base.LoadContent();
		}

		private void OptionsMenuEntrySelected(object sender, EventArgs e)
		{
			entityManagerCredits.Clear();
			InitOptionsMenu();
		}

		/// <summary>
		/// The game screen is added first, then the story screens in reverse story order, so the
		/// opening passage is the last one added.
		/// </summary>
		private void newPlayMenuEntrySelected(object sender, EventArgs e)
		{
			GameBase.ptr.AddScreen(new PaGameScreen(false));
			string storyText = "The man hands you the key to your cell.\n\nHe instructs you to wait an hour until he is gone, then you must escape this jail and head for the mansion at the top of the hill above Port Crown. To get in you must use the password : \"Mission Certain Death\".\n\nYou can hardly believe your luck. As requested you wait until time has passed and only then do you make your escape...";
			GameBase.ptr.AddScreen(new PaScrollingTextScreen(storyText, "skull_crossbones", "intro_speech_2"));
			storyText = "It is the 17th century, the golden age of piracy in the Caribbean.\n\nThough not so golden for you, as you languish in jail at Port Crown, your meeting with the hangman's noose only hours away. After a squabble with a rival pirate, \"Blondbeard\", the law had finally caught up with you.\n\nHowever, with death staring you in the face, and the hour of reckoning upon you, an unexpected visitor appears at your cell door.\n\nThe visitor is a hooded man, whose face you can't see. He tells you he has some news for you. He tells you that a client of his wishes to hire your talents for a... little errand. In return you will be granted your freedom.\n\nYou have little choice but to accept the request.";
			GameBase.ptr.AddScreen(new PaScrollingTextScreen(storyText, "skull_crossbones", "intro_speech_1"));
		}

		private void PurchaseMenuEntrySelected(object sender, EventArgs e)
		{
			Purchase.ShowPurchaseScreen(GameBase.ptr.InputState.ActivePlayerIndex());
		}

		/// <summary>
		/// The null guard ignores repeat presses while a read is pending; UpdateStorage starts the
		/// game once storage.done is set.
		/// </summary>
		private void LoadGameMenuEntrySelected(object sender, EventArgs e)
		{
			if (storage == null)
			{
				storage = new PaStorage();
				GameBase.ptr.Storage.Read(storage, GameBase.ptr.storageContainerName());
			}
		}

		private void CreditsMenuEntrySelected(object sender, EventArgs e)
		{
			InitCredits();
		}

		private void ExitMenuEntrySelected(object sender, EventArgs e)
		{
			GameBase.ptr.Exit();
		}

		private void ConfirmExitMessageBoxAccepted(object sender, EventArgs e)
		{
			GameBase.ptr.Exit();
		}

		/// <summary>
		/// Runs every frame, so the menu track starts again whenever no music is playing.
		/// </summary>
		private void UpdateMusic()
		{
			if (GameBase.ptr.AudioManager.CurrentMusic == string.Empty)
			{
				GameBase.ptr.AudioManager.PlayMusic("Our Story Begins");
			}
		}

		/// <summary>
		/// Clearing storage afterwards makes the game screen start only once per load.
		/// </summary>
		private void UpdateStorage()
		{
			if (storage != null && storage.done)
			{
				GameBase.ptr.AddScreen(new PaGameScreen(storage));
				storage = null;
			}
		}

		/// <summary>
		/// Rebuilds the main menu when purchase availability changes. For example, after buying
		/// during a trial, CanPlayerBuyGame turns false, the first branch fires, and the new menu
		/// may offer Continue instead of Purchase.
		/// </summary>
		private void UpdatePurchase()
		{
			if (canPurchase && !Purchase.CanPlayerBuyGame(GameBase.ptr.InputState.ActivePlayerIndex()))
			{
				canPurchase = false;
				menu.Clear();
				menu = null;
				InitMainMenu();
			}
			if (isInTrialCannotPurchase && Purchase.CanPlayerBuyGame(GameBase.ptr.InputState.ActivePlayerIndex()))
			{
				isInTrialCannotPurchase = false;
				menu.Clear();
				menu = null;
				InitMainMenu();
			}
		}

		/// <summary>
		/// The label names the action a press will take: when effects are enabled it reads "Turn
		/// off".
		/// </summary>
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

		/// <summary>
		/// Flips the setting first, so the relabel reads the new value.
		/// </summary>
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

		/// <summary>
		/// Menu input callbacks run during HandleInput; the pending-load and purchase checks run
		/// here afterwards, each frame.
		/// </summary>
		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);
			if (menu != null)
			{
				menu.Update(gameTime);
			}
			entityManager.Update(gameTime);
			entityManagerCredits.Update(gameTime);
			entityManagerStart.Update(gameTime);
			UpdateMusic();
			UpdateStorage();
			UpdatePurchase();
			GameBase.ptr.EntityManagerContainer.Update(gameTime);
		}

		/// <summary>
		/// Ends the batch the base class opened and restarts it with the resolution transform. The
		/// layers draw background, credits, Start prompt, then menu on top.
		/// </summary>
		public override void Draw(SpriteBatch spriteBatch)
		{
			base.Draw(spriteBatch);
			spriteBatch.End();
			spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearClamp, DepthStencilState.Default, RasterizerState.CullNone, null, GameBase.ptr.Resolution.getTransformationMatrix());
			entityManager.Draw(spriteBatch);
			entityManagerCredits.Draw(spriteBatch);
			entityManagerStart.Draw(spriteBatch);
			if (menu != null)
			{
				menu.Draw(spriteBatch);
			}
		}

		/// <summary>
		/// Accepts Start from any pad and makes that pad the active player, which the menus read.
		/// It returns true, swallowing input, only while the prompt remains; once pressed it
		/// returns false, so the new menu gets this frame's input.
		/// </summary>
		private bool HandleInputStartButton(InputState input)
		{
			PlayerIndex playerIndex;
			if (entityManagerStart.Count > 0)
			{
				if (input.IsNewButtonPress(Buttons.Start, null, out playerIndex))
				{
					input.SetActivePlayerIndex(playerIndex);
					entityManagerStart.Clear();
					InitMainMenu();
				}
			}
			return entityManagerStart.Count > 0;
		}

		/// <summary>
		/// Input is offered in order: Start prompt, base screen, credits entities, menu; the first
		/// handler that returns true stops the chain.
		/// </summary>
		public override bool HandleInput(InputState input)
		{
			if (HandleInputStartButton(input))
			{
				return true;
			}
			if (base.HandleInput(input))
			{
				return true;
			}
			if (entityManagerCredits.HandleInput(input))
			{
				return true;
			}
			if (menu == null)
			{
				return false;
			}
			return menu.HandleInput(input);
		}

		public override void OnExit()
		{
			base.OnExit();
		}

		/// <summary>
		/// When the Start prompt is gone, any current menu, including the options menu, is
		/// discarded and the main menu is rebuilt; while the prompt shows, nothing is built.
		/// </summary>
		public override void OnEnter()
		{
			base.OnEnter();
			GameBase.ptr.Resolution.SetBackgroundColor(Color.Blue);
			if (entityManagerStart.Count == 0)
			{
				if (menu != null)
				{
					menu.Clear();
				}
				menu = null;
				InitMainMenu();
			}
		}

		public override ScreenType Type()
		{
			return ScreenType.Normal;
		}
	}
}
