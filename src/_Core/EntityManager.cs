using System.Collections;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace _Core
{
	/// <summary>
	/// Entities in the order they were added: updated, drawn back to front, and given input.
	/// </summary>
	public class EntityManager : IEnumerable<Entity>
	{
		private List<Entity> entities = new List<Entity>();

		public int Count
		{
			get { return entities.Count; }
		}

		public Entity this[int index]
		{
			get { return entities[index]; }
		}

		public void Add(Entity entity)
		{
			entities.Add(entity);
		}

		public void Clear()
		{
			entities.Clear();
		}

		/// <summary>
		/// Moves every entity's fades and moves on, then removes the entities that have died.
		/// </summary>
		public void Update(GameTime gameTime)
		{
			foreach (Entity entity in entities.ToArray())
			{
				entity.Update(gameTime);
			}
			entities.RemoveAll(entity => entity.IsDead);
		}

		public void Draw(SpriteBatch spriteBatch)
		{
			foreach (Entity entity in entities.ToArray())
			{
				entity.Draw(spriteBatch);
			}
		}

		/// <summary>
		/// True once a button has taken the input; the buttons after it do not see it.
		/// </summary>
		public bool HandleInput(InputState input)
		{
			foreach (Entity entity in entities.ToArray())
			{
				if (entity.HandleInput(input))
				{
					return true;
				}
			}
			return false;
		}

		public IEnumerator<Entity> GetEnumerator()
		{
			return entities.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
