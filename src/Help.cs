/*
 * Builds the help screen of the UI toolkit: a full-screen picture, a back image and six labels
 * that form three heading and body pairs. The constructor creates the widgets, sets their look,
 * places them with SetWidgetLayout for the 960 by 544 horizontal design, and fills their text from
 * UIStringTable through UpdateLanguage. Just before the scene shows, onShowing hides the back
 * image and the three headings. Once it is shown, onShown brings them in with one slide and three
 * fades. Both handlers branch on the orientation last laid out, though their two branches do the
 * same thing.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.UI;

namespace RALRALOR
{
	public class Help : Scene
	{
		public Help()
		{
			// Every widget is created and laid out here, so all fields are set before the scene
			// can be shown.
			InitializeWidget();
		}

	private Sce.PlayStation.HighLevel.UI.ImageBox ImageBox_1;

	private Sce.PlayStation.HighLevel.UI.ImageBox back;

	private Sce.PlayStation.HighLevel.UI.Label Label_1;

	private Sce.PlayStation.HighLevel.UI.Label Label_2;

	private Sce.PlayStation.HighLevel.UI.Label Label_3;

	private Sce.PlayStation.HighLevel.UI.Label Label_4;

	private Sce.PlayStation.HighLevel.UI.Label Label_5;

	private Sce.PlayStation.HighLevel.UI.Label Label_6;

	/// <summary>
	/// Set by SetWidgetLayout; the Showing and Shown handlers read it to choose their branch.
	/// </summary>
	private LayoutOrientation _currentLayoutOrientation;

		private void InitializeWidget()
		{
			// Horizontal falls into the default branch of each switch, which is the 960 by 544
			// design.
			InitializeWidget(LayoutOrientation.Horizontal);
		}

		private void InitializeWidget(LayoutOrientation orientation)
		{
		ImageBox_1 = new global::Sce.PlayStation.HighLevel.UI.ImageBox();
		ImageBox_1.Name = "ImageBox_1";

		back = new global::Sce.PlayStation.HighLevel.UI.ImageBox();
		back.Name = "back";


		Label_1 = new global::Sce.PlayStation.HighLevel.UI.Label();
		Label_1.Name = "Label_1";

		Label_2 = new global::Sce.PlayStation.HighLevel.UI.Label();
		Label_2.Name = "Label_2";

		Label_3 = new global::Sce.PlayStation.HighLevel.UI.Label();
		Label_3.Name = "Label_3";

		Label_4 = new global::Sce.PlayStation.HighLevel.UI.Label();
		Label_4.Name = "Label_4";

		Label_5 = new global::Sce.PlayStation.HighLevel.UI.Label();
		Label_5.Name = "Label_5";

		Label_6 = new global::Sce.PlayStation.HighLevel.UI.Label();
		Label_6.Name = "Label_6";



		// Children added later are drawn over earlier ones, so the picture in ImageBox_1 lies at
		// the bottom and the labels sit over it.
		RootWidget.AddChildLast(ImageBox_1);
		RootWidget.AddChildLast(back);
		RootWidget.AddChildLast(Label_1);
		RootWidget.AddChildLast(Label_2);
		RootWidget.AddChildLast(Label_3);
		RootWidget.AddChildLast(Label_4);
		RootWidget.AddChildLast(Label_5);
		RootWidget.AddChildLast(Label_6);

		// onShowing and onShown work as a pair: the first hides what the second animates in.
		this.Showing += new System.EventHandler(this.onShowing);



		this.Shown += new System.EventHandler(this.onShown);


		ImageBox_1.Image = new ImageAsset ("/Application/assets/textures/help-back.png");


		back.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/textures/back.png");
		// Stretch fits the image to the widget's own size, 121 by 110 in the horizontal layout,
		// whatever the image's pixel size.
		back.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.Stretch;


		// Label_1, Label_3 and Label_5 are the headings and share one color and a bold 30-point
		// font. Label_2, Label_4 and Label_6 are the bodies, with another color and a regular
		// 20-point font, aligned to the top so long text starts at the label's upper edge.
		Label_1.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(0.95686275f, 0.4f, 0.13333334f, 1.0f);
		Label_1.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 30, Sce.PlayStation.Core.Imaging.FontStyle.Bold);
		Label_1.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;


		Label_2.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(0.2784314f, 0.44313726f, 0.0f, 1.0f);
		Label_2.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 20, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
		Label_2.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
		Label_2.VerticalAlignment = global::Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;


		Label_3.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(0.95686275f, 0.4f, 0.13333334f, 1.0f);
		Label_3.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 30, Sce.PlayStation.Core.Imaging.FontStyle.Bold);
		Label_3.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;


		Label_4.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(0.2784314f, 0.44313726f, 0.0f, 1.0f);
		Label_4.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 20, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
		Label_4.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
		Label_4.VerticalAlignment = global::Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;


		Label_5.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(0.95686275f, 0.4f, 0.13333334f, 1.0f);
		Label_5.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 30, Sce.PlayStation.Core.Imaging.FontStyle.Bold);
		Label_5.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;


		Label_6.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(0.2784314f, 0.44313726f, 0.0f, 1.0f);
		Label_6.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 20, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
		// Label_6 gets the longest text; whatever still does not fit its 828 by 178 box is trimmed
		// at a character.
		Label_6.TextTrimming = Sce.PlayStation.HighLevel.UI.TextTrimming.Character;
		Label_6.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
		Label_6.VerticalAlignment = global::Sce.PlayStation.HighLevel.UI.VerticalAlignment.Top;


			SetWidgetLayout(orientation);
			// Labels hold copies of the strings, so this must be called again after
			// UIStringTable.UILanguage changes before the new language shows.
			UpdateLanguage();
		}

		/// <summary>
		/// Sets the design size and each widget's position, size, anchors and visibility; any
		/// orientation other than Vertical gets the horizontal layout.
		/// </summary>
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			switch (orientation) {

			case LayoutOrientation.Vertical:
			// The vertical design swaps width and height to 544 by 960.
			this.DesignWidth = 544;
			this.DesignHeight = 960;


			ImageBox_1.SetPosition(312f, 120f);
			ImageBox_1.SetSize(200f, 200f);
			ImageBox_1.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			ImageBox_1.Visible = true;




			back.SetPosition(747f, 0f);
			back.SetSize(200f, 200f);
			back.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			back.Visible = true;




			Label_1.SetPosition(-34f, 38f);
			Label_1.SetSize(214f, 36f);
			Label_1.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			Label_1.Visible = true;


			Label_2.SetPosition(-35f, 91f);
			Label_2.SetSize(214f, 36f);
			Label_2.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			Label_2.Visible = true;


			Label_3.SetPosition(0f, 183f);
			Label_3.SetSize(214f, 36f);
			Label_3.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			Label_3.Visible = true;


			Label_4.SetPosition(79f, 311f);
			Label_4.SetSize(214f, 36f);
			Label_4.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			Label_4.Visible = true;


			Label_5.SetPosition(28f, 336f);
			Label_5.SetSize(214f, 36f);
			Label_5.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			Label_5.Visible = true;


			Label_6.SetPosition(28f, 422f);
			Label_6.SetSize(214f, 36f);
			Label_6.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			Label_6.Visible = true;

				break;

			default:
			// The UI toolkit measures y downward from the top, so the pairs run from Label_5 and
			// Label_6 at the top (y 37 and 72), through Label_1 and Label_2 (264 and 300), to
			// Label_3 and Label_4 at the bottom (408 and 444).
			this.DesignWidth = 960;
			this.DesignHeight = 544;


			ImageBox_1.SetPosition(0f, 0f);
			// The picture covers the whole design area.
			ImageBox_1.SetSize(959f, 544f);
			ImageBox_1.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			ImageBox_1.Visible = true;




			// Top right corner: x 838 plus width 121 ends at 959, the right edge of the picture.
			back.SetPosition(838f, 0f);
			back.SetSize(121f, 110f);
			back.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			back.Visible = true;




			Label_1.SetPosition(28f, 264f);
			Label_1.SetSize(214f, 36f);
			Label_1.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			Label_1.Visible = true;


			Label_2.SetPosition(28f, 300f);
			// Bodies are 828 wide and tall enough for several lines, while headings keep 214 by
			// 36.
			Label_2.SetSize(828f, 81f);
			Label_2.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			Label_2.Visible = true;


			Label_3.SetPosition(28f, 408f);
			Label_3.SetSize(214f, 36f);
			Label_3.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			Label_3.Visible = true;


			Label_4.SetPosition(28f, 444f);
			Label_4.SetSize(828f, 89f);
			Label_4.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			Label_4.Visible = true;


			Label_5.SetPosition(28f, 37f);
			Label_5.SetSize(214f, 36f);
			Label_5.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			Label_5.Visible = true;


			Label_6.SetPosition(28f, 72f);
			Label_6.SetSize(828f, 178f);
			Label_6.Anchors = global::Sce.PlayStation.HighLevel.UI.Anchors.None;
			Label_6.Visible = true;

				break;

			}
			// Remembered so the show handlers lay their effects out for the same orientation.
			_currentLayoutOrientation = orientation;
		}

		/// <summary>
		/// Each label copies its string from the current language's table at the time of the call.
		/// </summary>
		public void UpdateLanguage()
		{
			Label_1.Text = UIStringTable.Get(UIStringID.ID_HU1);
			Label_2.Text = UIStringTable.Get(UIStringID.ID_HT1);
			Label_3.Text = UIStringTable.Get(UIStringID.ID_HU2);
			Label_4.Text = UIStringTable.Get(UIStringID.ID_HT2);
			Label_5.Text = UIStringTable.Get(UIStringID.ID_HU3);
			Label_6.Text = UIStringTable.Get(UIStringID.ID_HT3);
		}

	    /// <summary>
	    /// Hides the widgets that onShown animates, so they arrive through the effects instead of
	    /// showing from the first frame. The body labels are not hidden and appear at once.
	    /// </summary>
	    private void onShowing(object sender, System.EventArgs e)
		{
			switch (_currentLayoutOrientation) {

			case LayoutOrientation.Vertical:
			this.back.Visible = false;
			this.Label_1.Visible = false;
			this.Label_3.Visible = false;
			this.Label_5.Visible = false;
				break;

			default:
			this.back.Visible = false;
			this.Label_1.Visible = false;
			this.Label_3.Visible = false;
			this.Label_5.Visible = false;
				break;

			}
		}

		/// <summary>
		/// Each effect is started without waiting for the others, so the back image slides in with
		/// direction Left while the three headings fade in together.
		/// </summary>
		private void onShown(object sender, System.EventArgs e)
		{
			switch (_currentLayoutOrientation) {

			case LayoutOrientation.Vertical:
			{
			var back_Animation = new Sce.PlayStation.HighLevel.UI.SlideInEffect();
			back_Animation.Widget = back;
			back_Animation.MoveDirection = FourWayDirection.Left;
			back_Animation.Start();
			var Label_1_Animation = new Sce.PlayStation.HighLevel.UI.FadeInEffect();
			Label_1_Animation.Widget = Label_1;
			Label_1_Animation.Start();
			var Label_3_Animation = new Sce.PlayStation.HighLevel.UI.FadeInEffect();
			Label_3_Animation.Widget = Label_3;
			Label_3_Animation.Start();
			var Label_5_Animation = new Sce.PlayStation.HighLevel.UI.FadeInEffect();
			Label_5_Animation.Widget = Label_5;
			Label_5_Animation.Start();
			}
				break;

			default:
			{
			var back_Animation = new Sce.PlayStation.HighLevel.UI.SlideInEffect();
			back_Animation.Widget = back;
			back_Animation.MoveDirection = FourWayDirection.Left;
			back_Animation.Start();
			var Label_1_Animation = new Sce.PlayStation.HighLevel.UI.FadeInEffect();
			Label_1_Animation.Widget = Label_1;
			Label_1_Animation.Start();
			var Label_3_Animation = new Sce.PlayStation.HighLevel.UI.FadeInEffect();
			Label_3_Animation.Widget = Label_3;
			Label_3_Animation.Start();
			var Label_5_Animation = new Sce.PlayStation.HighLevel.UI.FadeInEffect();
			Label_5_Animation.Widget = Label_5;
			Label_5_Animation.Start();
			}
				break;

			}
		}
	}
}
