using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace _Core
{
	/// <summary>
	/// A screen on GameBase's stack. Only the top screen is updated and given input; screens are
	/// drawn from the highest one that is not a popup upwards. A screen that sets deleteMe is
	/// removed after its update.
	/// </summary>
	public abstract class GameScreen
	{
		/// <summary>
		/// Set to true to have the screen removed.
		/// </summary>
		protected bool deleteMe;

		/// <summary>
		/// The shared manager that screens put their interface entities in.
		/// </summary>
		protected readonly EntityManagerEnum entityManagerUIIndex = EntityManagerEnum.EntityManagerUi;

		protected GameScreen()
		{
		}

		internal bool IsDeleted
		{
			get { return deleteMe; }
		}

		/// <summary>
		/// Called when the screen is added.
		/// </summary>
		public virtual void LoadContent()
		{
		}

		/// <summary>
		/// Called when the screen is removed, after OnExit.
		/// </summary>
		public virtual void UnloadContent()
		{
		}

		public virtual void Update(GameTime gameTime)
		{
		}

		/// <summary>
		/// Called between the sprite batch's Begin and End.
		/// </summary>
		public virtual void Draw(SpriteBatch spriteBatch)
		{
		}

		/// <summary>
		/// True when the screen took the input.
		/// </summary>
		public virtual bool HandleInput(InputState input)
		{
			return false;
		}

		/// <summary>
		/// Called when the screen becomes the top again because the one above it was removed.
		/// </summary>
		public virtual void OnEnter()
		{
		}

		/// <summary>
		/// Called when the screen is removed.
		/// </summary>
		public virtual void OnExit()
		{
		}

		/// <summary>
		/// A popup is drawn over the screens below it, which stay visible.
		/// </summary>
		public virtual bool IsPopup()
		{
			return false;
		}

		public abstract ScreenType Type();
	}
}
