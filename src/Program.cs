/*
 * The entry point runs the variant chosen in GameSettings.game. Only PirateAdventure starts a
 * game; any exception thrown out of it is passed to a MyErrorHandler game, which is run in its
 * place. Other variants exit at once.
 */
using System;
using _Core;
using Microsoft.Xna.Framework;

namespace _Game
{
	internal static class Program
	{
		private static void Main()
		{
			switch (GameSettings.game)
			{
			case GameSettings.Game.DeadWar:
				break;
			case GameSettings.Game.PirateAdventure:
				try
				{
					using (Game game = new PaGame())
					{
						game.Run();
					}
				}
				catch (Exception ex)
				{
					using (Game game2 = new MyErrorHandler(ex))
					{
						game2.Run();
					}
				}
				break;
			}
		}
	}
}
