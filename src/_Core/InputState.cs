using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace _Core
{
	/// <summary>
	/// Keyboard and pad state of this frame and the last, for new-press tests. A pad button that
	/// the game checks on its own also answers to one key: A to Enter, B to Escape, Start to
	/// Space and Back to Backspace; the shoulders and X and Y have keys of their own in the game.
	/// </summary>
	public class InputState
	{
		private const int maxPlayers = 4;

		private KeyboardState currentKeyboard;
		private KeyboardState lastKeyboard;
		private GamePadState[] currentGamePads = new GamePadState[maxPlayers];
		private GamePadState[] lastGamePads = new GamePadState[maxPlayers];
		private PlayerIndex activePlayerIndex = PlayerIndex.One;

		/// <summary>
		/// Where the keyboard and pads are read from each frame.
		/// </summary>
		internal Func<KeyboardState> ReadKeyboard = Keyboard.GetState;
		internal Func<PlayerIndex, GamePadState> ReadGamePad = GamePad.GetState;

		internal void Update()
		{
			lastKeyboard = currentKeyboard;
			currentKeyboard = ReadKeyboard();
			for (int i = 0; i < maxPlayers; ++i)
			{
				lastGamePads[i] = currentGamePads[i];
				currentGamePads[i] = ReadGamePad((PlayerIndex)i);
			}
		}

		public PlayerIndex ActivePlayerIndex()
		{
			return activePlayerIndex;
		}

		public void SetActivePlayerIndex(PlayerIndex playerIndex)
		{
			activePlayerIndex = playerIndex;
		}

		public bool IsNewKeyPress(Keys key)
		{
			return currentKeyboard.IsKeyDown(key) && lastKeyboard.IsKeyUp(key);
		}

		/// <summary>
		/// A new press of the button on the active player's pad, or of the button's key.
		/// </summary>
		public bool IsNewButtonPress(Buttons button)
		{
			PlayerIndex playerIndex;
			return IsNewButtonPress(button, activePlayerIndex, out playerIndex);
		}

		/// <summary>
		/// A new press of the button on controllingPlayer's pad (any pad when null), or of the
		/// button's key; playerIndex is the pad that pressed it, or the active player for a key.
		/// </summary>
		public bool IsNewButtonPress(Buttons button, PlayerIndex? controllingPlayer, out PlayerIndex playerIndex)
		{
			for (int i = 0; i < maxPlayers; ++i)
			{
				playerIndex = (PlayerIndex)i;
				if ((controllingPlayer == null || controllingPlayer == playerIndex) && IsNewPadButtonPress(button, playerIndex))
				{
					return true;
				}
			}
			playerIndex = controllingPlayer ?? activePlayerIndex;
			Keys key = ButtonKey(button);
			return key != Keys.None && IsNewKeyPress(key);
		}

		/// <summary>
		/// A new press of the button on the active player's pad only, for buttons that have a key
		/// of their own.
		/// </summary>
		internal bool IsNewPadButtonPress(Buttons button)
		{
			return IsNewPadButtonPress(button, activePlayerIndex);
		}

		internal bool IsMenuUp()
		{
			return IsNewKeyPress(Keys.Up) || IsNewPadButtonPress(Buttons.DPadUp) || IsNewPadButtonPress(Buttons.LeftThumbstickUp);
		}

		internal bool IsMenuDown()
		{
			return IsNewKeyPress(Keys.Down) || IsNewPadButtonPress(Buttons.DPadDown) || IsNewPadButtonPress(Buttons.LeftThumbstickDown);
		}

		private bool IsNewPadButtonPress(Buttons button, PlayerIndex playerIndex)
		{
			return currentGamePads[(int)playerIndex].IsButtonDown(button) && lastGamePads[(int)playerIndex].IsButtonUp(button);
		}

		private static Keys ButtonKey(Buttons button)
		{
			switch (button)
			{
				case Buttons.A: return Keys.Enter;
				case Buttons.B: return Keys.Escape;
				case Buttons.Start: return Keys.Space;
				case Buttons.Back: return Keys.Back;
				default: return Keys.None;
			}
		}
	}
}
