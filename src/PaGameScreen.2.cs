/*
 * Runs the main text-adventure screen: its per-frame update, drawing and input handling, plus the
 * scene handlers for two port locations. Update calls the location jump, the entity managers,
 * music ducking and rotation, the save-button refresh, battle resolution and the ship-hull check
 * in a fixed order, then marks the screen for removal once exitGame is set. Each scene handler
 * sets the background, map position and location state, then calls AddText and AddChoice; each
 * choice button calls the next scene handler when pressed. Player progress lives in shared fields:
 * playerStats indexed by PlayerStatType, the actions flag collection, and mapLocationsRevealed
 * kept per map.
 */
using System;
using _Core;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace _Game
{
    partial class PaGameScreen : GameScreen
    {
        /// <summary>
        /// Lowers the music while a voice clip plays and restores it afterwards. It also counts
        /// down to a new random track whenever no music is playing. When music is disabled nothing
        /// here runs, so the countdown pauses too.
        /// </summary>
        void UpdateMusic(GameTime gameTime)
        {
            // The null test short-circuits, so IsPlayingSound is only asked about a handle that
            // was actually set.
            bool playingVoice = voiceHandle != null && GameBase.ptr.AudioManager.IsPlayingSound(voiceHandle);

            if (GameBase.ptr.AudioManager.MusicEnabled)
            {
                if (GameBase.ptr.AudioManager.VoiceEnabled)
                {
                    if (playingVoice)
                    {
                        // The isDuckingMusic flag makes the pre-duck volume be captured only on
                        // the first frame of a voice clip. Capturing on later frames would record
                        // the already lowered volume, and the restore would then never return to
                        // the player's level.
                        if (!isDuckingMusic)
                        {
                            isDuckingMusic = true;
                            musicPreDuckingVolume = GameBase.ptr.AudioManager.MusicVolume;

                            // The fade only runs if the music is louder than the ducking level; a
                            // quieter setting is left alone. The flag is still set, so the later
                            // restore fades back to that same level.
                            if (GameBase.ptr.AudioManager.MusicVolume > musicDuckingVolume)
                            {
                                // 250 * TicksPerMillisecond is 2,500,000 ticks, which is a
                                // quarter-second fade.
                                GameBase.ptr.AudioManager.FadeMusic(musicDuckingVolume, new TimeSpan(250 * TimeSpan.TicksPerMillisecond));
                            }
                        }
                    }
                    else
                    {
                        if (isDuckingMusic)
                        {
                            isDuckingMusic = false;
                            GameBase.ptr.AudioManager.FadeMusic(musicPreDuckingVolume, new TimeSpan(250 * TimeSpan.TicksPerMillisecond));
                        }
                    }
                }

                if (!GameBase.ptr.AudioManager.AnyMusicPlaying())
                {
                    // Elapsed milliseconds are truncated to int, so at 60 fps a 16.67 ms frame
                    // subtracts 16.
                    TimeUntilPlayMusic -= (int)gameTime.ElapsedGameTime.TotalMilliseconds;

                    if (TimeUntilPlayMusic <= 0)
                    {
                        // If a voice is still playing when the timer runs out, the new track is
                        // put off by 3000 ms rather than started over the voice.
                        if (playingVoice)
                        {
                            TimeUntilPlayMusic = 3000;
                        }
                        else
                        {
                            TimeUntilPlayMusic = GetTimeUntilPlayMusic();

                            string theMusic = "";
                            int musicToPlay = -1;
                            // The loop rerolls until the index differs from the last one played,
                            // so the same track never plays twice in a row.
                            do
                            {
                                musicToPlay = GameBase.ptr.Rand.GetInt(5);
                            } while (musicToPlay == previousMusicIndex);

                            previousMusicIndex = musicToPlay;

                            switch (musicToPlay)
                            {
                                case 0: theMusic = "Our Story Begins"; break;
                                case 1: theMusic = "Enchanted Valley"; break;
                                case 2: theMusic = "Interloper"; break;
                                case 3: theMusic = "Night Cave"; break;
                                // The default case catches index 4 and any other value the roll
                                // could return.
                                default: theMusic = "Sneaky Adventure"; break;
                            }

                            GameBase.ptr.AudioManager.PlayMusic(theMusic);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// While gameLocation names a real location (anything but the Max sentinel), the save
        /// button is added again each frame. At the sentinel, any save-game text entities are
        /// cleared instead, so saving is offered only at named locations.
        /// </summary>
        void UpdateStorage()
        {
            if(gameLocation != PirateAdventureLocation.Max)
            {
                AddSaveButton();
            }
            else
            {
                if(entityManagerSavegameText.Count != 0)
                {
                    entityManagerSavegameText.Clear();
                }
            }
        }

        /// <summary>
        /// Carries out a pending jumpToLocation request exactly once. If gameLocation is already
        /// Max, the request stays pending until a real location is set.
        /// </summary>
        void UpdateLocation()
        {
            if(jumpToLocation)
            {
                if(gameLocation != PirateAdventureLocation.Max)
                {
                    // JumpToLocation runs while gameLocation still holds the target. Only after
                    // that is the sentinel written and the flag cleared, so the jump is not
                    // repeated on the next frame.
                    JumpToLocation();
                    gameLocation = PirateAdventureLocation.Max;
                    jumpToLocation = false;
                    AddMapButton();
                    AddInventoryButton();
                }
            }
        }

        /// <summary>
        /// Runs a small state machine over two sentinel-valued fields. battleEnemy other than Max
        /// means a battle has been requested. battleOutcome equal to Max means it has not started,
        /// and InProgress means the battle screen is up. Any other outcome value is a result
        /// written back by the battle screen.
        /// </summary>
        void UpdateBattle()
        {
            // Have we entered a battle?
            if(BattleEnemy.Max != battleEnemy)
            {
                // Have we just entered?
                if(BattleOutcome.Max == battleOutcome)
                {
                    // If this enemy is already defeated, no screen is created and both fields are
                    // left as they are, so the same check runs again on the next frame.
                    if(!EnemyDefeated(battleEnemy))
                    {
                        battleOutcome = BattleOutcome.InProgress;

                        // Create battle screen...
                        GameBase.ptr.AddScreen(new PaGameScreenBattleLand(this));
                    }
                }
                // The battle is over..
                else if (BattleOutcome.InProgress != battleOutcome)
                {
                    // The battles table is indexed by the enemy's enum value.
                    Battle battle = battles[(int)battleEnemy];

                    // Every finished outcome other than Win goes to the loss handler.
                    if(BattleOutcome.Win == battleOutcome)
                    {
                        battle.eventHandlerWin(this, EventArgs.Empty);
                    }
                    else
                    {
                        battle.eventHandlerLoss(this, EventArgs.Empty);
                    }

                    // Both fields return to their sentinels after the handler runs, so each result
                    // is handled only once.
                    battleEnemy = BattleEnemy.Max;
                    battleOutcome = BattleOutcome.Max;
                }
            }   
        }

        void UpdateCrew()
        {
            int numCrew = playerStats[(int)PlayerStatType.Crew];
        }

        /// <summary>
        /// Applies only while a ship is owned. UpdatePlayerStats never lets the hull drop below 0,
        /// so a value under 1 means exactly 0. That triggers the ending text screen and sets
        /// exitGame.
        /// </summary>
        void UpdateShipHull()
        {
            if(HaveAShip())
            {
                if(playerStats[(int)PlayerStatType.ShipHull] < 1)
                {
                    string text = "As you float amongst the wreckage of your ship, the screams of your crew ringing out in your ears, you wonder what might have been if you'd completed your mission.\n\nUnfortunately you will never know, as the sharks and Davy Jones locker are the only things that will now keep you company...";

                    GameBase.ptr.AddScreen(new PaScrollingTextScreen(text, "skull_crossbones"));
                    exitGame = true;
                }
            }
        }
        

        /// <summary>
        /// Order matters here. UpdateLocation runs first, so buttons added by a jump are updated
        /// this frame. The game-over checks run before the exitGame test, so a sunk ship marks the
        /// screen for removal in the same frame.
        /// </summary>
        public override void Update(GameTime gameTime)
        {   
            base.Update(gameTime);

            UpdateLocation();

            entityManagerBackground.Update(gameTime);
            entityManagerChoices.Update(gameTime);
            entityManagerText.Update(gameTime);
            UpdateMusic(gameTime);
            UpdateStorage();
            UpdateCharacter();

            UpdateBattle();
            UpdateCrew();
            UpdateShipHull();

            entityManagerCharacter.Update(gameTime);
            entityManagerMap.Update(gameTime);
            entityManagerInventory.Update(gameTime);
            entityManagerSavegameText.Update(gameTime);
            entityManagerResources.Update(gameTime);

            if (exitGame)
                deleteMe = true;
        }


        /// <summary>
        /// Managers are drawn back to front, so each later one appears on top. The order is
        /// underlay, background, character, choices and text, then the map, inventory, save text
        /// and resources overlays.
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            base.Draw(spriteBatch);

            entityManagerUnderlayBackground.Draw(spriteBatch);
            entityManagerBackground.Draw(spriteBatch);
            entityManagerCharacter.Draw(spriteBatch);
            entityManagerChoices.Draw(spriteBatch);
            entityManagerText.Draw(spriteBatch);
            entityManagerMap.Draw(spriteBatch);
            entityManagerInventory.Draw(spriteBatch);
            entityManagerSavegameText.Draw(spriteBatch);
            entityManagerResources.Draw(spriteBatch);
        }


        /// <summary>
        /// The first handler that returns true consumes the input. Map and inventory come before
        /// the scene choices, so an open overlay takes presses ahead of the choice buttons.
        /// </summary>
        public override bool HandleInput(InputState input)
        {
            if (base.HandleInput(input))
                return true;

            if (entityManagerMap.HandleInput(input))
                return true;
            
            if (entityManagerInventory.HandleInput(input))
                return true;

            if (entityManagerChoices.HandleInput(input))
                return true;

            // Back, Start or Escape opens the options menu over this screen, but the method still
            // returns false.
            if (input.IsNewButtonPress(Buttons.Back) || input.IsNewButtonPress(Buttons.Start) || input.IsNewKeyPress(Keys.Escape))
            {
                GameBase.ptr.AddScreen(new PaMainMenuScreenOptions(this));
            }

            return false;
        }


        public override void OnExit()
        {
            base.OnExit();
        }


        public override void OnEnter()
        {
            // The background colour is set before base.OnEnter runs.
            GameBase.ptr.Resolution.SetBackgroundColor(Color.Blue);
            base.OnEnter();
        }


        public override ScreenType Type()
        {
            return ScreenType.PiratesGameScreen;
        }

        
        /// <summary>
        /// Stops all sounds on every call, even when the background stays the same. Only a new path
        /// triggers a change. The old entities fade out while the new one fades in over the same
        /// backgroundFadeTime, giving a cross-fade.
        /// </summary>
        void UpdateBackground(string name)
        {
            GameBase.ptr.AudioManager.StopAllSounds();

            // The stored background holds the full prefixed path, so the comparison is made on the
            // full path.
            name = "textures/backgrounds/" + name;
            if(name != background)
            {
                background = name;

                foreach (Entity e in entityManagerBackground)
                {
                    e.FadeAndDie(backgroundFadeTime);
                }

                
                Entity backgroundEntity = EntityFactory.CreateSprite(
                    "background", // Entity name
                    ((GenericContainer<string, Texture2D>)GameBase.ptr.TextureManager).Get(name)); 
                backgroundEntity.FadeIn(backgroundFadeTime);
                entityManagerBackground.Add(backgroundEntity);
            }
        }

        /// <summary>
        /// Text entities fade out over 200 ms and stay in their manager until the fade ends.
        /// Choices are cleared here only when there was text to remove.
        /// </summary>
        void RemoveText()
        {
            if(entityManagerText.Count > 0)
            {
                foreach (Entity e in entityManagerText)
                {
                    e.FadeAndDie(200);
                }

                foreach (Entity e in entityManagerChoices)
                {
                    // The event handler is detached before Clear, so a removed button can no
                    // longer call its scene handler.
                    e.RemoveEventHandler();
                }

                entityManagerChoices.Clear();
            }
        }

        void RemoveChoices()
        {
            if (entityManagerChoices.Count > 0)
            {
                foreach (Entity e in entityManagerChoices)
                {
                    e.RemoveEventHandler();
                }

                entityManagerChoices.Clear();
            }
        }

        /// <summary>
        /// Always clears the previous text and choices first, so each call replaces the whole scene
        /// prompt.
        /// </summary>
        void AddText(String text)
        {
            RemoveText();
            RemoveChoices();

            // Assume right justify text for NPC dialog..
            bool rightJustify = PirateAdventureCharacter.Max != character;

            if(rightJustify)
            {
                // NPC dialog is wrapped in double quotes. Its wrap width is 35 characters against
                // 55 for narration, and it is shifted 150 px left of the screen centre.
                text = '"' + text + '"';
            }
            
            text = StringHelper.Wrap(text, PirateAdventureCharacter.Max == character ? 55 : 35);

            Vector2 pos = new Vector2(Resolution.WidthHalf - (rightJustify ? 150 : 0), 300);

            // Create a sprite to hold the text that we can fade in / out
            SpriteFont fontMedium = GameBase.ptr.FontManager.Get(FontType.Medium);
            Vector2 textDimensions = fontMedium.MeasureString(text);
            // The full-screen parchment is cropped from its top-left corner to the text size plus
            // 30 px on each axis. For example, text measuring 400 by 120 gives a 430 by 150 crop.
            Texture2D textureParchment = GameBase.ptr.TextureManager.Get("textures/ui/parchment_fullscreen", Temp.Point(1280, 720), Color.White);
            Texture2D textureParchmentResized = TextureHelper.CopyFrom(textureParchment, Temp.Rectangle(0, 0, (int)textDimensions.X + 30, (int)textDimensions.Y + 30));

            Entity textEntity = EntityFactory.CreateSprite(String.Empty, pos);
            // The origin is set to half the texture's size, so the parchment is centred on pos,
            // the same point the centred text uses.
            textEntity.Add(new Texture2DComponent(textEntity, textureParchmentResized, Temp.Vector2(textureParchmentResized.Width / 2, textureParchmentResized.Height / 2)));
            // Alpha starts at 0, so the backdrop is invisible until the fade raises it to
            // PirateBackgroundAlpha.
            textEntity.Alpha = 0.0f;
            textEntity.Fade(200, UIHelper.PirateBackgroundAlpha, InterpolateComponentOnFinish.Die);

            entityManagerText.Add(textEntity);

            textEntity = EntityFactory.CreateText("text", FontType.Medium, pos, text, Color.Black, Vector2.Zero, TextProperties.Centered);
            textEntity.FadeIn(200);
            entityManagerText.Add(textEntity);
        }

        /// <summary>
        /// A highlight sound plays only when no other sound is playing, so sweeping across choices
        /// does not stack sounds. The args are expected to be an EventArgs&lt;string&gt; holding
        /// the sound name.
        /// </summary>
        public void PlayASound(object sender, EventArgs args)
        {
            if (!GameBase.ptr.AudioManager.IsPlayingAnySound())
            {
                EventArgs<string> temp = args as EventArgs<string>;
                GameBase.ptr.AudioManager.PlaySound(temp.Val);
            }
        }

        /// <summary>
        /// Builds the choice through the plain overload, then attaches its sound to the button's
        /// highlight event.
        /// </summary>
        Entity AddChoice(String text, Buttons button, System.EventHandler eventHandler, String sound)
        {
            Entity buttonEntity = AddChoice(text, button, eventHandler);
            
            // Play sound if someone highlights this button
            EventArgs<string> soundEventArgs = new EventArgs<String>(sound);
            buttonEntity.AddEvent(Event.OnHighlight, this.PlayASound, soundEventArgs);
            
            return buttonEntity;
        }

        /// <summary>
        /// Places each face button in a fixed slot of a diamond near the bottom of the screen, with
        /// a matching arrow key: Y top, A bottom, X left, B right. For example, if Height were 720
        /// and SafeAreaYOffset 20, A would sit at y 650, Y at 550, and X and B at 600. Any other
        /// button keeps Keys.A and position (0,0).
        /// </summary>
        Entity AddChoice(String text, Buttons button, System.EventHandler eventHandler)
        {
            Keys key = Keys.A;

            int yOffsetFromGameHeight = Resolution.Height - (Resolution.SafeAreaYOffset + 50);
            Vector2 pos = Vector2.Zero;
            const int entityWidth = 350;

            switch (button)
            {
                case Buttons.A:
                    key = Keys.Down;
                    pos.X = Resolution.WidthHalf - 100;
                    pos.Y = yOffsetFromGameHeight;
                    break;
                case Buttons.Y:
                    key = Keys.Up;
                    pos.X = Resolution.WidthHalf - 100;
                    pos.Y = yOffsetFromGameHeight - 100;
                    break;
                case Buttons.X:
                    key = Keys.Left;
                    pos.X = Resolution.SafeAreaXOffset + 75;
                    pos.Y = yOffsetFromGameHeight - 50;
                    break;
                case Buttons.B:
                    key = Keys.Right;
                    // The B slot is right-aligned, so the 350 px wide parchment ends 25 px inside
                    // the right safe-area edge.
                    pos.X = Resolution.Width - Resolution.SafeAreaXOffset - entityWidth - 25;
                    pos.Y = yOffsetFromGameHeight - 50;
                    break;
            }

            // Seven leading spaces leave room for the button icon drawn at the start of the text.
            text = "       " + text;  // Leave room for the button icon

            Texture2D texture = ((GenericContainer<string, Texture2D>)GameBase.ptr.TextureManager).Get("textures/ui/parchment_wide");
            
            // The parchment backdrop sits 10 px up and left of the button so it frames the icon
            // and text.
            Entity e = EntityFactory.CreateSprite(String.Empty, Temp.Vector2(pos.X - 10, pos.Y - 10));
            e.Add(new Texture2DComponent(e, texture, Temp.Vector2(6,7)));
            e.Alpha = 0.0f;
            e.Fade(200, UIHelper.PirateBackgroundAlpha, InterpolateComponentOnFinish.Die);
            entityManagerChoices.Add(e);

            e = EntityFactory.CreateHighlightableUIButton(
                "Choice", 
                GameBase.ptr.ButtonToTextureName(button), 
                Temp.Vector2(pos.X - 4, pos.Y - 6),
                text, 
                button, 
                key, 
                eventHandler, 
                false, 
                FontType.Small, 
                Temp.Vector2(-2, -2));

            e.UiState = UiState.Selected;

            e.FadeIn(200);
            entityManagerChoices.Add(e);

            // Returns the button entity, not the parchment, so the sound overload attaches its
            // highlight event to the button.
            return e;
        }

        /// <summary>
        /// The comparison is inclusive, so holding exactly val gold counts as affordable.
        /// </summary>
        bool PlayerCanAffordGold(int val)
        {
            return playerStats[(int)PlayerStatType.Gold] >= val;
        }

        public bool HaveAShip()
        {
            // The ship type is stored as an int in playerStats, so it is compared against the None
            // value cast to int.
            return ((int)PirateAdventureShipType.None != playerStats[(int)PlayerStatType.ShipType]);
        }

        public void UpdatePlayerStats(PlayerStatType type, int change)
        {
            // The gold sound plays for every gold change, losses included.
            if(PlayerStatType.Gold == type)
            {
                GameBase.ptr.AudioManager.PlaySound(goldSound);
            }

            // After the change, floors are applied on every call whatever the type: gold at least
            // 50, crew and hull at least 0. For example, gold 80 with a change of -100 gives -20,
            // which is then raised to 50.
            playerStats[(int)type] = playerStats[(int)type] + change;

            if(playerStats[(int)PlayerStatType.Gold] < 50)
            {
                playerStats[(int)PlayerStatType.Gold] = 50;
            }

            if (playerStats[(int)PlayerStatType.Crew] < 0)
            {
                playerStats[(int)PlayerStatType.Crew] = 0;
            }

            if (playerStats[(int)PlayerStatType.ShipHull] < 0)
            {
                playerStats[(int)PlayerStatType.ShipHull] = 0;
            }
        }

        /// <summary>
        /// Counts how many of the four flower flags are set, giving a result from 0 to 4.
        /// </summary>
        int NumMortisFlowers()
        {
            int temp = 0;

            if (actions.Contains(PirateAdventureAction.FoundMortisFlower1))
                temp++;
            if (actions.Contains(PirateAdventureAction.FoundMortisFlower2))
                temp++;
            if (actions.Contains(PirateAdventureAction.FoundMortisFlower3))
                temp++;
            if (actions.Contains(PirateAdventureAction.FoundMortisFlower4))
                temp++;

            return temp;
        }

        bool AllMirrorPiecesFound()
        {
            // True only when all seven mirror-piece flags are present.
            return (
                actions.Contains(PirateAdventureAction.FoundMirrorPieceCannibalIsland) &&
                actions.Contains(PirateAdventureAction.FoundMirrorPieceCastawayIsland) &&
                actions.Contains(PirateAdventureAction.FoundMirrorPieceDerelictShip) &&
                actions.Contains(PirateAdventureAction.FoundMirrorPieceIsleOfTheAmazonians) &&
                actions.Contains(PirateAdventureAction.FoundMirrorPieceMonsterIsland) &&
                actions.Contains(PirateAdventureAction.FoundMirrorPiecePortSpice) &&
                actions.Contains(PirateAdventureAction.FoundMirrorPieceShipwreckReef)
                );
        }

        void PlayDeathScream()
        {
            // The sound name is built from the random roll, giving a path such as
            // audio/sfx/death_2.
            GameBase.ptr.AudioManager.PlaySound("audio/sfx/death_" + GameBase.ptr.Rand.GetInt(5));
        }

        bool VisitedThisLocation(int x, int y)
        {
            // Returns false when no map is active. The short-circuit keeps the Max sentinel from
            // being used as an index into mapLocationsRevealed.
            return (
                (PirateAdventureMap.Max != map) && 
                mapLocationsRevealed[(int)map].Contains(new Point(x, y))
                );
        }

        /// <summary>
        /// Does nothing when no map is active. Otherwise it moves the current position and records
        /// the point once; the visited check keeps duplicates out of the revealed list. Coordinates
        /// are relative to each map's own origin.
        /// </summary>
        void AddMapPosition(int x, int y)
        {
            if (PirateAdventureMap.Max != map)
            {
                mapCurrentLocation.X = x;
                mapCurrentLocation.Y = y;

                // Add it to the visited areas on the map
                if (!VisitedThisLocation(x, y))
                {
                    mapLocationsRevealed[(int)map].Add(new Point(x, y));
                }
            }
        }

        // Ocean
        public void OceanMap(object sender, EventArgs args)
        {
            // Pushing the ocean screen and setting gameLocation to Max makes UpdateStorage clear
            // the save text on the next update.
            UpdateBackground("ocean_map_background");
            GameBase.ptr.AddScreen(new PaGameScreenOcean(this));
            gameLocation = PirateAdventureLocation.Max;
        }

        // Port Moss Easylay

        public void PortMossEasyLayStart(object sender, EventArgs args)
        {
            // map must be set before AddMapPosition runs, because AddMapPosition ignores calls
            // while the map is Max.
            UpdateBackground("harbor3");

            gameLocation = PirateAdventureLocation.PortMossEasyLay;
            oceanMapLocation = PirateAdventureLocation.PortMossEasyLay;
            map = PirateAdventureMap.PortMossEasyLay;
            AddMapPosition(0, 0);
            mapLocationDescription = "harbor";

            AddText("You are at the entrance to Moss Easylay. This place is so rough it makes Port Scumm look like a tea set in the Port Crown governor's mansion. It truly is a hive of scum and villainy...");

            AddChoice("Head into tavern", Buttons.Y, this.PortMossEasyLayBar1);
            AddChoice("Set sail", Buttons.A, this.OceanMap);
        }

        public void PortMossEasyLayBar1(object sender, EventArgs args)
        {
            AddMapPosition(0, 1);
            // Entering the tavern sets gameLocation to Max, so saving is unavailable inside. Only
            // the entrance handler names the location again.
            gameLocation = PirateAdventureLocation.Max;
            mapLocationDescription = "Bar";

            AddText("You are at the bar. There are all manner of weird looking patrons here. One of the customers seems to have a head shaped like a hammer.");
            AddChoice("West", Buttons.X, this.PortMossEasyLayTables2);
            AddChoice("East", Buttons.B, this.PortMossEasyLayTables1);
            AddChoice("North to second bar", Buttons.Y, this.PortMossEasyLayBar2);
            AddChoice("Leave tavern", Buttons.A, this.PortMossEasyLayStart);
        }

        public void PortMossEasyLayBar2(object sender, EventArgs args)
        {
            AddMapPosition(0, 2);

            AddText("You are at the end of the bar. The bartender is furiously trying to keep up with the demands of the customers.");
            AddChoice("South to first bar", Buttons.A, this.PortMossEasyLayBar1);
        }

        public void PortMossEasyLayHan(object sender, EventArgs args)
        {
            AddMapPosition(1, 2);

            // A voice line plays with the scene, so UpdateMusic ducks the music while it lasts.
            PlayVoice(AudioPlayed.TheseArentThePiratesYouAreLookingFor);

            AddText("you are in a secluded part of the tavern. There's a suave-looking man here with a large hairy dog. He's talking to someone who is looking a little green around the gills and who seems very agitated.");
            AddChoice("Listen to conversation", Buttons.Y, this.PortMossEasyLayHanListenToConversation);
            AddChoice("South", Buttons.A, this.PortMossEasyLayTables1);
        }

        public void PortMossEasyLayHanListenToConversation(object sender, EventArgs args)
        {
            // Rerolls against previousRandomChoice, which is shared with the table conversation,
            // so two lines shown in a row always differ, even when the player moves between the
            // two conversations.
            int choice = -1;
            do
            {
                choice = GameBase.ptr.Rand.GetInt(6);
            } while (choice == previousRandomChoice);

            previousRandomChoice = choice;

            switch (choice)
            {
                case 0: AddText("The man in the waistcoat keeps moving his hand to his thigh... there's a gun strapped to it."); break;
                case 1: AddText("The hairy dog keeps on making unintelligible grunting noises."); break;
                case 2: AddText("One of the men is talking about dropping cargo shipments. Are they merchants?"); break;
                case 3: AddText("They keep on making references to imperials. Are they talking about the crown navy?"); break;
                case 4: AddText("One of the men looks very agitated. He comes across as being very greedy..."); break;
                default: AddText("One of the men keeps talking about jabba-ing the other one."); break;
            }

            AddChoice("Keep on listening", Buttons.Y, this.PortMossEasyLayHanListenToConversation);
            AddChoice("Continue", Buttons.A, this.PortMossEasyLayHan);
        }


        /// <summary>
        /// The tavern's central room at (1,1), linking the bar, the corner table and the random
        /// table talk.
        /// </summary>
        public void PortMossEasyLayTables1(object sender, EventArgs args)
        {
            AddMapPosition(1, 1);

            AddText("You are in the main seating area of the tavern. The place is packed full of people in various states of drunken-ness.");
            AddChoice("West to the bar", Buttons.X, this.PortMossEasyLayBar1);
            AddChoice("North to a corner table", Buttons.Y, this.PortMossEasyLayHan);
            AddChoice("Speak to people", Buttons.A, this.PortMossEasyLayTables1SpeakToPeople);
        }

        public void PortMossEasyLayTables1SpeakToPeople(object sender, EventArgs args)
        {
            // Uses the same reroll rule and the same previousRandomChoice field as the
            // corner-table conversation.
            int choice = -1;
            do
            {
                choice = GameBase.ptr.Rand.GetInt(6);
            } while (choice == previousRandomChoice);

            previousRandomChoice = choice;

            switch(choice)
            {
                case 0:  AddText("The man tells you that the city of Alderban is nice around this time of year..." ); break;
                case 1: AddText("The tavern customer wakes up just long enough to let out a huge burp before falling back to sleep."); break;
                case 2: AddText("The patron tells you he hasn't been able to sit down since visiting the Isle of Amazonia."); break;
                case 3: AddText("You try speaking to the man at the table, but he seems to be speaking back to front for some reason. He is short and green."); break;
                case 4: AddText("There's a man here with a black cape and a black bucket on his head. He insists that he is your father."); break;
                default: AddText("The man tells you that there are rumored to be many riches on monster island, and that the island is protected by a giant Kraken."); break;
            }

            AddChoice("Speak to someone else", Buttons.Y, this.PortMossEasyLayTables1SpeakToPeople);
            AddChoice("Continue", Buttons.A, this.PortMossEasyLayTables1);
        }

        public void PortMossEasyLayTables2(object sender, EventArgs args)
        {
            // The tavern grid spans x from -2 to 1 and y from 0 to 2, with the entrance at (0,0).
            AddMapPosition(-1, 1);

            AddText("You are in an area of the tavern occupied by various tables. Some of the customers are asleep underneath the tables.");
            AddChoice("West to games room", Buttons.X, this.PortMossEasyLayGames);
            AddChoice("East to the bar", Buttons.B, this.PortMossEasyLayBar1);
            AddChoice("North to the band", Buttons.Y, this.PortMossEasyLayBand);
        }

        public void PortMossEasyLayBand(object sender, EventArgs args)
        {
            AddMapPosition(-1, 2);

            AddText("You are at the end of the tavern where a group of people are playing music. They all seem to have large heads and are making a pleasant sound with their wind instruments.");
            AddChoice("South to table area", Buttons.A, this.PortMossEasyLayTables2);
        }

        public void PortMossEasyLayGames(object sender, EventArgs args)
        {
            AddMapPosition(-2, 1);

            PlayVoice(AudioPlayed.LetThePirateWin);

            AddText("You are in an area with lots of gaming tables. There is a gold person playing a hairy person at something that looks like chess. The gold person is letting the hairy person win...");
            AddChoice("East to table area", Buttons.B, this.PortMossEasyLayTables2);
        }

        // Port Crown

        public void PortCrownStart(object sender, EventArgs args)
        {
            UpdateBackground("shipyard");

            // Port Crown's harbour is placed at (0,-1), with the town square choice leading south
            // of it.
            gameLocation = PirateAdventureLocation.PortCrownStart;
            oceanMapLocation = PirateAdventureLocation.PortCrownStart;
            map = PirateAdventureMap.PortCrown;
            AddMapPosition(0, -1);

            mapLocationDescription = "Harbor";

            // The ShipType stat is cast to the enum here. This is the same test HaveAShip makes in
            // int form.
            if (PirateAdventureShipType.None != (PirateAdventureShipType)playerStats[(int)PlayerStatType.ShipType])
            {
                AddText("You are in Port Crown harbor. Various ships are lining the harbor. Your ship, the \"Queen Anne's revenge\", is moored here.");
                

                // Setting sail is blocked while the crew is only the player (1) or no one at all.
                if (1 >= playerStats[(int)PlayerStatType.Crew])
                {
                    AddChoice("Set sail", Buttons.Y, this.OceanMapFailNoCrew);
                }
                else
                {
                    AddChoice("Set sail", Buttons.Y, this.OceanMap);
                }
            }
            else
            {
                // Without a ship, the sea choice leads to a refusal scene instead of the ocean
                // map.
                AddText("You are in Port Crown harbor. Various ships are lining the harbor.");
                AddChoice("Head out to sea", Buttons.Y, this.OceanMapFailNoShip);
            }

            AddChoice("West harbor", Buttons.X, this.PortCrownHarbourW);
            AddChoice("East harbor", Buttons.B, this.PortCrownHarbourE);
            AddChoice("South to Town square", Buttons.A, this.PortCrownTownSquare);
        }

        public void OceanMapFailNoShip(object sender, EventArgs args)
        {
            // Both refusal scenes only lead back to the harbour start, which rebuilds the correct
            // sail choice.
            PlayVoice("AreYouMad");

            AddText("Unless you are planning to swim your way across the oceans of the world you should really consider buying a ship and crew.");

            AddChoice("Continue", Buttons.A, this.PortCrownStart);
        }

        public void OceanMapFailNoCrew(object sender, EventArgs args)
        {
            UpdateBackground("shipyard");

            PlayVoice("AreYouMad");

            AddText("Unfortunately your ship is without a crew. You are quite arrogant in your opinion of yourself as a sailor to think you don't need one! You had best head off to the shipyard");

            AddChoice("Continue", Buttons.A, this.PortCrownStart);
        }

        public void PortCrownShipyard(object sender, EventArgs args)
        {
            // Naming the shipyard as gameLocation keeps saving available here.
            AddMapPosition(-2, -1);
            gameLocation = PirateAdventureLocation.PortCrownShipyard;
            mapLocationDescription = "Shipyard";
            
            UpdateBackground("shipyard");

            AddText("You are in the main shipyard at Port Crown. If you want to buy or repair a ship, you have come to the right place!");
            AddChoice("Shipyard office", Buttons.X, this.PortCrownShipyardScreen);
            AddChoice("East to harbor", Buttons.B, this.PortCrownHarbourW);
        }

        public void PortCrownShipyardScreen(object sender, EventArgs args)
        {
            // Unlike OceanMap, this leaves gameLocation at the shipyard, so saving stays available
            // while the shipyard screen is open.
            UpdateBackground("shipyard");
            GameBase.ptr.AddScreen(new PaGameScreenShipyard(this));
            gameLocation = PirateAdventureLocation.PortCrownShipyard;
        }

        public void PortCrownHarbourW(object sender, EventArgs args)  // West
        {
            AddMapPosition(-1, -1);
            // The west harbour sets the sentinel, which turns off saving. The north-west harbour
            // does not change gameLocation, so it keeps that state too.
            gameLocation = PirateAdventureLocation.Max;

            UpdateBackground("shipyard");
            mapLocationDescription = "Harbor";

            AddText("You are in the western part of the harbor. A number of naval warships are moored here. They are all of the latest design and boast numerous cannon. You wouldn't like to go up against these at sea...");
            AddChoice("West to shipyard", Buttons.X, this.PortCrownShipyard);
            AddChoice("East to central harbor", Buttons.B, this.PortCrownStart);
            AddChoice("North to harbor edge", Buttons.Y, this.PortCrownHarbourNW);
        }

        public void PortCrownHarbourNW(object sender, EventArgs args)  // North West
        {
            AddMapPosition(-1, 0);

            UpdateBackground("shipyard");
            mapLocationDescription = "Harbor";

            AddText("You are at the north western end of the harbor. A number of sailors are stationed at the top of a tower keeping lookout over the ocean for marauding pirates. There's an officer here.");
            AddChoice("Speak to officer", Buttons.Y, this.PortCrownHarbourNWSpeakToOfficer);
            AddChoice("South to harbor", Buttons.A, this.PortCrownHarbourW);

            
        }

        /// <summary>
        /// Runs the pocket-watch quest from action flags. If the quest is done, the officer thanks
        /// the player. If it has not started, it starts; if the watch is already held, a give
        /// option re-enters this handler, which then takes the hand-in branch. If it is in progress
        /// and the watch is found, the quest completes. Otherwise the officer gives a reminder.
        /// </summary>
        public void PortCrownHarbourNWSpeakToOfficer(object sender, EventArgs args)
        {
            UpdateBackground("shipyard");
            mapLocationDescription = "Harbor";

            if (actions.Contains(PirateAdventureAction.PortCrownPocketWatchMissionCompleted))
            {
                AddText("The officer thanks you again for returning his pocket watch. He has a smile on his face at last!");
            }
            else if (!actions.Contains(PirateAdventureAction.PortCrownPocketWatchMissionInProgress))
            {
                AddText("The officer is in a melancholy mood. He tells you he was ambushed in the forest overlooking Port Crown and had his beloved pocket watch stolen. He tells you he will offer money for its return.");
                AddAction(PirateAdventureAction.PortCrownPocketWatchMissionInProgress);

                if(actions.Contains(PirateAdventureAction.FoundPocketWatch))
                {
                    AddChoice("Give watch to officer", Buttons.Y, this.PortCrownHarbourNWSpeakToOfficer);
                }
            }
            else if (actions.Contains(PirateAdventureAction.FoundPocketWatch))
            {
                AddText("You give the pocket watch to the officer and his eyes light up. He thanks you profusely, and as promised gives you a financial reward.");
                // Completed is added while InProgress and FoundPocketWatch are removed, so the
                // first branch matches on every later visit.
                AddAction(PirateAdventureAction.PortCrownPocketWatchMissionCompleted);
                RemoveAction(PirateAdventureAction.PortCrownPocketWatchMissionInProgress);
                RemoveAction(PirateAdventureAction.FoundPocketWatch);
                // The reward goes through UpdatePlayerStats, so the gold sound plays and the stat
                // floors apply.
                UpdatePlayerStats(PlayerStatType.Gold, 150);
            }
            else
            {
                AddText("The officer reminds you he will reward you for the return of his pocket watch. It was stolen in the forest.");
            }

            // Continue is added on every branch. After a quest start with the watch already held,
            // both the Y and A choices are shown.
            AddChoice("Continue", Buttons.A, this.PortCrownHarbourNW);
        }

    }
}
