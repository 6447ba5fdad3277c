namespace _Core
{
	/// <summary>
	/// Shared objects kept by name, such as the sprite sheet database.
	/// </summary>
	public class Database : GenericContainer<string, object>
	{
		protected override object Load(string key)
		{
			return null;
		}
	}
}
