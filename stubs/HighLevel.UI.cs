// Stand-in for the PlayStation Mobile SDK's Sce.PlayStation.HighLevel.UI, written for this project. Widgets keep
// what is set on them and draw nothing; UISystem keeps the scene stack and shown dialogs, passes taps and drags to
// the widgets (see README), and its text screen lists the visible widgets in drawing order. Effects and transitions
// finish at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;

namespace Sce.PlayStation.HighLevel.UI
{
	public struct UIColor
	{
		public float R, G, B, A;

		public UIColor(float r, float g, float b, float a)
		{
			R = r;
			G = g;
			B = b;
			A = a;
		}
	}

	public class UIFont
	{
		/// <summary>
		/// The alias, size and style are dropped in this stub, so every UIFont is alike; the
		/// library's UIFont selects a font of that size and style for drawing text.
		/// </summary>
		public UIFont(FontAlias alias, int size, FontStyle style) { }
	}

	public class TextShadowSettings
	{
		public UIColor Color { get; set; }
		public float HorizontalOffset { get; set; }
		public float VerticalOffset { get; set; }
	}

	public enum LayoutOrientation { Horizontal, Vertical }
	[Flags] public enum Anchors { None = 0, Width = 1, Height = 2 }
	public enum LineBreak { Character, Word }
	public enum ImageScaleType { Stretch, AspectOutside }
	public enum FourWayDirection { Up, Left, Right }
	public enum FlickDirection { Horizontal, Vertical }
	public enum VerticalAlignment { Top }
	public enum TextTrimming { Character }
	public enum ScrollBarVisibility { Visible }

	/// <summary>The file must exist.</summary>
	public class ImageAsset
	{
		internal readonly string FileName;

		public ImageAsset(string filename)
		{
			if (!File.Exists(filename))
				throw new FileNotFoundException("no image file", filename);
			FileName = filename;
		}
	}

	public class TouchEventArgs : EventArgs { }
	public class DialogEventArgs : EventArgs { }
	public class FlickEventArgs : EventArgs { }
	public class PopupSelectionChangedEventArgs : EventArgs { }

	public class Widget
	{
		internal readonly List<Widget> children = new List<Widget>();
		private readonly List<FlickGestureDetector> detectors = new List<FlickGestureDetector>();

		public string Name { get; set; } = "";
		public float X { get; private set; }
		public float Y { get; private set; }
		public float Width { get; private set; }
		public float Height { get; private set; }
		public bool Visible { get; set; } = true;
		public Anchors Anchors { get; set; }
		public Widget Parent { get; private set; }

		public void SetPosition(float x, float y)
		{
			X = x;
			Y = y;
		}

		public void SetSize(float width, float height)
		{
			Width = width;
			Height = height;
		}

		public void AddChildLast(Widget child)
		{
			InsertChild(children.Count, child);
		}

		internal void InsertChild(int index, Widget child)
		{
			child.Parent = this;
			children.Insert(index, child);
		}

		public void AddGestureDetector(FlickGestureDetector detector)
		{
			detectors.Add(detector);
		}

		/// <summary>The children that are drawn and touched.</summary>
		internal virtual IEnumerable<Widget> Shown { get { return children; } }

		/// <summary>What the text screen shows of the widget, or null.</summary>
		internal virtual string Content { get { return null; } }

		/// <summary>Handles a tap on a Button, CheckBox or PopupList.</summary>
		internal virtual void Tap() { }

		/// <summary>The deepest visible widget at x, y (in the parent's space) that takes taps, or any when all is set.</summary>
		internal Widget Hit(float x, float y, bool all)
		{
			if (!Visible || x < X || y < Y || x >= X + Width || y >= Y + Height)
				return null;
			List<Widget> shown = new List<Widget>(Shown);
			for (int i = shown.Count - 1; i >= 0; --i) {
				Widget hit = shown[i].Hit(x - X, y - Y, all);
				if (hit != null)
					return hit;
			}
			return all || this is Button || this is CheckBox || this is PopupList ? this : null;
		}

