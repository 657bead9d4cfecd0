// Stand-in for the PlayStation Mobile SDK's Sce.PlayStation.Core.Input, written for this project: the device's
// game pad, touch screen and motion sensor, fed each frame from the input lines that SystemEvents.CheckEvents takes.
using System;
using System.Collections.Generic;

namespace Sce.PlayStation.Core.Input
{
	[Flags]
	public enum GamePadButtons
	{
		Left = 1,
		Up = 2,
		Right = 4,
		Down = 8,
		Square = 16,
		Cross = 32,
		Circle = 64,
		Triangle = 128,
		L = 256,
		R = 512,
		Start = 1024,
		Select = 2048,
	}

	public struct GamePadData
	{
		/// <summary>Buttons held this frame.</summary>
		public GamePadButtons Buttons;
		/// <summary>Buttons held this frame and not the frame before.</summary>
		public GamePadButtons ButtonsDown;
		public float AnalogLeftX;
		public float AnalogLeftY;
	}

	public static class GamePad
	{
		internal static GamePadData data;

		public static GamePadData GetData(int deviceIndex)
		{
			return data;
		}

		internal static void SetFrame(GamePadButtons held)
		{
			data.ButtonsDown = held & ~data.Buttons;
			data.Buttons = held;
		}
	}

	public enum TouchStatus
	{
		None,
		Down,
		Up,
		Move,
	}

	/// <summary>X and Y run from -0.5 to 0.5 over the screen, origin at its centre, y down.</summary>
	public struct TouchData
	{
		public TouchStatus Status;
		public float X;
		public float Y;
	}

	public static class Touch
	{
		internal static List<TouchData> frame = new List<TouchData>();

		public static List<TouchData> GetData(int deviceIndex)
		{
			return new List<TouchData>(frame);
		}
	}

	public struct MotionData
	{
		public Vector3 Acceleration;
	}

	public static class Motion
	{
		internal static MotionData data;

		public static MotionData GetData(int deviceIndex)
		{
			return data;
		}
	}
}
