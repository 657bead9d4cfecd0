/*
 * Plays the game through the Game harness: each test starts from given save files, feeds input
 * lines such as buttons, stick values, taps and drags one frame at a time, and checks the dumped
 * text screen, the printed sounds and the best-times file. Ball reads the ball's position out of a
 * dump, so movement is checked by comparing dumps taken frames apart. The tests cover falling and
 * steering, pausing, winning and losing, a second game, saves kept across a fresh Initialize, and
 * the rules update_hs keeps for the best-times file. Tests run one at a time, and Dispose puts
 * level_time and the store's test mode back.
 */
using System.IO;
using Xunit;

namespace RALRALOR.Tests
{
	public class PlayTests : Game
	{
		[Fact]
		public void Circle_plays_the_level_the_ball_falls_bounces_and_steers_while_platforms_scroll_in()
		{
			Start();
			// A tilt of 0.05 is set before play; the later check that the ball's x has not changed
			// shows that it stays inside the stick's deadzone.
			Frame("stick 0.05 0");
			Frame("Circle");
			string screen = Dump();
			Assert.StartsWith("screen: GALTATRA_Scene2D\n", screen);
			Assert.Contains("SpriteTile: /Application/assets/textures/level1.png tile 0 at 0, 0 size 960 x 513\n", screen);
			float[] start = Ball(screen);

			// The Circle frame, the first dump and these 58 frames make 60 frames since the start,
			// which matches the Time:1.0 the next dump must show.
			Assert.Contains("sound: /Application/assets/sounds/eq.wav", Frames(58));
			screen = Dump();
			Assert.Matches("Label: Time:1[.,]0\\d*'\n", screen);
			// A platform appears at x 896, the right edge of the 960-wide screen less its 64-pixel
			// width.
			Assert.Matches("game.png tile [0-2] at 896, 0 size 64 x 64\n", screen);
			float bounced = Ball(screen)[1];
			Assert.True(bounced > 0 && bounced < start[1], screen);
			Assert.Equal(start[0], Ball(screen)[0]);
			Assert.True(Ball(Dump())[1] > bounced);

			// The arrows win over the stick, which then pushes on its own once past its deadzone.
			Frame("stick -0.6 0");
			Frames(20, "Right");
			screen = Dump();
			Assert.True(Ball(screen)[0] > start[0]);
			Frames(40);
			screen = Dump();
			// After 60 more frames the platform has moved from 896 to 832, one 64-pixel tile to
			// the left.
			Assert.Matches("game.png tile [0-2] at 832, 0 size 64 x 64\n", screen);
			float right = Ball(screen)[0];
			// With the stick still at -0.6 and no arrow held, the ball's x must now fall.
			Frames(30);
			Assert.True(Ball(Dump())[0] < right);
			Frame("stick 0 0");
		}

		[Fact]
		public void Start_pauses_Circle_or_play_resumes_Cross_or_quit_returns_to_the_start_screen()
		{
			Start();
			Frame("Circle");
			Frames(10);
			Frame("Start");
			string paused = Dump();
			Assert.Contains("SpriteTile: /Application/assets/textures/milchglas.png tile 0 at 0, 0 size 960 x 544\nSpriteTile: /Application/assets/sprites/game.png tile 56 at 600, 272 size 64 x 64\nSpriteTile: /Application/assets/sprites/game.png tile 58 at 240, 272 size 64 x 64\n", paused);
			Frames(10);
			Assert.Equal(paused, Dump());

			Frame("Circle");
			Assert.DoesNotContain("tile 56 at 600, 272", Dump());
			Frame("Start");
			// This tap lands on the tile 56 sprite. Its x of 630 is within 600 to 664. Its y of
			// 240, counted down from the top of the 544-high screen, is 304 up, which is within
			// 272 to 336. The tap at 270, 240 below hits tile 58 the same way.
			Frame("tap 630 240");
			Assert.DoesNotContain("tile 56 at 600, 272", Dump());
			Assert.NotEqual(paused, Dump());

			Frame("Start");
			Frame("Cross");
			Assert.StartsWith("screen: StartUp\n", Dump());

			Frames(30);
			Frame("Circle");
			Frame("Start");
			Frame("tap 270 240");
			Assert.StartsWith("screen: StartUp\n", Dump());
		}

