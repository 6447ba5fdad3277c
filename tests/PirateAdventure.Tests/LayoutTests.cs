using System.Collections.Generic;
using System.Linq;
using _Core;
using _Game;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace PirateAdventure.Tests
{
	/// <summary>
	/// The text of the game's fixed layouts fits its space at the built fonts' sizes (issue 12):
	/// menu rows on their bars, button labels on their parchments, the credits and the battle
	/// narrations on the screen, and the sea battle's stat lines clear of each other.
	/// </summary>
	public class LayoutTests
	{
		private static readonly TextProperties[] centred =
		{
			TextProperties.Center, TextProperties.Centered, TextProperties.IsCentre, TextProperties.TEXT_PROPERTIES_CENTRED,
			TextProperties.VerticalCenter, TextProperties.Right,
		};

		[Fact]
		public void TextOfEachLayoutFitsItsSpace()
		{
			TestGame.Run(game =>
			{
				game.ToMainMenu();
				AssertRowsOnBars(game, MenuTests.Menu(game));
				MenuTests.Choose(game, MenuTests.Menu(game), "Options");
				AssertRowsOnBars(game, MenuTests.Menu(game));
				MenuTests.Choose(game, MenuTests.Menu(game), "Back");
				MenuTests.Choose(game, MenuTests.Menu(game), "Credits");
				PaCreditsScreen credits = Assert.IsType<PaCreditsScreen>(game.Top);
				for (int page = 0; page < 7; ++page)
				{
					AssertOnScreen(game, TestGame.Field<Entity>(credits, "entityText"));
					game.Press(Keys.Enter);
				}
				game.Press(Keys.Escape);
				// The central harbour, where the paid game offers Save beside the map and inventory.
				PaGameScreen screen = SaveTests.ToSavePoint(game);
				AssertButtonOnParchment(game, TestGame.Field<EntityManager>(screen, "entityManagerInventory"), "Inventory/Quests");
				AssertButtonOnParchment(game, TestGame.Field<EntityManager>(screen, "entityManagerMap"), "Map");
				AssertButtonOnParchment(game, TestGame.Field<EntityManager>(screen, "entityManagerSavegameText"), "Save");
				game.Press(Keys.Escape);
				UIMenu overlay = TestGame.Field<UIMenu>(game.Top, "menu");
				AssertRowsOnBars(game, overlay);
				MenuTests.Choose(game, overlay, "Resume game");
				screen.playerStats[(int)PlayerStatType.Gold] = 5000;
				screen.playerStats[(int)PlayerStatType.ShipType] = (int)PirateAdventureShipType.CapitalShip;
				screen.playerStats[(int)PlayerStatType.Crew] = 250;
				screen.playerStats[(int)PlayerStatType.ShipHull] = 200;
				screen.playerStats[(int)PlayerStatType.ShipNumCannons] = 100;
				// West harbour, shipyard, its office; back to the shipyard, then east to the central harbour.
				game.Walk(Keys.Left, Keys.Left, Keys.Left);
				AssertRowsOnBars(game, TestGame.Field<UIMenu>(Assert.IsType<PaGameScreenShipyard>(game.Top), "menu"));
				game.Walk(Keys.Escape, Keys.Right, Keys.Right, Keys.Up);
				PaGameScreenOcean ocean = Assert.IsType<PaGameScreenOcean>(game.Top);
				AssertButtonOnParchment(game, TestGame.Field<EntityManager>(ocean, "entityManager"), "Inventory/Quests");
				AssertRowsOnBars(game, TestGame.Field<UIMenu>(ocean, "menu"));
				MenuTests.Choose(game, TestGame.Field<UIMenu>(ocean, "menu"), "Sea battle");
				PaGameScreenBattleSea battle = Assert.IsType<PaGameScreenBattleSea>(game.Top);
				game.Press(Keys.Left);
				AssertOnScreen(game, TestGame.Field<EntityManager>(battle, "entityManagerText").Last());
				string[] stats = { "ShipDescription", "CrewStrength", "HullStrength", "NumCannons" };
				float lineGap = TestGame.Field<Entity>(battle, "entityOurCrewStrength").Position.Y - TestGame.Field<Entity>(battle, "entityOurShipDescription").Position.Y;
				foreach (string stat in stats)
				{
					Entity ours = TestGame.Field<Entity>(battle, "entityOur" + stat);
					Entity theirs = TestGame.Field<Entity>(battle, "entityTheir" + stat);
					Assert.InRange(game.FontManager.Get(ours.Font).LineSpacing, 1, lineGap);
					Assert.InRange(Span(game, ours).Right, 0, theirs.Position.X);
					AssertOnScreen(game, theirs);
				}
			}, paid: true);
			TestGame.Run(game =>
			{
				game.Harbour(200, 41);
				game.Walk(BattleTests.toBandits);
				PaGameScreenBattleLand battle = Assert.IsType<PaGameScreenBattleLand>(game.Top);
				AssertOnScreen(game, TestGame.Field<EntityManager>(battle, "entityManagerText").Last());
				game.Press(Keys.Left);
				AssertOnScreen(game, TestGame.Field<EntityManager>(battle, "entityManagerText").Last());
			});
		}

		/// <summary>
		/// Where the widest line of an entity's text starts and ends, as Entity.DrawText places it.
		/// </summary>
		private static (float Left, float Right) Span(TestGame game, Entity text)
		{
			float width = game.FontManager.Get(text.Font).MeasureString(text.GetText()).X;
			float left = text.Position.X + text.TextOffset.X - text.Origin.X - (centred.Contains(text.TextProperties) ? width / 2 : 0);
			return (left, left + width);
		}

		private static void AssertOnScreen(TestGame game, Entity text)
		{
			(float left, float right) = Span(game, text);
			Assert.True(left >= 0 && right <= Resolution.Width, $"\"{text.GetText()}\" spans {left} to {right}");
		}

		/// <summary>
		/// The text of label lies across the texture that backing draws.
		/// </summary>
		private static void AssertOn(TestGame game, Entity label, Entity backing)
		{
			Texture2DComponent bar = Assert.Single(TestGame.Field<List<Texture2DComponent>>(backing, "components"));
			float barLeft = backing.Position.X - bar.Origin.X * bar.Stretch.X;
			float barRight = barLeft + bar.Texture.Width * bar.Stretch.X;
			(float left, float right) = Span(game, label);
			Assert.True(left >= barLeft && right <= barRight, $"\"{label.GetText()}\" spans {left} to {right}, its bar {barLeft} to {barRight}");
		}

		private static void AssertRowsOnBars(TestGame game, UIMenu menu)
		{
			for (int row = 0; row < menu.Count(); ++row)
			{
				AssertOn(game, menu.Get(row), menu.Get(row));
			}
		}

		/// <summary>
		/// The button labelled label, with the room for its icon, lies on the parchment added just
		/// before it.
		/// </summary>
		private static void AssertButtonOnParchment(TestGame game, EntityManager entities, string label)
		{
			List<Entity> list = entities.ToList();
			int button = list.FindIndex(entity => entity.GetText() == "       " + label);
			AssertOn(game, list[button], list[button - 1]);
		}
	}
}
