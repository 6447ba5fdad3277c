/*
 * Runs a blackjack table as a popup screen that bets gold from the parent screen's player stats on
 * rounds against a dealer. A State value drives each round. UpdateState runs the handler for the
 * current state, and each handler either waits for a choice button whose event handler sets the
 * next state, or sets stateTime so that the countdown in Update calls UpdateState again after a
 * delay. Every frame, Update also runs UpdateRules, which watches the running totals and moves the
 * state to a win, loss or draw outside those handlers. Cards are drawn at random from a 52-bit
 * record of dealt cards and scored with aces as both 1 and 11. The net gold for the whole visit is
 * kept and reported when the player leaves.
 */
using System;
using System.Collections;
using _Core;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Math = System.Math;
using TextureHelper = _Core.TextureHelper;

namespace _Game
{
    internal class PaGameScreenBlackjack : GameScreen
    {
        /// <summary>
        /// Bet sizes offered in PlayerBet. Each bet is shown only when the player's gold covers it,
        /// and the small bet is also the minimum needed to play.
        /// </summary>
        private int SmallBet = 10;
        private int MediumBet = 50;
        private int LargeBet = 100;

        /// <summary>
        /// Bust limit. UpdateRules also uses it to allow a tie only when both hands are on 17 or
        /// more (21 - 17 = 4, which is below 5).
        /// </summary>
        private const int MaxCardsValue = 21;
        /// <summary>
        /// Pause in milliseconds before the next UpdateState, used after an extra player card and
        /// after a decided result.
        /// </summary>
        private const int StateTimeDelayInMS = 500;

        /// <summary>
        /// Round phases dispatched by UpdateState. EndOfGame closes the screen through BackToGame,
        /// and Max has no handler.
        /// </summary>
        private enum State
        {
            Instructions,
            PlayerBet,
            Deal4Cards,
            PlayerTurn,
            DealerTurn,
            GameWon,
            GameLost,
            GameDraw,
            EndOfGame,
            Max,
        }

        private Color ColorText = Color.Black;
        private Entity entityStats;
        /// <summary>
        /// Holds the background, the stats parchment and the stats text, which are drawn first.
        /// </summary>
        private EntityManager entityManager = new EntityManager();
        /// <summary>
        /// Choice buttons and their parchment backings. This is the only manager that receives
        /// input, through HandleInput.
        /// </summary>
        private EntityManager entityManagerChoices = new EntityManager();
        /// <summary>
        /// Message parchment and text added by AddText.
        /// </summary>
        private EntityManager entityManagerText = new EntityManager();

        private string text = string.Empty;
        /// <summary>
        /// Size of the dealt-card BitArray, equal to NumCardsInSuit times NumSuitsInADeck.
        /// </summary>
        private int TotalCardsInDeck = 52;
        private const int NumCardsInSuit = 13;
        private const int NumSuitsInADeck = 4;

        /// <summary>
        /// Size of one card cell in the face texture. The constructor sets it by dividing the
        /// texture into 13 columns and 4 rows.
        /// </summary>
        private int individualCardTextureWidth;
        private int individualCardTextureHeight;

        /// <summary>
        /// Screen rows that player and dealer cards slide down to.
        /// </summary>
        private const float playerCardYPosition = 370f;
        private const float dealerCardYPosition = 135f;

        /// <summary>
        /// Bet for the current round. It is taken from the player's gold as soon as it is placed.
        /// </summary>
        private int pot;
        /// <summary>
        /// Net gold change over this visit. Each bet subtracts, a win adds twice the bet and a draw
        /// adds the bet back. A bet of 50 followed by a win leaves +50.
        /// </summary>
        private int playerTotalRunningPot;

        /// <summary>
        /// Finished rounds, counted in GameWon, GameLost and GameDraw. LeaveGame uses it to tell an
        /// even session apart from one with no rounds.
        /// </summary>
        private int gameCount;

        /// <summary>
        /// Each hand keeps two running totals: one counts every ace as 1, the other counts every
        /// ace as 11.
        /// </summary>
        private int playerScoreAceIsOne;
        private int playerScoreAceIsEleven;

        private int dealerScoreAceIsOne;
        private int dealerScoreAceIsEleven;

        private int numPlayerCards;
        private int numDealerCards;
        /// <summary>
        /// Hides the dealer totals in GetStats until the player stands.
        /// </summary>
        private bool revealDealerScore;

        /// <summary>
        /// Milliseconds left before UpdateStateTime calls UpdateState. A negative value means no
        /// step is pending.
        /// </summary>
        private int stateTime = -1;

        private EntityManager entityManagerPlayingCards = new EntityManager();
        /// <summary>
        /// Card-back sprite covering the dealer's second card. It is removed when the player
        /// stands.
        /// </summary>
        private Entity dealerFaceDownCard;

