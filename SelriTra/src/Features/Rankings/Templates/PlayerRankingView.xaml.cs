using System;
using SelriTra.Features.Config;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Rankings.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlayerRankingView : Grid
    {
        /// <summary>
        /// Two-way binding whose change handler rewrites layout; setting it after construction
        /// collapses LORVOTIX-only rows and columns, and nothing restores them if the value changes
        /// back.
        /// </summary>
        public static readonly BindableProperty OrgProperty = BindableProperty.Create(nameof(Org), typeof(string), typeof(PlayerRankingView), null, BindingMode.TwoWay, propertyChanged: OnOrgPropertyChanged);

        public PlayerRankingView()
        {
            InitializeComponent();

            // AppConfig is read once here, so a later reader-mode or font change only affects rows
            // created afterwards.
            if (AppConfig.IsReaderView)
            {
                PlayerHeadShotFrame.IsVisible = false;
                playerheadshotCol.Width = 0;
            }
            else
            {
                PlayerHeadShotFrame.IsVisible = true;
                playerheadshotCol.Width = 24;
            }

            // A non-default font gets ten extra units in both rank columns: 41 and 36 instead of 31 and 26.
            if (AppConfig.PreferredFont != SelriTra.Models.Enums.PreferredFont.Default)
            {
                RankColumn.Width = 41;
                RankMoveColumn.Width = 36;
            }
            else
            {
                RankColumn.Width = 31;
                RankMoveColumn.Width = 26;
            }
        }

        private static void OnOrgPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PlayerRankingView)bindable;
            // Reassigning the same value makes SetValue see no change, so this handler does not
            // re-enter.
            control.Org = (string)newValue;

            if (control.Org == "LORVOTIX")
            {
                // Zero height and width hide the extra description row and the dropping-points
                // column for LORVOTIX rows.
                control.QUATEZODescRow.Height = control.DroppingColumn.Width = 0;
                control.PlayerHeadShotFrame.Margin = new Thickness(0, 8);
            }
            else
            {
                control.TourDesc.Margin = new Thickness(0, 0, 0, 4);
            }
        }

        public string Org
        {
            get { return (string)GetValue(OrgProperty); }
            set { SetValue(OrgProperty, value); }
        }

        public event EventHandler TopCourtTapped;

        public event EventHandler RankPointsTapped;

        public event EventHandler PlayerTapped;

        private void OnTopCourtTapped(object sender, EventArgs e) => TopCourtTapped?.Invoke(this, e);

        private void OnRankPointsTapped(object sender, EventArgs e) => RankPointsTapped?.Invoke(this, e);

        private void OnPlayer_Tapped(object sender, EventArgs e) => PlayerTapped?.Invoke(this, e);
    }
}
