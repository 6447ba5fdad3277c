/*
 * Shows a block of story text that fades in and slides to a point near the top of the safe area,
 * over a background image, with optional narration. Update drives both private entity managers and
 * starts the narration on its first call. It also counts time until a Continue button is added
 * after 500 ms, and lowers the music to 0.1 while the voice plays, fading it back to the saved
 * volume when the voice stops. Choosing Continue calls OnStartGame, which flags the screen for
 * removal and cuts off the narration.
 */
using System;
using _Core;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Audio = Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace _Game
{
    class PaScrollingTextScreen : GameScreen
    {
        /// <summary>
        /// Drawn and updated before entityManager, so the background sits beneath the text and the
        /// Continue button.
        /// </summary>
        private EntityManager entityManagerUnderlayBackground = new EntityManager();
        private EntityManager entityManager = new EntityManager();

        /// <summary>
        /// Milliseconds that must pass before the Continue button is added. timeUntilClickThrough
        /// counts toward it, and createdClickThroughIcon stops the counting once the button exists.
        /// </summary>
        private int canClickThroughTime = 500;
        private int timeUntilClickThrough;
        private bool createdClickThroughIcon;

        private string voiceover = string.Empty;

        private bool isDuckingMusic;
        /// <summary>
        /// Handle for the current narration, or null when none has started. It is also set to null
        /// once the music duck has been undone, so the restore runs only once.
        /// </summary>
        private SoundHandle voiceHandle;
        private float musicPreDuckingVolume;
        /// <summary>
        /// Target music volume while narration plays. If the music is already at or below this, no
        /// fade is started, but the saved volume is still faded back afterwards.
        /// </summary>
        private float musicDuckingVolume = 0.1f;

        /// <summary>
        /// Chains to the two-argument constructor and then stores the voice name for Update to
        /// start, so narration begins on the first update rather than during construction.
        /// </summary>
        public PaScrollingTextScreen(string text, string backgroundName, string _voiceover) : this(text, backgroundName)
        {
            voiceover = _voiceover;
        }

        public PaScrollingTextScreen(string text, string backgroundName): base()
        {
            // Background
            Entity backgroundEntity = EntityFactory.CreateSprite("background", GameBase.ptr.TextureManager.Get("textures/ui/" + backgroundName));
            entityManagerUnderlayBackground.Add(backgroundEntity);

            GameBase.ptr.Resolution.SetBackgroundColor(Color.Blue);

            FontType font = FontType.EbrimaBlack;
            Color colour = Color.Black;

            string _t = text;
            int boxmWidth = 70;
            // The text is wrapped with a width of 70 before the entity is built, so the centred
            // text breaks into lines instead of running as one long line.
            _t = StringHelper.Wrap(_t, boxmWidth);

            Vector2 pos = new Vector2(200, 500);

            Entity e = EntityFactory.CreateText("Intro", font, pos, _t, colour, Vector2.Zero, TextProperties.CentreAlign);
            e.FadeIn(2000);
            e.MoveToTrivial(20.0f, Temp.Vector2(pos.X, Resolution.SafeAreaYOffset + 100));

            entityManager.Add(e);
        }

        public override void LoadContent()
        {
            base.LoadContent();
        }

        public override void UnloadContent()
        {
            base.UnloadContent();
        }

        public override void Update(GameTime gameTime)
        {
            GameBase.ptr.EntityManagerContainer[(int)entityManagerUIIndex].Update(gameTime);
            base.Update(gameTime);

            entityManagerUnderlayBackground.Update(gameTime);
            entityManager.Update(gameTime);

            // Clearing voiceover after the call means narration is requested once, not on every
            // frame.
            if (voiceover.Length > 0)
            {
                PlayVoice(voiceover);
                voiceover = string.Empty;
            }

            if (createdClickThroughIcon == false)
            {
                timeUntilClickThrough += (int)gameTime.ElapsedGameTime.TotalMilliseconds;
                // The test is strictly greater than: with 16 ms frames the total is 496 after 31
                // updates, so the button appears on the 32nd update, at 512 ms.
                if (timeUntilClickThrough > canClickThroughTime)
                {
                    createdClickThroughIcon = true;
                    Entity buttonEntity = EntityFactory.CreateHighlightableUIButton("start", GameBase.ptr.ButtonToTextureName(Buttons.A), Temp.Vector2(Resolution.WidthHalf + 300, Resolution.Height - Resolution.SafeAreaYOffset - 70), "       Continue", Buttons.A, Keys.A, new EventHandler(OnStartGame), false, FontType.EbrimaBlack);
                    buttonEntity.UiState = UiState.Selected;
                    buttonEntity.FadeIn();
                    entityManager.Add(buttonEntity);
                }
            }

            bool isPlayingVoice = voiceHandle != null && GameBase.ptr.AudioManager.IsPlayingSound(voiceHandle);

            // Ducking and restoring happen only while both music and voice are enabled.
            if (GameBase.ptr.AudioManager.MusicEnabled && GameBase.ptr.AudioManager.VoiceEnabled)
            {
                if (isPlayingVoice == true)
                {
                    if (isDuckingMusic == false)
                    {
                        // Lower music volume
                        isDuckingMusic = true;
                        // The volume is saved before fading, so the restore returns to the
                        // player's level rather than the ducked 0.1.
                        musicPreDuckingVolume = GameBase.ptr.AudioManager.MusicVolume;
                        if (GameBase.ptr.AudioManager.MusicVolume > musicDuckingVolume)
                        {
                            GameBase.ptr.AudioManager.FadeMusic(musicDuckingVolume, new TimeSpan(TimeSpan.TicksPerMillisecond * 250));
                        }
                    }
                }
                else
                {
                    if (isDuckingMusic == true)
                    {
                        // Restore music volume
                        isDuckingMusic = false;
                        // Clearing the handle means later frames see no voice playing and do not
                        // start another restore.
                        voiceHandle = null;
                        GameBase.ptr.AudioManager.FadeMusic(musicPreDuckingVolume, new TimeSpan(TimeSpan.TicksPerMillisecond * 250));
                    }
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);

            entityManagerUnderlayBackground.Draw(spriteBatch);
            entityManager.Draw(spriteBatch);
        }

        /// <summary>
        /// Closes the screen. If narration is still active, it is cut off, and if it ducked the
        /// music, the music fades back over 250 ms to the volume saved before ducking.
        /// </summary>
        public void OnStartGame(Object sender, EventArgs args)
        {
            deleteMe = true;

            if (voiceHandle != null)
            {
                GameBase.ptr.AudioManager.StopSound(voiceHandle);
                if (isDuckingMusic)
                {
                    GameBase.ptr.AudioManager.FadeMusic(musicPreDuckingVolume, new TimeSpan(TimeSpan.TicksPerMillisecond * 250));
                }
            }
        }

        public override bool HandleInput(InputState input)
        {
            if (base.HandleInput(input))
            {
                return true;
            }

            if (entityManager.HandleInput(input))
            {
                return true;
            }

            return false;
        }

        public override bool IsPopup()
        {
            return false;
        }

        public override ScreenType Type()
        {
            return ScreenType.ScrollingText;
        }

        #region AUDIO

        /// <summary>
        /// Stops any narration already playing before starting the new clip, so at most one voice
        /// is tracked. When voice is disabled, nothing plays and voiceHandle keeps its value.
        /// </summary>
        void PlayVoice(string text)
        {
            if (GameBase.ptr.AudioManager.VoiceEnabled == true)
            {
                if (voiceHandle != null)
                {
                    GameBase.ptr.AudioManager.StopSound(voiceHandle);
                    voiceHandle = null;
                }

                voiceHandle = GameBase.ptr.AudioManager.PlayVoice("audio/voice/" + text);
            }
        }

        #endregion
    }
}