        private PaGameScreen gameScreen;

        /// <summary>
        /// Ensures the instructions question is asked at most once per screen.
        /// </summary>
        private bool givenInstructions;
        private State state;

        /// <summary>
        /// One bit per card index from 0 to 51. A bit is set when its card is dealt, and InitRound
        /// clears them all each round.
        /// </summary>
        private BitArray cards;
        private Texture2D cardsTexture;
        private Texture2D backOfCardsTexture;

        /// <summary>
        /// Column of the card-back texture to use, counted in card widths.
        /// </summary>
        private readonly int cardBackOffset;

        /// <summary>
        /// Last voice line started, kept so PlayVoice can stop it before starting another.
        /// </summary>
        private SoundHandle voiceHandle;

        public PaGameScreenBlackjack(PaGameScreen _gameScreen, bool useDefaultCardTexture, int _cardBackOffset)
        {
            gameScreen = _gameScreen;

            cardBackOffset = _cardBackOffset;

            // Get card resources.
            cardsTexture = GameBase.ptr.TextureManager.Get(useDefaultCardTexture ? "textures/blackjack/classic_13x4x560x780" : "textures/blackjack/modern_13x4x560x780");
            backOfCardsTexture = GameBase.ptr.TextureManager.Get("textures/blackjack/card_backs");

            // Cells are laid out 13 to a row with one suit per row. Integer division drops any
            // leftover pixels.
            individualCardTextureWidth = cardsTexture.Width / NumCardsInSuit;
            individualCardTextureHeight = cardsTexture.Height / NumSuitsInADeck;

            // All bits start false, meaning no card has been dealt.
            cards = new BitArray(TotalCardsInDeck);

            // Background
            var entity = EntityFactory.CreateSprite("background", GameBase.ptr.TextureManager.Get("textures/ui/blackjack"));
            entity.FadeIn();
            entityManager.Add(entity);

            text = GetStats();

            var textPosition = new Vector2(Resolution.SafeAreaXOffset + 850, Resolution.SafeAreaYOffset + 20);

            var font = GameBase.ptr.FontManager.Get(FontType.Book);

            entity = EntityFactory.CreateSprite("text_background", GameBase.ptr.TextureManager.Get("textures/ui/parchment_blackjack"));
            entity.Position = textPosition;
            entity.Origin = new Vector2(17, 5);
            entity.FadeIn();
            entityManager.Add(entity);

            // The stats text sits on the parchment at the same position, and UpdateEntityStats
            // rewrites it.
            entityStats = EntityFactory.CreateText(string.Empty, FontType.Book, textPosition, text, ColorText);
            entityStats.FadeIn();
            entityManager.Add(entityStats);

            // Don't offer instructions if we played already.
            state = gameScreen.actions.Contains(PirateAdventureAction.BlackjackPlayed) ? State.PlayerBet : State.Instructions;
            // Recorded after the check above, so the first visit still reaches the Instructions
            // state.
            gameScreen.AddAction(PirateAdventureAction.BlackjackPlayed);

            // Runs the handler for the starting state at once, which shows the first text and
            // choices.
            UpdateState();
        }

        /// <summary>
        /// Does nothing when voice is off. Otherwise it stops any voice line still tracked and
        /// plays the new one.
        /// </summary>
        private void PlayVoice(string text)
        {
            if (!GameBase.ptr.AudioManager.VoiceEnabled)
            {
                return;
            }

            if (voiceHandle != null)
            {
                GameBase.ptr.AudioManager.StopSound(voiceHandle);
                voiceHandle = null;
            }

            voiceHandle = GameBase.ptr.AudioManager.PlayVoice(text);
        }

        /// <summary>
        /// Fades out every message entity and drops all choice buttons along with their input
        /// handlers. It returns early when no message entity is held, leaving choices untouched, so
        /// AddText and PlayerTurn follow it with RemoveChoices.
        /// </summary>
        private void RemoveText()
        {
            if (entityManagerText.Count == 0)
            {
                return;
            }

            foreach (var e in entityManagerText)
            {
                e.FadeAndDie();
            }

            foreach (var ch in entityManagerChoices)
            {
                ch.RemoveEventHandler();
            }

            entityManagerChoices.Clear();
        }

        /// <summary>
        /// Used whenever a step must stop offering buttons, for example in Stick and Twist right
        /// after a choice is taken, so no button can be pressed again while the timer runs. With no
        /// choices held it returns at once.
        /// </summary>
        private void RemoveChoices()
        {
            if (entityManagerChoices.Count == 0)
            {
                return;
            }

            // Remove input events.
            foreach (var e in entityManagerChoices)
            {
                e.RemoveEventHandler();
            }

            entityManagerChoices.Clear();
        }

