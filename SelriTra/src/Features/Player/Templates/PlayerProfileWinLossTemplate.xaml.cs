/*
 * A content view that the page fills and listens to: taps and pull-to-refresh come back out as
 * events carrying the original sender. SetFilterData sets up both filter controls. Then one of the
 * two data setters makes the main grid visible and shows either the win/loss stack or the titles
 * stack, hiding the other. The filter text properties pass straight through to the filter
 * controls, so no state is kept here.
 */
using System;
using SelriTra.Features.Localization;
using SelriTra.Features.Player.Models;
using SelriTra.Models.Enums;
using SelriTra.Utils;
using Xamarin.Forms;

namespace SelriTra.Features.Player.Templates
{
    /// <summary>
    /// Player win/loss view: event and win/loss filters over the win/loss or titles records.
    /// </summary>
    public partial class PlayerProfileWinLossTemplate : ContentView
    {
        public event EventHandler QUATEZOPerformanceZoneTapped;
        public event EventHandler EventFilterTapped;
        public event EventHandler WinLossFilterTapped;
        public event EventHandler Refreshing;

        public PlayerProfileWinLossTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads and writes the event filter control's displayed value directly.
        /// </summary>
        public string EventFilterTextValue
        {
            get => EventFilterControl.FilterValue;
            set => EventFilterControl.FilterValue = value;
        }

        public string WinLossFilterTextValue
        {
            get => WinLossFilterControl.FilterValue;
            set => WinLossFilterControl.FilterValue = value;
        }

        /// <summary>
        /// Fills both filter menus and selects the main tour and year-to-date.
        /// </summary>
        public void SetFilterData(AssociationType associationType)
        {
            EventFilterControl.ItemsSource = QUATEZOMenuGenerator.EventFilterMenuItemLinks(associationType);
            WinLossFilterControl.ItemsSource = QUATEZOMenuGenerator.WinLossFilterMenuItemLinks();
            // The selected text depends on the association: QUATEZO gets one resource string, and
            // every other association gets the LORVOTIX one.
            EventFilterTextValue = associationType == AssociationType.QUATEZO ? AppResources.SELRITRA : AppResources.LORVOTIXWinLossFilter;
            WinLossFilterTextValue = AppResources.YTD_WinLoss;
            PerformanceZoneLabel.IsVisible = associationType == AssociationType.QUATEZO;
        }

        public void SetPlayerProfileWinLossData(PlayerProfileWinLossResponse winLoss, AssociationType associationType, bool hasTopCourt)
        {
            // A negative top margin pulls the view up under the content above it: by 10 when there
            // is a top court, by 30 otherwise.
            Margin = new Thickness(0, hasTopCourt ? -10 : -30, 0, 0);
            mainGrid.IsVisible = true;
            WinLossStack.BindingContext = winLoss.Data;
            // Null data hides the stack while the main grid still shows; winLoss itself must not
            // be null.
            WinLossStack.IsVisible = winLoss.Data != null;
            TitlesStack.IsVisible = false;
        }

        public void SetPlayerProfileTitleWinLossData(PlayerProfileTitlesWinLossesResponse titlesWinLoss)
        {
            mainGrid.IsVisible = true;
            TitlesStack.BindingContext = titlesWinLoss.Data;
            // Shows only the titles records; unlike the win/loss setter, this leaves the margin as
            // it was.
            TitlesStack.IsVisible = titlesWinLoss.Data != null;
            WinLossStack.IsVisible = false;
        }

        /// <summary>
        /// The filter taps pass the filter control on as sender, so the page reads its selected
        /// item.
        /// </summary>
        private void OnEventFilterTapped(object sender, EventArgs e)
        {
            EventFilterTapped?.Invoke(sender, e);
        }

        private void OnWinLossFilterTapped(object sender, EventArgs e)
        {
            WinLossFilterTapped?.Invoke(sender, e);
        }

        private void OnQUATEZOPerformanceZoneTapped(object sender, EventArgs e)
        {
            QUATEZOPerformanceZoneTapped?.Invoke(sender, e);
        }

        private void RefreshView_Refreshing(object sender, EventArgs e)
        {
            Refreshing?.Invoke(sender, e);
        }
    }
}
