using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace _Core
{
	/// <summary>
	/// The shared managers, one per EntityManagerEnum value. Their entities outlive the screens
	/// that fill them; GameBase draws them over the screens.
	/// </summary>
	public class EntityManagerContainer
	{
		private List<EntityManager> managers = new List<EntityManager>();

		public EntityManager this[int index]
		{
			get { return managers[index]; }
		}

		public void Init()
		{
			managers.Clear();
			for (int i = 0; i < (int)EntityManagerEnum.Max; ++i)
			{
				managers.Add(new EntityManager());
			}
		}

		public void Update(GameTime gameTime)
		{
			foreach (EntityManager manager in managers)
			{
				manager.Update(gameTime);
			}
		}

		internal void Draw(SpriteBatch spriteBatch)
		{
			foreach (EntityManager manager in managers)
			{
				manager.Draw(spriteBatch);
			}
		}
	}
}
