/*
 * Shows the ocean map as a popup over a PaGameScreen and lets the player choose where to sail. The
 * constructor builds the map in layers from the owning screen's actions: the parchment and the
 * base map, mirror-piece markers, overlays for discovered places, a ship icon, an inventory button
 * and a menu of locations. Each frame the ship icon moves to the position of the highlighted menu
 * entry. Choosing a location writes jumpToLocation and gameLocation back into the owning screen
 * and marks this popup for removal. The entry indices are shared by InitMenu,
 * GameLocationPosition(int) and MenuSelectionIndex, so all three must be changed together.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using _Core;

namespace _Game
{
	internal class PaGameScreenOcean : GameScreen 
    {
		/// <summary>
		/// Owning screen: this popup reads its actions, gameLocation, oceanMapLocation and
		/// entityManagerResources, and writes jumpToLocation and gameLocation back into it.
		/// </summary>
		readonly PaGameScreen gameScreen;
		/// <summary>
		/// Holds only this popup's own entities; Update, Draw and HandleInput pass it the frame,
		/// the sprite batch and the input.
		/// </summary>
		EntityManager entityManager = new EntityManager();
		UIMenu menu;
		
        /// <summary>
        /// Kept as a field so UpdateShipLocation can reposition the icon on every frame.
        /// </summary>
        Entity	entityShip;

        public PaGameScreenOcean( PaGameScreen _gameScreen ) : base()
        {
			gameScreen = _gameScreen;
			
			// background
			var entityBackground = EntityFactory.CreateSprite(string.Empty,GameBase.ptr.TextureManager.Get( "textures/ui/parchment_fullscreen" ));
			entityManager.Add(entityBackground);
			
			// black and white ocean map
			var entityOcean = EntityFactory.CreateSprite(string.Empty,GameBase.ptr.TextureManager.Get( "textures/ocean_map/ocean_map" ));
			entityOcean.FadeIn();
			entityManager.Add(entityOcean);
			
			// These five markers are always added, while the Shipwreck Reef and Derelict Ship
			// markers appear only once those places are discovered.
			AddMirrorPiece( PirateAdventureAction.FoundMirrorPieceCannibalIsland );
			AddMirrorPiece( PirateAdventureAction.FoundMirrorPieceIsleOfTheAmazonians );
			AddMirrorPiece( PirateAdventureAction.FoundMirrorPieceCastawayIsland );
			AddMirrorPiece( PirateAdventureAction.FoundMirrorPiecePortSpice );
			AddMirrorPiece( PirateAdventureAction.FoundMirrorPieceMonsterIsland );
			
			if ( gameScreen.actions.Contains( PirateAdventureAction.ShipwreckReefDiscovered ) )
			{
				// shipwreck reef
				var entityShipwreckReef = EntityFactory.CreateSprite( string.Empty, GameBase.ptr.TextureManager.Get( "textures/ocean_map/ocean_map_shipwreck_reef" ) );
				entityShipwreckReef.FadeIn();
				entityManager.Add( entityShipwreckReef );

				AddMirrorPiece( PirateAdventureAction.FoundMirrorPieceShipwreckReef );
			}

			if ( gameScreen.actions.Contains( PirateAdventureAction.PirateBayDiscovered ) )
			{
				// pirate bay
				var entityPirateBay = EntityFactory.CreateSprite( string.Empty, GameBase.ptr.TextureManager.Get( "textures/ocean_map/ocean_map_pirate_bay" ) );
				entityPirateBay.FadeIn();
				entityManager.Add( entityPirateBay );
			}

			if ( gameScreen.actions.Contains( PirateAdventureAction.DerelictShipDiscovered ) )
			{
				// derelict ship
				var entityDerelictShip = EntityFactory.CreateSprite( string.Empty, GameBase.ptr.TextureManager.Get( "textures/ocean_map/ocean_map_derelict_ship" ) );
				entityDerelictShip.FadeIn();
				entityManager.Add( entityDerelictShip );
				
				AddMirrorPiece( PirateAdventureAction.FoundMirrorPieceDerelictShip );
			}

			if ( gameScreen.actions.Contains( PirateAdventureAction.SkullIslandDiscovered ) )
			{
				// skull island
				var entityShipwreckReef = EntityFactory.CreateSprite( string.Empty, GameBase.ptr.TextureManager.Get( "textures/ocean_map/ocean_map_skull_island" ) );
				entityShipwreckReef.FadeIn();
				entityManager.Add( entityShipwreckReef );
			}

			if ( gameScreen.actions.Contains( PirateAdventureAction.PortMossEasylayDiscovered ) )
			{
				// port moss easylay
				var entityShipwreckReef = EntityFactory.CreateSprite( string.Empty, GameBase.ptr.TextureManager.Get( "textures/ocean_map/ocean_map_port_moss_easylay" ) );
				entityShipwreckReef.FadeIn();
				entityManager.Add( entityShipwreckReef );
			}

			// ship icon
			entityShip = EntityFactory.CreateSpriteCentreOrigin( "ship", GameBase.ptr.TextureManager.Get( "textures/maps/map_cell_ship" ), GameLocationPosition( gameScreen.gameLocation ) );
			entityManager.Add(entityShip);
			
			AddInventoryButton();

			// display menu item to go to specific location		 
			InitMenu();
		}

		/// <summary>
		/// Places a marker 50 pixels to the right of the location the action belongs to, and uses
		/// the "found" texture only when the action is already in the owning screen's actions. For
		/// example, FoundMirrorPieceCannibalIsland maps to Cannibal Island at (200, 250), so its
		/// marker is centred at (250, 250).
		/// </summary>
		void AddMirrorPiece( PirateAdventureAction action )
		{
			var location = GameLocationPosition( action );
			var entityMirrorPiece = EntityFactory.CreateSpriteCentreOrigin( string.Empty, 
			                                                               GameBase.ptr.TextureManager.Get( gameScreen.actions.Contains( action ) ? 
			                                                               "textures/ocean_map/mirror_piece_found" : "textures/ocean_map/mirror_piece" ), 
			                                                               Temp.Vector2( location.X + 50.0f, location.Y ) );
			entityManager.Add( entityMirrorPiece );
		}
		
		void AddInventoryButton()
		{
			var button = Buttons.LeftShoulder;
			var key = Keys.I;
			var offset = Temp.Vector2( Resolution.SafeAreaXOffset, Resolution.SafeAreaYOffset + 30.0f );
				
			var text = "Inventory/Quests";
			text = "       " + text;
			
			var background = GameBase.ptr.TextureManager.Get("textures/ui/parchment_medium");
			var entityBackground = EntityFactory.CreateSprite(
				"text_background",
				Temp.Vector2( offset.X - 10, offset.Y - 10 ) );
			entityBackground.Add( new Texture2DComponent( entityBackground, background, Temp.Vector2( 6.0f, 7.0f ) ) );
			// The panel starts fully transparent and fades to UIHelper.PirateBackgroundAlpha over
			// 200. DontDestroy keeps the entity alive after the fade ends.
			entityBackground.Alpha = 0.0f;
			entityBackground.Fade( 200, UIHelper.PirateBackgroundAlpha, InterpolateComponentOnFinish.DontDestroy );
			entityManager.Add( entityBackground);
		
			var entity = EntityFactory.CreateHighlightableUIButton(
				"Choice",
				GameBase.ptr.ButtonToTextureName( button ),
				Temp.Vector2( offset.X - 4.0f, offset.Y  - 6 ),
				text,
				button,
				key,
				ShowInventory,
				false,
				FontType.MCASmall,
				Temp.Vector2( -2.0f, -2 ) );
			entity.UiState = UiState.Selected;
			entity.FadeIn(200);
			entityManager.Add( entity );
		}
		
		/// <summary>
		/// Pushes the inventory screen for the same owning screen on top of this one; the map is
		/// not closed.
		/// </summary>
		public void ShowInventory( object sender, EventArgs args )
		{
			GameBase.ptr.AddScreen( new PaGameScreenInventory( gameScreen ) );
		}

		/// <summary>
		/// Mirror-piece actions resolve to a location and then to that location's position; any
		/// other action gives (0, 0).
		/// </summary>
		Vector2 GameLocationPosition( PirateAdventureAction action )
		{
			switch ( action )
			{
				case PirateAdventureAction.FoundMirrorPieceCannibalIsland : return GameLocationPosition( PirateAdventureLocation.CannibalIsland );
				case PirateAdventureAction.FoundMirrorPieceCastawayIsland : return GameLocationPosition( PirateAdventureLocation.CastawayIsland );
				case PirateAdventureAction.FoundMirrorPieceDerelictShip : return GameLocationPosition( PirateAdventureLocation.DerelictShip );
				case PirateAdventureAction.FoundMirrorPieceIsleOfTheAmazonians : return GameLocationPosition( PirateAdventureLocation.IsleOfTheAmazonians );
				case PirateAdventureAction.FoundMirrorPieceMonsterIsland : return GameLocationPosition( PirateAdventureLocation.MonsterIsland );
				case PirateAdventureAction.FoundMirrorPiecePortSpice : return GameLocationPosition( PirateAdventureLocation.PortSpice );
				case PirateAdventureAction.FoundMirrorPieceShipwreckReef : return GameLocationPosition( PirateAdventureLocation.ShipwreckReef );
			}
			return Temp.Vector2(0,0);
		}

		/// <summary>
		/// Indices follow the order of the menu.Add calls in InitMenu. Index 12, the "Sea battle"
		/// entry, and any other value have no case, so they give (0, 0), and the ship icon is drawn
		/// there while "Sea battle" is highlighted.
		/// </summary>
		Vector2 GameLocationPosition( int menuIndex )
		{
			switch ( menuIndex )
			{
				case 0 : return GameLocationPosition( PirateAdventureLocation.PortCrownStart );
				case 1 : return GameLocationPosition( PirateAdventureLocation.PortScumm );
				case 2 : return GameLocationPosition( PirateAdventureLocation.PortSpice );
				case 3 : return GameLocationPosition( PirateAdventureLocation.CannibalIsland );
				case 4 : return GameLocationPosition( PirateAdventureLocation.IsleOfTheAmazonians );
				case 5 : return GameLocationPosition( PirateAdventureLocation.CastawayIsland );
				case 6 : return GameLocationPosition( PirateAdventureLocation.MonsterIsland );
				case 7 : return GameLocationPosition( PirateAdventureLocation.ShipwreckReef );
				case 8 : return GameLocationPosition( PirateAdventureLocation.PirateBay );
				case 9 : return GameLocationPosition( PirateAdventureLocation.DerelictShip );
				case 10 : return GameLocationPosition( PirateAdventureLocation.SkullIsland );
				case 11 : return GameLocationPosition( PirateAdventureLocation.PortMossEasyLay );
			}
			return Temp.Vector2(0,0);
		}
		
		/// <summary>
		/// These are fixed screen coordinates that do not depend on resolution; any location not
		/// listed gives (0, 0).
		/// </summary>
		Vector2 GameLocationPosition( PirateAdventureLocation location )
		{
			switch ( location )
			{
				case PirateAdventureLocation.PortCrownStart : return Temp.Vector2( 200, 550 );
				case PirateAdventureLocation.PortScumm : return Temp.Vector2( 700, 300 );
				case PirateAdventureLocation.PortSpice : return Temp.Vector2( 650, 450 );
				case PirateAdventureLocation.CannibalIsland : return Temp.Vector2( 200, 250 ); 
				case PirateAdventureLocation.IsleOfTheAmazonians : return Temp.Vector2( 700, 175 );
				case PirateAdventureLocation.CastawayIsland : return Temp.Vector2( 475, 150 );
				case PirateAdventureLocation.MonsterIsland : return Temp.Vector2( 280, 375 );
				case PirateAdventureLocation.ShipwreckReef : return Temp.Vector2( 425, 375 );
				case PirateAdventureLocation.PirateBay : return Temp.Vector2( 725, 575 );
				case PirateAdventureLocation.DerelictShip : return Temp.Vector2( 575, 575 );
				case PirateAdventureLocation.SkullIsland : return Temp.Vector2( 550, 230 );
				case PirateAdventureLocation.PortMossEasyLay : return Temp.Vector2( 360, 280 );
				default : return Temp.Vector2(0,0);
			}
		}
		
		/// <summary>
		/// This is the inverse of GameLocationPosition(int). A location without a menu entry gives
		/// -1, and that value is passed to menu.Initialise unchanged.
		/// </summary>
		int MenuSelectionIndex( PirateAdventureLocation location )
		{
			switch ( location )
			{
				case PirateAdventureLocation.PortCrownStart : return 0;
				case PirateAdventureLocation.PortScumm : return 1;
				case PirateAdventureLocation.PortSpice : return 2;
				case PirateAdventureLocation.CannibalIsland : return 3;
				case PirateAdventureLocation.IsleOfTheAmazonians : return 4;
				case PirateAdventureLocation.CastawayIsland : return 5;
				case PirateAdventureLocation.MonsterIsland : return 6;
				case PirateAdventureLocation.ShipwreckReef : return 7;
				case PirateAdventureLocation.PirateBay : return 8;
				case PirateAdventureLocation.DerelictShip : return 9;
				case PirateAdventureLocation.SkullIsland : return 10;
				case PirateAdventureLocation.PortMossEasyLay : return 11;
				default : return -1;
			}
		}

		void InitMenu() 
		{
			menu = new UIMenu( true, 
	                       TextProperties.Medium, 
	                       Temp.Vector2( Resolution.WidthHalf + 325, Resolution.SafeAreaYOffset + 40 ), 
	                       GameBase.ptr.InputState.ActivePlayerIndex(), 
	                       null, 
	                       true );

			// Every entry shares the same bar texture and the MCASmall font.
			var background = GameBase.ptr.TextureManager.Get("textures/ui/menu_bar");

			var font = FontType.MCASmall;
			
			menu.Add( "Port Crown", 	new EventHandler( PortCrownStart ), background, font );
			menu.Add( "Port Scumm", 	new EventHandler( PortScumm ), background, font );
			menu.Add( "Port Spice", 	new EventHandler( PortSpice ), background, font );
			menu.Add( "Cannibal Island", 	new EventHandler( CannibalIsland ), background, font );
			menu.Add( "Isle Of The Amazonians", 	new EventHandler( IsleOfTheAmazonians ), background, font );
			menu.Add( "Castaway Island", 	new EventHandler( CastawayIsland ), background, font );
			menu.Add( "Monster Island", 	new EventHandler( MonsterIsland ), background, font );
			// An undiscovered place keeps its slot, and therefore its index, but is labelled
			// "undiscovered" and set to Faded. Its handler is still attached, so whether it can be
			// chosen is decided by UIMenu.
			menu.Add( gameScreen.actions.Contains(PirateAdventureAction.ShipwreckReefDiscovered) ? "Shipwreck Reef" : "undiscovered", new EventHandler( ShipwreckReef ), background, font ).UiState = gameScreen.actions.Contains(PirateAdventureAction.ShipwreckReefDiscovered) ? UiState.Unselected : UiState.Faded;
			menu.Add( gameScreen.actions.Contains(PirateAdventureAction.PirateBayDiscovered) ? "Pirate Bay" : "undiscovered", 	new EventHandler( PirateBay ), background, font ).UiState = gameScreen.actions.Contains(PirateAdventureAction.PirateBayDiscovered) ? UiState.Unselected : UiState.Faded;
			menu.Add( gameScreen.actions.Contains(PirateAdventureAction.DerelictShipDiscovered) ? "Derelict Ship" : "undiscovered", 	new EventHandler( DerelictShip ), background, font ).UiState = gameScreen.actions.Contains(PirateAdventureAction.DerelictShipDiscovered) ? UiState.Unselected : UiState.Faded;
			menu.Add( gameScreen.actions.Contains(PirateAdventureAction.SkullIslandDiscovered) ? "Skull Island" : "undiscovered", 	new EventHandler( SkullIsland ), background, font ).UiState = gameScreen.actions.Contains(PirateAdventureAction.SkullIslandDiscovered) ? UiState.Unselected : UiState.Faded;
			menu.Add( gameScreen.actions.Contains(PirateAdventureAction.PortMossEasylayDiscovered) ? "Port Moss Easylay" : "undiscovered", 	new EventHandler( PortMossEasyLay ), background, font ).UiState = gameScreen.actions.Contains(PirateAdventureAction.PortMossEasylayDiscovered) ? UiState.Unselected : UiState.Faded;
			// This entry sits at index 12, after the twelve location entries.
			menu.Add( "Sea battle", 	new EventHandler( SeaBattle ), background, font );

			// Selects the entry for oceanMapLocation, using the index table in MenuSelectionIndex.
			menu.Initialise( MenuSelectionIndex( gameScreen.oceanMapLocation ) );
		}

		/// <summary>
		/// Each location handler follows the same pattern: it sets jumpToLocation, stores the
		/// destination in the owning screen's gameLocation, and closes this popup through
		/// BackToGame. The owning screen is left to act on those two values.
		/// </summary>
		void PortCrownStart( object sender, EventArgs e )
		{
			gameScreen.jumpToLocation = true;
			gameScreen.gameLocation = PirateAdventureLocation.PortCrownStart;
			BackToGame( null, EventArgs.Empty );
		}

		/// <summary>
		/// Opens the sea battle on top of the map without closing it or changing any location.
		/// </summary>
		void SeaBattle( object sender, EventArgs e )
		{
			GameBase.ptr.AddScreen( new PaGameScreenBattleSea( gameScreen ) );
		}

		void PortScumm( object sender, EventArgs e )
		{
			gameScreen.jumpToLocation = true;
			gameScreen.gameLocation = PirateAdventureLocation.PortScumm;
			BackToGame( null, EventArgs.Empty );
		}
		
		void PortSpice( object sender, EventArgs e )
		{
			gameScreen.jumpToLocation = true;
			gameScreen.gameLocation = PirateAdventureLocation.PortSpice;
			BackToGame( null, EventArgs.Empty );
		}
		
		void PortMossEasyLay( object sender, EventArgs e )
		{
			gameScreen.jumpToLocation = true;
			gameScreen.gameLocation = PirateAdventureLocation.PortMossEasyLay;
			BackToGame( null, EventArgs.Empty );
		}

		void CannibalIsland( object sender, EventArgs e )
		{
			gameScreen.jumpToLocation = true;
			gameScreen.gameLocation = PirateAdventureLocation.CannibalIsland;
			BackToGame( null, EventArgs.Empty );
		}
		
		void IsleOfTheAmazonians( object sender, EventArgs e )
		{
			gameScreen.jumpToLocation = true;
			gameScreen.gameLocation = PirateAdventureLocation.IsleOfTheAmazonians;
			BackToGame( null, EventArgs.Empty );
		}
		
		void SkullIsland( object sender, EventArgs e )
		{
			gameScreen.jumpToLocation = true;
			gameScreen.gameLocation = PirateAdventureLocation.SkullIsland;
			BackToGame( null, EventArgs.Empty );
		}
		
		void ShipwreckReef( object sender, EventArgs e )
		{
			gameScreen.jumpToLocation = true;
			gameScreen.gameLocation = PirateAdventureLocation.ShipwreckReef;
			BackToGame( null, EventArgs.Empty );
		}
		
		void MonsterIsland( object sender, EventArgs e )
		{
			gameScreen.jumpToLocation = true;
			gameScreen.gameLocation = PirateAdventureLocation.MonsterIsland;
			BackToGame( null, EventArgs.Empty );
		}
		
		void PirateBay( object sender, EventArgs e )
		{
			gameScreen.jumpToLocation = true;
			gameScreen.gameLocation = PirateAdventureLocation.PirateBay;
			BackToGame( null, EventArgs.Empty );
		}
		
		void DerelictShip( object sender, EventArgs e )
		{
			gameScreen.jumpToLocation = true;
			gameScreen.gameLocation = PirateAdventureLocation.DerelictShip;
			BackToGame( null, EventArgs.Empty );
		}

		void CastawayIsland( object sender, EventArgs e )
		{
			gameScreen.jumpToLocation = true;
			gameScreen.gameLocation = PirateAdventureLocation.CastawayIsland;
			BackToGame( null, EventArgs.Empty );
		}
		
		/// <summary>
		/// Only sets deleteMe; the popup is actually removed outside this class.
		/// </summary>
		void BackToGame( object sender, EventArgs e )
		{
			deleteMe = true;
		}
		
		public override void LoadContent()
		{
			base.LoadContent();
		}

		/// <summary>
		/// For example, highlighting "Port Spice" gives index 2, which maps to (650, 450).
		/// </summary>
		void UpdateShipLocation()
		{
			entityShip.Position = GameLocationPosition( menu.SelectionIndex() );
		}
		
		/// <summary>
		/// The menu is updated before the ship is repositioned, so the icon follows the selection
		/// made in the same frame. The owning screen's resource entities are also updated here
		/// while the popup is open.
		/// </summary>
		public override void Update( GameTime gameTime )
		{
			base.Update (gameTime);
			
			entityManager.Update( gameTime );

			menu.Update( gameTime );
			
			UpdateShipLocation();
			
			gameScreen.entityManagerResources.Update( gameTime );
		}
		
		/// <summary>
		/// The menu and the owning screen's resource entities are drawn after the map entities, so
		/// they appear above them.
		/// </summary>
		public override void Draw( SpriteBatch spriteBatch )
		{
			base.Draw( spriteBatch );

			entityManager.Draw( spriteBatch );
			
			menu.Draw( spriteBatch );
			
			gameScreen.entityManagerResources.Draw( spriteBatch );
		}

		/// <summary>
		/// Back or Escape marks the popup for removal, but the same input is still passed to the
		/// menu and the entities in that frame. The return value comes only from the entity
		/// manager.
		/// </summary>
		public override bool HandleInput( InputState input )
		{
			if ( 	input.IsNewButtonPress(Buttons.B) ||
					input.IsNewKeyPress(Keys.Escape ))
			{
				deleteMe = true;
			}
			
			menu.HandleInput( input );

			return entityManager.HandleInput( input );
		}

		/// <summary>
		/// The screen type and IsPopup together tell the base screen handling that this is an
		/// opaque popup over the game screen.
		/// </summary>
		public override ScreenType Type()
		{
			return ScreenType.OpaquetPopup;
		}

		public override bool IsPopup()
		{
			return true;
		}
	}
}
