/*
 * Scene handlers for the Port Spice town and the Skull Island approach, tower, monastery and
 * woods. Each handler has the EventHandler signature and fills the screen with AddText, AddChoice
 * and, for map scenes, AddMapPosition, UpdateBackground and mapLocationDescription; each choice
 * names the next handler, so control moves scene to scene through button presses. Progress lives
 * in the shared actions collection: handlers add and remove flags, and later scenes check them to
 * show, hide or reroute choices. Quests cross both places: monastery stakes open the vampire room,
 * its fang buys the alchemist's mirror piece, and herbalist charms let the crew land on Skull
 * Island.
 */
using System;
using Microsoft.Xna.Framework.Input;
using _Core;

namespace _Game
{
	partial class PaGameScreen : GameScreen
    {
        /// <summary>
        /// Poorer-housing scene of Port Spice; it is also the return point after the spy dialogue,
        /// so it re-reads the mission flag on every entry.
        /// </summary>
        public void PortSpice41Houses2(Object sender, EventArgs args)
        {
            // Placed one column east of the black market at (2, 1) and one row apart from it;
            // Houses1 is reached by the "West" choice.
            AddMapPosition(2, 2);
            UpdateBackground("house_outside_2");
            mapLocationDescription = "Town";
            // The shadowy figure and his choice appear until the lost-map mission is completed;
            // once GiveMap adds that flag, only the plain description remains.
            if (!actions.Contains(PirateAdventureAction.PortSpiceLostMapOfFortMissionCompleted))
            {
                AddText("You are at the part of the town which has the poorer housing. They are still nicer than anything you would find in Port Scumm. There is a shadowy figure here, silently observing you...");
                AddChoice("Speak to shadowy figure", Buttons.A, new EventHandler(PortSpice41Houses2SpeakToShadowyFigure));
            }
            else
            {
                AddText("You are at the part of the town which has the poorer housing. They are still nicer than anything you would find in Port Scumm.");
            }
            // The "West" exit is added in both branches, so the scene always has a way out.
            AddChoice("West", Buttons.X, new EventHandler(PortSpice31Houses1));
        }

        /// <summary>
        /// Spy dialogue: marks the lost-map mission as in progress on every visit, whether or not
        /// the map is held.
        /// </summary>
        public void PortSpice41Houses2SpeakToShadowyFigure(Object sender, EventArgs args)
        {
            AddAction(PirateAdventureAction.PortSpiceLostMapOfFortMissionInProgress);
            AddText("The man tells you he is a spy for the Eastern Trading Empire. If you can find him a map of fort Crown he will pay you double whatever the fort authorities are willing to pay.");
            // The hand-over choice exists only while FoundMapOfPortCrownFort is held; without it
            // the player can only continue back to the housing scene.
            if (actions.Contains(PirateAdventureAction.FoundMapOfPortCrownFort))
            {
                AddChoice("Give map", Buttons.Y, new EventHandler(PortSpice41Houses2SpeakToShadowyFigureGiveMap));
            }
            AddChoice("Continue", Buttons.A, new EventHandler(PortSpice41Houses2));
        }

        /// <summary>
        /// Completes the lost-map mission: the reward is granted only through this handler, which
        /// is reachable only from the gated "Give map" choice.
        /// </summary>
        public void PortSpice41Houses2SpeakToShadowyFigureGiveMap(Object sender, EventArgs args)
        {
            PlayVoice(AudioPlayed.IHopeIDidTheRightThing);
            AddText("You have found it. my masters will make good use for this, pirate! Take your blood money of 300 gold!");
            // Completed is added and both in-progress and the map flag are removed, so the figure
            // disappears from Houses2 and the map cannot be handed over again.
            AddAction(PirateAdventureAction.PortSpiceLostMapOfFortMissionCompleted);
            RemoveAction(PirateAdventureAction.PortSpiceLostMapOfFortMissionInProgress);
            RemoveAction(PirateAdventureAction.FoundMapOfPortCrownFort);
            // Pays 300 gold through UpdatePlayerStats with a positive amount, the reverse of the
            // negative amounts used by the market purchases below.
            UpdatePlayerStats(PlayerStatType.Gold, 300);
            AddChoice("Continue", Buttons.A, new EventHandler(PortSpice41Houses2));
        }

        /// <summary>
        /// Tavern scene: four choices on four different buttons (Y, X, B, A), so none of them
        /// replaces another.
        /// </summary>
        public void PortSpice12Tavern(Object sender, EventArgs args)
        {
            // (-1, 1) puts the tavern one column west of the square at (0, 1), matching the
            // square's "West to tavern" choice.
            AddMapPosition(-1, 1);
            UpdateBackground("tavern2");
            mapLocationDescription = "Tavern";
            AddText("You are in the tavern at Port Spice, which is unlike any other tavern you've been to. Many people are smoking hookah pipes, causing a thick colored smoke to permeate the room. There's a musician playing a stringed instrument, which is quite pleasant to listen to.");
            AddChoice("Play blackjack", Buttons.Y, new EventHandler(PortSpice12TavernPlayBlackJack));
            AddChoice("Start singing", Buttons.X, new EventHandler(PortSpice12TavernSing));
            AddChoice("East to town square", Buttons.B, new EventHandler(PortSpice22Square));
            AddChoice("Speak to patrons", Buttons.A, new EventHandler(PortSpice12TavernSpeakToPatrons));
        }

