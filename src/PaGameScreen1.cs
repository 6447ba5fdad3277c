/*
 * Scene handlers for the Port Scumm town and the Isle of the Amazonians, written as part of a
 * partial screen class. Each handler is an event callback that builds one scene: it may set a map
 * position, background, speaking character, location fields and voice, then adds narration with
 * AddText and registers button choices whose callbacks are other handlers here. Navigation is
 * therefore a graph of handlers linked through AddChoice. Progress lives in the shared actions
 * collection: handlers branch on actions.Contains and change it with AddAction and RemoveAction,
 * so a scene reached again can show different text and options. Gold and crew change through
 * UpdatePlayerStats.
 */
using System;
using Microsoft.Xna.Framework.Input;
using _Core;

namespace _Game
{
	partial class PaGameScreen
	{
		/// <summary>
		/// Tavern at map cell (1,1). The "man at bar" choice appears only once
		/// PortScummVisitedGovernorsMansion is in actions; the other three choices are always
		/// offered, each on its own button.
		/// </summary>
		public void PortScummTavern1(object sender, EventArgs args) {
			AddMapPosition (1, 1);

			// Character is set back to Max here because the burglar dialogue handlers set it to
			// PortScummBurglar, and each of them returns to this handler via Continue.
			character = PirateAdventureCharacter.Max;
			UpdateBackground ("tavern3");
			mapLocationDescription = "Tavern";
			PlayVoice (AudioPlayed.ThisIsMyKindOfPlace);
			AddText ("You are in the local tavern. There are many rough looking men in here, all drunk or trying their best to get that way.");
			AddChoice ("Leave for town square", Buttons.X, PortScummTownSquare);
			AddChoice ("Speak to man on his own", Buttons.B, PortScummTavern1SpeakToManOnHisOwn);
			if (actions.Contains (PirateAdventureAction.PortScummVisitedGovernorsMansion)) {
				AddChoice ("Speak to man at bar", Buttons.Y, PortScummTavern1SpeakToBurglar);
			}
			AddChoice ("Speak to old sea captain", Buttons.A, PortScummTavern1SpeakToOldCaptain);
		}

		/// <summary>
		/// Dialogue only. Continue re-runs PortScummTavern1, which rebuilds the whole tavern scene.
		/// </summary>
		public void PortScummTavern1SpeakToOldCaptain(object sender, EventArgs args)
		{
			character = PirateAdventureCharacter.Max;
			UpdateBackground ("tavern3");
			AddText ("The captain tells you he is no fan of the Crown authorities, but at least you know where you stand with them. The Eastern Trading Empire on the other hand...");
			AddChoice ("Continue", Buttons.A, PortScummTavern1);
		}

		/// <summary>
		/// The branches are tested in order, so an arrest at the mansion takes priority over having
		/// sold the plans: a player with both flags sees the arrest reply. The deal is offered only
		/// in the last branch, when neither flag is set.
		/// </summary>
		public void PortScummTavern1SpeakToBurglar(object sender, EventArgs args)
		{
			character = PirateAdventureCharacter.PortScummBurglar;

			if (actions.Contains (PirateAdventureAction.PortScummArrestedAtGovernorsMansion)) {
				PlayVoice ("PortScummBurglar_why_should_i_care");
				AddText ("So you they arrested you at the mansion? You got your gold, didn't you? Why should I care anymore?");
			
				AddChoice ("Continue", Buttons.A, PortScummTavern1);
			} else if (actions.Contains (PirateAdventureAction.PortScummGaveBurglarInformationAboutGovernorsMansion)) {
				AddText ("Much obliged! I can't wait to use this map to examine the \"architecture\" of the building, hehe");
				AddChoice ("Continue", Buttons.A, PortScummTavern1);
				PlayVoice ("PortScummBurglar_thanks");
			} else {
				// The 150 in this text is a separate literal from the amount passed to
				// UpdatePlayerStats in PortScummTavern1SpeakToBurglarAcceptMission, so both must
				// be changed together.
				AddText ("I hear you recently visited the mansion in Port Crown. I am interested in architecture, and would love to know the plans. How about sharing them for " + 150.ToString() + " gold?");
				AddChoice ("Decline his offer", Buttons.X, PortScummTavern1SpeakToBurglarDeclineMission);
				AddChoice ("Accept his offer", Buttons.B, PortScummTavern1SpeakToBurglarAcceptMission);
				PlayVoice ("PortScummBurglar_opening");
			}
		}

