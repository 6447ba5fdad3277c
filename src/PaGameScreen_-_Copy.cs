/*
 * Runs the Cannibal Island and Port Scumm scenes of a choice-driven adventure as event handlers on
 * the partial PaGameScreen class. Each handler sets the grid square, background and location
 * label, adds descriptive text, and offers button-bound choices whose handler runs next, so play
 * moves from one method to another. Progress lives in the shared `actions` collection: some
 * handlers record a flag with AddAction, and others check it with Contains to choose between a
 * success handler and a fail handler or to hide a choice already used. Island routes open in a
 * fixed order: the hut map opens the quicksand, the quicksand leads to the fort's diving suit, and
 * the suit opens the swamp and its mirror piece.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using _Core;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using _Game;

namespace _Game
{
    partial class PaGameScreen : GameScreen
    {
        //Visit temple on cannibal island
        public void CannibalIslandTemple1Examine(object sender, EventArgs args)
        {
            // Sets no map position, so the marker stays on whatever square the caller last set,
            // and labels the scene as jungle.
            UpdateBackground("temple2");
            mapLocationDescription = "Jungle";

            // Only when all three button flags are set does the room lose its button choices.
            // Otherwise each button still lacking a flag gets its own choice, so a button can be
            // pushed once at most.
            if (actions.Contains(PirateAdventureAction.CannibalIslandButton1Pushed) &&
                actions.Contains(PirateAdventureAction.CannibalIslandButton2Pushed) &&
                actions.Contains(PirateAdventureAction.CannibalIslandButton3Pushed))
            {
                AddText("You're in a room with 3 stone buttons. They are in front of a stone wall with slits in it. All the buttons have been pressed.");
            }
            else
            {
                AddText("Looking through the temple you find a room with 3 stone buttons. They are in front of a stone wall with slits in it.");

                // Buttons are fixed by position: left on X, right on B, middle on Y. These are the
                // same face buttons the lever room uses.
                if (!actions.Contains(PirateAdventureAction.CannibalIslandButton1Pushed))
                {
                    AddChoice("Push button on left", Buttons.X, new EventHandler(CannibalIslandTemple1ExaminePushButton1));
                }
                if (!actions.Contains(PirateAdventureAction.CannibalIslandButton2Pushed))
                {
                    AddChoice("Push button on right", Buttons.B, new EventHandler(CannibalIslandTemple1ExaminePushButton2));
                }
                if (!actions.Contains(PirateAdventureAction.CannibalIslandButton3Pushed))
                {
                    AddChoice("Push button in middle", Buttons.Y, new EventHandler(CannibalIslandTemple1ExaminePushButton3));
                }
            }

            // Continue is added on both branches, so the player can always leave, even after every
            // button is pushed.
            AddChoice("Continue", Buttons.A, new EventHandler(CannibalIslandTemple1));

        }
        /// <summary>
        /// Left button, a trap: it sets its flag first, so when Continue re-enters the examine
        /// scene this button is no longer offered.
        /// </summary>
        public void CannibalIslandTemple1ExaminePushButton1(object sender, EventArgs args)
        {
            // The flag must be recorded before returning, or the trap choice would reappear and
            // could cost crew again.
            AddAction(PirateAdventureAction.CannibalIslandButton1Pushed);

            UpdatePlayerStats(PlayerStatType.Crew, -1);
            PlayDeathScream();
            AddText("You push the button and a poison dart shoots out of the hole in front of you, killing one of your crew!");

            AddChoice("Continue", Buttons.A, new EventHandler(CannibalIslandTemple1Examine));

        }
        /// <summary>
        /// Right button, the only rewarding one in this room: it records its flag and adds a random
        /// amount of gold.
        /// </summary>
        public void CannibalIslandTemple1ExaminePushButton2(object sender, EventArgs args)
        {
            AddAction(PirateAdventureAction.CannibalIslandButton2Pushed);
            // The gold amount comes from GetRandomGoldReward on each call, so the total differs
            // between playthroughs.
            UpdatePlayerStats(PlayerStatType.Gold, GetRandomGoldReward());
            AddText("You push the button and hear a click from somewhere in the wall. After some searching you find that one of the blocks can be removed, revealing a hoard of gold!");

            AddChoice("Continue", Buttons.A, new EventHandler(CannibalIslandTemple1Examine));

        }
        /// <summary>
        /// Middle button, a second trap that matches the left one: one crew lost, a death scream,
        /// then back to the room with this button hidden.
        /// </summary>
        public void CannibalIslandTemple1ExaminePushButton3(object sender, EventArgs args)
        {
            AddAction(PirateAdventureAction.CannibalIslandButton3Pushed);

            UpdatePlayerStats(PlayerStatType.Crew, -1);
            PlayDeathScream();
            AddText("You push the button and a poison dart shoots out of the hole in front of you, killing one of your crew!");

            AddChoice("Continue", Buttons.A, new EventHandler(CannibalIslandTemple1Examine));

        }

        //Jungle Paths on Cannibal Island
        public void CannibalIslandJungle7(object sender, EventArgs args)
        {
            // Grid squares use x for east and y for north. For example, Jungle8 at (3,3) has
            // Jungle9 at (2,3) to its west and Quicksand1 at (3,4) to its north.
            AddMapPosition(4, 2);
            mapLocationDescription = "Jungle";
            UpdateBackground("jungle1");

            AddText("You are in dense jungle.");

            // A dead end with a single exit. Nothing in this file's shown handlers links to
            // Jungle7, and its one choice leads to the first temple.
            AddChoice("West into jungle", Buttons.X, new EventHandler(CannibalIslandTemple1));

        }
        public void CannibalIslandJungle8(object sender, EventArgs args)
        {
            // The hub between jungle and quicksand: the west, north and south exits lead to three
            // separate areas.
            AddMapPosition(3, 3);
            mapLocationDescription = "Jungle";
            UpdateBackground("jungle1");

            AddText("You are in dense jungle. The foliage is so thick it is blocking most of the sunlight. The trees give way to what appears to be quicksand to the north");

            AddChoice("West into jungle", Buttons.X, new EventHandler(CannibalIslandJungle9));

            // The quicksand choice has the same label and button either way. Only the handler
            // differs, set by FoundMapThroughQuicksand, which is recorded only when the village
            // huts are searched.
            if (actions.Contains(PirateAdventureAction.FoundMapThroughQuicksand))
            {
                AddChoice("North to quicksand", Buttons.Y, new EventHandler(CannibalIslandQuicksand1));
            }
            else
            {
                // Without the map, the player is sent to a refusal scene, not into the quicksand.
                AddChoice("North to quicksand", Buttons.Y, new EventHandler(CannibalIslandQuicksand1Fail));
            }

            AddChoice("South towards temple", Buttons.A, new EventHandler(CannibalIslandTemple1));
        }
        /// <summary>
        /// Refusal scene: it plays a voice line and sends the player back, and it changes no state,
        /// so the player can retry as often as they like.
        /// </summary>
        public void CannibalIslandQuicksand1Fail(object sender, EventArgs args)
        {
            UpdateBackground("jungle1");

            PlayVoice("AreYouMad");
            AddText("You would have to be insane to head through an area of quicksand without a way of knowing where not to tread!");

            // Returning to Jungle8 rebuilds its choices, so once the map has been found the north
            // choice leads into the quicksand.
            AddChoice("Continue", Buttons.A, new EventHandler(CannibalIslandJungle8));
        }
        public void CannibalIslandJungle9(object sender, EventArgs args)
        {
            // Jungle9 at (2,3) sits one square west of Jungle8 and is the way on toward the
            // village.
            AddMapPosition(2, 3);
            mapLocationDescription = "Jungle";
            UpdateBackground("jungle1");

            AddText("You are in dense jungle. The foliage is so thick it is blocking most of the sunlight.");

            AddChoice("East into jungle", Buttons.B, new EventHandler(CannibalIslandJungle8));
            AddChoice("North into jungle", Buttons.Y, new EventHandler(CannibalIslandJungle10));
        }        
        public void CannibalIslandJungle10(object sender, EventArgs args)
        {
            // Jungle10 at (2,4) connects the western jungle to the village entrance one square
            // north.
            AddMapPosition(2, 4);
            mapLocationDescription = "Jungle";
            UpdateBackground("jungle1");

            AddText("You are in dense jungle. The foliage is so thick it is blocking most of the sunlight.");

            AddChoice("North to cannibal village", Buttons.Y, new EventHandler(CannibalIslandVillage1));
            AddChoice("South into jungle", Buttons.A, new EventHandler(CannibalIslandJungle9));
        }
        /// <summary>
        /// The village entrance sets battleEnemy to the first cannibal group. The scene only stores
        /// the value and calls nothing else here.
        /// </summary>
        public void CannibalIslandVillage1(object sender, EventArgs args)
        {
            AddMapPosition(2, 5);
            mapLocationDescription = "Village";
            // battleEnemy is not cleared by the neighbouring scenes shown here, so it keeps this
            // value until another handler, such as Mountain1, sets a new one.
            battleEnemy = BattleEnemy.CannibalIslandCannibals1;

            UpdateBackground("straw_huts_3");
            
            AddText("You are in a clearing in the jungle. There are many bamboo huts around here. Ominously there are also what appear to be human skulls on top of bamboo spikes.");

            AddChoice("North to village", Buttons.Y, new EventHandler(CannibalIslandVillage2));
            AddChoice("South into jungle", Buttons.A, new EventHandler(CannibalIslandJungle10));

        }
        /// <summary>
        /// The village centre offers four choices: two move the player and two inspect the
        /// surroundings without moving.
        /// </summary>
        public void CannibalIslandVillage2(object sender, EventArgs args)
        {
            AddMapPosition(2, 6);
            UpdateBackground("straw_huts_1");
            mapLocationDescription = "Village";

            AddText("You are in a village which consists of huts made of bamboo and straw, all made from the surrounding jungle. There is a large ceramic cooking pot here. It's huge; 6 foot tall and at least as wide. There are burnt embers underneath.");

            AddChoice("West through village", Buttons.X, new EventHandler(CannibalIslandVillage3));
            // Searching the huts is the only place in this file where FoundMapThroughQuicksand is
            // set, so every quicksand route depends on this choice.
            AddChoice("Search huts", Buttons.B, new EventHandler(CannibalIslandVillage2SearchHuts));
            AddChoice("Examine pot", Buttons.Y, new EventHandler(CannibalIslandVillage2ExaminePot));
            AddChoice("South to village entrance", Buttons.A, new EventHandler(CannibalIslandVillage1));

        }

        /// <summary>
        /// Flavour scene only: it changes no flag or stat and returns to the village centre.
        /// </summary>
        public void CannibalIslandVillage2ExaminePot(object sender, EventArgs args)
        {
            AddText("Looking inside the pot you can see the villagers live entirely on a diet of protein. You wonder how many former crew mates have ended up as somebody's dinner...");

            AddChoice("Continue", Buttons.A, new EventHandler(CannibalIslandVillage2));

        }

        /// <summary>
        /// The first search records the map flag and plays the success sound. Later searches find
        /// nothing, so the reward cannot be collected twice.
        /// </summary>
        public void CannibalIslandVillage2SearchHuts(object sender, EventArgs args)
        {
            // The same flag both gives the reward and opens the quicksand from Jungle8, so one
            // AddAction call does both.
            if (actions.Contains(PirateAdventureAction.FoundMapThroughQuicksand))
            {
                AddText("You search the huts but find nothing of interest.");
            }
            else
            {
                // Recording the flag before the text means that when Continue rebuilds the
                // village, a repeat search takes the empty branch.
                AddAction(PirateAdventureAction.FoundMapThroughQuicksand);

                GameBase.ptr.AudioManager.PlaySound(successSound);

                AddText("You search the huts to find what appears to be a map showing a route through the quicksand on the island.");
            }

            AddChoice("Continue", Buttons.A, new EventHandler(CannibalIslandVillage2));
        }
        /// <summary>
        /// Village3 at (1,6) lies one square west of the village centre. From here the north exit
        /// toward the swamp depends on the diving suit.
        /// </summary>
        public void CannibalIslandVillage3(object sender, EventArgs args)
        {
            AddMapPosition(1, 6);
            UpdateBackground("straw_huts_1");
            mapLocationDescription = "Village";
            
            // This call passes an AudioPlayed value, while other scenes call PlayVoice with a name
            // string. Both forms are used in this file.
            PlayVoice(AudioPlayed.TheSmellIsTerrible);

            AddText("You are in an area with bamboo huts. To the north is swampland, the smell is very pungent.");

            AddChoice("East to village", Buttons.B, new EventHandler(CannibalIslandVillage2));
            // FoundDivingSuit is recorded only when the fort chest is opened, and that needs the
            // lockpick flag, so the swamp opens only after the quicksand, mountain and fort.
            if (actions.Contains(PirateAdventureAction.FoundDivingSuit))
            {
                AddChoice("North towards swamp", Buttons.Y, new EventHandler(CannibalIslandVillage3EnterSwampSuccess));
            }
            else
            {
                AddChoice("North towards swamp", Buttons.Y, new EventHandler(CannibalIslandVillage3EnterSwampFail));
            }

        }
        /// <summary>
        /// A transition scene: it changes the background and label to swamp but sets no map
        /// position. The Continue choice then moves to Swamp1, which sets (1,7).
        /// </summary>
        public void CannibalIslandVillage3EnterSwampSuccess(object sender, EventArgs args)
        {
            UpdateBackground("swamp2");
            mapLocationDescription = "Swamp";

            AddText("Using the diving suit you found earlier you are able to navigate the swamp.");

            AddChoice("Continue", Buttons.A, new EventHandler(CannibalIslandSwamp1));
        }
        /// <summary>
        /// Turning back puts the village background back and returns to Village3, with no flag or
        /// stat changed.
        /// </summary>
        public void CannibalIslandVillage3EnterSwampFail(object sender, EventArgs args)
        {
            UpdateBackground("straw_huts_1");
            AddText("You begin moving forward but the fumes from the swamp are so strong you almost faint and have to fall back. That way is impassable until you have some way of dealing with the fumes.");

            AddChoice("Continue", Buttons.A, new EventHandler(CannibalIslandVillage3));
        }
        /// <summary>
        /// Swamp1 at (1,7) is the way into the swamp and is reached only through the diving-suit
        /// success scene.
        /// </summary>
        public void CannibalIslandSwamp1(object sender, EventArgs args)
        {
            AddMapPosition(1, 7);
            UpdateBackground("swamp2");
            mapLocationDescription = "Swamp";

            AddText("You are in an area of swampland. The ground has given way to foul smelling organic matter which seems to have little insects living in it.");
            AddChoice("East towards swamp", Buttons.B, new EventHandler(CannibalIslandSwamp2));
            AddChoice("South towards village", Buttons.A, new EventHandler(CannibalIslandVillage3));
        }
        /// <summary>
        /// Swamp2 sets no location label, so the "Swamp" set by Swamp1 stays shown.
        /// </summary>
        public void CannibalIslandSwamp2(object sender, EventArgs args)
        {
            AddMapPosition(2, 7);
            UpdateBackground("swamp2");

            AddText("You are in an area of swampland which goes off to the north and west.");

            AddChoice("West towards swamp", Buttons.X, new EventHandler(CannibalIslandSwamp1));
            AddChoice("North towards swamp", Buttons.Y, new EventHandler(CannibalIslandSwamp3));

        }
        /// <summary>
        /// Swamp3 at (2,8) is the last swamp square before the temple that holds the mirror piece.
        /// </summary>
        public void CannibalIslandSwamp3(object sender, EventArgs args)
        {
            AddMapPosition(2, 8);
            UpdateBackground("swamp2");
            AddText("You are in a swamp which goes off to the south. To the west is what appears to be a large stone building.");

            AddChoice("West towards temple", Buttons.X, new EventHandler(CannibalIslandTemple3));
            AddChoice("South towards swamp", Buttons.A, new EventHandler(CannibalIslandSwamp2));

        }
        /// <summary>
        /// Temple3 at (1,8) is labelled "Swamp", the same label as its approach.
        /// </summary>
        public void CannibalIslandTemple3(object sender, EventArgs args)
        {
            AddMapPosition(1, 8);
            UpdateBackground("temple2");
            mapLocationDescription = "Swamp";

            AddText("You are in front of a temple. It's completely overgrown with trees and plants.");

            AddChoice("East towards swamp", Buttons.B, new EventHandler(CannibalIslandSwamp3));

            // The examine choice is wired to the success handler only while the mirror piece has
            // not been found. After that, the same label leads to the empty-temple text.
            if (!actions.Contains(PirateAdventureAction.FoundMirrorPieceCannibalIsland))
            {
                AddChoice("Examine temple", Buttons.A, new EventHandler(CannibalIslandTemple3ExploreSuccess));
            }
            else
            {
                AddChoice("Examine temple", Buttons.A, new EventHandler(CannibalIslandTemple3ExploreFail));
            }
        }
        /// <summary>
        /// Records two flags in one step: the mirror piece found and Skull Island discovered.
        /// Taking the mirror piece therefore also opens the next island.
        /// </summary>
        public void CannibalIslandTemple3ExploreSuccess(object sender, EventArgs args)
        {
            AddAction(PirateAdventureAction.FoundMirrorPieceCannibalIsland);
            // SkullIslandDiscovered is set only here in this file, so Skull Island depends on
            // finishing the swamp temple.
            AddAction(PirateAdventureAction.SkullIslandDiscovered);

            AddText("The temple consists of a set of steps leading up to what looks like a sacrificial altar. On the alter you find a magical mirror piece! You also find a map to an island shaped like a skull... maybe you should investigate?");

            GameBase.ptr.AudioManager.PlaySound(foundMirrorPieceSound);

            AddChoice("Continue", Buttons.A, new EventHandler(CannibalIslandTemple3));
        }
        /// <summary>
        /// Shown on later visits after the mirror piece is taken. It only describes the altar and
        /// returns to the temple front.
        /// </summary>
        public void CannibalIslandTemple3ExploreFail(object sender, EventArgs args)
        {
            AddText("The temple consists of a set of steps leading up to what looks like a sacrificial altar. There's nothing of interest here.");
            AddChoice("Continue", Buttons.A, new EventHandler(CannibalIslandTemple3));
        }
        /// <summary>
        /// Quicksand1 at (3,4) is reachable only from Jungle8 with the map flag set, so every
        /// square beyond it also needs that flag.
        /// </summary>
        public void CannibalIslandQuicksand1(object sender, EventArgs args)
        {
            // The quicksand squares run as a winding path: (3,4), (4,4), (4,3), (5,3), and from
            // (5,3) it branches south to the temple and north to the mountain.
            AddMapPosition(3, 4);
            UpdateBackground("swamp1");
            mapLocationDescription = "Swamp";

            AddText("You are in an area full of quicksand. You had better watch your step!");

            AddChoice("East towards quicksand", Buttons.B, new EventHandler(CannibalIslandQuicksand2));
            AddChoice("South towards jungle", Buttons.A, new EventHandler(CannibalIslandJungle8));
        }       
        /// <summary>
        /// Quicksand2 and the squares after it set no location label, so "Swamp" from Quicksand1
        /// carries on.
        /// </summary>
        public void CannibalIslandQuicksand2(object sender, EventArgs args)
        {
            AddMapPosition(4, 4);
            UpdateBackground("swamp1");

            AddText("You are surrounded by quicksand, which stretches off to the west.");

            AddChoice("West to quicksand", Buttons.X, new EventHandler(CannibalIslandQuicksand1));
            AddChoice("South towards quicksand", Buttons.A, new EventHandler(CannibalIslandQuicksand3));
        }        
        /// <summary>
        /// Quicksand3 at (4,3) is reached by going south from Quicksand2, so this is the turn where
        /// the path bends.
        /// </summary>
        public void CannibalIslandQuicksand3(object sender, EventArgs args)
        {
            AddMapPosition(4, 3);
            UpdateBackground("swamp1");

            AddText("You're in an area of dangerous quicksand.");

            AddChoice("East towards quicksand", Buttons.B, new EventHandler(CannibalIslandQuicksand5));
            AddChoice("North towards quicksand", Buttons.Y, new EventHandler(CannibalIslandQuicksand2));
        }        
        /// <summary>
        /// Quicksand5 at (5,3) is the fork. West goes back, north leads toward the mountain and
        /// fort, and south leads to the lever temple.
        /// </summary>
        public void CannibalIslandQuicksand5(object sender, EventArgs args)
        {
            AddMapPosition(5, 3);
            UpdateBackground("swamp1");

            AddText("You're in an area of dangerous quicksand.");

            AddChoice("West towards quicksand", Buttons.X, new EventHandler(CannibalIslandQuicksand3));
            AddChoice("North towards quicksand", Buttons.Y, new EventHandler(CannibalIslandQuicksand4));
            AddChoice("South towards quicksand", Buttons.A, new EventHandler(CannibalIslandQuicksand6));
        }        
        /// <summary>
        /// Quicksand6 at (5,2) is the last step south before the second temple, and it sets the
        /// label back to "Swamp".
        /// </summary>
        public void CannibalIslandQuicksand6(object sender, EventArgs args)
        {
            AddMapPosition(5, 2);
            UpdateBackground("swamp1");
            mapLocationDescription = "Swamp";

            AddText("You're in an area of dangerous quicksand. There appears to be some kind of ancient building to the south.");

            AddChoice("North towards quicksand", Buttons.Y, new EventHandler(CannibalIslandQuicksand5));
            AddChoice("South towards temple", Buttons.A, new EventHandler(CannibalIslandTemple2));
        }
        /// <summary>
        /// Temple2 at (5,1) is the southern dead end of the quicksand. Its only other choice leads
        /// into the lever room.
        /// </summary>
        public void CannibalIslandTemple2(object sender, EventArgs args)
        {
            AddMapPosition(5, 1);
            UpdateBackground("temple2");

            AddText("You are in front of an ancient temple. It's overgrown with vines and moss and looks like it hasn't been disturbed in a very long time...");

            AddChoice("North towards quicksand", Buttons.Y, new EventHandler(CannibalIslandQuicksand6));
            AddChoice("Examine temple", Buttons.A, new EventHandler(CannibalIslandTemple2Examine));
        }
        /// <summary>
        /// Works like the button room: with all three lever flags set, the levers are no longer
        /// offered. Otherwise each lever not yet pulled is offered once.
        /// </summary>
        public void CannibalIslandTemple2Examine(object sender, EventArgs args)
        {
            // Unlike the button room, the gold is behind the middle lever (Y), while the left and
            // right levers are traps.
            if (actions.Contains(PirateAdventureAction.CannibalIslandLever1Pulled) &&
                actions.Contains(PirateAdventureAction.CannibalIslandLever2Pulled) &&
                actions.Contains(PirateAdventureAction.CannibalIslandLever3Pulled))
            {
                AddText("Looking through the temple you find a room with 3 wooden levers. They are in front of a stone wall with slits in it. All the levers have been pulled.");
            }
            else
            {
                AddText("Looking through the temple you find a room with 3 wooden levers. They are in front of a stone wall with slits in it.");

                if (!actions.Contains(PirateAdventureAction.CannibalIslandLever1Pulled))
                {
                    AddChoice("Pull lever on left", Buttons.X, new EventHandler(CannibalIslandTemple2ExaminePullLevel1));
                }
                if (!actions.Contains(PirateAdventureAction.CannibalIslandLever2Pulled))
                {
                    AddChoice("Pull lever on right", Buttons.B, new EventHandler(CannibalIslandTemple2ExaminePullLevel2));
                }
                if (!actions.Contains(PirateAdventureAction.CannibalIslandLever3Pulled))
                {
                    AddChoice("Pull level in middle", Buttons.Y, new EventHandler(CannibalIslandTemple2ExaminePullLevel3));
                }
            }

            AddChoice("Continue", Buttons.A, new EventHandler(CannibalIslandTemple2));

        }
        /// <summary>
        /// Left lever: records Lever1Pulled before returning, so it disappears from the room, and
        /// one crew member is lost.
        /// </summary>
        public void CannibalIslandTemple2ExaminePullLevel1(object sender, EventArgs args)
        {
            AddAction(PirateAdventureAction.CannibalIslandLever1Pulled);

            UpdatePlayerStats(PlayerStatType.Crew, -1);
            PlayDeathScream();
            AddText("You pull the wooden lever and a poison dart shoots out of the hole in front of you, killing one of your crew!");

            AddChoice("Continue", Buttons.A, new EventHandler(CannibalIslandTemple2Examine));

        }
        /// <summary>
        /// Right lever, also a trap: it records its flag first, removes one crew member and plays
        /// the death scream.
        /// </summary>
        public void CannibalIslandTemple2ExaminePullLevel2(object sender, EventArgs args)
        {
            AddAction(PirateAdventureAction.CannibalIslandLever2Pulled);

            UpdatePlayerStats(PlayerStatType.Crew, -1);
            PlayDeathScream();
            AddText("You pull the wooden lever and a poison dart shoots out of the hole in front of you, killing one of your crew!");

            AddChoice("Continue", Buttons.A, new EventHandler(CannibalIslandTemple2Examine));

        }
        /// <summary>
        /// Middle lever: records its flag and adds a random gold reward from GetRandomGoldReward.
        /// </summary>
        public void CannibalIslandTemple2ExaminePullLevel3(object sender, EventArgs args)
        {
            AddAction(PirateAdventureAction.CannibalIslandLever3Pulled);
            UpdatePlayerStats(PlayerStatType.Gold, GetRandomGoldReward());
            AddText("You pull the wooden lever and hear a click from somewhere in the wall. After some searching you find that one of the blocks can be removed, revealing a hoard of gold!");

            AddChoice("Continue", Buttons.A, new EventHandler(CannibalIslandTemple2Examine));

        }
        /// <summary>
        /// Quicksand4 at (5,4) is the single link between the quicksand and the mountain path to
        /// its north.
        /// </summary>
        public void CannibalIslandQuicksand4(object sender, EventArgs args)
        {
            AddMapPosition(5, 4);
            UpdateBackground("swamp1");
            mapLocationDescription = "Swamp";

            AddText("You're in an area of dangerous quicksand.");

            AddChoice("North to mountain", Buttons.Y, new EventHandler(CannibalIslandMountain1));
            AddChoice("South towards quicksand", Buttons.A, new EventHandler(CannibalIslandQuicksand5));
        }
        /// <summary>
        /// The mountain foot sets battleEnemy to the second cannibal group, which replaces any
        /// value left by the village entrance.
        /// </summary>
        public void CannibalIslandMountain1(object sender, EventArgs args)
        {
            AddMapPosition(5, 5);
            battleEnemy = BattleEnemy.CannibalIslandCannibals2;
            UpdateBackground("forest_path_2");
            mapLocationDescription = "Mountain";

            AddText("You are the base of a winding mountain path. The ground turns to quicksand to the south of here. There are numerous dead cannibals lying on the ground.");

            AddChoice("North to mountain trail", Buttons.Y, new EventHandler(CannibalIslandMountain2));
            AddChoice("South towards quicksand", Buttons.A, new EventHandler(CannibalIslandQuicksand4));
        }        
        /// <summary>
        /// Mountain2 through Mountain4 go straight north from (5,6) to (5,8), each linking only to
        /// its neighbours, until the summit also exits west.
        /// </summary>
        public void CannibalIslandMountain2(object sender, EventArgs args)
        {
            AddMapPosition(5, 6);
            UpdateBackground("forest_path_2");

            AddText("You are on a steep mountain path.");

            AddChoice("North to top of mountain", Buttons.Y, new EventHandler(CannibalIslandMountain3));
            AddChoice("South down mountain trail", Buttons.A, new EventHandler(CannibalIslandMountain1));
        }        
        public void CannibalIslandMountain3(object sender, EventArgs args)
        {
            AddMapPosition(5, 7);
            UpdateBackground("forest_path_2");

            AddText("You are on a steep path that leads the way to the top of the mountain.");

            AddChoice("North to top of mountain", Buttons.Y, new EventHandler(CannibalIslandMountain4));
            AddChoice("South down mountain trail", Buttons.A, new EventHandler(CannibalIslandMountain2));
        }        
        /// <summary>
        /// The summit at (5,8) is the only way to the fort, one square west at (4,8).
        /// </summary>
        public void CannibalIslandMountain4(object sender, EventArgs args)
        {
            AddMapPosition(5, 8);
            UpdateBackground("forest_path_2");

            AddText("You are at the top of the mountain. From here you have commanding views of Cannibal Island. There seems to be some kind of derelict building to the west.");

            AddChoice("West towards building", Buttons.X, new EventHandler(CannibalIslandFort));
            AddChoice("South down mountain trail", Buttons.A, new EventHandler(CannibalIslandMountain3));


        }        
        /// <summary>
        /// The fort's text and chest choice depend on FoundDivingSuit. Once the suit is taken, the
        /// chest is no longer mentioned or offered.
        /// </summary>
        public void CannibalIslandFort (object sender, EventArgs args)
        {
            AddMapPosition(4, 8);
            UpdateBackground("cannon");

            // While the suit is still in the chest, whether the chest can be opened depends on a
            // second flag, FoundLockpick, that this file checks but never sets.
            if (!actions.Contains(PirateAdventureAction.FoundDivingSuit))
            {
                AddText("You are what appears to be an abandoned fort. It's very different to the other structures you have encountered on the island so far, and there are some old cannons lying around. There's a closed chest here.");

                //Can only open the chest if you found the lockpick
                if (actions.Contains(PirateAdventureAction.FoundLockpick))
                {
                    // The label and button (X) are the same in both cases, so the player learns
                    // whether they can open it only by choosing it.
                    AddChoice("Open chest", Buttons.X, new EventHandler(CannibalIslandFortOpenChestSuccess));
                }
                else
                {
                    AddChoice("Open chest", Buttons.X, new EventHandler(CannibalIslandFortOpenChestFail));
                }
            }
            else
            {
                // With the suit already taken, this text has no chest, and X stays free because no
                // chest choice is added.
                AddText("You are what appears to be an abandoned fort. It's very different to the other structures you have encountered on the island so far, and there are some old cannons lying around");
            }

            // These three choices are added on every visit, whatever the flags.
            AddChoice("Examine cannons", Buttons.Y, new EventHandler(CannibalIslandFortExamineCannons));
            AddChoice("Examine fort", Buttons.A, new EventHandler(CannibalIslandFortExamineFort));
            AddChoice("East to mountain trail", Buttons.B, new EventHandler(CannibalIslandMountain4));
        }
        /// <summary>
        /// Describes the cannons and offers a second, joke choice. Neither choice changes any flag.
        /// </summary>
        public void CannibalIslandFortExamineCannons(object sender, EventArgs args)
        {
            AddText("You notice from the scorch marks that the cannons look as though they have been fired many times... though quite some time ago.");

            AddChoice("Put head inside cannon", Buttons.Y, new EventHandler(CannibalIslandFortExamineInsideCannons));
            AddChoice("Continue", Buttons.A, new EventHandler(CannibalIslandFort));

        }        
        /// <summary>
        /// A joke ending with no effect on state: it only plays the "AreYouMad" voice line and
        /// returns to the fort.
        /// </summary>
        public void CannibalIslandFortExamineInsideCannons(object sender, EventArgs args)
        {
            AddText("You put your head inside the cannon to find... nothing. In all honesty, it's a miracle you've survived this long...");

            PlayVoice("AreYouMad");

            AddChoice("Continue", Buttons.A, new EventHandler(CannibalIslandFort));

        }        
        /// <summary>
        /// The helmet is given only when neither IsleOfTheAmazoniansAmazon1MissionCompleted nor
        /// FoundConquistadorsHelmet is set, so finishing that mission first means the helmet can
        /// never be found here.
        /// </summary>
        public void CannibalIslandFortExamineFort(object sender, EventArgs args)
        {
            // Checking FoundConquistadorsHelmet stops the success sound and the flag from being
            // given again on later searches.
            if (!actions.Contains(PirateAdventureAction.IsleOfTheAmazoniansAmazon1MissionCompleted) && !actions.Contains(PirateAdventureAction.FoundConquistadorsHelmet))
            {
                AddAction(PirateAdventureAction.FoundConquistadorsHelmet);
                GameBase.ptr.AudioManager.PlaySound(successSound);

                AddText("You search the fort to find an old conquistador's helmet. The fort must have originally been occupied by Spanish soldiers!");
            }
            else
            {
                AddText("There's nothing of interest in the Spanish fort other than some old bowls used for tapas, a matadors cape and a few other Spanish cliches.");

            }

            AddChoice("Continue", Buttons.A, new EventHandler(CannibalIslandFort));

        }        
        /// <summary>
        /// Opening the chest records FoundDivingSuit. That flag both removes the chest from the
        /// fort and opens the swamp at Village3.
        /// </summary>
        public void CannibalIslandFortOpenChestSuccess(object sender, EventArgs args)
        {
            AddAction(PirateAdventureAction.FoundDivingSuit);
            GameBase.ptr.AudioManager.PlaySound(successSound);

            AddText("You open the chest to find what looks like rubber sheets. On close inspection you realize it's some kind of diving suit. How odd!");

            AddChoice("Continue", Buttons.A, new EventHandler(CannibalIslandFort));
        }
        /// <summary>
        /// Locked-chest scene for players without the lockpick flag. Nothing changes, so it can be
        /// tried again later.
        /// </summary>
        public void CannibalIslandFortOpenChestFail(object sender, EventArgs args)
        {
            AddText("You can't seem to get the chest open, it's securely locked...");

            AddChoice("Continue", Buttons.A, new EventHandler(CannibalIslandFort));

        }

        //Port Scumm Map
        public void PortScummStart(object sender, EventArgs args)
        {
            // Arriving at Port Scumm sets all three location fields: gameLocation,
            // oceanMapLocation and map. The nearby scenes change only gameLocation.
            gameLocation = PirateAdventureLocation.PortScumm;
            oceanMapLocation = PirateAdventureLocation.PortScumm;
            map = PirateAdventureMap.PortScumm;

            AddMapPosition(0, 0);
            mapLocationDescription = "Harbor";

            PlayVoice(AudioPlayed.ThisIsMyKindOfTown);
            UpdateBackground("harbor3");


            AddText("You are moored at the dock in Port Scumm. The harbor water is dark and filthy, as are most of the port's inhabitants. You feel right at home.");

            AddChoice("East to harbor", Buttons.B, new EventHandler(PortScummHarbour));
            AddChoice("North to town square", Buttons.Y, new EventHandler(PortScummTownSquare));
            // Set Sail hands control to OceanMap, the only exit from Port Scumm in this file that
            // leaves the town.
            AddChoice("Set Sail", Buttons.A, new EventHandler(OceanMap));

        }
        /// <summary>
        /// The harbour at (1,0) lies one square east of the dock at (0,0).
        /// </summary>
        public void PortScummHarbour(object sender, EventArgs args)
        {
            AddMapPosition(1, 0);
            UpdateBackground("harbor3");

            // Moving off the dock sets gameLocation to PirateAdventureLocation.Max.
            // oceanMapLocation still holds PortScumm from the dock scene.
            gameLocation = PirateAdventureLocation.Max;

            AddText("You are in the harbor at Port Scumm. There are lots of sailors unloading cargo onto the dockside. Most of the cargo looks illegal.");

            AddChoice("West", Buttons.X, new EventHandler(PortScummStart));

            // The alley choice appears only while PortScummMuggedMissionInProgress is set, and
            // that flag is set elsewhere.
            if (actions.Contains(PirateAdventureAction.PortScummMuggedMissionInProgress))
            {
                AddChoice("Go to alley for meeting", Buttons.A, new EventHandler(PortScummHarbourMugged));
            }            
        }        
        /// <summary>
        /// Ends the meeting thread by removing the in-progress flag and adding the completed flag,
        /// then takes 50 gold.
        /// </summary>
        public void PortScummHarbourMugged(object sender, EventArgs args)
        {
            // The in-progress flag must be removed first so that the harbour stops offering the
            // alley. This makes the 50-gold loss happen once.
            RemoveAction(PirateAdventureAction.PortScummMuggedMissionInProgress);
            AddAction(PirateAdventureAction.PortScummMuggedMissionCompleted);

            // A fixed 50-gold loss, unlike the random amounts gained in the temples.
            UpdatePlayerStats(PlayerStatType.Gold, -50);

            AddText("You head down the alleyway as requested. Suddenly there's a knock to your head... you wake up a while later in the street with gold missing from your purse. You must have been stupid to trust the word of a stranger in a place like Port Scumm!");

            PlayVoice("ICantBelieveIFellForThat");

            AddChoice("Continue", Buttons.A, new EventHandler(PortScummHarbour));
        }        
        /// <summary>
        /// The town square at (0,1) lies one square north of the dock. Its four choices lead to the
        /// shops, the tavern, the market and back to the dock.
        /// </summary>
        public void PortScummTownSquare(object sender, EventArgs args)
        {
            AddMapPosition(0, 1);
            // Like the harbour, the square sets gameLocation to Max, so gameLocation is PortScumm
            // only while the player is on the dock.
            gameLocation = PirateAdventureLocation.Max;
            UpdateBackground("house_outside_1");
            mapLocationDescription = "Town";
            
            AddText("You are in the town square. The place is full of merchants and sailors going about their dubious business. It smells like a farmyard.");
            // The voice line plays after the text is added. Village3 plays the same AudioPlayed
            // value before its text.
            PlayVoice(AudioPlayed.TheSmellIsTerrible);

            AddChoice("West to shops", Buttons.X, new EventHandler(PortScummShops));
            AddChoice("East to tavern", Buttons.B, new EventHandler(PortScummTavern1));
            AddChoice("North to market", Buttons.Y, new EventHandler(PortScummMarket1));
            AddChoice("South to harbor", Buttons.A, new EventHandler(PortScummStart));

        }

    }
}
