/*
 * A Xamarin.Forms grid template exposing a bindable Org string and an OpponentPlayerTapped event.
 * When an opponent entry is selected, the handler copies the event fields from the template's
 * TournamentActivity context onto that entry's ActivityMatch, then raises the event with the match
 * as sender.
 */
namespace SelriTra.Features.Player.Templates
{
    public partial class PlayerActivityMatchesTemplate : global::Xamarin.Forms.Grid
    {
        /// <summary>
        /// Defaults to null and binds one-way unless a binding overrides it.
        /// </summary>
        public static readonly global::Xamarin.Forms.BindableProperty OrgProperty = global::Xamarin.Forms.BindableProperty.Create("Org", typeof(string), typeof(PlayerActivityMatchesTemplate), null, global::Xamarin.Forms.BindingMode.OneWay, null, null, null, null, null);
        
        public event global::System.EventHandler OpponentPlayerTapped;
        
        public PlayerActivityMatchesTemplate()
        {
            InitializeComponent();
        }
        
        public string Org
        {
            get
            {
                return (string)GetValue(OrgProperty);
            }
            set
            {
                SetValue(OrgProperty, value);
            }
        }
        
        /// <summary>
        /// Does nothing unless the template's context is a TournamentActivity and the sender's
        /// context is an ActivityMatch.
        /// </summary>
        void OpponentPlayerSelected(object sender, global::System.EventArgs args)
        {
            var source = this.BindingContext as global::SelriTra.Features.Player.Models.TournamentActivity;
            if (source != null)
            {
                var activityMatch = (sender as global::Xamarin.Forms.FlexLayout).BindingContext as global::SelriTra.Features.Player.Models.ActivityMatch;
                if (activityMatch != null)
                {
                    // Writes onto the match object itself, so subscribers receive the event
                    // context with it.
                    activityMatch.EventId = source.EventId;
                    activityMatch.EventType = source.EventType;
                    activityMatch.EventCity = source.EventCity;
                    
                    // Subscribers get the match, not the layout, as sender.
                    OpponentPlayerTapped?.Invoke(activityMatch, args);
                }
            }
        }
    }
}
