/*
 * Checks ASprite physics, edge reflection, box collision and tile animation, GALTATRA_Scene2D
 * layer routing and camera zoom, and SpriteTileContainer loading from a sprite list file. Every
 * sprite comes from Ball, which splits one sheet into 8 by 8 tiles, and the expected positions
 * below follow from the 64-pixel box that gives. Forces are queued through fv.fa and consumed by
 * move_by_fv, whose returned position the tests assign to Position themselves.
 */
using System.IO;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Xunit;

namespace RALRALOR.Tests
{
	public class SpriteTests
	{
		private const string Sheet = "/Application/assets/sprites/game.png";

		private static ASprite Ball()
		{
			return new ASprite(new Texture2D(Sheet, false), 8, 8);
		}

		[Fact]
		public void Forces_over_mass_move_the_sprite_and_are_used_up()
		{
			ASprite light = Ball(), heavy = Ball();
			heavy.set_mass(4);
			light.fv.fa(new Vector3(40, 0, 0));
			heavy.fv.fa(new Vector3(20, 0, 0));
			heavy.fv.fa(new Vector3(20, 0, 0));
			// Velocity grows by force over mass times the step, and the position by velocity times
			// the step: 40 / 1 * 0.5 = 20, then 20 * 0.5 = 10, which fits a default mass of 1. For
			// heavy, (20 + 20) / 4 * 0.5 * 0.5 = 2.5, so queued forces add up.
			Assert.Equal(10, light.move_by_fv(0.5f).X);
			Assert.Equal(2.5f, heavy.move_by_fv(0.5f).X);
			light.Position = new Vector2(10, 0);
			// No force is queued now, yet the velocity of 20 remains: 10 + 20 * 0.5 = 20. Forces
			// are cleared after a move, but velocity is kept.
			Assert.Equal(20, light.move_by_fv(0.5f).X);
		}

		[Fact]
		public void Each_edge_puts_the_box_back_and_reverses_its_velocity_times_its_factor()
		{
			// The cases show factors applied per edge in the order low x, high x, low y, high y.
			float[] factors = { 0.5f, 0.25f, 2, 0.125f };
			// start, push, back inside, moved the next step
			float[][] cases = {
				new float[] { 10, 0, -40, 0,   0, 0,   10, 0 },
				new float[] { 920, 0, 40, 0,   936, 0,   931, 0 },
				new float[] { 0, 10, 0, -40,   0, 0,   0, 40 },
				new float[] { 0, 470, 0, 40,   0, 480,   0, 477.5f },
			};
			foreach (float[] c in cases)
			{
				ASprite s = Ball();
				s.Position = new Vector2(c[0], c[1]);
				s.fv.fa(new Vector3(c[2], c[3], 0));
				s.Position = s.move_by_fv(1).Xy;
				Assert.True(s.reflectInside(new Vector2(0, 0), new Vector2(1000, 544), factors));
				Assert.Equal(new Vector2(c[4], c[5]), s.Position);
				// In the first case, 10 - 40 = -30 is put back at 0, and the velocity is reversed
				// to 40 * 0.5 = 20, which moves it 10 in a half step. In the second case, 960 goes
				// back to 1000 - 64 = 936, then moves by -40 * 0.25 * 0.5 = -5 to 931.
				Assert.Equal(new Vector2(c[6], c[7]), s.move_by_fv(0.5f).Xy);
			}

			ASprite inside = Ball();
			inside.Position = new Vector2(100, 100);
			// A box that touches no edge is left alone and reported as false.
			Assert.False(inside.reflectInside(new Vector2(0, 0), new Vector2(1000, 544), factors));
		}

		[Fact]
		public void Collisions_and_points_use_the_world_boxes()
		{
			ASprite a = Ball(), b = Ball();
			a.Position = new Vector2(100, 0);
			b.Position = new Vector2(163, 63);
			// Boxes span 64 pixels from their position, so a covers 100 to 164 and b at 163
			// overlaps it by one pixel. At 164 they only touch, which counts as no collision.
			Assert.True(a.isColliding(b));
			b.Position = new Vector2(164, 0);
			Assert.False(a.isColliding(b));
			b.scale(1, 1.5f);
			b.Position = new Vector2(40, 60);
			// Testing from the scaled sprite's side checks that its own world box is used; in x it
			// spans 40 to 104, reaching into a.
			Assert.True(b.isColliding(a));
			Assert.True(a.isInside(new Vector2(130, 30)));
			// 99 lies one pixel left of a's box.
			Assert.False(a.isInside(new Vector2(99, 30)));
		}

