/*
 * A list header cell whose row height follows the preferred font, and whose column labels are
 * switched to localized texts when the bound flag becomes false. The height is set once at
 * construction and again each time a "SelectedFont" string message arrives.
 */
using SelriTra.Features.Config;
using System;
using Xamarin.Forms.Xaml;
using SelriTra.Features.Localization;
using Xamarin.Forms;

namespace SelriTra.Features.Rankings.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class iOSLiveHeader : ViewCell
    {
        #region Properties
        /// <summary>
        /// The default is true, so the change callback first runs only when a binding sets false.
        /// </summary>
        public static readonly BindableProperty IsLiveRankingProperty =
                BindableProperty.Create(
                nameof(IsLiveRanking),
                typeof(bool),
                typeof(iOSLiveHeader),
                true, propertyChanged: OnPropChanged);

        public bool IsLiveRanking
        {
            set => SetValue(IsLiveRankingProperty, value);
            get => (bool)GetValue(IsLiveRankingProperty);
        }
        #endregion

        #region Methods
        public iOSLiveHeader()
        {
            InitializeComponent();

            // The height depends on the stored font preference, so the cell is measured again on
            // every font-change message.
            MessagingCenter.Subscribe<string>(this, "SelectedFont", (msg) =>
            {
                SetHeight();

            });

            SetHeight();
        }

        void SetHeight()
        {
            // Any font other than the default gets the taller 90 height.
            if (AppConfig.PreferredFont != SelriTra.Models.Enums.PreferredFont.Default)
            {
                this.Height = 90;
            }
            else
            {
                this.Height = 60;
            }

            // Asks the containing list to re-measure the cell so the new Height takes effect.
            this.ForceUpdateSize();
        }

        static void OnPropChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var x = (iOSLiveHeader)bindable;

            // When the flag is true, the label texts from the XAML are left as they are.
            if (!(bool)newValue)
            {
                x.Rank.Text = AppResources.Rank;
                x.Points.Text = AppResources.PtsLabel;
                x.NextPoints.Text = AppResources.DroppingNextBest;
            }
        }
        #endregion
    }
}