		/// <summary>
		/// Declining records nothing, so the same offer is shown again on the next conversation.
		/// </summary>
		public void PortScummTavern1SpeakToBurglarDeclineMission(object sender, EventArgs args)
		{
			character = PirateAdventureCharacter.PortScummBurglar;
			AddText ("You don't believe that I'm an architect? I don't believe you're a pirate, either! So there!");
			AddChoice ("Continue", Buttons.A, PortScummTavern1);
			PlayVoice ("PortScummBurglar_i_dont_believe_you");
		}

		/// <summary>
		/// Adding PortScummGaveBurglarInformationAboutGovernorsMansion sends later conversations to
		/// the thank-you branch of PortScummTavern1SpeakToBurglar, so the offer and its 150 gold do
		/// not reappear.
		/// </summary>
		public void PortScummTavern1SpeakToBurglarAcceptMission(object sender, EventArgs args)
		{
			character = PirateAdventureCharacter.PortScummBurglar;
			AddAction (PirateAdventureAction.PortScummGaveBurglarInformationAboutGovernorsMansion);
			UpdatePlayerStats (PlayerStatType.Gold, 150);
			AddText ("This sure is an interesting map... particularly these building entry points. I do enjoy being an architect!");
			AddChoice ("Continue", Buttons.A, PortScummTavern1);
			PlayVoice ("PortScummBurglar_interesting_map");
		}

		/// <summary>
		/// There are three states. With the completed flag, only the drunk line is shown. Otherwise
		/// the first visit (no InProgress flag) adds InProgress and gives the longer hint, and
		/// later visits give a shorter text. Item choices appear only when the matching Found flag
		/// is present, and Continue is added in every state.
		/// </summary>
		public void PortScummTavern1SpeakToManOnHisOwn(object sender, EventArgs args)
		{
			if (actions.Contains (PirateAdventureAction.PortScummBottleOfWineMissionCompleted)) {
				AddText ("The man is too drunk on wine to notice you.");
			} else {
				if (!actions.Contains (PirateAdventureAction.PortScummBottleOfWineMissionInProgress)) {
					AddAction (PirateAdventureAction.PortScummBottleOfWineMissionInProgress);
					AddText ("From what you can understand, the man is lamenting the loss of his ship which was grounded on a reef. He says he will give you the last known location of the ship in return for a fine bottle of wine. But you doubt you can buy anything \"fine\" in Port Scumm. Maybe somewhere else?");
				} else {
					AddText ("From what you can understand, the man is lamenting the loss of his ship which was grounded on a reef. He says he will give you a location in return for a fine bottle of wine.");
				}

				// Both bottle choices can appear together, on Y and B, which leaves A free for
				// Continue.
				if (actions.Contains (PirateAdventureAction.FoundBottleOfWine)) {
					AddChoice ("Give him bottle of wine", Buttons.Y, PortScummTavern1SpeakToManOnHisOwnGiveBottleOfWine);
				}

				if (actions.Contains (PirateAdventureAction.FoundBottleOfChampagne)) {
					AddChoice ("Give him bottle of champagne", Buttons.B, PortScummTavern1SpeakToManOnHisOwnGiveBottleOfChampagne);
				}


			}

			AddChoice ("Continue", Buttons.A, PortScummTavern1);

		}

		/// <summary>
		/// Completes the wine quest: it adds HideFoundBottleOfWine and ShipwreckReefDiscovered,
		/// adds the completed flag and removes InProgress. From then on
		/// PortScummTavern1SpeakToManOnHisOwn shows only the drunk text and offers neither bottle.
		/// </summary>
		public void PortScummTavern1SpeakToManOnHisOwnGiveBottleOfWine(object sender, EventArgs args)
		{
			AddAction (PirateAdventureAction.HideFoundBottleOfWine);
			AddAction (PirateAdventureAction.ShipwreckReefDiscovered);
			AddAction(PirateAdventureAction.PortScummBottleOfWineMissionCompleted);
			RemoveAction(PirateAdventureAction.PortScummBottleOfWineMissionInProgress);
			AddText ("After thanking you for the wine the man gives you a set of directions to his ship, which you note down carefully. Maybe you should head out to sea to see if you can find it?");
			GameBase.ptr.AudioManager.PlaySound (successSound);
			AddChoice ("Continue", Buttons.A, PortScummTavern1);
		}

		/// <summary>
		/// Continue returns to the conversation rather than to the tavern, so the player can still
		/// offer the wine. Nothing is consumed or recorded here.
		/// </summary>
		public void PortScummTavern1SpeakToManOnHisOwnGiveBottleOfChampagne(object sender, EventArgs args)
		{
			AddText ("The man sends a hard stare in your direction. He detests the French and will not accept champagne!");
			AddChoice ("Continue", Buttons.A, PortScummTavern1SpeakToManOnHisOwn);
		}
		
