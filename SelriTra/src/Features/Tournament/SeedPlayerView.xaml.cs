/*
 * A Xamarin.Forms view for one seeded entry with a player and a partner, each with a headshot
 * frame. The constructor sizes the headshot column once, from AppConfig.IsReaderView. Taps on the
 * player or partner are raised as separate events. Two command properties and an Org string are
 * bindable.
 */
using SelriTra.Features.Config;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Tournament
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SeedPlayerView : ContentView
    {
        /// <summary>
        /// Each property binds OneWay and defaults to null; the command values are only stored and
        /// read through their accessors.
        /// </summary>
        public static readonly BindableProperty PlayerSelectCommandProperty = BindableProperty.Create(propertyName: "PlayerSelectCommand", returnType: typeof(ICommand), declaringType: typeof(SeedPlayerView), defaultValue: default(ICommand), BindingMode.OneWay);
        public static readonly BindableProperty PartnerSelectCommandProperty = BindableProperty.Create(propertyName: "PartnerSelectCommand", returnType: typeof(ICommand), declaringType: typeof(SeedPlayerView), defaultValue: default(ICommand), BindingMode.OneWay);
        public static readonly BindableProperty OrgProperty = BindableProperty.Create(propertyName: "Org", returnType: typeof(string), declaringType: typeof(SeedPlayerView), defaultValue: default(string), BindingMode.OneWay);

        public SeedPlayerView()
        {
            this.InitializeComponent();

            // The flag is read only at construction, so changing it later does not resize a view
            // that already exists.
            if (AppConfig.IsReaderView)
            {
                // Only the player frame's visibility is toggled; the partner frame is collapsed
                // solely through its WidthRequest.
                PlayerHeadShotFrame.IsVisible = false;
                playerHeadshotCol.Width = 0;

                // The chained assignment sets the player frame first, then copies that same value
                // to the partner frame.
                PartnerHeadShotFrame.WidthRequest = PlayerHeadShotFrame.WidthRequest = 0;
            }
            else
            {
                PlayerHeadShotFrame.IsVisible = true;
                // The 24-unit column width matches the 24-unit WidthRequest given to both frames
                // below.
                playerHeadshotCol.Width = 24;

                PartnerHeadShotFrame.WidthRequest = PlayerHeadShotFrame.WidthRequest =24;
            }
        }        

        /// <summary>
        /// Handlers receive the tapped control as the sender, not this view.
        /// </summary>
        public event EventHandler PlayerSelectedTapped;
        public ICommand PlayerSelectCommand { get { return (ICommand)GetValue(PlayerSelectCommandProperty); } set { SetValue(PlayerSelectCommandProperty, value); } }
        void Player_Clicked(Object sender, EventArgs e)
        {
            // The event is raised only when a handler is attached, so the player name can be
            // tapped without one. The selection commands are not invoked here.
            PlayerSelectedTapped?.Invoke(sender, e);
        }


        public event EventHandler PartnerSelectedTapped;
        public ICommand PartnerSelectCommand { get { return (ICommand)GetValue(PartnerSelectCommandProperty); } set { SetValue(PartnerSelectCommandProperty, value); } }
        void Partner_Clicked(Object sender, EventArgs e)
        {
            // Same rule as the player tap: the event is raised only when a handler is attached.
            PartnerSelectedTapped?.Invoke(sender, e);
        }

        /// <summary>
        /// Backed by OrgProperty, so a binding can supply it; it is null until set.
        /// </summary>
        public string Org
        {
            get { return (string)GetValue(OrgProperty); }
            set { SetValue(OrgProperty, value); }
        }

    }
}
