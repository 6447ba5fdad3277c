namespace _Game
{
	/// <summary>
	/// Island maps, in the order of PaGameScreen.ShowMap's names and InitMapLocationsRevealed's
	/// lists. The names are the map texture names.
	/// </summary>
	public enum PirateAdventureMap
	{
		PortCrown,
		PortScumm,
		PortSpice,
		PortMossEasyLay,
		CannibalIsland,
		IsleOfTheAmazonians,
		SkullIsland,
		ShipwreckReef,
		MonsterIsland,
		PirateBay,
		DerelictShip,
		CastawayIsland,

		/// <summary>
		/// No map: count sentinel kept after the real entries.
		/// </summary>
		Max,
	}
}
