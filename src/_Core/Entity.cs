using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace _Core
{
	/// <summary>
	/// A sprite, a text or a button, with fades and moves. Times are milliseconds and move speeds
	/// pixels a second. An entity that has faded and died is removed by its EntityManager on its
	/// next update.
	/// </summary>
	public class Entity
	{
		/// <summary>
		/// Fade time, in milliseconds, of the fades called without one.
		/// </summary>
		public static int fadeTime = 500;

		/// <summary>
		/// How far the fades from the left and to the right slide, in pixels.
		/// </summary>
		private const float slideDistance = 200f;

		private UiState uiState = UiState.NORMAL;

		internal string Name;
		internal bool IsDead;

		internal Texture2D Texture;
		internal Rectangle? SourceRectangle;
		private List<Texture2DComponent> components = new List<Texture2DComponent>();

		internal string Text;
		internal FontType Font;
		internal TextProperties TextProperties;
		internal Vector2 TextOffset;

		/// <summary>
		/// Text coloured by GameBase.GetColor for the UiState, with a shadow, as on buttons and
		/// menu rows.
		/// </summary>
		internal bool StateColoured;

		internal string ButtonSpriteName;
		private Buttons button;
		private Keys key;
		private EventHandler handler;
		private Dictionary<Event, List<KeyValuePair<EventHandler, EventArgs>>> events = new Dictionary<Event, List<KeyValuePair<EventHandler, EventArgs>>>();

		private bool fading;
		private bool dieWhenFaded;
		private float fadeFrom;
		private float fadeTo;
		private float fadeDuration;
		private float fadeElapsed;
		private Vector2 slide;
		private Vector2 slideFrom;
		private Vector2 slideTo;

		private Vector2? moveDestination;
		private float moveSpeed;

		internal Entity(string name, Vector2 position)
		{
			Name = name;
			Position = position;
		}

		public Vector2 Position { get; set; }

		public Vector2 Origin { get; set; }

		public float Scale { get; set; } = 1f;

		public Color Color { get; set; } = Color.White;

		public float Alpha { get; set; } = 1f;

		/// <summary>
		/// Becoming Selected or Highlighted raises the entity's highlight events.
		/// </summary>
		public UiState UiState
		{
			get { return uiState; }
			set
			{
				bool highlighted = IsHighlighted(value) && !IsHighlighted(uiState);
				uiState = value;
				if (highlighted)
				{
					Raise(Event.OnHighlight);
					Raise(Event.HighlightOn);
					Raise(Event.MouseHooverOn);
				}
			}
		}

		public void Add(Texture2DComponent component)
		{
			components.Add(component);
		}

		internal void MakeButton(Buttons button, Keys key, EventHandler handler)
		{
			this.button = button;
			this.key = key;
			this.handler = handler;
		}

		/// <summary>
		/// Calls handler(this, args) each time the event happens.
		/// </summary>
		public void AddEvent(Event ev, EventHandler handler, EventArgs args)
		{
			if (!events.ContainsKey(ev))
			{
				events[ev] = new List<KeyValuePair<EventHandler, EventArgs>>();
			}
			events[ev].Add(new KeyValuePair<EventHandler, EventArgs>(handler, args));
		}

		/// <summary>
		/// Detaches the button's handler and every event handler, so the entity fires no more.
		/// </summary>
		public void RemoveEventHandler()
		{
			handler = null;
			events.Clear();
		}

		public void SetText(string text)
		{
			Text = text;
		}

		public string GetText()
		{
			return Text;
		}

		/// <summary>
		/// Fades from the current alpha to targetAlpha.
		/// </summary>
		public void Fade(int time, float targetAlpha)
		{
			Fade(time, targetAlpha, InterpolateComponentOnFinish.DoNothing);
		}

		/// <summary>
		/// Fades from the current alpha to targetAlpha. The fade ends there whatever onFinish says;
		/// the entity stays.
		/// </summary>
		public void Fade(int time, float targetAlpha, InterpolateComponentOnFinish onFinish)
		{
			StartFade(time, Alpha, targetAlpha, slide, slide, false);
		}

		public void FadeIn(int time = -1)
		{
			StartFade(time, 0f, 1f, Vector2.Zero, Vector2.Zero, false);
		}

		public void FadeOut(int time = -1)
		{
			StartFade(time, Alpha, 0f, slide, slide, false);
		}

		/// <summary>
		/// Fades out, then the entity is removed from its manager.
		/// </summary>
		public void FadeAndDie(int time = -1)
		{
			StartFade(time, Alpha, 0f, slide, slide, true);
		}

		public void FadeInFromLeft(int time = -1)
		{
			StartFade(time, 0f, 1f, new Vector2(-slideDistance, 0f), Vector2.Zero, false);
		}

		public void FadeInFromRight(int time = -1)
		{
			StartFade(time, 0f, 1f, new Vector2(slideDistance, 0f), Vector2.Zero, false);
		}

		/// <summary>
		/// Fades out while sliding right, then the entity is removed from its manager.
		/// </summary>
		public void FadeOutAndDieToRight(int time = -1)
		{
			StartFade(time, Alpha, 0f, slide, slide + new Vector2(slideDistance, 0f), true);
		}

		/// <summary>
		/// Moves in a straight line to destination at speed pixels a second.
		/// </summary>
		public void MoveToLine(float speed, Vector2 destination)
		{
			moveSpeed = speed;
			moveDestination = destination;
		}

		/// <summary>
		/// Moves straight to destination at speed pixels a second.
		/// </summary>
		public void MoveToTrivial(float speed, Vector2 destination)
		{
			MoveToLine(speed, destination);
		}

		private void StartFade(int time, float from, float to, Vector2 fromSlide, Vector2 toSlide, bool die)
		{
			fadeDuration = time < 0 ? fadeTime : time;
			fadeElapsed = 0f;
			fadeFrom = from;
			fadeTo = to;
			slideFrom = fromSlide;
			slideTo = toSlide;
			dieWhenFaded = die;
			fading = true;
			Alpha = from;
			slide = fromSlide;
		}

		internal void Update(GameTime gameTime)
		{
			float elapsed = (float)gameTime.ElapsedGameTime.TotalMilliseconds;
			if (fading)
			{
				fadeElapsed += elapsed;
				float amount = fadeDuration <= 0f ? 1f : Math.Min(1f, fadeElapsed / fadeDuration);
				Alpha = MathHelper.Lerp(fadeFrom, fadeTo, amount);
				slide = Vector2.Lerp(slideFrom, slideTo, amount);
				if (amount >= 1f)
				{
					fading = false;
					IsDead = dieWhenFaded;
				}
			}
			if (moveDestination.HasValue)
			{
				Vector2 toGo = moveDestination.Value - Position;
				float step = moveSpeed * elapsed / 1000f;
				if (toGo.Length() <= step)
				{
					Position = moveDestination.Value;
					moveDestination = null;
				}
				else
				{
					Position += Vector2.Normalize(toGo) * step;
				}
			}
			Raise(Event.OnUpdate);
		}

		/// <summary>
		/// Runs the button's handler on a new press of its pad button or its key. An entity that
		/// is fading to its death no longer reacts.
		/// </summary>
		internal bool HandleInput(InputState input)
		{
			if (handler == null || dieWhenFaded)
			{
				return false;
			}
			if (input.IsNewPadButtonPress(button) || (key != Keys.None && input.IsNewKeyPress(key)))
			{
				handler(this, EventArgs.Empty);
				return true;
			}
			return false;
		}

		internal void Draw(SpriteBatch spriteBatch)
		{
			Vector2 position = Position + slide;
			Color color = Color * Alpha;
			if (Texture != null)
			{
				spriteBatch.Draw(Texture, position, SourceRectangle, color, 0f, Origin, Scale, SpriteEffects.None, 0f);
			}
			foreach (Texture2DComponent component in components)
			{
				component.Draw(spriteBatch, position, color);
			}
			if (ButtonSpriteName != null)
			{
				SpriteSheetDB spriteSheetDb = GameBase.ptr.Database.Get(SpriteSheetDB.key) as SpriteSheetDB;
				SpriteSheet sheet = spriteSheetDb.GetSpriteSheetFromTextureName(ButtonSpriteName);
				spriteBatch.Draw(sheet.Texture, position, sheet.SourceRectangle(ButtonSpriteName), Color.White * Alpha);
			}
			if (Text != null)
			{
				DrawText(spriteBatch, position + TextOffset - Origin);
			}
		}

		private void DrawText(SpriteBatch spriteBatch, Vector2 position)
		{
			SpriteFont font = GameBase.ptr.FontManager.Get(Font);
			Vector2 size = font.MeasureString(Text);
			float lineAlign = 0f;
			switch (TextProperties)
			{
				case TextProperties.Center:
				case TextProperties.Centered:
				case TextProperties.IsCentre:
				case TextProperties.TEXT_PROPERTIES_CENTRED:
				case TextProperties.VerticalCenter:
					position -= size / 2f;
					lineAlign = 0.5f;
					break;
				case TextProperties.CentreAlign:
					lineAlign = 0.5f;
					break;
				case TextProperties.Right:
					position.X -= size.X / 2f;
					lineAlign = 1f;
					break;
			}
			foreach (string line in Text.Split('\n'))
			{
				Vector2 linePosition = new Vector2(position.X + (size.X - font.MeasureString(line).X) * lineAlign, position.Y);
				if (StateColoured)
				{
					spriteBatch.DrawString(font, line, linePosition + new Vector2(2f, 2f), GameBase.ptr.GetColor(UiComponent.ButtonTextShadow, uiState) * Alpha);
					spriteBatch.DrawString(font, line, linePosition, GameBase.ptr.GetColor(UiComponent.ButtonText, uiState) * Alpha);
				}
				else
				{
					spriteBatch.DrawString(font, line, linePosition, Color * Alpha);
				}
				position.Y += font.LineSpacing;
			}
		}

		private void Raise(Event ev)
		{
			List<KeyValuePair<EventHandler, EventArgs>> handlers;
			if (events.TryGetValue(ev, out handlers))
			{
				foreach (KeyValuePair<EventHandler, EventArgs> pair in handlers.ToArray())
				{
					pair.Key(this, pair.Value);
				}
			}
		}

		private static bool IsHighlighted(UiState state)
		{
			return state == UiState.Selected || state == UiState.Highlighted;
		}
	}
}
