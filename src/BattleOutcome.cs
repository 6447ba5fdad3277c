/*
 * State of a battle: still running, won or lost, with Max as the count.
 */
namespace _Game
{
	public enum BattleOutcome
	{
		InProgress,
		Win,
		Loss,

		Max,
	}
}
