/*
 * Each test drives the real screens through TestGame.Run, pressing keys and waiting frames, then
 * checks the screen stack, scene text, choices and private fields read by TestGame.Field. To skip
 * long play, several tests set PaGameScreen's public state (actions, playerStats, battles)
 * directly or call its scene methods as event handlers. The arrow keys choose by direction: Down
 * takes the choice with the A icon, Left X, Right B and Up Y, as the icons asserted in
 * ChoicesLeadFromSceneToScene show.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using _Core;
using _Game;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace PirateAdventure.Tests
{
	/// <summary>
	/// The adventure from the main menu's New game: the intro pages, scenes and their choices, the
	/// island map, the inventory and quest log, the pause overlay, and the ways the game ends.
	/// </summary>
	public class AdventureTests
	{
		[Fact]
		public void NewGameShowsBothIntroPagesThenTheHarbour()
		{
			TestGame.Run(game =>
			{
				game.ToMainMenu();
				// Enter picks the first main menu row, "New game".
				game.Press(Keys.Enter);
				Assert.Equal(4, game.Screens.Count);
				foreach (string story in new[] { "the golden age of piracy", "hands you the key to your cell" })
				{
					PaScrollingTextScreen intro = Assert.IsType<PaScrollingTextScreen>(game.Top);
					EntityManager entities = TestGame.Field<EntityManager>(intro, "entityManager");
					Assert.NotNull(TestGame.Field<SoundHandle>(intro, "voiceHandle"));
					game.Wait(400);
					// The letter A key; pressing it mid-scroll leaves the intro on top, as the
					// next assert checks.
					game.Press(Keys.A);
					Assert.Same(intro, game.Top);
					Entity text = Assert.Single(entities);
					// The text is word-wrapped, so line breaks are turned back into spaces before
					// searching for a phrase.
					Assert.Contains(story, text.GetText().Replace('\n', ' '));
					// An alpha between 0.1 and 0.9 and a position above 499 show the page is still
					// fading in and scrolling.
					Assert.InRange(text.Alpha, 0.1f, 0.9f);
					Assert.InRange(text.Position.Y, Resolution.SafeAreaYOffset + 100f, 499f);
					game.Wait(100);
					// Before this wait the manager held only the text; the Continue row appears
					// after it, with the seven leading spaces every choice label has.
					Assert.Equal("       Continue", entities[1].GetText());
					game.Press(Keys.A);
				}
				PaGameScreen screen = Assert.IsType<PaGameScreen>(game.Top);
				Assert.Equal(2, game.Screens.Count);
				Assert.Contains("slip away from the jail", TestGame.SceneText(screen));
				Assert.Equal(new[] { "Continue" }, TestGame.Choices(screen));
				game.Press(Keys.Down);
				Assert.Contains("eastern end of the harbor", TestGame.SceneText(screen));
				Assert.Equal(new[] { "West to central harbor", "North to edge of harbor", "Speak to \"Madame Tutorial\"" }, TestGame.Choices(screen));
			});
		}

		[Fact]
		public void ChoicesLeadFromSceneToScene()
		{
			TestGame.Run(game =>
			{
				PaGameScreen screen = game.Harbour();
				EntityManager portrait = TestGame.Field<EntityManager>(screen, "entityManagerCharacter");
				game.Press(Keys.Down);
				Assert.StartsWith("\"Ahoy there", TestGame.SceneText(screen));
				// This dialogue with a portrait wraps to 30–35 characters a line, against 50–55
				// for the town square below.
				Assert.InRange(LongestLine(screen), 30, 35);
				Assert.Equal(2, portrait.Count);
				Assert.Equal(Color.Black, portrait[0].Color);
				Assert.Equal(0.5f, portrait[0].Alpha);
				game.Press(Keys.Down);
				// Leaving the dialogue empties the portrait manager.
				Assert.Equal(0, portrait.Count);
				game.Press(Keys.Left);
				Assert.Contains("You are in Port Crown harbor.", TestGame.SceneText(screen));
				Assert.Equal(PirateAdventureMap.PortCrown, screen.map);
				// Right after a scene change two backgrounds are held and one remains 300 ms
				// later, so the count is only taken after a wait.
				game.Wait(300);
				EntityManager backgrounds = TestGame.Field<EntityManager>(screen, "entityManagerBackground");
				Assert.Single(backgrounds);
				game.Press(Keys.Down);
				Assert.Contains("bustling town square", TestGame.SceneText(screen));
				Assert.InRange(LongestLine(screen), 50, 55);
				Assert.Equal("textures/backgrounds/house_outside_1", TestGame.Field<string>(screen, "background"));
				Assert.Equal(2, backgrounds.Count);
				game.Wait(300);
				Assert.Single(backgrounds);
				// Central harbor is (0, -1) and going south to the town square lowers y by one to
				// (0, -2); revealed cells are listed in the order visited.
				Assert.Equal(new Point(0, -2), screen.mapCurrentLocation);
				Assert.Equal(new[] { new Point(0, -1), new Point(0, -2) }, screen.mapLocationsRevealed[(int)PirateAdventureMap.PortCrown]);
				// y = 720 - (36 + 50) - 6 = 628, so West is at (135, 578), East at (837, 578),
				// North at (536, 528) and South at (536, 628).
				int y = Resolution.Height - (Resolution.SafeAreaYOffset + 50) - 6;
				AssertChoice(screen, "West to tavern", "button_x", new Vector2(Resolution.SafeAreaXOffset + 71, y - 50));
				AssertChoice(screen, "East towards fort", "button_b", new Vector2(Resolution.Width - Resolution.SafeAreaXOffset - 379, y - 50));
				AssertChoice(screen, "North to central harbor", "button_y", new Vector2(Resolution.WidthHalf - 104, y - 100));
				AssertChoice(screen, "South to town shops", "button_a", new Vector2(Resolution.WidthHalf - 104, y));
				game.Press(Keys.Right);
				Assert.Contains("entrance to the main fort", TestGame.SceneText(screen));
			});
		}

		[Fact]
		public void MapShowsTheRevealedCellsWithShipAndCurrentMarkers()
		{
			TestGame.Run(game =>
			{
				PaGameScreen screen = game.Harbour();
				// M does nothing at the harbour start, so the map is first checked after two
				// moves.
				game.Press(Keys.M);
				Assert.Same(screen, game.Top);
				game.Press(Keys.Left);
				game.Press(Keys.Down);
				game.Press(Keys.M);
				PaGameScreenMap map = Assert.IsType<PaGameScreenMap>(game.Top);
				EntityManager entities = TestGame.Field<EntityManager>(map, "entityManager");
				Assert.Contains("Port Crown, Town", TestGame.Texts(entities));
				List<Entity> cells = Sprites(game, entities, "textures/maps/map_cell");
				int size = game.TextureManager.Get("textures/maps/map_cell").Height;
				// The two revealed cells, (0, -1) and (0, -2), lie one cell height apart below y =
				// 200 at x = 600, which shows south is drawn downward.
				Assert.Equal(new[] { new Vector2(600, 200 + size), new Vector2(600, 200 + 2 * size) }, cells.Select(cell => cell.Position));
				Assert.Equal(cells[0].Position, Assert.Single(Sprites(game, entities, "textures/maps/map_cell_ship")).Position);
				Assert.Equal(cells[1].Position, Assert.Single(Sprites(game, entities, "textures/maps/map_cell_current_location")).Position);
				// Enter, Escape and M each close the map, and M reopens it every time.
				foreach (Keys close in new[] { Keys.Enter, Keys.Escape, Keys.M })
				{
					game.Press(close);
					Assert.Same(screen, game.Top);
					game.Press(Keys.M);
					Assert.IsType<PaGameScreenMap>(game.Top);
				}
			});
		}

		[Fact]
		public void InventoryListsBoughtItemsAndQuestsAndPagesLongLists()
		{
			TestGame.Run(game =>
			{
				PaGameScreen screen = game.Harbour();
				game.Press(Keys.I);
				Assert.Same(screen, game.Top);
				// Gold is set to 100 before the six moves below reach the shop and buy the
				// lantern, which leaves 50.
				screen.playerStats[(int)PlayerStatType.Gold] = 100;
				foreach (Keys key in new[] { Keys.Left, Keys.Down, Keys.Down, Keys.Right, Keys.Down, Keys.Left })
				{
					game.Press(key);
				}
				Assert.Contains("proud owner of a robust lantern", TestGame.SceneText(screen));
				Assert.Contains(PirateAdventureAction.FoundLantern, screen.actions);
				Assert.Equal(50, screen.playerStats[(int)PlayerStatType.Gold]);
				game.Press(Keys.I);
				string text = InventoryText(game);
				Assert.Contains("- 50 gold.\n- A lantern, used for illuminating dark places\n", text);
				Assert.Contains("- Speak to someone at the mansion overlooking Port Crown\n", text);
				game.Press(Keys.Escape);
				Assert.Same(screen, game.Top);
				// With HideFoundLantern added, the lantern drops out of the list even though
				// FoundLantern stays in actions.
				screen.actions.Add(PirateAdventureAction.HideFoundLantern);
				game.Press(Keys.I);
				Assert.DoesNotContain("lantern", InventoryText(game));
				game.Press(Keys.I);
				Assert.Same(screen, game.Top);
				// Adding every Found action makes the list long enough to page: the first page
				// holds 14 line breaks, and A turns to a second page that starts with an item.
				screen.actions.AddRange(Enum.GetValues<PirateAdventureAction>().Where(action => action.ToString().StartsWith("Found")));
				game.Press(Keys.I);
				string firstPage = InventoryText(game);
				Assert.Equal(14, firstPage.Count(c => c == '\n'));
				game.Press(Keys.A);
				string secondPage = InventoryText(game);
				Assert.StartsWith("- ", secondPage);
				Assert.DoesNotContain(secondPage, firstPage);
			});
		}

		[Fact]
		public void PauseOverlayResumesTogglesSoundAndExitsToTheMainMenu()
		{
			TestGame.Run(game =>
			{
				PaGameScreen screen = game.Harbour();
				game.Press(Keys.Escape);
				UIMenu menu = TestGame.Field<UIMenu>(Assert.IsType<PaMainMenuScreenOptions>(game.Top), "menu");
				Assert.Equal(new[] { "Resume game", "Purchase", "Sound Effects: Turn off", "Music: Turn off", "Voice: Turn off", "Exit to main menu" },
					Enumerable.Range(0, menu.Count()).Select(index => menu.Get(index).GetText()));
				game.Press(Keys.Enter);
				Assert.Same(screen, game.Top);
				// Escape alone opened the overlay above, so finding the game screen on top after
				// Back then Escape means this pair opened and closed it.
				game.Press(Keys.Back);
				game.Press(Keys.Escape);
				Assert.Same(screen, game.Top);
				// Space, the Start button's key, opens the overlay as well.
				game.Press(Keys.Space);
				menu = TestGame.Field<UIMenu>(game.Top, "menu");
				// From Resume (row 0), two Downs pass Purchase to Sound Effects (row 2), and Enter
				// toggles it; each Down then Enter toggles Music (row 3) and Voice (row 4), and
				// the Voice label flips to "Turn on".
				foreach (Keys key in new[] { Keys.Down, Keys.Down, Keys.Enter, Keys.Down, Keys.Enter, Keys.Down, Keys.Enter })
				{
					game.Press(key);
				}
				Assert.False(game.AudioManager.SoundEffectsEnabled);
				Assert.False(game.AudioManager.MusicEnabled);
				Assert.False(game.AudioManager.VoiceEnabled);
				Assert.Equal("Voice: Turn on", menu.Get(4).GetText());
				// One more Down reaches "Exit to main menu" (row 5), and Enter leaves only the
				// main menu on the stack.
				game.Press(Keys.Down);
				game.Press(Keys.Enter);
				PaMainMenuScreen mainMenu = Assert.IsType<PaMainMenuScreen>(Assert.Single(game.Screens));
				Assert.Equal("New game", TestGame.Field<UIMenu>(mainMenu, "menu").Get(0).GetText());
			});
		}

		[Fact]
		public void ShipWithHullBelowOneSinksAndEndsTheGame()
		{
			TestGame.Run(game =>
			{
				PaGameScreen screen = game.Harbour();
				// At the harbour start the hull is 0, and no sinking happens.
				Assert.Equal(0, screen.playerStats[(int)PlayerStatType.ShipHull]);
				screen.playerStats[(int)PlayerStatType.ShipType] = (int)PirateAdventureShipType.Sloop;
				screen.playerStats[(int)PlayerStatType.ShipHull] = 1;
				// With a Sloop at hull 1 the game keeps running for 100 ms.
				game.Wait(100);
				Assert.Same(screen, game.Top);
				// 1 - 50 = -49 is held at 0, and the next frame starts the wreck ending.
				screen.UpdatePlayerStats(PlayerStatType.ShipHull, -50);
				Assert.Equal(0, screen.playerStats[(int)PlayerStatType.ShipHull]);
				game.Step();
				AssertEnding(game, "wreckage of your ship");
			});
		}

		[Fact]
		public void BlondbeardHandOverAndGovernessChoiceEndTheGame()
		{
			TestGame.Run(game =>
			{
				PaGameScreen screen = game.Harbour();
				AddMirrorPieces(screen);
				// Scene methods take (sender, EventArgs) like choice handlers, so the test calls
				// one to jump straight to Blondbeard's path.
				screen.PortCrownHillPath2(screen, EventArgs.Empty);
				game.Press(Keys.Down);
				Assert.Contains("collect the mirror pieces for me", TestGame.SceneText(screen));
				game.Press(Keys.Down);
				game.Press(Keys.Left);
				AssertEnding(game, "You hand over all the magical mirror pieces to Blondbeard");
				// NewGame starts a fresh run for the second ending, so the mirror pieces are given
				// again.
				screen = game.NewGame();
				AddMirrorPieces(screen);
				screen.actions.Add(PirateAdventureAction.PortCrownGovernessMissionInProgress);
				screen.PortCrownHillMansion9(screen, EventArgs.Empty);
				game.Press(Keys.Down);
				Assert.Contains("you actually completed my mission", TestGame.SceneText(screen));
				game.Press(Keys.Down);
				Assert.Equal(new[] { "Lapsed nun", "Amazonian debater", "Lagoon temptress", "Exotic alchemist" }, TestGame.Choices(screen));
				// Up takes the choice on the Y icon, which here leads to the Amazonian ending.
				game.Press(Keys.Up);
				AssertEnding(game, "Amazonian partner");
			});
		}

		[Fact]
		public void MapMarksTheCannibalLandingAndTheSkullWreckageCells()
		{
			TestGame.Run(game =>
			{
				PaGameScreen screen = game.Harbour();
				screen.CannibalIslandStart(screen, EventArgs.Empty);
				game.Step();
				game.Press(Keys.M);
				EntityManager entities = TestGame.Field<EntityManager>(Assert.IsType<PaGameScreenMap>(game.Top), "entityManager");
				// After landing on the Cannibal island only one cell is revealed, and the ship
				// marker sits on it.
				Assert.Equal(Assert.Single(Sprites(game, entities, "textures/maps/map_cell")).Position, Assert.Single(Sprites(game, entities, "textures/maps/map_cell_ship")).Position);
				game.Press(Keys.Escape);
				screen.actions.AddRange(new[] { PirateAdventureAction.FoundVoodooCharms, PirateAdventureAction.SkullIslandVisitedBefore });
				// The two actions and the zeroed battle strength are set before the Skull Island
				// scene methods are called.
				screen.battles[(int)BattleEnemy.SkullIsland2Zombies].strength = 0;
				screen.SkullIslandStart(screen, EventArgs.Empty);
				screen.SkullIsland43BeachWreckage(screen, EventArgs.Empty);
				game.Press(Keys.Up);
				Assert.Contains("You search the wreckage", TestGame.SceneText(screen));
				Assert.Equal(new Point(2, 2), screen.mapCurrentLocation);
				// Searching the wreckage puts the player at (2, 2) and leaves (-2, 1) unrevealed.
				Assert.DoesNotContain(new Point(-2, 1), screen.mapLocationsRevealed[(int)PirateAdventureMap.SkullIsland]);
			});
		}

		/// <summary>
		/// The length of the longest line of the newest scene text, as it was wrapped.
		/// </summary>
		private static int LongestLine(PaGameScreen screen)
		{
			// Last picks the newest text entity; splitting on '\n' gives the lines as they were
			// wrapped.
			return TestGame.Texts(TestGame.Field<EntityManager>(screen, "entityManagerText")).Last().Split('\n').Max(line => line.Length);
		}

		/// <summary>
		/// The choice labelled label shows icon at position.
		/// </summary>
		private static void AssertChoice(PaGameScreen screen, string label, string icon, Vector2 position)
		{
			// Labels are stored with seven leading spaces; Single fails when no choice or more
			// than one has this label.
			Entity choice = TestGame.Field<EntityManager>(screen, "entityManagerChoices").Single(entity => entity.GetText() == "       " + label);
			Assert.Equal(icon, choice.ButtonSpriteName);
			Assert.Equal(position, choice.Position);
		}

		/// <summary>
		/// The entities that draw the texture named texture.
		/// </summary>
		private static List<Entity> Sprites(TestGame game, EntityManager entities, string texture)
		{
			// Entities are matched by texture reference. TextureManager keeps each loaded texture
			// under its name, so Get returns the same instance the game drew with.
			return entities.Where(entity => entity.Texture == game.TextureManager.Get(texture)).ToList();
		}

		/// <summary>
		/// The page of text that the inventory on top shows.
		/// </summary>
		private static string InventoryText(TestGame game)
		{
			PaGameScreenInventory inventory = Assert.IsType<PaGameScreenInventory>(game.Top);
			return TestGame.Field<Entity>(inventory, "entityText").GetText();
		}

		/// <summary>
		/// Gives the player all seven mirror pieces.
		/// </summary>
		internal static void AddMirrorPieces(PaGameScreen screen)
		{
			// Every enum name starting with "FoundMirrorPiece" is added.
			screen.actions.AddRange(Enum.GetValues<PirateAdventureAction>().Where(action => action.ToString().StartsWith("FoundMirrorPiece")));
		}

		/// <summary>
		/// The game screen has gone and the ending's scrolling text is on top; its Continue returns
		/// to the main menu.
		/// </summary>
		private static void AssertEnding(TestGame game, string story)
		{
			PaScrollingTextScreen ending = Assert.IsType<PaScrollingTextScreen>(game.Top);
			// OfType checks the whole stack, not just the top, for a remaining game screen.
			Assert.Empty(game.Screens.OfType<PaGameScreen>());
			Assert.Contains(story, TestGame.Texts(TestGame.Field<EntityManager>(ending, "entityManager"))[0].Replace('\n', ' '));
			// 550 ms is longer than the 500 ms the intro pages needed before Continue appeared.
			game.Wait(550);
			game.Press(Keys.A);
			Assert.IsType<PaMainMenuScreen>(Assert.Single(game.Screens));
		}
	}
}
