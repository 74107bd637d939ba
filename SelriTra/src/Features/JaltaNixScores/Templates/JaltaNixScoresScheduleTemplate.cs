/*
 * Shows a grouped match schedule with a date filter bar and passes user actions to the host page
 * as its own events. Data handed to the write-only list property becomes the item source of the
 * match list. Filter tabs and the selected filter value are read and written directly on the
 * filter control. Tap, date-change and pull-to-refresh handlers re-raise their events with the
 * original sender and args.
 */
using System;
using System.Collections.Generic;
using SelriTra.Features.JaltaNixScores.Models;
using SelriTra.Models;
using Xamarin.Forms;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.JaltaNixScores.Templates {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class JaltaNixScoresScheduleTemplate : ContentView {
        /// <summary>
        /// Write-only with no backing field, so the list is held only by the layout it is bound to.
        /// </summary>
        public List<JaltaNixScheduleGrouped> JaltaNixScheduleGrouped {
            set {
                BindableLayout.SetItemsSource(JaltaNixScoresScheduleMatchList, value);
            }
        }

        public JaltaNixScoresScheduleTemplate()
        {
            InitializeComponent();
            // Must come after InitializeComponent, which creates NavFilterControl.
            NavFilterControl.FilterControlSelectedTapped += NavFilterControl_FilterControlSelectedTapped;

            // Set List height
            var displayInfo = DeviceDisplay.MainDisplayInfo;
            // Pixels divided by density give device-independent units, e.g. 2400 px at density 3
            // gives 800.
            var screenHeight = displayInfo.Height / displayInfo.Density;
            var staticLayoutSize = Device.RuntimePlatform == "Android" ? 420 : 350;

            // Subtracts the fixed allowance, e.g. 800 - 420 = 380 on Android; the int cast drops
            // any fraction.
            NavFilterControl.ListHeight = (int)screenHeight - staticLayoutSize;
        }

        private void NavFilterControl_FilterControlSelectedTapped(object sender, EventArgs e)
        {
            // A filter tap raises the same date event as a date change, so handlers must use the
            // sender to tell them apart.
            JaltaNixScheduleDateTapped?.Invoke(sender, e);
        }

        public event EventHandler H2HTapped;
        public event EventHandler JaltaNixScheduleDateTapped;
        public event EventHandler ScheduleMatchTapped;
        public event EventHandler TieSummaryTapped;

        void OnH2H_Tapped(object sender, EventArgs args)
        {
            H2HTapped?.Invoke(sender, args);
        }

        void ScoreDate_DateChanged(object sender, EventArgs e)
        {
            JaltaNixScheduleDateTapped?.Invoke(sender, e);
        }
        void OnTieSummaryTapped(object sender, EventArgs e)
        {
            TieSummaryTapped?.Invoke(sender, e);
        }
        void OnScheduleMatchTapped(object sender, EventArgs e)
        {
            ScheduleMatchTapped?.Invoke(sender, e);
        }

        /// <summary>
        /// Write-only; false hides the whole main grid.
        /// </summary>
        public bool HasScheduleData {
            set {
                MainGrid.IsVisible = value;
            }
        }

        /// <summary>
        /// Keeps no state of its own; reads and writes go straight to the filter control.
        /// </summary>
        public string FilterValue {
            get {
                return NavFilterControl.FilterValue;
            }
            set {
                NavFilterControl.FilterValue = value;
            }
        }

        public Xamarin.CommunityToolkit.ObjectModel.ObservableRangeCollection<QUATEZOCheckMenuItem> ScheduleDateTabs {
            get {
                return NavFilterControl.ItemsSource;
            }
            set {
                NavFilterControl.ItemsSource = value;
            }
        }

        public event EventHandler Refreshing;

        void RefreshView_Refreshing(object sender, EventArgs e)
        {
            // The null check lets a refresh happen with no subscriber attached.
            Refreshing?.Invoke(sender, e);
        }

        public event EventHandler PlayerTapped;

        void OnPlayerTapped(object sender, EventArgs e)
        {
            PlayerTapped?.Invoke(sender, e);
        }
    }
}
