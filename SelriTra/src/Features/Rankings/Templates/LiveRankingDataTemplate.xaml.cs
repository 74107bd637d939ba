using SelriTra.Features.Config;
using FFImageLoading.Transformations;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Rankings.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LiveRankingDataTemplate : ContentView
    {
        public LiveRankingDataTemplate()
        {
            InitializeComponent();
        }

        public event EventHandler TopCourtTapped;
        private void OnTopCourtTapped(object sender, EventArgs e)
        {
            // Raised with this row as sender, not the tapped inner view.
            TopCourtTapped?.Invoke(this, e);
        }
        public event EventHandler PlayerTapped;
        private void OnPlayer_Tapped(object sender, EventArgs e)
        {
            PlayerTapped?.Invoke(this, e);
        }
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Runs on every rebind, so recycled rows pick up a font change; only the default font keeps the
            // XAML widths 31 and 30, other fonts widen both columns by 10.
            if(AppConfig.PreferredFont != SelriTra.Models.Enums.PreferredFont.Default)
            {
                rankcolumn.Width = new GridLength(41);
                movementcolumn.Width = new GridLength(40);
            }
            else
            {
                rankcolumn.Width = new GridLength(31);
                movementcolumn.Width = new GridLength(30);
            }
        }
       
    }
}
