/*
 * Sets up the Pirate Adventure game on top of GameBase: it fills in the game settings, turns on
 * audio and prepares the entity manager container. During content loading it registers the
 * sprite-sheet database, fonts and textures, then adds the first screens. It also answers the base
 * class's per-game questions: the storage container name, the UI colour for each component and
 * state, and the content path for each font type. Font paths registered in LoadFonts are the same
 * strings that GetFontString returns.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using _Core;

namespace _Game
{
	public class PaGame : GameBase
	{
		public PaGame()
		{
		}
						
		protected override void initGameSettings ()
		{
			// Base runs first, so the name, version, audio flags and container setup below are
			// applied after any defaults the base class sets.
			base.initGameSettings ();
			GameSettings.gameName = "Pirate Adventure";
			GameSettings.gameVersion = 1;
			GameSettings.gameVersionMinor = 0;
			
		    GameBase.ptr.AudioManager.MusicEnabled = true;
		    GameBase.ptr.AudioManager.SoundEffectsEnabled = true;
		    GameBase.ptr.AudioManager.VoiceEnabled = true;
			
			GameBase.ptr.EntityManagerContainer.Init();

		}

        /// <summary>
        /// These paths must stay identical to the strings returned by GetFontString, or a FontType
        /// lookup would name a font that was never registered.
        /// </summary>
        private void LoadFonts()
		{
			FontManager.Add("fonts/FontSmall");
			FontManager.Add("fonts/FontMedium");
			FontManager.Add("fonts/FontLarge");
			FontManager.Add("fonts/FontMcaLarge");
			FontManager.Add("fonts/FontMcaSmall");
		}

        private void LoadTextures()
        {            
            TextureManager.Add("textures/ui/menu_bar");
			TextureManager.Add("textures/ui/main_menu");
			TextureManager.Add("textures/ui/parchment_big");
			TextureManager.Add("textures/ui/parchment_fullscreen");
			TextureManager.Add("textures/ui/skull_crossbones");
			TextureManager.Add("textures/ui/parchment_blackjack");
			TextureManager.Add("textures/ui/parchment_wide");
			TextureManager.Add("textures/ui/parchment_medium");
			TextureManager.Add("textures/ui/parchment_short");
			TextureManager.Add("textures/ocean_map/ocean_map");
			TextureManager.Add("textures/ocean_map/ocean_map_pirate_bay");
			TextureManager.Add("textures/ocean_map/ocean_map_port_moss_easylay");
			TextureManager.Add("textures/ocean_map/ocean_map_shipwreck_reef");
			TextureManager.Add("textures/ocean_map/ocean_map_derelict_ship");
			TextureManager.Add("textures/ocean_map/ocean_map_skull_island");
			TextureManager.Add("textures/ui/blackjack");
			TextureManager.Add("textures/blackjack/classic_13x4x560x780");
			TextureManager.Add("textures/blackjack/modern_13x4x560x780");
        }

        protected override void LoadContent()
        {             
			base.LoadContent();
			
			// The database is stored under SpriteSheetDB.key before anything is put in it, and the
			// "pirate_adventure" sheet is then registered in it as "default".
			var database = new SpriteSheetDB();
			Database.Set( SpriteSheetDB.key, database );
			
			// create spritesheet
			database.Set( "default", Content.Load<SpriteSheet>( "pirate_adventure" ) );
			
			LoadFonts ();
			LoadTextures ();
						
			// Screens are added only after the fonts and textures are registered, so texture and
			// font lookups made by a screen can find them.
			AddScreen( new PaMainMenuScreen() );
			AddScreen( new CompanyLogoScreen() );
		}
        
        
		protected override void Initialize()
		{
			base.Initialize();
		}

        protected override void UnloadContent()
        {
			base.UnloadContent();
        }
		
        private void UpdateMusic( GameTime gameTime ) 
		{
		}
		
        protected override void Update( GameTime gameTime )
        {
			base.Update( gameTime );
			
			UpdateMusic( gameTime );
        }
		
        protected override void Draw(GameTime gameTime)                
        {
			base.Draw( gameTime );
        }
        
		public override string storageContainerName()
		{
			return "PirateAdventure";
		}
		
		/// <summary>
		/// Components and states without a case here go to base.GetColor, for example ButtonText in
		/// a state other than Down, Unselected, Selected or Faded.
		/// </summary>
		public override Color GetColor( UiComponent uiComponent, UiState state )
		{
			switch ( uiComponent )
			{
				case UiComponent.Text : return Color.White;
				case UiComponent.Accent : 
					// The accent colour depends on which game GameSettings.game names; any value
					// not listed gives White.
					switch ( GameSettings.game )
					{
						case GameSettings.Game.DeadWar :
						case GameSettings.Game.DeadWarTrilogy :
							return Color.DarkRed;
						case GameSettings.Game.DeadWar2 :
							return Color.DarkGreen;
						case GameSettings.Game.DeadWar3 :
							return Color.DarkBlue;
						default :
							return Color.White;
					}
				
				case UiComponent.Secondary : return Color.DarkGray;
				case UiComponent.ButtonText : switch ( state )
					{
						case UiState.Down : return Color.White;
						case UiState.Unselected : return Color.Gray;
						case UiState.Selected : return Color.White;
						case UiState.Faded : return Color.Red;
					}
					break;
				case UiComponent.ButtonTextShadow : switch ( state )
					{
						// The shadow is black for every state, so base.GetColor is never reached
						// for ButtonTextShadow.
						case UiState.Faded : return Color.Black;
						default : return Color.Black;
					}
					break;
			}
			return base.GetColor( uiComponent, state );
		}
		
		public override string GetFontString( FontType font )
		{
			switch ( font )
			{
				case FontType.Small : return "fonts/FontSmall";
				case FontType.Medium : return "fonts/FontMedium";
				case FontType.Large : return "fonts/FontLarge";
				case FontType.MCASmall : return "fonts/FontMcaSmall";
				case FontType.MCALarge : return "fonts/FontMcaLarge";
				// Button text shares the small font's path, and any FontType not listed here is
				// resolved by the base class.
				case FontType.Button : return "fonts/FontSmall";
			}
			return base.GetFontString( font );
		}
	}
}