		/// <summary>
		/// Shops at (-1,1). The forest to the west at (-2,1) and the lookout tower to the south at
		/// (-1,0) match the coordinates used by those handlers.
		/// </summary>
		public void PortScummShops(object sender, EventArgs args) {
			AddMapPosition (-1, 1);

			UpdateBackground ("house_outside_1");
			mapLocationDescription = "Town";
			AddText ("You are in front of a row of shops, the kind of shops you would never expect to have seen in Port Crown. They are all selling illegal wares.");
			AddChoice ("Enter shop", Buttons.Y, PortScummShopsEnter);
			AddChoice ("East to town square", Buttons.B, PortScummTownSquare);
			AddChoice ("West to forest", Buttons.X, PortScummForest);
			AddChoice ("South to lookout tower", Buttons.A, PortScummLookoutTower);
		}

		/// <summary>
		/// Sets battleEnemy to PortScummBandits on every visit, while the narration treats the
		/// bandits as already beaten.
		/// </summary>
		public void PortScummForest(object sender, EventArgs args) {
			AddMapPosition (-2, 1);

			UpdateBackground ("forest4");
			mapLocationDescription = "Forest";
			battleEnemy = BattleEnemy.PortScummBandits;
			AddText ("You are in a forest clearing. There are slain bodies of bandits here, on the floor where you defeated them earlier.");
			AddChoice ("East to shops", Buttons.B, PortScummShops);
			AddChoice ("Search bodies", Buttons.A, PortScummForestSearchBandits);
		}

		public void PortScummForestSearchBandits(object sender, EventArgs args)
		{
			// The note can be found only once. The first search adds FoundNoteForPirateBay and
			// plays successSound, and every later search takes the empty branch.
			if (actions.Contains (PirateAdventureAction.FoundNoteForPirateBay)) {
				AddText ("You find nothing in the bodies of the men other than bits of fluff.");
			} else {
				AddAction (PirateAdventureAction.FoundNoteForPirateBay);
				GameBase.ptr.AudioManager.PlaySound (successSound);
				AddText ("You rifle through the pockets of the dead bandits and find a strange note. You don't understand the handwriting as it's written in reverse. A mirror might help?");
			}
			AddChoice ("Continue", Buttons.A, PortScummForest);

		}

		/// <summary>
		/// The sold-out text needs all three tools. If any tool is missing, the greeting is shown
		/// and each missing tool is offered only while PlayerCanAffordGold(50) holds. Example: a
		/// player who owns the spade but cannot afford 50 sees the greeting with only "Leave shop".
		/// </summary>
		public void PortScummShopsEnter(object sender, EventArgs args) {
			mapLocationDescription = "Town";
			UpdateBackground ("house_outside_1");
			if (actions.Contains (PirateAdventureAction.FoundSpade) && actions.Contains (PirateAdventureAction.FoundCrowbar) && actions.Contains (PirateAdventureAction.FoundAxe)) {
				AddText ("The shop keeper looks at you with his one good eye and says \"I don't have any more stock in at the moment. You've cleaned me out, you lovely man, you!\"");
			} else {

				AddText ("The shop keeper looks at you with his one good eye and asks \"Want to buy some quality goods? Let's see the hue of your gold...\"");
				// Affordability is checked for each item against the same 50, so with enough gold
				// for one item every missing item is still listed. After a purchase, the buy
				// handler returns here and the checks run again after its UpdatePlayerStats call.
				if (!actions.Contains (PirateAdventureAction.FoundSpade) && PlayerCanAffordGold(50)) {
					AddChoice("Buy spade for " + 50.ToString() + " gold", Buttons.X, PortScummShopsBuySpade);
				}
				if (!actions.Contains (PirateAdventureAction.FoundCrowbar) && PlayerCanAffordGold(50)) {
					AddChoice("Buy crowbar for " + 50.ToString() + " gold", Buttons.B, PortScummShopsBuyCrowbar);
				}
				if (!actions.Contains (PirateAdventureAction.FoundAxe) && PlayerCanAffordGold(50)) {
					AddChoice("Buy ax for " + 50.ToString() + " gold", Buttons.Y, PortScummShopsBuyAxe);
				}


			}
			AddChoice ("Leave shop", Buttons.A, PortScummShops);
		}

		/// <summary>
		/// Each buy handler adds the item's Found flag, which removes that item's choice from
		/// PortScummShopsEnter, and passes -50 gold. This price must match the 50 in the shop's
		/// offer text and affordability check.
		/// </summary>
		public void PortScummShopsBuySpade(object sender, EventArgs args)
		{
			AddText ("You buy the spade. What a fine spade it is!");
			AddAction(PirateAdventureAction.FoundSpade);
			UpdatePlayerStats (PlayerStatType.Gold, -50);

			AddChoice ("Continue", Buttons.A, PortScummShopsEnter);
		}

