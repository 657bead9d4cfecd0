using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace RALRALOR
{
	/// <summary>
	/// A sprite node that shows one tile of a texture grid as BodySprite, with its own physics: forces over
	/// mass move it, and reflectInside bounces it off the edges of an area.
	/// </summary>
	public class ASprite : Node
	{
		/// <summary>
		/// The forces added for the next move_by_fv step.
		/// </summary>
		public class ForceVector
		{
			public Vector3 force;

			public void fa(Vector3 f)
			{
				force += f;
			}
		}

		/// <summary>
		/// Runs the tiles from..to-1 of BodySprite, the whole run taking the given seconds.
		/// </summary>
		private class TileAnimation : ActionBase
		{
			public int from;
			public int to;
			public float seconds;
			public bool loop;
			public float time;

			public override void Update(float dt)
			{
				time += dt;
				int step = (int)(time / seconds * (to - from));
				SpriteTile tile = (SpriteTile)Target;
				tile.TileIndex1D = from + (loop ? step % (to - from) : System.Math.Min(step, to - from - 1));
			}
		}

		public SpriteTile BodySprite;
		/// <summary>
		/// Local box, from 0,0 to the size in pixels.
		/// </summary>
		public Bounds2 bounds;
		public float bounce = 1;
		public ForceVector fv = new ForceVector();

		private Vector3 velocity;
		private float mass = 1;
		private Dictionary<string, TileAnimation> animations = new Dictionary<string, TileAnimation>();

		public ASprite(Texture2D texture, int columns, int rows)
		{
			TextureInfo info = new TextureInfo(texture, new Vector2i(columns, rows));
			BodySprite = new SpriteTile(info);
			bounds = new Bounds2(new Vector2(0, 0), info.TileSizeInPixels);
			BodySprite.Quad.S = bounds.Max;
			AddChild(BodySprite);
		}

		/// <summary>
		/// Multiplies the size, drawn and colliding.
		/// </summary>
		public void scale(float x, float y)
		{
			bounds.Max = bounds.Max * new Vector2(x, y);
			BodySprite.Quad.S = bounds.Max;
		}

		public void AddAnimation(string name, int from, int to, float seconds, bool loop)
		{
			animations[name] = new TileAnimation() { from = from, to = to, seconds = seconds, loop = loop };
		}

		public void SetAnimation(string name)
		{
			TileAnimation animation = animations[name];
			animation.time = 0;
			BodySprite.StopAllActions();
			BodySprite.TileIndex1D = animation.from;
			BodySprite.RunAction(animation);
		}

		public void set_mass(float m)
		{
			mass = m;
		}

		/// <summary>
		/// velocity += force / mass * dt, position += velocity * dt; the force is used up. Returns the new position.
		/// </summary>
		public Vector3 move_by_fv(float dt)
		{
			velocity += fv.force / mass * dt;
			fv.force = new Vector3(0, 0, 0);
			return new Vector3(Position, 0) + velocity * dt;
		}

		/// <summary>
		/// Keeps the box inside min..max. At an edge the box is put back and that velocity component reversed
		/// times the edge's factor: 0 left, 1 right, 2 bottom, 3 top. True when an edge was touched.
		/// </summary>
		public bool reflectInside(Vector2 min, Vector2 max, float[] factors)
		{
			Vector2 p = Position;
			bool touched = true;
			if (p.X + bounds.Min.X < min.X) {
				p.X = min.X - bounds.Min.X;
				velocity.X = -velocity.X * factors[0];
			} else if (p.X + bounds.Max.X > max.X) {
				p.X = max.X - bounds.Max.X;
				velocity.X = -velocity.X * factors[1];
			} else
				touched = false;
			if (p.Y + bounds.Min.Y < min.Y) {
				p.Y = min.Y - bounds.Min.Y;
				velocity.Y = -velocity.Y * factors[2];
				touched = true;
			} else if (p.Y + bounds.Max.Y > max.Y) {
				p.Y = max.Y - bounds.Max.Y;
				velocity.Y = -velocity.Y * factors[3];
				touched = true;
			}
			Position = p;
			return touched;
		}

		public bool isColliding(ASprite other)
		{
			Bounds2 a = world(), b = other.world();
			return a.Min.X < b.Max.X && b.Min.X < a.Max.X && a.Min.Y < b.Max.Y && b.Min.Y < a.Max.Y;
		}

		public bool isInside(Vector2 point)
		{
			Bounds2 a = world();
			return point.X >= a.Min.X && point.X <= a.Max.X && point.Y >= a.Min.Y && point.Y <= a.Max.Y;
		}

		private Bounds2 world()
		{
			return new Bounds2(Position + bounds.Min, Position + bounds.Max);
		}
	}
}
