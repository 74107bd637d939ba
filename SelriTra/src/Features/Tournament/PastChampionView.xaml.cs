/*
 * Shows a past champion entry in which the results, draws, player and partner click handlers each
 * raise a matching event for subscribers, passing the original sender and arguments on unchanged.
 * The constructor sizes the two head-shot frames once, based on AppConfig.IsReaderView. Setting
 * Org picks the external-link icon shared by the draws and results buttons. That icon follows the
 * current theme for every Org except QUATEZO, and it is not refreshed when the theme changes later
 * unless Org changes too.
 */
using System;
using System.Windows.Input;
using SelriTra.Features.Config;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Tournament
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PastChampionView : ContentView
    {
        /// <summary>
        /// The command properties let a page bind ICommand values in XAML.
        /// </summary>
        public static readonly BindableProperty DrawsCommandProperty =
            BindableProperty.Create("DrawsCommand", typeof(ICommand), typeof(PastChampionView), null, propertyChanged: null);
        public static readonly BindableProperty ResultsCommandProperty =
            BindableProperty.Create("ResultsCommand", typeof(ICommand), typeof(PastChampionView), null, propertyChanged: null);
        public static readonly BindableProperty PlayerSelectCommandProperty =
            BindableProperty.Create("PlayerSelectCommand", typeof(ICommand), typeof(SeedPlayerView), null, propertyChanged: null);
        public static readonly BindableProperty PartnerSelectCommandProperty =
                 BindableProperty.Create("PartnerSelectCommand", typeof(ICommand), typeof(SeedPlayerView), null, propertyChanged: null);
        /// <summary>
        /// The icons are set only through this property's change callback, so they stay unset until
        /// Org is given a value other than its default null.
        /// </summary>
        public static readonly BindableProperty OrgProperty =
            BindableProperty.Create("Org", typeof(string), typeof(PastChampionView), null, propertyChanged: OnAssociationChanged);

        public event EventHandler PastChampionResultTapped;
        public event EventHandler PastChampionDrawTapped;

        public PastChampionView()
        {
            InitializeComponent();
            // Read once at construction. In reader view, both frames are hidden and given zero
            // width so they take no layout space; otherwise each is shown at 24 units wide.
            if (AppConfig.IsReaderView)
            {
                PartnerHeadShotFrame.IsVisible = PlayerHeadShotFrame.IsVisible = false;
                PartnerHeadShotFrame.WidthRequest = PlayerHeadShotFrame.WidthRequest = 0;
            }
            else
            {
                PartnerHeadShotFrame.IsVisible = PlayerHeadShotFrame.IsVisible = true;
                PartnerHeadShotFrame.WidthRequest = PlayerHeadShotFrame.WidthRequest = 24;
            }
        }

        public ICommand DrawsCommand
        {
            get { return (ICommand)GetValue(DrawsCommandProperty); }
            set { SetValue(DrawsCommandProperty, value); }
        }

        public ICommand ResultsCommand
        {
            get { return (ICommand)GetValue(ResultsCommandProperty); }
            set { SetValue(ResultsCommandProperty, value); }
        }

        private void Results_Clicked(object sender, EventArgs e)
        {
            // The null-conditional call makes a tap with no subscriber do nothing. The sender
            // passed on is the tapped control, not this view.
            PastChampionResultTapped?.Invoke(sender, e);
        }

        private void Draws_Clicked(object sender, EventArgs e)
        {
            PastChampionDrawTapped?.Invoke(sender, e);
        }

        public event EventHandler PartnerSelectedTapped;
        public event EventHandler PlayerSelectedTapped;
        public ICommand PlayerSelectCommand
        {
            get { return (ICommand)GetValue(PlayerSelectCommandProperty); }
            set { SetValue(PlayerSelectCommandProperty, value); }
        }

        private void Player_Clicked(object sender, EventArgs e)
        {
            PlayerSelectedTapped?.Invoke(sender, e);
        }
        public ICommand PartnerSelectCommand
        {
            get { return (ICommand)GetValue(PartnerSelectCommandProperty); }
            set { SetValue(PartnerSelectCommandProperty, value); }
        }

        private void Partner_Clicked(object sender, EventArgs e)
        {
            PartnerSelectedTapped?.Invoke(sender, e);
        }

        private static void OnAssociationChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Runs only when Org's value actually changes. The cast holds because OrgProperty is
            // registered with PastChampionView as its owner.
            var instance = (PastChampionView)bindable;
            var ResultsBtn = instance.ResultBtn;
            var DrawsBtn = instance.DrawsBtn;
            // Case-insensitive match, so "quatezo" counts too. A null Org falls to the else branch.
            if (string.Compare(instance.Org, "QUATEZO", true) == 0)
            {
                // QUATEZO uses the same icon in light and dark themes. Only other tours switch by
                // theme.
                var imageSource = (FontImageSource)Application.Current.Resources["ExternalIconDark"];
                DrawsBtn.ImageSource = imageSource;
                ResultsBtn.ImageSource = imageSource;
            }
            else
            {
                // For any Org other than QUATEZO, a dark theme gives ExternalIconDark and a light
                // theme gives LORVOTIXExternalIconDark. App.HasDarkTheme is checked only at this
                // moment. A resource that is not a FontImageSource makes the cast throw.
                var imageSource = App.HasDarkTheme
                    ? (FontImageSource)Application.Current.Resources["ExternalIconDark"]
                    : (FontImageSource)Application.Current.Resources["LORVOTIXExternalIconDark"];
                DrawsBtn.ImageSource = imageSource;
                ResultsBtn.ImageSource = imageSource;
            }
        }

        /// <summary>
        /// Assigning a new value here triggers OnAssociationChanged through OrgProperty's change
        /// callback.
        /// </summary>
        public string Org
        {
            get => (string)GetValue(OrgProperty);
            set => SetValue(OrgProperty, value);
        }
    }
}
