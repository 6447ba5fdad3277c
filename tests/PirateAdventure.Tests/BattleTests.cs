using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using _Core;
using _Game;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace PirateAdventure.Tests
{
	/// <summary>
	/// Land battles as the Port Crown scenes start them, with their win and loss handlers, and
	/// blackjack at the Port Crown tavern table (issue 7).
	/// </summary>
	public class BattleTests
	{
		/// <summary>
		/// From the central harbour down the hill path, then west through the forest to the bandits.
		/// </summary>
		internal static readonly Keys[] toBandits = { Keys.Left, Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Left, Keys.Left, Keys.Up };

		/// <summary>
		/// From the central harbour to the tavern, then Play blackjack.
		/// </summary>
		private static readonly Keys[] toBlackjack = { Keys.Left, Keys.Down, Keys.Left, Keys.Up };

		[Fact]
		public void WonBattleRunsTheWinHandlerAndTheBeatenEnemyIsPassedBy()
		{
			TestGame.Run(game =>
			{
				PaGameScreen screen = game.Harbour(200, 41);
				game.Walk(toBandits);
				PaGameScreenBattleLand battle = Assert.IsType<PaGameScreenBattleLand>(game.Top);
				Assert.Contains("bandits in a forest clearing", TestGame.SceneText(battle));
				Assert.Equal(new[] { "Use melee weapons", "Use ranged weapons", "Sneak attack", "Withdraw" }, TestGame.Choices(battle));
				game.Press(Keys.Left);
				Assert.Equal(0, screen.battles[(int)BattleEnemy.PortCrownBandits].strength);
				Assert.InRange(screen.playerStats[(int)PlayerStatType.Crew], 38, 39);
				Assert.InRange(screen.playerStats[(int)PlayerStatType.Gold], 250, 299);
				Assert.Equal(new[] { "Continue" }, TestGame.Choices(battle));
				game.Press(Keys.Down);
				Assert.IsType<PaGameScreen>(game.Top);
				Assert.Contains("bodies of slain bandits", TestGame.SceneText(screen));
				Assert.Equal(BattleEnemy.Max, screen.battleEnemy);
				game.Walk(Keys.Down, Keys.Up);
				Assert.IsType<PaGameScreen>(game.Top);
				Assert.Equal(new[] { "Search bodies", "South into forest" }, TestGame.Choices(screen));
			});
		}

		[Fact]
		public void WithdrawRunsTheLossHandlerAndLeavesTheEnemyAsItWas()
		{
			TestGame.Run(game =>
			{
				PaGameScreen screen = game.Harbour(200, 41);
				game.Walk(toBandits);
				PaGameScreenBattleLand battle = Assert.IsType<PaGameScreenBattleLand>(game.Top);
				game.Press(Keys.Down);
				Assert.Equal(new[] { "Continue" }, TestGame.Choices(battle));
				game.Press(Keys.Down);
				Assert.IsType<PaGameScreen>(game.Top);
				Assert.Equal(new Point(-2, -7), screen.mapCurrentLocation);
				Assert.Equal(new[] { "East into forest", "North into forest" }, TestGame.Choices(screen));
				Assert.Equal(8, screen.battles[(int)BattleEnemy.PortCrownBandits].strength);
				Assert.Equal(41, screen.playerStats[(int)PlayerStatType.Crew]);
				Assert.Equal(BattleEnemy.Max, screen.battleEnemy);
			});
		}

		[Fact]
		public void TooFewCrewRefusesBlondbeardsFightAndTheLossSendsYouDownTheHill()
		{
			TestGame.Run(game =>
			{
				PaGameScreen screen = game.Harbour(0, 1);
				AdventureTests.AddMirrorPieces(screen);
				// Down the hill path to Blondbeard, past his speech, then "Fight Blondbeard".
				game.Walk(Keys.Left, Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Right);
				PaGameScreenBattleLand battle = Assert.IsType<PaGameScreenBattleLand>(game.Top);
				Assert.Contains("at least 6", TestGame.SceneText(battle));
				Assert.Equal(new[] { "Retreat" }, TestGame.Choices(battle));
				game.Press(Keys.Down);
				Assert.IsType<PaGameScreen>(game.Top);
				Assert.Equal(new Point(0, -6), screen.mapCurrentLocation);
				Assert.Equal(35, screen.battles[(int)BattleEnemy.PortCrownBlondbeard].strength);
				Assert.Equal(BattleEnemy.Max, screen.battleEnemy);
			});
		}

		[Fact]
		public void BlackjackPaysAWinReturnsADrawAndKeepsALostBet()
		{
			TestGame.Run(game =>
			{
				PaGameScreen screen = game.Harbour(200, 1);
				StackDeck(game,
					12, 11, 4, 5, 10,
					9, 21, 22, 31, 25,
					9, 10, 22, 23,
					9, 1, 22, 31);
				game.Walk(toBlackjack);
				PaGameScreenBlackjack table = Assert.IsType<PaGameScreenBlackjack>(game.Top);
				Assert.Equal(new[] { "Yes", "No" }, TestGame.Choices(table));
				game.Press(Keys.Left);
				Assert.Equal(new[] { "Continue" }, TestGame.Choices(table));
				game.Press(Keys.Down);
				Assert.Equal(new[] { "Bet 10", "Bet 50", "Bet 100", "Leave game" }, TestGame.Choices(table));
				// K, Q and then J: bust.
				Round(game, Keys.Left, Keys.Right);
				Assert.Equal(190, screen.playerStats[(int)PlayerStatType.Gold]);
				Assert.Equal(new[] { "Play again", "Leave game" }, TestGame.Choices(table));
				// 19 stands; the dealer draws from 16 to 26.
				game.Press(Keys.Left);
				Round(game, Keys.Up, Keys.Left);
				Assert.Equal(240, screen.playerStats[(int)PlayerStatType.Gold]);
				// 20 against 20.
				game.Press(Keys.Left);
				Round(game, Keys.Right, Keys.Left);
				Assert.Equal(240, screen.playerStats[(int)PlayerStatType.Gold]);
				// 12 against the dealer's 16.
				game.Press(Keys.Left);
				Round(game, Keys.Left, Keys.Left);
				Assert.Equal(230, screen.playerStats[(int)PlayerStatType.Gold]);
				game.Press(Keys.Right);
				Assert.Contains("30", TestGame.SceneText(table));
				Pass(game, 3100);
				Assert.IsType<PaGameScreen>(game.Top);
			});
		}

		[Fact]
		public void ReturningPlayerGetsEachBetButtonOnce()
		{
			TestGame.Run(game =>
			{
				game.Harbour(200, 1);
				game.Walk(toBlackjack);
				game.Walk(Keys.Right, Keys.Down);
				Assert.IsType<PaGameScreen>(game.Top);
				game.Press(Keys.Up);
				PaGameScreenBlackjack table = Assert.IsType<PaGameScreenBlackjack>(game.Top);
				game.Wait(500);
				Assert.Equal(new[] { "Bet 10", "Bet 50", "Bet 100", "Leave game" }, TestGame.Choices(table));
			});
		}

		/// <summary>
		/// Deals the given card indexes, in order, wherever the game draws from the 52-card deck.
		/// </summary>
		private static void StackDeck(TestGame game, params int[] cards)
		{
			typeof(RandomGenerator).GetField("random", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(game.Rand, new StackedDeck(cards));
		}

		/// <summary>
		/// Bets with one key, waits for the deal, plays one move and waits for the result.
		/// </summary>
		private static void Round(TestGame game, Keys bet, Keys move)
		{
			game.Press(bet);
			Pass(game, 2100);
			game.Press(move);
			Pass(game, 3100);
		}

		/// <summary>
		/// Frames of 250 ms until ms have passed, for the table's long delays.
		/// </summary>
		private static void Pass(TestGame game, int ms)
		{
			for (int passed = 0; passed < ms; passed += 250)
			{
				game.Step(250);
			}
		}

		private sealed class StackedDeck : Random
		{
			private readonly Queue<int> cards;

			public StackedDeck(int[] cards)
			{
				this.cards = new Queue<int>(cards);
			}

			public override int Next(int maxValue)
			{
				return maxValue == 52 && cards.Count > 0 ? cards.Dequeue() : base.Next(maxValue);
			}
		}
	}
}
