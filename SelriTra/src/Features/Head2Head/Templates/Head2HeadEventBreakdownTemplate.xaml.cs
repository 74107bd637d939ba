/*
 * Shows a per-event head-to-head breakdown and passes its taps on to the host page. The
 * constructor sets the widths of the first and fifth grid columns by preferred font. Setting
 * HasEventBreakdown shows or hides the header and rows together, and EventBreakdownData supplies
 * the Tournament rows. Both tap handlers re-raise their events.
 */
using System;
using System.Collections.Generic;
using SelriTra.Features.Scores.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SelriTra.Features.Config;

namespace SelriTra.Features.Head2Head.Templates
{
    using Tournament = SelriTra.Features.Scores.Models.Tournament;
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Head2HeadEventBreakdownTemplate : ContentView
    {
        public Head2HeadEventBreakdownTemplate()
        {
            InitializeComponent();

            // Any font other than Default gets the wider widths, 55 and 75 instead of 45 and 60.
            if (AppConfig.PreferredFont == SelriTra.Models.Enums.PreferredFont.Default)
            {
                Column0.Width = new GridLength(45);
                Column4.Width = new GridLength(60);
            }
            else
            {
                Column0.Width = new GridLength(55);
                Column4.Width = new GridLength(75);
            }

        }

        public event EventHandler? H2HEventSelectTapped;
        public event EventHandler? WinnerPlayerTapped;

        public bool HasEventBreakdown
        {
            set
            {
                HeaderGrid.IsVisible = value;
                EventBreakdownStack.IsVisible = value;
            }
        }

        public List<Tournament> EventBreakdownData
        {
            set
            {
                // Rows are built from the stack's bindable-layout item template, and each new list
                // replaces the previous rows.
                BindableLayout.SetItemsSource(EventBreakdownStack, value);
            }
        }

        void OnH2HEventSelectTapped(object? sender, EventArgs e)
        {
            // Passes on the original sender, so subscribers receive the tapped element rather than
            // this view; nothing happens when there are no subscribers.
            H2HEventSelectTapped?.Invoke(sender, e);
        }

        void OnWinnerPlayerTapped(object? sender, EventArgs e)
        {
            WinnerPlayerTapped?.Invoke(sender, e);
        }
    }
}
