/*
 * Static build settings: which game variant runs, its display name and version numbers, and a flag
 * for simulated trial mode.
 */
namespace _Game
{
	public class GameSettings
	{
		public enum Game
		{
			DeadWar,
			DeadWar2,
			DeadWar3,
			DeadWarTrilogy,
			HalloweenScream,
			PirateAdventure,
			ChristmasCarnage,
			AnimTest
		}

		public static Game game = Game.PirateAdventure;

		public static string gameName = "Pirates! Quest For Booty";

		public static int gameVersion = 1;

		public static int gameVersionMinor = 0;

		public static bool simulatedTrialMode = false;

		/// <summary>
		/// Builds a per-slot name: i = 2 gives "Pirates! Quest For Booty_2".
		/// </summary>
		public static string getGameFileName(int i)
		{
			return gameName + "_" + i.ToString();
		}
	}
}
