namespace _Game
{
	/// <summary>
	/// Indexes into PaGameScreen.playerStats. Saved in this order.
	/// </summary>
	public enum PlayerStatType
	{
		Gold,
		Crew,
		ShipType,

		/// <summary>
		/// Slot 3 is read and written by nothing; it keeps the hull at index 4.
		/// </summary>
		Unused,

		/// <summary>
		/// The current hull strength of the player's ship.
		/// </summary>
		ShipHull,
		ShipSpeed,
		ShipNumCannons,

		/// <summary>
		/// Count sentinel kept after the real entries.
		/// </summary>
		Max,
	}
}
