using System;
using System.Collections.Generic;
using System.Globalization;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.UI;

namespace RALRALOR
{
	/// <summary>
	/// The start: builds the screens and runs the frames. The start screen, the shop and the help screen read
	/// their input here; a running game reads its own.
	/// </summary>
	public static class AppMain
	{
		/// <summary>
		/// Seconds a level lasts; the Score panel shows it as the fixed "60'".
		/// </summary>
		public static double level_time = 60;
		/// <summary>
		/// The screen in use: 0 start screen, 1 game, 2 shop, 3 help.
		/// </summary>
		public static int akt_ui = 0;
		/// <summary>
		/// When a game ended or the shop closed, in ticks; the start screen ignores input for half a second
		/// after it, so the press that ended a game does not act again.
		/// </summary>
		public static long lastTime = 0;
		public static StartUp sc;

		/// <summary>
		/// One level a line: a name, the level number, a note, the background texture, then one entry a second.
		/// </summary>
		private const string levels_path = "/Application/assets/levels.txt";
		/// <summary>
		/// The best time of each unlocked level, comma separated.
		/// </summary>
		private const string best_path = "/Documents/hs.txt";
		private static string[] textures = {
			"/Application/assets/sprites/game.png",
			"/Application/assets/sprites/win.png",
			"/Application/assets/sprites/dead.png",
			"/Application/assets/textures/milchglas.png",
		};

		private static GraphicsContext graphics;
		private static GameBase game;
		private static string[] levels;
		private static List<double> best;

		public static void Main(string[] args)
		{
			Initialize();
			while (true)
			{
				SystemEvents.CheckEvents();
				Update();
				Render();
			}
		}

		public static void Initialize()
		{
			graphics = new GraphicsContext();
			UISystem.Initialize(graphics);
			Director.Initialize(500, 400, graphics);
			akt_ui = 0;
			lastTime = 0;

			switch (SystemParameters.Language)
			{
				case SystemLanguage.German:
					UIStringTable.UILanguage = UILanguage.German;
					break;
				case SystemLanguage.French:
					UIStringTable.UILanguage = UILanguage.French;
					break;
				default:
					UIStringTable.UILanguage = UILanguage.English;
					break;
			}
			ShopEvt.check_lang();

			levels = IOB.readFile(levels_path, "").Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			List<string> paths = new List<string>(textures);
			foreach (string level in levels)
				paths.Add(level.Split(',')[3]);
			foreach (string path in paths)
				TextureContainer.TexturDatabase[path] = new Texture2D(path, false);

			best = new List<double>();
			foreach (string time in IOB.readFile(best_path, "0").Split(','))
				best.Add(double.Parse(time, CultureInfo.InvariantCulture));

			sc = new StartUp();
			sc.myCreate();
			for (int i = 0; i < best.Count; ++i)
				sc.PagePanel_1.AddPage(new Score(best[i].ToString(), i + 1));
			ShopEvt.read_store();

			game = new GameBase(new float[] { 960, 544 });
			UISystem.SetScene(sc);
		}

		public static void Update()
		{
			GamePadButtons pressed = GamePad.GetData(0).ButtonsDown;
			switch (akt_ui)
			{
				case 0:
					if (DateTime.UtcNow.Ticks - lastTime < TimeSpan.TicksPerSecond / 2)
						return;
					UISystem.Update(Touch.GetData(0));
					if ((pressed & GamePadButtons.Circle) != 0)
					{
						akt_ui = 1;
						string ball = sc.PopupList_1.ListItems[sc.PopupList_1.SelectedIndex];
						game.startGame(levels[sc.PagePanel_1.CurrentPageIndex], ShopEvt.get_by_id(ball), sc.MotionUse);
					}
					else if ((pressed & GamePadButtons.Square) != 0)
					{
						akt_ui = 2;
						ShopEvt.show();
					}
					else if ((pressed & GamePadButtons.Triangle) != 0)
					{
						akt_ui = 3;
						UISystem.PushScene(new Help());
					}
					else if ((pressed & GamePadButtons.Cross) != 0)
						sc.switch_motion();
					break;
				case 2:
					UISystem.Update(Touch.GetData(0));
					if (akt_ui == 2 && (pressed & GamePadButtons.Triangle) != 0)
						ShopEvt.OnClose(null, null);
					break;
				case 3:
					if ((pressed & GamePadButtons.Triangle) != 0)
					{
						UISystem.PopScene();
						akt_ui = 0;
					}
					break;
			}
		}

		public static void Render()
		{
			if (akt_ui == 1)
				game.render();
			else
			{
				UISystem.Render();
				graphics.SwapBuffers();
			}
		}

		/// <summary>
		/// Keeps the best time of the level and saves them all. The full level time on the last unlocked level
		/// unlocks the next one.
		/// </summary>
		public static void update_hs(double time, int level)
		{
			if (time > best[level - 1])
			{
				best[level - 1] = time;
				sc.PagePanel_1.RemovePage(level - 1);
				sc.PagePanel_1.InsertPage(level - 1, new Score(time.ToString(), level));
			}
			if (time >= level_time && level == best.Count && level < levels.Length)
			{
				best.Add(0);
				sc.PagePanel_1.AddPage(new Score(best[level].ToString(), level + 1));
				sc.Label3V = true;
			}
			IOB.writeFile(best_path, string.Join(",", best.ConvertAll(t => t.ToString(CultureInfo.InvariantCulture))));
		}
	}
}
