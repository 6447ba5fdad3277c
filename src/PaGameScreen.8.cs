/*
 * Scene handlers for a text adventure's shipwreck reef and Port Spice areas. Every method has the
 * EventHandler shape, so it can be passed to AddChoice as the destination of a labelled button
 * choice. A typical handler places the player on the area grid with AddMapPosition, writes the
 * scene with AddText, and lists choices that each name the next handler. Moving around is
 * therefore a chain of handlers that reach one another through chosen options. Lasting progress
 * lives in the shared actions set: handlers test it with Contains to pick text and choices, and
 * change it with AddAction and RemoveAction. They also set shared fields such as battleEnemy,
 * gameLocation, mapLocationDescription, character, oceanMapLocation and map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using _Core;
using Microsoft.Xna.Framework;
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
        /// Grid positions follow the two digits in each reef and Port Spice handler name. The x
        /// passed to AddMapPosition is the first digit minus 2, and the y is 3 minus the second
        /// digit. For example, 20 gives (0, 3), 42 gives (4 - 2, 3 - 2) = (2, 1), and 03 gives (-2,
        /// 0).
        /// </summary>
        public void ShipwreckReef20PirateShip(object sender, EventArgs args)
        {
            // Wet pirate ship - hold

            AddMapPosition(0, 3);

            AddText("You're in the lower deck of the pirate ship. To the east " +
                "this part of the ship becomes increasingly flooded with water.");

            // East leads into the clam room, the one place in the pirate hold whose text and
            // choices depend on recorded actions.
            AddChoice("East", Buttons.B, new EventHandler(ShipwreckReef30PirateShip));
            AddChoice("Head to upper deck", Buttons.A, new EventHandler(ShipwreckReef21PirateShip));
        }

        public void ShipwreckReef30PirateShip(object sender, EventArgs args)
        {
            // Wet pirate ship - hold

            AddMapPosition(1, 3);

            // The pearl is checked before the crowbar so that once the clam has been opened it
            // always shows as empty, even if a crowbar were held again. Only without the pearl
            // does the crowbar decide between the success and fail handlers.
            if (actions.Contains(PirateAdventureAction.FoundGiantPearl))
            {
                // Clam is now empty

                AddText("You are in an almost totally submerged part of the pirate ship. There is a huge clam which " +
                    "has set up home here, under the water. The clam has been opened and is looking rather forlorn and empty.");

                // The empty clam routes to a handler that only shows a scolding line and changes
                // no state.
                AddChoice("Examine clam", Buttons.A, new EventHandler(ShipwreckReef30PirateShipOpenClam));
            }
            else if (actions.Contains(PirateAdventureAction.FoundCrowbar))
            {
                // Clam can be opened

                // Play sound effect
                PlayVoice(AudioPlayed.HeLooksLikeAHappyClam);
                

                // Same description as the no-crowbar branch below; only the handler bound to
                // "Examine clam" differs.
                AddText("You are in an almost totally submerged part of the pirate ship. There is a huge clam which " +
                    "has set up home here, under the water. It is invitingly closed...");

                AddChoice("Examine clam", Buttons.A, new EventHandler(ShipwreckReef30PirateShipOpenClamSuccess));
            }
            else
            {
                // Can't open clam

                // Play sound effect
                PlayVoice(AudioPlayed.HeLooksLikeAHappyClam);

                AddText("You are in an almost totally submerged part of the pirate ship. There is a huge clam which " +
                    "has set up home here, under the water. It is invitingly closed...");

                // The fail handler records nothing, so the player can return here and retry once a
                // crowbar is found.
                AddChoice("Examine clam", Buttons.A, new EventHandler(ShipwreckReef30PirateShipOpenClamFail));
            }

            // West is added after the branch-specific choice, so it appears in every one of the
            // three states.
            AddChoice("West", Buttons.X, new EventHandler(ShipwreckReef20PirateShip));
        }

        public void ShipwreckReef30PirateShipOpenClamSuccess(object sender, EventArgs args)
        {
            // Adding the pearl and removing the crowbar together is what moves the room into its
            // empty-clam branch on the next visit. It also means a single crowbar opens the clam
            // only once.
            AddAction(PirateAdventureAction.FoundGiantPearl);
            RemoveAction(PirateAdventureAction.FoundCrowbar);

            GameBase.ptr.AudioManager.PlaySound(successSound);

            AddText("You prise open the clam with the crowbar to reveal... a giant pearl which " +
                "glitters tantalizingly in the water! Unfortunately you broke the crowbar in the process.");

            // Continue re-enters the room, which now sees FoundGiantPearl and offers only the
            // empty-clam examine plus West.
            AddChoice("Continue", Buttons.A, new EventHandler(ShipwreckReef30PirateShip));
        }

        public void ShipwreckReef30PirateShipOpenClamFail(object sender, EventArgs args)
        {
            // No action is added or removed here, so the room's state is unchanged after a failed
            // attempt.
            AddText("No matter how hard you and your crew try, you can't seem to open the clam. If clams could laugh " +
                "this clam would be a laughing clam right now...");

            AddChoice("Continue", Buttons.A, new EventHandler(ShipwreckReef30PirateShip));
        }

        public void ShipwreckReef30PirateShipOpenClam(object sender, EventArgs args)
        {
            AddText("I think you have already violated this poor clam enough for one day!");

            AddChoice("Continue", Buttons.A, new EventHandler(ShipwreckReef30PirateShip));
        }

        /// <summary>
        /// Westernmost column of the reef grid; x is -2 for crew quarters, lower deck and armory
        /// alike.
        /// </summary>
        public void ShipwreckReef01Warship(object sender, EventArgs args)
        {
            // Warship - crew quarters

            AddMapPosition(-2, 2);

            AddText("You're in the crew quarters. There is debris and personal effects everywhere. " +
                "You see a couple of skeletons, wearing navy uniform, in contorted positions on the floor. " +
                "There are musket-holes in their clothing.");

            AddChoice("East to galley", Buttons.B, new EventHandler(ShipwreckReef11Warship));
            AddChoice("Search bodies", Buttons.X, new EventHandler(ShipwreckReef01WarshipSearchBodies));
            AddChoice("South", Buttons.A, new EventHandler(ShipwreckReef02WarshipWarship));
        }

        /// <summary>
        /// The map is handed out at most once. It is withheld if it is already held, or if either
        /// the Port Crown or Port Spice fort-map mission is recorded as complete. In all of those
        /// cases the search yields nothing.
        /// </summary>
        public void ShipwreckReef01WarshipSearchBodies(object sender, EventArgs args)
        {
            // Warship - crew quarters

            if (!actions.Contains(PirateAdventureAction.FoundMapOfPortCrownFort) &&
                !actions.Contains(PirateAdventureAction.PortCrownLostMapOfFortMissionCompleted) &&
                !actions.Contains(PirateAdventureAction.PortSpiceLostMapOfFortMissionCompleted))
            {
                // Recording the map here is what makes every later search fall through to the
                // "nothing" branch.
                AddAction(PirateAdventureAction.FoundMapOfPortCrownFort);

                GameBase.ptr.AudioManager.PlaySound(successSound);

                AddText("You look through the pockets of the unfortunate sailors to find " +
                    "a map of the fort at Port Crown.");
            }
            else
            {
                AddText("You look through the pockets of the unfortunate sailors to find... nothing.");
            }

            // Both outcomes return to the crew quarters, so the search can be repeated without
            // changing anything further.
            AddChoice("Continue", Buttons.A, new EventHandler(ShipwreckReef01Warship));
        }

        public void ShipwreckReef11Warship(object sender, EventArgs args)
        {
            // Warship - galley

            AddMapPosition(-1, 2);

            // Of the reef rooms here, only the galley, the pirate main deck and the galleon's east
            // deck assign battleEnemy, each with a different value.
            battleEnemy = BattleEnemy.ShipwreckReef1;

            AddText("You're in the ship's galley. This part of the ship " +
                "is partially flooded and lots of decomposing pieces of meat are seen floating around. Nice!");

            AddChoice("West to crew quarters", Buttons.X, new EventHandler(ShipwreckReef01Warship));
            AddChoice("Examine room", Buttons.B, new EventHandler(ShipwreckReef11WarshipExamineRoom));
            AddChoice("North to infirmary", Buttons.Y, new EventHandler(ShipwreckReef10Warship));
        }

        public void ShipwreckReef11WarshipExamineRoom(object sender, EventArgs args)
        {
            // This call passes a string name, unlike the AudioPlayed enum values used elsewhere;
            // both forms are accepted by PlayVoice.
            PlayVoice("WhatsOneOfThoseDoingHere");

            // Flavour only: no action is recorded, so examining the room shows the same text every
            // time.
            AddText("Fishing around in the water you are surprised to find an ornate scimitar, " +
                "commonly used by the Eastern Trading Empire marines. What would one of these be doing on a Crown navy warship?");

            AddChoice("Continue", Buttons.A, new EventHandler(ShipwreckReef11Warship));
        }

        public void ShipwreckReef21PirateShip(object sender, EventArgs args)
        {
            // Wet pirate ship - Deck

            AddMapPosition(0, 2);

            // The same room also offers the hatch down to the hold and the path south to the deck
            // room that links back to the player's own ship.
            battleEnemy = BattleEnemy.ShipwreckReef2;

            AddText("You are on the main deck of the pirate ship. There are huge holes " +
                "in the deck where the ship has broken up. The captain's cabin is nearby, " +
                "as is a hatch into the lower decks of the derelict ship.");

            AddChoice("East to captains cabin", Buttons.B, new EventHandler(ShipwreckReef31PirateShip));
            AddChoice("Descend into lower deck", Buttons.Y, new EventHandler(ShipwreckReef20PirateShip));
            AddChoice("South along deck", Buttons.A, new EventHandler(ShipwreckReef22PirateShip));
        }

        public void ShipwreckReef31PirateShip(object sender, EventArgs args)
        {
            // Wet pirate ship - Captains cabin

            AddMapPosition(1, 2);

            // Once the chest's mirror piece has been taken, the room drops the chest text and the
            // "Open chest" choice entirely.
            if (actions.Contains(PirateAdventureAction.FoundMirrorPieceShipwreckReef))
            {
                AddText("You are in the captain's cabin. The place is a mess, " +
                    "though you can guess it probably looked much like this when it was occupied. Pirate ships are not " +
                    "like navy ships, they always look like the morning after a really good party!");
            }
            else
            {
                AddText("You are in the captain's cabin. There's a large chest here, " +
                    "and being a pirate you feel compelled to open it!");

                // The lockpick only chooses which handler "Open chest" leads to. It is never
                // removed in the shown handlers, so holding it is enough to succeed.
                if (!actions.Contains(PirateAdventureAction.FoundLockpick))
                {
                    AddChoice("Open chest", Buttons.A, new EventHandler(ShipwreckReef31PirateShipOpenChestFail));
                }
                else
                {
                    AddChoice("Open chest", Buttons.A, new EventHandler(ShipwreckReef31PirateShipOpenChestSuccess));
                }
            }

            // Leave is added after the branch, so it is the only choice left once the mirror piece
            // has been found.
            AddChoice("Leave cabin", Buttons.X, new EventHandler(ShipwreckReef21PirateShip));
        }

        public void ShipwreckReef31PirateShipOpenChestSuccess(object sender, EventArgs args)
        {
            // Setting this flag on success is what hides the chest on the next visit to the cabin.
            AddAction(PirateAdventureAction.FoundMirrorPieceShipwreckReef);

            GameBase.ptr.AudioManager.PlaySound(foundMirrorPieceSound);

            AddText("You pick the lock of the chest and open it to reveal... " +
                "a fragment of the magical mirror!\n");

            AddChoice("Continue", Buttons.A, new EventHandler(ShipwreckReef31PirateShip));
        }

        public void ShipwreckReef31PirateShipOpenChestFail(object sender, EventArgs args)
        {
            // Nothing is recorded, so the chest stays openable later with a lockpick.
            AddText("Unfortunately you don't have any means of opening the chest.");

            AddChoice("Continue", Buttons.A, new EventHandler(ShipwreckReef31PirateShip));
        }

        /// <summary>
        /// The doubled "WarshipWarship" in this name is the identifier the other handlers
        /// reference, so any rename must update those calls too.
        /// </summary>
        public void ShipwreckReef02WarshipWarship(object sender, EventArgs args)
        {
            // Warship - Lower deck

            AddMapPosition(-2, 1);

            AddText("You are in the main lower deck of a navy warship. The ship is less damaged down here than it is above deck. " +
                "There's a hatch above leading up to sunlight.");

            AddChoice("Go to upper deck", Buttons.B, new EventHandler(ShipwreckReef12Warship));
            AddChoice("North", Buttons.Y, new EventHandler(ShipwreckReef01Warship));
            AddChoice("South", Buttons.A, new EventHandler(ShipwreckReef03Warship));
        }

        public void ShipwreckReef12Warship(object sender, EventArgs args)
        {
            // Warship - Deck

            AddMapPosition(-1, 1);

            AddText("You're on the main deck of a wrecked navy warship. This part of the deck is higher up than the rest, " +
                "and there are pieces of broken wood and fire scorch marks everywhere. There's an open hatch here, leading down...");

            AddChoice("Descend to lower deck", Buttons.X, new EventHandler(ShipwreckReef02WarshipWarship));
            AddChoice("Continue along deck", Buttons.A, new EventHandler(ShipwreckReef13Warship));
        }

        public void ShipwreckReef22PirateShip(object sender, EventArgs args)
        {
            // Wet pirate ship - Deck

            AddMapPosition(0, 1);

            // Each of the three reef rooms that offer a way back to ShipwreckReefStart sets
            // gameLocation to the Max member and a ship-specific mapLocationDescription. The three
            // rooms are this pirate deck, the warship deck and the galleon main deck.
            gameLocation = PirateAdventureLocation.Max;

            mapLocationDescription = "Pirate ship";

            AddText("You are on the main deck of a pirate ship. It looks like it's the one the man " +
                "at port scumm talked about. The hull is in a bad way; it has broken up and nestles on the highest part of the reef.");

            AddChoice("Go along deck", Buttons.Y, new EventHandler(ShipwreckReef21PirateShip));
            // One of the three exits to ShipwreckReefStart; the others are on the warship deck and
            // the galleon main deck.
            AddChoice("Go to your own ship", Buttons.A, new EventHandler(ShipwreckReefStart));
        }

        public void ShipwreckReef32SpanishGalleon(object sender, EventArgs args)
        {
            // Galleon - Deck

            AddMapPosition(1, 1);

            AddText("You are on the main of the galleon. There are a number of cannons still intact and pointing out to sea, " +
                "but they are all covered in seaweed and no longer usable.");

            AddChoice("East along main deck", Buttons.B, new EventHandler(ShipwreckReef42SpanishGalleon));
            AddChoice("South", Buttons.A, new EventHandler(ShipwreckReef33SpanishGalleon));
        }

        public void ShipwreckReef42SpanishGalleon(object sender, EventArgs args)
        {
            // Galleon - Deck

            AddMapPosition(2, 1);

            // Sets the galleon's battleEnemy in the room below the crow's nest, so it is assigned
            // before the player climbs the rigging.
            battleEnemy = BattleEnemy.ShipwreckReef3;

            AddText("You are on the main deck of the Galleon. The main mast is still intact and there's " +
                "rigging leading up to the crows nest.");

            AddChoice("West along main deck", Buttons.X, new EventHandler(ShipwreckReef32SpanishGalleon));
            AddChoice("Climb rigging", Buttons.B, new EventHandler(ShipwreckReef52SpanishGalleon));
        }

        public void ShipwreckReef52SpanishGalleon(object sender, EventArgs args)
        {
            // Galleon - Crow's nest

            AddMapPosition(3, 1);

            // The discovery happens once. The first visit shows the extra sentence, plays the
            // success sound and records the flag, and every later visit shows only the short view
            // text.
            if (actions.Contains(PirateAdventureAction.ShipwreckReefCanExplorePirateShip))
            {
                AddText("You are in the crow's nest high above the ship. You have magnificent views of the area from here.");
            }
            else
            {
                AddText("You are in the crow's nest high above the ship. You have magnificent views of the area " +
                    "from here. You also notice a submerged pirate vessel, which you should be able to access from your own ship.");

                GameBase.ptr.AudioManager.PlaySound(successSound);

                // Adding the flag last means the check above turns false on every subsequent
                // entry, so the sound does not repeat.
                AddAction(PirateAdventureAction.ShipwreckReefCanExplorePirateShip);
            }

            AddChoice("Climb down rigging", Buttons.X, new EventHandler(ShipwreckReef42SpanishGalleon));
        }

        public void ShipwreckReef03Warship(object sender, EventArgs args)
        {
            // Warship - Armory

            AddMapPosition(-2, 0);

            AddText("You are in the main armory of the ship. There are cannonballs strewn all over the floor like bowling " +
                "bowls, but all the muskets and pistols seem to have been removed from their racks.");

            AddChoice("North", Buttons.Y, new EventHandler(ShipwreckReef02WarshipWarship));
        }

        public void ShipwreckReef13Warship(object sender, EventArgs args)
        {
            // Warship - Deck

            AddMapPosition(-1, 0);

            gameLocation = PirateAdventureLocation.Max;

            mapLocationDescription = "Navy warship";

            AddText("You are on the partially submerged deck of what appears to be a large navy warship. This ship appears to have " +
                "much battle damage; there are broken pieces of wood jutting out everywhere.");

            AddChoice("Head back to ship", Buttons.B, new EventHandler(ShipwreckReefStart));
            AddChoice("Explore navy ship", Buttons.Y, new EventHandler(ShipwreckReef12Warship));
        }

        public void ShipwreckReef33SpanishGalleon(object sender, EventArgs args)
        {
            // Galleon - Main deck

            AddMapPosition(1, 0);

            // Entry room for the galleon, with the same gameLocation assignment as the other two
            // reef entry rooms and its own description.
            gameLocation = PirateAdventureLocation.Max;

            mapLocationDescription = "Spanish galleon";

            AddText("You are on board a derelict ship looks like an old Spanish Galleon. Other than the damage to the hull " +
                "caused by the reef it looks surprisingly intact. There are steps leading to the lower deck.");

            AddChoice("Return to own ship", Buttons.X, new EventHandler(ShipwreckReefStart));
            AddChoice("Go below decks", Buttons.B, new EventHandler(ShipwreckReef43SpanishGalleon));
            AddChoice("Go along main deck", Buttons.Y, new EventHandler(ShipwreckReef32SpanishGalleon));
        }

        public void ShipwreckReef43SpanishGalleon(object sender, EventArgs args)
        {
            // Galleon - Cargo hold

            AddMapPosition(2, 0);

            AddText("You are in what appears to be a cargo hold in the galleon. Unfortunately it looks as though someone has already been here and removed all " +
                "the cargo. There are steps leading up onto the main deck.");

            // West leads back to the galleon entry room, which is where the exit to the player's
            // ship is offered.
            AddChoice("West towards own ship", Buttons.X, new EventHandler(ShipwreckReef33SpanishGalleon));
            AddChoice("East", Buttons.B, new EventHandler(ShipwreckReef53SpanishGalleon));
        }

        public void ShipwreckReef53SpanishGalleon(object sender, EventArgs args)
        {
            // Galleon - Cargo hold

            AddMapPosition(3, 0);

            AddText("You are in a cargo hold. There are lots of pots and other containers here. I wonder why these have been left?");

            // West is added before the pot choices so it remains available after all three pots
            // are gone.
            AddChoice("West", Buttons.X, new EventHandler(ShipwreckReef43SpanishGalleon));

            // Each pot choice appears only until its own flag is set. For example, after pots one
            // and three are opened, the room offers only West and "Examine second set of pots".
            if (!actions.Contains(PirateAdventureAction.ShipwreckReefSpanishGalleonExaminedPots1))
            {
                AddChoice("Examine first set of pots", Buttons.B, new EventHandler(ShipwreckReef53SpanishGalleonPot1));
            }

            if (!actions.Contains(PirateAdventureAction.ShipwreckReefSpanishGalleonExaminedPots2))
            {
                AddChoice("Examine second set of pots", Buttons.Y, new EventHandler(ShipwreckReef53SpanishGalleonPot2));
            }

            if (!actions.Contains(PirateAdventureAction.ShipwreckReefSpanishGalleonExaminedPots3))
            {
                AddChoice("Examine third set of pots", Buttons.A, new EventHandler(ShipwreckReef53SpanishGalleonPot3));
            }
        }

        public void ShipwreckReef53SpanishGalleonPot1(object sender, EventArgs args)
        {
            // The flag is recorded before anything else, so returning via Continue removes this
            // pot's choice from the room.
            AddAction(PirateAdventureAction.ShipwreckReefSpanishGalleonExaminedPots1);

            // Costs one crew member; the third pot has the same penalty with different text.
            UpdatePlayerStats(PlayerStatType.Crew, -1);

            PlayDeathScream();

            AddText("You open the pot... a sea snake flies out, killing one of your crew!");

            AddChoice("Continue", Buttons.A, new EventHandler(ShipwreckReef53SpanishGalleon));
        }

        public void ShipwreckReef53SpanishGalleonPot2(object sender, EventArgs args)
        {
            AddAction(PirateAdventureAction.ShipwreckReefSpanishGalleonExaminedPots2);

            // The only rewarding pot: the gold amount comes from GetRandomGoldReward, so it can
            // differ between playthroughs.
            UpdatePlayerStats(PlayerStatType.Gold, GetRandomGoldReward());

            AddText("You open the pot... and find it full of gold!");

            AddChoice("Continue", Buttons.A, new EventHandler(ShipwreckReef53SpanishGalleon));
        }

        public void ShipwreckReef53SpanishGalleonPot3(object sender, EventArgs args)
        {
            // Same pattern as the first pot: set its flag, take one crew, play the death scream,
            // then return to the room.
            AddAction(PirateAdventureAction.ShipwreckReefSpanishGalleonExaminedPots3);

            UpdatePlayerStats(PlayerStatType.Crew, -1);

            PlayDeathScream();

            AddText("You open the pot... an electric eel flies out, killing one of your crew!");

            AddChoice("Continue", Buttons.A, new EventHandler(ShipwreckReef53SpanishGalleon));
        }

        /// <summary>
        /// Port Spice entry point and grid origin. Background, ocean location, description and map
        /// are set on every call, before the first-visit check.
        /// </summary>
        public void PortSpiceStart(object sender, EventArgs args)
        {
            // Dock

            UpdateBackground("harbor3");

            oceanMapLocation = PirateAdventureLocation.PortSpice;

            mapLocationDescription = "Harbor";

            map = PirateAdventureMap.PortSpice;

            AddMapPosition(0, 0);

            // gameLocation is set to PortSpice only in the returning-visitor branch. The first
            // call shows an introduction and records the visit instead.
            if (actions.Contains(PirateAdventureAction.PortSpiceVisitedBefore))
            {
                gameLocation = PirateAdventureLocation.PortSpice;

                AddText("You are at the docks at Port Spice. " +
                    "This place is heavily defended and many guards are seen patrolling the area. " +
                    "Merchants are unloading their cargo from the east, and loading their cargo from the west...");

                AddChoice("West to harbor", Buttons.X, new EventHandler(PortSpice13Harbour));
                AddChoice("North to town square", Buttons.Y, new EventHandler(PortSpice22Square));
                // Set sail hands control to OceanMap; it is only offered after the introduction
                // has been seen.
                AddChoice("Set sail!", Buttons.A, new EventHandler(OceanMap));
            }
            else
            {
                // Recording the visit before offering Continue makes the Continue below re-enter
                // this handler and take the returning branch. Arrival therefore runs this method
                // twice: intro first, then the dock.
                AddAction(PirateAdventureAction.PortSpiceVisitedBefore);

                AddText("You have arrived at Port Spice. This is an outpost for the eastern trading empire " +
                    "and is not governed by the crown. It is a civilized, religious, orderly port. You are going to feel very out of place...");

                AddChoice("Continue", Buttons.A, new EventHandler(PortSpiceStart));
            }
        }

        public void PortSpice00Nunnery(object sender, EventArgs args)
        {
            AddMapPosition(-2, 3);

            UpdateBackground("forest_temple_3");

            mapLocationDescription = "Nunnery";

            // Resets character to the Max member on entering the nunnery. This replaces the
            // PortSpiceNunClothed value set by the speak and give handlers when their Continue
            // returns here.
            character = PirateAdventureCharacter.Max;

            // The nun and her choice appear only until the chalice mission is recorded complete;
            // afterwards the nunnery shows just the building and the path east.
            if (!actions.Contains(PirateAdventureAction.PortSpiceFreeNunMissionCompleted))
            {
                PlayVoice(AudioPlayed.YouSeemToBeInTheHabit);

                AddText("You are in front of a large building, which appears to be a nunnery. " +
                    "There's a nun sat on a bench in" +
                    " the gardens here. She doesn't look very happy.");

                AddChoice("Speak to nun", Buttons.A, new EventHandler(PortSpice00NunnerySpeakToNun));
            }
            else
            {
                AddText("You are in front of a large building, which appears to be a nunnery.");
            }
            
            AddChoice("East", Buttons.B, new EventHandler(PortSpice10Path));
        }

        public void PortSpice00NunnerySpeakToNun(object sender, EventArgs args)
        {
            UpdateBackground("forest_temple_3");

            PlayVoice("PortSpiceNunClothed_opening");

            character = PirateAdventureCharacter.PortSpiceNunClothed;

            AddText("Being a nun is so boring! The only way I can leave the convent is by finding a silver chalice " +
                "which was lost to us long ago. Can you help me?");

            // The chalice can only be offered while FoundSilverChalice is recorded; without it the
            // dialogue ends with Continue alone.
            if (actions.Contains(PirateAdventureAction.FoundSilverChalice))
            {
                AddChoice("Give chalice", Buttons.Y, new EventHandler(PortSpice00NunneryGiveChalice));
            }

            AddChoice("Continue", Buttons.A, new EventHandler(PortSpice00Nunnery));
        }

        public void PortSpice00NunneryGiveChalice(object sender, EventArgs args)
        {
            UpdateBackground("forest_temple_3");

            PlayVoice("PortSpiceNunClothed_success");

            character = PirateAdventureCharacter.PortSpiceNunClothed;

            // Completing the mission also clears the in-progress flag and consumes the chalice.
            // The nunnery then drops the nun, and the waterfall begins showing the ex-nun.
            AddAction(PirateAdventureAction.PortSpiceFreeNunMissionCompleted);
            RemoveAction(PirateAdventureAction.PortSpiceFreeNunMissionInProgress);
            RemoveAction(PirateAdventureAction.FoundSilverChalice);

            AddText("Oh thank you sir! I will not forget this! Now I'm off to the waterfall to wash off all this chastity...");

            AddChoice("Continue", Buttons.A, new EventHandler(PortSpice00Nunnery));
        }

        public void PortSpice10Path(object sender, EventArgs args)
        {
            AddMapPosition(-1, 3);

            UpdateBackground("forest_path_3");

            mapLocationDescription = "Forest";

            AddText("You are on a path in the hills above Port Spice. There's a building to the west. " +
                "You need to head east to go back towards the town.");

            AddChoice("West", Buttons.X, new EventHandler(PortSpice00Nunnery));
            AddChoice("East", Buttons.B, new EventHandler(PortSpice20Hill));
        }

        public void PortSpice20Hill(object sender, EventArgs args)
        {
            AddMapPosition(0, 3);

            UpdateBackground("forest_path_3");

            mapLocationDescription = "Forest";

            AddText("You are on a low hill overlooking Port Spice. There's a forest to the east and what looks " +
                "like some kind of building to the west.");

            AddChoice("West along path", Buttons.X, new EventHandler(PortSpice10Path));
            AddChoice("East into forest", Buttons.B, new EventHandler(PortSpice30ForestGlade));
            // South leads to the town gate, which connects the hill, the army camp and the town
            // square.
            AddChoice("South to town", Buttons.A, new EventHandler(PortSpice21Wall));
            
        }

        public void PortSpice30ForestGlade(object sender, EventArgs args)
        {
            AddMapPosition(1, 3);

            UpdateBackground("forest_clearing_2");

            mapLocationDescription = "Forest glade";

            AddText("You are in a forest glade. It's very cool here giving you a welcome break from " +
                "the harsh rays of the sun. Shafts of light shine onto the leafy green undergrowth " +
                "giving an atmosphere of peace and tranquility. Of course, this natural beauty is utterly wasted on the likes of you.");

            AddChoice("West", Buttons.X, new EventHandler(PortSpice20Hill));
            AddChoice("East", Buttons.B, new EventHandler(PortSpice40Waterfall));

            
        }

        public void PortSpice40Waterfall(object sender, EventArgs args)
        {
            AddMapPosition(2, 3);

            UpdateBackground("forest_waterfall_2");

            // Resets character in the same way as the nunnery, replacing the PortSpiceNunNaked
            // value set by the ex-nun dialogue when its Continue returns here.
            character = PirateAdventureCharacter.Max;

            mapLocationDescription = "Waterfall";
            // The ex-nun and her dialogue choice appear only after the chalice mission is recorded
            // complete; before that the waterfall shows only scenery.
            if (actions.Contains(PirateAdventureAction.PortSpiceFreeNunMissionCompleted))
            {
                PlayVoice(AudioPlayed.GoodLord);
                
                AddText("You have discovered a lovely waterfall in the middle of the forest. " +
                    "The nun you freed earlier is splashing around in the water, shouting blasphemies at the top of her voice!");

                AddChoice("Speak to ex-nun", Buttons.A, new EventHandler(PortSpice40WaterfallSpeakToNun));
                
            }
            else
            {
                AddText("You have discovered a lovely waterfall in the middle of the forest. The water is so clear " +
                    "you can see the fish swimming playfully around in the cool water.");
            }

            AddChoice("West", Buttons.X, new EventHandler(PortSpice30ForestGlade));
            // Bathing is offered in both branches and changes no state.
            AddChoice("Bathe in the water", Buttons.B, new EventHandler(PortSpice40WaterfallHaveABath));
            
        }

        public void PortSpice40WaterfallSpeakToNun(object sender, EventArgs args)
        {
            // Switches the displayed character for this dialogue only; returning to the waterfall
            // resets it.
            character = PirateAdventureCharacter.PortSpiceNunNaked;

            PlayVoice("PortSpiceNunNaked_success");

            AddText("Why thank you again! You're very resourceful, aren't you? Such a shame you're as poor as a church mouse...");

            AddChoice("Continue", Buttons.A, new EventHandler(PortSpice40Waterfall));
        }

        public void PortSpice40WaterfallHaveABath(object sender, EventArgs args)
        {
            PlayVoice(AudioPlayed.ItsNotTimeForMyAnnualBath);

            AddText("You consider immersing yourself in the crystal clear water to clean yourself, but decide against it. " +
                "You only have a bath on your birthday (whenever that is)");

            AddChoice("Continue", Buttons.A, new EventHandler(PortSpice40Waterfall));
        }

        public void PortSpice11ArmyCamp(object sender, EventArgs args)
        {
            AddMapPosition(-1, 2);

            mapLocationDescription = "Army camp";

            UpdateBackground("army_camp");

            AddText("You are in a clearing. There's a large encampment of soldiers here. They look warily at you, their muskets ready...");

            AddChoice("Examine camp", Buttons.X, new EventHandler(PortSpice11ArmyCampExamine));

            // Recruiting is a one-time offer: the sentries choice disappears once
            // PortSpiceRecruitedSoldiers is recorded.
            if (!actions.Contains(PirateAdventureAction.PortSpiceRecruitedSoldiers))
            {
                AddChoice("Speak to sentries", Buttons.A, new EventHandler(PortSpice11SpeakToSoldiers));
            }


            AddChoice("East", Buttons.B, new EventHandler(PortSpice21Wall));
        }

        public void PortSpice11SpeakToSoldiers(object sender, EventArgs args)
        {
            AddText("Whilst talking to a couple of the sentries they begin hinting that they'd like to join your crew. " +
                "Looking at each other rather affectionately they tell you they don't mind the lack of women in the army. " + 
                "They say it's the lack of privacy they can't abide. This could be a trap... what will you do?");

            // Accepting is the only path that records recruitment.
            AddChoice("Accept their offer", Buttons.X, new EventHandler(PortSpice11SpeakRecruitSoldiersSuccess));
            // Declining records nothing, so the offer reappears at the camp.
            AddChoice("Decline their offer", Buttons.B, new EventHandler(PortSpice11ArmyCamp));
        }

        public void PortSpice11SpeakRecruitSoldiersSuccess(object sender, EventArgs args)
        {
            // The flag is set alongside the crew gain so the sentries choice cannot be taken again
            // for a second pair of recruits.
            AddAction(PirateAdventureAction.PortSpiceRecruitedSoldiers);

            // Adds two crew, matching the two sentries in the text.
            UpdatePlayerStats(PlayerStatType.Crew,2);

            PlayVoice(AudioPlayed.IAmNotSleepingNextToThem);

            AddText("You tell them to go to your ship. They trot away hand in hand, happy as two peas in a pod.");

            AddChoice("Continue", Buttons.A, new EventHandler(PortSpice11ArmyCamp));
        }

        public void PortSpice11ArmyCampExamine(object sender, EventArgs args)
        {
            // Sets the description and background again even though the camp already did. This
            // keeps this handler's scene consistent whatever it is entered from.
            mapLocationDescription = "Army camp";

            UpdateBackground("army_camp");

            AddText("You speak to some of the soldiers. They tell you the Port has grown so fast the army is now " +
                "stationed outside the walls until the town walls can be expanded. They are a professional looking lot, " +
                "you get the feeling they could cut your men to ribbons if they wanted to.");

            AddChoice("Continue", Buttons.A, new EventHandler(PortSpice11ArmyCamp));
        }

        public void PortSpice21Wall(object sender, EventArgs args)
        {
            AddMapPosition(0, 2);

            UpdateBackground("town_gate");

            mapLocationDescription = "Town gate";

            AddText("You are at the main land entrance to Port Spice. There is a large gate here and a stone wall " +
                "protecting the town. It has many slits for archers to rain down death on anyone foolish enough to attack the town. " +
                "A hill gently slopes up northwards.");

            AddChoice("West", Buttons.X, new EventHandler(PortSpice11ArmyCamp));
            AddChoice("North up hill", Buttons.Y, new EventHandler(PortSpice20Hill));
            // Leads to PortSpice22Square, which the dock also reaches, joining the hills and the
            // harbour side of the town.
            AddChoice("South into town", Buttons.A, new EventHandler(PortSpice22Square));
        }

        /// <summary>
        /// Eastern end of the y = 2 row, beside the town gate at (0, 2) and the army camp at (-1,
        /// 2).
        /// </summary>
        public void PortSpice31Houses1(object sender, EventArgs args)
        {
            AddMapPosition(1, 2);

            mapLocationDescription = "Town";

            UpdateBackground("house_outside_2");

            AddText("You are in the housing area of the town. The houses are all small but well kept, " +
                "and even the street is clean. It makes a nice change to be able to walk down a street and not have to " +
                "dodge puddles of urine.");
            AddChoice("East to houses", Buttons.B, new EventHandler(PortSpice41Houses2));
            AddChoice("Speak to locals", Buttons.Y, new EventHandler(PortSpice31Houses1SpeakToPeople));
            AddChoice("South to market", Buttons.A, new EventHandler(PortSpice32Market1));
        }

        public void PortSpice31Houses1SpeakToPeople(object sender, EventArgs args)
        {
            // Only the background is set here; the map position and description stay as the
            // housing room left them.
            UpdateBackground("house_outside_2");

            AddText("The local people are complaining about the tax of the Crown authorities. If only the Eastern Trading Empire would send a battle fleet to persuade the Crown Navy to see sense...");

            // Talking to the locals records nothing, so it can be repeated freely.
            AddChoice("Continue", Buttons.A, new EventHandler(PortSpice31Houses1));
        }
    }
}
