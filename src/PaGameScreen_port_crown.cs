/*
 * Runs the Port Crown part of a text adventure as a web of choice handlers on the game screen.
 * Each handler places the player on a grid map, sets the background and location label, writes
 * narrative text and registers button choices whose callbacks are other handlers in this class.
 * Navigation is therefore a graph of method references, with map coordinates where east raises x
 * and north raises y. Quest progress lives in the shared actions set, which handlers test to pick
 * a dialogue branch and change with AddAction and RemoveAction. Gold and crew change through
 * UpdatePlayerStats, and three random monologues share previousRandomChoice so that no press
 * repeats the index drawn just before it.
 */
using System;
using _Core;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Linq;

namespace _Game
{
    partial class PaGameScreen
    {
        /// <summary>
        /// Eastern harbor node at (1,-1). The first call takes the else branch, sets
        /// portCrownHarborEVisited and offers a Continue that calls this same handler. The second
        /// call then shows the normal harbor description, and every later entry goes straight to
        /// that branch.
        /// </summary>
        public void PortCrownHarbourE(object sender, EventArgs args)
        {
            AddMapPosition(1, -1);
            UpdateBackground("shipyard");
            mapLocationDescription = "Harbor";
            // Both fields are set back to their Max members on every visit. This clears any
            // speaker a conversation left in character, such as Madame Tutorial, whose Bye choice
            // returns here.
            gameLocation = PirateAdventureLocation.Max;
            character = PirateAdventureCharacter.Max;

            // The flag is tested before any text is added, and this handler sets it only in the
            // else branch below, so the arrival story is shown once.
            if (portCrownHarborEVisited)
            {
                AddText("You are at the eastern end of the harbor. This place is full of various trade vessels. The dock is full of people working at unloading the ships of their cargo. " +
                    "There's a sea captain here who looks as though he might know a thing or two.");

                AddChoice("West to central harbor", Buttons.X, PortCrownStart);
                AddChoice("North to edge of harbor", Buttons.Y, PortCrownHarbourNE);
                // Opens the tutorial menu. Every topic returns to that menu, and only its Bye
                // choice leads back here.
                AddChoice("Speak to \"Madame Tutorial\"", Buttons.A, PortCrownHarbourESpeakToMadameTutorial);

                PlayVoice(AudioPlayed.GoodLuckInYourQuest);
            }
            else
            {
                // Set before the Continue below re-enters this handler, so the second call lands
                // in the visited branch instead of repeating the escape story.
                portCrownHarborEVisited = true;

                AddText("You manage to slip away from the jail, and on the way you do your best to change your appearance by shaving and acquiring new clothes. You need to " +
                    "meet someone at the mansion at the top of the hill overlooking Port Crown.");

                AddChoice("Continue", Buttons.A, PortCrownHarbourE);
            }
        }

        /// <summary>
        /// Hub of the tutorial dialogue. It sets the speaking character, offers the three topic
        /// handlers on X, B and Y, and puts Bye on A, which goes back to the harbor where character
        /// is reset.
        /// </summary>
        public void PortCrownHarbourESpeakToMadameTutorial(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.PortCrownMadameTutorial;

            AddText("Ahoy there, I am \"Madame Tutorial\"! You look like a man who is in need of information!");
            AddChoice("Tell me about resources", Buttons.X, PortCrownHarbourESpeakToMadameTutorialResources);
            AddChoice("Tell me about battles", Buttons.B, PortCrownHarbourESpeakToMadameTutorialBattlesLand); 
            AddChoice("Tell me about quests", Buttons.Y, PortCrownHarbourESpeakToMadameTutorialQuests);
            AddChoice("Bye", Buttons.A, PortCrownHarbourE);
            PlayVoice("PortCrownMadameTutorial_opening");
        }

        /// <summary>
        /// Each topic handler follows the same shape: set the tutorial character, show one
        /// paragraph, play its voice clip by name and offer Ok, which goes back to the hub rather
        /// than the harbor.
        /// </summary>
        public void PortCrownHarbourESpeakToMadameTutorialQuests(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.PortCrownMadameTutorial;
            AddText("There are numerous quests in the game. Some locations require you to do something before you can access them. Check your quests in the inventory screen.");
            AddChoice("Ok", Buttons.A, PortCrownHarbourESpeakToMadameTutorial);
            PlayVoice("PortCrownMadameTutorial_quests");  
        }

        public void PortCrownHarbourESpeakToMadameTutorialBattlesLand(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.PortCrownMadameTutorial;
            AddText("Land battles involve fighting with either ranged or melee weapons. Enemies have different resistances to both, it's up to you to find out!"); 
            AddChoice("Ok", Buttons.A, PortCrownHarbourESpeakToMadameTutorial); 
            PlayVoice("PortCrownMadameTutorial_battles");
        }