		/// <summary>
		/// Same pattern as PortScummShopsBuySpade, applied to the crowbar.
		/// </summary>
		public void PortScummShopsBuyCrowbar(object sender, EventArgs args)
		{
			AddText ("You buy the crowbar. What a fine crowbar it is!");
			AddAction(PirateAdventureAction.FoundCrowbar);
			UpdatePlayerStats (PlayerStatType.Gold, -50);
			AddChoice ("Continue", Buttons.A, PortScummShopsEnter);
		}

		public void PortScummShopsBuyAxe(object sender, EventArgs args)
		{
			AddText ("You buy the ax. What a fine ax it is!");
			AddAction(PirateAdventureAction.FoundAxe);
			UpdatePlayerStats (PlayerStatType.Gold, -50);
			AddChoice ("Continue", Buttons.A, PortScummShopsEnter);
		}
		/// <summary>
		/// Lookout tower at (-1,0), directly south of the shops; its only exit leads back north.
		/// </summary>
		public void PortScummLookoutTower(object sender, EventArgs args) {
			AddMapPosition (-1, 0);

			UpdateBackground ("fort3");
			PlayVoice ("ICanSeeMyHouseFromHere");
			AddText ("You are standing by the lookout tower. There are a couple of men at the top of the tower. However one of them is snoring and the other is picking his pocket. You can imagine this wouldn't be a difficult port to sneak up on from the sea.");
			AddChoice ("North to shops", Buttons.Y, PortScummShops);
		}


		/// <summary>
		/// Western market at (0,2). The tavern to the west at (-1,2) and the eastern market at
		/// (1,2) lie on the same row.
		/// </summary>
		public void PortScummMarket1(object sender, EventArgs args) {
			AddMapPosition (0, 2);

			UpdateBackground ("house_outside_1");
			mapLocationDescription = "Market";
			AddText ("You are at the western market.");
			AddChoice ("West to tavern", Buttons.X, PortScummTavern2);
			AddChoice ("East to market", Buttons.B, PortScummMarket2);
			AddChoice ("South to town square", Buttons.A, PortScummTownSquare);
		}


		public void PortScummMarket2(object sender, EventArgs args) {
			AddMapPosition (1, 2);

			UpdateBackground ("house_outside_1");
			AddText ("You are at the eastern market. There's a man here who looks even shadier that the usual inhabitants of this port, and that's really saying something.");
			AddChoice ("Go to western market", Buttons.X, PortScummMarket1);
			AddChoice ("Speak to man", Buttons.A, PortScummMarket2SpeakToMan);
		}

		public void PortScummMarket2SpeakToMan(object sender, EventArgs args)
		{
			// One test covers both reasons to refuse: already owning the lock pick and being
			// unable to afford 50 gold both lead to the disdain text.
			if (!actions.Contains (PirateAdventureAction.FoundLockpick) && PlayerCanAffordGold(50)) {
				AddText ("The man says \"You look like someone who would be interested in buying a lock pick for only " + 50.ToString() + " gold. Am I right?\"");
				AddChoice ("Buy lock pick", Buttons.Y, PortScummMarket2SpeakToManBuyLockpick);
			} else {
				AddText ("The man looks at you with disdain, clears his nose then turns away to look at something else.");
			}
			AddChoice ("Continue", Buttons.A, PortScummMarket2);
		}

		/// <summary>
		/// Continue returns to the conversation, which now finds FoundLockpick and shows the
		/// refusal, so the pick cannot be bought twice.
		/// </summary>
		public void PortScummMarket2SpeakToManBuyLockpick(object sender, EventArgs args)
		{
			AddText ("The man hands over a strange looking lock pick in return for your coins. \"This will unlock pretty much anything... in case you forget your keys, of course!\"");
			AddAction(PirateAdventureAction.FoundLockpick);
			UpdatePlayerStats (PlayerStatType.Gold, -50);
			AddChoice ("Continue", Buttons.A, PortScummMarket2SpeakToMan);
		}

		/// <summary>
		/// Tavern at (-1,2). The bar man's choice is hidden once the mugging mission is in progress
		/// or completed.
		/// </summary>
		public void PortScummTavern2(object sender, EventArgs args) {
			AddMapPosition (-1, 2);

			UpdateBackground ("tavern1");
			mapLocationDescription = "Tavern";
			AddText ("You are in the tavern. There are lots of unsavory characters here.");
			AddChoice ("West to gambling den", Buttons.X, PortScummGamblingDen);
			AddChoice ("East to market", Buttons.B, PortScummMarket1);
			if (!actions.Contains (PirateAdventureAction.PortScummMuggedMissionInProgress) && !actions.Contains (PirateAdventureAction.PortScummMuggedMissionCompleted)) {
				AddChoice ("Speak to man at bar", Buttons.A, PortScummTavern2SpeakToManAtBar);
			}
		}