		/// <summary>A drag from this widget: a page turn on a PagePanel, and a flick on the detectors that fit it.</summary>
		internal void Drag(float dx, float dy)
		{
			for (Widget w = this; w != null; w = w.Parent) {
				PagePanel pages = w as PagePanel;
				if (pages != null && System.Math.Abs(dx) > System.Math.Abs(dy))
					pages.CurrentPageIndex = System.Math.Clamp(pages.CurrentPageIndex + (dx < 0 ? 1 : -1), 0, System.Math.Max(0, pages.PageCount - 1));
				foreach (FlickGestureDetector d in w.detectors)
					if ((d.Direction == FlickDirection.Vertical) == (System.Math.Abs(dy) > System.Math.Abs(dx)) && d.FlickDetected != null)
						d.FlickDetected(w, new FlickEventArgs());
			}
		}

		internal void Describe(StringBuilder text)
		{
			if (!Visible)
				return;
			string content = Content;
			text.Append(GetType().Name).Append(Name == "" ? "" : " " + Name)
				.Append(content == null ? "" : ": " + content.Replace("\n", "\\n")).Append('\n');
			foreach (Widget child in Shown)
				child.Describe(text);
		}
	}

	public class Panel : Widget
	{
		public UIColor BackgroundColor { get; set; }
		public bool Clip { get; set; }
	}

	public class Label : Widget
	{
		public string Text { get; set; } = "";
		public UIColor TextColor { get; set; }
		public UIFont Font { get; set; }
		public LineBreak LineBreak { get; set; }
		public TextShadowSettings TextShadow { get; set; }
		public VerticalAlignment VerticalAlignment { get; set; }
		public TextTrimming TextTrimming { get; set; }

		internal override string Content { get { return Text; } }
	}

	public class ImageBox : Widget
	{
		public ImageAsset Image { get; set; }
		public ImageScaleType ImageScaleType { get; set; }

		internal override string Content { get { return Image == null ? "" : Image.FileName; } }
	}

	public class Button : Widget
	{
		public string Text { get; set; } = "";
		public UIColor TextColor { get; set; }
		public UIFont TextFont { get; set; }
		public UIColor BackgroundFilterColor { get; set; }
		public event EventHandler<TouchEventArgs> ButtonAction;

		internal override string Content { get { return Text; } }

		internal override void Tap()
		{
			if (ButtonAction != null)
				ButtonAction(this, new TouchEventArgs());
		}
	}

	public class CheckBox : Widget
	{
		public bool Checked { get; set; }
		public event EventHandler<TouchEventArgs> CheckedChanged;

		internal override string Content { get { return Checked ? "checked" : "unchecked"; } }

		internal override void Tap()
		{
			Checked = !Checked;
			if (CheckedChanged != null)
				CheckedChanged(this, new TouchEventArgs());
		}
	}

	/// <summary>A tap selects the next item (wrapping): the short form of opening the list and picking.</summary>
	public class PopupList : Widget
	{
		public List<string> ListItems { get; } = new List<string>();
		public int SelectedIndex { get; set; }
		public UIColor TextColor { get; set; }
		public UIFont Font { get; set; }
		public UIColor ListItemTextColor { get; set; }
		public UIFont ListItemFont { get; set; }
		public UIColor ListTitleTextColor { get; set; }
		public UIFont ListTitleFont { get; set; }
		public event EventHandler<PopupSelectionChangedEventArgs> SelectionChanged;

		internal override string Content
		{
			get { return SelectedIndex >= 0 && SelectedIndex < ListItems.Count ? ListItems[SelectedIndex] : ""; }
		}

		internal override void Tap()
		{
			if (ListItems.Count == 0)
				return;
			SelectedIndex = (SelectedIndex + 1) % ListItems.Count;
			if (SelectionChanged != null)
				SelectionChanged(this, new PopupSelectionChangedEventArgs());
		}
	}

