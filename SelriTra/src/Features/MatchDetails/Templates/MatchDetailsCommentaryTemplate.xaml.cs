/*
 * Code-behind for a commentary view that hands its visibility flag and its collection of
 * commentary items directly to the list view declared in its XAML.
 */
using SelriTra.Features.MatchDetails.Models;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.MatchDetails.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MatchDetailsCommentaryTemplate : ContentView
    {
        public MatchDetailsCommentaryTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Write-only, so visibility cannot be read back here; hiding the list leaves its bound
        /// items in place.
        /// </summary>
        public bool HasCommentry
        {
            set
            {
                CommentryListView.IsVisible = value;
            }
        }

        public ObservableCollection<CommentaryInfo> Commentaries
        {
            get => (ObservableCollection<CommentaryInfo>)CommentryListView.ItemsSource;
            set => CommentryListView.ItemsSource = value;
        }
    }
}
