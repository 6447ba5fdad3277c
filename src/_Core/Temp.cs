/*
 * Static helpers that build and return new Vector2, Point and Rectangle values from their parts,
 * without checking the arguments.
 */
using Microsoft.Xna.Framework;

namespace _Core
{
	/// <summary>
	/// Value factories for the XNA structs.
	/// </summary>
	public static class Temp
	{
		public static Vector2 Vector2(float x, float y)
		{
			return new Vector2(x, y);
		}

		public static Point Point(int x, int y)
		{
			return new Point(x, y);
		}

		/// <summary>
		/// The arguments are the left and top corner and then the size, so Rectangle(10, 20, 30,
		/// 40) spans x 10 to 40 and y 20 to 60.
		/// </summary>
		public static Rectangle Rectangle(int x, int y, int width, int height)
		{
			return new Rectangle(x, y, width, height);
		}
	}
}