        public void PortCrownHarbourESpeakToMadameTutorialResources(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.PortCrownMadameTutorial;
            AddText("You need gold to buy, repair and upgrade ships. You also need gold to hire your crew. You can get gold from finding treasure and gambling!");
            AddChoice("Ok", Buttons.A, PortCrownHarbourESpeakToMadameTutorial);
            PlayVoice("PortCrownMadameTutorial_resources");
        }
        
        /// <summary>
        /// North-eastern harbor node at (1,0), one step north of the eastern harbor at (1,-1).
        /// Unlike that node, it leaves character and gameLocation as they are.
        /// </summary>
        public void PortCrownHarbourNE(object sender, EventArgs args)
        {
            AddMapPosition(1, 0);
            UpdateBackground("shipyard");
            mapLocationDescription = "Harbor";

            AddText("You are at the north eastern edge of the harbor. There's nothing much here, other than a few drunken sailors sleeping off the night before.");
            AddChoice("Speak to drunken sailors", Buttons.Y, PortCrownHarbourNESpeakToDrunkenSailor);
            AddChoice("South to harbor", Buttons.A, PortCrownHarbourE);
        }

        /// <summary>
        /// Shows a random drunken remark each time it is chosen. Its "again" choice calls this
        /// handler, so repeated presses keep drawing new remarks.
        /// </summary>
        public void PortCrownHarbourNESpeakToDrunkenSailor(object sender, EventArgs args)
        {
            UpdateBackground("shipyard");

            // The loop always assigns before it tests, so the -1 start value is never compared.
            int newTextIndex = -1;

            // Draws again until the index differs from previousRandomChoice. The comedian and
            // fortune teller share that field, so the last index shown by any of the three is
            // excluded. For example, after a fortune with index 4, a drunk draw of 4 is thrown
            // away and drawn again.
            do { newTextIndex = GameBase.ptr.Rand.GetInt(9); } 
            while (newTextIndex == previousRandomChoice);

            // Storing the accepted index makes the next draw avoid it, whether that draw happens
            // here or in either of the other two monologues.
            previousRandomChoice = newTextIndex;

            int textIndex = newTextIndex;

            // Only indices 0 to 5 and 7 have their own text. Any other index, such as 6 or 8,
            // shows the default remark.
            switch (textIndex)
            {
                case 0: 
                    AddText("The drunk mutters on about some girl he once knew...");
                    break;
                case 1:
                    AddText("The drunk is telling you that one day people will fly in the air in metal birds. What on earth has he been drinking?");
                    break;
                case 2:
                    AddText("The drunk keeps garbling on about how popular pirate games will be in the future...");
                    break;
                case 3:
                    AddText("The drunk tells you that you're his \"best mate\". He also says that he \"loves you like a brother\"");
                    break;
                case 4:
                    AddText("The drunk tells you that in the future Republican presidential campaigns will involve no lies. You realize for sure this man is talking nonsense...");
                    break;
                case 5:
                    AddText("The man moves to speak... but instead breaks wind. You stand back, repulsed.");
                    break;
                case 7:
                    AddText("You move closer in the hope of hearing an insightful observation about the human condition. The drunk burps in your face.");
                    break;
                default:
                    AddText("The drunk tells you that when he goes to sea he enjoys drinking his own urine. You back away...");
                    break;
            }

            // Y draws again by calling this handler. A returns to the north-eastern harbor node,
            // which rebuilds that scene.
            AddChoice("Speak to the drunk again", Buttons.Y, PortCrownHarbourNESpeakToDrunkenSailor);
            AddChoice("Continue", Buttons.A, PortCrownHarbourNE);
        }

        /// <summary>
        /// Town square at (0,-2), one step south of the harbor row. It links the tavern to the
        /// west, the fort to the east and the streets to the south.
        /// </summary>
        public void PortCrownTownSquare(object sender, EventArgs args)
        {
            AddMapPosition(0, -2);
            UpdateBackground("house_outside_1");
            // Sets gameLocation back to Max. The tavern node does not touch this field, so the
            // tavern value written by the blackjack handler stays in place until a handler that
            // writes gameLocation runs, such as this one or the eastern harbor.
            gameLocation = PirateAdventureLocation.Max;
            mapLocationDescription = "Town";

            AddText("You are in the bustling town square. Many people are going about their business, with soldiers looking on keeping the peace.");

            AddChoice("West to tavern", Buttons.X, PortCrownTavern);
            AddChoice("East towards fort", Buttons.B, PortCrownFortEntrance);
            AddChoice("North to central harbor", Buttons.Y, PortCrownStart);
            AddChoice("South to town shops", Buttons.A, PortCrownCrossroads);
        }

