/*
 * Builds and runs a store screen on the PlayStation Mobile UI toolkit: a full-screen background
 * image, four labels, a scrolling item list, a purchase button, a back image and a busy indicator.
 * The constructor creates and lays out the widgets, then hands list item creation, item updates
 * and the button press to the ShopEvt class. Callers size the list with SetItemCount and redraw it
 * with UpdateItems, and toggle the indicator through BusyV. On showing, the back image and list
 * are hidden and then brought in by slide and fade effects. Each frame also calls
 * ShopEvt.UpdateDialog.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Services;
using Sce.PlayStation.HighLevel.UI;
using Sce.PlayStation.Core.Imaging;

namespace RALRALOR
{
	/// <summary>
	/// 商店
	/// </summary>
	public class Shop : Scene
	{
		private Sce.PlayStation.HighLevel.UI.ImageBox ImageBox_1;
		private Sce.PlayStation.HighLevel.UI.Label Label_1;
		private Sce.PlayStation.HighLevel.UI.Label Label_3;
		private Sce.PlayStation.HighLevel.UI.Label Label_4;
		private Sce.PlayStation.HighLevel.UI.Label Label_5;
		private Sce.PlayStation.HighLevel.UI.ImageBox back;
		private Sce.PlayStation.HighLevel.UI.ListPanel ListPanel_1;
		private Sce.PlayStation.HighLevel.UI.Button Button_3;
		private Sce.PlayStation.HighLevel.UI.BusyIndicator BusyIndicator_1;
		
		/// <summary>
		/// Orientation last applied by SetWidgetLayout; onShowing and onShown branch on it, so it
		/// must be set before the scene is shown.
		/// </summary>
		private Sce.PlayStation.HighLevel.UI.LayoutOrientation _currentLayoutOrientation;
		
		
		#region Initialization
		/// <summary>
		/// Sets up initial properties for all the widgets.
		/// </summary>
		private void InitializeWidget()
		{
			// The parameterless overload always starts in the horizontal 960x544 layout.
			InitializeWidget(LayoutOrientation.Horizontal);
		}
		
		/// <summary>
		/// Creates every widget first, then adds them to RootWidget, styles them, positions them,
		/// and finally fills in their text, so each later step finds the fields already assigned.
		/// </summary>
		private void InitializeWidget(LayoutOrientation orientation)
		{
			ImageBox_1 = new Sce.PlayStation.HighLevel.UI.ImageBox();
			ImageBox_1.Name = "ImageBox_1";

			Label_1 = new Sce.PlayStation.HighLevel.UI.Label();
			Label_1.Name = "Label_1";

			Label_3 = new Sce.PlayStation.HighLevel.UI.Label();
			Label_3.Name = "Label_3";

			Label_4 = new Sce.PlayStation.HighLevel.UI.Label();
			Label_4.Name = "Label_4";

			Label_5 = new Sce.PlayStation.HighLevel.UI.Label();
			Label_5.Name = "Label_5";

			back = new Sce.PlayStation.HighLevel.UI.ImageBox();
			back.Name = "back";

			ListPanel_1 = new Sce.PlayStation.HighLevel.UI.ListPanel();
			ListPanel_1.Name = "ListPanel_1";

			Button_3 = new Sce.PlayStation.HighLevel.UI.Button();
			Button_3.Name = "Button_3";

			// The true argument is passed to the BusyIndicator constructor; visibility is set
			// later by SetWidgetLayout and BusyV.
			BusyIndicator_1 = new Sce.PlayStation.HighLevel.UI.BusyIndicator(true);
			BusyIndicator_1.Name = "BusyIndicator_1";

			// The order of these calls fixes the order of the children under RootWidget.
			RootWidget.AddChildLast(ImageBox_1);
			RootWidget.AddChildLast(Label_1);
			RootWidget.AddChildLast(Label_3);
			RootWidget.AddChildLast(Label_4);
			RootWidget.AddChildLast(Label_5);
			RootWidget.AddChildLast(back);
			RootWidget.AddChildLast(ListPanel_1);
			RootWidget.AddChildLast(Button_3);
			RootWidget.AddChildLast(BusyIndicator_1);
			
			// Hooks the scene's Showing and Shown events so the back image and list can be hidden
			// and then animated in each time the scene appears.
			Showing += onShowing;
			Shown += onShown;
			
			ImageBox_1.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/textures/shop-back.png");
			
			Label_1.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(0.95686275f, 0.400000006f, 0.133333340f, 1.00000000f);
			Label_1.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			Label_1.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;

			Label_3.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(0.95686275f, 0.400000006f, 0.133333340f, 1.00000000f);
			Label_3.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			Label_3.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;

			Label_4.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(0.95686275f, 0.400000006f, 0.133333340f, 1.00000000f);
			Label_4.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			Label_4.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;

			Label_5.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(0.95686275f, 0.400000006f, 0.133333340f, 1.00000000f);
			Label_5.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			Label_5.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;

			back.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/textures/back.png");
			back.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.Stretch;

			ListPanel_1.ScrollBarVisibility = Sce.PlayStation.HighLevel.UI.ScrollBarVisibility.Visible;
			ListPanel_1.ShowSection = false;
			// This creator is replaced by ShopEvt.OnCreateItem in the constructor, which runs
			// after InitializeWidget, so the later assignment is the one in effect.
			ListPanel_1.SetListItemCreator(MyStoreItem.Creator);

			Button_3.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(0.505882382f, 0.0274509806f, 0.0274509806f, 1.00000000f);
			Button_3.TextFont = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			Button_3.BackgroundFilterColor = new Sce.PlayStation.HighLevel.UI.UIColor(0.113725491f, 0.564705908f, 0.0549019612f, 1.00000000f);

			// Layout runs before UpdateLanguage, so labels are sized before their text is
			// assigned.
			SetWidgetLayout(orientation);
			UpdateLanguage();
		}

		/// <summary>
		/// Sets up properties for all the widgets that could be changed by layout orientation.
		/// </summary>
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			// Any orientation other than Vertical falls through to the horizontal design of
			// 960x544; Vertical swaps it to 544x960.
			switch( orientation ) {
			case LayoutOrientation.Horizontal:
			default:
				DesignWidth  = 960f;
				DesignHeight = 544f;
			
				ImageBox_1.SetPosition(0.00000f, 0.00000f);
				ImageBox_1.SetSize(961.000f, 544.000f);
				ImageBox_1.Anchors = Anchors.None;
				ImageBox_1.Visible = true;

				Label_1.SetPosition(23.0000f, 21.0000f);
				Label_1.SetSize(214.000f, 36.0000f);
				Label_1.Anchors = Anchors.None;
				Label_1.Visible = true;

				Label_3.SetPosition(182.000f, 86.0000f);
				Label_3.SetSize(92.0000f, 36.0000f);
				Label_3.Anchors = Anchors.None;
				Label_3.Visible = true;

				Label_4.SetPosition(575.000f, 86.0000f);
				Label_4.SetSize(148.000f, 36.0000f);
				Label_4.Anchors = Anchors.None;
				Label_4.Visible = true;

				Label_5.SetPosition(750.000f, 86.0000f);
				Label_5.SetSize(83.0000f, 36.0000f);
				Label_5.Anchors = Anchors.None;
				Label_5.Visible = true;

				back.SetPosition(835.000f, 0.00000f);
				back.SetSize(125.000f, 110.000f);
				back.Anchors = Anchors.None;
				back.Visible = true;

				ListPanel_1.SetPosition(23.0000f, 133.000f);
				ListPanel_1.SetSize(811.000f, 311.000f);
				ListPanel_1.Anchors = Anchors.None;
				ListPanel_1.Visible = true;

				Button_3.SetPosition(619.000f, 456.000f);
				Button_3.SetSize(214.000f, 56.0000f);
				Button_3.Anchors = Anchors.None;
				Button_3.Visible = true;

				BusyIndicator_1.SetPosition(34.0000f, 460.000f);
				BusyIndicator_1.SetSize(48.0000f, 48.0000f);
				// Unlike the other widgets, the busy indicator keeps fixed height and width
				// anchors, so its 48x48 size stays the same as the scene resizes.
				BusyIndicator_1.Anchors = Anchors.Height | Anchors.Width;
				BusyIndicator_1.Visible = true;
				break;
			
			case LayoutOrientation.Vertical:
				DesignWidth  = 544f;
				DesignHeight = 960f;
			
				ImageBox_1.SetPosition(346.000f, 110.000f);
				ImageBox_1.SetSize(200.000f, 200.000f);
				ImageBox_1.Anchors = Anchors.None;
				ImageBox_1.Visible = true;

				Label_1.SetPosition(-37.0000f, 29.0000f);
				Label_1.SetSize(214.000f, 36.0000f);
				Label_1.Anchors = Anchors.None;
				Label_1.Visible = true;

				Label_3.SetPosition(243.000f, 148.000f);
				Label_3.SetSize(214.000f, 36.0000f);
				Label_3.Anchors = Anchors.None;
				Label_3.Visible = true;

				Label_4.SetPosition(388.000f, 148.000f);
				Label_4.SetSize(214.000f, 36.0000f);
				Label_4.Anchors = Anchors.None;
				Label_4.Visible = true;

				Label_5.SetPosition(626.000f, 148.000f);
				Label_5.SetSize(214.000f, 36.0000f);
				Label_5.Anchors = Anchors.None;
				Label_5.Visible = true;

				back.SetPosition(776.000f, 0.00000f);
				back.SetSize(200.000f, 200.000f);
				back.Anchors = Anchors.None;
				back.Visible = true;

				ListPanel_1.SetPosition(-190.000f, 110.000f);
				ListPanel_1.SetSize(854.000f, 400.000f);
				ListPanel_1.Anchors = Anchors.None;
				ListPanel_1.Visible = true;

				Button_3.SetPosition(567.000f, 433.000f);
				Button_3.SetSize(214.000f, 56.0000f);
				Button_3.Anchors = Anchors.None;
				Button_3.Visible = true;

				BusyIndicator_1.SetPosition(52.0000f, 464.000f);
				BusyIndicator_1.SetSize(48.0000f, 48.0000f);
				BusyIndicator_1.Anchors = Anchors.Height | Anchors.Width;
				BusyIndicator_1.Visible = true;
				break;
			}
			
			// Stored only after every widget is placed, for the show handlers to read.
			_currentLayoutOrientation = orientation;
		}
		
		/// <summary>
		/// Updates the text for each widget using the localized application string data.
		/// </summary>
		public void UpdateLanguage()
		{
			// Each label's text is looked up by ID in UIStringTable, so calling this again after a
			// language change refreshes the screen.
			Label_1.Text = UIStringTable.Get(UIStringID.ID_SHL1);
			Label_3.Text = UIStringTable.Get(UIStringID.ID_SHL2);
			Label_4.Text = UIStringTable.Get(UIStringID.ID_SHL3);
			// This one label uses a literal, so it does not change with the string table.
			Label_5.Text = "Ticket";
			Button_3.Text = UIStringTable.Get(UIStringID.ID_SHB3);
		}
		
		/// <summary>
		/// Event raised before animation is run but after the widget is shown.
		/// </summary>
		private void onShowing(object sender, EventArgs e)
		{
			// Both branches hide the same two widgets, so they start invisible until onShown
			// animates them in.
			switch( _currentLayoutOrientation ) {
			case LayoutOrientation.Horizontal:
			default:
				back.Visible = false;
				ListPanel_1.Visible = false;
				break;
			
			case LayoutOrientation.Vertical:
				back.Visible = false;
				ListPanel_1.Visible = false;
				break;
			}
		}
		
		/// <summary>
		/// Defines animation that runs after the widget is shown.
		/// </summary>
		private void onShown(object sender, EventArgs e)
		{
			// Each branch starts a slide from the left on the back image and a fade on the list;
			// the effects run on their own after Start returns.
			switch( _currentLayoutOrientation ) {
			case LayoutOrientation.Horizontal:
			default: {
				SlideInEffect _slideInEffect = new SlideInEffect();
				_slideInEffect.Widget = back;
				_slideInEffect.MoveDirection = FourWayDirection.Left;
				_slideInEffect.Start();

				FadeInEffect _fadeInEffect = new FadeInEffect();
				_fadeInEffect.Widget = ListPanel_1;
				_fadeInEffect.Start();
			}
				break;
			
			case LayoutOrientation.Vertical: {
				SlideInEffect _slideInEffect = new SlideInEffect();
				_slideInEffect.Widget = back;
				_slideInEffect.MoveDirection = FourWayDirection.Left;
				_slideInEffect.Start();

				FadeInEffect _fadeInEffect = new FadeInEffect();
				_fadeInEffect.Widget = ListPanel_1;
				_fadeInEffect.Start();
			}
				break;
			}
		}
		#endregion
		
		/// <summary>
		/// Purchase callback gets the bought product; the consume callback also gets a count.
		/// </summary>
		public delegate void PurchaseHandler( InAppPurchaseProduct product) ;
		public delegate void ConsumeHandler( InAppPurchaseProduct product , int count ) ;
		/// <summary>
		/// Public fields, null unless set here or by the constructor; anything invoking them must
		/// handle null.
		/// </summary>
		public PurchaseHandler Purchased ;
		public ConsumeHandler Consumed ;
		
		/// <summary>
		/// Both callbacks are optional; a null argument leaves the matching field at null.
		/// </summary>
		public Shop( PurchaseHandler onPurchased = null , ConsumeHandler onConsumed = null )
		{
			// Set up the widget
			InitializeWidget();
			// The button press, item creation and item updates are all routed to the ShopEvt
			// class.
			Button_3.ButtonAction += ShopEvt.OnPurchase ;
			ListPanel_1.SetListItemCreator( ShopEvt.OnCreateItem ) ;
			ListPanel_1.SetListItemUpdater( ShopEvt.OnUpdateItem ) ;
			// Creates a single section starting with zero items, which SetItemCount later resizes
			// through Sections[0].
			ListPanel_1.Sections = new ListSectionCollection() { new ListSection("Section",0) , } ;
			if( onPurchased != null ) Purchased = onPurchased ;
			if( onConsumed != null ) Consumed = onConsumed ;
		}
		
		/// <summary>
		/// Depends on the one section created in the constructor; with no sections the index read
		/// would throw.
		/// </summary>
		public void SetItemCount( int count )
		{
			ListSection sec = ListPanel_1.Sections[0] ;
			// Only writes ItemCount when it differs, so calling this with an unchanged count each
			// time leaves the section untouched.
			if( sec.ItemCount != count ) sec.ItemCount = count ;
		}
		
		public void UpdateItems( )
		{
			// Asks the list panel to run the item updater again over its items, letting
			// ShopEvt.OnUpdateItem refresh them.
			ListPanel_1.UpdateItems( ) ;
		}
		
		/// <summary>
		/// Runs the scene's own update first, then lets ShopEvt advance its dialog once per frame.
		/// </summary>
		protected override void OnUpdate( float elapsedTime )
		{
			base.OnUpdate( elapsedTime ) ;
			ShopEvt.UpdateDialog();
		}
			
		/// <summary>
		/// Reads and writes the busy indicator's visibility directly; note SetWidgetLayout sets it
		/// back to visible whenever the layout is reapplied.
		/// </summary>
		public Boolean BusyV
		{
			get { return BusyIndicator_1.Visible ; }
			set { BusyIndicator_1.Visible = value ; }
		}
	}
}
