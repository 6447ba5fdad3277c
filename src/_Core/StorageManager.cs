using System;
using System.IO;

namespace _Core
{
	/// <summary>
	/// Save files, one per name, in one folder of the user's data directory. The environment
	/// variable PIRATE_ADVENTURE_SAVE_DIR points it at another folder.
	/// </summary>
	public class StorageManager
	{
		internal string Folder
		{
			get
			{
				string folder = Environment.GetEnvironmentVariable("PIRATE_ADVENTURE_SAVE_DIR");
				if (string.IsNullOrEmpty(folder))
				{
					folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "PirateAdventure");
				}
				return folder;
			}
		}

		/// <summary>
		/// True when the save folder exists or can be made.
		/// </summary>
		public bool CanSave()
		{
			try
			{
				Directory.CreateDirectory(Folder);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public bool FileExists(string containerName)
		{
			return File.Exists(Path.Combine(Folder, containerName));
		}

		/// <summary>
		/// Hands the user a reader on the file; an exception from its Read is passed on.
		/// </summary>
		public void Read(IStorageUser user, string containerName)
		{
			using (StreamReader reader = new StreamReader(Path.Combine(Folder, containerName)))
			{
				user.Read(reader);
			}
		}

		/// <summary>
		/// Hands the user a writer on the file, which is replaced.
		/// </summary>
		public void Write(IStorageUser user, string containerName)
		{
			Directory.CreateDirectory(Folder);
			using (StreamWriter writer = new StreamWriter(Path.Combine(Folder, containerName)))
			{
				user.Write(writer);
			}
		}
	}
}