        public void PortSpice12TavernPlayBlackJack(Object sender, EventArgs args)
        {
            // Both location fields are set to the tavern before the blackjack screen is pushed, so
            // anything that reads them while that screen runs sees the tavern rather than the
            // previous value.
            gameLocation = PirateAdventureLocation.PortSpiceTavern;
            oceanMapLocation = PirateAdventureLocation.PortSpiceTavern;
            // Opens a separate PaGameScreenBlackjack screen with this screen passed in, instead of
            // queueing a choice; this handler adds no text or choices of its own.
            GameBase.ptr.AddScreen(new PaGameScreenBlackjack(this, false, 2));
        }

        public void PortSpice12TavernSing(Object sender, EventArgs args)
        {
            // Pure flavour branch: it changes no flags or stats and only loops back to the tavern.
            AddText("After clearing your throat for dramatic effect you start singing along with the music. A few seconds later the musician stops playing, and everyone looks at you as though you are some kind of fool. Which of course you are.");
            AddChoice("Continue", Buttons.A, new EventHandler(PortSpice12Tavern));
        }

        public void PortSpice12TavernSpeakToPatrons(Object sender, EventArgs args)
        {
            // Talking to patrons is the only place in this file that adds
            // PortSpiceUnlockedBlackMarket, which the market scene needs before it offers the
            // black market choice.
            AddAction(PirateAdventureAction.PortSpiceUnlockedBlackMarket);
            AddText("Although you feel about as relaxed as a long-tailed cat in a room full of rocking chairs, some people do end up talking to you. You let it be know that you are hunting down pieces of a fabled mirror. They tell you about a black market which can be accessed from the market at the east edge of town.");
            AddChoice("Continue", Buttons.A, new EventHandler(PortSpice12Tavern));
            // The success sound plays on every visit, even when the flag was already set.
            GameBase.ptr.AudioManager.PlaySound(successSound);
        }

        /// <summary>
        /// Hub of the town: it links tavern (west), market (east), town entrance (north) and the
        /// docks start scene (south).
        /// </summary>
        public void PortSpice22Square(Object sender, EventArgs args)
        {
            AddMapPosition(0, 1);
            mapLocationDescription = "Town";
            UpdateBackground("house_outside_2");
            // Resets gameLocation to PirateAdventureLocation.Max, overwriting the tavern value
            // that the blackjack handler set; the harbour does the same.
            gameLocation = PirateAdventureLocation.Max;
            AddText("You are in the main town square of Port Spice. It is less busy than the town square at Port Crown, and far better smelling than the town square at Port Scumm.");
            AddChoice("West to tavern", Buttons.X, new EventHandler(PortSpice12Tavern));
            AddChoice("East to market", Buttons.B, new EventHandler(PortSpice32Market1));
            AddChoice("North to town entrance", Buttons.Y, new EventHandler(PortSpice21Wall));
            AddChoice("South to docks", Buttons.A, new EventHandler(PortSpiceStart));
        }

        /// <summary>
        /// Market scene at (1, 1), between the square at (0, 1) and the black market at (2, 1).
        /// </summary>
        public void PortSpice32Market1(Object sender, EventArgs args)
        {
            AddMapPosition(1, 1);
            mapLocationDescription = "Market";
            UpdateBackground("amazon_archways");
            AddText("You are in the bustling market of Port Spice which is full of stalls selling their wares. The air is rich with the aroma of spices and perfume.");
            AddChoice("West to town square", Buttons.X, new EventHandler(PortSpice22Square));
            // The black market choice is shown only after the tavern patrons have been spoken to;
            // before that the scene has three choices.
            if (actions.Contains(PirateAdventureAction.PortSpiceUnlockedBlackMarket)) {
                AddChoice("Go to black market", Buttons.B, new EventHandler(PortSpice42Market2BlackMarket));
            }
            AddChoice("North to houses", Buttons.Y, new EventHandler(PortSpice31Houses1));
            AddChoice("Look at stalls", Buttons.A, new EventHandler(PortSpice32Market1Stalls));
        }

