using System.Collections.Generic;
using Sce.PlayStation.Core.Audio;

namespace RALRALOR
{
	/// <summary>
	/// One player per sound file.
	/// </summary>
	public static class SoundSystem
	{
		private static Dictionary<string, SoundPlayer> players = new Dictionary<string, SoundPlayer>();

		private static SoundPlayer player(string path)
		{
			if (!players.ContainsKey(path))
				players[path] = new Sound(path).CreatePlayer();
			return players[path];
		}

		/// <summary>
		/// Plays the sound from its start, also when it is playing.
		/// </summary>
		public static void Play(string path)
		{
			SoundPlayer p = player(path);
			p.Stop();
			p.Play();
		}

		/// <summary>
		/// Plays the sound only when it is not playing.
		/// </summary>
		public static void PlayNoClobber(string path)
		{
			SoundPlayer p = player(path);
			if (p.Status != SoundStatus.Playing)
				p.Play();
		}
	}
}
