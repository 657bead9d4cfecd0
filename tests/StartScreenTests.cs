/*
 * Drives the game screens through the Game base class. Start begins a session, Frame feeds one
 * input line such as a tap, drag, button or tilt, Frames repeats frames, and both return text
 * output that includes played sounds. Dump prints the current screen as text for the assertions to
 * search. The tests cover level pages, ball selection, the motion checkbox, the help screen and
 * localized texts, and check how those choices change the running game.
 */
using System;
using System.IO;
using Xunit;

namespace RALRALOR.Tests
{
	public class StartScreenTests : Game
	{
		[Fact]
		public void Start_shows_level_overview_ball_selection_and_motion()
		{
			Start();
			string screen = Dump();
			Assert.StartsWith("screen: StartUp\n", screen);
			Assert.Contains("Label Label_2: level overview\n", screen);
			Assert.Contains("PagePanel PagePanel_1: page 1 of 1\n", screen);
			Assert.Contains("Label Label_0: Level: 1\n", screen);
			Assert.Contains("Label Label_1: taget time\nLabel Label_2: 60'\nLabel Label_3: your time\nLabel Label_4: 0'\n", screen);
			Assert.Contains("Label Label_1: ball selection\nPopupList PopupList_1: Default\nLabel Label_4: 1M / 1E\n", screen);
			Assert.Contains("CheckBox CheckBox_1: checked\n", screen);
			Assert.Contains("ImageBox play: /Application/assets/textures/play.png\n", screen);
			Assert.Contains("ImageBox help: /Application/assets/textures/help.png\n", screen);
			Assert.Contains("ImageBox psn: /Application/assets/textures/buy.png\n", screen);
			// A fresh start writes the ownership list with each of the seven balls marked false.
			Assert.Equal("FLUMMI,false,TOTENK,false,NEONBA,false,WASSER,false,GOLFBA,false,TENNIS,false,FOOTBA,false", File.ReadAllText(Owned));
		}

		[Fact]
		public void Picking_an_owned_ball_shows_its_values_and_the_game_uses_it()
		{
			Start(FlummiOwned);
			// With the bouncing ball owned, a tap at 560, 360 selects it in the popup, and its
			// values 0.6M / 1.1E replace the default 1M / 1E. A second tap returns the popup to
			// Default, as checked below.
			Frame("tap 560 360");
			string screen = Dump();
			Assert.Contains("PopupList PopupList_1: Bouncing Ball\nLabel Label_4: 0.6M / 1.1E\n", screen);

			Frame("Circle");
			screen = Dump();
			Ball(screen, 21);
			// Circle starts the game with the chosen ball, drawn from game.png tiles 21 to 23 at
			// 44.8 pixels.
			Assert.Matches("game.png tile 2[1-3] at [-\\d.]+, [-\\d.]+ size 44.8 x 44.8\n", screen);

			Start(FlummiOwned);
			Frame("tap 560 360");
			Frame("tap 560 360");
			Assert.Contains("PopupList PopupList_1: Default\nLabel Label_4: 1M / 1E\n", Dump());
		}

		[Fact]
		public void Cross_or_a_tap_flips_motion_and_the_game_reads_tilt_only_when_on()
		{
			Start();
			Frame("Cross");
			Assert.Contains("CheckBox CheckBox_1: unchecked\n", Dump());
			// Both Cross and a tap on the checkbox at 44, 495 toggle motion.
			Frame("tap 44 495");
			Assert.Contains("CheckBox CheckBox_1: checked\n", Dump());

			Frame("tilt 1");
			Frame("Circle");
			Frames(20);
			// With motion on, tilt 1 moves the ball right of its start of 480 within 20 frames.
			Assert.True(Ball(Dump())[0] > 490);

			Start();
			Frame("Cross");
			Frame("Circle");
			Frames(20);
			// The tilt set earlier is still 1 here, so a ball that stays at 480 shows that motion
			// is off. The next line puts the tilt back to 0.
			Assert.Equal(480, Ball(Dump())[0]);
			Frame("tilt 0");
		}

		[Fact]
		public void Dragging_pages_picks_the_level_and_a_flick_after_a_page_change_plays_the_menu_sound()
		{
			// The extra start argument gives a second level page. A drag 180 pixels to the left
			// turns to page 2 and selects level 2.
			Start(null, "60,0");
			Frame("drag 700 200 520 200");
			string screen = Frame("dump");
			Assert.Contains("PagePanel PagePanel_1: page 2 of 2\nScore\nLabel Label_1: taget time", screen);
			Assert.Contains("Label Label_0: Level: 2\n", screen);

			// The first vertical drag after the page change plays menu.wav; a later one does not.
			Assert.Contains("sound: /Application/assets/sounds/menu.wav", Frames(2, "drag 640 150 640 280"));
			Assert.DoesNotContain("menu.wav", Frames(30, "drag 640 150 640 280"));

			Frame("Circle");
			// Circle then loads level 2's background.
			Assert.Contains("SpriteTile: /Application/assets/textures/level2.png tile 0 at 0, 0 size 960 x 513\n", Dump());
		}

		[Fact]
		public void Triangle_shows_help_and_returns()
		{
			Start();
			// Triangle toggles between StartUp and Help.
			Frame("Triangle");
			string screen = Dump();
			Assert.StartsWith("screen: Help\n", screen);
			Assert.Contains("ImageBox back: /Application/assets/textures/back.png\n", screen);
			Assert.Contains("Label Label_1: controls\nLabel Label_2: It is controlled by the arrow keys.", screen);
			Assert.Contains("Label Label_3: play / pause\nLabel Label_4: You can pause the game", screen);
			Assert.Contains("Label Label_5: help\nLabel Label_6: The displayed icons", screen);
			Frame("Triangle");
			Assert.StartsWith("screen: StartUp\n", Dump());
		}

		[Fact]
		public void German_or_French_system_language_gives_its_texts_and_ball_names()
		{
			// LANG is saved and restored in finally, so the language choice does not leak into
			// other tests. German and French settings each give their own texts and ball names.
			string lang = Environment.GetEnvironmentVariable("LANG");
			try
			{
				Environment.SetEnvironmentVariable("LANG", "de_DE.UTF-8");
				Start(FlummiOwned);
				Frame("tap 560 360");
				string screen = Dump();
				Assert.Contains("Label Label_2: Level Übersicht\n", screen);
				Assert.Contains("Label Label_1: Ziel Zeit\n", screen);
				Assert.Contains("Label Label_1: Ball Auswahl\nPopupList PopupList_1: Flummi\n", screen);
				Frame("Triangle");
				Assert.Contains("Label Label_1: Steuerung\n", Dump());

				Environment.SetEnvironmentVariable("LANG", "fr_FR.UTF-8");
				Start();
				Assert.Contains("Label Label_1: sélection de balle\n", Dump());
			}
			finally
			{
				Environment.SetEnvironmentVariable("LANG", lang);
			}
		}
	}
}