        /// <summary>
        /// Stall browsing: sets background and description itself because it is entered both from
        /// the market and by looping back from each purchase.
        /// </summary>
        public void PortSpice32Market1Stalls(Object sender, EventArgs args)
        {
            mapLocationDescription = "Market";
            UpdateBackground("amazon_archways");
            // The "nothing interests you" text is chosen only when all three items are owned; if
            // some are missing but unaffordable, the interested text shows with no buy choices.
            if (actions.Contains(PirateAdventureAction.FoundBottleOfWine) && actions.Contains(PirateAdventureAction.FoundPerfume) && actions.Contains(PirateAdventureAction.FoundWomansHat))
            {
                AddText("You browse the stalls for a while, but unfortunately there's nothing on sale here that interests you...");
            }
            else
            {
                AddText("You browse the stalls with interest, finding a few items that take your fancy.");
                // Each item is offered only if it is not owned and 50 gold can be afforded,
                // checked separately per item. Example: with 120 gold, buying wine leaves 70,
                // buying perfume then leaves 20, and on re-entry the hat choice is no longer
                // shown.
                if (!actions.Contains(PirateAdventureAction.FoundBottleOfWine) && PlayerCanAffordGold(50))
                {
                    AddChoice("Buy wine for 50 gold", Buttons.X, new EventHandler(PortSpice32Market1StallsBuyWine));
                }
                if (!actions.Contains(PirateAdventureAction.FoundPerfume) && PlayerCanAffordGold(50))
                {
                    AddChoice("Buy perfume for 50 gold", Buttons.Y, new EventHandler(PortSpice32Market1StallsBuyPerfume));
                }
                if (!actions.Contains(PirateAdventureAction.FoundWomansHat) && PlayerCanAffordGold(50))
                {
                    AddChoice("Buy hat for 50 gold", Buttons.B, new EventHandler(PortSpice32Market1StallsBuyWomansHat));
                }
            }
            // Continue returns to the market scene, not the stalls, so the buy options are rebuilt
            // from current flags only on the next browse.
            AddChoice("Continue", Buttons.A, new EventHandler(PortSpice32Market1));
        }

        /// <summary>
        /// The buy handlers check no gold themselves; they rely on the stall scene adding their
        /// choice only after PlayerCanAffordGold(50).
        /// </summary>
        public void PortSpice32Market1StallsBuyWine(Object sender, EventArgs args)
        {
            AddText("You hand over the gold and get a fine looking bottle of wine. You're more of a rum man yourself; it's the cheapest way to get drunk!");
            AddAction(PirateAdventureAction.FoundBottleOfWine);
            // Charges the 50 gold shown on the choice label by passing a negative amount; the item
            // flag is added first so the stalls stop offering it.
            UpdatePlayerStats(PlayerStatType.Gold, -50);
            // Returning to the stalls, not the market, lets the player buy the next item at once
            // with a fresh affordability check.
            AddChoice("Continue", Buttons.A, new EventHandler(PortSpice32Market1Stalls));
        }

        public void PortSpice32Market1StallsBuyPerfume(Object sender, EventArgs args)
        {
            AddText("You buy the bottle of perfume. It smells lovely, but all you can think about is how much alcohol may be in the bottle.");
            // Same pattern as the wine: the flag hides the perfume choice on later visits and 50
            // gold is taken.
            AddAction(PirateAdventureAction.FoundPerfume);
            UpdatePlayerStats(PlayerStatType.Gold, -50);
            AddChoice("Continue", Buttons.A, new EventHandler(PortSpice32Market1Stalls));
        }

        public void PortSpice32Market1StallsBuyWomansHat(Object sender, EventArgs args)
        {
            AddText("You hand over good money for a hat that frankly looks ridiculous.");
            // The hat flag completes the set of three checked by the stalls scene.
            AddAction(PirateAdventureAction.FoundWomansHat);
            UpdatePlayerStats(PlayerStatType.Gold, -50);
            AddChoice("Continue", Buttons.A, new EventHandler(PortSpice32Market1Stalls));
        }

        /// <summary>
        /// Black market scene, reachable only from the market choice gated on the tavern flag.
        /// </summary>
        public void PortSpice42Market2BlackMarket(Object sender, EventArgs args)
        {
            AddMapPosition(2, 1);
            mapLocationDescription = "Black Market";
            UpdateBackground("amazon_archways");
            // The character is set back to PirateAdventureCharacter.Max here, so leaving any
            // merchant dialogue through Continue swaps out the merchant set by that dialogue.
            character = PirateAdventureCharacter.Max;
            AddText("You are in the black market. This place is tolerated by the Port Spice authorities due to the extra money it brings to the town. You couldn't imagine the Port Crown authorities being so pragmatic!");
            AddChoice("West to regular market", Buttons.X, new EventHandler(PortSpice32Market1));
            // The dressmaker is hidden once the dress is owned or once the Amazonian entry mission
            // is completed, even if the dress has been removed since.
            if (!actions.Contains(PirateAdventureAction.FoundDressOfManyColours) && !actions.Contains(PirateAdventureAction.IsleOfTheAmazoniansGainEntryToIslandMissionCompleted))
            {
                AddChoice("Speak to dressmaker", Buttons.A, new EventHandler(PortSpice42Market2BlackSpeakToDressMaker));
            }
            // Each merchant disappears for good once their own mission-completed flag is set; the
            // flags in this file set by the herbalist and alchemist purchases are the matching
            // ones.
            if (!actions.Contains(PirateAdventureAction.PortSpiceCreateVoodooCharmMissionCompleted))
            {
                AddChoice("Speak to herbalist", Buttons.B, new EventHandler(PortSpice42Market2BlackSpeakToHerbalist));
            }
            if (!actions.Contains(PirateAdventureAction.PortSpiceFindVampireFangMissionCompleted))
            {
                AddChoice("Speak to alchemist", Buttons.Y, new EventHandler(PortSpice42Market2BlackSpeakToAlchemist));
            }
        }

