// Stand-in for the PlayStation Mobile SDK's Sce.PlayStation.Core.Audio, written for this project. Nothing is heard:
// a player prints "sound: <path>" when it plays, and counts as playing for the WAV file's length.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Sce.PlayStation.Core.Audio
{
	public enum SoundStatus
	{
		Stopped,
		Playing,
	}

	public class Sound
	{
		internal readonly string FileName;
		/// <summary>Length in Stopwatch ticks, from the WAV header's byte rate and data size.</summary>
		internal readonly long Length;

		public Sound(string filename)
		{
			byte[] wav = File.ReadAllBytes(filename);
			int byteRate = 0;
			for (int at = 12; at + 8 <= wav.Length; at += 8 + BitConverter.ToInt32(wav, at + 4)) {
				string chunk = Encoding.ASCII.GetString(wav, at, 4);
				if (chunk == "fmt ")
					byteRate = BitConverter.ToInt32(wav, at + 16);
				else if (chunk == "data" && byteRate > 0) {
					Length = (long)BitConverter.ToInt32(wav, at + 4) * Stopwatch.Frequency / byteRate;
					break;
				}
			}
			FileName = filename;
		}

		public SoundPlayer CreatePlayer()
		{
			return new SoundPlayer(this);
		}
	}

	public class SoundPlayer
	{
		private readonly Sound sound;
		private long end;

		internal SoundPlayer(Sound sound)
		{
			this.sound = sound;
		}

		public SoundStatus Status
		{
			get { return Stopwatch.GetTimestamp() < end ? SoundStatus.Playing : SoundStatus.Stopped; }
		}

		public void Play()
		{
			Console.WriteLine("sound: " + sound.FileName);
			end = Stopwatch.GetTimestamp() + sound.Length;
		}

		public void Stop()
		{
			end = 0;
		}
	}
}
