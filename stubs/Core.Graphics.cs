// Stand-in for the PlayStation Mobile SDK's Sce.PlayStation.Core.Graphics, written for this project. Nothing is
// drawn: SwapBuffers paces the frames at 60 a second and prints the text screen when the frame's input asked for
// a dump; Texture2D reads only the size from the PNG file's header.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Sce.PlayStation.Core.Graphics
{
	public class GraphicsContext
	{
		internal const float ScreenWidth = 960;
		internal const float ScreenHeight = 544;

		internal static bool dumpThisFrame;
		internal static bool exitAfterFrame;
		/// <summary>The text screen of the system (UISystem or Director) that rendered last.</summary>
		internal static Func<string> screen;
		private static long lastSwap;

		/// <summary>Ends the frame: prints the dump it asked for, then waits out the rest of 1/60 s since the last swap.</summary>
		public void SwapBuffers()
		{
			if (dumpThisFrame) {
				dumpThisFrame = false;
				Console.Write(screen == null ? "screen: none\n" : screen());
			}
			long due = lastSwap + Stopwatch.Frequency / 60;
			while (Stopwatch.GetTimestamp() < due)
				Thread.Sleep(1);
			lastSwap = Stopwatch.GetTimestamp();
			if (exitAfterFrame)
				System.Environment.Exit(0);
		}
	}

	public class Texture2D
	{
		internal readonly string FileName;

		public int Width { get; private set; }
		public int Height { get; private set; }

		/// <summary>The file must exist; width and height come from its PNG header.</summary>
		public Texture2D(string filename, bool mipmap)
		{
			byte[] head = new byte[24];
			using (FileStream file = File.OpenRead(filename))
				file.ReadExactly(head, 0, head.Length);
			FileName = filename;
			Width = BigEndian(head, 16);
			Height = BigEndian(head, 20);
		}

		private static int BigEndian(byte[] b, int at)
		{
			return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
		}
	}
}