        /// <summary>
        /// Alchemist dialogue hub; threat and money replies both route back here, so each return
        /// replays the opening voice line and re-adds the in-progress flag.
        /// </summary>
        public void PortSpice42Market2BlackSpeakToAlchemist(Object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.PortSpiceAlchemistGirl;
            PlayVoice("PortSpiceAlchemistGirl_opening");
            AddAction(PirateAdventureAction.PortSpiceFindVampireFangMissionInProgress);
            AddText("Greetings, fair traveler. People in the tavern tell me you are searching for a mirror piece. As it happens I am in possession of one! You can have it in return for a vampire fang.");
            // Trading the fang is possible only while FoundVampireFang is held, which in this file
            // comes from examining the tower coffins.
            if (actions.Contains(PirateAdventureAction.FoundVampireFang))
            {
                AddChoice("Give vampire fang", Buttons.Y, new EventHandler(PortSpice42Market2BlackMarketGiveVampireFang));
            }
            // Threat and money are dead ends: they change no state and only lead back to this
            // dialogue.
            AddChoice("Offer threat", Buttons.B, new EventHandler(PortSpice42Market2BlackSpeakToAlchemistOfferThreat));
            AddChoice("Offer money", Buttons.X, new EventHandler(PortSpice42Market2BlackSpeakToAlchemistOfferMoney));
            AddChoice("Continue", Buttons.A, new EventHandler(PortSpice42Market2BlackMarket));
        }

        public void PortSpice42Market2BlackSpeakToAlchemistOfferThreat(Object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.PortSpiceAlchemistGirl;
            PlayVoice("PortSpiceAlchemistGirl_warning");
            AddText("You can put your sword away! We are a close knit community here in Port Spice. Harm me in any way and you will be cut down where you stand by my friends!");
            AddChoice("Continue", Buttons.A, new EventHandler(PortSpice42Market2BlackSpeakToAlchemist));
        }

        public void PortSpice42Market2BlackSpeakToAlchemistOfferMoney(Object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.PortSpiceAlchemistGirl;
            PlayVoice("PortSpiceAlchemistGirl_money");
            AddText("Money will not do, I'm afraid. I need a vampire fang for a \"project\" I am working on. Provide me with one and I will give you your mirror.");
            AddChoice("Continue", Buttons.A, new EventHandler(PortSpice42Market2BlackSpeakToAlchemist));
        }

        /// <summary>
        /// Completes the fang trade: the order adds the completed and mirror-piece flags before
        /// removing the fang and in-progress flags, all within one handler.
        /// </summary>
        public void PortSpice42Market2BlackMarketGiveVampireFang(Object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.PortSpiceAlchemistGirl;
            PlayVoice("PortSpiceAlchemistGirl_success");
            AddText("That's wonderful, I cannot believe you managed to get it! As promised, here is a piece of the magical mirror in return. If you ever come into money, do look me up again...");
            // Completing the mission hides the alchemist in the black market scene, so this reward
            // is given once through the normal route.
            AddAction(PirateAdventureAction.PortSpiceFindVampireFangMissionCompleted);
            AddAction(PirateAdventureAction.FoundMirrorPiecePortSpice);
            GameBase.ptr.AudioManager.PlaySound(foundMirrorPieceSound);
            // The fang is consumed by the trade; only FoundVampireFang is checked when the coffins
            // are examined.
            RemoveAction(PirateAdventureAction.FoundVampireFang);
            RemoveAction(PirateAdventureAction.PortSpiceFindVampireFangMissionInProgress);
            AddChoice("Continue", Buttons.A, new EventHandler(PortSpice42Market2BlackMarket));
        }

        /// <summary>
        /// The herbalist offers the charms only when both conditions hold: at least 100 gold and
        /// NumMortisFlowers() returning exactly 4.
        /// </summary>
        public void PortSpice42Market2BlackSpeakToHerbalist(Object sender, EventArgs args)
        {
            AddText("The herbalist says he will sell you a set of voodoo charms for the cost of 100 gold. You will also need to supply him with 4 mortis flowers, commonly found on \"Monster Island\".");
            // The flower count is compared for equality with 4, so any other count, lower or
            // higher, leaves only the Continue choice.
            if (PlayerCanAffordGold(100) && 4 == NumMortisFlowers())
            {
                AddChoice("Buy voodoo charms", Buttons.Y, new EventHandler(PortSpice42Market2BlackSpeakToHerbalistBuyVoodooCharms));
            }
            AddChoice("Continue", Buttons.A, new EventHandler(PortSpice42Market2BlackMarket));
        }

