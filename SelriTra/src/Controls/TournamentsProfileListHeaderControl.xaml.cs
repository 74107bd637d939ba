/*
 * A reusable header row built on a Grid that exposes four header texts, four column widths and a
 * bottom-border flag as bindable properties, so a page can set or bind them. The compiled XAML
 * loaded in the constructor creates four labels named Col1Label to Col4Label. The write-only
 * HasEqualSpaceCol setter reaches into those labels directly rather than going through a bindable
 * property.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TournamentsProfileListHeaderControl : Grid
	{
        /// <summary>
        /// The four text properties have no default value, so each header text stays null until it
        /// is set or bound.
        /// </summary>
        public static readonly BindableProperty FirstHeaderTextProperty =
            BindableProperty.Create(nameof(FirstHeaderText), typeof(string), typeof(TournamentsProfileListHeaderControl));
        public static readonly BindableProperty SecondHeaderTextProperty =
            BindableProperty.Create(nameof(SecondHeaderText), typeof(string), typeof(TournamentsProfileListHeaderControl));
        public static readonly BindableProperty ThirdHeaderTextProperty =
            BindableProperty.Create(nameof(ThirdHeaderText), typeof(string), typeof(TournamentsProfileListHeaderControl));
        public static readonly BindableProperty FourthHeaderTextProperty =
            BindableProperty.Create(nameof(FourthHeaderText), typeof(string), typeof(TournamentsProfileListHeaderControl));

        /// <summary>
        /// Each width defaults to GridLength.Star, a proportional weight of one, so a column stays
        /// proportional unless a caller gives it another GridLength.
        /// </summary>
        public static readonly BindableProperty FirstColumnWidthProperty =
            BindableProperty.Create(nameof(FirstColumnWidth), typeof(GridLength), typeof(TournamentsProfileListHeaderControl), GridLength.Star);
        public static readonly BindableProperty SecondColumnWidthProperty =
            BindableProperty.Create(nameof(SecondColumnWidth), typeof(GridLength), typeof(TournamentsProfileListHeaderControl), GridLength.Star);
        public static readonly BindableProperty ThirdColumnWidthProperty =
            BindableProperty.Create(nameof(ThirdColumnWidth), typeof(GridLength), typeof(TournamentsProfileListHeaderControl), GridLength.Star);
        public static readonly BindableProperty FourthColumnWidthProperty =
            BindableProperty.Create(nameof(FourthColumnWidth), typeof(GridLength), typeof(TournamentsProfileListHeaderControl), GridLength.Star);

        /// <summary>
        /// Defaults to false, so no bottom border is requested unless the caller opts in.
        /// </summary>
        public static readonly BindableProperty HasBorderBottomProperty =
            BindableProperty.Create(nameof(HasBorderBottom), typeof(bool), typeof(TournamentsProfileListHeaderControl), false);
        
        /// <summary>
        /// The CLR properties only wrap GetValue and SetValue, so a value set in code and a value
        /// arriving through a binding share the same store.
        /// </summary>
        public string FirstHeaderText
        {
            get => (string)GetValue(FirstHeaderTextProperty);
            set => SetValue(FirstHeaderTextProperty, value);
        }
        
        public string SecondHeaderText
        {
            get => (string)GetValue(SecondHeaderTextProperty);
            set => SetValue(SecondHeaderTextProperty, value);
        }
        
        public string ThirdHeaderText
        {
            get => (string)GetValue(ThirdHeaderTextProperty);
            set => SetValue(ThirdHeaderTextProperty, value);
        }
        
        public string FourthHeaderText
        {
            get => (string)GetValue(FourthHeaderTextProperty);
            set => SetValue(FourthHeaderTextProperty, value);
        }

        public GridLength FirstColumnWidth
        {
            get => (GridLength)GetValue(FirstColumnWidthProperty);
            set => SetValue(FirstColumnWidthProperty, value);
        }

        public GridLength SecondColumnWidth
        {
            get => (GridLength)GetValue(SecondColumnWidthProperty);
            set => SetValue(SecondColumnWidthProperty, value);
        }

        public GridLength ThirdColumnWidth
        {
            get => (GridLength)GetValue(ThirdColumnWidthProperty);
            set => SetValue(ThirdColumnWidthProperty, value);
        }

        public GridLength FourthColumnWidth
        {
            get => (GridLength)GetValue(FourthColumnWidthProperty);
            set => SetValue(FourthColumnWidthProperty, value);
        }

        public bool HasBorderBottom
        {
            get => (bool)GetValue(HasBorderBottomProperty);
            set => SetValue(HasBorderBottomProperty, value);
        }

        /// <summary>
        /// Write-only and not bindable. True centers all four labels; false returns early and
        /// leaves their current alignment, so setting false after true does not undo the centering.
        /// </summary>
        public bool HasEqualSpaceCol
        {
            set
            {
                if (!value)
                    return;

                // The chained assignment evaluates from right to left, so all four labels end up
                // with LayoutOptions.Center.
                Col1Label.HorizontalOptions = Col2Label.HorizontalOptions = Col3Label.HorizontalOptions = Col4Label.HorizontalOptions =
                    LayoutOptions.Center;
            }
        }

        public TournamentsProfileListHeaderControl ()
		{
			// This builds the XAML tree and assigns Col1Label to Col4Label. It must run before
			// HasEqualSpaceCol is set, because that setter dereferences the labels.
			InitializeComponent ();
        }
    }
}
