/*
 * Code-behind for a key-moments view that passes visibility and a collection of commentary items
 * straight to the list view declared in its XAML.
 */
using SelriTra.Features.MatchDetails.Models;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.MatchDetails.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MatchDetailsKeyMomentsTemplate : ContentView
    {
        public MatchDetailsKeyMomentsTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Write-only; hiding the list keeps its items bound, so showing it again needs no reload.
        /// </summary>
        public bool HasKeyMoment
        {
            set
            {
                KeyMomentListview.IsVisible = value;
            }
        }

        public ObservableCollection<CommentaryInfo> KeyMoments
        {
            // Null comes back as null, while any other source type assigned elsewhere makes this
            // cast throw.
            get => (ObservableCollection<CommentaryInfo>)KeyMomentListview.ItemsSource;
            set => KeyMomentListview.ItemsSource = value;
        }
    }
}