        /// <summary>
        /// Replaces the current message and choices with one centred message. The text is wrapped
        /// at 55 and measured in Substitute14. A parchment region 30 pixels larger than the text in
        /// each direction is copied to back it, with its origin at half its size so both are
        /// centred on the same point.
        /// </summary>
        private void AddText(string text)
        {
            RemoveText();
            RemoveChoices();

            text = StringHelper.Wrap(text, 55);

            var position = new Vector2(Resolution.WidthHalf, Resolution.HeightHalf - 30);

            var font = GameBase.ptr.FontManager.Get(FontType.Substitute14);
            var measure = font.MeasureString(text);

            // Background
            var parchment = GameBase.ptr.TextureManager.Get("textures/ui/parchment_fullscreen", new Point(1280, 720), Color.White);
            var copiedParchment = TextureHelper.CopyFrom(parchment, new Rectangle(0, 0, (int)measure.X + 30, (int)measure.Y + 30));

            var entity = EntityFactory.CreateSprite("text_background", position);
            entity.Add(new Texture2DComponent(entity, copiedParchment, new Vector2(copiedParchment.Width / 2, copiedParchment.Height / 2)));
            entity.FadeIn();
            entityManagerText.Add(entity);

            entity = EntityFactory.CreateText("text", FontType.Substitute14, position, text, Color.Black, Vector2.Zero, TextProperties.Center);
            entity.FadeIn();
            entityManagerText.Add(entity);
        }

        /// <summary>
        /// Highlight handler for choices built with a sound. It plays the sound named in the
        /// EventArgs&lt;string&gt; only when nothing else is playing, so highlight sounds do not
        /// stack.
        /// </summary>
        public void PlayASound(object sender, EventArgs args)
        {
            if (!GameBase.ptr.AudioManager.IsPlayingAnySound())
            {
                var dialogArgs = args as EventArgs<string>;

                GameBase.ptr.AudioManager.PlaySound(dialogArgs.Val);
            }
        }

        /// <summary>
        /// Builds a choice as the other overload does, then adds a highlight event that plays the
        /// given sound through PlayASound.
        /// </summary>
        private Entity AddChoice(string text, Buttons button, EventHandler eventHandler, string sound)
        {
            var e = AddChoice(text, button, eventHandler);
            var dialogArgs = new EventArgs<string>(sound);
            e.AddEvent(Event.HighlightOn, PlayASound, dialogArgs);
            return e;
        }

        /// <summary>
        /// Places a choice button by the controller button it is bound to and binds a matching
        /// arrow key. A sits at the bottom centre, X to the left and B to the right one row (50)
        /// higher, and Y in the centre two rows higher. Any other button keeps key A and the zero
        /// position.
        /// </summary>
        private Entity AddChoice(string text, Buttons button, EventHandler eventHandler)
        {
            var key = Keys.A;

            // Calculate position.
            const int offestFromBottom = 50;

            // Bottom row height. For example, a 720-high screen with a zero safe-area offset gives
            // 720 - (0 + 50) = 670.
            float posY = Resolution.Height - (Resolution.SafeAreaYOffset + offestFromBottom);

            var position = Vector2.Zero;

            switch (button)
            {
                case Buttons.A:
                    key = Keys.Down;
                    position.X = Resolution.WidthHalf - 100;
                    position.Y = posY;
                    break;
                case Buttons.Y:
                    key = Keys.Up;
                    position.X = Resolution.WidthHalf - 100;
                    position.Y = posY - offestFromBottom * 2;
                    break;
                case Buttons.X:
                    key = Keys.Left;
                    position.X = Resolution.SafeAreaXOffset + 75;
                    position.Y = posY - offestFromBottom;
                    break;
                case Buttons.B:
                    key = Keys.Right;
                    position.X = Resolution.Width - Resolution.SafeAreaXOffset - 375;
                    position.Y = posY - offestFromBottom;
                    break;
            }

            const string p = "       ";
            text = p + text;

            // Background
            var parchment = GameBase.ptr.TextureManager.Get("textures/ui/parchment_wide");

            // The parchment backing sits 10 pixels up and left of the button and fades from 0 to
            // the pirate background alpha over 200.
            var entity = EntityFactory.CreateSprite("text_background", Temp.Vector2(position.X - 10, position.Y - 10));
            entity.Add(new Texture2DComponent(entity, parchment, new Vector2(6, 7)));
            entity.Alpha = 0;
            entity.Fade(200, UIHelper.PirateBackgroundAlpha);
            entityManagerChoices.Add(entity);

            entity = EntityFactory.CreateHighlightableUIButton("Choice",
                GameBase.ptr.ButtonToTextureName(button),
                Temp.Vector2(position.X - 4, position.Y - 6),
                text,
                button,
                key,
                eventHandler,
                false,
                FontType.Book,
                Temp.Vector2(-2, -2));

            entity.UiState = UiState.Selected;

            entity.FadeIn(200);

            entityManagerChoices.Add(entity);

            return entity;
        }

