/*
 * Renders one match as a score card whose content comes from its BindingContext, which may be a
 * JointLiveMatch or a Match. The constructor sizes the round row from the font preference and, in
 * high-contrast light mode, recolours the button borders. HeaderFrameTheme and the
 * Show/IsInMatchStats setters then restyle named XAML elements in code, and several of those
 * styles bind to the context's EventType through the converter fields. Each context change decides
 * again whether the time label shows and whether the Stats button carries text or a sponsor image.
 * Taps on named elements are passed on as public events, so the hosting page decides what happens
 * next.
 */
using System;
using SelriTra.Convertors;
using SelriTra.Features.Config;
using SelriTra.Features.Scores.Models;
using SelriTra.Models.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Controls 
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MatchScoreFrame : Frame
    {
        /// <summary>
        /// Each frame creates its own converter instances once, and every binding that
        /// HeaderFrameTheme creates reuses them.
        /// </summary>
        private readonly EventBadgeConverter eventBadgeConverter = new EventBadgeConverter();
        private readonly EventTypeColorConvertor labelColorConverter = new EventTypeColorConvertor();
        private readonly EventTypeArrowColorConvertor imageColorConverter = new EventTypeArrowColorConvertor();
        private readonly EventBadgeWhiteConverter eventBadgeWhiteConverter = new EventBadgeWhiteConverter();

        /// <summary>
        /// The getter returns the last value assigned, while the setter's effects live only in the
        /// view.
        /// </summary>
        private HeaderFrameTheme headerFrameTheme;


        public HeaderFrameTheme HeaderFrameTheme
        {
            get => headerFrameTheme;
            // Each case only adds its own changes and undoes none from an earlier theme. Setting
            // Stacked after Colored keeps the 8-unit side margins and the visible header. A new
            // binding replaces any earlier binding or fixed value on the same property.
            set
            {
                headerFrameTheme = value;

                switch (value)
                {
                    case HeaderFrameTheme.White:

                        // The badge image follows EventType, but the arrow gets a fixed image
                        // instead of a binding.
                        Binding backgroundsourceBinding = new Binding("EventType", converter: eventBadgeWhiteConverter);
                        EventImage.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty, backgroundsourceBinding);
                        TournamentNameLabel.TextColor = (Color)Application.Current.Resources["QUATEZOWhite"];
                        ArrowImage.Source = "ArrowRightWhite";

                        break;
                    case HeaderFrameTheme.Colored:

                        // Both the badge and the arrow follow EventType. The header is forced
                        // visible here, which overrides an earlier ShowFrameHeader = false.
                        Binding binding = new Binding("EventType", converter: eventBadgeConverter);
                        EventImage.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty, binding);
                        Binding imageBinding = new Binding("EventType", converter: imageColorConverter);
                        ArrowImage.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty, imageBinding);
                        TournamentNameLabel.TextColor = (Color)Application.Current.Resources["PrimaryTextColor"];
                        Margin = new Thickness(8, 0, 8, 0);
                        FrameHeader.IsVisible = true;
                        break;
                    case HeaderFrameTheme.Stacked:

                        // The title colour is bound to EventType instead of a fixed resource
                        // colour. A corner radius of 0 squares the card.
                        Binding binding3 = new Binding("EventType", converter: labelColorConverter);
                        TournamentNameLabel.SetBinding(Label.TextColorProperty, binding3);
                        CornerRadius = 0;
                        TournamentNameLabel.Margin = new Thickness(0, 0, 30, 0);
                        TimeLabelValue.Margin = new Thickness(0, 0, 24, 0);
                        break;
                    default:
                        break;
                }
            }
        }

        public MatchScoreFrame()
        {
            this.InitializeComponent();

            // Any font other than the default gives the round row a height of 34. Only the default
            // font gets 24.
            if(AppConfig.PreferredFont != PreferredFont.Default)
            {
                this.RoundColumn.Height = 34;
            }     
            else
            {
                this.RoundColumn.Height = 24;
            }


            // This applies only in high-contrast mode with the light theme. In the dark theme the
            // borders keep their XAML colours.
            if (AppConfig.IsHighContrastView && !App.HasDarkTheme)
            {
                var primaryTextColor = (Color)Application.Current.Resources["PrimaryTextColor"];

                var watchMatchButtonColor = this.WatchMatch.BorderColor = primaryTextColor;
                var h2HButtonColor = this.H2HButton.BorderColor = primaryTextColor;
                var statsButtonColor = this.StatsButton.BorderColor = primaryTextColor;
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // A null context leaves the time label and the Stats button as the previous context
            // left them.
            if (BindingContext != null)
            {
                if (BindingContext is JointLiveMatch match)
                {
                    // The comparison ignores case, so "gs" or "GRAND SLAM" also hide the time. A
                    // null EventType compares unequal and leaves the time visible.
                    if (string.Compare(match.EventType, "GS", true) == 0 || string.Compare(match.EventType, "Grand Slam", true) == 0)
                    {
                        this.TimeLabelValue.IsVisible = false;
                    }
                    else
                    {
                        this.TimeLabelValue.IsVisible = true;
                    }
                    if(string.Compare(match.EventType, "UC", true) == 1)
                    {
                        // As in the Match branch below, a null Org falls to the default Stats text.
                        if (match.Org == null || match.Org.Equals("QUATEZO"))
                        {
                            this.StatsButton.Title = Features.Localization.AppResources.Stats.ToUpper();
                            this.StatsButton.ImageSource = string.Empty;
                            this.StatsButton.WidthRequest = 64;
                        }
                        else
                        {
                            // In the sponsor layout the title is cleared and the image comes from
                            // the app settings. The width grows from 64 to 84.
                            this.StatsButton.Title = string.Empty;
                            this.StatsButton.ImageSource = App.JointAppSettingsContent.LORVOTIX.Sponsors.ScoreSponsor.SponsorImage;
                            this.StatsButton.WidthRequest = 84;
                        }
                    }
                    else
                    {
                        this.StatsButton.Title = Features.Localization.AppResources.Stats.ToUpper();
                        this.StatsButton.ImageSource = string.Empty;
                        this.StatsButton.WidthRequest = 64;
                    }
                }
                else if (BindingContext is Match sMatch)
                {
                    // This branch has the same two outcomes as the JointLiveMatch branch, with a
                    // null Org also giving the text layout.
                    if (sMatch.Org != null)
                    {
                        // string.Equals is case-sensitive here, so an Org of "quatezo" takes the
                        // sponsor branch.
                        if (sMatch.Org.Equals("QUATEZO"))
                        {
                            this.StatsButton.Title = Features.Localization.AppResources.Stats.ToUpper();
                            this.StatsButton.ImageSource = string.Empty;
                            this.StatsButton.WidthRequest = 64;
                        }
                        else
                        {
                            this.StatsButton.Title = string.Empty;
                            this.StatsButton.ImageSource = App.JointAppSettingsContent.LORVOTIX.Sponsors.ScoreSponsor.SponsorImage;
                            this.StatsButton.WidthRequest = 84;
                        }
                    }
                    else
                    {
                        this.StatsButton.Title = Features.Localization.AppResources.Stats.ToUpper();
                        this.StatsButton.ImageSource = string.Empty;
                        this.StatsButton.WidthRequest = 64;
                    }
                }
            }
        }

        internal void SetAssociationType(AssociationType associationType)
        {
            this.flyout.BackgroundColor = this.BackgroundColor = Color.FromHex("#051224");

        }



        public bool ShowUmpireName
        {
            get => UmpireStack.IsVisible;
            set => UmpireStack.IsVisible = value;
        }


        public void SetFullUmpireName(string fullName)
        {
            this.UmpireNameLabel.Text = fullName;
        }

        public bool ShowWatchButton
        {
            set => WatchMatch.IsVisible = value;
        }
        public bool ShowStatsH2HButton
        {
            set => ButtonStack.IsVisible = value;
        }

        public bool ShowFrameHeader
        {
            set
            {
                // A false value sets the header's height to 0 as well as hiding it. A true value
                // restores the height to 24.
                this.FrameHeader.HeightRequest = value ? 24 : 0;
                this.FrameHeader.IsVisible = value;
            }
        }

        public bool DisableNextArrow
        {
            set => this.ArrowImage.IsVisible = !value;
        }

        public event EventHandler TournamentNameSelectedTapped;

        /// <summary>
        /// Only Match contexts raise the event. Taps on a card bound to a JointLiveMatch raise
        /// nothing.
        /// </summary>
        private void  TournamentNameGestureRecognizer_OnTapped(object sender, EventArgs args)
        {
            if (BindingContext is Match)
                TournamentNameSelectedTapped?.Invoke(sender, args);
        }

        public event EventHandler OnH2HTapped;

        private void OnH2H_Tapped(object sender, EventArgs args)
        {
            OnH2HTapped?.Invoke(sender, args);
        }

        public event EventHandler OnWatchTapped;

        private void OnWatch_Tapped(object sender, EventArgs args)
        {
            OnWatchTapped?.Invoke(sender, args);
        }

        public event EventHandler OnStatsTapped; 

        private void OnStats_Tapped(object sender, EventArgs args)
        {
            // Unlike the other relays, this one sends the BindingContext as the sender, so
            // handlers receive the match model and not the tapped view.
            OnStatsTapped?.Invoke(this.BindingContext, args);
        }

        public event EventHandler PlayerTapped;

        private void OnPlayer_Tapped(object sender, EventArgs e)
        {
            this.PlayerTapped?.Invoke(sender, e);
        }

        public bool IsInMatchStats
        {
            set
            {
                // Setting false does nothing, so the stats styling cannot be reverted through this
                // property.
                if (value)
                {
                    this.Team.SetMatchStats();
                    this.Scores.SetMatchStats();

                    var statsTextColor = Color.White;

                    // The chained assignment gives all six labels white text.
                    this.CourtLabel.TextColor = this.RoundLabel.TextColor = this.TimeLabelValue.TextColor = this.TournamentNameLabel.TextColor = this.UmpireText.TextColor = this.UmpireNameLabel.TextColor = statsTextColor;

                    this.Padding = new Thickness(0);
                    this.flyout.Padding = new Thickness(12, 10, 0, 0);
                    this.DoublelineGrid.Padding = new Thickness(0, 10, 0, 0);
                    this.UmpireStack.Padding = new Thickness(30, 5, 0, 0);
                }
            }
        }
    }
}
