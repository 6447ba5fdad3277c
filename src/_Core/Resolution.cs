using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace _Core
{
	/// <summary>
	/// The virtual screen the game lays itself out on (1280x720), its title-safe margins, the
	/// clear colour and the scale from the virtual screen to the back buffer.
	/// </summary>
	public class Resolution
	{
		public static int Width = 1280;
		public static int Height = 720;
		public static int WidthHalf = Width / 2;
		public static int HeightHalf = Height / 2;
		public static int SafeAreaXOffset = Width / 20;
		public static int SafeAreaYOffset = Height / 20;
		public static Point Area = new Point(Width, Height);

		internal Color BackgroundColor = Color.Black;

		public static Vector2 Centre()
		{
			return new Vector2(WidthHalf, HeightHalf);
		}

		public void SetBackgroundColor(Color color)
		{
			BackgroundColor = color;
		}

		public Matrix getTransformationMatrix()
		{
			Viewport viewport = GameBase.ptr.GraphicsDevice.Viewport;
			return Matrix.CreateScale(viewport.Width / (float)Width, viewport.Height / (float)Height, 1f);
		}
	}
}
