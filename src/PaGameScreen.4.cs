/*
 * Builds the rooms of three adventure areas (a cave, a derelict ship and an island) as event
 * handlers, each of which draws one screen when called. A room handler records a grid position
 * with AddMapPosition, may swap the background, writes its text with AddText, and then registers
 * buttons with AddChoice whose callbacks are further handlers. The methods therefore form a graph
 * that the player walks one button press at a time. Shared fields carry state between screens:
 * numTimesOpenedBox counts box openings, actions records one-off finds so that spent choices are
 * hidden, and battleEnemy, gameLocation, map and mapLocationDescription are set by entry rooms and
 * by a few special rooms.
 */
using System;
using _Core;
using Microsoft.Xna.Framework.Input;

namespace _Game
{
    partial class PaGameScreen : GameScreen
    {
        //#############################################Pirate Bay#####################################################
        public void PirateBay26(object sender, EventArgs args)
        {
            // Cave room numbers map to x = first digit minus 6 at y = 0, so PirateBay26 sits at
            // (-4, 0) and PirateBay56 at (-1, 0).
            AddMapPosition(-4, 0);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. There's a box on the floor here.");
            AddChoice("West", Buttons.X, PirateBay16);
            AddChoice("East", Buttons.B, PirateBay36);
            // The box choice leads to a handler that records no map position, so the player stays
            // on this square until they pick Leave box.
            AddChoice("Open box", Buttons.A, PirateBay26OpenBox);
        }

        public void PirateBay26OpenBox(object sender, EventArgs args)
        {
            // The thresholds are tested against the count before this opening, because the
            // increment comes after the text. Calls with a count of 0 to 5 (the first six) show
            // the plain line, counts 6 to 10 show the second line, and a count of 11 or more shows
            // the last one. The counter is not reset anywhere here, so the escalation survives
            // leaving and returning.
            if (numTimesOpenedBox > 10)
            {
                AddText("You open the box to find... another box. Obviously this is brilliant fun, but I fear you are wasting your time.");
            }
            else if (numTimesOpenedBox > 5)
            {
                AddText("You open the box to find... another box. Are you starting to get the message?");
            }
            else
            {
                AddText("You open the box to find... another box.");
            }
            
            // Incrementing after the message keeps the thresholds above exact. Moving this line
            // earlier would make each message appear one opening sooner.
            numTimesOpenedBox += 1;
            // Leave box re-enters the room handler, which redraws the cave text and offers the box
            // again. Open box points back at this same handler and loops with no limit.
            AddChoice("Leave box", Buttons.A, PirateBay26);
            AddChoice("Open box", Buttons.Y, PirateBay26OpenBox);
        }

        public void PirateBay36(object sender, EventArgs args)
        {
            AddMapPosition(-3, 0);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("West", Buttons.X, PirateBay26);
            AddChoice("East", Buttons.B, PirateBay46);
        }

