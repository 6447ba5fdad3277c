using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace _Core
{
	/// <summary>
	/// Music, sound effects and voice clips. Music tracks are named by title and read from
	/// audio/music; effects and voice are named by their content path. Each kind plays only while
	/// its Enabled switch is on.
	/// </summary>
	public class AudioManager
	{
		private const string musicFolder = "audio/music/";

		private bool musicEnabled = true;
		private SoundEffectInstance music;
		private List<SoundHandle> sounds = new List<SoundHandle>();

		private float fadeStartVolume;
		private float fadeTargetVolume;
		private double fadeDuration;
		private double fadeElapsed;

		public bool SoundEffectsEnabled { get; set; }

		public bool VoiceEnabled { get; set; }

		/// <summary>
		/// Turning music off stops the track that is playing.
		/// </summary>
		public bool MusicEnabled
		{
			get { return musicEnabled; }
			set
			{
				musicEnabled = value;
				if (!value)
				{
					StopMusic();
				}
			}
		}

		/// <summary>
		/// The music volume now, fades included.
		/// </summary>
		public float MusicVolume { get; private set; } = 1f;

		/// <summary>
		/// The title of the track that is playing, or string.Empty when none is.
		/// </summary>
		public string CurrentMusic
		{
			get { return AnyMusicPlaying() ? currentMusic : string.Empty; }
		}

		private string currentMusic = string.Empty;

		public void PlayMusic(string name)
		{
			StopMusic();
			if (!MusicEnabled)
			{
				return;
			}
			music = GameBase.ptr.Content.Load<SoundEffect>(musicFolder + name).CreateInstance();
			music.Volume = MusicVolume;
			music.Play();
			currentMusic = name;
		}

		public void StopMusic()
		{
			if (music != null)
			{
				music.Stop();
				music.Dispose();
				music = null;
			}
			currentMusic = string.Empty;
		}

		public bool AnyMusicPlaying()
		{
			return music != null && music.State == SoundState.Playing;
		}

		/// <summary>
		/// Moves the music volume from where it is now to targetVolume over duration.
		/// </summary>
		public void FadeMusic(float targetVolume, TimeSpan duration)
		{
			fadeStartVolume = MusicVolume;
			fadeTargetVolume = targetVolume;
			fadeDuration = duration.TotalMilliseconds;
			fadeElapsed = 0;
			if (fadeDuration <= 0)
			{
				SetMusicVolume(targetVolume);
			}
		}

		public void PlaySound(string assetName)
		{
			if (SoundEffectsEnabled)
			{
				Play(assetName);
			}
		}

		/// <summary>
		/// Starts a voice clip; null when voice is switched off.
		/// </summary>
		public SoundHandle PlayVoice(string assetName)
		{
			return VoiceEnabled ? Play(assetName) : null;
		}

		public void StopSound(SoundHandle handle)
		{
			if (handle != null && !handle.Instance.IsDisposed)
			{
				handle.Instance.Stop();
			}
		}

		/// <summary>
		/// Stops every sound effect and voice clip; music plays on.
		/// </summary>
		public void StopAllSounds()
		{
			foreach (SoundHandle handle in sounds)
			{
				StopSound(handle);
			}
		}

		public bool IsPlayingSound(SoundHandle handle)
		{
			return handle != null && handle.IsPlaying;
		}

		public bool IsPlayingAnySound()
		{
			return sounds.Exists(handle => handle.IsPlaying);
		}

		/// <summary>
		/// Moves music fades on and lets go of sounds that have finished.
		/// </summary>
		internal void Update(GameTime gameTime)
		{
			if (fadeElapsed < fadeDuration)
			{
				fadeElapsed = Math.Min(fadeDuration, fadeElapsed + gameTime.ElapsedGameTime.TotalMilliseconds);
				SetMusicVolume(MathHelper.Lerp(fadeStartVolume, fadeTargetVolume, (float)(fadeElapsed / fadeDuration)));
			}
			sounds.RemoveAll(handle =>
			{
				if (handle.IsPlaying)
				{
					return false;
				}
				handle.Instance.Dispose();
				return true;
			});
		}

		private void SetMusicVolume(float volume)
		{
			MusicVolume = MathHelper.Clamp(volume, 0f, 1f);
			if (music != null)
			{
				music.Volume = MusicVolume;
			}
		}

		private SoundHandle Play(string assetName)
		{
			SoundEffectInstance instance = GameBase.ptr.Content.Load<SoundEffect>(assetName).CreateInstance();
			instance.Play();
			SoundHandle handle = new SoundHandle(instance);
			sounds.Add(handle);
			return handle;
		}
	}
}
