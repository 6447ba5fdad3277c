namespace _Game
{
	/// <summary>
	/// Save points, in the order of PaGameScreen.JumpToLocation. Saved as its int value.
	/// </summary>
	public enum PirateAdventureLocation
	{
		PortCrownStart,
		PortCrownHarbourE,
		PortCrownShipyard,
		PortCrownTavern,
		PortCrownEnding,
		OceanMap,
		PortScumm,
		PortScummGamblingDen,
		PortSpice,
		PortSpiceTavern,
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
		/// No location: nothing to jump to and nothing to save.
		/// </summary>
		Max,
	}
}
