/*
 * Scene handlers for the hill mansion bathroom and the pirate bay cave grid, written as
 * event-handler methods on the game screen. Each scene sets a map position and background, writes
 * its text, and registers choices. A choice pairs a button with the handler to run next, so play
 * moves through a graph of these methods. Scenes share state through the actions flag collection
 * and the fields gameLocation, map, battleEnemy and numTimesOpenedBox. Items and discoveries are
 * recorded by adding flags with AddAction, and later visits read those flags to pick which text
 * and choices to show.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using _Core;

namespace _Game
{
    partial class PaGameScreen : GameScreen
    {
        #region Port Crown - Hill Mansion

        #region 6 - Bathroom
        /// <summary>
        /// Bathroom scene. The cabinet and mirror choices always appear under the same labels and
        /// buttons (Y and X), but which handler runs depends on the current flags, so the outcome
        /// changes without the menu changing.
        /// </summary>
        public void PortCrownHillMansion6(object sender, EventArgs args)
        {
            // Map coordinates are relative to the mansion layout. The bedroom handler reached by
            // the south choice sets its own position when it runs.
            AddMapPosition(4, -6);
            UpdateBackground("mansion_inside_4");

            AddText("You're in the bathroom. There's a large iron bath here, the kind of which you have never seen before. Your idea of cleanliness is to walk home in the rain after being thrown out of the local tavern. There's also a large mirror attached to a cabinet.");
            AddChoice("South to bedroom", Buttons.A, new EventHandler(PortCrownHillMansion5));

            // The hairbrush can be taken only while neither flag is set. Once the success handler
            // adds FoundSilverHairbrush, every later visit routes to the fail text.
            // FoundMirrorPieceIsleOfTheAmazonians also blocks it, so a player holding that flag
            // never gets the hairbrush here.
            if (!actions.Contains(PirateAdventureAction.FoundMirrorPieceIsleOfTheAmazonians) && !actions.Contains(PirateAdventureAction.FoundSilverHairbrush))
            {
                AddChoice("Examine cabinet", Buttons.Y, new EventHandler(PortCrownHillMansion6ExamineCabinetSuccess));
            }
            else
            {
                AddChoice("Examine cabinet", Buttons.Y, new EventHandler(PortCrownHillMansion6ExamineCabinetFail));
            }

            // Reading the note needs FoundNoteForPirateBay and no PirateBayDiscovered. After the
            // success handler adds PirateBayDiscovered, the choice reverts to the plain "Examine
            // mirror" entry, so the reveal plays once.
            if (!actions.Contains(PirateAdventureAction.PirateBayDiscovered) && actions.Contains(PirateAdventureAction.FoundNoteForPirateBay))
            {
                AddChoice("Look at note in mirror", Buttons.X, new EventHandler(PortCrownHillMansion6ExamineMirrorSuccess));
            }
            else
            {
                AddChoice("Examine mirror", Buttons.X, new EventHandler(PortCrownHillMansion6ExamineMirrorFail));
            }
        }

        /// <summary>
        /// Reveals the pirate bay directions. The flag it adds is the one PirateBayStart checks, so
        /// after this scene the first arrival at the bay skips its discovery text and goes straight
        /// to the cave entrance.
        /// </summary>
        public void PortCrownHillMansion6ExamineMirrorSuccess(object sender, EventArgs args)
        {
            // Adding the flag before returning to the bathroom is what swaps the mirror choice to
            // the fail handler when PortCrownHillMansion6 rebuilds the menu.
            AddAction(PirateAdventureAction.PirateBayDiscovered);

            PlayVoice(AudioPlayed.ItsAllClearToMeNow);

            AddText("Holding the note against the mirror all becomes clear. It seems to be a set of directions for \"Pirate Island\". Maybe you should head back to your ship and look for it?");
            // Returns to the bathroom scene, which rebuilds its choices from the updated flags
            // rather than reusing the earlier menu.
            AddChoice("Continue", Buttons.A, new EventHandler(PortCrownHillMansion6));
        }

        /// <summary>
        /// Fallback for the mirror. It changes no flags, so it can be repeated any number of times.
        /// </summary>
        public void PortCrownHillMansion6ExamineMirrorFail(object sender, EventArgs args)
        {
            PlayVoice("HmmIAmLookingGood");

            AddText("You gaze deeply into the mirror... and are delighted by what is looking back.");
            AddChoice("Continue", Buttons.A, new EventHandler(PortCrownHillMansion6));
        }

        /// <summary>
        /// Gives the hairbrush once. The flag added here is one of the two that send later cabinet
        /// choices to PortCrownHillMansion6ExamineCabinetFail.
        /// </summary>
        public void PortCrownHillMansion6ExamineCabinetSuccess(object sender, EventArgs args)
        {
            // The flag is recorded before the text and sound, so the item is kept even though the
            // player only sees a Continue button afterwards.
            AddAction(PirateAdventureAction.FoundSilverHairbrush);
            GameBase.ptr.AudioManager.PlaySound(successSound);
            AddText("With a total lack of guilt you rifle through all the drawers, finding an expensive-looking silver hairbrush. Naturally you hold on to it for \"safe keeping\"");
            AddChoice("Continue", Buttons.A, new EventHandler(PortCrownHillMansion6));
        }

        /// <summary>
        /// Reached when either blocking flag is set. It changes nothing and just loops back to the
        /// bathroom.
        /// </summary>
        public void PortCrownHillMansion6ExamineCabinetFail(object sender, EventArgs args)
        {
            AddText("Unless you want to adorn yourself with makeup there's nothing of interest in the cabinet.");
            AddChoice("Continue", Buttons.A, new EventHandler(PortCrownHillMansion6));
        }
        #endregion

        #endregion

        #region Pirate bay
        /// <summary>
        /// Entry point for the bay, used both on arrival from sea and as the target of the cave's
        /// south exit. The first call without PirateBayDiscovered only records the discovery and
        /// offers Continue back to this same method. That second call then takes the discovered
        /// branch, so the entrance is always shown after the discovery text.
        /// </summary>
        public void PirateBayStart(object sender, EventArgs args)
        {
            UpdateBackground("cave_outside");
            // The description and the chest counter are reset on every entry, including each
            // return from inside the cave, so numTimesOpenedBox starts at zero whenever this scene
            // runs.
            mapLocationDescription = "Pirate bay";
            numTimesOpenedBox = 0;

            // Location, ocean location and map are set only in the discovered branch. On the
            // first, undiscovered call they keep their previous values until the Continue choice
            // re-enters this method.
            if (actions.Contains(PirateAdventureAction.PirateBayDiscovered))
            {
                gameLocation = PirateAdventureLocation.PirateBay;
                oceanMapLocation = PirateAdventureLocation.PirateBay;
                map = PirateAdventureMap.PirateBay;
                // Position (0, 0) is the entrance. Cave rooms use coordinates whose method-name
                // digits map as x = first digit - 6 and y = 6 - second digit. For example,
                // PirateBay65 gives x = 6 - 6 = 0 and y = 6 - 5 = 1, one step north of the
                // entrance.
                AddMapPosition(0, 0);

                PlayVoice(AudioPlayed.LookAtTheSizeOfThoseTorrents);

                AddText("You are at the entrance to a dark cave in the secluded pirate bay. The swell of the ocean is quite strong here, and huge torrents crash against the cliffs of the pirate bay.");

                // Both choices share the label and the Y button. Only holding FoundLantern sends
                // the player into room (0, 1); without it they get the refusal scene, which loops
                // back here.
                if (actions.Contains(PirateAdventureAction.FoundLantern))
                    AddChoice("Enter cave", Buttons.Y, new EventHandler(PirateBay65));
                else
                    AddChoice("Enter cave", Buttons.Y, new EventHandler(PirateBay65Fail));

                // Leaving by sea goes to the ocean map. That handler is expected to read
                // oceanMapLocation, which the branch above has just set to the pirate bay.
                AddChoice("Set sail!", Buttons.A, new EventHandler(OceanMap));
            }
            else
            {
                // Adding the flag here is what lets the Continue choice below take the discovered
                // branch. Without it the scene would loop on the discovery text forever.
                AddAction(PirateAdventureAction.PirateBayDiscovered);
                AddText("You arrive at a secluded bay using the directions on the note you were given. After some time searching you notice a tree on the beach that looks out of place. You move it to one side to discover an entrance to a cave system.");
                AddChoice("Continue", Buttons.A, new EventHandler(PirateBayStart));
            }
        }

        /// <summary>
        /// Shown when entering without a lantern. It sets gameLocation to the same value that room
        /// PirateBay65 uses and returns to the entrance, which resets the location fields again.
        /// </summary>
        public void PirateBay65Fail(object sender, EventArgs args)
        {
            gameLocation = PirateAdventureLocation.Max;
            AddText("Unfortunately without a means of lighting your way it would be madness to enter the cave...");
            AddChoice("Continue", Buttons.A, new EventHandler(PirateBayStart));
        }

        /// <summary>
        /// Cave rooms follow one button scheme: X goes west, B goes east, Y goes north and A goes
        /// south. Each room offers only the exits it links to. This room is (-5, 6) on the top row,
        /// with exits east along the row and south to PirateBay11.
        /// </summary>
        public void PirateBay10(object sender, EventArgs args)
        {
            AddMapPosition(-5, 6);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("East", Buttons.B, new EventHandler(PirateBay20));
            AddChoice("South", Buttons.A, new EventHandler(PirateBay11));
        }
        /// <summary>
        /// Top-row corridor room at (-4, 6). It has no south exit, so PirateBay21 directly below is
        /// reached only through PirateBay31 or PirateBay22.
        /// </summary>
        public void PirateBay20(object sender, EventArgs args)
        {
            AddMapPosition(-4, 6);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("West", Buttons.X, new EventHandler(PirateBay10));
            AddChoice("East", Buttons.B, new EventHandler(PirateBay30));
        }
        public void PirateBay30(object sender, EventArgs args)
        {
            AddMapPosition(-3, 6);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("West", Buttons.X, new EventHandler(PirateBay20));
            AddChoice("East", Buttons.B, new EventHandler(PirateBay40));
        }
        public void PirateBay40(object sender, EventArgs args)
        {
            AddMapPosition(-2, 6);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("West", Buttons.X, new EventHandler(PirateBay30));
            AddChoice("East", Buttons.B, new EventHandler(PirateBay50));
        }
        /// <summary>
        /// Top-row junction at (-1, 6). Its south exit leads to PirateBay51 and then to the dead
        /// end at PirateBay52.
        /// </summary>
        public void PirateBay50(object sender, EventArgs args)
        {
            AddMapPosition(-1, 6);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("West", Buttons.X, new EventHandler(PirateBay40));
            AddChoice("East", Buttons.B, new EventHandler(PirateBay60));
            AddChoice("South", Buttons.A, new EventHandler(PirateBay51));
        }
        public void PirateBay60(object sender, EventArgs args)
        {
            AddMapPosition(0, 6);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("West", Buttons.X, new EventHandler(PirateBay50));
            AddChoice("East", Buttons.B, new EventHandler(PirateBay70));
        }
        /// <summary>
        /// East end of the top row at (1, 6), a dead end with only a west exit. It uses the second
        /// cave background, which this file uses for dead-end rooms everywhere except PirateBay72,
        /// which sets no background.
        /// </summary>
        public void PirateBay70(object sender, EventArgs args)
        {
            AddMapPosition(1, 6);
            // Only assigns the enemy field. Nothing in this method starts a fight, and the other
            // rooms here never clear the field, so it keeps this value until another room assigns
            // one.
            battleEnemy = BattleEnemy.PirateBayPirates3;
            UpdateBackground("cave_inside_2");
            AddText("You are in a dark and gloomy cave, at a dead end. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("West", Buttons.X, new EventHandler(PirateBay60));
        }
        /// <summary>
        /// Room (-5, 5), which connects the top-left room to the three-way junction PirateBay12
        /// below it.
        /// </summary>
        public void PirateBay11(object sender, EventArgs args)
        {
            AddMapPosition(-5, 5);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("North", Buttons.Y, new EventHandler(PirateBay10));
            AddChoice("South", Buttons.A, new EventHandler(PirateBay12));
        }
        /// <summary>
        /// Room (-4, 5). Its exits go east to PirateBay31 and south to PirateBay22, with no link
        /// north to PirateBay20.
        /// </summary>
        public void PirateBay21(object sender, EventArgs args)
        {
            AddMapPosition(-4, 5);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("East", Buttons.B, new EventHandler(PirateBay31));
            AddChoice("South", Buttons.A, new EventHandler(PirateBay22));
        }
        public void PirateBay31(object sender, EventArgs args)
        {
            AddMapPosition(-3, 5);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("West", Buttons.X, new EventHandler(PirateBay21));
            AddChoice("East", Buttons.B, new EventHandler(PirateBay41));
        }
        public void PirateBay41(object sender, EventArgs args)
        {
            AddMapPosition(-2, 5);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("West", Buttons.X, new EventHandler(PirateBay31));
            AddChoice("South", Buttons.A, new EventHandler(PirateBay42));
        }
        /// <summary>
        /// Room (-1, 5), the only way between the top corridor and the dead end PirateBay52.
        /// </summary>
        public void PirateBay51(object sender, EventArgs args)
        {
            AddMapPosition(-1, 5);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("North", Buttons.Y, new EventHandler(PirateBay50));
            AddChoice("South", Buttons.A, new EventHandler(PirateBay52));
        }
        /// <summary>
        /// Room (0, 5). Its exits go east to PirateBay71 and south toward the central column that
        /// leads back to PirateBay65.
        /// </summary>
        public void PirateBay61(object sender, EventArgs args)
        {
            AddMapPosition(0, 5);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("East", Buttons.B, new EventHandler(PirateBay71));
            AddChoice("South", Buttons.A, new EventHandler(PirateBay62));
        }
        public void PirateBay71(object sender, EventArgs args)
        {
            AddMapPosition(1, 5);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("West", Buttons.X, new EventHandler(PirateBay61));
            AddChoice("South", Buttons.A, new EventHandler(PirateBay72));
        }
        /// <summary>
        /// West-column room at (-6, 4), reached east from PirateBay12. South leads down to the
        /// chest room PirateBay04.
        /// </summary>
        public void PirateBay02(object sender, EventArgs args)
        {
            AddMapPosition(-6, 4);
            // Sets the enemy value for this room in the same way as PirateBay70 and PirateBay74,
            // with a different enemy.
            battleEnemy = BattleEnemy.PirateBayPirates1;
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("East", Buttons.B, new EventHandler(PirateBay12));
            AddChoice("South", Buttons.A, new EventHandler(PirateBay03));
        }
        /// <summary>
        /// Three-way junction at (-5, 4), linking the west column, the top-left corridor and the
        /// path south.
        /// </summary>
        public void PirateBay12(object sender, EventArgs args)
        {
            AddMapPosition(-5, 4);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("West", Buttons.X, new EventHandler(PirateBay02));
            AddChoice("North", Buttons.Y, new EventHandler(PirateBay11));
            AddChoice("South", Buttons.A, new EventHandler(PirateBay13));
        }
        public void PirateBay22(object sender, EventArgs args)
        {
            AddMapPosition(-4, 4);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("North", Buttons.Y, new EventHandler(PirateBay21));
            AddChoice("South", Buttons.A, new EventHandler(PirateBay23));
        }
        public void PirateBay42(object sender, EventArgs args)
        {
            AddMapPosition(-2, 4);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("North", Buttons.Y, new EventHandler(PirateBay41));
            AddChoice("South", Buttons.A, new EventHandler(PirateBay43));
        }
        /// <summary>
        /// Dead end at (-1, 4) with nothing to collect. Its only exit is north.
        /// </summary>
        public void PirateBay52(object sender, EventArgs args)
        {
            AddMapPosition(-1, 4);
            UpdateBackground("cave_inside_2");
            AddText("You are in a dark and gloomy cave, at a dead end. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("North", Buttons.Y, new EventHandler(PirateBay51));
        }
        public void PirateBay62(object sender, EventArgs args)
        {
            AddMapPosition(0, 4);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("North", Buttons.Y, new EventHandler(PirateBay61));
            AddChoice("South", Buttons.A, new EventHandler(PirateBay63));
        }
        /// <summary>
        /// Right-column room at (1, 4) on the path between PirateBay71 and the key room.
        /// </summary>
        public void PirateBay72(object sender, EventArgs args)
        {
            AddMapPosition(1, 4);
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("North", Buttons.Y, new EventHandler(PirateBay71));
            AddChoice("South", Buttons.A, new EventHandler(PirateBay73));
        }
        public void PirateBay03(object sender, EventArgs args)
        {
            AddMapPosition(-6, 3);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("North", Buttons.Y, new EventHandler(PirateBay02));
            AddChoice("South", Buttons.A, new EventHandler(PirateBay04));
        }
        public void PirateBay13(object sender, EventArgs args)
        {
            AddMapPosition(-5, 3);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("North", Buttons.Y, new EventHandler(PirateBay12));
            AddChoice("South", Buttons.A, new EventHandler(PirateBay14));
        }
        public void PirateBay23(object sender, EventArgs args)
        {
            AddMapPosition(-4, 3);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("North", Buttons.Y, new EventHandler(PirateBay22));
            AddChoice("South", Buttons.A, new EventHandler(PirateBay24));
        }
        /// <summary>
        /// Junction at (-2, 3) where the eastern branch to PirateBay53 meets the north-south path.
        /// </summary>
        public void PirateBay43(object sender, EventArgs args)
        {
            AddMapPosition(-2, 3);
            UpdateBackground("cave_inside_1");

            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("East", Buttons.B, new EventHandler(PirateBay53));
            AddChoice("North", Buttons.Y, new EventHandler(PirateBay42));
            AddChoice("South", Buttons.A, new EventHandler(PirateBay44));
        }
        public void PirateBay53(object sender, EventArgs args)
        {
            AddMapPosition(-1, 3);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("West", Buttons.X, new EventHandler(PirateBay43));
            AddChoice("East", Buttons.B, new EventHandler(PirateBay63));
        }
        /// <summary>
        /// Junction at (0, 3) joining the branch from the west with the column that runs down to
        /// PirateBay65.
        /// </summary>
        public void PirateBay63(object sender, EventArgs args)
        {
            AddMapPosition(0, 3);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("West", Buttons.X, new EventHandler(PirateBay53));
            AddChoice("North", Buttons.Y, new EventHandler(PirateBay62));
            AddChoice("South", Buttons.A, new EventHandler(PirateBay64));
        }
        public void PirateBay73(object sender, EventArgs args)
        {
            AddMapPosition(1, 3);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("North", Buttons.Y, new EventHandler(PirateBay72));
            AddChoice("South", Buttons.A, new EventHandler(PirateBay74));
        }
        /// <summary>
        /// Chest room at (-6, 2). Once PirateBayOpenedChest is set only the north exit is offered.
        /// Before that, a single Open chest choice on A is routed by flags: the key wins over the
        /// lockpick, so a player holding both always gets the success scene.
        /// </summary>
        public void PirateBay04(object sender, EventArgs args)
        {
            AddMapPosition(-6, 2);
            UpdateBackground("cave_inside_2");

            // Checking the opened flag first means the key and lockpick tests below never run
            // after the chest is emptied, so the reward cannot be collected twice.
            if (actions.Contains(PirateAdventureAction.PirateBayOpenedChest))
            {
                AddText("You are in a dark and gloomy cave, at a dead end. There's an open chest here.");
            }
            else
            {
                AddText("You are in a dark and gloomy cave, at a dead end. There's a locked chest here.");
                // Routing order matters: key, then lockpick, then neither. Reordering would send
                // key holders who also carry a lockpick to the lockpick failure.
                if (actions.Contains(PirateAdventureAction.FoundPirateBayChestKey))
                {
                    AddChoice("Open chest", Buttons.A, new EventHandler(PirateBay04UnlockChestSuccess));
                }
                else if (actions.Contains(PirateAdventureAction.FoundLockpick))
                {
                    AddChoice("Open chest", Buttons.A, new EventHandler(PirateBay04UnlockChestFail1));
                }
                else
                {
                    AddChoice("Open chest", Buttons.A, new EventHandler(PirateBay04UnlockChestFail2));
                }
            }

            AddChoice("North", Buttons.Y, new EventHandler(PirateBay03));
        }
        /// <summary>
        /// Opens the chest once. It records the opened state and the bag, and hides the key, then
        /// returns to PirateBay04, which now shows the open chest without an Open choice.
        /// </summary>
        public void PirateBay04UnlockChestSuccess(object sender, EventArgs args)
        {
            AddAction(PirateAdventureAction.PirateBayOpenedChest);
            AddAction(PirateAdventureAction.FoundSnakeskinBag);
            // HideFoundPirateBayChestKey is added instead of removing FoundPirateBayChestKey. The
            // key flag stays set, which keeps PirateBay75 from offering the key again.
            AddAction(PirateAdventureAction.HideFoundPirateBayChestKey);
            // The gold amount comes from GetRandomGoldReward at the moment the chest is opened, so
            // it can differ between playthroughs.
            UpdatePlayerStats(PlayerStatType.Gold, GetRandomGoldReward());
            AddText("Using the key you found earlier you unlock the chest to reveal some gold... and a snakeskin bag... ?");

            GameBase.ptr.AudioManager.PlaySound(successSound);

            AddChoice("Continue", Buttons.A, new EventHandler(PirateBay04));
        }
        /// <summary>
        /// Lockpick attempt. It changes no flags, so the player can retry as often as they like and
        /// still needs the key from PirateBay75.
        /// </summary>
        public void PirateBay04UnlockChestFail1(object sender, EventArgs args)
        {
            PlayVoice("DamnAndBlast");

            AddText("You use the lock pick to try and open the chest but it doesn't work. It seems that a treasure chest used by pirates is more difficult to break into.");
            AddChoice("Continue", Buttons.A, new EventHandler(PirateBay04));
        }
        /// <summary>
        /// Reached with neither key nor lockpick. It only explains the lock and returns to the
        /// chest room.
        /// </summary>
        public void PirateBay04UnlockChestFail2(object sender, EventArgs args)
        {
            AddText("Unfortunately you need to unlock the chest first.");
            AddChoice("Continue", Buttons.A, new EventHandler(PirateBay04));
        }
        /// <summary>
        /// Room (-5, 2) in the left column, between the junction at PirateBay12 and the southern
        /// row.
        /// </summary>
        public void PirateBay14(object sender, EventArgs args)
        {
            AddMapPosition(-5, 2);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("North", Buttons.Y, new EventHandler(PirateBay13));
            AddChoice("South", Buttons.A, new EventHandler(PirateBay15));
        }
        /// <summary>
        /// Room (-4, 2), where the column from PirateBay21 turns east toward PirateBay34 and
        /// PirateBay44.
        /// </summary>
        public void PirateBay24(object sender, EventArgs args)
        {
            AddMapPosition(-4, 2);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("East", Buttons.B, new EventHandler(PirateBay34));
            AddChoice("North", Buttons.Y, new EventHandler(PirateBay23));
        }
        public void PirateBay34(object sender, EventArgs args)
        {
            AddMapPosition(-3, 2);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("West", Buttons.X, new EventHandler(PirateBay24));
            AddChoice("East", Buttons.B, new EventHandler(PirateBay44));
        }
        public void PirateBay44(object sender, EventArgs args)
        {
            AddMapPosition(-2, 2);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("West", Buttons.X, new EventHandler(PirateBay34));
            AddChoice("North", Buttons.Y, new EventHandler(PirateBay43));
        }
        public void PirateBay64(object sender, EventArgs args)
        {
            AddMapPosition(0, 2);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("North", Buttons.Y, new EventHandler(PirateBay63));
            AddChoice("South", Buttons.A, new EventHandler(PirateBay65));
        }
        /// <summary>
        /// Right-column room at (1, 2), the last room before the key room PirateBay75 to the south.
        /// </summary>
        public void PirateBay74(object sender, EventArgs args)
        {
            AddMapPosition(1, 2);
            // Sets the enemy value in the same way as PirateBay70, here for the approach to the
            // key.
            battleEnemy = BattleEnemy.PirateBayPirates4;
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("North", Buttons.Y, new EventHandler(PirateBay73));
            AddChoice("South", Buttons.A, new EventHandler(PirateBay75));
        }
        /// <summary>
        /// Three-way room at (-5, 1) where the left column meets the bottom corridor running east
        /// to PirateBay65.
        /// </summary>
        public void PirateBay15(object sender, EventArgs args)
        {
            AddMapPosition(-5, 1);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("East", Buttons.B, new EventHandler(PirateBay25));
            AddChoice("North", Buttons.Y, new EventHandler(PirateBay14));
            AddChoice("South", Buttons.A, new EventHandler(PirateBay16));
        }
        public void PirateBay25(object sender, EventArgs args)
        {
            AddMapPosition(-4, 1);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("West", Buttons.X, new EventHandler(PirateBay15));
            AddChoice("East", Buttons.B, new EventHandler(PirateBay35));
        }
        public void PirateBay35(object sender, EventArgs args)
        {
            AddMapPosition(-3, 1);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("West", Buttons.X, new EventHandler(PirateBay25));
            AddChoice("East", Buttons.B, new EventHandler(PirateBay45));
        }
        public void PirateBay45(object sender, EventArgs args)
        {
            AddMapPosition(-2, 1);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("West", Buttons.X, new EventHandler(PirateBay35));
            AddChoice("East", Buttons.B, new EventHandler(PirateBay55));
        }
        /// <summary>
        /// Bottom-corridor room at (-1, 1). Its east exit leads to PirateBay65, the room above the
        /// entrance.
        /// </summary>
        public void PirateBay55(object sender, EventArgs args)
        {
            AddMapPosition(-1, 1);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("West", Buttons.X, new EventHandler(PirateBay45));
            AddChoice("East", Buttons.B, new EventHandler(PirateBay65));
        }
        /// <summary>
        /// Room (0, 1), the first room inside the cave and the target of the lantern-gated entry.
        /// Its south exit goes back through PirateBayStart, which resets the location fields and
        /// the chest counter.
        /// </summary>
        public void PirateBay65(object sender, EventArgs args)
        {
            AddMapPosition(0, 1);
            // Sets gameLocation to the same value as PirateBay65Fail. The entrance scene
            // overwrites it again with PirateBay when the player returns south.
            gameLocation = PirateAdventureLocation.Max;
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave entrance is to the south.");
            AddChoice("West", Buttons.X, new EventHandler(PirateBay55));
            AddChoice("North", Buttons.Y, new EventHandler(PirateBay64));
            // Leaving through PirateBayStart rather than a separate exit scene means the entrance
            // text and lantern check run again on the way out.
            AddChoice("South to cave entrance", Buttons.A, new EventHandler(PirateBayStart));
        }
        /// <summary>
        /// Key room at (1, 1), a dead end. The key is handed over when this room is entered, not
        /// through a choice, so simply arriving collects it.
        /// </summary>
        public void PirateBay75(object sender, EventArgs args)
        {
            AddMapPosition(1, 1);
            UpdateBackground("cave_inside_2");

            // The key appears only while the chest is unopened and the key is not yet held. For
            // example, after PirateBay04UnlockChestSuccess both flags are set and the plain
            // dead-end text is shown instead.
            if (!actions.Contains(PirateAdventureAction.PirateBayOpenedChest) && !actions.Contains(PirateAdventureAction.FoundPirateBayChestKey))
            {
                GameBase.ptr.AudioManager.PlaySound(successSound);
                AddText("You are in a dark and gloomy cave, at a dead end. There's a rusty key on the ground here, which you take.");
                // The flag is added after the text is queued. It takes effect on the next visit,
                // and it is also what PirateBay04 checks to offer the successful unlock.
                AddAction(PirateAdventureAction.FoundPirateBayChestKey);
            }
            else
            {
                AddText("You are in a dark and gloomy cave, at a dead end. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            }

            AddChoice("North", Buttons.Y, new EventHandler(PirateBay74));
        }
        /// <summary>
        /// Bottom-left room at (-5, 0), the lowest room of the left column. Its east exit leads to
        /// PirateBay26.
        /// </summary>
        public void PirateBay16(object sender, EventArgs args)
        {
            AddMapPosition(-5, 0);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("East", Buttons.B, new EventHandler(PirateBay26));
            AddChoice("North", Buttons.Y, new EventHandler(PirateBay15));
        }
        #endregion
    }
}
