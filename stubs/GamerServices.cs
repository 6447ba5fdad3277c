// Stand-in for XNA's marketplace and sign-in (Microsoft.Xna.Framework.GamerServices), which
// MonoGame does not have. It holds only what _Core.Purchase calls. It always answers unpaid: the
// game is a trial, the player is signed in and may buy, and the marketplace buys nothing. Only a
// test's own call to Guide.SetPaidForTest marks the game paid.
using System;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
	public static class Guide
	{
		private static bool paid;

		public static bool IsTrialMode
		{
			get { return !paid; }
		}

		/// <summary>
		/// There is no marketplace here: it says so and nothing is bought.
		/// </summary>
		public static void ShowMarketplace(PlayerIndex playerIndex)
		{
			Console.WriteLine("The marketplace is not available here; nothing was bought.");
		}

		/// <summary>
		/// For tests only: marks the game paid, or a trial again.
		/// </summary>
		public static void SetPaidForTest(bool isPaid)
		{
			paid = isPaid;
		}
	}

	public class GamerPrivileges
	{
		public bool AllowPurchaseContent
		{
			get { return true; }
		}
	}

	public class SignedInGamer
	{
		public GamerPrivileges Privileges { get; } = new GamerPrivileges();
	}

	public class SignedInGamerCollection
	{
		private SignedInGamer gamer = new SignedInGamer();

		/// <summary>
		/// Every player is signed in.
		/// </summary>
		public SignedInGamer this[PlayerIndex playerIndex]
		{
			get { return gamer; }
		}
	}

	public static class Gamer
	{
		public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
	}
}
