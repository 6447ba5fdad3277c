/*
 * Adds the Skull Island scenes to the adventure screen. Each handler is an event callback that
 * writes a scene's text and registers choices whose callbacks are further handlers, so the island
 * is a graph that the player walks one choice at a time. Most handlers also record a map cell, a
 * background and a location label. Lasting progress is kept in the shared actions collection:
 * searching the wreckage and examining the skeleton each reward the player only the first time,
 * and the tower door leads inside or to a locked-door scene depending on two recorded actions.
 */
using System;
using System.Linq;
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
    partial class PaGameScreen : GameScreen
    {
        /// <summary>
        /// Voice lines that scene handlers pass to PlayVoice, as the tower entrance does with
        /// IWonderIfAnyoneIsAtHome.
        /// </summary>
        public enum AudioPlayed
        {
            AreYouMad,
            TheseArentThePiratesYouAreLookingFor,
            LetThePirateWin,
            ThisIsMyKindOfPlace,
            ICantBelieveIFellForThat,
            WhatALousyJob,
            ICanSeeMyHouseFromHere,
            WhatLovelyMemories,
            IHateThatBigTurnip,
            ItsAllClearToMeNow,
            HmmIAmLookingGood,
            LookAtTheSizeOfThoseTorrents,
            ThisIsDisgusting,
            SeemsLikeANicePlace,
            WhatHaveWeHere,
            TheSmellIsTerrible,
            ThisIsMyKindOfTown,
            Damn,
            DamnAndBlast,
            WhyHelloThere,
            SomeGirlsAreBiggerThanOthers,
            ItsNotMySize,
            ShesJustNotMyType,
            IUsedToBeSoGoodAtThis,
            IAmHavingAnOffDay,
            TheWomenOnThisIslandAreCrazy,
            ThatsVeryImpressive,
            ThatsOneCrazyBird,
            SoManyBottles,
            YourABitMadArentYou,
            WeWillNeverGetPastThat,
            IHateThoseDamnMonkeys,
            SheLooksABitFishyToMe,
            HowDelightful,
            HeLooksLikeAHappyClam,
            WhatsOneOfThoseDoingHere,
            YouSeemToBeInTheHabit,
            GoodLord,
            ItsNotTimeForMyAnnualBath,
            IAmNotSleepingNextToThem,
            IHopeIDidTheRightThing,
            IWouldntLikeToFightAgainstThat,
            IWouldntComeHereOnHoliday,
            TheyAreDyingToGetIn,
            SheRemindsMeOfAnExGirlfriend,
            IWonderIfAnyoneIsAtHome,
            GoodLuckInYourQuest,
            /// <summary>
            /// Placed last, so its underlying value equals the number of lines above it, which is
            /// 47.
            /// </summary>
            Max,
        }

        /////////////////////////
        // GAME SKULL ISLAND
        /////////////////////////

        public void SkullIsland12Woodland(Object sender, EventArgs args)
        {
            // In the scenes here, the digits ab in a handler name map to the cell (a - 2, 5 - b):
            // east raises x and south lowers y. For example, 12 gives (-1, 3), 13 gives (-1, 2)
            // and 14 gives (-1, 1), which runs north to south.
            AddMapPosition(-1, 3);

            UpdateBackground("forest1");

            mapLocationDescription = "Wood";

            AddText("You are in a thick wood. Due to the absence of light it's very difficult to see here. There's a black tower to the east.");

            // Movement uses the face-button layout X west, B east, Y north and A south, while
            // other actions such as Enter tower, Search, Examine and Continue take a free button.
            // In every scene here, each choice has its own button.
            AddChoice("West", Buttons.X, SkullIsland02Woodland);
            AddChoice("East to tower", Buttons.B, SkullIsland22TowerEntrance);
            AddChoice("South to swamp", Buttons.A, SkullIsland13Swamp);
        }

        public void SkullIsland22TowerEntrance(Object sender, EventArgs args)
        {
            AddMapPosition(0, 3);

            UpdateBackground("tower_outside");

            mapLocationDescription = "Wood";

            // The voice line is requested on every visit, including each return from the
            // locked-door scene through Continue.
            PlayVoice(AudioPlayed.IWonderIfAnyoneIsAtHome);

            AddText("You standing in front of a tall tower. It is dark and ominous, and there is a single black door as a point of entry.");
           
            AddChoice("West to wood", Buttons.X, SkullIsland12Woodland);
            AddChoice("East to wood", Buttons.B, SkullIsland32Woodland);
            
            // Either recorded action opens the door, whether finding the key or having entered
            // before. Otherwise the same "Enter tower" label leads to the locked-door scene, so
            // the player always sees the choice and finds out it is locked only by trying it.
            if (actions.Contains(PirateAdventureAction.FoundSkullIslandTowerKey) == true ||
                actions.Contains(PirateAdventureAction.SkullIslandEnteredTower) == true)
            {
                AddChoice("Enter tower", Buttons.Y, SkullIsland21TowerFirstFloor);
            }
            else
            {
                AddChoice("Enter tower", Buttons.Y, SkullIsland21TowerFirstFloorFail);
            }
        }

        /// <summary>
        /// This scene keeps the entrance's map cell, background and label because it sets none of
        /// its own. Continue rebuilds the entrance scene and offers the choices again.
        /// </summary>
        public void SkullIsland21TowerFirstFloorFail(Object sender, EventArgs args)
        {
            AddText("You turn the handle but it's locked. You knock on the door... no reply. You even try shouting out \"Pizza delivery!\" but still nobody comes to let you in...");

            AddChoice("Continue", Buttons.A, SkullIsland22TowerEntrance);
        }

        public void SkullIsland32Woodland(Object sender, EventArgs args)
        {
            AddMapPosition(1, 3);

            mapLocationDescription = "Wood";

            UpdateBackground("forest1");
 
            AddText("You are in a woodland. Twisted trees give the place a creepy feel. The wood continues to the east and there's the shape of a tower to the west.");

            AddChoice("West to tower", Buttons.X, SkullIsland22TowerEntrance);
            AddChoice("East to wood", Buttons.B, SkullIsland42Woodland);
            AddChoice("South to swamp", Buttons.A, SkullIsland33Swamp);
        }

        public void SkullIsland42Woodland(Object sender, EventArgs args)
        {
            AddMapPosition(2, 3);

            mapLocationDescription = "Wood";

            UpdateBackground("forest1");

            AddText("You are in a dense wood. The trees are blocking out all the light making it very dark. You can dimly see the glow of a fire to the north of here.");

            AddChoice("West", Buttons.X, SkullIsland32Woodland);
            AddChoice("North", Buttons.Y, SkullIsland41Woodland);
        }

        public void SkullIsland03Swamp(Object sender, EventArgs args)
        {
            AddMapPosition(-2, 2);

            mapLocationDescription = "Swamp";

            UpdateBackground("swamp2");

            AddText("You're in an area of swampland, you can see it ending abruptly in a cliff edge to the south.");

            AddChoice("East", Buttons.B, SkullIsland13Swamp);
            AddChoice("South", Buttons.A, SkullIsland04SwampCliffEdge);
        }

        public void SkullIsland13Swamp(Object sender, EventArgs args)
        {
            AddMapPosition(-1, 2);

            mapLocationDescription = "Swamp";
            UpdateBackground("swamp2");

            AddText("You are in an area of swampland. It's very cold, wet and foggy. The swamp appears to begin petering out to the north.");

            AddChoice("West", Buttons.X, SkullIsland03Swamp);
            AddChoice("North to wood", Buttons.Y, SkullIsland12Woodland);
            AddChoice("South to beach", Buttons.A, SkullIsland14Beach);
        }

        public void SkullIsland33Swamp(Object sender, EventArgs args)
        {
            AddMapPosition(1, 2);

            mapLocationDescription = "Swamp";

            UpdateBackground("swamp2");

            AddText("You are in a swamp. There aren't many trees here, but the underfoot is very spongy and damp.");

            AddChoice("North", Buttons.Y, SkullIsland32Woodland);
            AddChoice("South to beach", Buttons.A, SkullIsland34Beach);
        }

        public void SkullIsland43BeachWreckage(Object sender, EventArgs args)
        {
            AddMapPosition(2, 2);

            mapLocationDescription = "Beach";
            // The zombie encounter is stored in battleEnemy for this cell. The search scene, which
            // returns here, does not change it.
            battleEnemy = BattleEnemy.SkullIsland2Zombies;

            UpdateBackground("beach_night_2");

            AddText("You are on the beach, surrounded by what looks like the wreckage of a large merchant vessel. The bodies of undead sailors lie around, hacked into pieces.");

            AddChoice("Search wreckage", Buttons.Y, SkullIsland04SwampCliffEdgeSearchWreckage);
            AddChoice("South", Buttons.A, SkullIsland44Beach);
        }

        /// <summary>
        /// Reuses the scene name of the cliff edge, but it is reached from the wreckage at (2, 2)
        /// and returns there, so it keeps the wreckage's map cell.
        /// </summary>
        public void SkullIsland04SwampCliffEdgeSearchWreckage(Object sender, EventArgs args)
        {
            AddMapPosition(2, 2);
            mapLocationDescription = "Beach";

            // The action acts as a once-only flag: the first search records it and pays gold, and
            // every later search finds it and shows the empty-handed text.
            if (actions.Contains(PirateAdventureAction.SkullIslandSearchedWreckage) == false)
            {
                AddAction(PirateAdventureAction.SkullIslandSearchedWreckage);
                // The gold amount comes from GetRandomGoldReward, so it can differ between
                // playthroughs. It is paid only on the branch that records the action.
                UpdatePlayerStats(PlayerStatType.Gold, GetRandomGoldReward());
                AddText("You search the wreckage and are lucky enough to find some gold.");
            }
            else
            {
                AddText("You search the wreckage but can find nothing of value anywhere.");
            }

            AddChoice("Continue", Buttons.A, SkullIsland43BeachWreckage);
        }

        public void SkullIsland04SwampCliffEdge(Object sender, EventArgs args)
        {
            UpdateBackground("ocean_night");

            mapLocationDescription = "Cliff";
            AddText("You are at a cliff edge, looking out at the vast ocean. Looking down you wonder to yourself how many brave men have met a cruel fate against the jagged rocks below. There's a skeleton here.");
            AddChoice("North", Buttons.Y, SkullIsland03Swamp);
            AddChoice("Examine skeleton", Buttons.A, SkullIsland04SwampCliffEdgeExamineSkeleton);
        }

        public void SkullIsland04SwampCliffEdgeExamineSkeleton(Object sender, EventArgs args)
        {
            UpdateBackground("ocean_night");
            mapLocationDescription = "Cliff";

            // Same once-only pattern as the wreckage: only the first examination records the
            // discovery action and plays successSound. Later visits show the bones text, and the
            // Continue choice returns to the cliff in both cases.
            if (actions.Contains(PirateAdventureAction.PortMossEasylayDiscovered) == false)
            {
                AddAction(PirateAdventureAction.PortMossEasylayDiscovered);

                GameBase.ptr.AudioManager.PlaySound(successSound);
                AddText("Amongst the bones you find a map which appears to show some kind of town on" +
                        " a part of the coastline you are unfamiliar with. Maybe you should head out to sea and investigate?");
            }
            else
            {
                AddText("You find nothing but a pile of bones...");
            }

            AddChoice("Continue", Buttons.A, SkullIsland04SwampCliffEdge);
        }

        public void SkullIsland14Beach(Object sender, EventArgs args)
        {
            AddMapPosition(-1, 1);
            // Both beach cells that lead back to the ship set gameLocation to
            // PirateAdventureLocation.Max. Inland cells and the eastern beach at (2, 1) leave it
            // unchanged.
            gameLocation = PirateAdventureLocation.Max;

            UpdateBackground("beach_night_1");

            mapLocationDescription = "Beach";

            AddText("You are on the beach. Unlike monster island this place is eerily silent. Not even the sound of birds can you hear as you make your way along the shore.");

            // The beaches at (-1, 1) and (1, 1) both return to SkullIslandStart, one from the west
            // side and one from the east, so the start lies between them at x = 0.
            AddChoice("East towards ship", Buttons.B, SkullIslandStart);
            AddChoice("North into swamp", Buttons.Y, SkullIsland13Swamp);
        }

        public void SkullIsland34Beach(Object sender, EventArgs args)
        {
            AddMapPosition(1, 1);

            mapLocationDescription = "Beach";

            gameLocation = PirateAdventureLocation.Max;

            UpdateBackground("beach_night_1");

            AddText("You are on the beach on skull island. You notice many dead fish washed up on the shore. What could have killed them?");

            AddChoice("West towards ship", Buttons.X, SkullIslandStart);
            AddChoice("East along beach", Buttons.B, SkullIsland44Beach);
            AddChoice("North to swamp", Buttons.Y, SkullIsland33Swamp);
        }

        public void SkullIsland44Beach(Object sender, EventArgs args)
        {
            AddMapPosition(2, 1);

            mapLocationDescription = "Beach";
            UpdateBackground("beach_night_1");

            AddText("You are on the beach. There appears to be a lot of ship wreckage washed up on the shore here. The main bulk of the wreckage seems to be concentrated to the north.");

            AddChoice("West along beach", Buttons.X, SkullIsland34Beach);
            AddChoice("North", Buttons.Y, SkullIsland43BeachWreckage);
        }
    }
}