        /// <summary>
        /// Tavern at (-1,-2), west of the square. It resets the speaker and plays its greeting
        /// before listing the sailor, blackjack and exit choices.
        /// </summary>
        public void PortCrownTavern(object sender, EventArgs args)
        {
            AddMapPosition(-1, -2);
            UpdateBackground("tavern1");
            character = PirateAdventureCharacter.Max;
            mapLocationDescription = "Tavern";

            PlayVoice(AudioPlayed.ThisIsMyKindOfPlace);

            AddText("You are in the tavern at Port Crown. There are no officers around, only sailors, and it's very noisy and full of revelry. There's a card table in the corner...");
            AddChoice("Speak to lovesick sailor", Buttons.X, PortCrownTavernSpeakToLovesickSailor); 
            AddChoice("Play blackjack", Buttons.Y, PortCrownTavernPlayBlackJack); 
            AddChoice("Leave tavern", Buttons.B, PortCrownTownSquare);
        }

        /// <summary>
        /// Writes the tavern into both gameLocation and oceanMapLocation before pushing a blackjack
        /// screen that receives this screen. Because of this order, both fields already hold the
        /// tavern when that screen is created. No text or choices are added here.
        /// </summary>
        public void PortCrownTavernPlayBlackJack(object sender, EventArgs args)
        {
            gameLocation = PirateAdventureLocation.PortCrownTavern;
            oceanMapLocation = PirateAdventureLocation.PortCrownTavern;
            GameBase.ptr.AddScreen(new PaGameScreenBlackjack(this, true, 0));
        }

        /// <summary>
        /// Three-stage quest dialogue keyed on the actions set. Completed is checked first, then
        /// InProgress, and the quest starts only when neither flag is present. This handler never
        /// sets Completed, so once the quest has started it keeps showing the middle branch until
        /// that flag is added.
        /// </summary>
        public void PortCrownTavernSpeakToLovesickSailor(object sender, EventArgs args)
        { 
            if (actions.Contains(PirateAdventureAction.PortCrownLovesickSailorMissionCompleted))
            {
                AddText("The lovesick sailor thanks you for reuniting him with his lovely Amazonian sweetheart. It's touching... " + 
                    "and a little pathetic.");
            }
            else if (actions.Contains(PirateAdventureAction.PortCrownLovesickSailorMissionInProgress))
            {
                AddText("The lovesick sailor asks how you are getting on with returning his " + 
                    "pendant to his sweetheart. He seems heartbroken to be apart from his love. It's touching... and a little pathetic.");
            }
            else
            {
                // Starting the quest adds the in-progress flag and the pendant together. The next
                // visit therefore takes the middle branch and cannot hand out a second pendant.
                AddAction(PirateAdventureAction.PortCrownLovesickSailorMissionInProgress);
                AddAction(PirateAdventureAction.FoundPendantLockOfHair);                    
                // The success sound plays only when the quest starts, not on the two later
                // branches.
                GameBase.ptr.AudioManager.PlaySound(successSound);

                AddText("The lovesick sailor tells you that he is heartbroken. His " +
                    "sweetheart is on the Isle of Amazonia and he is forbidden to travel there. He asks if you can deliver a pendant to her. He will make it worth " +
                    "your while if you can manage this.");
            }

            // All three branches share this Continue back to the tavern.
            AddChoice("Continue", Buttons.A, PortCrownTavern);
        }

        /// <summary>
        /// The offer depends on having strictly more than 50 gold. With exactly 50 the player only
        /// hears the price; with 51 or more both answers are offered.
        /// </summary>
        public void PortCrownWestTownSpeakToTavernWench(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.PortCrownWench;
            PlayVoice("PortCrownWench_opening");

            if (playerStats[(int)PlayerStatType.Gold] > 50)
            {
                AddText("Why, hello there sailor boy. You seem to be a little rough around the edges. How about coming round to my place " +
                   "to see if I can... smooth you out?");

                AddChoice("No thanks", Buttons.X, PortCrownWestTownSpeakToTavernWenchDeclineOffer);
                AddChoice("Lead the way!", Buttons.B, PortCrownWestTownSpeakToTavernWenchAcceptOffer);
            }
            else
            {
                // The price is spliced into the text, and the only exit is back to the west town.
                AddText("Why, hello there sailor boy. You seem to be a little rough around the edges. For " + 50.ToString() + " gold I might be able to smooth you out...");
                AddChoice("Continue", Buttons.A, PortCrownWestTown);
            }
        }