		[Fact]
		public void An_animation_runs_its_tiles_and_stops_while_actions_are_paused()
		{
			// The Director must exist before its Update can drive the sprite's tile action.
			Director.Initialize(500, 400, new GraphicsContext());
			ASprite s = Ball();
			s.AddAnimation("idl", 3, 6, 1.0f, true);
			s.SetAnimation("idl");
			Assert.Equal(3, s.BodySprite.TileIndex1D);
			// The animation runs tiles 3 to 6. It reaches 4 after 25 updates, paused updates leave
			// it there, and after 40 more it is back at 3, so the loop wraps.
			for (int i = 0; i < 25; ++i)
				Director.Instance.Update();
			Assert.Equal(4, s.BodySprite.TileIndex1D);
			s.BodySprite.ActionsPaused = true;
			for (int i = 0; i < 20; ++i)
				Director.Instance.Update();
			Assert.Equal(4, s.BodySprite.TileIndex1D);
			s.BodySprite.ActionsPaused = false;
			for (int i = 0; i < 40; ++i)
				Director.Instance.Update();
			Assert.Equal(3, s.BodySprite.TileIndex1D);
		}

		[Fact]
		public void Scene_layers_take_and_give_back_sprites_and_zoom_moves_the_camera()
		{
			GALTATRA_Scene2D scene = new GALTATRA_Scene2D(new float[] { 960, 544 });
			scene.Build();
			Node[] layers = { scene.Background, scene.World, scene.EffectsLayer, scene.Foreground, scene.Curtains, scene.Interface };
			string[] codes = { "b", "w", "e", "f", "c", "i" };
			// Layer codes b, w, e, f, c, i pick the layers in the order of the layers array.
			// Removing with an unknown code or another layer's code leaves the sprite where it is.
			for (int i = 0; i < codes.Length; ++i)
			{
				ASprite s = Ball(), other = Ball();
				scene.addChild("x", codes[i], ref s);
				scene.addChild("x", codes[(i + 1) % codes.Length], ref other);
				Assert.Contains(s, layers[i].Children);
				scene.remChild("z", ref s);
				scene.remChild(codes[(i + 1) % codes.Length], ref s);
				Assert.Contains(s, layers[i].Children);
				scene.remChild(codes[i], ref s);
				Assert.DoesNotContain(s, layers[i].Children);
				Assert.Contains(other, layers[(i + 1) % codes.Length].Children);
			}
			// reset empties both the scene's own children and those of its layers.
			scene.reset();
			Assert.Empty(scene.Children);
			Assert.Empty(scene.Foreground.Children);

			// zoom_in shrinks both view sizes, 960 - 20 = 940 and 544 - 20 = 524. The camera
			// centre lands at half of that, 470, 262, with the top edge at 524.
			scene.zoom_in(20);
			Assert.True(scene.is_zoom());
			Assert.Equal(new Vector2(470, 262), scene.Camera.NormalizedToWorld(new Vector2(0, 0)));
			Assert.Equal(524, scene.Camera.NormalizedToWorld(new Vector2(0, 1)).Y);
			scene.zoom_out(40);
			Assert.Equal(new float[] { 980, 564 }, scene.get_zoom());
			scene.zoom_reset();
			Assert.False(scene.is_zoom());
			Assert.Equal(new Vector2(480, 272), scene.Camera.NormalizedToWorld(new Vector2(0, 0)));
			// set_zoom keeps the caller's array, so zoom_in changes it in place from 100, 50 to
			// 90, 40, and the centre moves to 45, 20.
			float[] mine = { 100, 50 };
			scene.set_zoom(mine);
			scene.zoom_in(10);
			Assert.Equal(new float[] { 90, 40 }, mine);
			Assert.Same(mine, scene.get_zoom());
			Assert.Equal(new Vector2(45, 20), scene.Camera.NormalizedToWorld(new Vector2(0, 0)));
		}

		[Fact]
		public void A_sprite_list_file_makes_sprite_tiles_by_name()
		{
			string list = Path.GetTempFileName();
			// Each line holds a path, columns and rows, separated by commas with the surrounding
			// spaces trimmed. A blank line is tolerated, and a line with a single number registers
			// nothing.
			File.WriteAllText(list, " " + Sheet + " , 8 , 8 \n\n/Application/assets/sprites/dead.png,3\n");
			SpriteTileContainer.readFile(list);
			File.Delete(list);
			Assert.True(SpriteTileContainer.check(Sheet));
			Assert.Equal(8, SpriteTileContainer.getTex(Sheet).TextureInfo.NumTiles.X);
			Assert.Equal(8, SpriteTileContainer.getTex(Sheet).TextureInfo.NumTiles.Y);
			// Eight tiles of 64 pixels mean the sheet is 512 pixels wide.
			Assert.Equal(64, SpriteTileContainer.getTex(Sheet).TextureInfo.TileSizeInPixels.X);
			Assert.False(SpriteTileContainer.check("/Application/assets/sprites/dead.png"));
			Assert.Null(SpriteTileContainer.getTex("unknown"));
		}
	}
}
