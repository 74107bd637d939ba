/*
 * Shows a group standings list inside a content view, with a one-entry filter control, a filter
 * row that can be hidden and a sponsor image. The constructor builds the XAML controls, then gives
 * the filter control its menu items and its displayed text. Tap and pull-to-refresh handlers wired
 * in the XAML re-raise public events with the original sender and args, so the host page reacts to
 * them. The standings data is kept only as the layout's BindableLayout.ItemsSource, with no
 * backing field.
 */
using System.Collections.Generic;
using SelriTra.Features.Scores.Models;
using Data = SelriTra.Features.Scores.Models.Data;
using SelriTra.Models;
using FFImageLoading.Forms;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Scores.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GroupStandingsTemplate : ContentView
    {
        public GroupStandingsTemplate()
        {
            // Must run before the next lines, because the named controls are created here and are
            // null until then.
            InitializeComponent();
            GroupStandingsFilterControl.ItemsSource = FilterMenuItemLinks();
            GroupStandingsFilterControl.FilterValue = Localization.AppResources.GroupStandingsText.ToUpper();
        }

        public List<Data> GroupStandingsList
        {
            set
            {
                // Setting the ItemsSource rebuilds the layout's children from its item template;
                // the getter reads the same property back.
                GroupStandings.SetValue(BindableLayout.ItemsSourceProperty, value);
            }

            get => (List<Data>)GroupStandings.GetValue(BindableLayout.ItemsSourceProperty);
        }

        public bool ShowGroupStandingsFilterData
        {
            set
            {
                GridFilterData.IsVisible = value;
            }
        }

        public string GroupStandingsFilterTextValue
        {
            get { return GroupStandingsFilterControl.FilterValue; }
            set { GroupStandingsFilterControl.FilterValue = value; }
        }

        /// <summary>
        /// Builds a new collection on each call: one item with Id 0, titled with the same
        /// upper-cased text the constructor shows as the filter value.
        /// </summary>
        ObservableRangeCollection<QUATEZOCheckMenuItem> FilterMenuItemLinks()
        {
            return new ObservableRangeCollection<QUATEZOCheckMenuItem>()
            {
                new QUATEZOCheckMenuItem()
                {
                    Id = 0,
                    Title = Localization.AppResources.GroupStandingsText.ToUpper()
                },
            };
        }

        public event System.EventHandler FilterControlSelectedTapped;
        void OnFilterControlSelectedTapped(object sender, System.EventArgs e)
        {
            // Copying to a local first means a subscriber removed after the null check cannot
            // cause a null call.
            System.EventHandler handler = FilterControlSelectedTapped;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public event System.EventHandler HereTapped;
        void OnHereTapped(object sender, System.EventArgs e)
        {
            System.EventHandler handler = HereTapped;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public event System.EventHandler Refreshing;
        void RefreshView_Refreshing(object sender, System.EventArgs e)
        {
            System.EventHandler handler = Refreshing;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public void SetSponsorImage(string sponsorUri, string associationType)
        {
            // The string is turned into an ImageSource by Xamarin.Forms' implicit conversion.
            SponsorImg.Source = sponsorUri;

            SponsorImg.HeightRequest = associationType.Equals("LORVOTIX") ? 20 : 20;
        }
    }
}