        /// <summary>
        /// Accepting costs 50 gold and records PortCrownVisitedWench. From then on the west town
        /// node no longer offers the woman.
        /// </summary>
        public void PortCrownWestTownSpeakToTavernWenchAcceptOffer(object sender, EventArgs args)
        {
            PlayVoice("ICantBelieveIFellForThat");
            character = PirateAdventureCharacter.Max;
            AddAction(PirateAdventureAction.PortCrownVisitedWench);           
            // Reaching this handler needed more than 50 gold, so at least 1 gold remains after the
            // deduction. For example, 60 becomes 10.
            UpdatePlayerStats(PlayerStatType.Gold, -50);

            AddText("Eager as a pup, you are led from the main street and down a maze of alleyways. The young woman leads you into a house, puts her arms around your waist and asks you to close your eyes ready for a surprise. There's a knock to your head. You wake up in the street hours later, with gold missing from your purse...");
            AddChoice("Continue", Buttons.A, PortCrownWestTown);
        }

        /// <summary>
        /// Declining adds no action, so the woman is offered again on the next visit to the west
        /// town.
        /// </summary>
        public void PortCrownWestTownSpeakToTavernWenchDeclineOffer(object sender, EventArgs args)
        {
            PlayVoice("PortCrownWench_failed");
            character = PirateAdventureCharacter.PortCrownWench;
            AddText("Ok, suit yourself. But you know what? You don't know what you're missing...");
            AddChoice("Continue", Buttons.A, PortCrownWestTown);
        }

        /// <summary>
        /// Fort entrance at (1,-2), one step east of the square and west of the fort interior.
        /// </summary>
        public void PortCrownFortEntrance(object sender, EventArgs args)
        {
            AddMapPosition(1, -2);
            UpdateBackground("fort1");
            mapLocationDescription = "Town";

            AddText("You are at the entrance to the main fort. There are soldiers guarding the entrance, resplendent in their red uniforms.");

            AddChoice("West to town square", Buttons.X, PortCrownTownSquare);
            AddChoice("East into fort", Buttons.B, PortCrownFort);
        }

        /// <summary>
        /// Inside the fort at (2,-2). It resets the speaker and offers two exits and two
        /// conversations, each on its own button.
        /// </summary>
        public void PortCrownFort(object sender, EventArgs args)
        {
            AddMapPosition(2, -2);
            character = PirateAdventureCharacter.Max;
            mapLocationDescription = "Fort";
            UpdateBackground("fort1");
            AddText("You are inside the fort. The high stone walls are set with cannons pointing out to sea. The fort is the reason that Port Crown has never been attacked. There's an officer here, who is drilling his troops.");

            AddChoice("West to fort entrance", Buttons.X, PortCrownFortEntrance);
            AddChoice("East to courtyard", Buttons.B, PortCrownFortCourtyard);
            AddChoice("Speak to officer", Buttons.Y, PortCrownFortSpeakToOfficer);
            AddChoice("Speak to soldiers", Buttons.A, PortCrownFortSpeakToTroops);
        }

        /// <summary>
        /// A flavor conversation that changes no game state and returns to the fort.
        /// </summary>
        public void PortCrownFortSpeakToTroops(object sender, EventArgs args)
        {
            UpdateBackground("fort1");
            
            PlayVoice("WhatALousyJob");

            AddText("The soldiers grumble as they are marched up and down the length of the fort. They look worn out, and it seems as " +
                "though they are being ordered to do this for no other reason than to keep the officer from getting bored. Ah, a life in the army...");

            AddChoice("Continue", Buttons.A, PortCrownFort);
        }

        /// <summary>
        /// Officer quest with the same three-stage order as the sailor. In the middle branch, "Give
        /// map" is added only when FoundMapOfPortCrownFort is also present; otherwise the player
        /// gets only the reminder.
        /// </summary>
        public void PortCrownFortSpeakToOfficer(object sender, EventArgs args)
        {            
            UpdateBackground("fort1");
            character = PirateAdventureCharacter.PortCrownOfficer;

            // Completed is tested first, so the thanks branch wins whatever other flags are also
            // present.
            if (actions.Contains(PirateAdventureAction.PortCrownLostMapOfFortMissionCompleted))
            {
                AddText("Thanks again for returning the map of the fort. I am indebted to you!");
                PlayVoice("PortCrownOfficer_thanks");
            }
            else if (actions.Contains(PirateAdventureAction.PortCrownLostMapOfFortMissionInProgress))
            {
                AddText("Please, if you find the map of the fort on your travels I will reward you handsomely!");
                PlayVoice("PortCrownOfficer_in_progress");

                if (actions.Contains(PirateAdventureAction.FoundMapOfPortCrownFort))
                {
                    AddChoice("Give map to officer", Buttons.Y, PortCrownFortSpeakToOfficerGiveMap);
                }
            }
            else
            {
                // The first talk only records the in-progress flag. No item is handed over, unlike
                // the sailor quest.
                AddAction(PirateAdventureAction.PortCrownLostMapOfFortMissionInProgress);

                AddText("A ship I was commanding was sunk and I lost a valuable map of this fort. If you can return it I will reward " +
                        "you handsomely! If this map fell into the wrong hands however...");
                PlayVoice("PortCrownOfficer_opening");
            }

            // Added after every branch, so Continue on A is always present, alongside "Give map"
            // on Y when it is offered.
            AddChoice("Continue", Buttons.A, PortCrownFort);
        }