		public void PortScummTavern2SpeakToManAtBar(object sender, EventArgs args)
		{
			AddText ("During conversation with a shifty looking man at the bar, he tells you of a guaranteed way to make lots of money. All you have to do is go to an alleyway near the harbor to discuss it with his friend.");
			AddChoice ("Accept offer", Buttons.B, PortScummTavern2SpeakToManAtBarAcceptMission);
			AddChoice ("Decline offer", Buttons.X, PortScummTavern2SpeakToManAtBarDeclineMission);
		}

		/// <summary>
		/// Adding PortScummMuggedMissionInProgress removes the bar man's choice from
		/// PortScummTavern2. The decline handler records nothing, so after declining the choice is
		/// still offered.
		/// </summary>
		public void PortScummTavern2SpeakToManAtBarAcceptMission(object sender, EventArgs args)
		{
			AddAction(PirateAdventureAction.PortScummMuggedMissionInProgress);
			AddText ("You agree to meet up with this man's friend at the harbor. It sounds like you are going to be rich at last!");
			AddChoice ("Continue", Buttons.A, PortScummTavern2);
		}

		public void PortScummTavern2SpeakToManAtBarDeclineMission(object sender, EventArgs args)
		{
			AddText ("Something doesn't seem quite right about this offer. If something seems too good to be true, it probably is...");
			AddChoice ("Continue", Buttons.A, PortScummTavern2);
		}

		/// <summary>
		/// Sets gameLocation to Max on arrival; PortScummGamblingDenPlayBlackJack sets it to
		/// PortScummGamblingDen just before a game starts.
		/// </summary>
		public void PortScummGamblingDen(object sender, EventArgs args) {
			AddMapPosition (-2, 2);

			UpdateBackground ("tavern3");
			gameLocation = PirateAdventureLocation.Max;
			AddText ("You are in the gambling den. The smell of the people gambling is joined by the smell of lots of filthy animals, making it an affront to the nostrils.");
			AddChoice ("East to tavern", Buttons.B, PortScummTavern2);
			AddChoice ("Play blackjack", Buttons.A, PortScummGamblingDenPlayBlackJack);
		}

		/// <summary>
		/// Adds no text or choices. The scene passes to a new PaGameScreenBlackjack, pushed with
		/// GameBase.ptr.AddScreen and built with a reference to this screen.
		/// </summary>
		public void PortScummGamblingDenPlayBlackJack(object sender, EventArgs args)
		{
			gameLocation = PirateAdventureLocation.PortScummGamblingDen;
			GameBase.ptr.AddScreen (new PaGameScreenBlackjack(this, true, 1));
		}

