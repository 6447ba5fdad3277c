/*
 * Lists the fixed battle encounters, named by location and stage. Max comes last, so its value
 * equals the 20 entries before it.
 */
namespace _Game
{
	public enum BattleEnemy
	{
		PortCrownBandits,
		PortCrownBlondbeard,
		PortScummBandits,
		PirateBayPirates1,
		PirateBayPirates2,
		PirateBayPirates3,
		PirateBayPirates4,
		DerelictShip1,
		DerelictShip2,
		DerelictShip3,
		CannibalIslandCannibals1,
		CannibalIslandCannibals2,
		MonsterIsland1,
		MonsterIsland2,
		ShipwreckReef1,
		ShipwreckReef2,
		ShipwreckReef3,
		SkullIsland1Werewolves,
		SkullIsland2Zombies,
		SkullIsland3Vampires,

		Max,
	}
}
