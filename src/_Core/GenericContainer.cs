using System.Collections.Generic;

namespace _Core
{
	/// <summary>
	/// Values kept under keys. Get gives the stored value, or what Load makes of a key it has not
	/// seen, which is then kept.
	/// </summary>
	public class GenericContainer<TKey, TValue>
	{
		protected Dictionary<TKey, TValue> items = new Dictionary<TKey, TValue>();

		public TValue Get(TKey key)
		{
			TValue value;
			if (!items.TryGetValue(key, out value))
			{
				value = Load(key);
				items[key] = value;
			}
			return value;
		}

		public void Set(TKey key, TValue value)
		{
			items[key] = value;
		}

		protected virtual TValue Load(TKey key)
		{
			throw new KeyNotFoundException(key.ToString());
		}
	}
}
