using System.IO;

namespace _Core
{
	/// <summary>
	/// Something that saves itself to, and loads itself from, a storage file.
	/// </summary>
	public interface IStorageUser
	{
		void Read(StreamReader reader);

		void Write(StreamWriter writer);
	}
}