		/// <summary>
		/// Arrival handler, re-entered by its own intro and by every gift reply. When
		/// Purchase.CanPlayerBuyGame is true for the active player index, the entry quest is marked
		/// completed at once, which skips the gift gate. The first call only adds
		/// IsleOfTheAmazoniansVisitedBefore and shows the intro, whose Continue calls this handler
		/// again to reach the else branch.
		/// </summary>
		public void IsleOfTheAmazoniansStart(object sender, EventArgs args) {
			if (Purchase.CanPlayerBuyGame(GameBase.ptr.InputState.ActivePlayerIndex())) {
				AddAction (PirateAdventureAction.IsleOfTheAmazoniansGainEntryToIslandMissionCompleted);
			}

			UpdateBackground ("harbor3");
			mapLocationDescription = "Harbor";
			character = PirateAdventureCharacter.Max;

			if (!actions.Contains (PirateAdventureAction.IsleOfTheAmazoniansVisitedBefore)) {
				AddAction (PirateAdventureAction.IsleOfTheAmazoniansVisitedBefore);
				AddText ("You have arrived at the Isle of the Amazonians. This is an independent republic of proud and noble warrior women. Men are viewed as slaves or playthings, and do not have equal status to women. You will need to keep an eye on your crew, as this place is popular amongst men who have been at sea for a long time!");
				AddChoice ("Continue", Buttons.A, IsleOfTheAmazoniansStart);

			} else {


				// Location, ocean map location, map and position (0,0) are set only on the pass
				// after the intro, so the intro screen leaves them unchanged.
				gameLocation = PirateAdventureLocation.IsleOfTheAmazonians;
				oceanMapLocation = PirateAdventureLocation.IsleOfTheAmazonians;
				map = PirateAdventureMap.IsleOfTheAmazonians;
				AddMapPosition (0, 0);

				if (actions.Contains (PirateAdventureAction.IsleOfTheAmazoniansGainEntryToIslandMissionCompleted)) {
					AddText ("You are at the main landing area for the Isle of the Amazonians. Various guards, all female and scantily clad, eye you suspiciously...");
					AddChoice ("East along harbor", Buttons.B, IsleOfTheAmazoniansHarbour2);
					AddChoice ("North along harbor", Buttons.Y, IsleOfTheAmazoniansHarbour1);
					AddChoice ("Set sail!", Buttons.A, IsleOfTheAmazoniansReturnToShip);
				} else {
					// The gatekeeper replaces Max, who was set above, as the speaking character.
					character = PirateAdventureCharacter.IsleOfTheAmazoniansAmazonGainEntry;
					AddAction (PirateAdventureAction.IsleOfTheAmazoniansGainEntryToIslandMissionInProgress);
					PlayVoice ("AmazonGainEntry_opening");
					AddText ("So you wish to gain entry to our kingdom? You must offer us a gift to gain entry. It must be something a man will not wear... which is pleasing to the eye of a woman.");

					// Gifts share three buttons in pairs, and the first item of a pair wins when
					// both are held: B is dress else bag, X is perfume else bracelet, Y is hat
					// else shoes. Perfume and hat also need their Hide flag to be absent, so after
					// one refused offer the slot falls to the bracelet or shoes. Example: holding
					// perfume and bracelet, X offers perfume first and the bracelet on the next
					// pass.
					if (actions.Contains (PirateAdventureAction.FoundDressOfManyColours)) {
						AddChoice ("Offer dress", Buttons.B, IsleOfTheAmazoniansStartOfferDress);
					} else if (actions.Contains (PirateAdventureAction.FoundSnakeskinBag)) {
						AddChoice ("Offer bag", Buttons.B, IsleOfTheAmazoniansStartSnakeskinBag);
					} 
					if (actions.Contains (PirateAdventureAction.FoundPerfume) && !actions.Contains (PirateAdventureAction.HideFoundPerfume)) {
						AddChoice ("Offer perfume", Buttons.X, IsleOfTheAmazoniansStartOfferPerfume);
					} else if (actions.Contains (PirateAdventureAction.FoundGoldenBracelet)) {
						AddChoice ("Offer bracelet", Buttons.X, IsleOfTheAmazoniansStartOfferBracelet);
					}
					if (actions.Contains (PirateAdventureAction.FoundWomansHat) && !actions.Contains (PirateAdventureAction.HideFoundWomansHat)) {
						AddChoice ("Offer hat", Buttons.Y, IsleOfTheAmazoniansStartOfferWomansHat);
					} else if (actions.Contains (PirateAdventureAction.FoundFineShoes)) {
						AddChoice ("Offer shoes", Buttons.Y, IsleOfTheAmazoniansStartOfferFineShoes);
					}
					// Setting sail is offered whatever gifts are held, so the player can leave
					// without getting past the gate.
					AddChoice ("Set sail", Buttons.A, OceanMap);
				}
			}
		}

		/// <summary>
		/// Sets both location fields before the crew check; Continue then goes to OceanMap.
		/// </summary>
		public void IsleOfTheAmazoniansReturnToShip(object sender, EventArgs args) {
			character = PirateAdventureCharacter.Max;
			gameLocation = PirateAdventureLocation.IsleOfTheAmazonians;
			oceanMapLocation = PirateAdventureLocation.IsleOfTheAmazonians;

			// With playerStats[1] at 5 or less, numMenStayed is 0 and no one is lost; above that,
			// the count comes from GameBase.ptr.Rand.GetInt(3). Example: at playerStats[1] = 6 a
			// count is drawn. A result of 0 gives the all-present text, 1 gives the singular text
			// with -1 crew, and any other value gives the plural text with that count passed
			// negated to UpdatePlayerStats.
			int numMenStayed = playerStats[1] > 5 ? GameBase.ptr.Rand.GetInt (3) : 0; // Risk of men being snatched away on this island
			if (0 == numMenStayed) {
				AddText ("You do a head count and are pleased to find that all your crew are accounted for before you head out to sea...");
			} else if (1 == numMenStayed) {
				AddText ("You do a head count and find that 1 of your crew is missing! He must have deserted to live on the Isle of the Amazonians. Ah well, you can hardly blame him...");
				UpdatePlayerStats (PlayerStatType.Crew, -1);
			} else {
				AddText ("You do a head count and find that " + numMenStayed.ToString() + " of your crew are missing! They must have deserted to live on the Isle of the Amazonians. Ah well, you can hardly blame them...");
				UpdatePlayerStats (PlayerStatType.Crew, -numMenStayed);
			}

			AddChoice ("Continue", Buttons.A, OceanMap);

		}

