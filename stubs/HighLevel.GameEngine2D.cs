// Stand-in for the PlayStation Mobile SDK's Sce.PlayStation.HighLevel.GameEngine2D, written for this project. Nodes
// keep what is set on them and draw nothing; the Director runs the scheduler and the actions with a frame's dt of
// 1/60 s, and its text screen lists the visible labels and sprite tiles (with their drawn size) in drawing order.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace Sce.PlayStation.HighLevel.GameEngine2D
{
	public delegate void DSchedulerFunc(float dt);
	public delegate float DTween(float t);

	/// <summary>An action runs every frame on its target node while the node's actions are not paused.</summary>
	public class ActionBase
	{
		public Node Target { get; internal set; }
		public bool IsRunning { get; internal set; }

		public virtual void Update(float dt) { }
	}

	public class Node
	{
		public List<Node> Children { get; } = new List<Node>();
		public Node Parent { get; private set; }
		public Vector2 Position { get; set; }
		public bool Visible { get; set; } = true;
		public bool ActionsPaused { get; set; }

		public void AddChild(Node child)
		{
			child.Parent = this;
			Children.Add(child);
		}

		public void RemoveChild(Node child, bool doCleanup)
		{
			if (!Children.Remove(child))
				return;
			child.Parent = null;
			if (doCleanup)
				child.Cleanup();
		}

		public void RemoveAllChildren(bool doCleanup)
		{
			foreach (Node child in Children.ToArray())
				RemoveChild(child, doCleanup);
		}

		/// <summary>Stops the actions and scheduled functions of this node and all below it.</summary>
		public void Cleanup()
		{
			StopAllActions();
			Scheduler.Instance.UnscheduleAll(this);
			foreach (Node child in Children)
				child.Cleanup();
		}

		public void RunAction(ActionBase action)
		{
			action.Target = this;
			action.IsRunning = true;
			Scheduler.Instance.actions.Add(action);
		}

		public void StopAllActions()
		{
			foreach (ActionBase a in Scheduler.Instance.actions)
				if (a.Target == this)
					a.IsRunning = false;
			Scheduler.Instance.actions.RemoveAll(a => a.Target == this);
		}

		/// <summary>What the text screen shows of the node at its world position, or null.</summary>
		internal virtual string Describe(Vector2 world) { return null; }

		internal void Describe(StringBuilder text, Vector2 origin)
		{
			if (!Visible)
				return;
			Vector2 world = origin + Position;
			string line = Describe(world);
			if (line != null)
				text.Append(line).Append('\n');
			foreach (Node child in Children)
				child.Describe(text, world);
		}
	}

	public class Camera2D
	{
		private Vector2 center;
		private float height;

		public void SetViewFromHeightAndCenter(float height, Vector2 center)
		{
			this.height = height;
			this.center = center;
		}

		/// <summary>Maps -1..1 on both axes (y up) to the view.</summary>
		public Vector2 NormalizedToWorld(Vector2 pos)
		{
			return center + pos * new Vector2(height * GraphicsContext.ScreenWidth / GraphicsContext.ScreenHeight / 2, height / 2);
		}
	}

	public class Scene : Node
	{
		public Camera2D Camera { get; } = new Camera2D();
	}

	public class TransitionScene : Scene
	{
		public Scene NextScene { get; private set; }
		public float Duration { get; set; }
		public DTween Tween { get; set; }

		public TransitionScene(Scene next_scene)
		{
			NextScene = next_scene;
		}
	}

	public class TransitionCrossFade : TransitionScene
	{
		public TransitionCrossFade(Scene next_scene) : base(next_scene) { }
	}

	public class Label : Node
	{
		public string Text { get; set; } = "";
		public float HeightScale { get; set; } = 1;
		public Vector4 Color { get; set; }
		public float CharWorldHeight { get { return 16 * HeightScale; } }

		internal override string Describe(Vector2 world) { return "Label: " + Text; }
	}

	public class TextureInfo
	{
		public Texture2D Texture { get; private set; }
		public Vector2i NumTiles { get; private set; }

		public TextureInfo(Texture2D texture, Vector2i num_tiles)
		{
			Texture = texture;
			NumTiles = num_tiles;
		}

		public Vector2 TileSizeInPixels
		{
			get { return new Vector2((float)Texture.Width / NumTiles.X, (float)Texture.Height / NumTiles.Y); }
		}
	}

	public class SpriteTile : Node
	{
		public TextureInfo TextureInfo { get; set; }
		public int TileIndex1D { get; set; }
		/// <summary>Drawn as this quad.</summary>
		public TRS Quad = new TRS() { S = new Vector2(1, 1) };

		public SpriteTile(TextureInfo texture_info)
		{
			TextureInfo = texture_info;
		}

		internal override string Describe(Vector2 world)
		{
			return string.Format(CultureInfo.InvariantCulture, "SpriteTile: {0} tile {1} at {2:0.##}, {3:0.##} size {4:0.##} x {5:0.##}",
				TextureInfo.Texture.FileName, TileIndex1D, world.X, world.Y, Quad.S.X, Quad.S.Y);
		}
	}

	/// <summary>Runs the scheduled functions, and the actions, once a frame; removing or adding from inside one is safe.</summary>
	public class Scheduler
	{
		private class Entry
		{
			public Node target;
			public DSchedulerFunc func;
			public float interval;
			public double elapsed;
			public bool removed;
		}

		private readonly List<Entry> entries = new List<Entry>();
		internal readonly List<ActionBase> actions = new List<ActionBase>();

		public static Scheduler Instance { get; internal set; } = new Scheduler();

		public void Schedule(Node target, DSchedulerFunc func)
		{
			Schedule(target, func, 0);
		}

		/// <summary>With an interval, func runs once an interval, with the frame's dt.</summary>
		public void Schedule(Node target, DSchedulerFunc func, float interval)
		{
			entries.Add(new Entry() { target = target, func = func, interval = interval });
		}

		public void UnscheduleAll()
		{
			entries.ForEach(e => e.removed = true);
			entries.Clear();
		}

		public void UnscheduleAll(Node target)
		{
			foreach (Entry e in entries)
				if (e.target == target)
					e.removed = true;
			entries.RemoveAll(e => e.removed);
		}

		internal void Update(float dt)
		{
			foreach (Entry e in entries.ToArray()) {
				if (e.removed)
					continue;
				if (e.interval > 0) {
					e.elapsed += dt;
					if (e.elapsed < e.interval)
						continue;
					e.elapsed -= e.interval;
				}
				e.func(dt);
			}
			foreach (ActionBase a in actions.ToArray())
				if (a.IsRunning && !a.Target.ActionsPaused)
					a.Update(dt);
		}
	}

	public static class Input2
	{
		public class TouchData
		{
			public bool Down { get; internal set; }
			/// <summary>-1..1 on both axes, y up.</summary>
			public Vector2 Pos { get; internal set; }
		}

		public class ButtonState
		{
			public bool Down { get; internal set; }
		}

		public class GamePadData
		{
			public ButtonState Left { get; } = new ButtonState();
			public ButtonState Up { get; } = new ButtonState();
			public ButtonState Right { get; } = new ButtonState();
			public ButtonState Down { get; } = new ButtonState();
		}

		public static TouchData Touch00 { get; private set; } = new TouchData();
		public static GamePadData GamePad0 { get; } = new GamePadData();

		internal static void Refresh()
		{
			TouchData touch = new TouchData();
			foreach (Sce.PlayStation.Core.Input.TouchData t in Touch.GetData(0))
				if (t.Status == TouchStatus.Down || t.Status == TouchStatus.Move)
					touch = new TouchData() { Down = true, Pos = new Vector2(t.X * 2, -t.Y * 2) };
			Touch00 = touch;
			GamePadButtons held = GamePad.GetData(0).Buttons;
			GamePad0.Left.Down = (held & GamePadButtons.Left) != 0;
			GamePad0.Up.Down = (held & GamePadButtons.Up) != 0;
			GamePad0.Right.Down = (held & GamePadButtons.Right) != 0;
			GamePad0.Down.Down = (held & GamePadButtons.Down) != 0;
		}
	}

	public class Director
	{
		public static Director Instance { get; private set; }

		public GraphicsContextAlpha GL { get; private set; }
		public Scene CurrentScene { get; private set; }

		/// <summary>Starts a new director, with an empty scheduler.</summary>
		public static void Initialize(uint sprites_capacity, uint draw_helpers_capacity, GraphicsContext context)
		{
			// Both capacities are ignored here, while the SDK uses them to size its sprite and
			// draw-helper buffers.
			Instance = new Director() { GL = new GraphicsContextAlpha(context) };
			Scheduler.Instance = new Scheduler();
		}

		public void RunWithScene(Scene scene, bool manual_loop)
		{
			// manual_loop is ignored: this only sets the scene, whereas the SDK runs its own frame
			// loop inside this call when manual_loop is false.
			CurrentScene = scene;
		}

		/// <summary>A transition hands over its scene at once.</summary>
		public void ReplaceScene(Scene scene)
		{
			TransitionScene transition = scene as TransitionScene;
			CurrentScene = transition != null ? transition.NextScene : scene;
		}

		public void Update()
		{
			Input2.Refresh();
			Scheduler.Instance.Update(1 / 60.0f);
		}

		public void Render()
		{
			GraphicsContext.screen = () => {
				StringBuilder text = new StringBuilder("screen: " + CurrentScene.GetType().Name + "\n");
				foreach (Node child in CurrentScene.Children)
					child.Describe(text, CurrentScene.Position);
				return text.ToString();
			};
		}

		public void PostSwap() { }
	}
}