        /// <summary>
        /// Purchase of the charms; no gold or flower check is repeated here, so it depends on the
        /// gated choice in the herbalist dialogue.
        /// </summary>
        public void PortSpice42Market2BlackSpeakToHerbalistBuyVoodooCharms(Object sender, EventArgs args)
        {
            AddAction(PirateAdventureAction.PortSpiceCreateVoodooCharmMissionCompleted);
            AddAction(PirateAdventureAction.FoundVoodooCharms);
            // All four flower flags are removed by name, matching the count of 4 that
            // NumMortisFlowers() had to return.
            RemoveAction(PirateAdventureAction.FoundMortisFlower1);
            RemoveAction(PirateAdventureAction.FoundMortisFlower2);
            RemoveAction(PirateAdventureAction.FoundMortisFlower3);
            RemoveAction(PirateAdventureAction.FoundMortisFlower4);
            GameBase.ptr.AudioManager.PlaySound(successSound);
            // Charges 100 gold; FoundVoodooCharms added above is what SkullIslandStart checks
            // before letting the crew land.
            UpdatePlayerStats(PlayerStatType.Gold, -100);
            AddText("You pay the herbalist and give him the flowers. A few hours later you return to pick up the charms. They are useful for warding off evil spirits. Your crew seem a lot happier now, the lily-livered cowards!");
            AddChoice("Continue", Buttons.A, new EventHandler(PortSpice42Market2BlackMarket));
        }

        /// <summary>
        /// Dressmaker dialogue: the only requirement for the buy choice is affording 100 gold.
        /// </summary>
        public void PortSpice42Market2BlackSpeakToDressMaker(Object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.PortSpiceFlirtyMerchant;
            PlayVoice("PortSpiceFlirtyMerchant_opening");
            AddText("Why hello there, big boy! Interested in buying a unisex dress? You can look fabulous for only 100 gold!");
            if (PlayerCanAffordGold(100))
            {
                AddChoice("Buy dress", Buttons.Y, new EventHandler(PortSpice42Market2BlackSpeakToDressMakerBuyDress));
            }
            AddChoice("Continue", Buttons.A, new EventHandler(PortSpice42Market2BlackMarket));
        }

        /// <summary>
        /// Buying the dress adds the flag that hides the dressmaker from the black market on later
        /// visits and charges 100 gold.
        /// </summary>
        public void PortSpice42Market2BlackSpeakToDressMakerBuyDress(Object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.PortSpiceFlirtyMerchant;
            PlayVoice("PortSpiceFlirtyMerchant_success");
            AddAction(PirateAdventureAction.FoundDressOfManyColours);
            UpdatePlayerStats(PlayerStatType.Gold, -100);
            AddText("Mmm... Good taste as well as good looks! You will simply ROCK this dress, handsome!");
            AddChoice("Continue", Buttons.A, new EventHandler(PortSpice42Market2BlackMarket));
        }

        /// <summary>
        /// Harbour scene at (-1, 0); its single exit leads back east to the docks start scene.
        /// </summary>
        public void PortSpice13Harbour(Object sender, EventArgs args)
        {
            AddMapPosition(-1, 0);
            mapLocationDescription = "Harbor";
            // Resets gameLocation to PirateAdventureLocation.Max, as the town square does.
            gameLocation = PirateAdventureLocation.Max;
            UpdateBackground("harbor3");
            PlayVoice(AudioPlayed.IWouldntLikeToFightAgainstThat);
            AddText("You are at the western part of the harbor. There is a huge trebuchet here, used to fight off any enemy vessels that may threaten the port. It looks more than a match for any crown navy warship, these guys mean business!");
            AddChoice("East to docks", Buttons.B, new EventHandler(PortSpiceStart));
        }

