/*
 * Shows a splash logo on a white background for about three seconds, then flags the screen for
 * removal. The constructor sets the clear colour, adds a plain white sprite to the shared UI
 * entity manager and starts the music. Update drives that manager and a millisecond counter: past
 * 200 ms it creates the logo sprite, and past 3000 ms it sets deleteMe. OnExit fades the
 * background out over 750 ms and slides the logo out, if it was created.
 */
using System;
using _Core;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace _Game
{
    class CompanyLogoScreen : GameScreen
    {
        private Entity entityScreenBackground;
        private Entity entityLogo;
        private SpriteSheet spriteSheet;
        /// <summary>
        /// Milliseconds summed across Update calls; the int cast drops the fractional part of each
        /// frame, so a 16.67 ms frame adds only 16 and the screen lasts slightly longer than 3000
        /// ms of game time.
        /// </summary>
        private int logoTime;

        public CompanyLogoScreen()
        {
            GameBase.ptr.Resolution.SetBackgroundColor(Color.White);

            Texture2D texture = GameBase.ptr.TextureManager.Get("textures/ui/empty_screen_texture");
            entityScreenBackground = EntityFactory.CreateSprite(string.Empty, texture);
            entityScreenBackground.Color = Color.White;
            GameBase.ptr.EntityManagerContainer[(int)entityManagerUIIndex].Add(entityScreenBackground);

            GameBase.ptr.AudioManager.PlayMusic("musical_xylophone_run_slide");
        }

        public override void LoadContent()
        {
            base.LoadContent();
        }

        public override void UnloadContent()
        {
            base.UnloadContent();
        }

        private void CreateLogo()
        {
            // Update already checks for null, and this guard also stops a repeat call from adding
            // a second logo entity to the UI manager.
            if (entityLogo != null)
            {
                return;
            }

            SpriteSheetDB spriteSheetDb = GameBase.ptr.Database.Get(SpriteSheetDB.key) as SpriteSheetDB;
            spriteSheet = spriteSheetDb.GetSpriteSheetFromTextureName("MelveDorCompanyLogo");

            entityLogo = EntityFactory.CreateSprite("logo", "MelveDorCompanyLogo", Resolution.Centre(), 0f);
            Rectangle source = spriteSheet.SourceRectangle("MelveDorCompanyLogo");
            // The pivot is placed at the middle of the sprite frame, so the logo is centred on
            // Resolution.Centre(); a 400 by 200 frame gives an origin of (200, 100).
            entityLogo.Origin = Temp.Vector2(source.Width / (float)2, source.Height / (float)2);
            entityLogo.FadeInFromLeft(500);

            GameBase.ptr.EntityManagerContainer[(int)entityManagerUIIndex].Add(entityLogo);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            GameBase.ptr.EntityManagerContainer[(int)entityManagerUIIndex].Update(gameTime);

            logoTime += (int)gameTime.ElapsedGameTime.TotalMilliseconds;

            // The 3000 ms test runs first, so if one long frame jumps the counter from under 200
            // to over 3000, no logo is ever created.
            if (logoTime > 3000)
            {
                deleteMe = true;
            }
            else if (logoTime > 200 && entityLogo == null)
            {
                CreateLogo();
            }
        }

        public override void OnExit()
        {
            int performanceTime = 750;
            entityScreenBackground.FadeAndDie(performanceTime);

            // entityLogo is still null if the screen leaves before the 200 ms mark, which is why
            // it is checked here and the background is not.
            if (entityLogo != null)
            {
                entityLogo.FadeOutAndDieToRight(performanceTime);
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);
        }

        public override bool HandleInput(InputState input)
        {
            if (base.HandleInput(input))
            {
                return true;
            }

            return false;
        }

        public override ScreenType Type()
        {
            return ScreenType.CompanyLogo;
        }

        public override void OnEnter()
        {
 
        }
    }
}
