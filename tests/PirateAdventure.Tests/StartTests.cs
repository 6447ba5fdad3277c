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
				game.Wait(2900);
				Assert.IsType<CompanyLogoScreen>(game.Top);
				game.Wait(200);
				Assert.IsType<PaMainMenuScreen>(game.Top);
				Assert.Single(game.Screens);
			});
		}
	}
}