        /// <summary>
        /// Hands over the map: adds the completed flag, drops both the in-progress flag and the map
        /// item, then pays 150 gold. Its Continue returns to the officer, who now takes the thanks
        /// branch. Because the map item is gone, "Give map" cannot be offered again.
        /// </summary>
        public void PortCrownFortSpeakToOfficerGiveMap(object sender, EventArgs args)
        {
            PlayVoice("PortCrownOfficer_thanks");
            AddText("You have found it, the Crown Navy thanks you for keeping this fort safe! Here is your reward of " + 150.ToString() + " gold!");
            AddAction(PirateAdventureAction.PortCrownLostMapOfFortMissionCompleted);
            RemoveAction(PirateAdventureAction.PortCrownLostMapOfFortMissionInProgress);
            RemoveAction(PirateAdventureAction.FoundMapOfPortCrownFort);
            UpdatePlayerStats(PlayerStatType.Gold, 150);
            AddChoice("Continue", Buttons.A, PortCrownFortSpeakToOfficer);            
        }

        /// <summary>
        /// Fort courtyard at (3,-2), the eastern end of the fort row. The tower lies north at
        /// (3,-1), and the cells lie south at (3,-3) through the security node.
        /// </summary>
        public void PortCrownFortCourtyard(object sender, EventArgs args)
        {
            AddMapPosition(3, -2);
            UpdateBackground("fort1");
            AddText("You are in the fort courtyard. There are soldiers marching up and down, practicing their drill as an officer bellows out orders. There are steps " +
                "leading north to a high tower which commands views of Port Crown bay.");

            AddChoice("West towards entrance", Buttons.X, PortCrownFort);
            AddChoice("North to fort tower", Buttons.Y, PortCrownFortTower);
            AddChoice("Go towards fort jail", Buttons.A, PortCrownFortSecurity);
        }

        /// <summary>
        /// Fort tower at (3,-1), one step north of the courtyard. Its voice line is played from the
        /// AudioPlayed set rather than by a string name.
        /// </summary>
        public void PortCrownFortTower(object sender, EventArgs args)
        {
            AddMapPosition(3, -1);
            UpdateBackground("fort4");
            PlayVoice(AudioPlayed.ICanSeeMyHouseFromHere);

            AddText("You are in the fort tower, which gives you a magnificent view of the harbor and town beyond. Looking to the south you can glimpse the governor's " +
                "mansion on top of a hill. To the north is the azure Caribbean ocean stretching off to the horizon.");

            AddChoice("Speak to lookout", Buttons.Y, PortCrownFortTowerSpeakToLookout);
            AddChoice("Go down to courtyard", Buttons.A, PortCrownFortCourtyard);
        }

        /// <summary>
        /// Static flavor text with no state change; it returns to the tower.
        /// </summary>
        public void PortCrownFortTowerSpeakToLookout(object sender, EventArgs args)
        {
            AddText("The lookout tells you he sees more ships from the Eastern Trading Empire every month. He is awaiting the day they start sending warships as well as trade vessels...");            
            AddChoice("Continue", Buttons.A, PortCrownFortTower);
        }

        /// <summary>
        /// Checkpoint between the courtyard and the cells. It adds no map position of its own and
        /// links only those two nodes.
        /// </summary>
        public void PortCrownFortSecurity(object sender, EventArgs args)
        {
            UpdateBackground("fort1");
            AddText("You are at the entrance to the fort jail. Two soldiers stand guard in front of the entrance, muskets at the ready.");

            AddChoice("North to courtyard", Buttons.Y, PortCrownFortCourtyard);
            AddChoice("Go to cells", Buttons.A, PortCrownFortJail);
        }

        /// <summary>
        /// Jail at (3,-3), one step south of the courtyard row. Its only exit, north, goes back to
        /// the checkpoint.
        /// </summary>
        public void PortCrownFortJail(object sender, EventArgs args)
        {
            AddMapPosition(3, -3);
            UpdateBackground("jail_cell");
            mapLocationDescription = "Fort";
            character = PirateAdventureCharacter.Max;
            PlayVoice("WhatLovelyMemories");
            AddText("You are in the jail at Port Crown. There are many cells here, some of them occupied. Of course you were here very recently; it was going to be the last place " +
                "you ever saw in your life. You shudder at the thought!");

            AddChoice("North", Buttons.Y, PortCrownFortSecurity);
        }