		[Fact]
		public void Lasting_the_level_time_wins_and_unlocks_the_next_level()
		{
			Start();
			// The full level time becomes one second, so the win comes within the 70 frames
			// allowed.
			AppMain.level_time = 1;
			Frame("Circle");
			Until("sound: /Application/assets/sounds/win.wav", 70);
			string screen = Dump();
			Assert.Contains("SpriteTile: /Application/assets/sprites/win.png tile 0 at 240, 32 size 480 x 480\n", screen);
			Assert.Contains("Label: Time:1'\n", screen);

			Frame("Circle");
			// The file holds 1 for level 1, its full time here, and a 0 entry for the newly
			// unlocked level 2.
			Assert.Equal("1,0", File.ReadAllText(Best));
			Frames(30);
			screen = Dump();
			Assert.Contains("Label Label_3: New level unlocked.\n", screen);
			Assert.Contains("PagePanel PagePanel_1: page 1 of 2\n", screen);
			Assert.Contains("Label Label_4: 1'\nLabel Label_0: Level: 1\n", screen);
			// This drag moves 180 pixels left and none down, which turns the PagePanel to its next
			// page: level 2 with its best time of 0.
			Frame("drag 700 200 520 200");
			Assert.Contains("Label Label_4: 0'\nLabel Label_0: Level: 2\n", Dump());
		}

		[Fact]
		public void Two_edge_touches_within_half_a_second_lose_and_the_time_is_recorded()
		{
			Start();
			Frame("Circle");
			// Holding Right drives the ball into the edge; up to 400 frames are allowed for the
			// loss.
			Until("sound: /Application/assets/sounds/loose.wav", 400, "Right");
			Assert.Contains("SpriteTile: /Application/assets/sprites/dead.png tile 0 at 240, 32 size 480 x 480\n", Dump());

			Frame("Circle");
			string time = File.ReadAllText(Best);
			Assert.True(double.Parse(time, System.Globalization.CultureInfo.InvariantCulture) > 0);
			Frames(30);
			string screen = Dump();
			Assert.StartsWith("screen: StartUp\n", screen);
			Assert.Contains("Label Label_4: " + time + "'\nLabel Label_0: Level: 1\n", screen);
			// A time short of the full level time unlocks nothing.
			Assert.DoesNotContain("New level unlocked.", screen);
		}

		[Fact]
		public void A_hazard_under_the_ball_loses()
		{
			// The saved best of 60 for level 1 has already unlocked level 2, which the drag then
			// selects.
			Start(null, "60,0");
			Frame("drag 700 200 520 200");
			Frame("Circle");
			Until("sound: /Application/assets/sounds/loose.wav", 900);
			Frame("Circle");
			// Losing on level 2 leaves level 1's best of 60 first in the file.
			Assert.Equal("60,", File.ReadAllText(Best).Substring(0, 3));
		}

		[Fact]
		public void A_second_game_spawns_its_first_entry_one_second_after_the_start()
		{
			Start();
			Frame("Circle");
			Frame("Start");
			Frame("Cross");
			Frames(30);
			Frame("Circle");
			Frames(60);
			Assert.Matches("game.png tile [0-2] at 896, 0 size 64 x 64\n", Dump());
		}

		[Fact]
		public void Best_times_and_owned_balls_are_kept_across_restarts()
		{
			Start(FlummiOwned);
			Frame("Circle");
			Frames(30);
			Frame("Start");
			Frame("Cross");
			string time = File.ReadAllText(Best);

			// Initialize is called without Start, so the files written by the first game stay on
			// disk and must be read back.
			AppMain.Initialize();
			Frame("tap 560 360");
			string screen = Dump();
			Assert.Contains("Label Label_4: " + time + "'\nLabel Label_0: Level: 1\n", screen);
			Assert.Contains("PopupList PopupList_1: Bouncing Ball\n", screen);
			Assert.Equal(FlummiOwned, File.ReadAllText(Owned));
		}

		[Fact]
		public void Only_a_better_time_is_kept_and_only_the_full_time_on_the_last_unlocked_level_unlocks()
		{
			Start(null, "5");
			AppMain.update_hs(3, 1);
			Assert.Equal("5", File.ReadAllText(Best));
			AppMain.update_hs(59.5, 1);
			Assert.Equal("59.5", File.ReadAllText(Best));
			// Two full-time runs on level 1 add only one new level with a time of 0. After the
			// first run, level 1 is no longer the last unlocked level.
			AppMain.update_hs(60, 1);
			AppMain.update_hs(60, 1);
			Assert.Equal("60,0", File.ReadAllText(Best));
			AppMain.update_hs(60, 2);
			Assert.Equal("60,60", File.ReadAllText(Best));
		}
	}
}
