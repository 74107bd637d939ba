using System.Windows.Input;
using SelriTra.Features.Scores.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DrawMatchGrid : Grid
    {
        #region Bindable Properties

        /// <summary>
        /// The registered name "TextColor" must match the CLR property name, or XAML bindings and
        /// setters will not find it. The other properties follow the same rule. The default is
        /// white until a page sets a colour.
        /// </summary>
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(DrawMatchGrid), Color.White);

        public static readonly BindableProperty IsDoublesProperty = BindableProperty.Create("IsDoubles", typeof(bool), typeof(DrawMatchGrid), false);

        /// <summary>
        /// Team1, Team2 and Match default to null, so the XAML must show something sensible when no
        /// data is bound yet.
        /// </summary>
        public static readonly BindableProperty Team1Property = BindableProperty.Create("Team1", typeof(DrawMatchTeam), typeof(DrawMatchGrid), null);

        public static readonly BindableProperty Team2Property = BindableProperty.Create("Team2", typeof(DrawMatchTeam), typeof(DrawMatchGrid), null);

        /// <summary>
        /// This stays null unless a page supplies a command, so nothing runs when the match is
        /// chosen until one is bound.
        /// </summary>
        public static readonly BindableProperty MatchSelectedCommandProperty = BindableProperty.Create("MatchSelectedCommand", typeof(ICommand), typeof(DrawMatchGrid), null);

        public static readonly BindableProperty MatchProperty = BindableProperty.Create("Match", typeof(DrawMatch), typeof(DrawMatchGrid), null);

        public Color TextColor
        {
            // This cast holds because the property was registered as Color, which keeps stored
            // values of that type.
            get => (Color)GetValue(TextColorProperty);

            set => SetValue(TextColorProperty, value);
        }

        public bool IsDoubles
        {
            get => (bool)GetValue(IsDoublesProperty);

            set => SetValue(IsDoublesProperty, value);
        }

        public DrawMatchTeam Team1
        {
            get => (DrawMatchTeam)GetValue(Team1Property);

            set => SetValue(Team1Property, value);
        }

        public DrawMatchTeam Team2
        {
            get => (DrawMatchTeam)GetValue(Team2Property);

            set => SetValue(Team2Property, value);
        }

        public ICommand MatchSelectedCommand
        {
            get => (ICommand)GetValue(MatchSelectedCommandProperty);

            set => SetValue(MatchSelectedCommandProperty, value);
        }

        public DrawMatch Match
        {
            get => (DrawMatch)GetValue(MatchProperty);

            set => SetValue(MatchProperty, value);
        }
        #endregion

        public DrawMatchGrid()
        {
            // This builds the child views from the XAML, which is compiled at build time because
            // of the XamlCompilation attribute.
            InitializeComponent();
        }
    }
}
