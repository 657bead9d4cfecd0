/*
 * Builds a clipped score panel with five labels: a level heading in Label_0 and two rows of two
 * labels below it. InitializeWidget creates and styles the labels, places them with
 * SetWidgetLayout and calls UpdateLanguage. UpdateLanguage fills Label_1 and Label_3 from
 * UIStringTable and puts the fixed "60'" in Label_2. The two-argument constructor then writes the
 * time into Label_4 and the level into Label_0. UpdateLanguage never touches those two labels, so
 * calling it again keeps them.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.HighLevel.UI;

namespace RALRALOR
{
	public class Score : Panel
	{
		private Label Label_1;
		private Label Label_2;
		private Label Label_3;
		private Label Label_4;
		private Label Label_0;

		/// <summary>
		/// Holds the orientation that SetWidgetLayout last applied; the effect methods switch on
		/// this value.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation;

		private void InitializeWidget()
		{
			InitializeWidget(LayoutOrientation.Horizontal);
		}
		private void InitializeWidget(LayoutOrientation orientation)
		{
			Label_1 = new Label();
			Label_1.Name = "Label_1";

			Label_2 = new Label();
			Label_2.Name = "Label_2";

			Label_3 = new Label();
			Label_3.Name = "Label_3";

			Label_4 = new Label();
			Label_4.Name = "Label_4";

			Label_0 = new Label();
			Label_0.Name = "Label_0";

			// The green background has alpha of about 0.1, and Clip keeps the children drawn
			// inside the panel bounds.
			this.BackgroundColor = new UIColor( 0.2784314f, 0.44313726f, 0.0f, 0.09803922f );
			this.Clip = true;
			this.AddChildLast( Label_1 );
			this.AddChildLast( Label_2 );
			this.AddChildLast( Label_3 );
			this.AddChildLast( Label_4 );
			this.AddChildLast( Label_0 );

			Label_1.TextColor = new UIColor( 0.2784314f, 0.44313726f, 0.0f, 1.0f );
			Label_1.Font = new UIFont( FontAlias.System, 25, FontStyle.Bold );
			Label_1.LineBreak = LineBreak.Character;

			Label_2.TextColor = new UIColor( 0.2784314f, 0.44313726f, 0.0f, 1.0f );
			Label_2.Font = new UIFont( FontAlias.System, 25, FontStyle.Bold );
			Label_2.LineBreak = LineBreak.Character;

			Label_3.TextColor = new UIColor( 0.2784314f, 0.44313726f, 0.0f, 1.0f );
			Label_3.Font = new UIFont( FontAlias.System, 25, FontStyle.Bold | FontStyle.Italic );
			Label_3.LineBreak = LineBreak.Character;

			Label_4.TextColor = new UIColor( 0.2784314f, 0.44313726f, 0.0f, 1.0f );
			Label_4.Font = new UIFont( FontAlias.System, 25, FontStyle.Regular );
			Label_4.LineBreak = LineBreak.Character;

			Label_0.TextColor = new UIColor( 0.95686275f, 0.4f, 0.13333334f, 1.0f );
			Label_0.Font = new UIFont( FontAlias.System, 30, FontStyle.Regular );
			Label_0.LineBreak = LineBreak.Character;
			// Only the heading label gets a shadow: half-opaque black, offset 2 pixels right and 2
			// down.
			Label_0.TextShadow = new TextShadowSettings{Color = new UIColor( 0.0f, 0.0f, 0.0f, 0.49803922f ), HorizontalOffset = 2, VerticalOffset = 2};

			// The labels have to exist before they are positioned, and then UpdateLanguage sets
			// the translated texts.
			SetWidgetLayout( orientation );
			UpdateLanguage();
		}

		public void SetWidgetLayout( LayoutOrientation orientation )
		{
			switch( orientation )
			{
			case LayoutOrientation.Vertical:
				// In vertical layout the panel is 400×700, with columns at x 15 and 176 and rows
				// at y 25 and 100 under the heading at y 0.
				this.SetSize( 400, 700 );
				this.Anchors = Anchors.None;
				Label_1.SetPosition( 15, 25 );
				Label_1.SetSize( 214, 36 );
				Label_1.Anchors = Anchors.None;
				Label_1.Visible = true;
				Label_2.SetPosition( 176, 25 );
				Label_2.SetSize( 214, 36 );
				Label_2.Anchors = Anchors.None;
				Label_2.Visible = true;
				Label_3.SetPosition( 15, 100 );
				Label_3.SetSize( 214, 36 );
				Label_3.Anchors = Anchors.None;
				Label_3.Visible = true;
				Label_4.SetPosition( 176, 100 );
				Label_4.SetSize( 214, 36 );
				Label_4.Anchors = Anchors.None;
				Label_4.Visible = true;
				Label_0.SetPosition( 15, 0 );
				Label_0.SetSize( 214, 36 );
				Label_0.Anchors = Anchors.None;
				Label_0.Visible = true;
				break;
			default:
				// In horizontal layout the panel is 400×150, with the heading at y 0, rows at y 44
				// and 98, and columns at x 15 and 200.
				this.SetSize( 400, 150 );
				this.Anchors = Anchors.None;
				Label_1.SetPosition( 15, 44 );
				Label_1.SetSize( 165, 34 );
				Label_1.Anchors = Anchors.None;
				Label_1.Visible = true;
				Label_2.SetPosition( 200, 44 );
				Label_2.SetSize( 161, 36 );
				Label_2.Anchors = Anchors.None;
				Label_2.Visible = true;
				Label_3.SetPosition( 15, 98 );
				Label_3.SetSize( 165, 36 );
				Label_3.Anchors = Anchors.None;
				Label_3.Visible = true;
				Label_4.SetPosition( 200, 98 );
				Label_4.SetSize( 162, 36 );
				Label_4.Anchors = Anchors.None;
				Label_4.Visible = true;
				Label_0.SetPosition( 15, 0 );
				Label_0.SetSize( 214, 36 );
				Label_0.Anchors = Anchors.None;
				Label_0.Visible = true;
				break;
			}
			_currentLayoutOrientation = orientation;
		}

		public void UpdateLanguage()
		{
			// Label_1 and Label_3 follow the current language through the string table. Label_4
			// and Label_0 are not set here, so the parameterless constructor leaves them at the
			// Label default.
			Label_1.Text = UIStringTable.Get(UIStringID.ID_SCL1);
			Label_2.Text = "60'";
			Label_3.Text = UIStringTable.Get(UIStringID.ID_SCL3);
		}

		public void InitializeDefaultEffect()
		{
			switch( _currentLayoutOrientation )
			{
			case LayoutOrientation.Vertical:
				break;
			}
		}

		public void StartDefaultEffect()
		{
			switch( _currentLayoutOrientation )
			{
			case LayoutOrientation.Vertical:
				break;
			}
		}
		public Score()
		{
			InitializeWidget();
		}
		
		/// <summary>
		/// InitializeWidget runs first so that these texts are set after it. For example, ("42", 3)
		/// shows "42'" and "Level: 3".
		/// </summary>
		public Score (string time, int level) {
			InitializeWidget();
			Label_4.Text = time+"'";
			Label_0.Text = "Level: "+level;
		}
	}
}
