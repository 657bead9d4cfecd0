// Stand-in for the PlayStation Mobile SDK's Sce.PlayStation.Core (the vector types), written for this project.
namespace Sce.PlayStation.Core
{
	/// <summary>
	/// This stub gives only these fields, a constructor and four operators; the SDK's Vector2 also
	/// has length, normalizing and other members.
	/// </summary>
	public struct Vector2
	{
		public float X;
		public float Y;

		public Vector2(float x, float y)
		{
			X = x;
			Y = y;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.X + b.X, a.Y + b.Y); }
		public static Vector2 operator *(Vector2 a, Vector2 b) { return new Vector2(a.X * b.X, a.Y * b.Y); }
		public static Vector2 operator *(Vector2 a, float f) { return new Vector2(a.X * f, a.Y * f); }
		public static Vector2 operator /(Vector2 a, float f) { return new Vector2(a.X / f, a.Y / f); }
	}

	public struct Vector3
	{
		public float X;
		public float Y;
		public float Z;

		public Vector3(float x, float y, float z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public Vector3(Vector2 xy, float z) : this(xy.X, xy.Y, z) { }

		public Vector2 Xy { get { return new Vector2(X, Y); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.X * f, a.Y * f, a.Z * f); }
		public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.X / f, a.Y / f, a.Z / f); }
	}

	public struct Vector4
	{
		public float X;
		public float Y;
		public float Z;
		public float W;

		public Vector4(float x, float y, float z, float w)
		{
			X = x;
			Y = y;
			Z = z;
			W = w;
		}
	}
}
