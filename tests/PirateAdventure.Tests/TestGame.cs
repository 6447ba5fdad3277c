using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using _Core;
using _Game;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PirateAdventure.Tests
{
	/// <summary>
	/// The real PaGame, started as Program starts it and then stepped frame by frame with chosen
	/// keys held. Every game runs on one thread of its own, as a game's window needs.
	/// </summary>
	internal class TestGame : PaGame
	{
		private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

		private TimeSpan total;

		static TestGame()
		{
			Thread thread = new Thread(() =>
			{
				foreach (Action action in work.GetConsumingEnumerable())
				{
					action();
				}
			});
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>
		/// Runs test on the game thread with a started game whose saves go to a new folder; the
		/// game is a trial unless paid.
		/// </summary>
		public static void Run(Action<TestGame> test, bool paid = false)
		{
			OnGameThread(() =>
			{
				string saves = Path.Combine(Path.GetTempPath(), "pa-tests-" + Guid.NewGuid());
				Environment.SetEnvironmentVariable("PIRATE_ADVENTURE_SAVE_DIR", saves);
				Microsoft.Xna.Framework.GamerServices.Guide.SetPaidForTest(paid);
				// Disposing a game shuts MonoGame's sound down but leaves it marked as started, so
				// the next game in this process would have none: mark it not started again.
				FieldInfo sound = typeof(SoundEffect).GetField("_systemState", BindingFlags.Static | BindingFlags.NonPublic);
				sound.SetValue(null, Enum.ToObject(sound.FieldType, 0));
				try
				{
					using (TestGame game = new TestGame())
					{
						game.RunOneFrame();
						test(game);
					}
				}
				finally
				{
					Microsoft.Xna.Framework.GamerServices.Guide.SetPaidForTest(false);
				}
			});
		}

		/// <summary>
		/// Runs action on the game thread, after every game before it has been disposed, and
		/// throws here what it threw, as the inner exception.
		/// </summary>
		public static void OnGameThread(Action action)
		{
			Exception failure = null;
			using (ManualResetEventSlim done = new ManualResetEventSlim())
			{
				work.Add(() =>
				{
					try
					{
						action();
					}
					catch (Exception ex)
					{
						failure = ex;
					}
					done.Set();
				});
				done.Wait();
			}
			if (failure != null)
			{
				throw new Exception(failure.Message, failure);
			}
		}

		/// <summary>
		/// One frame of ms milliseconds with keys held, drawn and presented as the game's own loop
		/// does it (a frame left unpresented can hang Mesa's software renderer when the game is
		/// disposed).
		/// </summary>
		public void Step(int ms = 16, params Keys[] keys)
		{
			InputState.ReadKeyboard = () => new KeyboardState(keys);
			total += TimeSpan.FromMilliseconds(ms);
			GameTime time = new GameTime(total, TimeSpan.FromMilliseconds(ms));
			Update(time);
			if (BeginDraw())
			{
				Draw(time);
				EndDraw();
			}
		}

		/// <summary>
		/// Presses and releases keys, then lets a frame pass.
		/// </summary>
		public void Press(params Keys[] keys)
		{
			Step(16, keys);
			Step(16);
		}

		/// <summary>
		/// Frames of 50 ms until ms have passed.
		/// </summary>
		public void Wait(int ms)
		{
			for (int passed = 0; passed < ms; passed += 50)
			{
				Step(50);
			}
		}

		public GameScreen Top
		{
			get { return screens[screens.Count - 1]; }
		}

		public List<GameScreen> Screens
		{
			get { return screens; }
		}

		public T Screen<T>() where T : GameScreen
		{
			return screens.OfType<T>().Last();
		}

		/// <summary>
		/// A private field of a screen.
		/// </summary>
		public static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
		}

		/// <summary>
		/// The texts of the entities in a manager.
		/// </summary>
		public static List<string> Texts(EntityManager manager)
		{
			return manager.Select(entity => entity.GetText()).Where(text => text != null).ToList();
		}

		/// <summary>
		/// Chooses New game on the main menu and dismisses both intro pages once their Continue
		/// shows; the game screen is then on top with the escape text.
		/// </summary>
		public PaGameScreen NewGame()
		{
			Press(Keys.Enter);
			for (int page = 0; page < 2; ++page)
			{
				Wait(600);
				Press(Keys.A);
			}
			return Assert.IsType<PaGameScreen>(Top);
		}

		/// <summary>
		/// A new game from the start, with gold and crew, at Port Crown's east harbour past the
		/// escape text.
		/// </summary>
		public PaGameScreen Harbour(int gold = 0, int crew = 1)
		{
			ToMainMenu();
			PaGameScreen screen = NewGame();
			screen.playerStats[(int)PlayerStatType.Gold] = gold;
			screen.playerStats[(int)PlayerStatType.Crew] = crew;
			Press(Keys.Down);
			return screen;
		}

		/// <summary>
		/// Presses each key in turn.
		/// </summary>
		public void Walk(params Keys[] keys)
		{
			foreach (Keys key in keys)
			{
				Press(key);
			}
		}

		/// <summary>
		/// The newest scene text of a screen, unwrapped.
		/// </summary>
		public static string SceneText(GameScreen screen)
		{
			return Texts(Field<EntityManager>(screen, "entityManagerText")).Last().Replace('\n', ' ');
		}

		/// <summary>
		/// The labels of a screen's choices, without the room left for their icons.
		/// </summary>
		public static List<string> Choices(GameScreen screen)
		{
			return Texts(Field<EntityManager>(screen, "entityManagerChoices")).Select(text => text.Trim()).ToList();
		}

		/// <summary>
		/// Leaves the logo and presses Start's key on the title, so the main menu shows.
		/// </summary>
		public void ToMainMenu()
		{
			Wait(3100);
			Press(Keys.Space);
		}
	}
}
