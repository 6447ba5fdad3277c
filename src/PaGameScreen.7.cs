/*
 * Builds each location and dialogue step of Monster Island, plus the entry to Shipwreck Reef and
 * the first warship rooms, as event handlers that write text and register further handlers as
 * choices. A location handler usually sets the map position, background and location label, then
 * writes text and adds choices whose callbacks are other handlers, so the player's button presses
 * walk a graph of methods. Progress lives in the shared actions set: handlers read it on entry to
 * pick text and exits, and small action handlers add or remove flags and then offer "Continue"
 * back to the location. Because the location handler runs again after that, the new flags take
 * effect at once, such as an opened path or a spent item.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using _Core;

namespace _Game
{
	/// <summary>
	/// Handles all the game's UI and logic.
	/// </summary>
	internal partial class PaGameScreen : GameScreen
	{
		/// <summary>
		/// Top of the shown volcano route. MonsterIsland51Volcano links here only after
		/// MonsterIslandChoppedDownTree is set, so in the shown code the tree bridge gates this
		/// square.
		/// </summary>
		public void MonsterIsland50VolcanoSummit2(object sender, EventArgs args)
		{
			// In the MonsterIsland handlers here, the digits in the name match this position: the
			// first digit minus 2 gives x, and 4 minus the second digit gives y. For example, 21
			// gives (0, 3) and 54 gives (3, 0). North raises y and East raises x, so 02 (-2, 2)
			// goes North to 01 (-2, 3).
			AddMapPosition(3, 4);
			UpdateBackground("volcano1");
			mapLocationDescription =  "Volcano";
			AddText("You on the steep slopes of the volcano. It's getting rather hot now...");
			AddChoice("Head up to summit", Buttons.Y, MonsterIsland40VolcanoSummit1);
			AddChoice("Descend volcano", Buttons.A, MonsterIsland51Volcano);
		}

		/// <summary>
		/// Monkey square with three states: fed monkeys open the East exit, unfed monkeys with
		/// bananas in hand offer the gift, and unfed monkeys without bananas send East into the
		/// attack scene.
		/// </summary>
		public void MonsterIsland01JungleMonkeys(object sender, EventArgs args)
		{
			AddMapPosition(-2, 3);
			UpdateBackground("jungle1");
			mapLocationDescription =  "Jungle";
			// The fed check comes first, so once the monkeys are fed the East exit stays open
			// whatever banana flag is held.
			if (actions.Contains(PirateAdventureAction.MonsterIslandGaveBananasToMonkeys))
			{
				AddText("You are at the edge of the dense jungle, which gradually gives way to scrubland to the east. There are lots of monkeys contentedly eating bananas.");
				AddChoice("East", Buttons.B, MonsterIsland11Scrubland);
			}
			else 
			{
				AddText("You are at the edge of the dense jungle, which gradually gives way to scrubland to the east. There are lots of monkeys here. They seem quite agitated for some reason...");
				// The B button carries the gift instead of East while bananas are held. Without
				// them, East only plays the attack scene, which loops back here, so the way east
				// stays shut until the bananas are given.
				if (actions.Contains(PirateAdventureAction.FoundBananas))
				{
					AddChoice("Give bananas to monkeys", Buttons.B, MonsterIsland01JungleMonkeysGiveBananasToMonkeys);
				}
				else
				{
					AddChoice("East", Buttons.B, MonsterIsland01JungleMonkeysAttack);
				}
			}
			// South is added in every branch, so this square can always be left to the south.
			AddChoice("South", Buttons.A, MonsterIsland02Jungle);
		}

		/// <summary>
		/// Changes no flags. Its only exit re-enters the monkey square, so the player ends up where
		/// they started.
		/// </summary>
		public void MonsterIsland01JungleMonkeysAttack(object sender, EventArgs args)
		{
			PlayVoice(AudioPlayed.IHateThoseDamnMonkeys);
			AddText("As you and your crew begin proceeding on your way hundreds of monkeys leap from the trees and begin attacking you. You stagger back, humiliated. The monkeys appear to be crazed with hunger.");
			AddChoice("Continue", Buttons.A, MonsterIsland01JungleMonkeys);
		}

		public void MonsterIsland01JungleMonkeysGiveBananasToMonkeys(object sender, EventArgs args)
		{
			// Sets the fed flag before spending the bananas. Removing FoundBananas also makes
			// MonsterIsland54JungleBananas offer "Gather bananas" again, since that choice is
			// shown only while the flag is absent.
			AddAction(PirateAdventureAction.MonsterIslandGaveBananasToMonkeys);
			RemoveAction(PirateAdventureAction.FoundBananas);
			AddText("You begin throwing your bananas around, much to the delight of the monkeys. They all jump out of the trees and gather up the food appreciatively.");
			// Re-entering the square lets its fed branch run, which now shows the open East exit.
			AddChoice("Continue", Buttons.A, MonsterIsland01JungleMonkeys);
		}

		public void MonsterIsland11Scrubland(object sender, EventArgs args)
		{
			AddMapPosition(-1, 3);
			mapLocationDescription =  "Scrub";
			UpdateBackground("scrub2");
			AddText("You are in an area of scrubland. It looks as though someone has been felling trees and reducing the size of the jungle on the island.");
			AddChoice("West into jungle", Buttons.X, MonsterIsland01JungleMonkeys);
			AddChoice("North along scrubland", Buttons.Y, MonsterIsland10Scrubland);
		}

		/// <summary>
		/// Boulder square at (0, 3). Its north exit depends on flags: it is open after the blast,
		/// it shows a blast option while the gunpowder barrel is held, and otherwise there is no
		/// north exit.
		/// </summary>
		public void MonsterIsland21ScrublandBoulder(object sender, EventArgs args)
		{
			AddMapPosition(0, 3);
			mapLocationDescription =  "Scrub";
			// The destroyed check runs before the gunpowder check, so after the blast the path
			// stays open even though the barrel flag has been removed.
			if (actions.Contains(PirateAdventureAction.MonsterIslandDestroyedBoulder))
			{
				UpdateBackground("scrub1");
				AddText("You are in an area of scrubland, just north of the jungle. There's are rock fragments all over the ground where you destroyed the boulder.");
				AddChoice("North along path", Buttons.Y, MonsterIsland20Scrubland);
			}
			else if (actions.Contains(PirateAdventureAction.FoundGunpowderBarrel))
			{
				UpdateBackground("boulder");
				AddText("You are in an area of scrubland, just north of the jungle. There's a huge boulder here blocking your way to the north. You will need to find a way to blast past it...");
				AddChoice("Blow up boulder", Buttons.Y, MonsterIsland21ScrublandBoulderBlowUp);
			}
			else
			{
				UpdateBackground("boulder");
				AddText("You are in an area of scrubland, just north of the jungle. There's a huge boulder here blocking your way to the north. You will need to find a way past it...");
			}
			AddChoice("South into jungle", Buttons.A, MonsterIsland22Jungle);
		}

		public void MonsterIsland21ScrublandBoulderBlowUp(object sender, EventArgs args)
		{
			// Marks the boulder destroyed and spends the barrel in one step. Re-entering through
			// Continue then takes the first branch of the boulder square.
			AddAction(PirateAdventureAction.MonsterIslandDestroyedBoulder);
			RemoveAction(PirateAdventureAction.FoundGunpowderBarrel);
			// Plays a sound effect through the shared audio manager rather than a voice line
			// through PlayVoice.
			GameBase.ptr.AudioManager.PlaySound(explosionSound);
			AddText("Boom! You feel a rush of dizzy excitement as the gunpowder barrel explodes to shatter the boulder. Isn't blowing stuff up just marvelous!?");
			AddChoice("Continue", Buttons.A, MonsterIsland21ScrublandBoulder);
		}

		/// <summary>
		/// Lake square at (1, 3). Once the pearl mission is complete it acts as a path to the
		/// volcano to the East; until then it opens the mermaid conversation. North is offered in
		/// both cases.
		/// </summary>
		public void MonsterIsland31ScrublandMermaid(object sender, EventArgs args)
		{
			AddMapPosition(1, 3);
			mapLocationDescription =  "Lake";
			UpdateBackground("lake");
			// Each visit sets the character back to PirateAdventureCharacter.Max. Every
			// conversation handler below sets it to the mermaid, so the value changes as the
			// player enters and leaves the dialogue.
			character = PirateAdventureCharacter.Max;
			if (actions.Contains(PirateAdventureAction.MonsterIslandGivePearlToMermaidMissionCompleted))
			{
				AddText("There is a lake here, with the volcano to the east.");
				AddChoice("East", Buttons.B, MonsterIsland41Volcano);
			}
			else
			{
				// The voice line plays only while the mission is unfinished, that is, on each
				// visit where the mermaid is present.
				PlayVoice(AudioPlayed.SheLooksABitFishyToMe);
				AddText("You are in a clearing. There is a lake here. A mermaid is splashing around in the lake...");
				AddChoice("Speak to mermaid", Buttons.A, MonsterIsland31ScrublandMermaidConverseStart);
			}
			AddChoice("North", Buttons.Y, MonsterIsland30Scrubland);
		}

		/// <summary>
		/// Hub of the mermaid dialogue. The "What" and "Why" replies both return here, while "Bye"
		/// and a successful offer return to the lake square.
		/// </summary>
		public void MonsterIsland31ScrublandMermaidConverseStart(object sender, EventArgs args)
		{
			character = PirateAdventureCharacter.MonsterIslandMermaid;
			PlayVoice("MonsterIslandMermaid_opening");
			AddText("Hello there, big boy. I have been splashing around in this lake for quite a while and I'm getting rather bored. If you want to pass, you must offer me something to cheer me up.");
			AddChoice("What do you want?", Buttons.X, MonsterIsland31ScrublandMermaidConverseWhatDoYouWant);
			// The pearl offer depends only on FoundGiantPearl, not on the in-progress flag. A
			// player holding the pearl can hand it over without first asking what she wants.
			if (actions.Contains(PirateAdventureAction.FoundGiantPearl))
			{
				AddChoice("Here, have this giant pearl", Buttons.B, MonsterIsland31ScrublandMermaidConverseOfferPearl);
			}
			AddChoice("Why something?", Buttons.Y, MonsterIsland31ScrublandMermaidConverseWhyDoYouWantSomething);
			AddChoice("Bye", Buttons.A, MonsterIsland31ScrublandMermaidConverseBye);
		}

		public void MonsterIsland31ScrublandMermaidConverseWhyDoYouWantSomething(object sender, EventArgs args)
		{
			character = PirateAdventureCharacter.MonsterIslandMermaid;
			AddText("Why do I want something? I am a girl, silly. I take pleasure in watching men run around doing my bidding...");
			PlayVoice("MonsterIslandMermaid_why");
			AddChoice("Ok", Buttons.A, MonsterIsland31ScrublandMermaidConverseStart);
		}

		public void MonsterIsland31ScrublandMermaidConverseWhatDoYouWant(object sender, EventArgs args)
		{
			character = PirateAdventureCharacter.MonsterIslandMermaid;
			// Asking marks the mission as in progress. The flag is added on every ask, and the
			// completion handler removes it.
			AddAction(PirateAdventureAction.MonsterIslandGivePearlToMermaidMissionInProgress);
			PlayVoice("MonsterIslandMermaid_meaning");
			AddText("You must bring me a treasure of the deep. I like to play with big things, if you get my meaning.");
			AddChoice("Ok", Buttons.A, MonsterIsland31ScrublandMermaidConverseStart);
		}

		public void MonsterIsland31ScrublandMermaidConverseBye(object sender, EventArgs args)
		{
			character = PirateAdventureCharacter.MonsterIslandMermaid;
			PlayVoice("MonsterIslandMermaid_ongoing");
			AddText("Suit yourself! But you can't pass unless you bring me what I want...");
			AddChoice("Ok", Buttons.A, MonsterIsland31ScrublandMermaid);
		}

		public void MonsterIsland31ScrublandMermaidConverseOfferPearl(object sender, EventArgs args)
		{
			PlayVoice("MonsterIslandMermaid_success");
			character = PirateAdventureCharacter.MonsterIslandMermaid;
			// Completion swaps the in-progress flag for the completed flag and spends the pearl.
			// On the next visit the lake square takes its first branch, with the East exit and no
			// mermaid.
			AddAction(PirateAdventureAction.MonsterIslandGivePearlToMermaidMissionCompleted);
			RemoveAction(PirateAdventureAction.MonsterIslandGivePearlToMermaidMissionInProgress);
			RemoveAction(PirateAdventureAction.FoundGiantPearl);
			AddText("Ooh this giant pearl looks lovely. I think you are lovely as well... in a non-physical way. You may pass...");
			AddChoice("Ok", Buttons.A, MonsterIsland31ScrublandMermaid);
		}

		/// <summary>
		/// Volcano base at (2, 3). It hands out a mortis flower on the first visit, unless the
		/// voodoo charm mission is already complete.
		/// </summary>
		public void MonsterIsland41Volcano(object sender, EventArgs args)
		{
			AddMapPosition(2, 3);
			mapLocationDescription =  "Volcano";
			UpdateBackground("volcano1");
			// Both conditions must hold before the flower is given. For example, on a first visit
			// with the charm mission unfinished, the flag is added and the success sound plays;
			// any later visit, or a visit after the mission is complete, shows the plain text.
			if (!actions.Contains(PirateAdventureAction.FoundMortisFlower4) &&
				!actions.Contains(PirateAdventureAction.PortSpiceCreateVoodooCharmMissionCompleted))
			{
				AddAction(PirateAdventureAction.FoundMortisFlower4);
				GameBase.ptr.AudioManager.PlaySound(successSound);
				AddText("You are at the base of the volcano. The ground is covered in a light covering of ash. You can feel the heat from the volcano from here. You see a mortis flower growing here, which you decide to keep.");
			}
			else
			{
				AddText("You are at the base of the volcano. The ground is covered in a light covering of ash. You can feel the heat from the volcano from here.");
			}
			AddChoice("West to lake", Buttons.X, MonsterIsland31ScrublandMermaid);
			AddChoice("East towards volcano", Buttons.B, MonsterIsland51Volcano);
		}

		/// <summary>
		/// Lava square at (3, 3). Its Y choice changes with progress: it ascends once the tree is
		/// down, it offers chopping while an axe is held, and otherwise it leads to the
		/// blocked-lava message.
		/// </summary>
		public void MonsterIsland51Volcano(object sender, EventArgs args)
		{
			AddMapPosition(3, 3);
			UpdateBackground("volcano1");
			mapLocationDescription =  "Volcano";
			// The chopped check comes first, so once the bridge exists the axe no longer matters
			// here.
			if (actions.Contains(PirateAdventureAction.MonsterIslandChoppedDownTree))
			{
				AddText("You are at the base of the volcano on Monster island. Lava meanders its way slowly but threateningly down the slope. There's a log crossing one of the lava flows, making a convenient bridge.");
				AddChoice("Ascend volcano", Buttons.Y, MonsterIsland50VolcanoSummit2);
			}
			else if (actions.Contains(PirateAdventureAction.FoundAxe))
			{
				AddText("You are at the base of the volcano on Monster island. Lava meanders its way slowly but threateningly down the slope. There's a single tall tree next to one of the lava flows.");
				AddChoice("Chop down tree", Buttons.Y, MonsterIsland51VolcanoChopTree);
			}
			else 
			{
				AddText("You are at the base of the volcano on Monster island. Lava meanders its way slowly but threateningly down the slope. There's a single tall tree next to one of the lava flows.");
				// This "Ascend" choice points at the refusal scene, not at the summit. The label
				// matches the open route but only loops back here.
				AddChoice("Ascend volcano", Buttons.Y, MonsterIsland51VolcanoCannotPassLava);
			}
			AddChoice("West", Buttons.X, MonsterIsland41Volcano);
		}

		public void MonsterIsland51VolcanoChopTree(object sender, EventArgs args)
		{
			UpdateBackground("volcano1");
			// Adds the chopped flag and HideFoundAxe. FoundAxe itself is left in the set, and the
			// chopped check in MonsterIsland51Volcano takes priority over it.
			AddAction(PirateAdventureAction.MonsterIslandChoppedDownTree);
			AddAction(PirateAdventureAction.HideFoundAxe);
			GameBase.ptr.AudioManager.PlaySound(treeFallDownSound);
			AddText("Using your trusty ax you make short work of the tree, which falls over the lava flow to make a bridge! How convenient, you never thought this kind of thing happened in real life.");
			AddChoice("Continue", Buttons.A, MonsterIsland51Volcano);
		}

		public void MonsterIsland51VolcanoCannotPassLava(object sender, EventArgs args)
		{
			// Changes no flags; Continue simply returns to the lava square.
			AddText("Unfortunately you cannot pass the lava flow. If only there was a way across...");
			AddChoice("Continue", Buttons.A, MonsterIsland51Volcano);
		}

		public void MonsterIsland02Jungle(object sender, EventArgs args)
		{
			AddMapPosition(-2, 2);
			UpdateBackground("jungle2");
			mapLocationDescription =  "Jungle";
			AddText("You are in a dense jungle. It's dark and humid, the sun barely breaking through the foliage above. You can hear the sound of monkeys coming from the north...");
			AddChoice("East", Buttons.B, MonsterIsland12Jungle);
			AddChoice("North", Buttons.Y, MonsterIsland01JungleMonkeys);
		}

		public void MonsterIsland12Jungle(object sender, EventArgs args)
		{
			AddMapPosition(-1, 2);
			UpdateBackground("jungle2");
			mapLocationDescription =  "Jungle";
			// Sets battleEnemy on entry. Among the handlers shown, only this square and
			// MonsterIsland42Jungle assign it; the others leave whatever value was set last.
			battleEnemy = BattleEnemy.MonsterIsland1;
			AddText("You are in a dense jungle. It's dark and humid, the sun barely breaking through the foliage above. There are animal noises all around...");
			AddChoice("West", Buttons.X, MonsterIsland02Jungle);
			AddChoice("East", Buttons.B, MonsterIsland22Jungle);
		}

		public void MonsterIsland22Jungle(object sender, EventArgs args)
		{
			AddMapPosition(0, 2);
			UpdateBackground("jungle2");
			mapLocationDescription =  "Jungle";
			AddText("You are in a dense jungle, which starts petering out to the north.");
			AddChoice("West", Buttons.X, MonsterIsland12Jungle);
			AddChoice("East", Buttons.B, MonsterIsland32Jungle);
			AddChoice("North", Buttons.Y, MonsterIsland21ScrublandBoulder);
			AddChoice("South", Buttons.A, MonsterIsland23Jungle);
		}

		public void MonsterIsland32Jungle(object sender, EventArgs args)
		{
			AddMapPosition(1, 2);
			UpdateBackground("jungle2");
			mapLocationDescription =  "Jungle";
			AddText("You are in a dense jungle. It's dark and humid, the sun barely breaking through the foliage above. There are animal noises all around...");
			AddChoice("West", Buttons.X, MonsterIsland22Jungle);
			AddChoice("East", Buttons.B, MonsterIsland42Jungle);
		}

		public void MonsterIsland42Jungle(object sender, EventArgs args)
		{
			AddMapPosition(2, 2);
			UpdateBackground("jungle2");
			mapLocationDescription =  "Jungle";
			// Second enemy assignment, on the eastern jungle row at (2, 2).
			battleEnemy = BattleEnemy.MonsterIsland2;
			AddText("You are in a dense jungle. It's dark and humid, the sun barely breaking through the foliage above. There are animal noises all around...");
			AddChoice("West", Buttons.X, MonsterIsland32Jungle);
			AddChoice("East", Buttons.B, MonsterIsland52Jungle);
		}

		public void MonsterIsland52Jungle(object sender, EventArgs args)
		{
			AddMapPosition(3, 2);
			UpdateBackground("jungle2");
			mapLocationDescription =  "Jungle";
			AddText("You are in a dense jungle. It's dark and humid, the sun barely breaking through the foliage above. There are animal noises all around...");
			AddChoice("West", Buttons.X, MonsterIsland42Jungle);
			AddChoice("South", Buttons.A, MonsterIsland53Jungle);
		}

		public void MonsterIsland03Jungle(object sender, EventArgs args)
		{
			AddMapPosition(-2, 1);
			UpdateBackground("jungle2");
			mapLocationDescription =  "Jungle";
			// Same one-time pickup rule as the volcano base, using the flag for the third flower.
			if (!actions.Contains(PirateAdventureAction.FoundMortisFlower3) &&
				!actions.Contains(PirateAdventureAction.PortSpiceCreateVoodooCharmMissionCompleted))
			{
				AddAction(PirateAdventureAction.FoundMortisFlower3);
				GameBase.ptr.AudioManager.PlaySound(successSound);
				AddText("You are in a dense jungle. You see a mortis flower growing here, which you decide to keep.");
			}
			else
			{
				AddText("You are in a dense jungle. It's dark and humid, the sun barely breaking through the foliage above. There are animal noises all around...");
			}
			// Dead end at (-2, 1): East is the only exit.
			AddChoice("East", Buttons.B, MonsterIsland13Jungle);
		}

		public void MonsterIsland13Jungle(object sender, EventArgs args)
		{
			AddMapPosition(-1, 1);
			UpdateBackground("jungle2");
			mapLocationDescription =  "Jungle";
			AddText("You are in a dense jungle. It's dark and humid, the sun barely breaking through the foliage above. There are animal noises all around...");
			AddChoice("West", Buttons.X, MonsterIsland03Jungle);
			AddChoice("East", Buttons.B, MonsterIsland23Jungle);
		}

		public void MonsterIsland23Jungle(object sender, EventArgs args)
		{
			AddMapPosition(0, 1);
			UpdateBackground("jungle2");
			mapLocationDescription =  "Jungle";
			// Sets gameLocation to PirateAdventureLocation.Max. This square, MonsterIsland14Beach
			// and MonsterIsland34Beach are the shown squares that assign it, and they are also the
			// ones with a choice leading to MonsterIslandStart.
			gameLocation = PirateAdventureLocation.Max;
			AddText("You are in a dense jungle. It's dark and humid, the sun barely breaking through the foliage above. You see the beach towards the south.");
			AddChoice("West", Buttons.X, MonsterIsland13Jungle);
			AddChoice("East", Buttons.B, MonsterIsland33Jungle);
			AddChoice("North", Buttons.Y, MonsterIsland22Jungle);
			AddChoice("South to beach", Buttons.A, MonsterIslandStart);
		}

		public void MonsterIsland33Jungle(object sender, EventArgs args)
		{
			AddMapPosition(1, 1);
			UpdateBackground("jungle2");
			mapLocationDescription =  "Jungle";
			AddText("You are in a dense jungle. It's dark and humid, the sun barely breaking through the foliage above. There are animal noises all around...");
			AddChoice("West", Buttons.X, MonsterIsland23Jungle);
			AddChoice("East", Buttons.B, MonsterIsland43Jungle);
		}

		public void MonsterIsland43Jungle(object sender, EventArgs args)
		{
			AddMapPosition(2, 1);
			UpdateBackground("jungle2");
			mapLocationDescription =  "Jungle";
			AddText("You are in a dense jungle. It's dark and humid, the sun barely breaking through the foliage above. There are animal noises all around...");
			AddChoice("West", Buttons.X, MonsterIsland33Jungle);
			AddChoice("North", Buttons.Y, MonsterIsland42Jungle);
		}

		public void MonsterIsland53Jungle(object sender, EventArgs args)
		{
			AddMapPosition(3, 1);
			UpdateBackground("jungle2");
			mapLocationDescription =  "Jungle";
			// One-time pickup for the first flower, with the same two-flag check as the other
			// flower squares.
			if (!actions.Contains(PirateAdventureAction.FoundMortisFlower1) &&
				!actions.Contains(PirateAdventureAction.PortSpiceCreateVoodooCharmMissionCompleted))
			{
				AddAction(PirateAdventureAction.FoundMortisFlower1);
				GameBase.ptr.AudioManager.PlaySound(successSound);
				AddText("You are in a dense jungle. You see a mortis flower growing here, which you decide to keep.");
			}
			else
			{
				AddText("You are in a dense jungle. It's dark and humid, the sun barely breaking through the foliage above. There are animal noises all around...");
			}
			// Dead end at (3, 1): North is the only exit.
			AddChoice("North", Buttons.Y, MonsterIsland52Jungle);
		}

		public void MonsterIsland14Beach(object sender, EventArgs args)
		{
			AddMapPosition(-1, 0);
			UpdateBackground("beach4");
			mapLocationDescription =  "Beach";
			gameLocation = PirateAdventureLocation.Max;
			AddText("You are on a sandy beach. Your ship is moored to the east.");
			// This beach square has a single exit, back toward the ship.
			AddChoice("East towards ship", Buttons.B, MonsterIslandStart);
		}

		public void MonsterIsland34Beach(object sender, EventArgs args)
		{
			AddMapPosition(1, 0);
			UpdateBackground("beach4");
			mapLocationDescription =  "Beach";
			gameLocation = PirateAdventureLocation.Max;
			AddText("You are on a sandy beach at the jungle's edge.");
			AddChoice("West toward ship", Buttons.X, MonsterIslandStart);
			AddChoice("East into jungle", Buttons.B, MonsterIsland44Jungle);
		}

		public void MonsterIsland44Jungle(object sender, EventArgs args)
		{
			AddMapPosition(2, 0);
			UpdateBackground("jungle2");
			mapLocationDescription =  "Jungle";
			AddText("You are in a dense jungle. It's dark and humid, the sun barely breaking through the foliage above. There are animal noises all around...");
			AddChoice("West to beach", Buttons.X, MonsterIsland34Beach);
			// East leads to the banana square at (3, 0), the only shown source of FoundBananas.
			AddChoice("East", Buttons.B, MonsterIsland54JungleBananas);
		}

		public void MonsterIsland54JungleBananas(object sender, EventArgs args)
		{
			AddMapPosition(3, 0);
			UpdateBackground("jungle2");
			mapLocationDescription =  "Jungle";
			// West is always offered. The gather choice is added only while no bananas are held,
			// so bananas can be carried one bunch at a time.
			AddText("You are in a dense jungle. The soil must be different here, as there are a number of banana trees growing at the beaches edge.");
			AddChoice("West", Buttons.X, MonsterIsland44Jungle);
			if (!actions.Contains(PirateAdventureAction.FoundBananas))
			{
				AddChoice("Gather bananas", Buttons.B, MonsterIsland54JungleBananasGather);
			}
		}

		public void MonsterIsland54JungleBananasGather(object sender, EventArgs args)
		{
			// Adds the banana flag. Continue re-enters the square, which then hides the gather
			// choice.
			AddAction(PirateAdventureAction.FoundBananas);
			AddText("You and your crew gather up a sizable bunch of bananas.");
			AddChoice("Continue", Buttons.A, MonsterIsland54JungleBananas);
		}

		/// <summary>
		/// Entry point for the reef. It records the reef as the current location, the ocean map
		/// location and the active map, and resets the map position to the origin before choosing
		/// which options to show.
		/// </summary>
		public void ShipwreckReefStart(object sender, EventArgs args)
		{
			UpdateBackground("shipwreck_reef");
			gameLocation = PirateAdventureLocation.ShipwreckReef;
			oceanMapLocation = PirateAdventureLocation.ShipwreckReef;
			map = PirateAdventureMap.ShipwreckReef;
			AddMapPosition(0, 0);
			mapLocationDescription =  "Reef";
			// Once the wreckage is clear, the warship and galleon are reachable. The pirate ship
			// needs its own extra flag on top of that.
			if (actions.Contains(PirateAdventureAction.ShipwreckReefCanExploreWreckage))
			{
				AddText("You are in an area of low reefs. There are several wrecked ships here, which have all fallen victim to the treacherous rocks. Some of the wrecked ships are above the waterline and could be searched.");
				AddChoice("Explore navy warship", Buttons.X, ShipwreckReef13Warship);
				AddChoice("Explore Spanish galleon", Buttons.B, ShipwreckReef33SpanishGalleon);
				if (actions.Contains(PirateAdventureAction.ShipwreckReefCanExplorePirateShip))
				{
					AddChoice("Explore pirate ship", Buttons.Y, ShipwreckReef22PirateShip);
				}
			}
			else
			{
				AddText("You are in an area of low reefs. There are several wrecked ships here, which have all fallen victim to the treacherous rocks. Some of the wrecked ships are above the waterline and could be searched.");
				// Before the wreckage is cleared, the single Y choice goes either to the success
				// scene or to the failure scene, depending on whether the diving suit is held.
				if (actions.Contains(PirateAdventureAction.FoundDivingSuit))
				{
					AddChoice("Use diving suit", Buttons.Y, ShipwreckReefStartSucceed);
				}
				else
				{
					AddChoice("Examine wreckage", Buttons.Y, ShipwreckReefStartFail);
				}
			}
			// Sailing away is offered in every state, so the reef never traps the player.
			AddChoice("Set sail!", Buttons.A, OceanMap);
		}

		public void ShipwreckReefStartFail(object sender, EventArgs args)
		{
			// Resets the map position and changes no flags. Continue returns to the reef start
			// with the same choices as before.
			AddMapPosition(0, 0);
			AddText("You begin moving your ship slowly forward but hear a grinding sound as something scrapes against the ships hull! You quickly instruct your crew to put the ship into reverse gear (!). Perhaps if you had the means to explore underwater you might be able to remove the obstruction?");
			AddChoice("Continue", Buttons.A, ShipwreckReefStart);
		}

		public void ShipwreckReefStartSucceed(object sender, EventArgs args)
		{
			// Adds the flag that unlocks the wrecks. The diving suit is not removed, and once this
			// flag is set the reef start no longer checks for the suit.
			AddAction(PirateAdventureAction.ShipwreckReefCanExploreWreckage);
			AddText("You instruct one of your crew to suit up and search below the hull of the ship. After half an hour he reappears again. When he clambers on board he tells you there was a large anchor that had been tearing at the hulls of ships that passed through this way, which he managed to topple over. You reward him with rum for his efforts.");
			GameBase.ptr.AudioManager.PlaySound(successSound);
			AddChoice("Continue", Buttons.A, ShipwreckReefStart);
		}

		/// <summary>
		/// Captain's cabin at (-2, 3) on the warship. The "Examine boxes" choice always appears,
		/// but it leads to one of three handlers depending on progress.
		/// </summary>
		public void ShipwreckReef00Warship(object sender, EventArgs args)
		{
			AddMapPosition(-2, 3);
			AddText("You're in the captains cabin, which appears to have been stripped of most of its valuables. The water is up to your chest here and you can see the dim outlines of storage boxes in the water.");
			// The first branch is taken once the shoes or the Amazonian mirror piece are held.
			// That means the locked box has been dealt with, and the champagne box comes next.
			if (actions.Contains(PirateAdventureAction.FoundMirrorPieceIsleOfTheAmazonians) ||
				actions.Contains(PirateAdventureAction.FoundFineShoes))
			{
				AddChoice("Examine boxes", Buttons.X, ShipwreckReef00WarshipExploreBoxes);
			}
			else if (!actions.Contains(PirateAdventureAction.FoundLockpick))
			{
				AddChoice("Examine boxes", Buttons.X, ShipwreckReef00WarshipExploreBoxesFail);
			}
			else
			{
				AddChoice("Examine boxes", Buttons.X, ShipwreckReef00WarshipExploreBoxesSuccess);
			}
			AddChoice("East to infirmary", Buttons.B, ShipwreckReef10Warship);
		}

		public void ShipwreckReef00WarshipExploreBoxesSuccess(object sender, EventArgs args)
		{
			// Adds the shoes flag. The lockpick is not removed here.
			AddAction(PirateAdventureAction.FoundFineShoes);
			PlayVoice(AudioPlayed.HowDelightful);
			AddText("You use the lock pick to open the box to find a pair of elegant ladies shoes. They are delightful... but unfortunately not in your size.");
			AddChoice("Continue", Buttons.A, ShipwreckReef00Warship);
		}

		public void ShipwreckReef00WarshipExploreBoxesFail(object sender, EventArgs args)
		{
			// Changes no flags, so the locked box stays locked until a lockpick is found.
			AddText("One of the boxes is securely locked. If only you had a means of opening it...");
			AddChoice("Continue", Buttons.A, ShipwreckReef00Warship);
		}

		public void ShipwreckReef00WarshipExploreBoxes(object sender, EventArgs args)
		{
			// The champagne is given once and never after the champagne mission is complete.
			// Otherwise the boxes report nothing of interest.
			if (!actions.Contains(PirateAdventureAction.FoundBottleOfChampagne) &&
				!actions.Contains(PirateAdventureAction.PortCrownChampagneMissionCompleted))
			{
				AddAction(PirateAdventureAction.FoundBottleOfChampagne);
				GameBase.ptr.AudioManager.PlaySound(successSound);
				AddText("You open one of the boxes to find a fine vintage of champagne. It's far too good for the likes of you.");
			}
			else
			{
				AddText("There's nothing of interest in any of the boxes.");
			}
			AddChoice("Continue", Buttons.A, ShipwreckReef00Warship);
		}

		/// <summary>
		/// Infirmary at (-1, 3). It joins the captain's cabin to the west and the galley to the
		/// south, and it sets no flags.
		/// </summary>
		public void ShipwreckReef10Warship(object sender, EventArgs args)
		{
			AddMapPosition(-1, 3);
			AddText("By the look of things you are in the infirmary. There are a number of wooden bunks here, a main operating table and boxes of surgical equipment floating around. The water is at waist height.");
			AddChoice("West to captain's cabin", Buttons.X, ShipwreckReef00Warship);
			AddChoice("South to galley", Buttons.A, ShipwreckReef11Warship);
		}
	}
}
