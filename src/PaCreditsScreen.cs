/*
 * A popup credits screen that opens on a credits page and then cycles through pages promoting
 * other titles, each pairing a box-art sprite with a block of text. The constructor builds the
 * heading, a parchment backdrop, the first page and an exit and a continue button. Every entity it
 * creates is both recorded in a local list and added to a shared entity manager, so the list can
 * later fade them all out. Continue steps the page enum, wrapping at the end, and rebuilds the
 * page, fading the replaced entities away. Update, Draw and HandleInput forward to the shared
 * managers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using _Core;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace _Game
{
	class PaCreditsScreen : GameScreen
	{
		Entity entityTitle;
		Entity entityText;
		Entity entityBoxArt;

		/// <summary>
		/// Only ever appended to, so it also holds heading, text and box-art entities that a page
		/// change has already faded out; OnBack and OnExit walk the whole list.
		/// </summary>
		List<Entity> entities = new List<Entity>();

		/// <summary>
		/// Declaration order is the order Continue visits pages; Max is an end marker, not a page,
		/// so any new page must be declared before it to be reachable.
		/// </summary>
		private enum Page
		{
			Credits,
			HalloweenScream,
			HalloweenScream2,
			DeadWar,
			SpaceVixens,
			BrainJump,
			ChristmasCarnage,
			Max,
		}

		/// <summary>
		/// Starts at the first enum value, Credits, so the constructor shows the credits page
		/// first.
		/// </summary>
		Page page;

		public PaCreditsScreen() { 

			InitTitleText();

			Texture2D parchment = GameBase.ptr.TextureManager.Get("textures/ui/parchment_big");
			Entity entityBackgroundOverlay = EntityFactory.CreateSprite("background_overlay", parchment);
			entities.Add(entityBackgroundOverlay);
			GameBase.ptr.EntityManagerContainer[(int)EntityManagerEnum.EntityManagerUi].Add(entityBackgroundOverlay);

			// Builds the text and box art for the current page; its own InitTitleText call returns
			// early here because the heading was just created with the same string.
			OnChangePage();

			// back
			var button = Buttons.B;
			var key = Keys.Escape;
			var text = "Exit";
			// The label starts with padding spaces, so it is drawn shifted to the right within the
			// button.
			text = "       " + text;

			{
				// Both buttons share this row, 50 pixels above the bottom safe area; with a height
				// of 720 and an offset of 30 it is y = 640. Exit sits 350 left of centre and
				// Continue 50 right of it.
				float adjustYPerTitle = (float)Resolution.Height - (float)Resolution.SafeAreaYOffset - 50;
				Vector2 pos = new Vector2((float)Resolution.WidthHalf - 350, adjustYPerTitle);
				var textBackgroundTexture = GameBase.ptr.TextureManager.Get("textures/ui/parchment_wide");
				{
					// The parchment sits 10 pixels up and left of the button, which itself is
					// drawn 4 left and 6 up, so the backing frames it; it starts invisible and
					// fades to the shared backdrop alpha over 200.
					var entityBackground = EntityFactory.CreateSprite("text_background", Temp.Vector2((float)pos.X - 10, (float)pos.Y - 10));
					entityBackground.Add(new Texture2DComponent(entityBackground, textBackgroundTexture, Temp.Vector2(6, 7)));
					entityBackground.Alpha = 0;
					entityBackground.Fade(200, UIHelper.PirateBackgroundAlpha);
					entities.Add(entityBackground);
					GameBase.ptr.EntityManagerContainer[(int)EntityManagerEnum.EntityManagerUi].Add(entityBackground);
				}

				{
					var entity = EntityFactory.CreateHighlightableUIButton("Choice", GameBase.ptr.ButtonToTextureName(button), Temp.Vector2((float)pos.X - 4, (float)pos.Y - 6), text, button, key, OnBack, false, FontType.RegularLarge, Temp.Vector2(-2, -2));
					entity.UiState = UiState.Not;
					entity.FadeIn(200);
					entities.Add(entity);
					GameBase.ptr.EntityManagerContainer[(int)EntityManagerEnum.EntityManagerUi].Add(entity);
				}
			}

			// skip
			text = "Continue";
			text = "       " + text;
			float adjustY = (float)Resolution.Height - (float)Resolution.SafeAreaYOffset - 50;
			Vector2 posSkip = new Vector2((float)Resolution.WidthHalf + 50, adjustY);
			// The button and key variables are reused, now bound to the continue action.
			button = Buttons.A;
			key = Keys.Enter;
			{
				var textBackgroundTexture = GameBase.ptr.TextureManager.Get("textures/ui/parchment_wide");
				{
					var entityBackground = EntityFactory.CreateSprite("text_background", Temp.Vector2((float)posSkip.X - 10, (float)posSkip.Y - 10));
					entityBackground.Add(new Texture2DComponent(entityBackground, textBackgroundTexture, Temp.Vector2(6, 7)));
					entityBackground.Alpha = 0;
					entityBackground.Fade(200, UIHelper.PirateBackgroundAlpha);
					entities.Add(entityBackground);
					GameBase.ptr.EntityManagerContainer[(int)EntityManagerEnum.EntityManagerUi].Add(entityBackground);
				}

				{
					var entity = EntityFactory.CreateHighlightableUIButton("Choice", GameBase.ptr.ButtonToTextureName(button), Temp.Vector2((float)posSkip.X - 4, (float)posSkip.Y - 6), text, button, key, OnContinue, false, FontType.RegularLarge, Temp.Vector2(-2, -2));
					entity.UiState = UiState.Not;
					entity.FadeIn(200);
					entities.Add(entity);
					GameBase.ptr.EntityManagerContainer[(int)EntityManagerEnum.EntityManagerUi].Add(entity);
				}
			}
		}

		/// <summary>
		/// Every page other than Credits shares a single heading, which lets InitTitleText keep the
		/// existing title while moving between promotion pages.
		/// </summary>
		private string GetTitleString()
		{
			if (page == Page.Credits)
			{
				return "Credits";
			}
			else
			{
				return "Also available from MelveDor...";
			}
		}

		/// <summary>
		/// Flags the screen for removal and fades out every entity this screen has created.
		/// </summary>
		public void OnBack(object sender, EventArgs args)
		{
			deleteMe = true;
			foreach (var e in entities)
			{
				e.FadeOutAndDieToRight();
			}
		}

		/// <summary>
		/// Rebuilds the heading only when its string changes. Going from Credits to the first
		/// promotion page replaces it, while stepping between promotion pages returns early, so the
		/// heading does not replay its fade-in.
		/// </summary>
		void InitTitleText()
		{
			string str = GetTitleString();
			if (entityTitle != null)
			{
				if (entityTitle.GetText() == str)
				{
					// if it's the same string as before, don't 'reset'
					return;
				}
				else
				{
					entityTitle.FadeOutAndDieToRight();
				}
			}

			entityTitle = EntityFactory.CreateText("title", FontType.RegularLarge, Temp.Vector2((float)Resolution.WidthHalf, (float)Resolution.SafeAreaYOffset + 50), GetTitleString(), Color.Black, Vector2.Zero, TextProperties.VerticalCenter);
			entityTitle.FadeInFromLeft();
			entities.Add(entityTitle);
			GameBase.ptr.EntityManagerContainer[(int)EntityManagerEnum.EntityManagerUi].Add(entityTitle);
		}

		/// <summary>
		/// Fades out the previous page's text and box art, then creates new ones for the current
		/// page value; it must run after page changes.
		/// </summary>
		void OnChangePage()
		{
			InitTitleText();

			if (entityText != null)
			{
				entityText.FadeOutAndDieToRight();
			}
			if (entityBoxArt != null)
			{
				entityBoxArt.FadeOutAndDieToRight();
			}


			// Every case sets both values; the empty strings only remain if a case stops setting
			// them.
			var boxArtTextureName = string.Empty;
			var textToDisplay = string.Empty;
			switch (page)
			{
				// Any value outside the listed cases also shows the credits page.
				default:
				case Page.Credits:
					{
						boxArtTextureName = "pirates_boxart";
						textToDisplay = "(c) MelveDor 2015" +
							"\nCoding : R.Smith" +
							"\nCharacter art : R.Smith" +
							"\nVoice acting : R.Smith (male)" +
							"\nVoice acting : Anna Example (female)" +
							"\nMusic : Tom Composer (music.example)" +
							"\nAudio FX : freesfx.co.uk" +
							"\nEasyStorage by Lee Porter" +
							"\nFont : Designosaur (archystudio.com)" +
							"\nXNA Button Pack : Max Artist (buttons.example)" +
							"\nPlaying cards : ironstarmedia.co.uk" +
							"";
					}
					break;
				case Page.HalloweenScream:
					{
						boxArtTextureName = "large_halloween_scream_boxart";
						textToDisplay = "\"Halloween Scream\"" +
							"\n\n" +
							"\"Classy Interactive Storytelling At It's Finest\"" +
							"\n            OtakudGameReviews" +
							"\n\n" +
							"\"A good game to play while waiting around for" +
							"\ntrick-or-treaters to come to your door\" Examiner" +
							"\n\n" +
							"\"At just one dollar you have no excuse not to buy this game\"" +
							"\n            GameMuse" +
							"\n";
					}
					break;
				case Page.HalloweenScream2:
					{
						boxArtTextureName = "large_halloween_scream_2_boxart";
						textToDisplay = "\"Halloween Scream 2\"" +
							"\n\nThe sequel to the critically acclaimed Halloween Scream." +
							"\n\nAt Halloween you must find a way to reverse the family curse..." +
							"\nor be condemned forever...";
					}
					break;
				case Page.DeadWar:
					{
						boxArtTextureName = "dead_war_boxart";
						textToDisplay = "\"Dead War\"" +
							"\n\n\"It takes a good amount of convincing - and quality game design" +
							"\nto get me excited about another zombie game." +
							"\nDead War manages that and then some.\"" +
							"\n\n     TheXblig.com";
					}
					break;
				case Page.BrainJump:
					{
						boxArtTextureName = "large_brain_jump_1_boxart";
						textToDisplay = "\"Brain Jump 1, 2 and 3\"" +
							"\n\nA series of educational puzzles games. Many games" +
							"\nincluding Sudoku, anagrams, wordsearch and" +
							"\nmultiple choice." +
							"\n\n\"There's a lot of different challenges here and things to" +
							"\nkeep coming back to. Considering the amount of" +
							"\ncontent, Brain Jump is excellent value for money.\" VVGTV";

					}
					break;
				case Page.ChristmasCarnage:
					{
						boxArtTextureName = "large_christmas_carnage_boxart";
						textToDisplay = "\"Christmas Carnage\"\n\nFight your way past the enemies of Christmas in this" +
							"\nfurious 4 player shooter. Unlock new game modes to reveal" +
							"\nthe TRUE meaning of Christmas!\n\n" +
							"\"The game is actually pretty challenging, even just on normal" +
							"\ndifficulty.\"        ThisIsXBOX";
					}
					break;
				case Page.SpaceVixens:
					{
						boxArtTextureName = "large_space_babe_boxart";
						textToDisplay = "\"Space Vixens\"" +
							"\n\n" +
							"\nJoin the Space Vixens to defend Earth from the alien onslaught!" +
							"\n" +
							"\nBattle past 21 levels to unlock new game modes in this" +
							"\nfurious 4 player shooter!";
					}
					break;
			}

			if (boxArtTextureName != string.Empty)
			{
				// The box art is placed at (175, 200), left of the text block that starts at x =
				// 425.
				entityBoxArt = EntityFactory.CreateSprite("boxart",
					GameBase.ptr.TextureManager.Get(
						"textures/box_art/" + boxArtTextureName,
						Temp.Point
							(219,
							300),
						Color.Violet
							), 
							Temp.Vector2(175, 200), Vector2.Zero);
				entityBoxArt.FadeInFromLeft();
				entities.Add(entityBoxArt);
				// It goes to a different manager from the other entities; the Update override
				// updates that manager explicitly.
				GameBase.ptr.EntityManagerContainer[(int)EntityManagerEnum.EntityManagerTut].Add(entityBoxArt);
			}

			
			entityText = EntityFactory.CreateText("game_text", FontType.RegularLarge, Temp.Vector2((float)(425), (float)200), textToDisplay, Color.Black, Vector2.Zero, TextProperties.FontRegularLeft);
			entityText.FadeInFromLeft();
			entities.Add(entityText);
			GameBase.ptr.EntityManagerContainer[(int)EntityManagerEnum.EntityManagerUi].Add(entityText);
		}

		public void OnContinue(object sender, EventArgs args)
		{
			// Wraps past the last page: from ChristmasCarnage the increment reaches Max, which
			// resets to Credits. The visit order follows the enum, not the order of the switch
			// cases.
			page++;
			if (page == Page.Max)
			{
				page = Page.Credits;
			}
			OnChangePage();
		}

		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);
			// The UI manager is updated first, then the box-art manager, then the container as a
			// whole.
			GameBase.ptr.EntityManagerContainer[(int)EntityManagerEnum.EntityManagerUi].Update(gameTime);
			GameBase.ptr.EntityManagerContainer[(int)EntityManagerEnum.EntityManagerTut].Update(gameTime); // actually boxart
			GameBase.ptr.EntityManagerContainer.Update(gameTime);
		}

		public override void Draw(SpriteBatch spriteBatch)
		{
			base.Draw(spriteBatch);
			// Only the UI manager's Draw is called explicitly here.
			GameBase.ptr.EntityManagerContainer[(int)EntityManagerEnum.EntityManagerUi].Draw(spriteBatch);

		}

		/// <summary>
		/// The base screen gets the input first; only if it does not consume it do the UI buttons
		/// see it, and those buttons fire OnBack and OnContinue.
		/// </summary>
		public override bool HandleInput(InputState input)
		{
			if (base.HandleInput(input))
			{
				return true;
			}
			if (GameBase.ptr.EntityManagerContainer[(int)EntityManagerEnum.EntityManagerUi].HandleInput(input))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Leaving the screen by other means also fades out every recorded entity, so none stay in
		/// the shared managers' view.
		/// </summary>
		public override void OnExit()
		{
			base.OnExit();
			foreach (var e in entities)
			{
				e.FadeOutAndDieToRight();
			}
		}

		/// <summary>
		/// Marked as a popup, so it is shown as an overlay rather than as a full replacement
		/// screen.
		/// </summary>
		public override bool IsPopup()
		{
			return true;
		}

		public override ScreenType Type()
		{
			return ScreenType.Credits;
		}
	}
}
