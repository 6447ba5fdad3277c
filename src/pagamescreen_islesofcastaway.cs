/*
 * Scene handlers for Castaway Island, a grid of beach and dune cells walked with the face buttons.
 * Movement choices use X for west, B for east, Y for north and A for south, and a cell lists only
 * the exits it has. Each handler sets the map cell, background, location label and text, then
 * binds choices to the neighbouring handlers, so the island map is nothing more than this web of
 * handler references. CastawayIslandStart points the location and map fields at the island and
 * offers the way back to OceanMap. Flags in the shared actions collection record which dig sites
 * have been used and whether the golden bracelet has been found, and choices are hidden once their
 * flag is set.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using _Core;

namespace _Game
{
	partial class PaGameScreen
	{
        /// <summary>
        /// Arrival point from the ocean. This is the only handler in this file that sets
        /// gameLocation, oceanMapLocation and map; the cells below only change the map position,
        /// background and label. The harbour is map cell (0, 0), and "Set sail!" on A hands control
        /// back to OceanMap.
        /// </summary>
        public void CastawayIslandStart(System.Object sender, EventArgs args)
        {
            gameLocation = PirateAdventureLocation.CastawayIsland;
            oceanMapLocation = PirateAdventureLocation.CastawayIsland;
            map = PirateAdventureMap.CastawayIsland;
            AddMapPosition(0, 0);
            UpdateBackground("harbor6");
            mapLocationDescription = "Harbor";
            AddText("You are on the beach of a desert island. Your ship lies anchored in the bay.");
            AddChoice("North into island", Buttons.Y, new EventHandler(CastawayIsland37Desert));
            AddChoice("Set sail!", Buttons.A, new EventHandler(OceanMap));
        }

        /// <summary>
        /// The digits in each cell's name follow its AddMapPosition call: x is the first digit
        /// minus 3 and y is 8 minus the second. So CastawayIsland30Beach is (0, 8) and
        /// CastawayIsland05Beach is (-3, 3). Moving north adds 1 to y and moving east adds 1 to x,
        /// which helps when wiring a new neighbour.
        /// </summary>
        public void CastawayIsland30Beach(System.Object sender, EventArgs args)
        {
            AddMapPosition(0, 8);
            UpdateBackground("beach1");
            mapLocationDescription = "Beach";
			AddText("You are on the beach of a desert island");
			AddChoice("East along beach", Buttons.B, new EventHandler(CastawayIsland40Beach));
			AddChoice("South into desert", Buttons.A, new EventHandler(CastawayIsland31Desert));
		}


		/// <summary>
		/// Middle of the northern beach row: west to (0, 8), east to (2, 8), and south into the
		/// dunes at (1, 7).
		/// </summary>
		public void CastawayIsland40Beach(System.Object sender, EventArgs args)
		{
			AddMapPosition(1, 8);
			UpdateBackground("beach1");
            mapLocationDescription = "Beach";
			AddText("You are on the beach of a desert island");
			AddChoice("West along beach", Buttons.X, new EventHandler(CastawayIsland30Beach));
            AddChoice("East along beach", Buttons.B, new EventHandler(CastawayIsland50Beach));
			AddChoice("South into desert", Buttons.A, new EventHandler(CastawayIsland41Desert));
		}

		/// <summary>
		/// North-east corner of the beach row at (2, 8); it has no east exit, and the path carries
		/// on south along the beach to (2, 7).
		/// </summary>
		public void CastawayIsland50Beach(System.Object sender, EventArgs args)
		{
			AddMapPosition(2, 8);
			UpdateBackground("beach1");
            mapLocationDescription = "Beach";
			AddText("You are on the beach of a desert island");
			AddChoice("West along beach", Buttons.X, new EventHandler(CastawayIsland40Beach));
			AddChoice("South along beach", Buttons.A, new EventHandler(CastawayIsland51Beach));
		}

		/// <summary>
		/// It has only two exits: east into the dunes at (0, 7) and south to (-1, 6). Nothing leads
		/// west or north from here.
		/// </summary>
		public void CastawayIsland21Beach(System.Object sender, EventArgs args)
		{
			AddMapPosition(-1, 7);
			UpdateBackground("beach1");
            mapLocationDescription = "Beach";
			AddText("You are on the beach of a desert island");
			AddChoice("East into desert", Buttons.B, new EventHandler(CastawayIsland31Desert));
			AddChoice("South into desert", Buttons.A, new EventHandler(CastawayIsland22Desert));
		}

		/// <summary>
		/// A junction with all four exits. North returns to the top beach row, and south leads
		/// deeper into the dunes toward the treasure cell at (1, 6).
		/// </summary>
		public void CastawayIsland31Desert(System.Object sender, EventArgs args)
		{
			AddMapPosition(0, 7);
			UpdateBackground("sand_dunes_3");
            mapLocationDescription = "Desert";
			AddText("You are in the dunes of a desert island.");
			AddChoice("West to beach", Buttons.X, new EventHandler(CastawayIsland21Beach));
			AddChoice("East", Buttons.B, new EventHandler(CastawayIsland41Desert));
			AddChoice("North to beach", Buttons.Y, new EventHandler(CastawayIsland30Beach));
			AddChoice("South", Buttons.A, new EventHandler(CastawayIsland32Desert));
		}

		public void CastawayIsland41Desert(System.Object sender, EventArgs args)
		{
			AddMapPosition(1, 7);
			UpdateBackground("sand_dunes_3");
            mapLocationDescription = "Desert";
			AddText("You are in the dunes of a desert island.");
			AddChoice("West", Buttons.X, new EventHandler(CastawayIsland31Desert));
			AddChoice("East to beach", Buttons.B, new EventHandler(CastawayIsland51Beach));
			AddChoice("North to beach", Buttons.Y, new EventHandler(CastawayIsland40Beach));
		}

		public void CastawayIsland51Beach(System.Object sender, EventArgs args)
		{
			AddMapPosition(2, 7);
			UpdateBackground("beach1");
            mapLocationDescription = "Desert";
			AddText("You are on the beach of a desert island");
            AddChoice("West into desert", Buttons.X, new EventHandler(CastawayIsland41Desert));
            UpdateBackground("beach1");
            AddChoice("North along beach", Buttons.Y, new EventHandler(CastawayIsland50Beach));
            AddChoice("South along beach", Buttons.A, new EventHandler(CastawayIsland52Beach));
		}

		public void CastawayIsland12Beach(System.Object sender, EventArgs args)
		{
			AddMapPosition(-2, 6);
			UpdateBackground("beach1");
            mapLocationDescription = "Desert";
			AddText("You are on the beach of a desert island");
            AddChoice("East into desert", Buttons.B, new EventHandler(CastawayIsland22Desert));
            AddChoice("South into desert", Buttons.A, new EventHandler(CastawayIsland13Desert));
		}

		/// <summary>
		/// Its east exit leads to (0, 6), the last junction before the treasure cell.
		/// </summary>
		public void CastawayIsland22Desert(System.Object sender, EventArgs args)
		{
			AddMapPosition(-1, 6);
			UpdateBackground("sand_dunes_3");
            mapLocationDescription = "Desert";
			AddText("You are in the dunes of a desert island.");
			AddChoice("West to beach", Buttons.X, new EventHandler(CastawayIsland12Beach));
			AddChoice("East", Buttons.B, new EventHandler(CastawayIsland32Desert));
			AddChoice("North to beach", Buttons.Y, new EventHandler(CastawayIsland21Beach));
		}

		public void CastawayIsland32Desert(System.Object sender, EventArgs args)
		{
			AddMapPosition(0, 6);
			UpdateBackground("sand_dunes_3");
            mapLocationDescription = "Desert";
			AddText("You are in the dunes of a desert island.");
			AddChoice("West", Buttons.X, new EventHandler(CastawayIsland22Desert));
			// East from here reaches the dig site that holds the real treasure.
			AddChoice("East", Buttons.B, new EventHandler(CastawayIsland42Treasure));
			AddChoice("North", Buttons.Y, new EventHandler(CastawayIsland31Desert));
			AddChoice("South", Buttons.A, new EventHandler(CastawayIsland33Desert));
		}

		/// <summary>
		/// One of five dig sites, each with its own CastawayIslandDugForTreasture flag: 1 here at
		/// (1, 6), 2 at (-1, 5), 3 at (2, 5), 4 at (1, 4) and 5 at (-2, 4). Only this site yields
		/// anything. The dig choice needs both FoundSpade and an unused site.
		/// </summary>
		public void CastawayIsland42Treasure(System.Object sender, EventArgs args)
		{
			AddMapPosition(1, 6);
			UpdateBackground("sand_dunes_3");
            mapLocationDescription = "Desert";

			// Once the site's flag is set, the hole description replaces the dig choice, so each
			// site can be dug only once.
			if (!actions.Contains(PirateAdventureAction.CastawayIslandDugForTreasture1))
			{
				AddText("You are in the dunes of a desert island.");
				if (actions.Contains(PirateAdventureAction.FoundSpade))
				{
					// The dig takes Y because this cell has no north exit. At every dig site the
					// dig choice uses a face button that the cell's exits leave free.
					AddChoice("Dig for treasure", Buttons.Y, new EventHandler(CastawayIsland42TreasureDigForTreasure));
				}
			}
			else
			{
				AddText("You are in the dunes of a desert island. There is a hole in the ground here.");
			}

			AddChoice("West", Buttons.X, new EventHandler(CastawayIsland32Desert));
			AddChoice("East to beach", Buttons.B, new EventHandler(CastawayIsland52Beach));
			AddChoice("South", Buttons.A, new EventHandler(CastawayIsland43Desert));
		}

		/// <summary>
		/// The real treasure: it flags site 1 as dug, grants the Castaway Island mirror piece, adds
		/// HideFoundSpade and pays twice what GetRandomGoldReward returns, so a roll of 40 gives 80
		/// gold. This handler does not remove FoundSpade, which the other dig sites check. Continue
		/// re-enters the cell, which now shows the hole.
		/// </summary>
		public void CastawayIsland42TreasureDigForTreasure(System.Object sender, EventArgs args)
		{
			UpdateBackground("sand_dunes_3");
            mapLocationDescription = "Desert";
			AddText("After digging for a while you hit something solid. You unearth a large treasure chest. Inside you found a piece of the magical mirror and a hoard of gold. Well done, this is what pirates do!");
			AddAction(PirateAdventureAction.CastawayIslandDugForTreasture1);
			AddAction(PirateAdventureAction.FoundMirrorPieceCastawayIsland);
			AddAction(PirateAdventureAction.HideFoundSpade);
            GameBase.ptr.AudioManager.PlaySound(foundMirrorPieceSound);
            UpdatePlayerStats(PlayerStatType.Gold, 2 * GetRandomGoldReward());
			AddChoice("Continue", Buttons.A, new EventHandler(CastawayIsland42Treasure));
		}

		/// <summary>
		/// Its south exit is labelled plainly but leads into dig site 3 at (2, 5).
		/// </summary>
		public void CastawayIsland52Beach(System.Object sender, EventArgs args)
		{
			AddMapPosition(2, 6);
			UpdateBackground("beach1");
            mapLocationDescription = "Beach";
			AddText("You are on the beach of a desert island");
			AddChoice("West into desert", Buttons.X, new EventHandler(CastawayIsland42Treasure));
			AddChoice("North along beach", Buttons.Y, new EventHandler(CastawayIsland51Beach));
			AddChoice("South", Buttons.A, new EventHandler(CastawayIsland53Desert));
		}

		public void CastawayIsland03Beach(System.Object sender, EventArgs args)
		{
			AddMapPosition(-3, 5);
			UpdateBackground("beach1");
            mapLocationDescription = "Beach";
			AddText("You are on the beach of a desert island");
			AddChoice("East", Buttons.B, new EventHandler(CastawayIsland13Desert));
			AddChoice("South along beach", Buttons.A, new EventHandler(CastawayIsland04Beach));

		}

		public void CastawayIsland13Desert(System.Object sender, EventArgs args)
		{
			AddMapPosition(-2, 5);
			UpdateBackground("sand_dunes_3");
            mapLocationDescription = "Beach";
			AddText("You are in the dunes of a desert island.");
			AddChoice("West to beach", Buttons.X, new EventHandler(CastawayIsland03Beach));
			AddChoice("East", Buttons.B, new EventHandler(CastawayIsland23Desert));
			AddChoice("North to beach", Buttons.Y, new EventHandler(CastawayIsland12Beach));
			AddChoice("South", Buttons.A, new EventHandler(CastawayIsland14Desert));
		}

		/// <summary>
		/// Dig site 2. The cell has only west and east exits, so the dig choice takes A.
		/// </summary>
		public void CastawayIsland23Desert(System.Object sender, EventArgs args)
		{
			AddMapPosition(-1, 5);
			UpdateBackground("sand_dunes_3");
            mapLocationDescription = "Beach";
			if (!actions.Contains(PirateAdventureAction.CastawayIslandDugForTreasture2))
			{
				AddText("You are in the dunes of a desert island.");
				if (actions.Contains(PirateAdventureAction.FoundSpade))
				{
					AddChoice("Dig for treasure", Buttons.A, new EventHandler(CastawayIsland23DesertDigForTreasure));
				}
			}
			else
			{
				AddText("You are in the dunes of a desert island. There is a hole in the ground here.");
			}

			AddChoice("West", Buttons.X, new EventHandler(CastawayIsland13Desert));
			AddChoice("East", Buttons.B, new EventHandler(CastawayIsland33Desert));
		}

		/// <summary>
		/// An empty dig. It only records site 2 as used, so the cell shows a hole afterwards, and
		/// it gives no item or gold.
		/// </summary>
		public void CastawayIsland23DesertDigForTreasure(System.Object sender, EventArgs args)
		{
			UpdateBackground("sand_dunes_3");
            mapLocationDescription = "Beach";
			PlayVoice("DamnAndBlast");
			AddText("You dig for a while but find nothing.");
			AddAction(PirateAdventureAction.CastawayIslandDugForTreasture2);
			AddChoice("Continue", Buttons.A, new EventHandler(CastawayIsland23Desert));
		}

		public void CastawayIsland33Desert(System.Object sender, EventArgs args)
		{
			AddMapPosition(0, 5);
			UpdateBackground("sand_dunes_3");
            mapLocationDescription = "Beach";
			AddText("You are in the dunes of a desert island.");
			AddChoice("West", Buttons.X, new EventHandler(CastawayIsland23Desert));
			AddChoice("East", Buttons.B, new EventHandler(CastawayIsland43Desert));
			AddChoice("North", Buttons.Y, new EventHandler(CastawayIsland32Desert));
			AddChoice("South", Buttons.A, new EventHandler(CastawayIsland34Desert));
		}

		public void CastawayIsland43Desert(System.Object sender, EventArgs args)
		{
			AddMapPosition(1, 5);
			UpdateBackground("sand_dunes_3");
            mapLocationDescription = "Desert";
			AddText("You are in the dunes of a desert island.");
			AddChoice("West", Buttons.X, new EventHandler(CastawayIsland33Desert));
			AddChoice("North", Buttons.Y, new EventHandler(CastawayIsland42Treasure));
			AddChoice("South", Buttons.A, new EventHandler(CastawayIsland44Desert));
		}

		/// <summary>
		/// Dig site 3. There is no west exit, so the dig choice takes X. East leads to the bracelet
		/// beach at (3, 5).
		/// </summary>
		public void CastawayIsland53Desert(System.Object sender, EventArgs args)
		{
			AddMapPosition(2, 5);
			UpdateBackground("sand_dunes_3");
            mapLocationDescription = "Desert";
			if (!actions.Contains(PirateAdventureAction.CastawayIslandDugForTreasture3))
			{
				AddText("You are in the dunes of a desert island.");
				if (actions.Contains(PirateAdventureAction.FoundSpade))
				{
					AddChoice("Dig for treasure", Buttons.X, new EventHandler(CastawayIsland53DesertDigForTreasure));
				}
			}
			else
			{
				AddText("You are in the dunes of a desert island. There is a hole in the ground here.");
			}

			AddChoice("East to beach", Buttons.B, new EventHandler(CastawayIsland63Beach));
			AddChoice("North to beach", Buttons.Y, new EventHandler(CastawayIsland52Beach));
			AddChoice("South", Buttons.A, new EventHandler(CastawayIsland54Desert));
		}

		/// <summary>
		/// Records site 3 as dug, and nothing is found. Continue re-enters the cell, which then
		/// shows the hole.
		/// </summary>
		public void CastawayIsland53DesertDigForTreasure(System.Object sender, EventArgs args)
		{
			UpdateBackground("sand_dunes_3");
            mapLocationDescription = "Desert";
			AddText("You dig for a while but find nothing.");
			AddAction(PirateAdventureAction.CastawayIslandDugForTreasture3);
			AddChoice("Continue", Buttons.A, new EventHandler(CastawayIsland53Desert));
		}

		/// <summary>
		/// The glint and the Examine choice appear only while the bracelet is neither held nor
		/// already handed over. Testing the completed flag as well matters because the Amazonian
		/// success handler removes FoundGoldenBracelet, and without this check the bracelet would
		/// turn up here again.
		/// </summary>
		public void CastawayIsland63Beach(System.Object sender, EventArgs args)
		{
			AddMapPosition(3, 5);
			UpdateBackground("beach1");
            mapLocationDescription = "Beach";
			if (!actions.Contains(PirateAdventureAction.FoundGoldenBracelet) && !actions.Contains(PirateAdventureAction.IsleOfTheAmazoniansAmazon4MissionCompleted))
			{
				AddText("You are on the beach of a desert island. You see something glinting in the sand here.");
				AddChoice("Examine sand", Buttons.Y, new EventHandler(CastawayIsland63BeachExamineSand));
			}
			else
			{
				AddText("You are on the beach of a desert island");
			}
			AddChoice("West", Buttons.X, new EventHandler(CastawayIsland53Desert));
			AddChoice("South", Buttons.A, new EventHandler(CastawayIsland64Desert));
		}

		/// <summary>
		/// Adds FoundGoldenBracelet, which hides the glint here and unlocks the give choice in the
		/// Amazonian dressing rooms. It sets no map cell or background, so those stay as the beach
		/// cell left them.
		/// </summary>
		public void CastawayIsland63BeachExamineSand(System.Object sender, EventArgs args)
		{
			AddText("You find a golden bracelet buried in the sand. What a stroke of luck it was to find it!");
            mapLocationDescription = "Beach";
			AddAction(PirateAdventureAction.FoundGoldenBracelet);
            GameBase.ptr.AudioManager.PlaySound(successSound);
			AddChoice("Continue", Buttons.A, new EventHandler(CastawayIsland63Beach));
		}

		public void CastawayIsland04Beach(System.Object sender, EventArgs args)
		{
			AddMapPosition(-3, 4);
			UpdateBackground("beach1");
            mapLocationDescription = "Beach";
			AddText("You are on the beach of a desert island");
			AddChoice("North along beach", Buttons.Y, new EventHandler(CastawayIsland03Beach));
			AddChoice("South along beach", Buttons.A, new EventHandler(CastawayIsland05Beach));
		}

		/// <summary>
		/// Dig site 5. With no west exit, the dig choice takes X.
		/// </summary>
		public void CastawayIsland14Desert(System.Object sender, EventArgs args)
		{
			AddMapPosition(-2, 4);
			UpdateBackground("sand_dunes_3");
            mapLocationDescription = "Desert";

			if (!actions.Contains(PirateAdventureAction.CastawayIslandDugForTreasture5))
			{
				AddText("You are in the dunes of a desert island.");
				if (actions.Contains(PirateAdventureAction.FoundSpade))
				{
					AddChoice("Dig for treasure", Buttons.X, new EventHandler(CastawayIsland14DesertDigForTreasure));
				}
			}
			else
			{
				AddText("You are in the dunes of a desert island. There is a hole in the ground here.");
			}
			
			AddChoice("East", Buttons.B, new EventHandler(CastawayIsland24Desert));
			AddChoice("North", Buttons.Y, new EventHandler(CastawayIsland13Desert));
			AddChoice("South", Buttons.A, new EventHandler(CastawayIsland15Desert));
		}

		/// <summary>
		/// An empty dig. It only records site 5 as used.
		/// </summary>
		public void CastawayIsland14DesertDigForTreasure(System.Object sender, EventArgs args)
		{
			UpdateBackground("sand_dunes_3");
            mapLocationDescription = "Desert";
			PlayVoice("DamnAndBlast");
			AddText("You dig for a while but find nothing.");
			AddAction(PirateAdventureAction.CastawayIslandDugForTreasture5);
			AddChoice("Continue", Buttons.A, new EventHandler(CastawayIsland14Desert));
		}

		public void CastawayIsland24Desert(System.Object sender, EventArgs args)
		{
			AddMapPosition(-1, 4);
			UpdateBackground("sand_dunes_3");
            mapLocationDescription = "Desert";
			AddText("You are in the dunes of a desert island.");
			AddChoice("West", Buttons.X, new EventHandler(CastawayIsland14Desert));
			AddChoice("East", Buttons.B, new EventHandler(CastawayIsland34Desert));
			AddChoice("South", Buttons.A, new EventHandler(CastawayIsland25Desert));
		}

		/// <summary>
		/// The only cell in this file that leads to the oasis, through the A choice to
		/// CastawayIsland35Oasis.
		/// </summary>
		public void CastawayIsland34Desert(System.Object sender, EventArgs args)
		{
			AddMapPosition(0, 4);
			UpdateBackground("sand_dunes_3");
            mapLocationDescription = "Desert";
			AddText("You are in the dunes of a desert island. You see an oasis to the south.");
			AddChoice("West", Buttons.X, new EventHandler(CastawayIsland24Desert));
			AddChoice("East", Buttons.B, new EventHandler(CastawayIsland44Desert));
			AddChoice("North", Buttons.Y, new EventHandler(CastawayIsland33Desert));
			AddChoice("South to oasis", Buttons.A, new EventHandler(CastawayIsland35Oasis));
		}

		/// <summary>
		/// Dig site 4. There is no south exit, so the dig choice takes A.
		/// </summary>
		public void CastawayIsland44Desert(System.Object sender, EventArgs args)
		{
			AddMapPosition(1, 4);
			UpdateBackground("sand_dunes_3");
            mapLocationDescription = "Desert";
			
			if (!actions.Contains(PirateAdventureAction.CastawayIslandDugForTreasture4))
			{
				AddText("You are in the dunes of a desert island.");
				if (actions.Contains(PirateAdventureAction.FoundSpade))
				{
					AddChoice("Dig for treasure", Buttons.A, new EventHandler(CastawayIsland44DesertDigForTreasure));
				}
			}
			else
			{
				AddText("You are in the dunes of a desert island. There is a hole in the ground here.");
			}

			AddChoice("West", Buttons.X, new EventHandler(CastawayIsland34Desert));
			AddChoice("East", Buttons.B, new EventHandler(CastawayIsland54Desert));
			AddChoice("North", Buttons.Y, new EventHandler(CastawayIsland43Desert));
		}

		/// <summary>
		/// An empty dig. It only records site 4 as used, and Continue redraws the cell with its
		/// hole.
		/// </summary>
		public void CastawayIsland44DesertDigForTreasure(System.Object sender, EventArgs args)
		{
			UpdateBackground("sand_dunes_3");
			PlayVoice("Damn");
			AddText("You dig for a while but find nothing.");
			AddAction(PirateAdventureAction.CastawayIslandDugForTreasture4);
			AddChoice("Continue", Buttons.A, new EventHandler(CastawayIsland44Desert));
		}

		public void CastawayIsland54Desert(System.Object sender, EventArgs args)
		{
			AddMapPosition(2, 4);
			UpdateBackground("sand_dunes_3");
			mapLocationDescription = "Desert";
			AddText("You are in the dunes of a desert island.");
			AddChoice("West", Buttons.X, new EventHandler(CastawayIsland44Desert));
			AddChoice("North", Buttons.Y, new EventHandler(CastawayIsland53Desert));
			AddChoice("South", Buttons.A, new EventHandler(CastawayIsland55Desert));
		}

		/// <summary>
		/// The start of the eastern strip, which runs from x 3 through 4 to the beach at x 5 along
		/// row y 4.
		/// </summary>
		public void CastawayIsland64Desert(System.Object sender, EventArgs args)
		{
			AddMapPosition(3, 4);
			UpdateBackground("sand_dunes_3");
            mapLocationDescription = "Desert";
			AddText("You are in the dunes of a desert island.");
			AddChoice("East", Buttons.B, new EventHandler(CastawayIsland74Desert));
			AddChoice("North to beach", Buttons.Y, new EventHandler(CastawayIsland63Beach));
			AddChoice("South", Buttons.A, new EventHandler(CastawayIsland65Desert));
		}

		public void CastawayIsland74Desert(System.Object sender, EventArgs args)
		{
			AddMapPosition(4, 4);
			UpdateBackground("sand_dunes_3");
			mapLocationDescription = "Desert";
			AddText("You are in the dunes of a desert island.");
			AddChoice("West", Buttons.X, new EventHandler(CastawayIsland64Desert));
			AddChoice("East to beach", Buttons.B, new EventHandler(CastawayIsland84Beach));
			AddChoice("South", Buttons.A, new EventHandler(CastawayIsland75Desert));
		}

		/// <summary>
		/// The easternmost cell shown, at (5, 4). It leads back west or south along the beach.
		/// </summary>
		public void CastawayIsland84Beach(System.Object sender, EventArgs args)
		{
			AddMapPosition(5, 4);
			UpdateBackground("beach1");
			mapLocationDescription = "Beach";
			AddText("You are on the beach of a desert island");
			AddChoice("West", Buttons.X, new EventHandler(CastawayIsland74Desert));
			AddChoice("South to beach", Buttons.A, new EventHandler(CastawayIsland85Beach));
		}

		/// <summary>
		/// The parrot cell at (-3, 3). Its voice line plays each time this handler runs, and the
		/// parrot choice takes X because the cell has no west exit.
		/// </summary>
		public void CastawayIsland05Beach(System.Object sender, EventArgs args)
		{
			AddMapPosition(-3, 3);
			character = PirateAdventureCharacter.Max;
			UpdateBackground("beach1");
            mapLocationDescription = "Beach";
			PlayVoice(AudioPlayed.ThatsOneCrazyBird);
			AddText(
                "You are on the beach of a desert island. There's a parrot sat on the branch of a tree here. It looks a bit mad...");
            AddChoice("Speak to parrot", Buttons.X, new EventHandler(CastawayIsland05BeachSpeakToParrot));
			AddChoice("East into desert", Buttons.B, new EventHandler(CastawayIsland15Desert));
			AddChoice("North along beach", Buttons.Y, new EventHandler(CastawayIsland04Beach));
			AddChoice("South along beach", Buttons.A, new EventHandler(CastawayIsland06Beach));
		}
	}
}
