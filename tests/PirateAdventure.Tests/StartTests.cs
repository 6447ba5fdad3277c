/*
 * Checks the program's start: the logo screen gives way to the main menu after three seconds, and
 * a built copy missing its large font keeps running with the error window instead of exiting.
 */
using System;
using System.Diagnostics;
using System.IO;
using _Game;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace PirateAdventure.Tests
{
	public class StartTests
	{
		[Fact]
		public void LogoShowsFirstThenTitleAfterThreeSeconds()
		{
			TestGame.Run(game =>
			{
				Assert.IsType<CompanyLogoScreen>(game.Top);
				// Wait steps in 50 ms frames, so 58 frames reach 2900 ms and 4 more reach 3100,
				// past the three-second mark.
				game.Wait(2900);
				Assert.IsType<CompanyLogoScreen>(game.Top);
				game.Wait(200);
				Assert.IsType<PaMainMenuScreen>(game.Top);
				Assert.Single(game.Screens);
			});
		}

		/// <summary>
		/// The program as started, in a copy whose large font is missing: the game's exception
		/// opens the error window, which stays until it is closed.
		/// </summary>
		[Fact]
		public void ExceptionFromTheGameOpensTheErrorWindow()
		{
			string built = Path.GetDirectoryName(typeof(PaGame).Assembly.Location);
			string copy = Path.Combine(Path.GetTempPath(), "pa-broken-" + Guid.NewGuid());
			foreach (string file in Directory.GetFiles(built, "*", SearchOption.AllDirectories))
			{
				string target = Path.Combine(copy, Path.GetRelativePath(built, file));
				Directory.CreateDirectory(Path.GetDirectoryName(target));
				File.Copy(file, target);
			}
			File.Delete(Path.Combine(copy, "Content", "fonts", "FontLarge.xnb"));
			using (Process game = Process.Start(new ProcessStartInfo("dotnet", "PirateAdventure.dll") { WorkingDirectory = copy }))
			{
				// Still running after 15 seconds counts as the error window staying open; the
				// process is then killed and the copy deleted.
				if (game.WaitForExit(15000))
				{
					Assert.Fail("The program ended with exit code " + game.ExitCode + " instead of showing the error.");
				}
				game.Kill();
				game.WaitForExit();
			}
			Directory.Delete(copy, true);
		}
	}
}
