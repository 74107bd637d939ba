/*
 * Shows group standings: the property setters push data straight into named elements of the view,
 * and the constructor fills the filter control with a single group-standings entry. The three
 * events re-raise the view's own handler calls to whoever subscribes.
 */
using System;
using System.Collections.Generic;
using SelriTra.Controls;
using SelriTra.Features.JaltaNixScores.Models;
using SelriTra.Features.Localization;
using SelriTra.Models;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.JaltaNixScores.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class JaltaNixGroupStandingsTemplate : ContentView
    {
        public event EventHandler FilterControlSelectedTapped;
        public event EventHandler HereTapped;
        public event EventHandler Refreshing;

        /// <summary>
        /// Write-only: each assignment replaces the items source of GroupStandingsList1 wholesale,
        /// and there is no getter to read it back.
        /// </summary>
        public List<GroupStandingsGroup> GroupStandingsList
        {
            set
            {
                BindableLayout.SetItemsSource(GroupStandingsList1, value);
            }
        }

        public bool ShowGroupStandingsFilterData
        {
            set
            {
                GridFilterData.IsVisible = value;
            }
        }

        public bool ShowSydneyFinal8PictureFilterData
        {
            set
            {
                SydneyFilterData.IsVisible = value;
            }

        }

        public JaltaNixFinal8Data Final8PictureData
        {
            set
            {
            }
        }

        /// <summary>
        /// Holds no local copy; both accessors read and write the filter control's FilterValue
        /// directly.
        /// </summary>
        public string GroupStandingsFilterTextValue
        {
            get
            {
                return GroupStandingsFilterControl.FilterValue;
            }
            set
            {
                GroupStandingsFilterControl.FilterValue = value;
            }
        }

        public JaltaNixGroupStandingsTemplate()
        {
            InitializeComponent();

            // Runs after InitializeComponent because FilterMenuItemLinks hides a label that only
            // exists once the view is built.
            GroupStandingsFilterControl.ItemsSource = FilterMenuItemLinks();
            // Matches the single item's title, since both upper-case the same resource text.
            GroupStandingsFilterControl.FilterValue = AppResources.GroupStandingsText.ToUpper();
        }

        ObservableRangeCollection<QUATEZOCheckMenuItem> FilterMenuItemLinks()
        {
            var itemLinks = new ObservableRangeCollection<QUATEZOCheckMenuItem>();

            itemLinks.Add(new QUATEZOCheckMenuItem { Id = 0, Title = AppResources.GroupStandingsText.ToUpper() });

            // Side effect of building the menu: the second copy label is hidden whenever the items
            // are created.
            GroupStandingsCopyText2Label.IsVisible = false;

            return itemLinks;
        }

        void OnFilterControlSelectedTapped(object sender, EventArgs e)
        {
            // Passes the original sender through, so subscribers receive the inner control rather
            // than this template; it does nothing when no one subscribes.
            FilterControlSelectedTapped?.Invoke(sender, e);
        }

        void OnHereTapped(object sender, EventArgs e)
        {
            HereTapped?.Invoke(sender, e);
        }

        void RefreshView_Refreshing(object sender, EventArgs e)
        {
            Refreshing?.Invoke(sender, e);
        }
    }
}