        /// <summary>
        /// Skull Island arrival; the map, location fields and position are set before branching, so
        /// they change even when the crew turns back.
        /// </summary>
        public void SkullIslandStart(Object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.Max;
            gameLocation = PirateAdventureLocation.SkullIsland;
            oceanMapLocation = PirateAdventureLocation.SkullIsland;
            map = PirateAdventureMap.SkullIsland;
            AddMapPosition(0, 1);
            // Without the voodoo charms the crew refuses to land and the only choice leads back to
            // the ocean map, so nothing else on the island is reachable.
            if (!actions.Contains(PirateAdventureAction.FoundVoodooCharms))
            {
                UpdateBackground("ship_ocean_4");
                PlayVoice("DamnAndBlast");
                AddText("As the ship nears Skull island your crew start to become afraid and restless. They say they refuse to land on the island until they are given voodoo charms to protect them against evil spirits. With much irritation you are forced to turn the ship around...");
                AddChoice("Continue", Buttons.A, new EventHandler(OceanMap));
            }
            else if (!actions.Contains(PirateAdventureAction.SkullIslandVisitedBefore))
            {
                // On the first visit with charms the flag is set and Continue re-enters this
                // handler; the second call finds the flag and falls through to the beach scene.
                AddAction(PirateAdventureAction.SkullIslandVisitedBefore);
                UpdateBackground("ship_ocean_4");
                AddText("As your ship nears Skull Island the men seem much calmer now they are wearing their voodoo charms. The island ahead is shrouded in thick fog and visibility is low. It starts raining as you approach the shore...");
                AddChoice("Continue", Buttons.A, new EventHandler(SkullIslandStart));
            }
            else
            {
                // Normal beach scene: the only exits are sailing away or going along the beach to
                // the west or east.
                PlayVoice(AudioPlayed.IWouldntComeHereOnHoliday);
                UpdateBackground("beach_night_1");
                mapLocationDescription = "Beach";
	            AddText("You are on the beach at skull island. The island is shrouded in fog and the rain is coming down in sheets. In the distance you can just make out the silhouette of a black tower...");
	            AddChoice("Set sail!", Buttons.A, new EventHandler(OceanMap));
	            AddChoice("West along beach", Buttons.X, new EventHandler(SkullIsland14Beach));
	            AddChoice("East along beach", Buttons.B, new EventHandler(SkullIsland34Beach));
            }
        }

        /// <summary>
        /// West wing of the second floor: a descriptive dead end whose only exit leads back east.
        /// </summary>
        public void SkullIsland10SecondFloor(Object sender, EventArgs args)
        {
            AddMapPosition(-1, 5);
            UpdateBackground("tower_inside_2");
            mapLocationDescription = "Tower";
            AddText("You are in the west wing of the tower. There are some tables and chairs here, and a mantelpiece.");
            AddChoice("East", Buttons.B, new EventHandler(SkullIsland20SecondFloor));
        }

        /// <summary>
        /// Second-floor landing; the "East" label is identical in both branches, but the target
        /// depends on whether the stakes have been found.
        /// </summary>
        public void SkullIsland20SecondFloor(Object sender, EventArgs args)
        {
            AddMapPosition(0, 5);
            UpdateBackground("tower_inside_2");
            mapLocationDescription = "Tower";
            AddText("You are on the second floor of the tower. There are doors to the west and east, and steps leading down to the first floor.");
            AddChoice("West", Buttons.X, new EventHandler(SkullIsland10SecondFloor));
            // With stakes the player reaches the cleared vampire room; without them a failure
            // scene explains the locked coffins and sends them back.
            if (actions.Contains(PirateAdventureAction.FoundStakes))
            {
                AddChoice("East", Buttons.B, new EventHandler(SkullIsland30SecondFloor));
            }
            else
            {
                AddChoice("East", Buttons.B, new EventHandler(SkullIsland30SecondFloorFail));
            }
            AddChoice("Go downstairs", Buttons.A, new EventHandler(SkullIsland21TowerFirstFloor));
        }

        /// <summary>
        /// Failure branch for the east wing: it shares the map position (1, 5) with the real room
        /// but sets no battle and no flags.
        /// </summary>
        public void SkullIsland30SecondFloorFail(Object sender, EventArgs args)
        {
            AddMapPosition(1, 5);
            UpdateBackground("tower_inside_2");
            PlayVoice(AudioPlayed.TheyAreDyingToGetIn);
            AddText("You head into the east wing of the tower to find a room full of locked coffins. You will first need to find the right weapons if you are planning to fight these vampires!");
            AddChoice("Continue", Buttons.A, new EventHandler(SkullIsland20SecondFloor));
        }

        /// <summary>
        /// East wing reached with stakes; the text already describes the vampires as slain.
        /// </summary>
        public void SkullIsland30SecondFloor(Object sender, EventArgs args)
        {
            AddMapPosition(1, 5);
            // battleEnemy is set to the three-vampire encounter for this room; the Woodland scene
            // does the same for werewolves.
            battleEnemy = BattleEnemy.SkullIsland3Vampires;
            UpdateBackground("tower_inside_2");
            AddText("You're in the east wing of the tower. There are lots of open coffins here, and on the floor are bodies of vampires with stakes through their hearts.");
            AddChoice("West", Buttons.X, new EventHandler(SkullIsland20SecondFloor));
            AddChoice("Examine coffins", Buttons.B, new EventHandler(SkullIsland30SecondFloorExamineCoffins));
        }

