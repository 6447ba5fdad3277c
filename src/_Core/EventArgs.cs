namespace _Core
{
	/// <summary>
	/// Carries one value through an EventHandler.
	/// </summary>
	public class EventArgs<T> : System.EventArgs
	{
		public T Val { get; private set; }

		public EventArgs(T val)
		{
			Val = val;
		}
	}
}
