using System;

using Xamarin.Forms;
using SelriTra.Features.Config;

namespace SelriTra.Features.Head2Head.Templates
{
    public partial class H2HEventBreakdownView : ContentView
    {
        public event EventHandler H2HEventSelectTapped;
        public event EventHandler WinnerPlayerTapped;
        public H2HEventBreakdownView()
        {
            InitializeComponent();

            // A non-default font gets wider year and round columns (55/75) than the default (45/60); these
            // override the XAML widths, so keep both branches in step with the Column0 and Column4
            // defaults.
            if (AppConfig.PreferredFont != SelriTra.Models.Enums.PreferredFont.Default)
            {
                Column0.Width = 55;
                Column4.Width = 75;
            }
            else
            {
                Column0.Width = 45;
                Column4.Width = 60;
            }
        }

        void OnH2HEventSelectTapped(object sender, EventArgs e)
        {
            // Forwards the tapped layout as sender; the row's data is its BindingContext.
            H2HEventSelectTapped?.Invoke(sender, e);
        }

        void OnWinnerPlayerTapped(object sender, EventArgs e)
        {
            WinnerPlayerTapped?.Invoke(sender, e);
        }
    }
}
