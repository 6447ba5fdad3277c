/*
 * Builds the scenes of a choice-driven adventure screen: the desert island's grid of dunes,
 * beaches, bottle bay and castaway camp, the Kraken encounter at Monster Island, and the first
 * Monster Island scrubland and volcano cells. Each handler is wired as a choice callback with the
 * standard (sender, EventArgs) signature. It fills the current scene by placing the player on the
 * map grid, setting the background, location label and text, and adding button choices whose
 * callbacks are other handlers in this class, so moving around is a chain of these calls. Scenes
 * share state through the `actions` flag set, which records digs, finds and the Kraken's defeat,
 * and through `previousRandomChoice`, which stops random dialogue from repeating its last pick.
 * Flags are read when a scene is built and written by the follow-up handlers, so a scene shows new
 * options only after it is rebuilt.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using _Core;
using System.Linq;

namespace _Game
{
	partial class PaGameScreen : GameScreen
	{
		/// <summary>
		/// Gives a random parrot line each time it runs, and its "Tell me more" choice calls it
		/// again. The speaker is set to `PirateAdventureCharacter.Max`, the same value the camp
		/// scene sets, not to a parrot-specific character.
		/// </summary>
		public void CastawayIsland05BeachSpeakToParrot(object sender, EventArgs args)
		{
			character = PirateAdventureCharacter.Max;

			// The loop draws again whenever the result matches the last pick. For example, if
			// `previousRandomChoice` is 3 and the draw is 3, it draws again until some other value
			// comes up. The field is shared with the bottle and castaway dialogues, so the last
			// index picked in any of them is excluded here as well.
			int randomValue = -1;
			do
			{
				randomValue = GameBase.ptr.Rand.GetInt(9);
			} while (randomValue == previousRandomChoice);
			previousRandomChoice = randomValue;

			// Any drawn value that no case from 0 to 5 handles falls to the bracelet line, so that
			// line covers every remaining result of `GetInt(9)`.
			switch (randomValue)
			{
				case 0:
					AddText( "Chase me off he did! Chased me away from my own camp! The old fool! Squawk!");
					break;

				case 1:
					AddText( "You think I'm mad? I'm not the one talking to a bird!");
					break;

				case 2:
					AddText( "... gold... lovely gold... buried in the ground... pieces of eight!");
					break;

				case 3:
					AddText( "My lovely ship... what happened to it? Where did it go? ");
					break;

				case 4:
					AddText( "Are you going to drink that? Are you really going to drink that? Try the seawater instead, you old fool!");
					break;

				case 5:
					AddText( "How many pantaloons did you say you could fit into that bag? Squawk!");
					break;

				default:
					AddText( "Golden bracelet! The old fool cherished it! He lost it on the beach!");
					break;
			}

			AddChoice( "That's all, thanks", Buttons.A, CastawayIsland05Beach);
			AddChoice( "Tell me more", Buttons.Y, CastawayIsland05BeachSpeakToParrot);
		}
		public void CastawayIsland15Desert(object sender, EventArgs args)
		{
			// Grid coordinates grow to the east and north. This cell, (-2, 3), lies one step west
			// of `CastawayIsland25Desert` at (-1, 3), and `CastawayIsland26Desert` at (-1, 2) is
			// south of that cell.
			AddMapPosition(-2, 3);
			UpdateBackground( "sand_dunes_3");
			mapLocationDescription = "Desert";
			AddText( "You are in the dunes of a desert island.");
			// The island scenes map exits to buttons in a fixed way: X goes west, B goes east, Y
			// goes north and A goes south. Changing a button here should keep that pattern so the
			// controls stay predictable.
			AddChoice( "West to beach", Buttons.X, CastawayIsland05Beach);
			AddChoice( "East", Buttons.B, CastawayIsland25Desert);
			AddChoice( "North", Buttons.Y, CastawayIsland14Desert);
		}

		public void CastawayIsland25Desert(object sender, EventArgs args)
		{
			AddMapPosition(-1, 3);
			UpdateBackground( "sand_dunes_3");
			mapLocationDescription = "Desert";
			AddText( "You are in the dunes of a desert island. You see an oasis to the east.");
			AddChoice( "West", Buttons.X, CastawayIsland15Desert);
			AddChoice( "East to oasis", Buttons.B, CastawayIsland35Oasis);
			AddChoice( "North", Buttons.Y, CastawayIsland24Desert);
			AddChoice( "South", Buttons.A, CastawayIsland26Desert);
		}

		public void CastawayIsland35Oasis(object sender, EventArgs args)
		{
			AddMapPosition(0, 3);
			UpdateBackground( "desert_oasis_2");
			mapLocationDescription = "Oasis";
			AddText( "You are at a beautiful oasis in the middle of the desert.");
			AddChoice( "West into desert", Buttons.X, CastawayIsland25Desert);
			AddChoice( "East into desert", Buttons.B, CastawayIsland45Desert);
			AddChoice( "North into desert", Buttons.Y, CastawayIsland34Desert);
			AddChoice( "South into desert", Buttons.A, CastawayIsland36Desert);
		}

		public void CastawayIsland45Desert(object sender, EventArgs args)
		{
			AddMapPosition(1, 3);
			UpdateBackground( "sand_dunes_3");
			mapLocationDescription = "Desert";
			AddText( "You are in the dunes of a desert island. You see an oasis to the west.");
			AddChoice( "West to oasis", Buttons.X, CastawayIsland35Oasis);
			AddChoice( "East", Buttons.B, CastawayIsland55Desert);
			AddChoice( "South", Buttons.A, CastawayIsland46Desert);
		}

		public void CastawayIsland55Desert(object sender, EventArgs args)
		{
			AddMapPosition(2, 3);
			UpdateBackground( "sand_dunes_3");
			mapLocationDescription = "Desert";
			AddText( "You are in the dunes of a desert island.");
			AddChoice( "West", Buttons.X, CastawayIsland45Desert);
			AddChoice( "East", Buttons.B, CastawayIsland65Desert);
			AddChoice( "North", Buttons.Y, CastawayIsland54Desert);
		}

		public void CastawayIsland65Desert(object sender, EventArgs args)
		{
			AddMapPosition(3, 3);
			UpdateBackground( "sand_dunes_3");
			mapLocationDescription = "Desert";
			AddText( "You are in the dunes of a desert island.");
			AddChoice( "West", Buttons.X, CastawayIsland55Desert);
			AddChoice( "North", Buttons.Y, CastawayIsland64Desert);
			AddChoice( "South", Buttons.A, CastawayIsland66Desert);
		}
		
		public void CastawayIsland75Desert(object sender, EventArgs args)
		{
			AddMapPosition(4, 3);
			UpdateBackground( "sand_dunes_3");
			mapLocationDescription = "Desert";
			// The dig marker controls two things in this scene: the hole description, and whether
			// the dig choice is offered at all. Once the player has dug here, the choice is gone
			// for good, because nothing in this code removes the action again.
			if (!actions.Contains(PirateAdventureAction.CastawayIslandDugForTreasture8))
			{
				AddText( "You are in the dunes of a desert island.");
				if (actions.Contains(PirateAdventureAction.FoundSpade))
				{
					// X is free because this cell has no west exit. The dig choice therefore takes
					// the west button instead of clashing with one of the movement buttons below.
					AddChoice( "Dig for treasure", Buttons.X, CastawayIsland75DesertDigForTreasure);
				}
			}
			else
			{
				AddText( "You are in the dunes of a desert island. There is a hole in the ground here.");
			}
			AddChoice("East to beach", Buttons.B, CastawayIsland85Beach);
			AddChoice("North", Buttons.Y, CastawayIsland74Desert);
			AddChoice( "South to beach", Buttons.A, CastawayIsland76Beach);
		}

		public void CastawayIsland75DesertDigForTreasure(object sender, EventArgs args)
		{
			UpdateBackground( "sand_dunes_3");
			AddText( "You dig for a while but find nothing.");
			PlayVoice( "DamnAndBlast");
			// Setting the marker before the player goes back to `CastawayIsland75Desert` means the
			// rebuilt scene shows the hole and no longer offers the dig choice.
			AddAction(PirateAdventureAction.CastawayIslandDugForTreasture8);
			AddChoice( "Continue", Buttons.A, CastawayIsland75Desert);
		}

		public void CastawayIsland85Beach(object sender, EventArgs args)
		{
			AddMapPosition(5, 3);
			UpdateBackground( "beach1");
			mapLocationDescription = "Beach";
			AddText( "You are on the beach of a desert island");
			AddChoice( "West into desert", Buttons.X, CastawayIsland75Desert);
			AddChoice( "North along beach", Buttons.Y, CastawayIsland84Beach);
		}

		public void CastawayIsland06Beach(object sender, EventArgs args)
		{
			AddMapPosition(-3, 2);
			UpdateBackground( "beach1");
			mapLocationDescription = "Beach";
			AddText( "You are on the beach of a desert island");
			AddChoice( "East into desert", Buttons.B, CastawayIsland16Desert);
			AddChoice( "North along beach", Buttons.Y, CastawayIsland05Beach);
		}

		public void CastawayIsland16Desert(object sender, EventArgs args)
		{
			AddMapPosition(-2, 2);
			UpdateBackground( "sand_dunes_3");
			mapLocationDescription = "Desert";
			if (!actions.Contains(PirateAdventureAction.CastawayIslandDugForTreasture6))
			{
				AddText( "You are in the dunes of a desert island.");
				if (actions.Contains(PirateAdventureAction.FoundSpade))
				{
					// Y is free here because this cell has no north exit. `CastawayIsland56Desert`
					// uses Y for its dig choice for the same reason.
					AddChoice( "Dig for treasure", Buttons.Y, CastawayIsland16DesertDigForTreasure);
				}
			}
			else
			{
				AddText( "You are in the dunes of a desert island. There is a hole in the ground here.");
			}
			AddChoice( "West to beach", Buttons.X, CastawayIsland06Beach);
			AddChoice( "East", Buttons.B, CastawayIsland26Desert);
			AddChoice( "South to beach", Buttons.A, CastawayIsland17MessagesInBottles);
		}

		public void CastawayIsland16DesertDigForTreasure(object sender, EventArgs args)
		{
			UpdateBackground( "sand_dunes_3");
			mapLocationDescription = "Desert";
			AddText( "You dig for a while but find nothing.");
			PlayVoice( "DamnAndBlast");
			// Each dig spot has its own marker (6, 7 or 8), so digging at one spot leaves the dig
			// choice open at the others.
			AddAction(PirateAdventureAction.CastawayIslandDugForTreasture6);
			AddChoice( "Continue", Buttons.A, CastawayIsland16Desert);
		}

		public void CastawayIsland26Desert(object sender, EventArgs args)
		{
			AddMapPosition(-1, 2);
			UpdateBackground( "sand_dunes_3");
			mapLocationDescription = "Desert";
			AddText( "You are in the dunes of a desert island.");
			AddChoice( "West", Buttons.X, CastawayIsland16Desert);
			AddChoice( "East", Buttons.B, CastawayIsland36Desert);
			AddChoice( "North", Buttons.Y, CastawayIsland25Desert);
			AddChoice( "South towards camp", Buttons.A, CastawayIsland27CastawayCamp);
		}

		public void CastawayIsland36Desert(object sender, EventArgs args)
		{
			AddMapPosition(0, 2);
			UpdateBackground( "sand_dunes_3");
			mapLocationDescription = "Desert";
			AddText( "You are in the dunes of a desert island. You see an oasis to the north.");
			AddChoice( "West", Buttons.X, CastawayIsland26Desert);
			AddChoice( "East", Buttons.B, CastawayIsland46Desert);
			AddChoice( "North to oasis", Buttons.Y, CastawayIsland35Oasis);
			AddChoice( "South", Buttons.A, CastawayIsland37Desert);
		}

		public void CastawayIsland46Desert(object sender, EventArgs args)
		{
			AddMapPosition(1, 2);
			UpdateBackground( "sand_dunes_3");
			mapLocationDescription = "Desert";
			AddText( "You are in the dunes of a desert island.");
			AddChoice( "West", Buttons.X, CastawayIsland36Desert);
			AddChoice( "East", Buttons.B, CastawayIsland56Desert);
			AddChoice( "North", Buttons.Y, CastawayIsland45Desert);
			AddChoice( "South", Buttons.A, CastawayIsland47Desert);
		}

		public void CastawayIsland56Desert(object sender, EventArgs args)
		{
			AddMapPosition(2, 2);
			UpdateBackground( "sand_dunes_3");
			mapLocationDescription = "Desert";
			if (!actions.Contains(PirateAdventureAction.CastawayIslandDugForTreasture7))
			{
				AddText( "You are in the dunes of a desert island.");
				if (actions.Contains(PirateAdventureAction.FoundSpade))
				{
					AddChoice( "Dig for treasure", Buttons.Y, CastawayIsland56DesertDigForTreasure);
				}
			}
			else
			{
				AddText( "You are in the dunes of a desert island. There is a hole in the ground here.");
			}
			AddChoice( "West", Buttons.X, CastawayIsland46Desert);
			AddChoice( "East", Buttons.B, CastawayIsland66Desert);
			AddChoice( "South", Buttons.A, CastawayIsland57Desert);
		}

		public void CastawayIsland56DesertDigForTreasure(object sender, EventArgs args)
		{
			UpdateBackground( "sand_dunes_3");
			AddText( "You dig for a while but find nothing.");
			PlayVoice( "Damn");
			AddAction(PirateAdventureAction.CastawayIslandDugForTreasture7);
			AddChoice( "Continue", Buttons.A, CastawayIsland56Desert);
		}

		public void CastawayIsland66Desert(object sender, EventArgs args)
		{
			AddMapPosition(3, 2);
			UpdateBackground( "sand_dunes_3");
			mapLocationDescription = "Desert";
			AddText( "You are in the dunes of a desert island.");
			AddChoice( "West", Buttons.X, CastawayIsland56Desert);
			AddChoice( "East to beach", Buttons.B, CastawayIsland76Beach);
			AddChoice( "North", Buttons.Y, CastawayIsland65Desert);
			AddChoice( "South to beach", Buttons.A, CastawayIsland67Beach);
		}

		public void CastawayIsland76Beach(object sender, EventArgs args)
		{
			AddMapPosition(4, 2);
			UpdateBackground( "beach1");
			mapLocationDescription = "Beach";
			AddText( "You are on the beach of a desert island");
			AddChoice( "West into desert", Buttons.X, CastawayIsland66Desert);
			AddChoice( "North into desert", Buttons.Y, CastawayIsland75Desert);
		}

		public void CastawayIsland17MessagesInBottles(object sender, EventArgs args)
		{
			AddMapPosition(-2, 1);
			UpdateBackground( "beach_bottle");
			mapLocationDescription = "Bottle bay";
			// The voice plays on every arrival, including each return through "Continue" after the
			// player reads a bottle.
			PlayVoice(AudioPlayed.SoManyBottles);
			AddText( "You are on the beach of a desert island. Lots of bottles are washed up against the beach here. They all seem to have messages in them...");
			AddChoice( "East to camp", Buttons.B, CastawayIsland27CastawayCamp);
			AddChoice( "North into desert", Buttons.Y, CastawayIsland16Desert);
			AddChoice( "Examine bottles", Buttons.A, CastawayIsland17MessagesInBottlesExamineBottle);
		}

		public void CastawayIsland17MessagesInBottlesExamineBottle(object sender, EventArgs args)
		{
			// The number of possible results here differs from the other dialogues, but
			// `previousRandomChoice` is shared with them. A value left by the parrot or the
			// castaway can therefore block the same index from coming up here.
			int randomValue = -1;
			do
			{
				randomValue = GameBase.ptr.Rand.GetInt(6);
			} while (randomValue == previousRandomChoice);

			// Once the map bottle has been found, drawing 0 restarts the whole handler so that a
			// new value is drawn. This happens before `previousRandomChoice` is updated, so the
			// field still holds the earlier pick when the handler runs again. Without this check,
			// the map text would show again and `AddAction` would run a second time for a flag
			// that is already set.
			if (randomValue == 0 && actions.Contains(PirateAdventureAction.DerelictShipDiscovered))
			{
				CastawayIsland17MessagesInBottlesExamineBottle(this, EventArgs.Empty);
				return;
			}

			previousRandomChoice = randomValue;

			switch (randomValue)
			{
				case 0:
					AddText( "You look at the message, which appears to be a map showing the location of a ship in the ocean. Maybe you should head out to see to see if you can find it?");
					// Setting this flag opens the way to the derelict ship elsewhere and stops
					// case 0 from being picked again by the check above.
					AddAction(PirateAdventureAction.DerelictShipDiscovered);
					GameBase.ptr.AudioManager.PlaySound(successSound);
					break;

				case 1:
					AddText( "The note reads : \"I'll send an S.O.S. to the world, I hope that someone gets my... message in a bottle\"");
					break;

				case 2:
					AddText( "The note reads : \"This pesky parrot! I throw it overboard and it just flies straight back!\"");
					break;

				case 3:
					AddText( "The note reads : \"I've been on this ship for months and still can't find the duty free...\"");
					break;

				case 4:
					AddText( "The note reads : \"This leaky ship feels so unsafe... I wish they would hurry up and invent lifeboats\"");
					break;

				default:
					AddText( "The note reads : \"Six months at sea with only men for company... and I'm beginning to like it...\"");
					break;
			}

			AddChoice( "Examine another bottle", Buttons.Y, CastawayIsland17MessagesInBottlesExamineBottle);
			AddChoice( "Continue", Buttons.A, CastawayIsland17MessagesInBottles);
		}

		/// <summary>
		/// Setting `character` back to `Max` undoes the castaway speaker chosen in
		/// `CastawayIsland27CastawayCampSpeakToMan` whenever the player returns to the camp.
		/// </summary>
		public void CastawayIsland27CastawayCamp(object sender, EventArgs args)
		{
			AddMapPosition(-1, 1);
			character = PirateAdventureCharacter.Max;
			UpdateBackground( "beach_hut");
			mapLocationDescription = "Beach camp";
			AddText( "You are at the beach. There is a camp of sorts here, including small building made of pieces of driftwood. A burning fire is in front of it and spears are propped against a tree, some of them with fish on them. There is a crazy man here, dressed in rags.");
			AddChoice("West along beach", Buttons.X, CastawayIsland17MessagesInBottles);
			AddChoice( "East into desert", Buttons.B, CastawayIsland37Desert);
			AddChoice( "North into desert", Buttons.Y, CastawayIsland26Desert);
			AddChoice( "Speak to man", Buttons.A, CastawayIsland27CastawayCampSpeakToMan);
		}

		public void CastawayIsland27CastawayCampSpeakToMan(object sender, EventArgs args)
		{
			// The castaway voice line plays again on every "Tell me more", because that choice
			// calls this same handler again.
			PlayVoice( AudioPlayed.YourABitMadArentYou);
			character = PirateAdventureCharacter.CastawayIslandCastaway;
			
			int randomValue = -1;
			do
			{
				randomValue = GameBase.ptr.Rand.GetInt(10);
			} while (randomValue == previousRandomChoice);
			previousRandomChoice = randomValue;

			// Cases 0 to 6 have their own lines, and every other result of `GetInt(10)` gives the
			// bracelet line. The bracelet line is therefore more likely to come up than any single
			// numbered case.
			switch (randomValue)
			{
				case 0:
					AddText( "My lovely ship... my lovely ship... whatever happened to it? I wrote down the location and put it in a bottle...");
					break;

				case 1:
					AddText( "How long have I been here? Well let me see... 100 years? 10 minutes? 5 centuries? All of the above, and none!");
					break;

				case 2:
					AddText( "Coconuts! Coconuts every day! I eat them and I think of them! Oh, for the touch of a woman!");
					break;

				case 3:
					AddText( "I love my bird as much as the next man, but she drove me wild! I chased her off, I did!");
					break;

				case 4:
					AddText( "Even sea water doesn't taste so bad when the only alternative is to drink your own... well never mind...");
					break;

				case 5:
					AddText( "You're not the first pirate to pass this way! The other had a blond beard. Quite silly he looked as well...");
					break;

				case 6:
					AddText( "Treasure? Treasure you say? I know I left it somewhere on this island! Did you bring a spade?");
					break;

				default:
					AddText( "I lost my lovely golden bracelet on the beach somewhere...");
					break;
			}

			AddChoice( "That's all, thanks", Buttons.A, CastawayIsland27CastawayCamp);
			AddChoice( "Tell me more", Buttons.Y, CastawayIsland27CastawayCampSpeakToMan);
		}

		public void CastawayIsland37Desert(object sender, EventArgs args)
		{
			AddMapPosition(0, 1);
			// Unlike its neighbouring cells, this one sets `gameLocation`. Any code that reads
			// `gameLocation` sees the value `Max` after the player passes through this cell.
			gameLocation = PirateAdventureLocation.Max;
			UpdateBackground( "sand_dunes_3");
			mapLocationDescription = "Desert";
			AddText( "You are in the dunes of a desert island. There seems to be some kind of camp to the west.");
			AddChoice( "West to camp", Buttons.X, CastawayIsland27CastawayCamp);
			AddChoice( "East", Buttons.B, CastawayIsland47Desert);
			AddChoice( "North", Buttons.Y, CastawayIsland36Desert);
			// This cell has the only south exit. It leads back to `CastawayIslandStart`, which is
			// the way off the island from the grid scenes in this file.
			AddChoice( "South towards ship", Buttons.A, CastawayIslandStart);
		}

		public void CastawayIsland47Desert(object sender, EventArgs args)
		{
			AddMapPosition(1, 1);
			UpdateBackground( "sand_dunes_3");
			mapLocationDescription = "Desert";
			AddText( "You are in the dunes of a desert island.");
			AddChoice( "West", Buttons.X, CastawayIsland37Desert);
			AddChoice( "East", Buttons.B, CastawayIsland57Desert);
			AddChoice( "North", Buttons.Y, CastawayIsland46Desert);
		}

		public void CastawayIsland57Desert(object sender, EventArgs args)
		{
			AddMapPosition(2, 1);
			UpdateBackground( "sand_dunes_3");
			mapLocationDescription = "Desert";
			AddText( "You are in the dunes of a desert island.");
			AddChoice( "West", Buttons.X, CastawayIsland47Desert);
			AddChoice( "East", Buttons.B, CastawayIsland67Beach);
			AddChoice( "North", Buttons.Y, CastawayIsland56Desert);
		}

		public void CastawayIsland67Beach(object sender, EventArgs args)
		{
			AddMapPosition(3, 1);
			UpdateBackground( "beach1");
			mapLocationDescription = "Beach";
			AddText( "You are on the beach of a desert island");
			AddChoice( "West", Buttons.X, CastawayIsland57Desert);
			AddChoice( "North", Buttons.Y, CastawayIsland66Desert);
		}

		public void MonsterIslandStart(object sender, EventArgs args)
		{
			// Once the Kraken has been scared off, every visit skips the encounter and lands
			// straight on the beach. This check must come before the ship-size test; otherwise the
			// fight would replay.
			if (actions.Contains(PirateAdventureAction.MonsterIslandScaredOffKraken))
			{
				UpdateBackground( "beach4");
				// These assignments switch the current location, the ocean map location and the
				// active map to Monster Island. `AddMapPosition(0, 0)` then places the player at
				// the island's origin, which is the landing beach.
				gameLocation = PirateAdventureLocation.MonsterIsland;
				oceanMapLocation = PirateAdventureLocation.MonsterIsland;
				map = PirateAdventureMap.MonsterIsland;
				AddMapPosition(0, 0);
				mapLocationDescription = "Beach";
				AddText( "You are on the beach at the ominously-named \"Monster Island\". A dense jungle stretches away to the north, from which you can hear all kinds of animal noises, most of which are not very welcoming. Beaches lie to either side. You can see a volcano in the far distance.");
				AddChoice( "West along beach", Buttons.X, MonsterIsland14Beach);
				AddChoice( "East along beach", Buttons.B, MonsterIsland34Beach);
				AddChoice( "Head north into jungle", Buttons.Y, MonsterIsland23Jungle);
				// This is the only exit back to the ocean from the island scenes in this file.
				AddChoice( "Set sail!", Buttons.A, OceanMap);
				return;
			}

			// A frigate or larger ship lets the player fight. Below that, the visit ends with the
			// turn-back text further down.
			if (playerStats[(int)(PlayerStatType.ShipType)] >= (int)PirateAdventureShipType.Frigate)
			{
				UpdateBackground( "kraken");
				// A frigate-class visit clears the marker left by an earlier failed approach. This
				// branch does not set `gameLocation` or `oceanMapLocation`; only the beach branch
				// and the turn-back branch do.
				RemoveAction(PirateAdventureAction.MonsterIslandVisitedBefore);
				AddText( "You approach the island and a Kraken emerges from beneath the waves to attack you...");
				AddChoice( "Fire at Kraken", Buttons.X, MonsterIslandFireAtKraken);
				AddChoice( "Capture Kraken", Buttons.Y, MonsterIslandCaptureKraken);
				AddChoice( "Flee", Buttons.B, MonsterIslandFleeKraken);
				return;
			}
			
			// If the ship type is below `Frigate`, the player reaches this branch. It shows the
			// same Kraken background but offers only a "Continue" choice back to the ocean map.
			UpdateBackground( "kraken");
			gameLocation = PirateAdventureLocation.MonsterIsland;
			oceanMapLocation = PirateAdventureLocation.MonsterIsland;
			// Records the failed approach. The player is sent back to the ocean map with no way
			// onto the island until the ship is a frigate or larger.
			AddAction(PirateAdventureAction.MonsterIslandVisitedBefore);
			PlayVoice( "WeWillNeverGetPastThat");
			AddText( "As you approach the island a large shape can be seen in the water moving towards your ship. Your bosun tells you it's the Kraken that guards the island. He tells you that only a ship of the size of a frigate or more will be able to stand up against the monster. You instruct your helmsman to turn back...");
			AddChoice( "Continue", Buttons.A, OceanMap);
		}

		public void MonsterIslandFireAtKraken(object sender, EventArgs args)
		{
			UpdateBackground( "kraken");
			// Adding this flag and then calling `MonsterIslandStart` again sends the player into
			// its first branch, so the beach opens right away.
			AddAction(PirateAdventureAction.MonsterIslandScaredOffKraken);
			AddText( "You wheel the ship around and fire a broadside at the monster, which causes it to flee in panic leaving a trail of blood in its wake. The island is open to you at last...");
			AddChoice( "Continue", Buttons.A, MonsterIslandStart);
		}

		public void MonsterIslandCaptureKraken(object sender, EventArgs args)
		{
			AddText( "You instruct your men to fire grappling hooks at the Kraken in an attempt to capture it, but not surprisingly this doesn't turn out very well. Were you thinking of catching it to keep it as a pet?");
			PlayVoice( "AreYouMad");
			// The crew loses 3 men and the choice returns to `MonsterIslandStart`. No flag was
			// set, so with the same ship the player meets the same Kraken encounter again.
			UpdatePlayerStats(PlayerStatType.Crew, -3);
			PlayDeathScream();
			AddChoice( "Continue", Buttons.A, MonsterIslandStart);
		}

		public void MonsterIslandFleeKraken(object sender, EventArgs args)
		{
			UpdateBackground( "kraken");
			AddText( "The Kraken still looks terrifying, you steer hard to port and flee the area...");
			// Fleeing sets no flag, so the next approach from the ocean map replays the Kraken
			// encounter in full.
			AddChoice( "Continue", Buttons.A, OceanMap);
		}

		public void MonsterIsland00Scrubland(object sender, EventArgs args)
		{
			AddMapPosition(-2, 4);
			UpdateBackground( "scrub2");
			mapLocationDescription = "Scrub";
			// The flower is given only once. It is also skipped if the voodoo charm mission is
			// already complete, so a finished mission does not hand out another flower. After
			// either condition is met, the scene shows only the plain description.
			if (!actions.Contains(PirateAdventureAction.FoundMortisFlower2) && 
				!actions.Contains(PirateAdventureAction.PortSpiceCreateVoodooCharmMissionCompleted))
			{
				AddAction(PirateAdventureAction.FoundMortisFlower2);
				GameBase.ptr.AudioManager.PlaySound(successSound);
				AddText( "You are in an area of scrubland which ends abruptly at steep cliffs. You see a mortis flower growing here, which you decide to keep.");
			}
			else
			{
				AddText( "You are in an area of scrubland which ends abruptly at steep cliffs.");
			}
			AddChoice( "East", Buttons.B, MonsterIsland10Scrubland);
		}

		public void MonsterIsland10Scrubland(object sender, EventArgs args)
		{
			AddMapPosition(-1, 4);
			UpdateBackground( "scrub2");
			mapLocationDescription = "Scrub";
			AddText( "You are in an area of scrubland. The place is mercifully free of animals.");
			AddChoice( "West", Buttons.X, MonsterIsland00Scrubland);
			AddChoice( "South", Buttons.A, MonsterIsland11Scrubland);
		}

		public void MonsterIsland20Scrubland(object sender, EventArgs args)
		{
			AddMapPosition(0, 4);
			UpdateBackground( "scrub2");
			mapLocationDescription = "Scrub";
			AddText( "You are in scrubland which stretches away to the east and south. The place is mercifully free of animals.");
			AddChoice( "East", Buttons.B, MonsterIsland30Scrubland);
			AddChoice( "South", Buttons.A, MonsterIsland21ScrublandBoulder);
		}

		public void MonsterIsland30Scrubland(object sender, EventArgs args)
		{
			AddMapPosition(1, 4);
			UpdateBackground( "scrub2");
			mapLocationDescription = "Scrub";
			AddText( "You are in scrubland which stretches away to the west and south.");
			AddChoice( "West", Buttons.X, MonsterIsland20Scrubland);
			AddChoice( "South", Buttons.A, MonsterIsland31ScrublandMermaid);
		}

		public void MonsterIsland40VolcanoSummit1(object sender, EventArgs args)
		{
			AddMapPosition(2, 4);
			UpdateBackground( "volcano_rim_3");
			mapLocationDescription = "Volcano";
			// The "Examine object" choice only appears while the mirror piece has not been taken.
			// After `MonsterIsland40VolcanoSummit1GetMirrorPiece` sets the flag, the rebuilt scene
			// shows only the description and the descend choice.
			if (actions.Contains(PirateAdventureAction.FoundMirrorPieceMonsterIsland))
			{
				AddText( "You are at the summit of the volcano. Despite keeping a safe distance from the volcano rim, the heat is still intense.");
			}
			else
			{
				AddText( "You are at the summit of the volcano. Despite keeping a safe distance from the volcano rim, the heat is still intense. There appears to be an object glinting in the light by the rim...");
				AddChoice( "Examine object", Buttons.Y, MonsterIsland40VolcanoSummit1GetMirrorPiece);
			}
			AddChoice( "Descend volcano", Buttons.A, MonsterIsland50VolcanoSummit2);
		}

		public void MonsterIsland40VolcanoSummit1GetMirrorPiece(object sender, EventArgs args)
		{
			// The flag is set before "Continue" rebuilds the summit scene, and that rebuild drops
			// the "Examine object" choice. The piece can therefore be collected only once.
			AddAction(PirateAdventureAction.FoundMirrorPieceMonsterIsland);
			GameBase.ptr.AudioManager.PlaySound(foundMirrorPieceSound);
			AddText( "Although the heat is almost too intense to bear you manage to retrieve the object from the rim. It's a piece of the magical mirror!");
			AddChoice( "Continue", Buttons.A, MonsterIsland40VolcanoSummit1);
		}
	}
}