	/// <summary>Shows one page at a time; a horizontal drag turns one page (left drag: next).</summary>
	public class PagePanel : Widget
	{
		public int CurrentPageIndex { get; set; }
		public int PageCount { get { return children.Count; } }

		public void AddPage(Widget page)
		{
			AddChildLast(page);
		}

		public void InsertPage(int index, Widget page)
		{
			InsertChild(index, page);
		}

		public void RemovePage(int index)
		{
			children.RemoveAt(index);
		}

		internal override IEnumerable<Widget> Shown
		{
			get { return CurrentPageIndex < children.Count ? children.GetRange(CurrentPageIndex, 1) : new List<Widget>(); }
		}

		internal override string Content { get { return "page " + (CurrentPageIndex + 1) + " of " + PageCount; } }
	}

	public class BusyIndicator : Widget
	{
		public BusyIndicator(bool autoStart) { }
	}

	public class ListPanelItem : Panel
	{
		public int Index { get; internal set; }
	}

	public delegate ListPanelItem ListItemCreator();
	public delegate void ListItemUpdater(ListPanelItem item);

	public class ListSection
	{
		internal ListPanel panel;
		private int itemCount;

		public ListSection(string title, int itemCount)
		{
			this.itemCount = itemCount;
		}

		public int ItemCount
		{
			get { return itemCount; }
			set {
				itemCount = value;
				if (panel != null)
					panel.UpdateItems();
			}
		}
	}

	public class ListSectionCollection : List<ListSection> { }

	/// <summary>Rows come from the creator, stacked from the top at their own height, then go through the updater.</summary>
	public class ListPanel : Widget
	{
		private ListItemCreator creator;
		private ListItemUpdater updater;
		private ListSectionCollection sections = new ListSectionCollection();

		public ScrollBarVisibility ScrollBarVisibility { get; set; }
		public bool ShowSection { get; set; }

		public ListSectionCollection Sections
		{
			get { return sections; }
			set {
				sections = value;
				foreach (ListSection section in sections)
					section.panel = this;
				UpdateItems();
			}
		}

		public void SetListItemCreator(ListItemCreator creator)
		{
			this.creator = creator;
		}

		public void SetListItemUpdater(ListItemUpdater updater)
		{
			this.updater = updater;
		}

		public void UpdateItems()
		{
			int count = 0;
			foreach (ListSection section in sections)
				count += section.ItemCount;
			children.Clear();
			float y = 0;
			for (int i = 0; i < count; ++i) {
				ListPanelItem item = creator();
				item.Index = i;
				item.SetPosition(0, y);
				y += item.Height;
				AddChildLast(item);
				if (updater != null)
					updater(item);
			}
		}
	}

	public class FlickGestureDetector
	{
		public FlickDirection Direction { get; set; }
		public EventHandler<FlickEventArgs> FlickDetected;
	}

	public class Effect
	{
		public Widget Widget { get; set; }

		public void Start()
		{
			Widget.Visible = true;
		}
	}

	public class SlideInEffect : Effect
	{
		public FourWayDirection MoveDirection { get; set; }
	}

	public class FadeInEffect : Effect { }
	public class BunjeeJumpEffect : Effect { }
	public class TiltDropEffect : Effect { }
	public class Transition { }
	public class CrossFadeTransition : Transition { }

	/// <summary>A modal panel: while shown it takes every tap.</summary>
	public class Dialog : Widget
	{
		public UIColor BackgroundFilterColor { get; set; }
		public Effect ShowEffect { get; set; }
		public Effect HideEffect { get; set; }
		public event EventHandler<DialogEventArgs> Hiding;

		/// <summary>
		/// Both arguments are ignored in this stub; in the library they give the dialog's
		/// background image and its nine-patch margins.
		/// </summary>
		public Dialog(ImageAsset backgroundImage, object backgroundNinePatchMargin) { }

