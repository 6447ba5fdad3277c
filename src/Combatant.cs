/*
 * A plain record of one fighter: its name, separate melee and ranged attack and defence values,
 * and a flag for whether it gives gold; the constructor copies each argument into its field
 * unchanged.
 */
namespace _Game
{
	internal class Combatant
	{
		public string name;

		public float attackMelee;

		public float attackRanged;

		public float defenceMelee;

		public float defenceRanged;

		public bool goldReward;

		public Combatant(string _name, float _attackMelee, float _attackRanged, float _defenceMelee, float _defenceRanged, bool _goldReward)
		{
			name = _name;
			attackMelee = _attackMelee;
			attackRanged = _attackRanged;
			defenceMelee = _defenceMelee;
			defenceRanged = _defenceRanged;
			goldReward = _goldReward;
		}
	}
}
