using Microsoft.Xna.Framework.Audio;

namespace _Core
{
	/// <summary>
	/// A sound effect or voice clip that AudioManager has started.
	/// </summary>
	public class SoundHandle
	{
		internal SoundEffectInstance Instance;

		internal SoundHandle(SoundEffectInstance instance)
		{
			Instance = instance;
		}

		internal bool IsPlaying
		{
			get { return !Instance.IsDisposed && Instance.State == SoundState.Playing; }
		}
	}
}