        public void PirateBay46(object sender, EventArgs args)
        {
            AddMapPosition(-2, 0);
            UpdateBackground("cave_inside_1");
            AddText("You are in a dark and gloomy cave. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            AddChoice("West", Buttons.X, PirateBay36);
            AddChoice("East", Buttons.B, PirateBay56);
        }

        public void PirateBay56(object sender, EventArgs args)
        {
            AddMapPosition(-1, 0);
            // Only this dead-end square assigns a battleEnemy in the cave. None of the other cave
            // rooms in this file assigns one.
            battleEnemy = BattleEnemy.PirateBayPirates2;
            UpdateBackground("cave_inside_2");
            AddText("You are in a dark and gloomy cave, at a dead end. The atmosphere is damp and the smell of sea salt hangs in the air. The cave leads off in a number of directions.");
            // West is the only exit, so the player must walk back through PirateBay46 to leave the
            // dead end.
            AddChoice("West", Buttons.X, PirateBay46);
        }
        //#############################################Pirate Bay#####################################################
        //#############################################Derelict Ship#####################################################
        public void DerelictShipStart(object sender, EventArgs args)
        {
            // The derelict ship's entry square, reached from the ocean map. It sets the area
            // identity fields (gameLocation, oceanMapLocation, map) before recording position (0,
            // 0) and naming the square "Main deck".
            UpdateBackground("ghost_ship_1");
            gameLocation = PirateAdventureLocation.DerelictShip;
            oceanMapLocation = PirateAdventureLocation.DerelictShip;
            map = PirateAdventureMap.DerelictShip;
            AddMapPosition(0, 0);
            mapLocationDescription = "Main deck";
            AddText("You are on the main deck of a derelict ship. Your own ship is shackled alongside with ropes.");
            AddChoice("West to quarter deck", Buttons.X, DerelictShip24);
            AddChoice("East along main deck", Buttons.B, DerelictShip44);
            // This is the only choice in the ship that returns to OceanMap. Every other square has
            // to be walked back to here before the player can leave.
            AddChoice("Return to your ship", Buttons.A, OceanMap);
        }
        public void DerelictShip00(object sender, EventArgs args)
        {
            // Ship room numbers map to x = first digit minus 3 and y = 4 minus second digit. For
            // example, DerelictShip41 gives (1, 3) and DerelictShip04 gives (-3, 0). The start
            // square stands in for the cell at (0, 0). No ship room after the start calls
            // UpdateBackground.
            AddMapPosition(-3, 4);
            AddText("You're in the ship's magazine. All the cannonball racks are empty, as are the gunpowder barrels. It seems this ship won't be doing anymore fighting...");
            AddChoice("East to galley", Buttons.B, DerelictShip10);
            AddChoice("South to armory", Buttons.A, DerelictShip01);
        }

        public void DerelictShip10(object sender, EventArgs args)
        {
            AddMapPosition(-2, 4);
            AddText("You are in the galley. By the looks of things the crew of this ship were not fans of high cuisine.");
            AddChoice("West to ship's magazine", Buttons.X, DerelictShip00);
            AddChoice("East to dining room", Buttons.B, DerelictShip20);
        }

        public void DerelictShip20(object sender, EventArgs args)
        {
            AddMapPosition(-1, 4);
            AddText("You are in the ship's dining room. It's so messy you can only imagine pigs dined here.");
            AddChoice("West to galley", Buttons.X, DerelictShip10);
            AddChoice("East to cargo hold", Buttons.B, DerelictShip30);
        }
        public void DerelictShip30(object sender, EventArgs args)
        {
            AddMapPosition(0, 4);
            AddText("You are in the ship's cargo hold. The room is empty. If there was cargo here, it has long since been removed. Probably by someone as immoral as yourself. There are steps leading down.");
            AddChoice("West to dining room", Buttons.X, DerelictShip20);
            AddChoice("East to cargo hold", Buttons.B, DerelictShip40);
            // This is one of two links between the upper and lower halves of the hold grid. It
            // leads to DerelictShip31, whose Y choice climbs back here.
            AddChoice("Go down steps", Buttons.A, DerelictShip31);
        }

        public void DerelictShip40(object sender, EventArgs args)
        {
            AddMapPosition(1, 4);
            AddText("You are in the cargo hold. There's nothing here. I wonder what happened to all the cargo?");
            AddChoice("West to cargo hold", Buttons.X, DerelictShip30);
            AddChoice("East to Infirmary", Buttons.B, DerelictShip50);
        }

        public void DerelictShip50(object sender, EventArgs args)
        {
            AddMapPosition(2, 4);
            AddText("You are in the ships infirmary. There is a single wooden bunk and various gruesome medical instruments in a box nearby, all caked in dried blood. Nice.");
            AddChoice("West to cargo hold", Buttons.X, DerelictShip40);
            AddChoice("South to Brig", Buttons.A, DerelictShip51);
            // Examining records no new map position. Its only choice returns here through
            // DerelictShip50, which redraws the room and its choices.
            AddChoice("Examine instruments", Buttons.Y, DerelictShip50ExamineInstruments);
        }

        public void DerelictShip50ExamineInstruments(object sender, EventArgs args)
        { 
            AddText("The instruments all have one thing in common; they are all sharp and vicious looking. You only use one instrument on your ships to handle wounds... a flagon of rum!");
            AddChoice("Continue", Buttons.A, DerelictShip50);
        }

        public void DerelictShip01(object sender, EventArgs args)
        {
            AddMapPosition(-3, 3);
            AddText("You are in the armory. All the ammunition boxes are empty and there are racks where the melee weapons used to be.");
            AddChoice("North to ship's magazine", Buttons.Y, DerelictShip00);
            AddChoice("South to armory", Buttons.A, DerelictShip02);
        }

        public void DerelictShip11(object sender, EventArgs args)
        {
            AddMapPosition(-2, 3);

            // The chest is treated as already open once the flag is in actions. Open chest is only
            // offered while the flag is absent, so the gold and directions can be taken just once
            // per actions state.
            if (actions.Contains(PirateAdventureAction.FoundTreasureMapCastawayIsland))
            {
                AddText("You are in a secret room in the ship. There's an open chest here.");
            }
            else
            {
                AddText("You are in a secret room in the ship. There's a treasure chest here.");
                // The East choice is added after this branch in both cases, so it appears whether
                // or not the chest has been opened.
                AddChoice("Open chest", Buttons.A, DerelictShip11OpenTreasureChest);
            }
            AddChoice("East", Buttons.B, DerelictShip21);
        }

        public void DerelictShip11OpenTreasureChest(object sender, EventArgs args)
        {
            // The flag is added before the reward is paid. The Continue choice re-enters
            // DerelictShip11, which then sees the flag and shows the open chest without the Open
            // chest choice.
            AddAction(PirateAdventureAction.FoundTreasureMapCastawayIsland);
            GameBase.ptr.AudioManager.PlaySound(successSound);
            UpdatePlayerStats(PlayerStatType.Gold, GetRandomGoldReward());
            AddText("You open the chest to reveal a sum of gold. There's also a note here with a set of directions which you add to your inventory. I wonder what they might lead to?");
            // Returning through the room handler, rather than adding choices here, makes the room
            // re-check actions and pick the open-chest text.
            AddChoice("Continue", Buttons.A, DerelictShip11);
        }

        public void DerelictShip21(object sender, EventArgs args)
        {
            AddMapPosition(-1, 3);
            AddText("You are in a secret room in the ship.");
            AddChoice("West", Buttons.X, DerelictShip11);
            AddChoice("East", Buttons.B, DerelictShip31);
        }

        public void DerelictShip31(object sender, EventArgs args)
        {
            AddMapPosition(0, 3);
            // This hidden square assigns an enemy. It is also where the steps down from the cargo
            // hold arrive.
            battleEnemy = BattleEnemy.DerelictShip3;
            AddText("You are in a secret room in the ship.");
            AddChoice("West", Buttons.X, DerelictShip21);
            AddChoice("East", Buttons.B, DerelictShip41);
            AddChoice("Go up steps to cargo hold", Buttons.Y, DerelictShip30);
        }

        public void DerelictShip41(object sender, EventArgs args)
        {
            AddMapPosition(1, 3);
            
            // The safe works like the chest: the mirror-piece flag decides both the text and
            // whether Unlock safe is offered. Once Safe5 has run, the safe cannot be opened again
            // while the flag is set.
            if(actions.Contains(PirateAdventureAction.FoundMirrorPieceDerelictShip))
            {
                AddText("You are in a secret room in the ship. There's an open combination safe here.");
            }
            else
            {
                AddText("You are in a secret room in the ship. There's a combination safe here.");
                // Entry to the dial sequence. Each stage is its own handler, and only one choice
                // per stage advances. Every other choice ends at DerelictShip41UnlockSafeFail.
                AddChoice("Unlock safe", Buttons.A, DerelictShip41UnlockSafe1);
            }
            AddChoice("West", Buttons.X, DerelictShip31);
        }

        public void DerelictShip41UnlockSafeFail(object sender, EventArgs args)
        {
            // The fail screen holds no progress counter. Its Continue choice returns to
            // DerelictShip41, so the next attempt starts again at stage one.
            AddText("Unfortunately the last number you tried seemed to fail, and the safe has reset itself. Damn and blast!");
            PlayVoice("DamnAndBlast");
            AddChoice("Continue", Buttons.A, DerelictShip41);
        }

        /// <summary>
        /// The correct sequence, traced through the choices, is 1 (X here), 0 (B in Safe2), 1 (X in
        /// Safe3), and 3 (A in Safe4). Because the right answer sits on a different button at each
        /// stage, pressing the same button every time fails.
        /// </summary>
        public void DerelictShip41UnlockSafe1(object sender, EventArgs args)
        {
            AddText("The safe has a combination dial on it. You will need to unlock the safe by turning the dial to the correct numbers in the correct sequence.");
            AddChoice("Turn to 1", Buttons.X, DerelictShip41UnlockSafe2);
            AddChoice("Turn to 3", Buttons.B, DerelictShip41UnlockSafeFail);
            AddChoice("Turn to 4", Buttons.A, DerelictShip41UnlockSafeFail);
        }

        public void DerelictShip41UnlockSafe2(object sender, EventArgs args)
        {
            AddText("You hear a satisfying click as the turn the dial. Which number will you try next?");
            AddChoice("Turn to 2", Buttons.X, DerelictShip41UnlockSafeFail);
            // Only the B choice advances. The other two go to the fail screen, which sends the
            // player back to the room.
            AddChoice("Turn to 0", Buttons.B, DerelictShip41UnlockSafe3);
            AddChoice("Turn to 1", Buttons.A, DerelictShip41UnlockSafeFail);
        }

        public void DerelictShip41UnlockSafe3(object sender, EventArgs args)
        {
            AddText("You hear a satisfying click as the turn the dial. Which number will you try next?");
            // The third stage advances on X. A wrong pick here still discards the two correct
            // turns already made.
            AddChoice("Turn to 1", Buttons.X, DerelictShip41UnlockSafe4);
            AddChoice("Turn to 4", Buttons.B, DerelictShip41UnlockSafeFail);
            AddChoice("Turn to 3", Buttons.A, DerelictShip41UnlockSafeFail);
        }

        public void DerelictShip41UnlockSafe4(object sender, EventArgs args)
        {
            AddText("You hear a satisfying click as the turn the dial. Which number will you try next?");
            AddChoice("Turn to 2", Buttons.X, DerelictShip41UnlockSafeFail);
            AddChoice("Turn to 0", Buttons.B, DerelictShip41UnlockSafeFail);
            // The final correct turn is on A, which leads to the reward handler.
            AddChoice("Turn to 3", Buttons.A, DerelictShip41UnlockSafe5);
        }

        public void DerelictShip41UnlockSafe5(object sender, EventArgs args)
        {
            // The flag is set first, so the Continue back to DerelictShip41 shows the opened safe
            // and hides Unlock safe. This also stops the gold from being paid twice.
            AddAction(PirateAdventureAction.FoundMirrorPieceDerelictShip);
            AddText("The safe door creaks open to reveal a piece of the magical mirror and a sum of gold!");
            UpdatePlayerStats(PlayerStatType.Gold, GetRandomGoldReward());
            GameBase.ptr.AudioManager.PlaySound(foundMirrorPieceSound);
            // Continue sends the player back through the room handler, so the screen is rebuilt
            // from the updated actions.
            AddChoice("Continue", Buttons.A, DerelictShip41);
        }

        public void DerelictShip51(object sender, EventArgs args)
        {
            AddMapPosition(2, 3);
            AddText("You are in the brig. There are 3 cells here, all empty.");
            AddChoice("North to infirmary", Buttons.Y, DerelictShip50);
            AddChoice("South to cargo hold", Buttons.A, DerelictShip52);
        }

        public void DerelictShip02(object sender, EventArgs args)
        {
            AddMapPosition(-3, 2);
            AddText("You are in the ships armory. The weapon racks are all empty.");
            AddChoice("East to crew quarters", Buttons.B, DerelictShip12);
            AddChoice("North to armory", Buttons.Y, DerelictShip01);
        }

        public void DerelictShip12(object sender, EventArgs args)
        {
            AddMapPosition(-2, 2);
            AddText("You are in the crew quarters. There are a number of overturned tables and chairs here, and there are playing cards scattered on the floor.");
            AddChoice("West to armory", Buttons.X, DerelictShip02);
            AddChoice("East crew quarters", Buttons.B, DerelictShip22);
            AddChoice("Examine cards", Buttons.A, DerelictShip12ExamineCards);
        }

        public void DerelictShip12ExamineCards(object sender, EventArgs args)
        {
            AddText("Hopefully these are not makeshift tarot cards, as the first card you pick up is the Joker!");
            AddChoice("Continue", Buttons.A, DerelictShip12);
        }
        public void DerelictShip22(object sender, EventArgs args)
        {
            AddMapPosition(-1, 2);
            AddText("You are in the crew quarters. Numerous hammocks are strung up around the room. They don't look much use for sleeping, or any other kind of horizontal activity for that matter.");
            AddChoice("West to crew quarters", Buttons.X, DerelictShip12);
            AddChoice("East to lower deck steps", Buttons.B, DerelictShip32);
        }

        public void DerelictShip32(object sender, EventArgs args)
        {
            AddMapPosition(0, 2);
            AddText("You are in the lower deck. There are steps leading up to the main deck of the ship.");
            AddChoice("West to crew quarters", Buttons.X, DerelictShip22);
            AddChoice("East to cargo rooms", Buttons.B, DerelictShip42);
            AddChoice("Climb steps to upper deck", Buttons.Y, DerelictShip33);
        }

        public void DerelictShip42(object sender, EventArgs args)
        {
            AddMapPosition(1, 2);
            AddText("You are in the stern cargo hold.");
            AddChoice("West to cargo rooms", Buttons.X, DerelictShip32);
            AddChoice("East to cargo rooms", Buttons.B, DerelictShip52);
        }

        public void DerelictShip52(object sender, EventArgs args)
        {
            AddMapPosition(2, 2);
            AddText("You are in the stern cargo hold.");
            AddChoice("West to cargo hold", Buttons.X, DerelictShip42);
            AddChoice("North to brig", Buttons.Y, DerelictShip51);
        }

        public void DerelictShip03(object sender, EventArgs args)
        {
            AddMapPosition(-3, 1);
            AddText("You are in the captain's bedroom. There's a small bunk here. The captain was the only crew member who had a bed to sleep on.");
            AddChoice("East onto poop deck", Buttons.B, DerelictShip13);
            AddChoice("South to captain's cabin", Buttons.A, DerelictShip04);
        }

        public void DerelictShip13(object sender, EventArgs args)
        {
            AddMapPosition(-2, 1);
            AddText("You are on the poop deck of the ship, just outside the captain's cabin.");
            AddChoice("Enter captain's cabin", Buttons.X, DerelictShip03);
            AddChoice("East to quarter deck", Buttons.B, DerelictShip23);
        }
        public void DerelictShip23(object sender, EventArgs args)
        {
            AddMapPosition(-1, 1);
            AddText("You are on the quarter deck of the ship");
            AddChoice("West to poop deck", Buttons.X, DerelictShip13);
            AddChoice("East to the main deck", Buttons.B, DerelictShip33);
        }
        public void DerelictShip33(object sender, EventArgs args)
        {
            AddMapPosition(0, 1);
            AddText("You are on the main deck of the ship. There is a hatch here with steps leading down into the lower decks.");
            AddChoice("West to quarter deck", Buttons.X, DerelictShip23);
            AddChoice("East along main deck", Buttons.B, DerelictShip43);
            AddChoice("Steps to lower decks", Buttons.A, DerelictShip32);
        }
        public void DerelictShip43(object sender, EventArgs args)
        {
            AddMapPosition(1, 1);
            AddText("You are on the main deck of the ship. There are several small cannons here pointed out to sea.");
            AddChoice("Go along main deck", Buttons.X, DerelictShip33);
            AddChoice("East to forecastle deck", Buttons.B, DerelictShip53);
        }

        public void DerelictShip53(object sender, EventArgs args)
        {
            AddMapPosition(2, 1);
            AddText("You are on the forecastle deck of the ship.");
            AddChoice("West to main deck", Buttons.X, DerelictShip43);
            AddChoice("South to forecastle deck", Buttons.A, DerelictShip54);
        }

        public void DerelictShip04(object sender, EventArgs args)
        {
            AddMapPosition(-3, 0);
            AddText("You are in the captains cabin. There's a desk here with a map laid across it and a globe.");
            AddChoice("East to poop deck", Buttons.B, DerelictShip14);
            AddChoice("North to captains bedroom", Buttons.Y, DerelictShip03);
        }
        public void DerelictShip14(object sender, EventArgs args)
        {
            AddMapPosition(-2, 0);
            battleEnemy = BattleEnemy.DerelictShip1;
            // Besides the enemy assignment, this square plays a voice line each time the handler
            // runs, so the line repeats on every visit to the square.
            PlayVoice(AudioPlayed.ThisIsDisgusting);
            AddText("You are on the poop deck of the ship. Aptly named as, with the rest of the ship, years of drifting on the open sea have left it covered with seagull droppings.");
            AddChoice("West to captain's cabin", Buttons.X, DerelictShip04);
            AddChoice("East to quarter deck", Buttons.B, DerelictShip24);
        }
        public void DerelictShip24(object sender, EventArgs args)
        {
            AddMapPosition(-1, 0);
            // Stepping off the start square replaces gameLocation with
            // PirateAdventureLocation.Max, while oceanMapLocation keeps the ship. The start's only
            // other exit, DerelictShip44, does the same, so every ship square except the start
            // runs with Max until the player walks back and DerelictShipStart sets it again.
            gameLocation = PirateAdventureLocation.Max;
            AddText("You're on the quarter deck of the ship.");
            AddChoice("West to poop deck", Buttons.X, DerelictShip14);
            AddChoice("East to main deck", Buttons.B, DerelictShipStart);
        }
        public void DerelictShip44(object sender, EventArgs args)
        {
            AddMapPosition(1, 0);
            // This is the second exit from the start square, and it applies the same gameLocation
            // change as DerelictShip24.
            gameLocation = PirateAdventureLocation.Max;
            // A third ship enemy is assigned on the main deck. The other two are set on
            // DerelictShip14 and DerelictShip31.
            battleEnemy = BattleEnemy.DerelictShip2;
            AddText("You are on the main deck of the ship");
            AddChoice("West to main deck", Buttons.X, DerelictShipStart);
            AddChoice("East to forecastle deck", Buttons.B, DerelictShip54);
        }

        public void DerelictShip54(object sender, EventArgs args)
        {
            AddMapPosition(2, 0);
            AddText("You are on the forecastle deck");
            AddChoice("West to main deck", Buttons.X, DerelictShip44);
            // The forecastle pair (DerelictShip53 and DerelictShip54) links the lower deck row to
            // the middle deck row. It is a second route between the start's east side and the
            // steps at DerelictShip33.
            AddChoice("North to forecastle deck", Buttons.Y, DerelictShip53);
        }
        //#############################################Derelict Ship#####################################################
        //#############################################Cannibal Island#####################################################

        public void CannibalIslandStart(object sender, EventArgs args)
        {
            // The island's entry square sets the same area identity fields as the ship's entry. It
            // places the player at (1 column, 0 row) of a grid that runs from x 0 to 3 and y 0 to
            // 2, and it is the only square here that offers Set sail back to OceanMap.
            gameLocation = PirateAdventureLocation.CannibalIsland;
            oceanMapLocation = PirateAdventureLocation.CannibalIsland;
            map = PirateAdventureMap.CannibalIsland;
            // Unlike the ship, island squares are placed by explicit coordinates, with no
            // numbering rule. For example, Jungle4 is at (2, 1) and the temple is at (3, 2).
            AddMapPosition(0, 1);
            mapLocationDescription = "Beach";
            UpdateBackground("beach2");
            AddText("You are standing on the beach at the only landing point on cannibal island. Your ship is anchored safely nearby.");
            AddChoice("Set sail", Buttons.X, OceanMap);
            AddChoice("East into jungle", Buttons.B, CannibalIslandJungle1);
            AddChoice("North along beach", Buttons.Y, CannibalIslandBeach2);
            AddChoice("South along beach", Buttons.A, CannibalIslandBeach3);
        }

        public void CannibalIslandJungle1(object sender, EventArgs args)
        {
            AddMapPosition(1, 1);
            // Each of the start's three walkable exits (Jungle1, Beach2 and Beach3) sets
            // gameLocation to Max. Every island square reached on foot therefore runs with Max
            // until the player returns to the start.
            gameLocation = PirateAdventureLocation.Max;
            mapLocationDescription = "Jungle";
            UpdateBackground("jungle1");
            AddText("You are in dense jungle. The foliage is so thick it is blocking most of the sunlight.");
            AddChoice("West to beach", Buttons.X, CannibalIslandStart);
            AddChoice("North into jungle", Buttons.Y, CannibalIslandJungle2);
        }

        public void CannibalIslandJungle2(object sender, EventArgs args)
        {
            AddMapPosition(1, 2);
            gameLocation = PirateAdventureLocation.Max;
            mapLocationDescription = "Jungle";
            UpdateBackground("jungle1");
            AddText("You are in dense jungle. The foliage is so thick it is blocking most of the sunlight.");
            AddChoice("East into jungle", Buttons.B, CannibalIslandJungle3);
            AddChoice("South into jungle", Buttons.A, CannibalIslandJungle1);
        }

        public void CannibalIslandBeach2(object sender, EventArgs args)
        {
            // This square does not assign mapLocationDescription, so it keeps the value from the
            // previous screen. Its only entrance is the start square, which set "Beach".
            AddMapPosition(0, 2);
            gameLocation = PirateAdventureLocation.Max;
            UpdateBackground("beach6");
            AddText("You are on the beach. The sands stretch off to the south.");
            AddChoice("South along beach", Buttons.A, CannibalIslandStart);
        }

        public void CannibalIslandBeach3(object sender, EventArgs args)
        {
            // South of the start, the beach turns east and loops through Beach5 and Jungle4 into
            // the jungle. This gives a second route to the temple besides the northern jungle
            // path.
            AddMapPosition(0, 0);
            gameLocation = PirateAdventureLocation.Max;
            mapLocationDescription = "Beach";
            UpdateBackground("beach6");
            AddText("You are on the beach. The sands stretch off north and east.");
            AddChoice("East along beach", Buttons.B, CannibalIslandBeach4);
            AddChoice("North along beach", Buttons.Y, CannibalIslandStart);
        }

        public void CannibalIslandBeach4(object sender, EventArgs args)
        {
            // Beach4 and Beach5 do not touch gameLocation. Both are reached only through Beach3,
            // which has already set it to Max.
            AddMapPosition(1, 0);
            UpdateBackground("beach6");
            mapLocationDescription = "Beach";
            AddText("You are on a wide expanse of golden beach, which stretches off to the west and east.");
            AddChoice("West along beach", Buttons.X, CannibalIslandBeach3);
            AddChoice("East along beach", Buttons.B, CannibalIslandBeach5);
        }

        public void CannibalIslandBeach5(object sender, EventArgs args)
        {
            AddMapPosition(2, 0);
            UpdateBackground("beach6");
            mapLocationDescription = "Beach";
            AddText("You are on the beach, which stretches off to the west. The sand gradually changes to jungle foliage to the north.");
            AddChoice("West along beach", Buttons.X, CannibalIslandBeach4);
            AddChoice("North into jungle", Buttons.Y, CannibalIslandJungle4);
        }

        public void CannibalIslandJungle3(object sender, EventArgs args)
        {
            AddMapPosition(2, 2);
            UpdateBackground("jungle1");
            mapLocationDescription = "Jungle";
            AddText("You are in dense jungle. The foliage is so thick it is blocking most of the sunlight.");
            AddChoice("West into jungle", Buttons.X, CannibalIslandJungle2);
            AddChoice("South into jungle", Buttons.A, CannibalIslandJungle4);
        }

        public void CannibalIslandJungle4(object sender, EventArgs args)
        {
            AddMapPosition(2, 1);
            UpdateBackground("jungle1");
            mapLocationDescription = "Jungle";
            AddText("You are in dense jungle. The foliage is so thick it is blocking most of the sunlight.");
            AddChoice("East into jungle", Buttons.B, CannibalIslandJungle6);
            AddChoice("North into jungle", Buttons.Y, CannibalIslandJungle3);
            AddChoice("South to beach", Buttons.A, CannibalIslandBeach5);
        }
        public void CannibalIslandJungle6(object sender, EventArgs args)
        {
            AddMapPosition(3, 1);
            UpdateBackground("jungle1");
            mapLocationDescription = "Jungle";
            AddText("You are in dense jungle. The foliage is so thick it is blocking most of the sunlight.");
            AddChoice("West into jungle", Buttons.X, CannibalIslandJungle4);
            // The temple is reached only from Jungle6, which is itself reached from Jungle4.
            AddChoice("North to temple", Buttons.Y, CannibalIslandTemple1);
        }
        public void CannibalIslandTemple1(object sender, EventArgs args)
        {
            AddMapPosition(3, 2);
            UpdateBackground("temple2");
            mapLocationDescription = "Jungle";
            // The voice line plays each time this handler runs, including on re-entry after
            // examining the temple.
            PlayVoice(AudioPlayed.WhatHaveWeHere);
            AddText("You are in front of an old temple made of large stone blocks. It looks as though it was abandoned years ago and is overgrown with vines and plants.");
            // The temple offers four choices, more than any other island square, and its
            // description stays "Jungle" even though the background changes to the temple image.
            AddChoice("Examine temple", Buttons.X, CannibalIslandTemple1Examine);
            AddChoice("East into jungle", Buttons.B, CannibalIslandJungle7);
            AddChoice("North into jungle", Buttons.Y, CannibalIslandJungle8);
            AddChoice("South into jungle", Buttons.A, CannibalIslandJungle6);
        }
        //#############################################Cannibal Island#####################################################
    }
}