		/// <summary>
		/// This is the only gift that succeeds. It marks the entry quest completed, removes
		/// InProgress and the dress, and Continue returns to IsleOfTheAmazoniansStart, which then
		/// shows the harbor exits.
		/// </summary>
		public void IsleOfTheAmazoniansStartOfferDress(object sender, EventArgs args) {
			character = PirateAdventureCharacter.IsleOfTheAmazoniansAmazonGainEntry;
			AddAction (PirateAdventureAction.IsleOfTheAmazoniansGainEntryToIslandMissionCompleted);
			RemoveAction (PirateAdventureAction.IsleOfTheAmazoniansGainEntryToIslandMissionInProgress);
			RemoveAction (PirateAdventureAction.FoundDressOfManyColours);
			PlayVoice ("AmazonGainEntry_success");
			AddText ("You have a keen eye for clothes, particularly for the male of the species. You are granted access to our kingdom in return. Beware though, many men who come here cannot bring themselves to leave...");
			AddChoice ("Continue", Buttons.A, IsleOfTheAmazoniansStart);
		}

		/// <summary>
		/// The bag, shoes and bracelet handlers add no flags, so those items stay on offer; each
		/// returns to the gate through IsleOfTheAmazoniansStart.
		/// </summary>
		public void IsleOfTheAmazoniansStartSnakeskinBag(object sender, EventArgs args) {
			character = PirateAdventureCharacter.IsleOfTheAmazoniansAmazonGainEntry;
			PlayVoice ("AmazonGainEntry_bag");
			AddText ("A lovely bag, no doubt. But it isn't worthy enough to grant you entry to our island.");
			AddChoice ("Continue", Buttons.A, IsleOfTheAmazoniansStart);
		}

		public void IsleOfTheAmazoniansStartOfferFineShoes(object sender, EventArgs args) {
			character = PirateAdventureCharacter.IsleOfTheAmazoniansAmazonGainEntry;
			PlayVoice ("AmazonGainEntry_shoes");
			AddText ("These shoes are indeed beautiful to look at... by I am afraid they are insufficient as a gift.");
			AddChoice ("Continue", Buttons.A, IsleOfTheAmazoniansStart);
		}

		/// <summary>
		/// Adding HideFoundWomansHat removes the hat from the gate's Y slot, so the shoes, if held,
		/// are offered there on the next pass.
		/// </summary>
		public void IsleOfTheAmazoniansStartOfferWomansHat(object sender, EventArgs args) {
			AddAction (PirateAdventureAction.HideFoundWomansHat);
			character = PirateAdventureCharacter.IsleOfTheAmazoniansAmazonGainEntry;
			PlayVoice ("AmazonGainEntry_hat");
			AddText ("A hat? Are you suggesting that we Amazonians fear the sun or need hide our faces? This will not do!");
			AddChoice ("Continue", Buttons.A, IsleOfTheAmazoniansStart);
		}

		public void IsleOfTheAmazoniansStartOfferBracelet(object sender, EventArgs args) {
			PlayVoice ("AmazonGainEntry_bracelet");
			character = PirateAdventureCharacter.IsleOfTheAmazoniansAmazonGainEntry;
			AddText ("A bracelet made of fine gold. This will indeed make a young girl happy, but you must offer something more substantial.");
			AddChoice ("Continue", Buttons.A, IsleOfTheAmazoniansStart);
		}

		/// <summary>
		/// Adding HideFoundPerfume frees the X slot for the bracelet in the same way.
		/// </summary>
		public void IsleOfTheAmazoniansStartOfferPerfume(object sender, EventArgs args) {
			character = PirateAdventureCharacter.IsleOfTheAmazoniansAmazonGainEntry;
			PlayVoice ("AmazonGainEntry_perfume");
			AddAction (PirateAdventureAction.HideFoundPerfume);
			AddText ("Perfume... are you trying to imply that all women smell bad? We feel insulted by your gift!");
			AddChoice ("Continue", Buttons.A, IsleOfTheAmazoniansStart);
		}

