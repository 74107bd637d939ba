/*
 * A Grid view exposing a bindable Org string, which chooses once, when it is built, whether a
 * headshot frame is shown and how wide its column is, based on the reader-view setting.
 */
using Xamarin.Forms;

using SelriTra.Features.Config;

namespace SelriTra.Features.Tournament.Templates
{
    public partial class WhoPlayedView : Grid
    { 
        #region properties
        /// <summary>
        /// Registered as two-way with a null default, so a binding also writes the view's changes
        /// back to its source.
        /// </summary>
        public static readonly BindableProperty OrgProperty =
            BindableProperty.Create(nameof(Org), typeof(string), typeof(WhoPlayedView), null,
                BindingMode.TwoWay);

        public string Org
        {
            get { return (string)GetValue(OrgProperty); }
            set { SetValue(OrgProperty, value); }

        }
        #endregion

        #region constructors
        public WhoPlayedView()
        {
            // Must run first, because it creates the PlayerHeadShotFrame and playerHeadshotCol
            // elements that are used below.
            InitializeComponent();

            // The setting is read only here, so changing it later does not resize views that
            // already exist.
            if (AppConfig.IsReaderView)
            {
                PlayerHeadShotFrame.IsVisible = false;
                // The frame is hidden, but the column still keeps 16 units of width.
                playerHeadshotCol.Width = 16;
                PlayerHeadShotFrame.WidthRequest = 0;
            }
            else
            {
                PlayerHeadShotFrame.IsVisible = true;
                playerHeadshotCol.Width = 40;
                PlayerHeadShotFrame.WidthRequest = 24;
            }
        }
        #endregion
    }
}
