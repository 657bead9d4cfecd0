/*
 * Builds a title screen scene with a background image, three image boxes (play, help, psn),
 * several labels, a check box, a page panel and two tinted panels, each placed at fixed
 * coordinates for either a horizontal or a vertical design size. The constructor creates and
 * styles every widget, applies the layout, and then fills in the text. The orientation recorded by
 * the layout step decides which branch the Showing and Shown handlers take. Those handlers hide
 * the three image boxes before the scene appears and slide them in once it is shown. Callers must
 * run myCreate separately to hook up the page-flick sound and the popup-driven label text.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.UI;

namespace RALRALOR
{
	public class StartUp : Sce.PlayStation.HighLevel.UI.Scene
	{
		private ImageBox ImageBox_2;
		private ImageBox play;
		private ImageBox help;
		private ImageBox psn;
		private Label Label_3;
		private CheckBox CheckBox_1;
		private Label Label_6;
		public PagePanel PagePanel_1;
		private Panel Panel_1;
		private Label Label_1;
		public PopupList PopupList_1;
		private Label Label_4;
		private Panel Panel_2;
		private Label Label_2;

		/// <summary>
		/// Written only at the end of SetWidgetLayout and read by onShowing and onShown, so those
		/// handlers follow the most recently applied layout.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation;

		/// <summary>
		/// Static, so the last page index seen is shared by every StartUp instance and survives if
		/// the scene is built again. It starts at 0.
		/// </summary>
		private static int oldPageIndex;

		public StartUp ()
		{
			InitializeWidget ();
		}

		private void InitializeWidget ()
		{
			InitializeWidget (LayoutOrientation.Horizontal);
		}

		/// <summary>
		/// Every widget is created and named before any is added to a parent or styled, because the
		/// later steps refer to all of them. Label_1, PopupList_1 and Label_4 go into Panel_1 and
		/// Label_2 into Panel_2, not into the root, so their layout positions are relative to those
		/// panels.
		/// </summary>
		private void InitializeWidget (LayoutOrientation orientation)
		{
			ImageBox_2 = new ImageBox ();
			ImageBox_2.Name = "ImageBox_2";
			play = new ImageBox ();
			play.Name = "play";
			help = new ImageBox ();
			help.Name = "help";
			psn = new ImageBox ();
			psn.Name = "psn";
			Label_3 = new Label ();
			Label_3.Name = "Label_3";
			CheckBox_1 = new CheckBox ();
			CheckBox_1.Name = "CheckBox_1";
			Label_6 = new Label ();
			Label_6.Name = "Label_6";
			PagePanel_1 = new PagePanel ();
			PagePanel_1.Name = "PagePanel_1";
			Panel_1 = new Panel ();
			Panel_1.Name = "Panel_1";
			Label_1 = new Label ();
			Label_1.Name = "Label_1";
			PopupList_1 = new PopupList ();
			PopupList_1.Name = "PopupList_1";
			Label_4 = new Label ();
			Label_4.Name = "Label_4";
			Panel_2 = new Panel ();
			Panel_2.Name = "Panel_2";
			Label_2 = new Label ();
			Label_2.Name = "Label_2";

			// StartUp
			this.RootWidget.AddChildLast (ImageBox_2);
			this.RootWidget.AddChildLast (play);
			this.RootWidget.AddChildLast (help);
			this.RootWidget.AddChildLast (psn);
			this.RootWidget.AddChildLast (Label_3);
			this.RootWidget.AddChildLast (CheckBox_1);
			this.RootWidget.AddChildLast (Label_6);
			this.RootWidget.AddChildLast (PagePanel_1);
			this.RootWidget.AddChildLast (Panel_1);
			this.RootWidget.AddChildLast (Panel_2);
			// The Showing and Shown handlers are attached here but only fire later, when the scene
			// is actually displayed.
			this.Transition = new CrossFadeTransition ();
			this.Showing += new EventHandler (onShowing);
			this.Shown += new EventHandler (onShown);

			// ImageBox_2
			ImageBox_2.Image = new ImageAsset ("/Application/assets/textures/startup.png");

			// play
			play.Image = new ImageAsset ("/Application/assets/textures/play.png");
			play.ImageScaleType = ImageScaleType.Stretch;

			// help
			help.Image = new ImageAsset ("/Application/assets/textures/help.png");
			help.ImageScaleType = ImageScaleType.Stretch;

			// psn
			psn.Image = new ImageAsset ("/Application/assets/textures/buy.png");
			psn.ImageScaleType = ImageScaleType.Stretch;

			// Label_3
			Label_3.TextColor = new UIColor (243f / 255f, 13f / 255f, 52f / 255f, 255f / 255f);
			Label_3.Font = new UIFont (FontAlias.System, 20, FontStyle.Regular);
			Label_3.LineBreak = LineBreak.Character;

			// CheckBox_1
			CheckBox_1.Checked = true;

			// Label_6
			Label_6.TextColor = new UIColor (244f / 255f, 102f / 255f, 34f / 255f, 255f / 255f);
			Label_6.Font = new UIFont (FontAlias.System, 25, FontStyle.Regular);
			Label_6.LineBreak = LineBreak.Character;

			// Panel_1
			Panel_1.BackgroundColor = new UIColor (71f / 255f, 113f / 255f, 0f / 255f, 25f / 255f);
			Panel_1.Clip = true;
			Panel_1.AddChildLast (Label_1);
			Panel_1.AddChildLast (PopupList_1);
			Panel_1.AddChildLast (Label_4);

			// Label_1
			Label_1.TextColor = new UIColor (244f / 255f, 102f / 255f, 34f / 255f, 255f / 255f);
			Label_1.Font = new UIFont (FontAlias.System, 30, FontStyle.Regular);
			Label_1.LineBreak = LineBreak.Character;
			// Half-transparent grey (alpha 127/255) offset 2 units right and 2 down, giving a drop
			// shadow under the text.
			Label_1.TextShadow = new TextShadowSettings () {
				Color = new UIColor (128f / 255f, 128f / 255f, 128f / 255f, 127f / 255f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f,
			};

			// PopupList_1
			PopupList_1.TextColor = new UIColor (243f / 255f, 197f / 255f, 13f / 255f, 255f / 255f);
			PopupList_1.Font = new UIFont (FontAlias.System, 25, FontStyle.Regular);
			PopupList_1.ListItemTextColor = new UIColor (243f / 255f, 197f / 255f, 13f / 255f, 255f / 255f);
			PopupList_1.ListItemFont = new UIFont (FontAlias.System, 25, FontStyle.Regular);
			PopupList_1.ListTitleTextColor = new UIColor (243f / 255f, 197f / 255f, 13f / 255f, 255f / 255f);
			PopupList_1.ListTitleFont = new UIFont (FontAlias.System, 25, FontStyle.Regular);

			// Label_4
			Label_4.TextColor = new UIColor (71f / 255f, 113f / 255f, 0f / 255f, 255f / 255f);
			Label_4.Font = new UIFont (FontAlias.System, 25, FontStyle.Regular);
			Label_4.LineBreak = LineBreak.Character;

			// Panel_2
			Panel_2.BackgroundColor = new UIColor (71f / 255f, 113f / 255f, 0f / 255f, 25f / 255f);
			Panel_2.Clip = true;
			Panel_2.AddChildLast (Label_2);

			// Label_2
			Label_2.TextColor = new UIColor (244f / 255f, 102f / 255f, 34f / 255f, 255f / 255f);
			Label_2.Font = new UIFont (FontAlias.System, 30, FontStyle.Regular);
			Label_2.LineBreak = LineBreak.Character;
			Label_2.TextShadow = new TextShadowSettings () {
				Color = new UIColor (128f / 255f, 128f / 255f, 128f / 255f, 127f / 255f),
				HorizontalOffset = 2f,
				VerticalOffset = 2f,
			};

			// Layout runs before UpdateLanguage and also stores the orientation that the show
			// handlers depend on.
			SetWidgetLayout (orientation);

			UpdateLanguage ();
		}

		/// <summary>
		/// Each branch sets the design size (544x960 vertical, 960x544 otherwise) and then the
		/// absolute position, size, anchors and visibility of every widget. Any value other than
		/// Vertical takes the horizontal branch.
		/// </summary>
		public void SetWidgetLayout (LayoutOrientation orientation)
		{
			switch (orientation) {
			case LayoutOrientation.Vertical:
				this.DesignWidth = 544;
				this.DesignHeight = 960;

				ImageBox_2.SetPosition (48, 132);
				ImageBox_2.SetSize (200, 200);
				ImageBox_2.Anchors = Anchors.None;
				ImageBox_2.Visible = true;

				play.SetPosition (791, 390);
				play.SetSize (200, 200);
				play.Anchors = Anchors.None;
				play.Visible = true;

				help.SetPosition (789, -45);
				help.SetSize (200, 200);
				help.Anchors = Anchors.None;
				help.Visible = true;

				psn.SetPosition (-46, 390);
				psn.SetSize (200, 200);
				psn.Anchors = Anchors.None;
				psn.Visible = true;

				Label_3.SetPosition (397, 316);
				Label_3.SetSize (214, 36);
				Label_3.Anchors = Anchors.None;
				Label_3.Visible = true;

				CheckBox_1.SetPosition (43, 487);
				CheckBox_1.SetSize (56, 56);
				CheckBox_1.Anchors = Anchors.Height | Anchors.Width;
				CheckBox_1.Visible = true;

				Label_6.SetPosition (132, 468);
				Label_6.SetSize (214, 36);
				Label_6.Anchors = Anchors.None;
				Label_6.Visible = true;

				PagePanel_1.SetPosition (212, 252);
				PagePanel_1.SetSize (100, 50);
				PagePanel_1.Anchors = Anchors.None;
				PagePanel_1.Visible = true;

				Panel_1.SetPosition (310, 396);
				Panel_1.SetSize (100, 100);
				Panel_1.Anchors = Anchors.None;
				Panel_1.Visible = true;

				Label_1.SetPosition (53, 370);
				Label_1.SetSize (214, 36);
				Label_1.Anchors = Anchors.None;
				Label_1.Visible = true;

				PopupList_1.SetPosition (-21, 445);
				PopupList_1.SetSize (360, 56);
				PopupList_1.Anchors = Anchors.Height;
				PopupList_1.Visible = true;

				Label_4.SetPosition (404, 307);
				Label_4.SetSize (214, 36);
				Label_4.Anchors = Anchors.None;
				Label_4.Visible = true;

				Panel_2.SetPosition (350, 24);
				Panel_2.SetSize (100, 100);
				Panel_2.Anchors = Anchors.None;
				Panel_2.Visible = true;

				Label_2.SetPosition (-33, 137);
				Label_2.SetSize (214, 36);
				Label_2.Anchors = Anchors.None;
				Label_2.Visible = true;

				break;

			default:
				this.DesignWidth = 960;
				this.DesignHeight = 544;

				ImageBox_2.SetPosition (0, 0);
				ImageBox_2.SetSize (957, 544);
				ImageBox_2.Anchors = Anchors.None;
				ImageBox_2.Visible = true;

				play.SetPosition (846, 440);
				play.SetSize (125, 110);
				play.Anchors = Anchors.None;
				play.Visible = true;

				help.SetPosition (853, -5);
				help.SetSize (125, 110);
				help.Anchors = Anchors.None;
				help.Visible = true;

				psn.SetPosition (-17, -5);
				psn.SetSize (125, 110);
				psn.Anchors = Anchors.None;
				psn.Visible = true;

				Label_3.SetPosition (143, 198);
				Label_3.SetSize (304, 36);
				Label_3.Anchors = Anchors.None;
				// Label_3 starts hidden in the horizontal layout. Other code can show it through
				// Label3V.
				Label_3.Visible = false;

				CheckBox_1.SetPosition (16, 467);
				CheckBox_1.SetSize (56, 56);
				CheckBox_1.Anchors = Anchors.Height | Anchors.Width;
				CheckBox_1.Visible = true;

				Label_6.SetPosition (82, 477);
				Label_6.SetSize (116, 36);
				Label_6.Anchors = Anchors.None;
				Label_6.Visible = true;

				PagePanel_1.SetPosition (470, 134);
				PagePanel_1.SetSize (344, 164);
				PagePanel_1.Anchors = Anchors.None;
				PagePanel_1.Visible = true;

				// Panel_1 at (143, 333) means its children sit at screen x 143, 470 and 667 for
				// Label_1, PopupList_1 and Label_4. Label_4 ends at 524 + 146 = 670, inside the
				// panel's 671 width, so Clip does not cut it.
				Panel_1.SetPosition (143, 333);
				Panel_1.SetSize (671, 64);
				Panel_1.Anchors = Anchors.None;
				Panel_1.Visible = true;

				Label_1.SetPosition (0, 14);
				Label_1.SetSize (318, 36);
				Label_1.Anchors = Anchors.None;
				Label_1.Visible = true;

				PopupList_1.SetPosition (327, 0);
				PopupList_1.SetSize (197, 64);
				PopupList_1.Anchors = Anchors.Height;
				PopupList_1.Visible = true;

				Label_4.SetPosition (524, 14);
				Label_4.SetSize (146, 36);
				Label_4.Anchors = Anchors.None;
				Label_4.Visible = true;

				Panel_2.SetPosition (128, 134);
				Panel_2.SetSize (333, 37);
				Panel_2.Anchors = Anchors.None;
				Panel_2.Visible = true;

				Label_2.SetPosition (0, 0);
				Label_2.SetSize (333, 37);
				Label_2.Anchors = Anchors.None;
				Label_2.Visible = true;

				break;
			}
			_currentLayoutOrientation = orientation;
		}

		/// <summary>
		/// Label_3, Label_1 and Label_2 take their text from UIStringTable, while Label_6 and
		/// Label_4 get fixed literals. The popup list is cleared and refilled with one empty item
		/// each call, so earlier items are dropped and index 0 is selected.
		/// </summary>
		public void UpdateLanguage ()
		{
			this.Title = "StartUp";

			Label_3.Text = UIStringTable.Get (UIStringID.ID_STL2);

			Label_6.Text = "Motion ";

			Label_1.Text = UIStringTable.Get (UIStringID.ID_STL1);

			PopupList_1.ListItems.Clear ();
			PopupList_1.ListItems.AddRange (new String[] {
				"",
			});
			PopupList_1.SelectedIndex = 0;

			Label_4.Text = "label";

			Label_2.Text = UIStringTable.Get (UIStringID.ID_STL0);
		}

		/// <summary>
		/// Both orientations hide the same three image boxes, so they start hidden for the slide-in
		/// effects started in onShown.
		/// </summary>
		private void onShowing (object sender, EventArgs e)
		{
			switch (_currentLayoutOrientation) {
			case LayoutOrientation.Vertical:
				play.Visible = false;
				help.Visible = false;
				psn.Visible = false;
				break;

			default:
				play.Visible = false;
				help.Visible = false;
				psn.Visible = false;
				break;
			}
		}

		/// <summary>
		/// play slides in moving up, help moving left and psn moving right. Each effect is started
		/// on its own without waiting, so all three run at the same time.
		/// </summary>
		private void onShown (object sender, EventArgs e)
		{
			switch (_currentLayoutOrientation) {
			case LayoutOrientation.Vertical:
				{
					var playEffect = new SlideInEffect ();
					playEffect.Widget = play;
					playEffect.MoveDirection = FourWayDirection.Up;
					playEffect.Start ();

					var helpEffect = new SlideInEffect ();
					helpEffect.Widget = help;
					helpEffect.MoveDirection = FourWayDirection.Left;
					helpEffect.Start ();

					var psnEffect = new SlideInEffect ();
					psnEffect.Widget = psn;
					psnEffect.MoveDirection = FourWayDirection.Right;
					psnEffect.Start ();
				}
				break;

			default:
				{
					var playEffect = new SlideInEffect ();
					playEffect.Widget = play;
					playEffect.MoveDirection = FourWayDirection.Up;
					playEffect.Start ();

					var helpEffect = new SlideInEffect ();
					helpEffect.Widget = help;
					helpEffect.MoveDirection = FourWayDirection.Left;
					helpEffect.Start ();

					var psnEffect = new SlideInEffect ();
					psnEffect.Widget = psn;
					psnEffect.MoveDirection = FourWayDirection.Right;
					psnEffect.Start ();
				}
				break;
			}
		}

		/// <summary>
		/// Pass-through to Label_3.Visible, letting other code override the visibility chosen by
		/// the layout.
		/// </summary>
		public bool Label3V {
			get {
				return this.Label_3.Visible;
			}
			set {
				this.Label_3.Visible = value;
			}
		}

		/// <summary>
		/// Pass-through to Label_4's text. adjust_label writes through this property.
		/// </summary>
		public string Label4Text
		{
			get {
				return Label_4.Text;
			}

			set {
				Label_4.Text = value;
			}
		}

		/// <summary>
		/// Mirrors CheckBox_1.Checked, which InitializeWidget sets to true.
		/// </summary>
		public bool MotionUse
		{
			get {
				return CheckBox_1.Checked;
			}
			set {
				CheckBox_1.Checked = value;
			}
		}

		/// <summary>
		/// Not called by the constructor, so callers must invoke it once after construction. Each
		/// call adds another flick detector and another SelectionChanged subscription.
		/// </summary>
		public void myCreate ()
		{
			FlickGestureDetector flickDetector = new FlickGestureDetector ();
			flickDetector.Direction = FlickDirection.Vertical;
			flickDetector.FlickDetected += (object sender, FlickEventArgs e) => {
				// Compares the panel's current page with the remembered index and plays the sound
				// only when they differ. For example, remembered 0 and current 1 plays once and
				// stores 1, and a later flick that leaves the page at 1 stays silent.
				if (PagePanel_1.CurrentPageIndex != oldPageIndex) {
					SoundSystem.PlayNoClobber ("/Application/assets/sounds/menu.wav");
					oldPageIndex = PagePanel_1.CurrentPageIndex;
				}
			};
			PagePanel_1.AddGestureDetector (flickDetector);

			PopupList_1.SelectionChanged += adjust_label;
			// Called directly with no arguments, so Label_4 shows the default text before any
			// selection is made.
			adjust_label ();
		}

		/// <summary>
		/// Both parameters default to null so the method can serve as the SelectionChanged handler
		/// and also be called bare. A bare call only writes the default text. An event call looks
		/// up a product by the selected item's text and formats its values, so mass 3 and bounce 2
		/// give "3M / 2E".
		/// </summary>
		private void adjust_label (object sender = null, PopupSelectionChangedEventArgs args = null)
		{
			if (sender == null && args == null) {
				Label4Text = "1M / 1E";
				return;
			}

			// Reads the selection from PopupList_1 itself rather than from args, using the
			// selected item's string as the lookup key.
			ShopEvt.MyProduct mp = ShopEvt.get_by_id (PopupList_1.ListItems [PopupList_1.SelectedIndex]);

			Label4Text = mp.mass +  "M / " + mp.bounce + "E";
		}

		/// <summary>
		/// Flips the check box through MotionUse, so each call toggles it between checked and
		/// unchecked.
		/// </summary>
		public void switch_motion()
		{
			MotionUse = !CheckBox_1.Checked;
		}
	}
}