		/// <summary>
		/// Eastern harbor at (1,0), between the landing at (0,0) and the lagoon at (2,0).
		/// gameLocation becomes Max here, while the landing handler sets it to IsleOfTheAmazonians.
		/// </summary>
		public void IsleOfTheAmazoniansHarbour2(object sender, EventArgs args) {
			AddMapPosition (1, 0);
			gameLocation = PirateAdventureLocation.Max;
			character = PirateAdventureCharacter.Max;
			mapLocationDescription = "Harbor";
			UpdateBackground ("harbor3");
			AddText ("The are at the eastern part of the harbor. A tall tower with a light on top of it sweeps the harbor. This can be seen by all nearby ships.");
			AddChoice ("West toward ship", Buttons.X, IsleOfTheAmazoniansStart);
			AddChoice ("East to lagoon", Buttons.B, IsleOfTheAmazoniansSecludedLagoon);
			AddChoice ("North to city entrance", Buttons.Y, IsleOfTheAmazoniansCityEntrance);
		}

		/// <summary>
		/// The girl is present until IsleOfTheAmazoniansAmazon1MissionCompleted is set; after that
		/// the scene offers the bikini choices instead. The way back west is offered in both
		/// states.
		/// </summary>
		public void IsleOfTheAmazoniansSecludedLagoon(object sender, EventArgs args) {
			AddMapPosition (2, 0);
			character = PirateAdventureCharacter.Max;
			mapLocationDescription = "Lagoon";
			UpdateBackground ("jungle_waterfall_3");
			if (!actions.Contains (PirateAdventureAction.IsleOfTheAmazoniansAmazon1MissionCompleted)) {
				PlayVoice (AudioPlayed.WhyHelloThere);
				AddText ("You are at a secluded lagoon on a beautiful sandy beach. There's a young girl bathing here in the lagoon.");
				AddChoice ("Speak to girl", Buttons.A, IsleOfTheAmazoniansSecludedLagoonSpeakToGirl);
			} else {
				AddText ("You are at a secluded lagoon on a beautiful sandy beach. Although the lagoon is empty someone has left a bikini in front of the lagoon.");
				AddChoice ("Examine bikini", Buttons.B, IsleOfTheAmazoniansSecludedLagoonBikiniExamine);
				AddChoice ("Take bikini", Buttons.A, IsleOfTheAmazoniansSecludedLagoonBikiniTake);
			}
			AddChoice ("West to harbor", Buttons.X, IsleOfTheAmazoniansHarbour2);

		}

		/// <summary>
		/// The first conversation adds the InProgress flag and the request; later conversations
		/// replay the ongoing line. The helmet choice depends only on FoundConquistadorsHelmet, so
		/// it can appear even in the first conversation.
		/// </summary>
		public void IsleOfTheAmazoniansSecludedLagoonSpeakToGirl(object sender, EventArgs args) {
			character = PirateAdventureCharacter.PortSpiceNunNaked;
			if (actions.Contains (PirateAdventureAction.IsleOfTheAmazoniansAmazon1MissionInProgress)) {
				AddText ("Oh that wonderful Spanish man... will I ever set my eyes on him again?");
				PlayVoice ("Amazon1_ongoing");
			} else {
				PlayVoice ("Amazon1_opening");
				AddAction (PirateAdventureAction.IsleOfTheAmazoniansAmazon1MissionInProgress);
				AddText ("Kind sir, if you bring me of gift to remind me of my trip to Spain I will furnish you with something you may desire...");
			}
			if (actions.Contains (PirateAdventureAction.FoundConquistadorsHelmet)) {
				AddChoice ("Give helmet to girl", Buttons.Y, IsleOfTheAmazoniansSecludedLagoonSpeakToGirlSuccess);
			}
			AddChoice ("Continue", Buttons.X, IsleOfTheAmazoniansSecludedLagoon);
		}

		/// <summary>
		/// Marks the quest completed, grants FoundAmazonIslandCombination1, and removes the helmet
		/// and InProgress flags. Returning to the lagoon then shows the empty-lagoon branch.
		/// </summary>
		public void IsleOfTheAmazoniansSecludedLagoonSpeakToGirlSuccess(object sender, EventArgs args) {
			character = PirateAdventureCharacter.PortSpiceNunNaked;
			PlayVoice ("Amazon1_success");
			AddAction (PirateAdventureAction.IsleOfTheAmazoniansAmazon1MissionCompleted);
			AddAction (PirateAdventureAction.FoundAmazonIslandCombination1);
			RemoveAction (PirateAdventureAction.IsleOfTheAmazoniansAmazon1MissionInProgress);
			RemoveAction (PirateAdventureAction.FoundConquistadorsHelmet);
			AddText ("Oh thank you, kind sir. I do love Spanish men, and what big helmets they had! As a reward please take the first part of the temple safe combination. She leaps from the water and rushes off...");
			AddChoice ("Continue", Buttons.X, IsleOfTheAmazoniansSecludedLagoon);
		}


	}
}
