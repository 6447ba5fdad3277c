/*
 * Kinds of combatant, from the player's crew to monsters, with Max as the count.
 */
namespace _Game
{
	public enum CombatantType
	{
		PlayerCrew,
		Bandit,
		Pirate,
		Blondbeard,
		Cannibal,
		Werewolf,
		Zombie,
		Vampire,

		Max,
	}
}
