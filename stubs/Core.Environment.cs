// Stand-in for the PlayStation Mobile SDK's Sce.PlayStation.Core.Environment, written for this project.
// CheckEvents takes one input line a frame (see README, "Input lines"): from standard input, or from
// SystemEvents.Input once a test has used it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;

namespace Sce.PlayStation.Core.Environment
{
	public enum SystemLanguage
	{
		EnglishUs,
		German,
		French,
	}

	public static class SystemParameters
	{
		/// <summary>Follows the LANG environment variable: de* German, fr* French, else English (United States).</summary>
		public static SystemLanguage Language
		{
			get {
				string lang = System.Environment.GetEnvironmentVariable("LANG") ?? "";
				if (lang.StartsWith("de")) return SystemLanguage.German;
				if (lang.StartsWith("fr")) return SystemLanguage.French;
				return SystemLanguage.EnglishUs;
			}
		}
	}

	public static class SystemEvents
	{
		private static readonly Queue<string> fed = new Queue<string>();
		private static bool fedUsed;
		private static ConcurrentQueue<string> typed;
		private static int waiting;
		private static List<TouchData> release = new List<TouchData>();

		/// <summary>Queues one input line (tests); from then on standard input is no longer read.</summary>
		public static void Input(string line)
		{
			fedUsed = true;
			fed.Enqueue(line);
		}

		/// <summary>Takes this frame's input: the touches released from the last frame, then one line.</summary>
		public static void CheckEvents()
		{
			GamePadButtons held = 0;
			List<TouchData> touches = release;
			release = new List<TouchData>();
			if (waiting > 0) {
				waiting--;
			} else {
				string line = NextLine();
				if (line == null)
					GraphicsContext.exitAfterFrame = true;
				else
					held = Parse(line, touches);
			}
			GamePad.SetFrame(held);
			Touch.frame = touches;
		}

		private static string NextLine()
		{
			if (fedUsed)
				return fed.Count > 0 ? fed.Dequeue() : "";
			if (Console.IsInputRedirected)
				return Console.In.ReadLine();
			if (typed == null) {
				typed = new ConcurrentQueue<string>();
				new Thread(() => {
					string typedLine;
					while ((typedLine = Console.ReadLine()) != null)
						typed.Enqueue(typedLine);
				}) { IsBackground = true }.Start();
			}
			string line;
			return typed.TryDequeue(out line) ? line : "";
		}

		private static GamePadButtons Parse(string line, List<TouchData> touches)
		{
			string[] w = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			GamePadButtons held = 0;
			if (w.Length == 0)
				return held;
			switch (w[0]) {
			case "tap":
				touches.Add(At(w[1], w[2], TouchStatus.Down));
				release.Add(At(w[1], w[2], TouchStatus.Up));
				break;
			case "drag":
				touches.Add(At(w[1], w[2], TouchStatus.Down));
				release.Add(At(w[3], w[4], TouchStatus.Up));
				break;
			case "tilt":
				Motion.data.Acceleration.X = Number(w[1]);
				break;
			case "stick":
				GamePad.data.AnalogLeftX = Number(w[1]);
				GamePad.data.AnalogLeftY = Number(w[2]);
				break;
			case "wait":
				waiting = (int)Number(w[1]) - 1;
				break;
			case "dump":
				GraphicsContext.dumpThisFrame = true;
				break;
			default:
				foreach (string word in w) {
					GamePadButtons button;
					if (Enum.TryParse(word, out button) && Enum.IsDefined(button))
						held |= button;
					else
						Console.Error.WriteLine("unknown input: " + word);
				}
				break;
			}
			return held;
		}

		private static float Number(string text)
		{
			return float.Parse(text, CultureInfo.InvariantCulture);
		}

		private static TouchData At(string x, string y, TouchStatus status)
		{
			return new TouchData() {
				Status = status,
				X = Number(x) / GraphicsContext.ScreenWidth - 0.5f,
				Y = Number(y) / GraphicsContext.ScreenHeight - 0.5f,
			};
		}
	}
}
