/*
 * Loads assets by name and keeps each one until Unload. Load checks its own cache first, keyed by
 * type name plus asset name, so one name loaded as two types gives two entries. Textures, sound
 * effects and sprite sheets are read from files under the executable's folder and cached here.
 * Other types go to the base loader. Unload disposes what this cache holds, then empties it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace _Core
{
	/// <summary>
	/// Game.Content. Textures, sound effects and sprite sheets are read straight from the
	/// content folder (name.png, name.wav, and a sheet's name.png with its name.txt frame list);
	/// everything else, such as fonts, goes to MonoGame's built content.
	/// </summary>
	public class CoreContentManager : ContentManager
	{
		private Dictionary<string, object> loaded = new Dictionary<string, object>();

		public CoreContentManager(IServiceProvider serviceProvider, string rootDirectory) : base(serviceProvider, rootDirectory)
		{
		}

		public override T Load<T>(string assetName)
		{
			object asset;
			// A hit returns the stored object without reading the file again; the cast holds
			// because the key carries the type name.
			if (loaded.TryGetValue(typeof(T).Name + ":" + assetName, out asset))
			{
				return (T)asset;
			}
			string path = Path.Combine(AppContext.BaseDirectory, RootDirectory, assetName);
			if (typeof(T) == typeof(Texture2D))
			{
				asset = LoadTexture(path + ".png");
			}
			else if (typeof(T) == typeof(SoundEffect))
			{
				asset = LoadFile(path + ".wav", SoundEffect.FromStream);
			}
			else if (typeof(T) == typeof(SpriteSheet))
			{
				asset = LoadSpriteSheet(path);
			}
			else
			{
				// This result is not stored in loaded, so this class's Unload loop does not
				// dispose it.
				return base.Load<T>(assetName);
			}
			loaded[typeof(T).Name + ":" + assetName] = asset;
			return (T)asset;
		}

		public override void Unload()
		{
			foreach (object asset in loaded.Values)
			{
				IDisposable disposable = asset as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			loaded.Clear();
			base.Unload();
		}

		private Texture2D LoadTexture(string file)
		{
			GraphicsDevice graphicsDevice = ((IGraphicsDeviceService)ServiceProvider.GetService(typeof(IGraphicsDeviceService))).GraphicsDevice;
			return LoadFile(file, stream => Texture2D.FromStream(graphicsDevice, stream));
		}

		private static T LoadFile<T>(string file, Func<Stream, T> read)
		{
			// A missing file throws before anything is opened, and the stream is closed once read
			// returns.
			if (!File.Exists(file))
			{
				throw new ContentLoadException("Content file not found: " + file);
			}
			using (Stream stream = File.OpenRead(file))
			{
				return read(stream);
			}
		}

		private SpriteSheet LoadSpriteSheet(string path)
		{
			SpriteSheet sheet = new SpriteSheet();
			sheet.Texture = LoadTexture(path + ".png");
			foreach (string line in LoadFile(path + ".txt", stream => new StreamReader(stream).ReadToEnd()).Split('\n'))
			{
				// Trim drops the carriage return of CRLF lines. Only lines with exactly five
				// fields count, for example "button_a 0 0 64 64" gives Rectangle(0, 0, 64, 64). A
				// repeated name keeps its last rectangle, and a non-number throws.
				string[] parts = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length == 5)
				{
					sheet.sprites[parts[0]] = new Rectangle(int.Parse(parts[1]), int.Parse(parts[2]), int.Parse(parts[3]), int.Parse(parts[4]));
				}
			}
			return sheet;
		}
	}
}
