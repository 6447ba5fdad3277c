/*
 * Runs the shipyard as a popup screen over a PaGameScreen, where the player spends gold from that
 * screen's playerStats array to repair the hull, hire crew or buy one of seven ships. The
 * constructor draws a background and parchment, builds the stat text entities and then the menu,
 * whose items are repair, hire, seven ship entries and Back, in that order. Every purchase handler
 * changes playerStats directly and then calls UpdateMenu, which recomputes the repair and crew
 * amounts, rewrites the stats text and enables or disables items. Each frame, Update rewrites the
 * description text and picture for the selected item.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using _Core;

namespace _Game
{
        internal class PaGameScreenShipyard : GameScreen
        {
                /// <summary>
                /// Menu positions of the first two items, matching the order InitMenu adds them;
                /// ship entries follow at 2 to 8 and Back is last.
                /// </summary>
                const int RepairShipentityMenuItemIndex = 0;
                const int HireCrewentityMenuItemIndex = 1;
                /// <summary>
                /// Crew and hull are bought in batches of at most these sizes, each unit costing
                /// the matching cost constant in gold.
                /// </summary>
                const int crewBuyingUnit = 20;
                const int costPerCrewUnit = 10;
                const int repairBuyingUnit = 5;
                const int costPerRepairUnit = 10;

                UIMenu menu;
                /// <summary>
                /// Holds the background, parchment and item picture sprites, while
                /// entityManagerPlayerStats holds only the two text entities.
                /// </summary>
                EntityManager entityManager = new EntityManager();
                EntityManager entityManagerPlayerStats = new EntityManager();
                Entity entityPlayerStats;
                Entity entityMenuItem;
                string menuItemPictureTextureName = string.Empty;
                Entity entityMenuItemPicture = null;
                PaGameScreen gameScreen;
                /// <summary>
                /// Amounts worked out by CalculateCrewLevels and CalculateRepairLevels and read by
                /// the description text and by OnHireCrew and OnRepair.
                /// </summary>
                int crewToHire = 0;
                int hullToRepair = 0;

                public PaGameScreenShipyard( PaGameScreen _gameScreen )
                        : base()
                {
                        gameScreen = _gameScreen;
                        // UpdateMenu, reached through InitMenu, recomputes these again.
                        CalculateCrewLevels();
                        CalculateRepairLevels();

                        // background  
                        Entity entity = EntityFactory.CreateSprite( "background", GameBase.ptr.TextureManager.Get( "textures/backgrounds/shipyard" ) );
                        entityManager.Add( entity );

                        // background  parchment
                        entity = EntityFactory.CreateSprite( "background", GameBase.ptr.TextureManager.Get( "textures/ui/parchment_fullscreen" ) );
                        entity.Alpha = 0.0f;
                        // Fades the parchment from fully clear up to half opacity over 250 units
                        // of Fade's time.
                        entity.Fade( 250, 0.5f );
                        entityManager.Add( entity );

                        // Must run before InitMenu, because InitMenu ends in UpdateMenu, which
                        // writes into entityPlayerStats.
                        CreateStatEntities();
                        InitMenu();
                }

                void InitMenu()
                {
                        // Centred menu placed 300 right of screen centre and 150 below the
                        // safe-area top, driven by the currently active player's input.
                        menu = new UIMenu( true, TextProperties.TEXT_PROPERTIES_CENTRED, new Vector2( Resolution.WidthHalf + 300, Resolution.SafeAreaYOffset + 150 ), GameBase.ptr.InputState.ActivePlayerIndex() );

                        Texture2D longBackgroundTexture = GameBase.ptr.TextureManager.Get( "textures/ui/menu_bar" );
                        FontType menuFont = FontType.FONT_TIMES_NEW_ROMAN_30;

                        menu.Add( "Repair ship", OnRepair, longBackgroundTexture, menuFont );
                        menu.Add( "Hire Crew", OnHireCrew, longBackgroundTexture, menuFont );

                        // Ship entries land at menu positions 2 to 8 and show ships[0] to ships[6]
                        // as name followed by cost in brackets.
                        for ( int i = 0; i < 7; ++i )
                        {
                                menu.Add( "Buy " + gameScreen.ships[i].name + "(" + gameScreen.ships[i].cost + ")", OnBuyShip, longBackgroundTexture, menuFont );
                        }

                        menu.Add( "Back", OnBack, longBackgroundTexture, menuFont );

                        menu.Initialise();

                        // Sets each item's enabled state and the stats text before the first
                        // frame.
                        UpdateMenu();
                }

                void UpdateentityMenuItem()
                {
                        // Called every frame from Update, so the text always follows the current
                        // selection.
                        switch ( menu.SelectionIndex() )
                        {
                        case HireCrewentityMenuItemIndex :
                                entityMenuItem.SetText( "Hire " + crewToHire.ToString() + " crew for " + ( 10 * crewToHire ).ToString() + " gold" );
                                UpdateMenuItemPicture( "hire_crew" );
                                break;
                        case RepairShipentityMenuItemIndex :
                                entityMenuItem.SetText( "Repair ship hull for " + ( hullToRepair * 10 ).ToString() + " gold" );
                                UpdateMenuItemPicture( "ship_repair" );
                                break;
                        default:
                                // show stats entity
                                if ( menu.SelectionIndex() == menu.Count() - 1 )
                                {
                                        // back selection
                                        entityMenuItem.SetText( "Leave shipyard office" );

                                        RemoveMenuItemPicture();
                                }
                                else
                                {
                                        // ship to buy
                                        UpdateMenuItemPicture( "buy_ship" );
                                        // Menu position minus the two leading items gives the ship
                                        // index, so selection 4 shows ships[2].
                                        PirateAdventureShipType sel = ( PirateAdventureShipType ) ( menu.SelectionIndex() - 2 );
                                        entityMenuItem.SetText( "\nShip for sale : " + gameScreen.ships[(int)sel].description + "\nCost : " + gameScreen.ships[(int)sel].cost + "\nCrew : " + gameScreen.ships[(int)sel].crew
                                        + "\nHull strength : " + gameScreen.ships[(int)sel].hullStrength.ToString()
                                        + "\nNum Cannons : " + gameScreen.ships[(int)sel].numCannons.ToString()
                                        + "\nSpeed : " + gameScreen.ships[(int)sel].speed.ToString() );
                                }
                                break;
                        }
                }

                void RemoveMenuItemPicture()
                {
                        // Clearing the stored name lets the next UpdateMenuItemPicture call build
                        // a new sprite even when it asks for the same texture.
                        if ( entityMenuItemPicture != null )
                        {
                                entityMenuItemPicture.FadeOut();
                                entityMenuItemPicture = null;
                                menuItemPictureTextureName = string.Empty;
                        }
                }
                void UpdateMenuItemPicture( string textureName )
                {
                        // Only a change of texture builds a new sprite; because this runs every
                        // frame, rebuilding without the check would add a fresh sprite to
                        // entityManager each frame.
                        if ( textureName != menuItemPictureTextureName )
                        {
                                RemoveMenuItemPicture();
                                menuItemPictureTextureName = textureName;
                                entityMenuItemPicture = EntityFactory.CreateSprite( string.Empty, GameBase.ptr.TextureManager.Get( "textures/ui/" + textureName ) );
                                entityMenuItemPicture.Position = new Vector2( 200, 300 );
                                entityMenuItemPicture.Alpha = 0.0f;
                                // The new picture starts clear and fades up to half opacity.
                                entityMenuItemPicture.Fade( Entity.fadeTime, 0.5f, InterpolateComponentOnFinish.OUT );
                                entityManager.Add( entityMenuItemPicture );
                        }
                }

                bool CanHireCrew()
                {
                        // All three must hold; HaveAShip comes first so the other two checks run
                        // only when the player has a ship.
                        return gameScreen.HaveAShip() && NeedToBuyCrew() && CanAffordCrew();
                }

                void UpdateMenu()
                {
                        // The amounts are recomputed before the checks and texts below read them,
                        // so they reflect gold or hull just changed by a handler.
                        CalculateCrewLevels();
                        CalculateRepairLevels();
                        UpdateEntityPlayerStats();

                        menu.Get( RepairShipentityMenuItemIndex ).UiState = ( CanRepairShip() ) ? UiState.NORMAL : UiState.TEXT_DISABLED;
                        menu.Get( HireCrewentityMenuItemIndex ).UiState = ( CanHireCrew() ) ? UiState.NORMAL : UiState.TEXT_DISABLED;
                        for ( int i = 0; i < 7; ++i )
                        {
                            // Menu position is i + 2. A ship is enabled when affordable and either
                            // playerStats[2] is 7 or the ship's index is above playerStats[2];
                            // with playerStats[2] at 3, only ships 4 to 6 can be offered.
                            menu.Get( i + 1 + 1 ).UiState = (CanAffordToBuyShip((PirateAdventureShipType)i) && (gameScreen.playerStats[2] == 7 || i > gameScreen.playerStats[2])) ? UiState.NORMAL : UiState.TEXT_DISABLED;
                        }

                        // Run again after the states change, as InitMenu also does after adding
                        // items.
                        menu.Initialise();
                }

                public void OnBack( object sender, EventArgs args )
                {
                        deleteMe = true;
                }

                public void OnRepair( Object sender, EventArgs args )
                {
                        // Spends 10 gold per hull point from the amount CalculateRepairLevels left
                        // in hullToRepair, then UpdateMenu works out the next batch.
                        gameScreen.playerStats[PaGameScreen.playerGoldIndex] -= hullToRepair * 10;
                        gameScreen.playerStats[PaGameScreen.playerHullIndex] += hullToRepair;
                        UpdateMenu();
                }

                void CalculateRepairLevels()
                {
                        // CanRepairShip requires a ship, at least 10 gold and a damaged hull, so
                        // the HaveAShip test below always passes when reached.
                        if ( !CanRepairShip() )
                        {
                                hullToRepair = 0;
                                return;
                        }

                        if ( gameScreen.HaveAShip() )
                        {
                                // Missing hull is the ship type's full strength less
                                // playerStats[4]; it is capped at repairBuyingUnit and then cut
                                // until affordable. Example: strength 40, hull 32 gives 8, capped
                                // to 5; with 30 gold, 5 costs 50, so it drops to 3.
                                int repairUnit = gameScreen.ships[gameScreen.playerStats[2]].hullStrength - gameScreen.playerStats[4];

                                hullToRepair = ( repairUnit > repairBuyingUnit ) ? repairBuyingUnit : repairUnit;

                                // can we afford it?
                                while ( hullToRepair * costPerRepairUnit > gameScreen.playerStats[PaGameScreen.playerGoldIndex] )
                                {
                                        -- hullToRepair;
                                }
                        }
                }

                bool CanRepairShip()
                {
                        // The 10 gold floor guarantees at least one hull point is affordable once
                        // repair is allowed.
                        return gameScreen.HaveAShip()
                        && gameScreen.playerStats[PaGameScreen.playerGoldIndex] >= 10
                        && gameScreen.playerStats[PaGameScreen.playerHullIndex] < gameScreen.ships[gameScreen.playerStats[PaGameScreen.playerShipTypeIndex]].hullStrength;
                }

                public void OnBuyShip( object sender, EventArgs args )
                {
                        // Same position-to-ship mapping as UpdateentityMenuItem: selection minus
                        // the two leading items.
                        BuyShip( ( PirateAdventureShipType ) ( menu.SelectionIndex() - 2 ) );
                }

                bool CanAffordToBuyShip( PirateAdventureShipType type )
                {
                        return gameScreen.playerStats[PaGameScreen.playerGoldIndex] >= gameScreen.ships[(int)type].cost;
                }

                void BuyShip( PirateAdventureShipType type )
                {
                        GameBase.ptr.AudioManager.PlaySound( "audio/sfx/coins_dropping" );
                        // Adds the new ship's crew on top of the current crew rather than
                        // replacing it, and sets speed, cannons and hull to that ship's full
                        // values.
                        gameScreen.playerStats[PaGameScreen.playerGoldIndex] -= gameScreen.ships[(int)type].cost;
                        gameScreen.playerStats[PaGameScreen.playerCrewIndex] += gameScreen.ships[(int)type].crew;
                        gameScreen.playerStats[PaGameScreen.playerShipTypeIndex] = ( int ) type;

                        gameScreen.playerStats[PaGameScreen.playerSpeedIndex] = gameScreen.ships[(int)type].speed;
                        gameScreen.playerStats[PaGameScreen.playerCannonsIndex] =  gameScreen.ships[(int)type].numCannons;
                        gameScreen.playerStats[PaGameScreen.playerHullIndex] = gameScreen.ships[(int)type].hullStrength;

                        UpdateMenu();
                }

                void CalculateCrewLevels()
                {
                        // With no ship or less than one unit's cost in gold, nothing can be hired.
                        if ( !gameScreen.HaveAShip() || gameScreen.playerStats[PaGameScreen.playerGoldIndex] < costPerCrewUnit )
                        {
                                crewToHire = 0;
                                return;
                        }
                        // can we hire less than would be normal?

                        int crewLack = gameScreen.ships[gameScreen.playerStats[2]].crew - gameScreen.playerStats[1];

                        // Shortfall against the ship's crew, capped at 20 and then cut until
                        // affordable. Example: crew 50, playerStats[1] 12 gives 38, capped to 20;
                        // with 150 gold, 20 costs 200, so it drops to 15. A shortfall of zero or
                        // below stays as it is, since the loop never runs.
                        crewToHire = ( crewLack > crewBuyingUnit ) ? crewBuyingUnit : crewLack;

                        // can we afford it?
                        while ( crewToHire * costPerCrewUnit > gameScreen.playerStats[PaGameScreen.playerGoldIndex] )
                        {
                                --crewToHire;
                        }
                }

                bool NeedToBuyCrew()
                {
                        return gameScreen.playerStats[PaGameScreen.playerCrewIndex] < gameScreen.ships[gameScreen.playerStats[2]].crew;
                }

                bool CanAffordCrew()
                {
                        return gameScreen.playerStats[PaGameScreen.playerGoldIndex] >= costPerCrewUnit;
                }

                void OnHireCrew( object sender, EventArgs args )
                {
                        // Spends 10 gold per crew member from the amount CalculateCrewLevels left
                        // in crewToHire.
                        gameScreen.playerStats[PaGameScreen.playerGoldIndex] -= crewToHire * 10;
                        gameScreen.playerStats[1] += crewToHire;
                        UpdateMenu();
                }

                void CreateStatEntities()
                {
                        // Clears the text manager first so calling this again does not leave the
                        // old text entities behind.
                        entityManagerPlayerStats.Clear();
                        entityPlayerStats = EntityFactory.CreateText( "player stats", FontType.FONT_TIMES_NEW_ROMAN_30, new Vector2( Resolution.SafeAreaXOffset + 100, ( float ) ( Resolution.SafeAreaYOffset + 50 ) ), "", Color.Black );
                        entityManagerPlayerStats.Add( entityPlayerStats );

                        // Lower text block written each frame by UpdateentityMenuItem with the
                        // selected item's description.
                        entityMenuItem = EntityFactory.CreateText( "menu item stats", FontType.FONT_TIMES_NEW_ROMAN_30, new Vector2( Resolution.SafeAreaXOffset + 100, ( float ) ( Resolution.SafeAreaYOffset + 300 ) ), "", Color.Black );
                        entityManagerPlayerStats.Add( entityMenuItem );
                }
                void UpdateEntityPlayerStats()
                {
                        entityPlayerStats.Alpha = 1.0f;

                        // With a ship, shows current hull and cannons against the ship type's full
                        // values; without one, only gold or a prompt when gold is zero.
                        if ( gameScreen.HaveAShip() )
                        {
                                entityPlayerStats.SetText( "Gold : " + gameScreen.playerStats[PaGameScreen.playerGoldIndex].ToString()
                                + "\nCrew : " + gameScreen.playerStats[PaGameScreen.playerCrewIndex].ToString()
                                + "\nYour ship : " + gameScreen.ships[gameScreen.playerStats[2]].description
                                + "\nHull strength : "
                                + gameScreen.playerStats[PaGameScreen.playerHullIndex].ToString() + " / " + gameScreen.ships[gameScreen.playerStats[2]].hullStrength
                                + "\nNum Cannons : "
                                + gameScreen.playerStats[PaGameScreen.playerCannonsIndex].ToString() + " / " + gameScreen.ships[gameScreen.playerStats[2]].numCannons
                                + "\nSpeed : " + gameScreen.playerStats[PaGameScreen.playerSpeedIndex].ToString() );
                        }
                        else
                        {
                                if ( gameScreen.playerStats[PaGameScreen.playerGoldIndex] == 0 )
                                {
                                        entityPlayerStats.SetText( "Come back when you have some gold!" );
                                }
                                else
                                {
                                        entityPlayerStats.SetText( "Gold : " + gameScreen.playerStats[PaGameScreen.playerGoldIndex].ToString() );
                                }
                        }
                }

                /// <summary>
                /// Closes the screen the same way as OnBack, by setting deleteMe.
                /// </summary>
                void BackToGame( Object sender, System.EventArgs e )
                {
                        deleteMe = true;
                }

                public override void LoadContent()
                {
                        base .LoadContent();
                }

                public override void Update( GameTime gameTime )
                {
                        base .Update( gameTime );
                        // The item picture's fade advances here because it lives in entityManager.
                        entityManager.Update( gameTime );
                        entityManagerPlayerStats.Update( gameTime );
                        menu.Update( gameTime );
                        // Resources belong to the game screen and are updated here too, so they
                        // keep animating while the popup is on top.
                        gameScreen.entityManagerResources.Update( gameTime );
                        // Runs after menu.Update so the text follows a selection changed this
                        // frame.
                        UpdateentityMenuItem();
                }

                public override void Draw( SpriteBatch spriteBatch )
                {
                        base .Draw( spriteBatch );
                        // Draw order sets layering: backgrounds and picture, then text, then the
                        // menu, with the game screen's resources drawn last on top.
                        entityManager.Draw( spriteBatch );
                        entityManagerPlayerStats.Draw( spriteBatch );
                        menu.Draw( spriteBatch );

                        // resources
                        gameScreen.entityManagerResources.Draw( spriteBatch );
                }

                public override bool HandleInput( InputState input )
                {
                        // B or Escape closes the screen, yet the menu still receives this frame's
                        // input below.
                        if ( input.IsNewButtonPress( Microsoft.Xna.Framework.Input.Buttons.B ) || input.IsNewKeyPress( Microsoft.Xna.Framework.Input.Keys.Escape ) )
                        {
                                deleteMe = true;
                        }

                        menu.HandleInput( input );

                        // Only entityManager's answer is returned; the menu's handling does not
                        // affect the result.
                        return entityManager.HandleInput( input );
                }

                public override ScreenType Type()
                {
                        return ScreenType.POPUP;
                }

                public override bool IsPopup()
                {
                        return true;
                }
        }
}
