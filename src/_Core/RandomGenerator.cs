using System;

namespace _Core
{
	/// <summary>
	/// Random numbers for the game, reached through GameBase.Rand.
	/// </summary>
	public class RandomGenerator
	{
		private Random random = new Random();

		/// <summary>
		/// A value from 0 to max - 1.
		/// </summary>
		public int GetInt(int max)
		{
			return random.Next(max);
		}

		/// <summary>
		/// A value from min to max - 1.
		/// </summary>
		public int GetInt(int min, int max)
		{
			return random.Next(min, max);
		}

		/// <summary>
		/// A value from min to max.
		/// </summary>
		public float GetFloat(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}
	}
}
