/*
 * A plain record of a ship: display name and description, a texture and an ocean texture name,
 * ship type, speed, cannon count, crew, hull strength and cost. The constructor copies each
 * argument into its field unchanged.
 */
namespace _Game
{
	internal class Ship
	{
		public string name;

		public string description;

		public string textureName;

		public string oceanTextureName;

		public PirateAdventureShipType type;

		public int speed;

		public int numCannons;

		public int crew;

		public int hullStrength;

		public int cost;

		public Ship(string _name, string _description, string _textureName, string _oceanTextureName, PirateAdventureShipType _type, int _speed, int _cannons, int _crew, int _hullHealth, int _cost)
		{
			name = _name;
			description = _description;
			textureName = _textureName;
			oceanTextureName = _oceanTextureName;
			type = _type;
			speed = _speed;
			numCannons = _cannons;
			crew = _crew;
			// The _hullHealth parameter feeds hullStrength, and _cannons feeds numCannons.
			hullStrength = _hullHealth;
			cost = _cost;
		}
	}
}