        /// <summary>
        /// The fang is handed out only when FoundVampireFang is not currently held.
        /// </summary>
        public void SkullIsland30SecondFloorExamineCoffins(Object sender, EventArgs args)
        {
            if (actions.Contains(PirateAdventureAction.FoundVampireFang))
            {
                AddText("You search the coffins, all now empty, but find nothing of interest.");
            }
            else
            {
                // The flag is added before the text, and this is the only place in this file that
                // adds FoundVampireFang, which the alchemist needs.
                AddAction(PirateAdventureAction.FoundVampireFang);
                GameBase.ptr.AudioManager.PlaySound(successSound);
                AddText("You search the coffins and find nothing inside them. However during the battle one of the vampires lost one of his fangs. You pick it up.");
            }
            AddChoice("Continue", Buttons.A, new EventHandler(SkullIsland30SecondFloor));
        }

        /// <summary>
        /// Monastery on the island's west edge, at (-2, 4), directly north of the woodland at (-2,
        /// 3).
        /// </summary>
        public void SkullIsland01Monastery(Object sender, EventArgs args)
        {
            AddMapPosition(-2, 4);
            mapLocationDescription = "Monastery";
            UpdateBackground("monastary_2");
            AddText("You are at an abandoned monastery which looks as though it hasn't been occupied for many years. The place is partly demolished and overgrown, and there's a disheveled graveyard nearby.");
            AddChoice("Search building", Buttons.Y, new EventHandler(SkullIsland01MonasterySearch));
            AddChoice("Search graveyard", Buttons.X, new EventHandler(SkullIsland01MonasterySearchGraveyard));
            AddChoice("South", Buttons.A, new EventHandler(SkullIsland02Woodland));
        }

        /// <summary>
        /// Graveyard search; the chalice appears only when the nun mission is not completed and the
        /// chalice is not already held.
        /// </summary>
        public void SkullIsland01MonasterySearchGraveyard(Object sender, EventArgs args)
        {
            mapLocationDescription = "Monastery";
            UpdateBackground("monastary_2");
            // Both flags must be absent, so the chalice cannot be found twice and is not offered
            // again after the nun mission.
            if (!actions.Contains(PirateAdventureAction.PortSpiceFreeNunMissionCompleted) && !actions.Contains(PirateAdventureAction.FoundSilverChalice))
            {
                GameBase.ptr.AudioManager.PlaySound(successSound);
                AddText("The graves are all dated from hundreds of years ago. One of the graves reads \"For my forbidden love\" and looking closer you see something glinting beneath the surface of the soil. No respecter of the dead, you rummage around to find a silver chalice!");
                AddAction(PirateAdventureAction.FoundSilverChalice);
            }
            else
            {
                AddText("The graves are all dated from hundreds of years ago.");
            }
            AddChoice("Continue", Buttons.A, new EventHandler(SkullIsland01Monastery));
        }

        /// <summary>
        /// Stakes are given only if neither the stakes nor the vampire fang are held; once the fang
        /// has been found, the search yields nothing.
        /// </summary>
        public void SkullIsland01MonasterySearch(Object sender, EventArgs args)
        {
            if (actions.Contains(PirateAdventureAction.FoundStakes) || actions.Contains(PirateAdventureAction.FoundVampireFang))
            {
                AddText("You search the monastery but find nothing of interest.");
            }
            else
            {
                // FoundStakes is the flag the second-floor landing checks to open the real east
                // wing.
                AddAction(PirateAdventureAction.FoundStakes);
                GameBase.ptr.AudioManager.PlaySound(successSound);
                AddText("You search the monastery and find a box of what appears to be wooden stakes buried in the ground near the entrance. What were the monks expecting here?");
            }
            AddChoice("Continue", Buttons.A, new EventHandler(SkullIsland01Monastery));
        }

        /// <summary>
        /// First floor of the tower; every entry removes the tower key and marks the tower as
        /// entered.
        /// </summary>
        public void SkullIsland21TowerFirstFloor(Object sender, EventArgs args)
        {
            AddMapPosition(0, 4);
            UpdateBackground("tower_inside_1");
            mapLocationDescription = "Tower";
            // Because SkullIslandEnteredTower is set here, the hut search afterwards refuses to
            // hand out a new key even though the key flag was removed.
            RemoveAction(PirateAdventureAction.FoundSkullIslandTowerKey);
            AddAction(PirateAdventureAction.SkullIslandEnteredTower);
            AddText("You are on the first floor of the mysterious tower. There are steps leading up.");
            AddChoice("Go up stairs", Buttons.Y, new EventHandler(SkullIsland20SecondFloor));
            AddChoice("Exit tower", Buttons.A, new EventHandler(SkullIsland22TowerEntrance));
        }