		/// <summary>
		/// Adds the dialog at once without starting ShowEffect, and Hide likewise never starts
		/// HideEffect; the library's Dialog plays these effects when it is shown and hidden.
		/// </summary>
		public void Show()
		{
			UISystem.dialogs.Add(this);
		}

		public void Hide()
		{
			if (Hiding != null)
				Hiding(this, new DialogEventArgs());
			UISystem.dialogs.Remove(this);
		}
	}

	public class Scene
	{
		public Panel RootWidget { get; } = new Panel();
		public string Title { get; set; }
		public float DesignWidth { get; set; }
		public float DesignHeight { get; set; }
		public Transition Transition { get; set; }
		public event EventHandler Showing;
		public event EventHandler Shown;

		public Scene()
		{
			RootWidget.SetSize(GraphicsContext.ScreenWidth, GraphicsContext.ScreenHeight);
		}

		protected internal virtual void OnUpdate(float elapsedTime) { }

		internal void Show()
		{
			if (Showing != null)
				Showing(this, EventArgs.Empty);
			if (Shown != null)
				Shown(this, EventArgs.Empty);
		}
	}

	public static class UISystem
	{
		private static readonly List<Scene> scenes = new List<Scene>();
		internal static readonly List<Dialog> dialogs = new List<Dialog>();
		private static TouchData? down;

		public static Scene CurrentScene { get { return scenes.Count == 0 ? null : scenes[scenes.Count - 1]; } }

		public static void Initialize(GraphicsContext graphics)
		{
			scenes.Clear();
			dialogs.Clear();
			down = null;
		}

		public static void SetScene(Scene scene)
		{
			scenes.Clear();
			PushScene(scene);
		}

		public static void PushScene(Scene scene)
		{
			scenes.Add(scene);
			scene.Show();
		}

		public static void PopScene()
		{
			scenes.RemoveAt(scenes.Count - 1);
			if (CurrentScene != null)
				CurrentScene.Show();
		}

		/// <summary>Turns a touch released where it went down into a tap, any other into a drag; then updates the top scene.</summary>
		public static void Update(List<TouchData> touches)
		{
			foreach (TouchData touch in touches) {
				if (touch.Status == TouchStatus.Down) {
					down = touch;
				} else if (touch.Status == TouchStatus.Up && down != null) {
					float x = (down.Value.X + 0.5f) * GraphicsContext.ScreenWidth, y = (down.Value.Y + 0.5f) * GraphicsContext.ScreenHeight;
					float dx = (touch.X - down.Value.X) * GraphicsContext.ScreenWidth, dy = (touch.Y - down.Value.Y) * GraphicsContext.ScreenHeight;
					down = null;
					Widget top = dialogs.Count > 0 ? dialogs[dialogs.Count - 1] : CurrentScene == null ? null : CurrentScene.RootWidget;
					bool tap = dx * dx + dy * dy < 100;
					Widget hit = top == null ? null : top.Hit(x, y, !tap);
					if (hit != null && tap)
						hit.Tap();
					else if (hit != null && dialogs.Count == 0)
						hit.Drag(dx, dy);
				}
			}
			if (CurrentScene != null)
				CurrentScene.OnUpdate(1000f / 60);
		}

		public static void Render()
		{
			// Draws nothing in this stub: it only hands GraphicsContext the builder of the text
			// screen, where the library's Render draws the current scene and the shown dialogs.
			GraphicsContext.screen = Describe;
		}

		private static string Describe()
		{
			StringBuilder text = new StringBuilder("screen: " + (CurrentScene == null ? "none" : CurrentScene.GetType().Name) + "\n");
			if (CurrentScene != null)
				foreach (Widget w in CurrentScene.RootWidget.Shown)
					w.Describe(text);
			foreach (Dialog d in dialogs)
				d.Describe(text);
			return text.ToString();
		}
	}
}