        private void UpdateEntityStats()
        {
            entityStats.SetText(GetStats());
        }

        /// <summary>
        /// Builds the panel text: the player's gold, the current bet, and each hand as "ace-as-1 /
        /// ace-as-11" totals. The dealer line shows "?" until revealDealerScore is set.
        /// </summary>
        private string GetStats()
        {
            var s = "Gold : " + gameScreen.playerStats[(int)PlayerStatType.Gold].ToString() + "\nBet : " + pot.ToString() + "\n\nPlayer : " + playerScoreAceIsOne.ToString() + " / " + playerScoreAceIsEleven.ToString();

            if (revealDealerScore)
            {
                s += "\nDealer : " + dealerScoreAceIsOne.ToString() + " / " + dealerScoreAceIsEleven.ToString();
            }
            else
            {
                s += "\nDealer : ?";
            }

            return s;
        }

        /// <summary>
        /// Refreshes the stats panel, then runs the handler for the current state. It is called
        /// directly by choice handlers and by UpdateStateTime when a delay expires. A handler that
        /// sets stateTime is therefore run again after that delay, while one that leaves it
        /// negative waits for input.
        /// </summary>
        private void UpdateState()
        {
            UpdateEntityStats();

            switch (state)
            {
                case State.Instructions:
                    Instructions();
                    break;

                case State.PlayerBet:
                    PlayerBet();
                    break;

                case State.Deal4Cards:
                    Deal4Cards();
                    break;

                case State.PlayerTurn:
                    PlayerTurn();
                    break;

                case State.DealerTurn:
                    DealerTurn();
                    break;

                case State.GameWon:
                    GameWon();
                    break;

                case State.GameLost:
                    GameLost();
                    break;

                case State.GameDraw:
                    GameDraw();
                    break;

                case State.EndOfGame:
                    BackToGame(this, EventArgs.Empty);
                    break;
            }
        }

        /// <summary>
        /// Asks once whether to explain the rules. Later calls in this state do nothing.
        /// </summary>
        private void Instructions()
        {
            if (!givenInstructions)
            {
                givenInstructions = true;

                AddText("You are at the blackjack table. Do you need instructions on how to play?");
                AddChoice("Yes", Buttons.X, InstructionsYes);
                AddChoice("No", Buttons.B, InstructionsNo);
            }
        }

        /// <summary>
        /// Continue leads to the same handler as No, which moves on to betting.
        /// </summary>
        private void InstructionsYes(object sender, EventArgs e)
        {
            AddText("The goal is to have a higher point total than the dealer without going over 21. The values of the cards in each hand are added with 2 through 10 having face value, Ace having value 1 or 11, and King, Jack, and Queen cards having the value 10. You go first, followed by the dealer.");
            AddChoice("Continue", Buttons.A, InstructionsNo);
        }

        private void InstructionsNo(object sender, EventArgs e)
        {
            state = State.PlayerBet;
            UpdateState();
        }

        /// <summary>
        /// Counts the round, shows one of three messages at random and pays twice the pot. The bet
        /// was already deducted, so a 10 gold bet returns 20, a net gain of 10.
        /// </summary>
        private void GameWon()
        {
            gameCount++;

            var chance = GameBase.ptr.Rand.GetInt(3);

            switch (chance)
            {
                case 0:
                    AddText("Well done! You win " + pot.ToString() + " gold!");
                    break;
                case 1:
                    AddText("A good game, you take all " + pot.ToString() + " gold!");
                    break;
                default:
                    AddText("You have won! Congratulations!");
                    break;
            }

            var wonGold = pot * 2;

            gameScreen.UpdatePlayerStats(PlayerStatType.Gold, wonGold);
            playerTotalRunningPot += wonGold;

            AddChoice("Play again", Buttons.X, PlayAgain);
            AddChoice("Leave game", Buttons.B, LeaveGame);
        }

        /// <summary>
        /// Only counts the round and reports it. The bet taken when placed stays lost, and
        /// playerTotalRunningPot already holds its deduction.
        /// </summary>
        private void GameLost()
        {
            gameCount++;

            var chance = GameBase.ptr.Rand.GetInt(3);

            switch (chance)
            {
                case 0:
                    AddText("You lost this time.");
                    break;
                case 1:
                    AddText("You have lost. The pot is kept by the dealer.");
                    break;

                default:
                    AddText("You lose. Better luck next time!");
                    break;
            }

            AddChoice("Play again", Buttons.X, PlayAgain);
            AddChoice("Leave game", Buttons.B, LeaveGame);
        }

