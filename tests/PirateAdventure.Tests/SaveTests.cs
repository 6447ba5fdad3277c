using System.Collections.Generic;
using System.IO;
using System.Linq;
using _Core;
using _Game;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace PirateAdventure.Tests
{
	/// <summary>
	/// Save game in the pause overlay and Continue game in the main menu: the round trip through
	/// the file, the trial check that hides both, and loading a version-2 file.
	/// </summary>
	public class SaveTests
	{
		[Fact]
		public void SaveAtAPortThenContinueResumesThereWithTheSavedProgress()
		{
			TestGame.Run(game =>
			{
				game.ToMainMenu();
				PaGameScreen saved = ToSavePoint(game);
				// Progress of the kinds scenes and battles make, so the file holds more than a new game.
				saved.actions.Add(PirateAdventureAction.FoundLantern);
				saved.playerStats[(int)PlayerStatType.Gold] = 120;
				saved.battles[3].strength = 0;
				game.Press(Keys.Escape);
				PaMainMenuScreenOptions overlay = Assert.IsType<PaMainMenuScreenOptions>(game.Top);
				UIMenu menu = TestGame.Field<UIMenu>(overlay, "menu");
				MenuTests.Choose(game, menu, "Save game");
				Assert.Contains("Game saved", TestGame.Texts(TestGame.Field<EntityManager>(overlay, "entityManager")));
				string[] file = File.ReadAllLines(Path.Combine(game.Storage.Folder, game.storageContainerName()));
				Assert.Equal(new[] { "3", "Actions" }, file.Take(2));
				PaStorage readTwice = new PaStorage();
				game.Storage.Read(readTwice, game.storageContainerName());
				game.Storage.Read(readTwice, game.storageContainerName());
				Assert.Equal(saved.mapLocationsRevealed, readTwice.mapLocationsRevealed);
				MenuTests.Choose(game, menu, "Exit to main menu");
				game.Step();
				Assert.IsType<PaMainMenuScreen>(game.Top);
				Assert.Equal(new[] { "New game", "Continue game", "Options", "Credits", "Exit" }, MenuTests.Rows(MenuTests.Menu(game)));
				PaGameScreen loaded = Continue(game);
				Assert.NotSame(saved, loaded);
				Assert.Equal(PirateAdventureLocation.PortCrownStart, loaded.gameLocation);
				Assert.Equal(PirateAdventureMap.PortCrown, loaded.map);
				Assert.Equal(saved.actions, loaded.actions);
				Assert.Equal(saved.playerStats, loaded.playerStats);
				Assert.Equal(saved.battles.Select(battle => battle.strength), loaded.battles.Select(battle => battle.strength));
				Assert.Equal(saved.mapLocationsRevealed, loaded.mapLocationsRevealed);
			}, paid: true);
		}

		[Fact]
		public void TrialOffersNeitherContinueNorSaveGame()
		{
			TestGame.Run(game =>
			{
				WriteSave(game, VersionTwoSave());
				game.ToMainMenu();
				Assert.Equal(MenuTests.TrialMainMenu, MenuTests.Rows(MenuTests.Menu(game)));
				ToSavePoint(game);
				game.Press(Keys.Escape);
				UIMenu menu = TestGame.Field<UIMenu>(Assert.IsType<PaMainMenuScreenOptions>(game.Top), "menu");
				Assert.Equal(new[] { "Resume game", "Purchase", "Sound Effects: Turn off", "Music: Turn off", "Voice: Turn off", "Exit to main menu" }, MenuTests.Rows(menu));
			});
		}

		[Fact]
		public void VersionTwoFileWithoutLabelsStillLoads()
		{
			TestGame.Run(game =>
			{
				WriteSave(game, VersionTwoSave());
				game.ToMainMenu();
				PaGameScreen loaded = Continue(game);
				Assert.Equal(PirateAdventureLocation.PortScumm, loaded.gameLocation);
				Assert.Equal(PirateAdventureMap.PortScumm, loaded.map);
				Assert.Equal(new[] { PirateAdventureAction.FoundLantern, PirateAdventureAction.FoundSpade }, loaded.actions);
				Assert.Equal(new[] { 300, 45, 0, 0, 20, 100, 20 }, loaded.playerStats);
				Assert.Equal(Enumerable.Range(0, 20), loaded.battles.Select(battle => battle.strength));
				Assert.Equal(new[] { new Point(0, -1), new Point(1, -1) }, loaded.mapLocationsRevealed[(int)PirateAdventureMap.PortCrown]);
				Assert.Equal(new[] { new Point(0, 0) }, loaded.mapLocationsRevealed[(int)PirateAdventureMap.PortScumm]);
			}, paid: true);
		}

		/// <summary>
		/// From the main menu: a new game, through the intro, to Port Crown's central harbour
		/// reached a second time, the first arrival having only ended the start's jump.
		/// </summary>
		internal static PaGameScreen ToSavePoint(TestGame game)
		{
			PaGameScreen screen = game.NewGame();
			game.Press(Keys.Down);
			game.Press(Keys.Left);
			Assert.Equal(PirateAdventureLocation.Max, screen.gameLocation);
			game.Press(Keys.Left);
			game.Press(Keys.Right);
			Assert.Equal(PirateAdventureLocation.PortCrownStart, screen.gameLocation);
			return screen;
		}

		/// <summary>
		/// Chooses Continue game with one frame only, since the loaded game's first update clears
		/// its location again.
		/// </summary>
		private static PaGameScreen Continue(TestGame game)
		{
			MenuTests.Select(game, MenuTests.Menu(game), "Continue game");
			game.Step(16, Keys.Enter);
			return Assert.IsType<PaGameScreen>(game.Top);
		}

		private static void WriteSave(TestGame game, IEnumerable<string> lines)
		{
			Directory.CreateDirectory(game.Storage.Folder);
			File.WriteAllLines(Path.Combine(game.Storage.Folder, game.storageContainerName()), lines);
		}

		/// <summary>
		/// A version-2 file: the sections with no label lines, at Port Scumm with a ship, two
		/// items, battle strengths 0 to 19 and two Port Crown cells revealed.
		/// </summary>
		private static List<string> VersionTwoSave()
		{
			List<string> lines = new List<string> { "2", "2", ((int)PirateAdventureAction.FoundLantern).ToString(), ((int)PirateAdventureAction.FoundSpade).ToString() };
			lines.AddRange(new[] { "7", "300", "45", "0", "0", "20", "100", "20" });
			lines.Add("20");
			lines.AddRange(Enumerable.Range(0, 20).Select(strength => strength.ToString()));
			lines.Add(((int)PirateAdventureLocation.PortScumm).ToString());
			lines.AddRange(new[] { "12", "2", "0", "-1", "1", "-1" });
			lines.AddRange(Enumerable.Repeat("0", 11));
			return lines;
		}
	}
}
