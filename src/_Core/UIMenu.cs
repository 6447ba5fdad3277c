using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace _Core
{
	/// <summary>
	/// A column of rows, each a label on a background texture, centred on the menu's x from its
	/// y down. Up and Down move the selection past rows that are Null, Faded or TEXT_DISABLED;
	/// A (or Enter) runs the selected row's handler.
	/// </summary>
	public class UIMenu
	{
		private const int rowGap = 4;

		private List<Entity> rows = new List<Entity>();
		private List<EventHandler> handlers = new List<EventHandler>();
		private Vector2 position;
		private float nextRowY;
		private int selectionIndex;
		private bool fadeIn;
		private bool wrap;
		private EventHandler onCancel;

		public UIMenu(bool fadeIn, TextProperties align, Vector2 position, PlayerIndex controllingPlayer) : this(fadeIn, align, position, controllingPlayer, null, false)
		{
		}

		/// <summary>
		/// fadeIn fades the rows in; wrap lets the selection go round from the last row to the
		/// first; onCancel, when given, runs on B (or Escape).
		/// </summary>
		public UIMenu(bool fadeIn, TextProperties align, Vector2 position, PlayerIndex controllingPlayer, EventHandler onCancel, bool wrap)
		{
			this.fadeIn = fadeIn;
			this.position = position;
			this.onCancel = onCancel;
			this.wrap = wrap;
			nextRowY = position.Y;
		}

		public Entity Add(string text, EventHandler handler, Texture2D background, FontType font)
		{
			return Add(text, handler, background, font, background.Width);
		}

		/// <summary>
		/// Adds a row whose background is stretched to width.
		/// </summary>
		public Entity Add(string text, EventHandler handler, Texture2D background, FontType font, int width)
		{
			Vector2 rowCentre = new Vector2(position.X, nextRowY + background.Height / 2f);
			nextRowY += background.Height + rowGap;
			Entity row = EntityFactory.CreateText(text, font, rowCentre, text, Color.White, Vector2.Zero, TextProperties.Centered);
			Texture2DComponent component = new Texture2DComponent(row, background, new Vector2(background.Width / 2f, background.Height / 2f));
			component.Stretch = new Vector2(width / (float)background.Width, 1f);
			row.Add(component);
			row.StateColoured = true;
			if (fadeIn)
			{
				row.FadeIn();
			}
			rows.Add(row);
			handlers.Add(handler);
			return row;
		}

		public Entity Get(int index)
		{
			return rows[index];
		}

		public int Count()
		{
			return rows.Count;
		}

		public int SelectionIndex()
		{
			return selectionIndex;
		}

		/// <summary>
		/// Keeps the selection, or moves it on to the next row that can be chosen.
		/// </summary>
		public void Initialise()
		{
			Initialise(selectionIndex);
		}

		/// <summary>
		/// Selects the row, or the next one after it that can be chosen; -1 selects the first.
		/// </summary>
		public void Initialise(int selectionIndex)
		{
			int start = Math.Max(0, selectionIndex);
			for (int i = 0; i < rows.Count; ++i)
			{
				int index = (start + i) % rows.Count;
				if (IsEnabled(index))
				{
					start = index;
					break;
				}
			}
			Select(start);
		}

		public void Clear()
		{
			rows.Clear();
			handlers.Clear();
			nextRowY = position.Y;
			selectionIndex = 0;
		}

		public void Update(GameTime gameTime)
		{
			foreach (Entity row in rows)
			{
				row.Update(gameTime);
			}
		}

		public void Draw(SpriteBatch spriteBatch)
		{
			foreach (Entity row in rows)
			{
				row.Draw(spriteBatch);
			}
		}

		/// <summary>
		/// True when the input moved the selection, chose a row or cancelled.
		/// </summary>
		public bool HandleInput(InputState input)
		{
			if (input.IsMenuUp())
			{
				return Move(-1);
			}
			if (input.IsMenuDown())
			{
				return Move(1);
			}
			if (input.IsNewButtonPress(Buttons.A) && selectionIndex < rows.Count && IsEnabled(selectionIndex))
			{
				handlers[selectionIndex](rows[selectionIndex], EventArgs.Empty);
				return true;
			}
			if (onCancel != null && input.IsNewButtonPress(Buttons.B))
			{
				onCancel(this, EventArgs.Empty);
				return true;
			}
			return false;
		}

		private bool Move(int step)
		{
			int index = selectionIndex;
			for (int i = 0; i < rows.Count; ++i)
			{
				index += step;
				if (index < 0 || index >= rows.Count)
				{
					if (!wrap)
					{
						return false;
					}
					index = (index + rows.Count) % rows.Count;
				}
				if (IsEnabled(index))
				{
					Select(index);
					return true;
				}
			}
			return false;
		}

		private void Select(int index)
		{
			selectionIndex = index;
			for (int i = 0; i < rows.Count; ++i)
			{
				if (IsEnabled(i))
				{
					rows[i].UiState = i == index ? UiState.Selected : UiState.Unselected;
				}
			}
		}

		private bool IsEnabled(int index)
		{
			UiState state = rows[index].UiState;
			return state != UiState.Null && state != UiState.Faded && state != UiState.TEXT_DISABLED;
		}
	}
}