        /// <summary>
        /// Returns the bet, so gold and the running total end where they were before betting.
        /// </summary>
        private void GameDraw()
        {
            gameCount++;

            gameScreen.UpdatePlayerStats(PlayerStatType.Gold, pot);
            playerTotalRunningPot += pot;

            var chance = GameBase.ptr.Rand.GetInt(3);

            switch (chance)
            {
                case 0:
                    AddText("The game was a draw. We play again.");
                    break;
                case 1:
                    AddText("It was a tie, so you get your money back.");
                    break;
                default:
                    AddText("The game was a draw, and your bet is returned.");
                    break;
            }

            AddChoice("Play again", Buttons.X, PlayAgain);
            AddChoice("Leave game", Buttons.B, LeaveGame);
        }

        /// <summary>
        /// Returns to betting, where InitRound clears the table.
        /// </summary>
        private void PlayAgain(object sender, EventArgs e)
        {
            state = State.PlayerBet;
            UpdateState();
        }

        /// <summary>
        /// Sets EndOfGame with a 3000 ms delay, so the closing message shows before UpdateState
        /// calls BackToGame. The message depends on the sign of the session total. With a zero
        /// total and no finished rounds, the screen closes at once.
        /// </summary>
        private void LeaveGame(object sender, EventArgs e)
        {
            state = State.EndOfGame;
            stateTime = 3000;

            UpdateEntityStats();

            // A positive total means a net profit. A voice line plays only in this branch and the
            // loss branch.
            if (playerTotalRunningPot > 0)
            {
                var chance = GameBase.ptr.Rand.GetInt(3);

                switch (chance)
                {
                    case 0:
                        AddText("Well done, you made a profit of " + playerTotalRunningPot.ToString() + "!");
                        break;
                    case 1:
                        AddText("You have won " + playerTotalRunningPot.ToString() + " gold. Well done!");
                        break;
                    default:
                        AddText("Well done, you leave with more gold (" + playerTotalRunningPot.ToString() + ") than you started with.");
                        break;
                }

                PlayVoice("audio/voice/ThisIsMyKindOfPlace");
            }
            else if (playerTotalRunningPot < 0)
            {
                var chance = GameBase.ptr.Rand.GetInt(3);

                switch (chance)
                {
                    case 0:
                        AddText("Hard luck, you lost " + (-playerTotalRunningPot).ToString() + " gold overall.");
                        break;
                    case 1:
                        AddText("You lose " + (-playerTotalRunningPot).ToString() + " gold. Better luck next time!");
                        break;

                    default:
                        AddText("Unfortunately you lost more than you won (" + (-playerTotalRunningPot).ToString() + " gold).");
                        break;
                }

                PlayVoice("audio/voice/DamnAndBlast");
            }
            else if (gameCount > 0)
            {
                var chance = GameBase.ptr.Rand.GetInt(3);

                switch (chance)
                {
                    case 0:
                        AddText("You leave with the same amount of money you started with.");
                        break;
                    case 1:
                        AddText("You neither won nor lost gold during this game.");
                        break;
                    default:
                        AddText("Your gold remains unchanged.");
                        break;
                }
            }
            else
            {
                // No rounds were played and nothing was won or lost, so there is nothing to
                // report.
                BackToGame(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Shows the two moves. This runs after the deal delay and again 500 ms after each extra
        /// card, until the player stands or UpdateRules finds a bust.
        /// </summary>
        private void PlayerTurn()
        {
            RemoveText();
            RemoveChoices();
            AddChoice("Stand", Buttons.X, Stick);
            AddChoice("Another card", Buttons.B, Twist);
        }

        /// <summary>
        /// Stands. It reveals the dealer totals, removes the card back over the dealer's second
        /// card and moves to DealerTurn. From the next frame UpdateRules compares the hands, and if
        /// it has not decided within 2000 ms, DealerTurn draws a card.
        /// </summary>
        private void Stick(object sender, EventArgs e)
        {
            revealDealerScore = true;

            dealerFaceDownCard.FadeAndDie();
            dealerFaceDownCard = null;

            RemoveChoices();
            state = State.DealerTurn;
            UpdateEntityStats();
            stateTime = 2000;
        }

        /// <summary>
        /// Deals one card to the player and hides the choices. 500 ms later UpdateState runs
        /// PlayerTurn again, unless UpdateRules has already turned an ace-as-1 total above 21 into
        /// a loss.
        /// </summary>
        private void Twist(object sender, EventArgs e)
        {
            AddPlayerCard(-individualCardTextureHeight);

            RemoveChoices();
            UpdateEntityStats();
            stateTime = StateTimeDelayInMS;
        }

        /// <summary>
        /// Draws one dealer card per call and schedules the next call in 1000 ms; the earlier 2000
        /// is overwritten. Drawing repeats until UpdateRules moves the state on.
        /// </summary>
        private void DealerTurn()
        {
            AddDealerCard(-individualCardTextureHeight);

            stateTime = 2000;
            UpdateEntityStats();
            stateTime = 1000;
        }

        /// <summary>
        /// Resets the round, then offers each bet the player's gold covers, or shows a message when
        /// even the small bet is out of reach. Leave game is offered in both cases.
        /// </summary>
        private void PlayerBet()
        {
            InitRound();

            // Can we bet?
            if (gameScreen.playerStats[(int)PlayerStatType.Gold] < SmallBet)
            {
                AddText("Unfortunately you will need at least " + SmallBet.ToString() + " gold to play a game of blackjack.");
            }
            else
            {
                AddChoice("Bet " + SmallBet.ToString(), Buttons.X, PlaceSmallBet);

                if (gameScreen.playerStats[(int)PlayerStatType.Gold] >= MediumBet)
                {
                    AddChoice("Bet " + MediumBet.ToString(), Buttons.Y, PlaceMediumBet);
                }

                if (gameScreen.playerStats[(int)PlayerStatType.Gold] >= LargeBet)
                {
                    AddChoice("Bet " + LargeBet.ToString(), Buttons.B, PlaceLargeBet);
                }
            }

            AddChoice("Leave game", Buttons.A, LeaveGame);
        }

        /// <summary>
        /// Returns every card to the deck, zeroes the bet and all four totals, hides the dealer
        /// totals and removes the previous hand's card sprites.
        /// </summary>
        private void InitRound()
        {
            cards.SetAll(false);

            revealDealerScore = false;

            pot = 0;
            playerScoreAceIsOne = 0;
            playerScoreAceIsEleven = 0;
            dealerScoreAceIsOne = 0;
            dealerScoreAceIsEleven = 0;
            numPlayerCards = 0;
            numDealerCards = 0;

            RemoveText();

            // Cleared before dealing so that the fourth sprite added is the dealer's second card,
            // which AddDealerFaceDownCard depends on.
            entityManagerPlayingCards.Clear();
            UpdateEntityStats();
        }

        /// <summary>
        /// Maps a card index to its cell in the face texture: the row is index / 13 and the column
        /// is index % 13. Index 27 gives row 2, column 1, so x is one card width and y is two card
        /// heights.
        /// </summary>
        private Rectangle GetCardTextureSourceRectangle(int cardIndex)
        {
            var y = ((cardIndex / NumCardsInSuit) * individualCardTextureHeight);
            var x = (cardIndex - ((cardIndex / NumCardsInSuit) * NumCardsInSuit)) * individualCardTextureWidth;
            return Temp.Rectangle(x, y, individualCardTextureWidth, individualCardTextureHeight);
        }

        /// <summary>
        /// Takes the card's column (index mod 13), adds one and caps the result at 10. Index 24
        /// gives 24 - 13 = 11, plus one is 12, capped to 10. Index 13 gives 1, which
        /// CardValueAceIsEleven counts as 11.
        /// </summary>
        private int CardValue(int index)
        {
            if (index / NumCardsInSuit > 0)
            {
                index -= ((index / NumCardsInSuit) * NumCardsInSuit);
            }

            index++;

            return index > 10 ? 10 : index;
        }

        private int CardValueAceIsEleven(int cardValue)
        {
            return cardValue == 1 ? 11 : cardValue;
        }

        /// <summary>
        /// Picks random indices until it lands on one not yet dealt. The caller then sets that bit.
        /// </summary>
        private int RandomCardIndex()
        {
            var index = 0;
            do
            {
                index = GameBase.ptr.Rand.GetInt(TotalCardsInDeck);
            } while (cards[index]);

            return index;
        }

        /// <summary>
        /// Deals a random unused card to the player, adds its value to both totals and slides a new
        /// sprite from startYOffset down to the player row. Each card sits 30 pixels right of the
        /// last, starting at x 400, so the third card is at 460.
        /// </summary>
        private void AddPlayerCard(float startYOffset)
        {
            var index = RandomCardIndex();
            cards[index] = true;

            var value = CardValue(index);

            playerScoreAceIsOne += value;
            playerScoreAceIsEleven += CardValueAceIsEleven(value);

            var startPosition = new Vector2(400 + numPlayerCards * 30, startYOffset);
            var endPosition = new Vector2(startPosition.X, playerCardYPosition);

            // Add another card
            entityManagerPlayingCards.Add(AddCard(index, startPosition, endPosition));

            numPlayerCards++;

            GameBase.ptr.AudioManager.PlaySound("audio/sfx/playing_card");
        }

        /// <summary>
        /// Covers the dealer's second card with a card back. It reads the fourth sprite in the
        /// playing-card manager, so it must run right after the four deals in Deal4Cards on a
        /// cleared manager. The back starts where that card starts and moves to the same dealer row
        /// at the same speed value.
        /// </summary>
        private void AddDealerFaceDownCard()
        {
            var lastCard = entityManagerPlayingCards[3];

            // Cuts column cardBackOffset from the card-back strip, one card width wide and the
            // full texture height.
            dealerFaceDownCard = EntityFactory.CreateSprite("dealerFaceDownCard",
                                                            backOfCardsTexture,
                                                            Temp.Vector2(0, 0),
                                                            new Rectangle(cardBackOffset * individualCardTextureWidth, 0, individualCardTextureWidth, backOfCardsTexture.Height));

            dealerFaceDownCard.Position = new Vector2(lastCard.Position.X, lastCard.Position.Y);

            var endPosition = new Vector2(dealerFaceDownCard.Position.X, dealerCardYPosition);
            dealerFaceDownCard.MoveToLine(900f, endPosition);

            entityManagerPlayingCards.Add(dealerFaceDownCard);
        }

        /// <summary>
        /// Works like AddPlayerCard but for the dealer totals and row. Dealer cards use the same x
        /// positions (400, 430, ...) as the player's.
        /// </summary>
        private void AddDealerCard(float startYOffset)
        {
            var index = RandomCardIndex();
            cards[index] = true;

            var value = CardValue(index);

            dealerScoreAceIsOne += value;
            dealerScoreAceIsEleven += CardValueAceIsEleven(value);

            var startPosition = new Vector2(400 + numDealerCards * 30, startYOffset);
            var endPosition = new Vector2(startPosition.X, dealerCardYPosition);

            // Add another card
            entityManagerPlayingCards.Add(AddCard(index, startPosition, endPosition));

            numDealerCards++;

            GameBase.ptr.AudioManager.PlaySound("audio/sfx/playing_card");
        }

        /// <summary>
        /// Creates the face sprite for cardIndex at startPosition, sends it toward endPosition with
        /// speed value 900 and fades it in. The caller adds it to the manager.
        /// </summary>
        private Entity AddCard(int cardIndex, Vector2 startPosition, Vector2 endPosition)
        {
            var entity = EntityFactory.CreateSprite("player card " + entityManagerPlayingCards.Count,
                                         cardsTexture,
                                         Temp.Vector2(0, 0),
                                         GetCardTextureSourceRectangle(cardIndex));

            entity.Position = startPosition;
            entity.MoveToLine(900f, endPosition);
            entity.FadeIn();

            return entity;
        }

        /// <summary>
        /// Takes the bet from gold at once, subtracts it from the session total and deals straight
        /// away. The medium and large handlers differ only in the amount.
        /// </summary>
        private void PlaceSmallBet(object sender, EventArgs e)
        {
            pot = SmallBet;
            gameScreen.UpdatePlayerStats(PlayerStatType.Gold, -pot);
            playerTotalRunningPot -= pot;
            state = State.Deal4Cards;
            UpdateState();
        }

        private void PlaceMediumBet(object sender, EventArgs e)
        {
            pot = MediumBet;
            gameScreen.UpdatePlayerStats(PlayerStatType.Gold, -pot);
            playerTotalRunningPot -= pot;
            state = State.Deal4Cards;
            UpdateState();
        }

        private void PlaceLargeBet(object sender, EventArgs e)
        {
            pot = LargeBet;
            gameScreen.UpdatePlayerStats(PlayerStatType.Gold, -pot);
            playerTotalRunningPot -= pot;
            state = State.Deal4Cards;
            UpdateState();
        }

        /// <summary>
        /// Deals two player cards, then two dealer cards, starting 1, 3, 6 and 8 card heights above
        /// the screen, so later cards have further to travel at the same speed. It then covers the
        /// dealer's second card. The player's choices appear through PlayerTurn 2000 ms later.
        /// </summary>
        private void Deal4Cards()
        {
            RemoveChoices();
            AddPlayerCard(-individualCardTextureHeight);
            AddPlayerCard(-individualCardTextureHeight * 3);
            AddDealerCard(-individualCardTextureHeight * 6);
            AddDealerCard(-individualCardTextureHeight * 8);
            AddDealerFaceDownCard();

            state = State.PlayerTurn;
            stateTime = 2000;
        }

        /// <summary>
        /// Marks the screen for removal through the inherited deleteMe flag.
        /// </summary>
        private void BackToGame(object sender, EventArgs e)
        {
            deleteMe = true;
        }

        public override void LoadContent()
        {
            base.LoadContent();
        }

        /// <summary>
        /// Counts stateTime down by the frame's elapsed milliseconds and calls UpdateState once it
        /// drops below zero. When stateTime is already negative nothing happens, so each delay
        /// fires once unless the handler sets a new one. For example, 500 with 16 ms frames fires
        /// on the 32nd frame.
        /// </summary>
        private void UpdateStateTime(GameTime gameTime)
        {
            if (stateTime < 0)
            {
                return;
            }

            stateTime -= (int)gameTime.ElapsedGameTime.TotalMilliseconds;

            // Time to perform state logic?
            if (stateTime < 0)
            {
                UpdateState();
            }
        }

        /// <summary>
        /// Runs every frame and decides outcomes from the totals. During the player's turn, an
        /// ace-as-1 total over 21 loses. During the dealer's turn, a dealer ace-as-1 total over 21
        /// wins. Otherwise each hand's best total is the larger of its two totals that do not
        /// exceed 21; an ace with a 6 gives 7 or 17, so 17.
        /// </summary>
        private void UpdateRules()
        {
            // Did we go over 21?
            if (State.PlayerTurn == state)
            {
                if (playerScoreAceIsOne > MaxCardsValue)
                {
                    RemoveChoices();
                    state = State.GameLost;
                    // Each outcome sets a state that UpdateRules no longer matches, plus a 500 ms
                    // delay, so the result handler runs once.
                    stateTime = StateTimeDelayInMS;
                }
            }
            else if (State.DealerTurn == state)
            {
                // Did we go over 21?
                if (dealerScoreAceIsOne > MaxCardsValue)
                {
                    RemoveChoices();
                    state = State.GameWon;
                    stateTime = StateTimeDelayInMS;
                }
                else
                {
                    // A total over 21 counts as 0 here. Two aces give 2 and 22, so the best total
                    // is 2.
                    var dealerScore = Math.Max((dealerScoreAceIsOne <= MaxCardsValue) ? dealerScoreAceIsOne : 0, (dealerScoreAceIsEleven <= MaxCardsValue) ? dealerScoreAceIsEleven : 0);
                    var playerScore = Math.Max((playerScoreAceIsOne <= MaxCardsValue) ? playerScoreAceIsOne : 0, (playerScoreAceIsEleven <= MaxCardsValue) ? playerScoreAceIsEleven : 0);

                    // A higher dealer total loses for the player at once. The dealer never stands
                    // on a lower total and keeps drawing.
                    if (dealerScore > playerScore)
                    {
                        RemoveChoices();
                        state = State.GameLost;
                        stateTime = StateTimeDelayInMS;
                    }
                    else if ((dealerScore == playerScore) && ((MaxCardsValue - dealerScore) < 5))
                    {
                        // Equal totals end as a draw only from 17 up. With both on 18, 21 - 18 = 3
                        // is below 5; with both on 15 the gap is 6 and the dealer draws again.
                        RemoveChoices();
                        state = State.GameDraw;
                        stateTime = StateTimeDelayInMS;
                    }
                }
            }
        }

        /// <summary>
        /// Updates entities first, then the state timer, then the rules, and finally the parent
        /// screen's resource display.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            entityManager.Update(gameTime);
            entityManagerPlayingCards.Update(gameTime);
            entityManagerText.Update(gameTime);
            entityManagerChoices.Update(gameTime);

            // Update observers, e.g. when to progress to the next state.
            UpdateStateTime(gameTime);

            // Update rules - outside game state!
            UpdateRules();

            // Update resource manager
            gameScreen.entityManagerResources.Update(gameTime);
        }

        /// <summary>
        /// Drawing the sprites in the screen
        /// </summary>
        public override void Draw(SpriteBatch spriteBatch)
        {
            // Layers draw in order: background and stats, cards, message, choices, then the parent
            // screen's resources.
            base.Draw(spriteBatch);
            entityManager.Draw(spriteBatch);
            entityManagerPlayingCards.Draw(spriteBatch);
            entityManagerText.Draw(spriteBatch);
            entityManagerChoices.Draw(spriteBatch);

            // Draw resource manager
            gameScreen.entityManagerResources.Draw(spriteBatch);
        }

        /// <summary>
        /// Only choice buttons take input. With no choices shown, the screen waits on the timer.
        /// </summary>
        public override bool HandleInput(InputState input)
        {
            return entityManagerChoices.HandleInput(input);
        }

        public override ScreenType Type()
        {
            return ScreenType.Blackjack;
        }

        public override bool IsPopup()
        {
            return true;
        }
    }
}
