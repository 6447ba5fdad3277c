using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace _Core
{
	/// <summary>
	/// Trial mode and buying the game, through the marketplace.
	/// </summary>
	public static class Purchase
	{
		public static bool IsTrialMode()
		{
			return Guide.IsTrialMode;
		}

		/// <summary>
		/// True while the game is a trial and the player is signed in with the right to buy.
		/// </summary>
		public static bool CanPlayerBuyGame(PlayerIndex playerIndex)
		{
			SignedInGamer gamer = Gamer.SignedInGamers[playerIndex];
			return Guide.IsTrialMode && gamer != null && gamer.Privileges.AllowPurchaseContent;
		}

		public static void ShowPurchaseScreen(PlayerIndex playerIndex)
		{
			if (CanPlayerBuyGame(playerIndex))
			{
				Guide.ShowMarketplace(playerIndex);
			}
		}
	}
}
