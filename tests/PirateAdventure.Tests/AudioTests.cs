using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using _Core;
using _Game;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace PirateAdventure.Tests
{
	/// <summary>
	/// Music, sound effects and voice lines as the game plays them through the AudioManager on
	/// the null sound device (issue 8): the three switches, ducking under a voice line, lines that
	/// play once per game screen, and the game screen's music rotation.
	/// </summary>
	public class AudioTests
	{
		[Fact]
		public void EachSwitchKeepsItsOwnKindSilentAndTitleMusicStartsWhenMusicIsTurnedOn()
		{
			TestGame.Run(game =>
			{
				AudioManager audio = game.AudioManager;
				Assert.Equal("musical_xylophone_run_slide", audio.CurrentMusic);
				game.ToMainMenu();
				// The title music waits for the jingle to end in real time.
				for (int wait = 0; wait < 80 && audio.CurrentMusic != "Our Story Begins"; ++wait)
				{
					Thread.Sleep(50);
					game.Step(50);
				}
				Assert.Equal("Our Story Begins", audio.CurrentMusic);
				MenuTests.Choose(game, MenuTests.Menu(game), "Options");
				UIMenu options = MenuTests.Menu(game);
				MenuTests.Choose(game, options, "Voice: Turn off");
				MenuTests.Choose(game, options, "Sound Effects: Turn off");
				MenuTests.Choose(game, options, "Back");
				PaGameScreen screen = game.NewGame();
				game.Press(Keys.Down);
				game.Press(Keys.Down);
				Assert.StartsWith("\"Ahoy there", TestGame.SceneText(screen));
				Assert.Null(Voice(screen));
				Assert.False(audio.IsPlayingAnySound());
				screen.playerStats[(int)PlayerStatType.Gold] = 150;
				game.Walk(Keys.Down, Keys.Left, Keys.Down, Keys.Down, Keys.Right, Keys.Down, Keys.Left);
				Assert.Contains("robust lantern", TestGame.SceneText(screen));
				Assert.Equal(100, screen.playerStats[(int)PlayerStatType.Gold]);
				Assert.False(audio.IsPlayingAnySound());
				game.Press(Keys.Down);
				Options(game, "Sound Effects: Turn on", "Resume game");
				game.Press(Keys.Right);
				Assert.Contains("barrel of gunpowder", TestGame.SceneText(screen));
				Assert.True(audio.IsPlayingAnySound());
				Options(game, "Music: Turn off", "Exit to main menu");
				Assert.IsType<PaMainMenuScreen>(Assert.Single(game.Screens));
				game.Wait(200);
				Assert.False(audio.AnyMusicPlaying());
				Assert.Equal(string.Empty, audio.CurrentMusic);
				MenuTests.Choose(game, MenuTests.Menu(game), "Options");
				MenuTests.Choose(game, MenuTests.Menu(game), "Music: Turn on");
				Assert.Equal("Our Story Begins", audio.CurrentMusic);
				Assert.True(audio.AnyMusicPlaying());
			});
		}

		[Fact]
		public void VoiceLineDucksTheMusicAndTheVolumeComesBackAfterIt()
		{
			TestGame.Run(game =>
			{
				AudioManager audio = game.AudioManager;
				game.ToMainMenu();
				game.Press(Keys.Enter);
				PaScrollingTextScreen intro = Assert.IsType<PaScrollingTextScreen>(game.Top);
				AssertDucksUntilTheEnd(game, TestGame.Field<SoundHandle>(intro, "voiceHandle"));
				game.Press(Keys.A);
				// The second page's line is cut short by Continue, which brings the music back too.
				intro = Assert.IsType<PaScrollingTextScreen>(game.Top);
				Assert.True(audio.IsPlayingSound(TestGame.Field<SoundHandle>(intro, "voiceHandle")));
				game.Wait(600);
				Assert.Equal(0.1f, audio.MusicVolume, 3);
				game.Press(Keys.A);
				Assert.False(audio.IsPlayingAnySound());
				game.Wait(300);
				Assert.Equal(1f, audio.MusicVolume, 3);
				PaGameScreen screen = Assert.IsType<PaGameScreen>(game.Top);
				game.Press(Keys.Down);
				AssertDucksUntilTheEnd(game, Voice(screen));
				// With music off nothing is ducked, so Continue under the line leaves the volume.
				Options(game, "Music: Turn off", "Exit to main menu");
				MenuTests.Choose(game, MenuTests.Menu(game), "New game");
				game.Wait(600);
				game.Press(Keys.A);
				game.Wait(300);
				Assert.Equal(1f, audio.MusicVolume, 3);
			});
		}

		[Fact]
		public void LinePlaysOncePerGameScreenANewLineCutsTheLastAndASceneChangeStopsIt()
		{
			TestGame.Run(game =>
			{
				AudioManager audio = game.AudioManager;
				PaGameScreen screen = game.Harbour();
				SoundHandle goodLuck = Voice(screen);
				Assert.True(audio.IsPlayingSound(goodLuck));
				game.Press(Keys.Down);
				SoundHandle tutorial = Voice(screen);
				Assert.NotSame(goodLuck, tutorial);
				Assert.False(audio.IsPlayingSound(goodLuck));
				Assert.True(audio.IsPlayingSound(tutorial));
				// Bye leads back to the harbour, whose background change stops the tutorial's line
				// and whose own line has had its one play.
				game.Press(Keys.Down);
				Assert.Contains("eastern end of the harbor", TestGame.SceneText(screen));
				Assert.Same(tutorial, Voice(screen));
				Assert.False(audio.IsPlayingAnySound());
				Options(game, "Exit to main menu");
				screen = game.NewGame();
				game.Press(Keys.Down);
				Assert.True(audio.IsPlayingSound(Voice(screen)));
			});
		}

		[Fact]
		public void GameScreenStartsANewTrackAfterItsGapWithoutMusicPlaying()
		{
			TestGame.Run(game =>
			{
				AudioManager audio = game.AudioManager;
				PaGameScreen screen = game.Harbour();
				// The harbour's voice line plays in real time, and a gap that ends under it is put off.
				SpinWait.SpinUntil(() => !audio.IsPlayingAnySound(), 10000);
				// Gaps of 15 s; track rolls of 0 (the track before the first counts as 0), 3, 3 and 1.
				typeof(RandomGenerator).GetField("random", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(game.Rand, new Rolls(0, 3, 3, 1));
				foreach (string track in new[] { "Night Cave", "Enchanted Valley" })
				{
					// Turning music off stops what plays; the gap is then counted.
					Options(game, "Music: Turn off", "Music: Turn on", "Resume game");
					Assert.False(audio.AnyMusicPlaying());
					Assert.InRange(Gap(screen), 1, 60000);
					while (Gap(screen) > 999)
					{
						game.Step(999);
					}
					Assert.Equal(string.Empty, audio.CurrentMusic);
					game.Step(999);
					Assert.Equal(track, audio.CurrentMusic);
					Assert.True(audio.AnyMusicPlaying());
					Assert.Equal(15000, Gap(screen));
					game.Step(999);
					game.Step(999);
					Assert.Equal(15000, Gap(screen));
				}
			});
		}

		private static SoundHandle Voice(PaGameScreen screen)
		{
			return TestGame.Field<SoundHandle>(screen, "voiceHandle");
		}

		private static int Gap(PaGameScreen screen)
		{
			return TestGame.Field<int>(screen, "TimeUntilPlayMusic");
		}

		/// <summary>
		/// Opens the pause overlay and chooses each row in turn.
		/// </summary>
		private static void Options(TestGame game, params string[] rows)
		{
			game.Press(Keys.Escape);
			UIMenu menu = TestGame.Field<UIMenu>(Assert.IsType<PaMainMenuScreenOptions>(game.Top), "menu");
			foreach (string row in rows)
			{
				MenuTests.Choose(game, menu, row);
			}
		}

		/// <summary>
		/// The music fades to 0.1 over 250 ms while the started voice line plays, then, once the
		/// line has ended in real time, back to full volume.
		/// </summary>
		private static void AssertDucksUntilTheEnd(TestGame game, SoundHandle voice)
		{
			AudioManager audio = game.AudioManager;
			Assert.True(audio.IsPlayingSound(voice));
			game.Step(100);
			Assert.InRange(audio.MusicVolume, 0.5f, 0.7f);
			game.Wait(200);
			Assert.Equal(0.1f, audio.MusicVolume, 3);
			for (int wait = 0; wait < 60 && audio.IsPlayingSound(voice); ++wait)
			{
				Thread.Sleep(50);
				game.Step(50);
			}
			Assert.False(audio.IsPlayingSound(voice));
			Assert.Equal(0.1f, audio.MusicVolume, 3);
			game.Wait(400);
			Assert.Equal(1f, audio.MusicVolume, 3);
		}

		/// <summary>
		/// Rolls the music picks from a list; every other roll, the music gap's included, is 0.
		/// </summary>
		private sealed class Rolls : Random
		{
			private readonly Queue<int> picks;

			public Rolls(params int[] picks)
			{
				this.picks = new Queue<int>(picks);
			}

			public override int Next(int maxValue)
			{
				return maxValue == 5 ? picks.Dequeue() : 0;
			}
		}
	}
}
