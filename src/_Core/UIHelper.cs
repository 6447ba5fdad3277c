namespace _Core
{
	public static class UIHelper
	{
		/// <summary>
		/// Alpha that parchments fade up to, so the scene shows through behind them.
		/// </summary>
		public const float PirateBackgroundAlpha = 0.85f;
	}
}
