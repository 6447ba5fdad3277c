/*
 * Holds the setup for one fight: intro text, opponent type, a strength value, and win and loss
 * callbacks stored as EventHandler delegates for other code to invoke. The class only stores these
 * values and invokes nothing itself.
 */
using System;

namespace _Game
{
	public class Battle
	{
		public string introText;

		public CombatantType type;

		public int defaultStrength;

		public int strength;

		public EventHandler eventHandlerWin;

		public EventHandler eventHandlerLoss;

		public bool canWithdraw;

		/// <summary>
		/// Chains to the full constructor with withdrawal allowed.
		/// </summary>
		public Battle(string _introText, CombatantType _type, int _strength, EventHandler _eventHandlerWin, EventHandler _eventHandlerLoss) : this(_introText, _type, _strength, _eventHandlerWin, _eventHandlerLoss, _canWithdraw: true)
		{
		}

		public Battle(string _introText, CombatantType _type, int _strength, EventHandler _eventHandlerWin, EventHandler _eventHandlerLoss, bool _canWithdraw)
		{
			introText = _introText;
			type = _type;
			// Both values start out equal. The save menu writes only strength, so defaultStrength
			// keeps the value the battle was built with.
			defaultStrength = _strength;
			strength = _strength;
			eventHandlerWin = _eventHandlerWin;
			eventHandlerLoss = _eventHandlerLoss;
			canWithdraw = _canWithdraw;
		}
	}
}