        /// <summary>
        /// Woodland hut; which version is shown depends only on whether the vampire kiss has
        /// already happened.
        /// </summary>
        public void SkullIsland41Woodland(Object sender, EventArgs args)
        {
            AddMapPosition(2, 4);
            character = PirateAdventureCharacter.Max;
            UpdateBackground("forest1");
            mapLocationDescription = "Wood";
            // After the kiss the girl is gone and the hut can be searched; before it, the only
            // action is speaking to her.
            if (actions.Contains(PirateAdventureAction.SkullIslandVampireKiss))
            {
                AddText("You are in a dense wood. There's a small hut here with a small fire burning in front of it.");
                AddChoice("Search hut", Buttons.Y, new EventHandler(SkullIsland41WoodlandSearchHut));
            }
            else
            {
                AddText("You are in a dense wood. There's a small hut here with a small fire burning in front of it. Standing by the hut is a girl wearing strange clothes. She's observing you with a keen interest...");
                AddChoice("Speak to girl", Buttons.Y, new EventHandler(SkullIsland41WoodlandSpeakToVampire));
            }
            AddChoice("South", Buttons.A, new EventHandler(SkullIsland42Woodland));
        }

        /// <summary>
        /// The key is given only if it is not held and the tower has not been entered.
        /// </summary>
        public void SkullIsland41WoodlandSearchHut(Object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.Max;
            UpdateBackground("forest1");
            mapLocationDescription = "Wood";
            // Once the tower has been entered, the key removed by the first-floor scene is never
            // handed out again.
            if (actions.Contains(PirateAdventureAction.FoundSkullIslandTowerKey) || actions.Contains(PirateAdventureAction.SkullIslandEnteredTower))
            {
                AddText("You search the hut but can find nothing of interest. Just a broom and a pumpkin.");
            }
            else
            {
                AddAction(PirateAdventureAction.FoundSkullIslandTowerKey);
                AddText("You search the hut and find a strange black key...");
                GameBase.ptr.AudioManager.PlaySound(successSound);
            }
            AddChoice("Continue", Buttons.A, new EventHandler(SkullIsland41Woodland));
        }

        /// <summary>
        /// The girl's offer: accepting costs a crew member and unlocks the hut search; declining
        /// changes nothing.
        /// </summary>
        public void SkullIsland41WoodlandSpeakToVampire(Object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.SkullIslandVampireGirl;
            PlayVoice("SkullIslandVampireGirl_opening");
            AddText("My friends in the tower have banished me. If you let me kiss one of your crew I will leave you the means to enter the tower and teach them a lesson! What do you say... ?");
            AddChoice("Decline offer", Buttons.X, new EventHandler(SkullIsland41WoodlandSpeakToVampireKissDecline));
            AddChoice("Accept offer", Buttons.B, new EventHandler(SkullIsland41WoodlandSpeakToVampireKissAccept));
        }

        /// <summary>
        /// Accepting sets the kiss flag, so the Woodland scene switches to the hut-search version
        /// when Continue returns there.
        /// </summary>
        public void SkullIsland41WoodlandSpeakToVampireKissAccept(Object sender, EventArgs args)
        {
            character = PirateAdventureCharacter.Max;
            AddAction(PirateAdventureAction.SkullIslandVampireKiss);
            // Removes one crew member through UpdatePlayerStats with -1, paired with the death
            // scream that follows.
            UpdatePlayerStats(PlayerStatType.Crew, -1);
            PlayDeathScream();
            PlayVoice(AudioPlayed.SheRemindsMeOfAnExGirlfriend);
            AddText("The strange woman selects a member of your crew and is soon in an embrace. After a while she releases him and he falls down dead, drained of blood! She then quickly disappears into the dark wood, leaving behind only the echo of laughter...");
            AddChoice("Continue", Buttons.A, new EventHandler(SkullIsland41Woodland));
        }

        /// <summary>
        /// Declining adds no flag, so returning to the woodland shows the girl and her offer again.
        /// </summary>
        public void SkullIsland41WoodlandSpeakToVampireKissDecline(Object sender, EventArgs args)
        {
            UpdateBackground("forest1");
            character = PirateAdventureCharacter.SkullIslandVampireGirl;
            PlayVoice("SkullIslandVampireGirl_ongoing");
            AddText("Suit yourself! But you may find yourself waiting at the door of that tower for a very long time...");
            AddChoice("Continue", Buttons.A, new EventHandler(SkullIsland41Woodland));
        }

        /// <summary>
        /// Woodland at (-2, 3), south of the monastery; it sets the werewolf encounter as the
        /// current battleEnemy.
        /// </summary>
        public void SkullIsland02Woodland(Object sender, EventArgs args)
        {
            AddMapPosition(-2, 3);
            // The text describes the werewolves as already dead, and this scene still sets
            // battleEnemy on every entry.
            battleEnemy = BattleEnemy.SkullIsland1Werewolves;
            UpdateBackground("forest1");
            mapLocationDescription = "Wood";
            AddText("You are in a wood, surrounded by the dead bodies of werewolves. There seems to be some kind of building to the north.");
            AddChoice("East", Buttons.B, new EventHandler(SkullIsland12Woodland));
            AddChoice("North", Buttons.Y, new EventHandler(SkullIsland01Monastery));
        }

    }
}
