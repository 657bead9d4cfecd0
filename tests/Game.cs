using System;
using System.IO;
using System.Text.RegularExpressions;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Services;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RALRALOR.Tests
{
	/// <summary>
	/// Starts the game as Main does, runs its frames with input lines, and reads what it prints.
	/// </summary>
	public abstract class Game : IDisposable
	{
		protected const string Owned = "/Documents/sh.txt";
		protected const string Best = "/Documents/hs.txt";
		protected const string FlummiOwned = "FLUMMI,True,TOTENK,False,NEONBA,False,WASSER,False,GOLFBA,False,TENNIS,False,FOOTBA,False";

		private readonly TextWriter console = Console.Out;
		private readonly StringWriter output = new StringWriter();

		protected Game()
		{
			Console.SetOut(output);
		}

		public virtual void Dispose()
		{
			Console.SetOut(console);
			InAppPurchaseDialog.SetTestMode(false, true);
			AppMain.level_time = 60;
		}

		/// <summary>
		/// A first start with the given save files (null: none), and an unpaid store that nothing was fetched from.
		/// </summary>
		protected void Start(string owned = null, string best = null)
		{
			Save(Owned, owned);
			Save(Best, best);
			InAppPurchaseDialog.SetTestMode(false, true);
			ShopEvt.sync = false;
			AppMain.Initialize();
		}

		private static void Save(string path, string text)
		{
			if (text == null)
				File.Delete(path);
			else
				File.WriteAllText(path, text);
		}

		/// <summary>
		/// One frame, as Main runs it; returns what it printed.
		/// </summary>
		protected string Frame(string line = "")
		{
			int from = output.GetStringBuilder().Length;
			SystemEvents.Input(line);
			SystemEvents.CheckEvents();
			AppMain.Update();
			AppMain.Render();
			return output.ToString().Substring(from);
		}

		protected string Frames(int count, string line = "")
		{
			string printed = "";
			for (int i = 0; i < count; ++i)
				printed += Frame(line);
			return printed;
		}

		protected string Dump()
		{
			string printed = Frame("dump");
			return printed.Substring(printed.IndexOf("screen: "));
		}

		/// <summary>
		/// Runs frames until the output holds text; fails after max frames.
		/// </summary>
		protected string Until(string text, int max, string line = "")
		{
			string printed = "";
			for (int i = 0; i < max && !printed.Contains(text); ++i)
				printed += Frame(line);
			Assert.Contains(text, printed);
			return printed;
		}

		/// <summary>
		/// The ball's position on a game screen dump: the sprite with a tile of the ball's tile run.
		/// </summary>
		protected static float[] Ball(string dump, int firstTile = 18)
		{
			Match m = Regex.Match(dump, "game.png tile (" + firstTile + "|" + (firstTile + 1) + "|" + (firstTile + 2) + ") at ([-\\d.]+), ([-\\d.]+)");
			Assert.True(m.Success, dump);
			return new float[] { float.Parse(m.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture), float.Parse(m.Groups[3].Value, System.Globalization.CultureInfo.InvariantCulture) };
		}
	}
}
