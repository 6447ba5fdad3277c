namespace _Game
{
	/// <summary>
	/// Ship types, in the order of PaGameScreen.InitShipList. Kept in playerStats as its int
	/// value.
	/// </summary>
	public enum PirateAdventureShipType
	{
		Sloop,
		Merchantman,
		Brigantine,
		Schooner,
		Frigate,
		Galleon,
		CapitalShip,

		/// <summary>
		/// No ship (7): the value a new game starts with.
		/// </summary>
		None,
	}
}
