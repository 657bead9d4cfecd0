/*
 * Builds one transparent store row out of a check box, three text labels and an image box. The
 * constructor calls InitializeWidget, which creates and styles the children, places them with
 * SetWidgetLayout (horizontal unless told otherwise) and gives the labels placeholder text through
 * UpdateLanguage. Callers then fill the row through the Item* properties. Those properties read
 * and write the check state and label texts directly, and ItemImage swaps the picture for one
 * chosen by name. Creator returns a row with no check handler, while the constructor can attach
 * one to CheckBox_1.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.HighLevel.UI;

namespace RALRALOR
{
	public class MyStoreItem : ListPanelItem
	{
		private CheckBox CheckBox_1;
		private Label Label_3;
		private Label Label_4;
		private Label Label_5;
		private ImageBox ImageBox_1;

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
			CheckBox_1 = new CheckBox();
			CheckBox_1.Name = "CheckBox_1";

			Label_3 = new Label();
			Label_3.Name = "Label_3";

			Label_4 = new Label();
			Label_4.Name = "Label_4";

			Label_5 = new Label();
			Label_5.Name = "Label_5";

			ImageBox_1 = new ImageBox();
			ImageBox_1.Name = "ImageBox_1";

			// Alpha 0 makes the row's own background fully transparent, so whatever lies behind
			// the list shows through.
			this.BackgroundColor = new UIColor( 0.0f, 0.0f, 0.0f, 0.0f );
			this.AddChildLast( CheckBox_1 );
			this.AddChildLast( Label_3 );
			this.AddChildLast( Label_4 );
			this.AddChildLast( Label_5 );
			this.AddChildLast( ImageBox_1 );

			Label_3.TextColor = new UIColor( 0.95686275f, 0.4f, 0.13333334f, 1.0f );
			Label_3.Font = new UIFont( FontAlias.System, 25, FontStyle.Regular );
			Label_3.LineBreak = LineBreak.Word;

			Label_4.TextColor = new UIColor( 0.95686275f, 0.4f, 0.13333334f, 1.0f );
			Label_4.Font = new UIFont( FontAlias.System, 25, FontStyle.Regular );
			Label_4.LineBreak = LineBreak.Character;

			Label_5.TextColor = new UIColor( 0.96862745f, 0.44313726f, 0.0f, 1.0f );
			Label_5.Font = new UIFont( FontAlias.System, 25, FontStyle.Regular );
			Label_5.LineBreak = LineBreak.Character;

			// This image is only the default, and setting ItemImage replaces it.
			ImageBox_1.Image = new ImageAsset( "/Application/assets/textures/milchglas.png" );
			ImageBox_1.ImageScaleType = ImageScaleType.AspectOutside;

			// SetWidgetLayout must run after every child exists, because it positions each one;
			// UpdateLanguage runs last and resets the label texts.
			SetWidgetLayout( orientation );
			UpdateLanguage();
		}

		public void SetWidgetLayout( LayoutOrientation orientation )
		{
			switch( orientation )
			{
			case LayoutOrientation.Vertical:
				this.SetSize( 60, 800 );
				this.Anchors = Anchors.None;
				CheckBox_1.SetPosition( 9, 0 );
				CheckBox_1.SetSize( 56, 56 );
				// The check box is the only child anchored on height and width; every other child
				// has no anchors.
				CheckBox_1.Anchors = (Anchors.Height | Anchors.Width);
				CheckBox_1.Visible = true;
				Label_3.SetPosition( 413, 10 );
				Label_3.SetSize( 214, 36 );
				Label_3.Anchors = Anchors.None;
				Label_3.Visible = true;
				Label_4.SetPosition( 561, 10 );
				Label_4.SetSize( 214, 36 );
				Label_4.Anchors = Anchors.None;
				Label_4.Visible = true;
				Label_5.SetPosition( 603, 10 );
				Label_5.SetSize( 214, 36 );
				Label_5.Anchors = Anchors.None;
				Label_5.Visible = true;
				// The negative y lets the 200-tall image start above the row's top edge, so it
				// spans y -65 to 135.
				ImageBox_1.SetPosition( 32, -65 );
				ImageBox_1.SetSize( 200, 200 );
				ImageBox_1.Anchors = Anchors.None;
				ImageBox_1.Visible = true;
				break;
			default:
				// Horizontal rows are 800×60 and read left to right: check box x 9–65, image
				// 83–147, name 157–475, price 540–698, ticket 739–789.
				this.SetSize( 800, 60 );
				this.Anchors = Anchors.None;
				CheckBox_1.SetPosition( 9, 0 );
				CheckBox_1.SetSize( 56, 56 );
				CheckBox_1.Anchors = (Anchors.Height | Anchors.Width);
				CheckBox_1.Visible = true;
				Label_3.SetPosition( 157, 0 );
				Label_3.SetSize( 318, 60 );
				Label_3.Anchors = Anchors.None;
				Label_3.Visible = true;
				Label_4.SetPosition( 540, 12 );
				Label_4.SetSize( 158, 32 );
				Label_4.Anchors = Anchors.None;
				Label_4.Visible = true;
				Label_5.SetPosition( 739, 10 );
				Label_5.SetSize( 50, 36 );
				Label_5.Anchors = Anchors.None;
				Label_5.Visible = true;
				ImageBox_1.SetPosition( 83, 5 );
				ImageBox_1.SetSize( 64, 46 );
				ImageBox_1.Anchors = Anchors.None;
				ImageBox_1.Visible = true;
				break;
			}
			_currentLayoutOrientation = orientation;
		}

		public void UpdateLanguage()
		{
			// These are placeholders, so any text set before this call is lost; the Item*
			// properties overwrite them afterwards.
			Label_3.Text = "label";
			Label_4.Text = "label";
			Label_5.Text = "label";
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
		public static ListPanelItem Creator()
		{
			return ( new MyStoreItem() );
		}
		/// <summary>
		/// The handler can only be attached after InitializeWidget, since CheckBox_1 is created
		/// there; passing null adds no subscription.
		/// </summary>
		public MyStoreItem(EventHandler<TouchEventArgs> onCheck = null)
		{
			InitializeWidget();
			if( onCheck != null )
				CheckBox_1.CheckedChanged += onCheck;
		}
		
		/// <summary>
		/// Reads and writes CheckBox_1.Checked directly, and the row keeps no copy of it.
		/// </summary>
		public bool ItemCheck
		{
			get
			{
				return CheckBox_1.Checked;
			}
			set
			{
				CheckBox_1.Checked = value;
			}
		}
		
		public string ItemName
		{
			get
			{
				return Label_3.Text;
			}
			set
			{
				Label_3.Text = value;
			}
		}
		
		public string ItemPrice
		{
			get
			{
				return Label_4.Text;
			}
			set
			{
				Label_4.Text = value;
			}
		}
		
		public string ItemTicket
		{
			get
			{
				return Label_5.Text;
			}
			set
			{
				Label_5.Text = value;
			}
		}
		
		/// <summary>
		/// This property can only be written. The value is a file name without folder or extension,
		/// so "apple" loads "/Application/assets/textures/shop/apple.png".
		/// </summary>
		public string ItemImage
		{
			set
			{
				ImageBox_1.Image = new ImageAsset( "/Application/assets/textures/shop/"+value+".png" );
			}
		}
	}
}
