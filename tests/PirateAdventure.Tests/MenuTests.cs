/*
 * Tests drive the title screen through TestGame one frame or key press at a time, and read menus
 * and screens through their private fields. The helpers at the end are shared with the other test
 * classes: Menu finds the main menu screen's UIMenu, Rows lists its labels by index, and Choose
 * presses Down until the wanted label is selected and then presses Enter. Most tests start with
 * ToMainMenu and a trial game; the paid flag gives the paid menu, which offers Continue game.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using _Core;
using _Game;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace PirateAdventure.Tests
{
	/// <summary>
	/// The title screen's menus: moving and choosing rows, the sound toggles, the credits pages,
	/// Purchase in the trial, Exit, and the error window that shows an exception which ended the
	/// game.
	/// </summary>
	public class MenuTests
	{
		/// <summary>
		/// Main menu labels in a trial game, top to bottom; index 1 is Purchase, and Exit at index
		/// 4 is where Up from the first row wraps to.
		/// </summary>
		internal static readonly string[] TrialMainMenu = { "New game", "Purchase", "Options", "Credits", "Exit" };

		[Fact]
		public void KeysAndPadMoveTheSelectionPastDisabledRowsAndChooseARow()
		{
			TestGame.Run(game =>
			{
				game.ToMainMenu();
				UIMenu menu = Menu(game);
				Assert.Equal(TrialMainMenu, Rows(menu));
				Assert.Equal(0, menu.SelectionIndex());
				game.Press(Keys.Up);
				Assert.Equal(4, menu.SelectionIndex());
				game.Press(Keys.Down);
				Assert.Equal(0, menu.SelectionIndex());
				PadPress(game, Buttons.DPadDown);
				Assert.Equal(1, menu.SelectionIndex());
				Assert.Equal(Color.White, game.GetColor(UiComponent.ButtonText, menu.Get(1).UiState));
				Assert.Equal(Color.Gray, game.GetColor(UiComponent.ButtonText, menu.Get(0).UiState));
				// Purchase set to no state, as the greyed Purchase row is: it is passed over both ways.
				PadPress(game, Buttons.DPadUp);
				// A row with no UI state is skipped by keys and pad alike, so Down goes from 0 to
				// 2 and Up from 2 back to 0.
				menu.Get(1).UiState = UiState.Null;
				Assert.Equal(Color.DarkGray, game.GetColor(UiComponent.ButtonText, menu.Get(1).UiState));
				game.Press(Keys.Down);
				Assert.Equal(2, menu.SelectionIndex());
				game.Press(Keys.Up);
				Assert.Equal(0, menu.SelectionIndex());
				PadPress(game, Buttons.DPadDown);
				// DPadDown lands on Options at index 2, and A opens the options menu.
				PadPress(game, Buttons.A);
				Assert.Equal("Sound Effects: Turn off", Menu(game).Get(0).GetText());
			});
		}

		[Fact]
		public void EachOptionFlipsItsOwnSwitchAndLabelAndBackRebuildsTheMainMenu()
		{
			TestGame.Run(game =>
			{
				game.ToMainMenu();
				Choose(game, Menu(game), "Options");
				UIMenu menu = Menu(game);
				string[] labels = { "Sound Effects: ", "Music: ", "Voice: " };
				Func<bool[]> switches = () => new[] { game.AudioManager.SoundEffectsEnabled, game.AudioManager.MusicEnabled, game.AudioManager.VoiceEnabled };
				for (int row = 0; row < labels.Length; row++)
				{
					Assert.Equal(row, menu.SelectionIndex());
					Assert.Equal(labels[row] + "Turn off", menu.Get(row).GetText());
					game.Press(Keys.Enter);
					// Only the row just chosen is off, e.g. for row 1 the switches read true,
					// false, true.
					Assert.Equal(Enumerable.Range(0, 3).Select(i => i != row), switches());
					Assert.Equal(labels[row] + "Turn on", menu.Get(row).GetText());
					game.Press(Keys.Enter);
					Assert.Equal(new[] { true, true, true }, switches());
					Assert.Equal(labels[row] + "Turn off", menu.Get(row).GetText());
					// Two Enters leave every switch on again, so the next row starts from the same
					// state.
					game.Press(Keys.Down);
				}
				Choose(game, menu, "Back");
				Assert.Equal(TrialMainMenu, Rows(Menu(game)));
			});
		}

		[Fact]
		public void CreditsPagesAdvanceInOrderWrapAndExitBackToARebuiltMainMenu()
		{
			TestGame.Run(game =>
			{
				game.ToMainMenu();
				Choose(game, Menu(game), "Credits");
				PaCreditsScreen credits = Assert.IsType<PaCreditsScreen>(game.Top);
				// The main menu's rows are empty while the credits are shown.
				Assert.Equal(0, Menu(game).Count());
				// Eight entries for seven pages: the last entry checks that the seventh Enter
				// wraps back to the first page.
				string[] pages = { "Credits", "HalloweenScream", "HalloweenScream2", "DeadWar", "SpaceVixens", "BrainJump", "ChristmasCarnage", "Credits" };
				List<string> texts = new List<string>();
				foreach (string page in pages)
				{
					Assert.Equal(page, TestGame.Field<object>(credits, "page").ToString());
					Assert.Equal(page == "Credits" ? "Credits" : "Also available from MelveDor...", TestGame.Field<Entity>(credits, "entityTitle").GetText());
					texts.Add(TestGame.Field<Entity>(credits, "entityText").GetText());
					game.Press(Keys.Enter);
				}
				Assert.Equal(7, texts.Distinct().Count());
				Assert.Equal(texts[0], texts[7]);
				Entity title = TestGame.Field<Entity>(credits, "entityTitle");
				game.Press(Keys.Escape);
				Assert.IsType<PaMainMenuScreen>(game.Top);
				Assert.Single(game.Screens);
				Assert.Equal(TrialMainMenu, Rows(Menu(game)));
				game.Wait(1000);
				// The credits title is only gone from the UI entities after the transition has had
				// time to run.
				Assert.DoesNotContain(title, game.EntityManagerContainer[(int)EntityManagerEnum.EntityManagerUi]);
			});
		}

		[Fact]
		public void PurchaseOpensTheMarketplaceAndTheGameStaysAnUnpaidTrial()
		{
			TestGame.Run(game =>
			{
				game.ToMainMenu();
				UIMenu menu = Menu(game);
				Assert.Equal(TrialMainMenu, Rows(menu));
				Assert.NotEqual(UiState.Null, menu.Get(1).UiState);
				TextWriter console = Console.Out;
				StringWriter output = new StringWriter();
				// The Purchase request is only seen through what it writes to the console.
				Console.SetOut(output);
				try
				{
					Choose(game, menu, "Purchase");
					game.Wait(100);
				}
				finally
				{
					// Restored in finally so that a failed choice cannot leave the console
					// redirected for later tests.
					Console.SetOut(console);
				}
				Assert.Contains("marketplace", output.ToString());
				Assert.True(Purchase.IsTrialMode());
				// Nothing changes in trial mode: the same menu object keeps the trial rows.
				Assert.Same(menu, Menu(game));
				Assert.Equal(TrialMainMenu, Rows(menu));
			});
		}

		[Fact]
		public void ExitEndsTheRun()
		{
			TestGame.Run(game =>
			{
				game.ToMainMenu();
				Choose(game, Menu(game), "Exit");
				AssertNextFrameEndsTheRun(game);
			});
		}

		[Fact]
		public void ErrorWindowShowsTheExceptionThatEndedTheGameAndEscapeClosesIt()
		{
			// An empty save loads without complaint, and the game it starts throws.
			Exception error = Assert.Throws<Exception>(() => TestGame.Run(game =>
			{
				Directory.CreateDirectory(game.Storage.Folder);
				// An empty file under the name the game saves to, so Continue game finds a save.
				File.WriteAllText(Path.Combine(game.Storage.Folder, game.storageContainerName()), string.Empty);
				game.ToMainMenu();
				Choose(game, Menu(game), "Continue game");
			}, paid: true)).InnerException;
			Assert.IsType<ArgumentOutOfRangeException>(error);
			TestGame.OnGameThread(() =>
			{
				using (MyErrorHandler handler = new MyErrorHandler(error))
				{
					handler.RunOneFrame();
					// Newlines become spaces because the handler's text may wrap the message
					// across lines.
					Assert.Contains(error.Message, handler.Text.Replace('\n', ' '));
					// Escape held down, as SDL reports it to MonoGame's keyboard.
					((List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Add(Keys.Escape);
					AssertNextFrameEndsTheRun(handler);
				}
			});
		}

		internal static UIMenu Menu(TestGame game)
		{
			return TestGame.Field<UIMenu>(game.Screen<PaMainMenuScreen>(), "menu");
		}

		internal static List<string> Rows(UIMenu menu)
		{
			// Labels in row order, disabled rows included.
			return Enumerable.Range(0, menu.Count()).Select(row => menu.Get(row).GetText()).ToList();
		}

		/// <summary>
		/// Moves the selection down to the row labelled text.
		/// </summary>
		internal static void Select(TestGame game, UIMenu menu, string text)
		{
			// Checked first so the loop below cannot run forever on a missing label; rows above
			// are reached by Down wrapping past the last row.
			Assert.Contains(text, Rows(menu));
			while (menu.Get(menu.SelectionIndex()).GetText() != text)
			{
				game.Press(Keys.Down);
			}
		}

		internal static void Choose(TestGame game, UIMenu menu, string text)
		{
			Select(game, menu, text);
			game.Press(Keys.Enter);
		}

		private static void PadPress(TestGame game, Buttons button)
		{
			// The button is pressed for one frame and released for the next, so the following
			// PadPress starts from a released pad.
			game.InputState.ReadGamePad = player => new GamePadState(Vector2.Zero, Vector2.Zero, 0f, 0f, button);
			game.Step();
			game.InputState.ReadGamePad = player => new GamePadState();
			game.Step();
		}

		/// <summary>
		/// One frame of the game's own loop, which must end the run.
		/// </summary>
		private static void AssertNextFrameEndsTheRun(Game game)
		{
			bool exiting = false;
			// Subscribed before the frame runs, so an exit raised during that frame is seen; the
			// parameter is Game so that MyErrorHandler can use this too.
			game.Exiting += (sender, args) => exiting = true;
			game.RunOneFrame();
			Assert.True(exiting);
		}
	}
}