        /// <summary>
        /// Crossroads at (0,-3), south of the square. Each exit changes one coordinate by one: west
        /// to (-1,-3), east to (1,-3), north to (0,-2) and south to the gate at (0,-4).
        /// </summary>
        public void PortCrownCrossroads(object sender, EventArgs args)
        {
            AddMapPosition(0, -3);
            UpdateBackground("house_outside_1");
            mapLocationDescription = "Town";
            AddText("You are at a crossroads in Port Crown. Various merchants and soldiers are standing around discussing affairs of the day.");

            AddChoice("West to housing", Buttons.X, PortCrownWestTown); 
            AddChoice("East to housing", Buttons.B, PortCrownEastTown);
            AddChoice("North to town square", Buttons.Y, PortCrownTownSquare);
            AddChoice("South to Port Crown", Buttons.A, PortCrownGate);
        }

        /// <summary>
        /// Tells a random joke and offers a repeat that calls this handler. It uses the same
        /// exclusion rule as the drunk, through the shared previousRandomChoice.
        /// </summary>
        public void PortCrownWestTownSpeakToComedian(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.Max;

            int newTextIndex = -1;

            // Because the loop rejects the stored index, pressing "Tell me more" never draws the
            // index just shown.
            do { newTextIndex = GameBase.ptr.Rand.GetInt(21); } 
            while (newTextIndex == previousRandomChoice);

            previousRandomChoice = newTextIndex;

            int textIndex = newTextIndex;

            // Indices 0 to 19 have their own joke; any other index falls to the default joke.
            switch (textIndex)
            {
                case 0: 
                    AddText("What's a pirate's favorite socks? Arrrrgyle.");
                    break;

                case 1:
                    AddText("What's a pirate's favorite basketball move? Jump hook.");
                    break;

                case 2:
                    AddText("How do pirates make their money? By hook or by crook.");
                    break;

                case 3:
                    AddText("Why do pirates make excellent fishermen? They know how to hook the big ones.");
                    break;

                case 4:
                    AddText("Where do pirates find their birds? Parrots Without Partners.");
                    break;

                case 5:
                    AddText("Why couldn't the young pirate see the R-rated movie? There was no parrot-al guidance.");
                    break;

                case 6:
                    AddText("Why should pirates work for FedEx? They have the fastest ships in the shipping business.");
                    break;

                case 7:
                    AddText("What's it called when a pirate's sloop runs aground? It's ship out of luck.");
                    break;

                case 8:
                    AddText("Why don't pirates use a safe deposit box? They put their valuables in Davy Jones' Locker.");
                    break;

                case 9:
                    AddText("How could the pirate acquire the ship so cheaply? Because it was on sail.");
                    break;

                case 10:
                    AddText("Why did the pirate not learn how to bowl? He had a severe hook.");
                    break;

                case 11:
                    AddText("Why couldn't the pirate stop thinking about sailing? He had ship for brains.");
                    break;

                case 12:
                    AddText("What has 12 arms, 12 legs and 12 eyes? A dozen pirates.");
                    break;

                case 13:
                    AddText("What are the only notes a pirate can sing? High C's (seas)");
                    break;

                case 14:
                    AddText("What shivers at the bottom of the sea? a nervous wreck");
                    break;

                case 15:
                    AddText("Why don't pirates take a bath before they walk the plank? They'll just wash up on shore later");
                    break;

                case 16:
                    AddText("What's the smelliest part of a pirate ship? The poop deck");
                    break;

                case 17:
                    AddText("Why does it take pirates so long to learn the alphabet? Because they can spend years at C");
                    break;

                case 18:
                    AddText("How did the pirate stop smoking? He used the patch");
                    break;

                case 19:
                    AddText("What's a horny pirate's worst nightmare? A sunken chest with no booty ");
                    break;

                default:
                    AddText("What was the pirate's name who had no legs or arms and fell overboard? Captain Bob");
                    break;
            }

            AddChoice("That's all, thanks", Buttons.A, PortCrownWestTown);
            AddChoice("Tell me more", Buttons.Y, PortCrownWestTownSpeakToComedian);
        }

