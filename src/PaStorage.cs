/*
 * Saves and loads game progress as plain text, one value per line. Write always emits version 3,
 * with a label line before each section. Read also accepts older files: label lines are skipped
 * only from version 3, and the revealed-locations section is read only from version 2. Each list
 * is written as a count followed by its entries, and points as an X line then a Y line. Both
 * methods set done when they finish, which the main menu polls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using _Core;
using Microsoft.Xna.Framework;

namespace _Game
{
	public class PaStorage : _Core.IStorageUser
	{
		/// <summary>
		/// Write outputs a literal 3 rather than this constant.
		/// </summary>
		private const int version = 3;

		public List<PirateAdventureAction> actions = new List<PirateAdventureAction>();

		public List<int> playerStats = new List<int>();

		public List<int> battlesStrength = new List<int>();

		/// <summary>
		/// A fresh instance holds Max until Read or the save menu sets a real location.
		/// </summary>
		public PirateAdventureLocation gameLocation = PirateAdventureLocation.Max;

		public List<List<Point>> mapLocationsRevealed = new List<List<Point>>();

		public bool done;

		public void Read(StreamReader reader)
		{
			// A version 1 file gives actions, stats, battles and location with no labels, and
			// leaves mapLocationsRevealed empty.
			int fileVersion = Convert.ToInt32(reader.ReadLine());
			if (fileVersion >= 3)
			{
				// Label lines are discarded without checking, so their wording has no effect on
				// loading.
				reader.ReadLine();
			}
			actions.Clear();
			string line = string.Empty;
			line = reader.ReadLine();
			int count = Convert.ToInt32(line);
			// A count of zero or less adds no entries.
			while (count > 0)
			{
				count--;
				line = reader.ReadLine();
				actions.Add((PirateAdventureAction)Convert.ToInt32(line));
			}
			if (fileVersion >= 3)
			{
				reader.ReadLine();
			}
			playerStats.Clear();
			line = reader.ReadLine();
			count = Convert.ToInt32(line);
			while (count > 0)
			{
				count--;
				line = reader.ReadLine();
				playerStats.Add(Convert.ToInt32(line));
			}
			if (fileVersion >= 3)
			{
				reader.ReadLine();
			}
			battlesStrength.Clear();
			line = reader.ReadLine();
			count = Convert.ToInt32(line);
			while (count > 0)
			{
				count--;
				line = reader.ReadLine();
				battlesStrength.Add(Convert.ToInt32(line));
			}
			if (fileVersion >= 3)
			{
				reader.ReadLine();
			}
			line = reader.ReadLine();
			// The integer is cast to the enum without any range check.
			gameLocation = (PirateAdventureLocation)Convert.ToInt32(line);
			if (fileVersion >= 3)
			{
				reader.ReadLine();
			}
			mapLocationsRevealed.Clear();
			if (fileVersion >= 2)
			{
				count = Convert.ToInt32(reader.ReadLine());
				while (count > 0)
				{
					count--;
					List<Point> list = new List<Point>();
					int pointCount = Convert.ToInt32(reader.ReadLine());
					while (pointCount > 0)
					{
						pointCount--;
						int x = Convert.ToInt32(reader.ReadLine());
						int y = Convert.ToInt32(reader.ReadLine());
						list.Add(new Point(x, y));
					}
					mapLocationsRevealed.Add(list);
				}
			}
			done = true;
		}

		public void Write(StreamWriter writer)
		{
			// Must match Read's order exactly: version, then labelled sections for actions, stats,
			// battles, location and revealed locations.
			writer.WriteLine(3);
			writer.WriteLine("Actions");
			writer.WriteLine(actions.Count);
			{
				foreach (PirateAdventureAction action in actions)
				{
					writer.WriteLine((int)action);
				}
				writer.WriteLine("Player stats");
				writer.WriteLine(playerStats.Count);
				for (int i = 0; i < playerStats.Count; i++)
				{
					writer.WriteLine(playerStats[i]);
				}
				writer.WriteLine("Battles");
				writer.WriteLine(battlesStrength.Count);
				for (int j = 0; j < battlesStrength.Count; j++)
				{
					writer.WriteLine(battlesStrength[j]);
				}
				writer.WriteLine("Gmae location");
				writer.WriteLine(((int)gameLocation).ToString());
				writer.WriteLine("Revealed locations");
				writer.WriteLine(mapLocationsRevealed.Count);
				for (int k = 0; k < mapLocationsRevealed.Count; k++)
				{
					writer.WriteLine(mapLocationsRevealed[k].Count);
					for (int l = 0; l < mapLocationsRevealed[k].Count; l++)
					{
						writer.WriteLine(mapLocationsRevealed[k][l].X);
						writer.WriteLine(mapLocationsRevealed[k][l].Y);
					}
				}
				done = true;
			}
		}
	}
}
