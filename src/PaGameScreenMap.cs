/*
 * Shows a popup map: a parchment backdrop, the map image named by the caller, and a faint brown
 * cell for each location revealed on the current map. Ship and current-location markers sit on the
 * matching cells, with the caller's description text and a Back button on top. The layout is built
 * once in the constructor, which calls InitMap, and is not refreshed afterwards. The B or A button
 * closes the screen, as does the shoulder/M Back button.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using _Core;

namespace _Game{
    class PaGameScreenMap : GameScreen {
        private Entity         entityText;
        private EntityManager  entityManager = new EntityManager();

        public PaGameScreenMap( string textureName, string mapDescription, PaGameScreen gameScreen ) {
            Texture2D texture = GameBase.ptr.TextureManager.Get( "textures/ui/parchment_big" );
            Entity entity = EntityFactory.CreateSprite( "background_overlay", texture );
            entity.FadeIn();
            entityManager.Add( entity );

            texture = GameBase.ptr.TextureManager.Get( "textures/maps/" + textureName, Resolution.Area, Color.Green );
            entity = EntityFactory.CreateSprite( "", texture );
            entityManager.Add( entity );

            // Adds the cell overlay after the map image and before the description text and
            // button.
            InitMap( gameScreen );

            entityText = EntityFactory.CreateText(
                "",
                FontType.DefaultMedium, Temp.Vector2( Resolution.SafeAreaXOffset + 50, Resolution.SafeAreaYOffset + 50) ,
                mapDescription, Color.Black );
            entityText.FadeInFromLeft();
            entityManager.Add( entityText );

            Buttons button = Buttons.RightShoulder;
            Keys    key    = Keys.M;
            entity = EntityFactory.CreateHighlightableUIButton( 
                "Map", GameBase.ptr.ButtonToTextureName(button),
                new Vector2( Resolution.Width - 304 , Resolution.SafeAreaYOffset + 24),
                "       Back",
                button, key, BackToGame, true, FontType.DefaultSmall, Temp.Vector2(0, -3) );
            entity.UiState = UiState.Popup;
            entity.FadeIn();
            entityManager.Add( entity );
        }

        /// <summary>
        /// Draw map location overlay on top of parchment
        /// </summary>
        private void InitMap( GameScreen gameScreen ) {
            // The parameter is typed as GameScreen, so it is cast back to PaGameScreen. The
            // current map's enum value then indexes the per-map start position, scale, start cell
            // and revealed-cell arrays.
            PaGameScreen paGameScreen = gameScreen as PaGameScreen;
            int mapIndex = (int)paGameScreen.map;
            Point     screenLocation = paGameScreen.mapStartScreenPosition[mapIndex];
            float     scale          = paGameScreen.mapLocationScale[mapIndex];
            Texture2D texture        = GameBase.ptr.TextureManager.Get( "textures/maps/map_cell");
            foreach ( Point p in paGameScreen.mapLocationsRevealed[mapIndex] ) {
                // A cell's centre is offset from the map's start position by grid coordinates
                // times the scaled cell size, with Y negated so larger p.Y moves up the screen.
                // For example, with 32-pixel cells, scale 0.5 and p = (2,1), the centre is 32
                // right of and 16 above the start position.
                Vector2 offset = new Vector2( screenLocation.X + p.X*texture.Width*scale, screenLocation.Y + -p.Y*texture.Height*scale );
                Entity e = EntityFactory.CreateSpriteCentreOrigin( "", texture, offset  );
                e.Scale = scale;
                e.Color = Color.Brown;
                // Low alpha keeps revealed cells as a faint tint over the map image.
                e.Alpha = 0.2f;
                entityManager.Add( e );
                // The ship marker goes on the map's start cell and the current-location marker on
                // the player's cell. One cell can get both, and neither marker has the cell's
                // scale applied.
                if ( p.Equals(paGameScreen.mapStartLocation[mapIndex]) ) {
                    entityManager.Add( EntityFactory.CreateSpriteCentreOrigin( "", GameBase.ptr.TextureManager.Get("textures/maps/map_cell_ship"), offset ) );
                }
                if ( p.Equals(paGameScreen.mapCurrentLocation) ) {
                    entityManager.Add( EntityFactory.CreateSpriteCentreOrigin( "", GameBase.ptr.TextureManager.Get("textures/maps/map_cell_current_location"), offset ) );
                }
            }
        }

        private void InitMenu() {
        }

        public override void LoadContent() {
            base.LoadContent();
        }

        private void BackToGame( object sender, EventArgs e ) {
            deleteMe = true;
        }

        public override void Update(GameTime gameTime) {
            base.Update( gameTime );
            entityManager.Update( gameTime );
        }

        public override void Draw(SpriteBatch spriteBatch) {
            base.Draw( spriteBatch );
            entityManager.Draw( spriteBatch );
        }

        public override bool HandleInput(InputState input) {
            // Either A or B closes the map. The input is still passed on to the entity manager
            // afterwards.
            if ( input.IsNewButtonPress(Buttons.B) || input.IsNewButtonPress(Buttons.A) ) {
                deleteMe = true;
            }
            return entityManager.HandleInput( input );
        }    

        public override ScreenType Type() {
            return ScreenType.Map;
        }

        public override bool IsPopup() {
            return true;
        }
    }
}