        /// <summary>
        /// West town at (-1,-3). The choices depend on state: the soldiers appear only while the
        /// player has a ship and has not recruited them, and the woman appears only until
        /// PortCrownVisitedWench is set. The comedian and the east exit are always offered.
        /// </summary>
        public void PortCrownWestTown(object sender, EventArgs args)
        {
            AddMapPosition(-1, -3);
            UpdateBackground("house_outside_1");
            character = PirateAdventureCharacter.Max;

            // Both conditions must hold. After recruiting, the soldier text and choice are gone
            // even with a ship, and without a ship they never show.
            if (HaveAShip()  && !actions.Contains(PirateAdventureAction.PortCrownRecruitedSoldiers))
            {
                AddText("You are at the western part of Port Crown, which has lots of run down housing. There are a group of soldiers here who seem quite interested in you for some reason.");
                // When the soldiers are absent, no choice is put on A at this node.
                AddChoice("Speak to soldiers", Buttons.A, PortCrownWestTownSpeakToSoldiers);
            }
            else
            {
                AddText("You are at the western part of Port Crown, which has lots of run down housing.");
            }

            AddChoice("Speak to comedian", Buttons.X, PortCrownWestTownSpeakToComedian);         

            if (!actions.Contains(PirateAdventureAction.PortCrownVisitedWench))
            {
                AddChoice("Speak to comely woman", Buttons.Y, PortCrownWestTownSpeakToTavernWench);
            }

            AddChoice("East to crossroads", Buttons.B, PortCrownCrossroads);
        }

        /// <summary>
        /// The soldiers' offer. Declining changes no state, so the offer comes back on the next
        /// visit while the conditions hold.
        /// </summary>
        public void PortCrownWestTownSpeakToSoldiers(object sender, EventArgs args)
        {
            AddText("The soldiers tell you they are tired of army life. All the drills, marching, taking orders, etc. They long for a life of romance and adventure on the ocean waves. In short... they want to become deserters and join your crew.");
            AddChoice("Accept their offer", Buttons.X, PortSpice11SpeakRecruitSoldiers);
            AddChoice("Decline their offer", Buttons.B, PortCrownWestTown);
        }

        /// <summary>
        /// Recruiting records PortCrownRecruitedSoldiers and adds 5 crew. That flag is what hides
        /// the offer in the west town, so this path grants the crew only once.
        /// </summary>
        public void PortSpice11SpeakRecruitSoldiers(object sender, EventArgs args)
        {
            UpdateBackground("house_outside_1");
            AddAction(PirateAdventureAction.PortCrownRecruitedSoldiers);
            UpdatePlayerStats(PlayerStatType.Crew, 5);
            AddText("The soldiers look at each other then throw their red army jackets down into the mud. After vigorously thanking you they are last seen heading towards the harbor...");
            AddChoice("Continue", Buttons.A, PortCrownWestTown);
        }

        /// <summary>
        /// East town at (1,-3), one step east of the crossroads. It links to the shop and the
        /// fortune teller.
        /// </summary>
        public void PortCrownEastTown(object sender, EventArgs args)
        {
            AddMapPosition(1, -3);
            character = PirateAdventureCharacter.Max;
            UpdateBackground("house_outside_1");

            AddText("You are at the eastern half of Port Crown. There is a lot of housing here, a general store and a stall with a fortune teller.");
            AddChoice("Enter store", Buttons.A, PortCrownEastTownShop);
            AddChoice("West to crossroads", Buttons.X, PortCrownCrossroads);
            AddChoice("Speak to fortune teller", Buttons.Y, PortCrownEastTownSpeakToFortuneTeller);
        }

        /// <summary>
        /// Gives a random fortune with a repeat choice, using the same exclusion loop and shared
        /// previousRandomChoice as the other monologues.
        /// </summary>
        public void PortCrownEastTownSpeakToFortuneTeller(object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.Max;

            int newTextIndex = -1;

            // Draws again whenever the result matches the index stored by the last monologue
            // shown.
            do { newTextIndex = GameBase.ptr.Rand.GetInt(20); } 
            while (newTextIndex == previousRandomChoice);

            previousRandomChoice = newTextIndex;

            int textIndex = newTextIndex;

            // Indices 0 to 18 have their own fortune; any other index takes the default.
            switch (textIndex)
            {                
                case 0:
                    AddText("I see a life of great riches... oh hang on, I'm thinking of someone else...");
                    break;

                case 1:
                    AddText("You will go on a long journey... and hopefully for us you won't come back...");
                    break;

                case 2:
                    AddText("You are extremely attractive to females... female baboons, that is...");
                    break;

                case 3:
                    AddText("You are a man of many talents... none of which are legal...");
                    break;

                case 4:
                    AddText("There is no beginning to your talents...");                   
                    break;                

                case 5:
                    AddText("I see a future involve a naked nun... you sick pervert...");
                    break;

                case 6:
                    AddText("You are a fierce warrior... oh hold on, I meant worrier...");
                    break;

                case 7:
                    AddText("The governess... she really can't be trusted...");
                    break;

                case 8:
                    AddText("I see you crossing paths with a hairy blond man...");
                    break;

                case 9:
                    AddText("A vampire will take a shine to you... don't let her get too close...");
                    break;

                case 10:
                    AddText("I see you walking around a desert island digging for something...");
                    break;

                case 11:
                    AddText("I see many battles... some won and some lost... remember to save your game...");
                    break;

                case 12:
                    AddText("I see many great games for you to buy from Cutlass Studio...");
                    break;

                case 13:
                    AddText("Your future is clouded... as is your mind...");
                    break;

                case 14:
                    AddText("I see no future for you in relation to personal hygiene...");
                    break;

                case 15:
                    AddText("Those trousers will never come back into fashion... I predict you should throw them away...");
                    break;

                case 16:
                    AddText("The parrot sometimes speaks some sense... you should listen...");
                    break;

                case 17:
                    AddText("There is a lonely ship drifting the oceans of the world... it contains a treasure...");
                    break;

                case 18:
                    AddText("Dead War is on sale now on Xbox live indie games...");
                    break;

                default:
                    AddText("I predict you will make a great decision in buying this game...");
                    break;                   
            }

            AddChoice("That's all, thanks", Buttons.A, PortCrownEastTown);
            AddChoice("Tell me more", Buttons.Y, PortCrownEastTownSpeakToFortuneTeller);
        }

