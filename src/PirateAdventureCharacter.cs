namespace _Game
{
	/// <summary>
	/// Speaking characters. The names are the portrait texture names.
	/// </summary>
	public enum PirateAdventureCharacter
	{
		PortCrownMadameTutorial,
		PortCrownOfficer,
		PortCrownWench,
		PortCrownSoldier,
		PortCrownGoverner,
		PortCrownGoverness,
		PortCrownBlondeBeard,
		PortScummBurglar,
		PortSpiceNunClothed,
		PortSpiceNunNaked,
		PortSpiceAlchemistGirl,
		PortSpiceFlirtyMerchant,
		IsleOfTheAmazoniansAmazonGainEntry,
		IsleOfTheAmazoniansAmazon2,
		IsleOfTheAmazoniansAmazon4,
		IsleOfTheAmazoniansAmazon5,
		MonsterIslandMermaid,
		CastawayIslandCastaway,
		SkullIslandVampireGirl,

		/// <summary>
		/// No character: no portrait is shown.
		/// </summary>
		Max,
	}
}
