/*
 * Shows a one-button message box. The constructor builds a label and a button, lays them out for a
 * horizontal screen, puts the given text in the label and shows the dialog at once. Pressing the
 * button hides the dialog, and a handler passed by the caller, if any, runs on its Hiding event.
 * The exception overload turns an error into such a message, so a failure can be reported with one
 * call.
 */
namespace RALRALOR {
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;

public class MyStoreMessage : Dialog
{
    private Label Label_1;
    private Button Button_1;

    /// <summary>
    /// Holds the last layout passed to SetWidgetLayout; the show handlers switch on it.
    /// </summary>
    private LayoutOrientation _currentLayoutOrientation;

    private void InitializeWidget()
    {
        // The parameterless path always starts in the horizontal 600 by 300 layout, which is the
        // one the constructor uses.
        InitializeWidget(LayoutOrientation.Horizontal);
    }

    private void InitializeWidget(LayoutOrientation orientation)
    {
        Label_1 = new Label();
        Label_1.Name = "Label_1";
        Button_1 = new Button();
        Button_1.Name = "Button_1";

        // Channels are written as 0–255 values divided by 255 to get the 0–1 floats UIColor takes,
        // e.g. 244/255 ≈ 0.957.
        this.BackgroundFilterColor = new UIColor(244 / 255.0f, 102 / 255.0f, 34 / 255.0f, 1.0f);
        this.AddChildLast( Label_1 );
        this.AddChildLast( Button_1 );
        this.ShowEffect = new BunjeeJumpEffect();
        this.HideEffect = new TiltDropEffect();

        Label_1.TextColor = new UIColor(71 / 255.0f, 113 / 255.0f, 0 / 255.0f, 1.0f);
        Label_1.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
        // Breaking by character lets long texts, such as exception messages, wrap even where they
        // have no spaces.
        Label_1.LineBreak = LineBreak.Character;

        Button_1.TextColor = new UIColor(0 / 255.0f, 0 / 255.0f, 0 / 255.0f, 1.0f);
        Button_1.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);

        SetWidgetLayout(orientation);
        // Writes a placeholder into the label; the constructor overwrites it afterwards.
        UpdateLanguage();
    }

    public void SetWidgetLayout(LayoutOrientation orientation)
    {
        // Vertical gives a 300 by 600 dialog, and any other orientation gives 600 by 300. With all
        // anchors None, positions stay fixed and do not follow a resize.
        switch (orientation)
        {
            case LayoutOrientation.Vertical:
            {
                this.SetPosition(0.0f, 0.0f);
                this.SetSize(300.0f, 600.0f);
                this.Anchors = Anchors.None;

                Label_1.SetPosition(135.0f, 73.0f);
                Label_1.SetSize(214.0f, 36.0f);
                Label_1.Anchors = Anchors.None;
                Label_1.Visible = true;

                Button_1.SetPosition(145.0f, 223.0f);
                Button_1.SetSize(214.0f, 56.0f);
                Button_1.Anchors = Anchors.None;
                Button_1.Visible = true;
                break;
            }

            default:
            {
                this.SetPosition(0.0f, 0.0f);
                this.SetSize(600.0f, 300.0f);
                this.Anchors = Anchors.None;

                Label_1.SetPosition(60.0f, 33.0f);
                Label_1.SetSize(468.0f, 171.0f);
                Label_1.Anchors = Anchors.None;
                Label_1.Visible = true;

                Button_1.SetPosition(187.0f, 224.0f);
                Button_1.SetSize(214.0f, 56.0f);
                Button_1.Anchors = Anchors.None;
                Button_1.Visible = true;
                break;
            }

        }

        _currentLayoutOrientation = orientation;
    }

    public void UpdateLanguage()
    {
        Label_1.Text = "label";
        // Only the button caption comes from the string table.
        Button_1.Text = UIStringTable.Get(UIStringID.ID_DIB1);
    }

    private void onShowing(object sender, System.EventArgs e)
    {
        switch (_currentLayoutOrientation)
        {
            case LayoutOrientation.Vertical:
            {
                return;
            }

            default:
            {
                return;
            }

        }
    }

    private void onShown(object sender, System.EventArgs e)
    {
        switch (_currentLayoutOrientation)
        {
            case LayoutOrientation.Vertical:
            {
                return;
            }

            default:
            {
                return;
            }

        }
    }

    public MyStoreMessage(string text, System.EventHandler<DialogEventArgs> onClose = null) :
            base(null, null)
    {
        InitializeWidget();

        Button_1.ButtonAction += (object sender, TouchEventArgs e) =>
        {
            Hide();
        };
        // The handler runs when the button hides the dialog; ShopEvt passes OnClose here to leave
        // the store scene after a store error.
        if (onClose != null) this.Hiding += onClose;

        // Must come after InitializeWidget, whose UpdateLanguage call would otherwise replace the
        // text.
        Label_1.Text = text;
        Show();
    }

    /// <summary>
    /// Formats the type name, a blank line, then the message, e.g.
    /// "System.ArgumentOutOfRangeException", two newlines, "Please select 1 item.".
    /// </summary>
    public MyStoreMessage(System.Exception e, System.EventHandler<DialogEventArgs> onClose = null) :
            this("" + e.GetType() + "\n\n" + e.Message, onClose)
    {}
}
}