        /// <summary>
        /// The shop adds the same map position as the east town, (1,-3). Its stock is worked out
        /// again on every entry, so items vanish once they are bought.
        /// </summary>
        public void PortCrownEastTownShop(object sender, EventArgs args)
        {
            AddMapPosition(1, -3);

            // The "no gold" line is shown only when gold is 0 or less.
            if (playerStats[(int)PlayerStatType.Gold] > 0)
            {
                AddText("You are standing in a general store, under close scrutiny by the suspicious owner.");
            }
            else
            {
                AddText("You are standing in a general store, under close scrutiny by the suspicious owner. You have no gold so can't afford anything.");
            }
            // The lantern is offered only while FoundLantern is absent and PlayerCanAffordGold(50)
            // passes. Buying it sets that flag, so the Continue back here no longer lists it.
            if (!actions.Contains(PirateAdventureAction.FoundLantern) && PlayerCanAffordGold(50))
            {
                AddChoice("Buy lantern", Buttons.X, PortCrownEastTownShopBuyLantern);
            }

            // Gunpowder needs the barrel not owned, MonsterIslandDestroyedBoulder not recorded,
            // and 100 gold affordable. Once the boulder action exists, it is never offered again,
            // even if the barrel flag has been removed.
            if (!actions.Contains(PirateAdventureAction.MonsterIslandDestroyedBoulder) && !actions.Contains(PirateAdventureAction.FoundGunpowderBarrel) && PlayerCanAffordGold(100))
            {
                AddChoice("Gunpowder for " + 100.ToString() + " gold", Buttons.B, PortCrownEastTownShopBuyGunpowderBarrel);
            }

            AddChoice("Leave shop", Buttons.A, PortCrownEastTown);
        }

        /// <summary>
        /// Records the barrel and deducts 100 gold, matching the price in the shop label. Continue
        /// re-enters the shop, which then hides the gunpowder choice.
        /// </summary>
        public void PortCrownEastTownShopBuyGunpowderBarrel(object sender, EventArgs args)
        {
            AddText("The store owner thanks you for your custom. You are now the proud owner of a barrel of gunpowder.");
            AddAction(PirateAdventureAction.FoundGunpowderBarrel);
            UpdatePlayerStats(PlayerStatType.Gold, -100);
            AddChoice("Continue", Buttons.A, PortCrownEastTownShop);
        }

        /// <summary>
        /// Records the lantern and deducts 50 gold, the same amount checked by PlayerCanAffordGold
        /// before the choice is shown.
        /// </summary>
        public void PortCrownEastTownShopBuyLantern(object sender, EventArgs args)
        {
            AddText("The store owner thanks you for your purchase. You are now the proud owner of a robust lantern. How illuminating!");
            AddAction(PirateAdventureAction.FoundLantern);
            UpdatePlayerStats(PlayerStatType.Gold, -50);
            AddChoice("Continue", Buttons.A, PortCrownEastTownShop);
        }

        /// <summary>
        /// Town gate at (0,-4), the southern end of the town column. North returns to the
        /// crossroads, and south leaves toward the hill path.
        /// </summary>
        public void PortCrownGate(object sender, EventArgs args)
        {
            AddMapPosition(0, -4);
            UpdateBackground("port_crown_town_gate");
            mapLocationDescription = "Town Gate";
            AddText("You are standing at the entrance to Port Crown. There is a large gate here guarded by soldiers, which is currently open to allow traders to pass through freely. To the south a slope gently rises towards the governor's mansion at the top of a hill.");

            AddChoice("North to crossroads", Buttons.Y, PortCrownCrossroads);
            AddChoice("South along hill path", Buttons.A, PortCrownHillPath1);
        }
    }
}
