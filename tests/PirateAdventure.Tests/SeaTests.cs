/*
 * Drives a real game with key presses to check ships, crew and the sea. Each test starts at Port
 * Crown's east harbour through Harbour, writes gold, crew and ship straight into playerStats, then
 * walks scenes and chooses menu rows. It reads private fields such as menu and the scene and
 * choice text managers. GiveSloop, ToShipyard and ToSeaBattle assume that east harbour start, and
 * Stats returns six stats in the fixed order the expected arrays follow.
 */
using System.Linq;
using _Core;
using _Game;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace PirateAdventure.Tests
{
	/// <summary>
	/// The Port Crown shipyard office, setting sail from the harbour, the ocean screen with its
	/// destinations and the sea battle it opens, and the Kraken at Monster Island (issue 6).
	/// </summary>
	public class SeaTests
	{
		[Fact]
		public void BuyingAShipTakesItsCostAndSetsItsStats()
		{
			TestGame.Run(game =>
			{
				PaGameScreen screen = game.Harbour(1000);
				PaGameScreenShipyard shipyard = ToShipyard(game);
				UIMenu menu = TestGame.Field<UIMenu>(shipyard, "menu");
				// The office opens with row 2 selected, so Choose below presses Down once to reach
				// row 3.
				Assert.Equal(2, menu.SelectionIndex());
				Assert.Equal(UiState.TEXT_DISABLED, menu.Get(4).UiState);
				// Buying row 3 with 1000 gold leaves 200, so the Merchantman costs 800, and crew
				// goes from the 1 that Harbour gave to 41.
				Choose(game, menu, 3);
				Assert.Equal(new[] { 200, 41, (int)PirateAdventureShipType.Merchantman, 20, 100, 20 }, Stats(screen));
				Assert.Contains("Your ship : Merchantman", TestGame.Field<Entity>(shipyard, "entityPlayerStats").GetText());
				// The Sloop is smaller and the rest cost more than the 200 gold left.
				Assert.All(Enumerable.Range(0, 9), row => Assert.Equal(UiState.TEXT_DISABLED, menu.Get(row).UiState));
				// One Up press is expected to land on row 9, past the disabled rows, and choosing
				// it leaves the office without spending, as the unchanged 200 gold shows.
				game.Press(Keys.Up);
				Assert.Equal(9, menu.SelectionIndex());
				game.Press(Keys.Enter);
				Assert.IsType<PaGameScreen>(game.Top);
				Assert.Equal(200, screen.playerStats[(int)PlayerStatType.Gold]);
			});
		}

		[Fact]
		public void HiringAndRepairingTakeGoldAndStopAtTheShipsLimits()
		{
			TestGame.Run(game =>
			{
				PaGameScreen screen = game.Harbour(430);
				GiveSloop(screen, 2);
				screen.playerStats[(int)PlayerStatType.ShipHull] = 10;
				PaGameScreenShipyard shipyard = ToShipyard(game);
				UIMenu menu = TestGame.Field<UIMenu>(shipyard, "menu");
				// Hiring from 430 gold and 2 men gives 230 and 22, that is 20 men for 200 gold, 10
				// each.
				Choose(game, menu, 1);
				Assert.Equal(new[] { 230, 22 }, Stats(screen).Take(2));
				// The second hire stops at 40 men, so only 18 are added for 180 gold, leaving 50,
				// and the hire row is then disabled.
				Choose(game, menu, 1);
				Assert.Equal(new[] { 50, 40 }, Stats(screen).Take(2));
				Assert.Equal(UiState.TEXT_DISABLED, menu.Get(1).UiState);
				// Repairing with 50 gold raises the hull from 10 to 15 at 10 gold a point and
				// spends everything, so the repair row is disabled even though the hull is still
				// short of 20.
				Choose(game, menu, 0);
				Assert.Equal(0, screen.playerStats[(int)PlayerStatType.Gold]);
				Assert.Equal(15, screen.playerStats[(int)PlayerStatType.ShipHull]);
				Assert.Equal(UiState.TEXT_DISABLED, menu.Get(0).UiState);
				Assert.Contains("Hull strength : 15 / 20", TestGame.Field<Entity>(shipyard, "entityPlayerStats").GetText());
				game.Press(Keys.Escape);
				Assert.IsType<PaGameScreen>(game.Top);
			});
		}

		[Fact]
		public void SettingSailNeedsAShipAndACrew()
		{
			TestGame.Run(game =>
			{
				PaGameScreen screen = game.Harbour(0);
				// Left reaches the central harbour and Up tries to set sail, which the scene
				// refuses without a ship.
				game.Walk(Keys.Left, Keys.Up);
				Assert.Contains("swim your way", TestGame.SceneText(screen));
				GiveSloop(screen, 1);
				// A single man counts as no crew, the same as zero below; Down then Up tries
				// setting sail again after each change.
				game.Walk(Keys.Down, Keys.Up);
				Assert.Contains("your ship is without a crew", TestGame.SceneText(screen));
				Assert.IsType<PaGameScreen>(game.Top);
				screen.playerStats[(int)PlayerStatType.Crew] = 0;
				game.Walk(Keys.Down, Keys.Up);
				Assert.Contains("your ship is without a crew", TestGame.SceneText(screen));
				screen.playerStats[(int)PlayerStatType.Crew] = 40;
				game.Walk(Keys.Down, Keys.Up);
				Assert.IsType<PaGameScreenOcean>(game.Top);
			});
		}

		[Fact]
		public void OceanListsTheDestinationsAndSailsToTheChosenOne()
		{
			TestGame.Run(game =>
			{
				PaGameScreen screen = game.Harbour(0);
				GiveSloop(screen, 40);
				game.Walk(Keys.Left, Keys.Up);
				PaGameScreenOcean ocean = Assert.IsType<PaGameScreenOcean>(game.Top);
				UIMenu menu = TestGame.Field<UIMenu>(ocean, "menu");
				Entity ship = TestGame.Field<Entity>(ocean, "entityShip");
				Assert.Equal(new[] { "Port Crown", "Port Scumm", "Port Spice", "Cannibal Island", "Isle Of The Amazonians", "Castaway Island", "Monster Island",
					"undiscovered", "undiscovered", "undiscovered", "undiscovered", "undiscovered", "Sea battle" },
					Enumerable.Range(0, menu.Count()).Select(row => menu.Get(row).GetText()));
				// Rows 7 to 11, the undiscovered places, are faded rather than removed, so the
				// menu keeps 13 rows and Sea battle stays at row 12.
				Assert.All(Enumerable.Range(7, 5), row => Assert.Equal(UiState.Faded, menu.Get(row).UiState));
				Assert.Equal(new Vector2(200, 550), ship.Position);
				// The ship marker follows the selection: moving from Port Crown to Port Scumm
				// moves it from (200, 550) to (700, 300).
				game.Press(Keys.Down);
				Assert.Equal(new Vector2(700, 300), ship.Position);
				// The inventory opens over the ocean, and Escape must return to the same ocean
				// instance, not a new one.
				game.Press(Keys.I);
				Assert.IsType<PaGameScreenInventory>(game.Top);
				game.Press(Keys.Escape);
				Assert.Same(ocean, game.Top);
				// Six more Downs from row 1 reach row 12, Sea battle, without choosing it.
				game.Walk(Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Down);
				Assert.Equal(12, menu.SelectionIndex());
				game.Press(Keys.Escape);
				Assert.IsType<PaGameScreen>(game.Top);
				Assert.Contains("You are in Port Crown harbor", TestGame.SceneText(screen));
				// Up sets sail again, and Choose moves from wherever the selection now is to row
				// 1, Port Scumm.
				game.Press(Keys.Up);
				Choose(game, TestGame.Field<UIMenu>(game.Top, "menu"), 1);
				Assert.IsType<PaGameScreen>(game.Top);
				Assert.Contains("moored at the dock in Port Scumm", TestGame.SceneText(screen));
				Assert.Equal(PirateAdventureLocation.PortScumm, screen.oceanMapLocation);
			});
		}

		[Fact]
		public void SeaBattleChangesCrewAndHullAndEnds()
		{
			TestGame.Run(game =>
			{
				PaGameScreen screen = game.Harbour(0);
				GiveSloop(screen, 41);
				PaGameScreenBattleSea battle = ToSeaBattle(game);
				Assert.Equal(new[] { "Fire cannons", "Board enemy ship", "Request their surrender", "Withdraw" }, TestGame.Choices(battle));
				Assert.Equal(TestGame.Field<Entity>(battle, "entityOurHullStrength").Position.X, TestGame.Field<Entity>(battle, "entityOurCrewStrength").Position.X);
				// Left picks the first choice, Fire cannons; the outcome is checked against
				// ranges, with the hull going from 20 to 15 or 16 and the crew from 41 to between
				// 16 and 28.
				game.Press(Keys.Left);
				Assert.InRange(screen.playerStats[(int)PlayerStatType.ShipHull], 15, 16);
				Assert.InRange(screen.playerStats[(int)PlayerStatType.Crew], 16, 28);
				// Firing repeats for at most 10 rounds while the choice is offered, so a battle
				// that never ends fails the assertion below instead of looping forever.
				for (int round = 0; round < 10 && TestGame.Choices(battle).Contains("Fire cannons"); ++round)
				{
					game.Press(Keys.Left);
				}
				Assert.Contains(Assert.Single(TestGame.Choices(battle)), new[] { "Continue", "Retreat" });
				// Down picks the last choice, here the only one, and closes the battle back to the
				// ocean.
				game.Press(Keys.Down);
				Assert.IsType<PaGameScreenOcean>(game.Top);
			});
		}

		[Fact]
		public void WithdrawCostsNothingAndARefusedSurrenderLeavesFightOrRetreat()
		{
			TestGame.Run(game =>
			{
				PaGameScreen screen = game.Harbour(0);
				GiveSloop(screen, 41);
				PaGameScreenBattleSea battle = ToSeaBattle(game);
				// Down picks Withdraw, the last choice; the stats then equal what GiveSloop set,
				// with the Sloop appearing as ship type 0.
				game.Press(Keys.Down);
				Assert.Equal(new[] { "Continue" }, TestGame.Choices(battle));
				Assert.Equal(new[] { 0, 41, 0, 20, 100, 20 }, Stats(screen));
				game.Press(Keys.Down);
				Assert.IsType<PaGameScreenOcean>(game.Top);
				// The ocean menu kept Sea battle selected, so Enter alone opens a second battle.
				game.Press(Keys.Enter);
				battle = Assert.IsType<PaGameScreenBattleSea>(game.Top);
				// Up requests surrender, and the refusal costs crew and hull and swaps the choices
				// for fight or retreat.
				game.Press(Keys.Up);
				Assert.True(screen.playerStats[(int)PlayerStatType.Crew] < 41);
				Assert.True(screen.playerStats[(int)PlayerStatType.ShipHull] < 20);
				Assert.Equal(new[] { "Fire cannons", "Board enemy ship", "Retreat" }, TestGame.Choices(battle));
				game.Press(Keys.Down);
				Assert.Contains(Assert.Single(TestGame.Choices(battle)), new[] { "Continue", "Retreat" });
				game.Press(Keys.Down);
				Assert.IsType<PaGameScreenOcean>(game.Top);
			});
		}

		[Fact]
		public void ShipSunkInASeaBattleEndsTheGame()
		{
			TestGame.Run(game =>
			{
				PaGameScreen screen = game.Harbour(0);
				GiveSloop(screen, 41);
				// With one hull point the first volley sinks the ship.
				screen.playerStats[(int)PlayerStatType.ShipHull] = 1;
				PaGameScreenBattleSea battle = ToSeaBattle(game);
				game.Press(Keys.Left);
				Assert.Equal(0, screen.playerStats[(int)PlayerStatType.ShipHull]);
				Assert.Equal(new[] { "Continue" }, TestGame.Choices(battle));
				// Continue then Escape leaves a scrolling text screen with no game screen anywhere
				// in the stack.
				game.Press(Keys.Down);
				game.Press(Keys.Escape);
				Assert.IsType<PaScrollingTextScreen>(game.Top);
				Assert.DoesNotContain(game.Screens, s => s is PaGameScreen);
			});
		}

		[Fact]
		public void KrakenLetsOnlyAFrigateOrLargerFight()
		{
			TestGame.Run(game =>
			{
				PaGameScreen screen = game.Harbour(2500);
				// Row 2 buys a ship that the Monster Island scene turns away, so the test later
				// returns to buy row 6, which the assertion shows is a Frigate.
				Choose(game, TestGame.Field<UIMenu>(ToShipyard(game), "menu"), 2);
				game.Press(Keys.Escape);
				// From the shipyard, Right twice returns to the central harbour, Up sets sail, and
				// row 6 is Monster Island.
				game.Walk(Keys.Right, Keys.Right, Keys.Up);
				Choose(game, TestGame.Field<UIMenu>(game.Top, "menu"), 6);
				Assert.Contains("frigate or more", TestGame.SceneText(screen));
				Assert.Equal(new[] { "Continue" }, TestGame.Choices(screen));
				game.Press(Keys.Down);
				Choose(game, TestGame.Field<UIMenu>(game.Top, "menu"), 0);
				game.Walk(Keys.Left, Keys.Left, Keys.Left);
				Choose(game, TestGame.Field<UIMenu>(game.Top, "menu"), 6);
				Assert.Equal((int)PirateAdventureShipType.Frigate, screen.playerStats[(int)PlayerStatType.ShipType]);
				game.Press(Keys.Escape);
				game.Walk(Keys.Right, Keys.Right, Keys.Up);
				Choose(game, TestGame.Field<UIMenu>(game.Top, "menu"), 6);
				Assert.Contains("a Kraken emerges", TestGame.SceneText(screen));
				Assert.Equal(new[] { "Fire at Kraken", "Capture Kraken", "Flee" }, TestGame.Choices(screen));
			});
		}

		/// <summary>
		/// Gives the player a Sloop as the shipyard sells it, with crew men aboard.
		/// </summary>
		private static void GiveSloop(PaGameScreen screen, int crew)
		{
			screen.playerStats[(int)PlayerStatType.ShipType] = (int)PirateAdventureShipType.Sloop;
			screen.playerStats[(int)PlayerStatType.Crew] = crew;
			screen.playerStats[(int)PlayerStatType.ShipHull] = 20;
			screen.playerStats[(int)PlayerStatType.ShipSpeed] = 100;
			screen.playerStats[(int)PlayerStatType.ShipNumCannons] = 20;
		}

		/// <summary>
		/// From the east harbour: central harbour, west harbour, shipyard, shipyard office.
		/// </summary>
		private static PaGameScreenShipyard ToShipyard(TestGame game)
		{
			game.Walk(Keys.Left, Keys.Left, Keys.Left, Keys.Left);
			return Assert.IsType<PaGameScreenShipyard>(game.Top);
		}

		/// <summary>
		/// From the east harbour: central harbour, set sail, then the ocean menu's Sea battle.
		/// </summary>
		private static PaGameScreenBattleSea ToSeaBattle(TestGame game)
		{
			game.Walk(Keys.Left, Keys.Up);
			Choose(game, TestGame.Field<UIMenu>(game.Top, "menu"), 12);
			return Assert.IsType<PaGameScreenBattleSea>(game.Top);
		}

		/// <summary>
		/// Moves a menu's selection to row with the arrow keys, then chooses it.
		/// </summary>
		private static void Choose(TestGame game, UIMenu menu, int row)
		{
			// The direction is fixed once from the starting selection, and the loop is bounded by
			// the row count, so an unreachable row ends in the assertion failing rather than a
			// hang.
			Keys key = row > menu.SelectionIndex() ? Keys.Down : Keys.Up;
			for (int step = 0; step < menu.Count() && menu.SelectionIndex() != row; ++step)
			{
				game.Press(key);
			}
			Assert.Equal(row, menu.SelectionIndex());
			game.Press(Keys.Enter);
		}

		/// <summary>
		/// Gold, crew, ship type, hull, speed and cannons.
		/// </summary>
		private static int[] Stats(PaGameScreen screen)
		{
			return new[] { PlayerStatType.Gold, PlayerStatType.Crew, PlayerStatType.ShipType, PlayerStatType.ShipHull, PlayerStatType.ShipSpeed, PlayerStatType.ShipNumCannons }
				.Select(stat => screen.playerStats[(int)stat]).ToArray();
		}

	}
}
