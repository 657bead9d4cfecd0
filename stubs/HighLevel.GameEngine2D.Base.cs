// Stand-in for the PlayStation Mobile SDK's Sce.PlayStation.HighLevel.GameEngine2D.Base, written for this project.
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace Sce.PlayStation.HighLevel.GameEngine2D.Base
{
	public static class Math
	{
		/// <summary>Eases out: 1 - (1 - x)^p.</summary>
		public static float PowEaseOut(float x, float p)
		{
			return 1 - (float)System.Math.Pow(1 - x, p);
		}
	}

	public struct Vector2i
	{
		public int X;
		public int Y;

		public Vector2i(int x, int y)
		{
			X = x;
			Y = y;
		}
	}

	/// <summary>A quad's placement; S is its size, the unit square until set.</summary>
	public struct TRS
	{
		public Vector2 S;
	}

	public struct Bounds2
	{
		public Vector2 Min;
		public Vector2 Max;

		public Bounds2(Vector2 min, Vector2 max)
		{
			Min = min;
			Max = max;
		}
	}

	public class GraphicsContextAlpha
	{
		public GraphicsContext Context { get; private set; }

		public GraphicsContextAlpha(GraphicsContext context)
		{
			Context = context;
		}
	}
}
