/*
 * A Frame-based button that exposes a bindable title, font icon and command, and raises its own
 * Tapped event when its tap gesture fires. SetColor recolours the title label, border and icon
 * from application resources, depending on the theme and association type, while IsEnable only
 * dims the frame. TitleLbl and LunchIcon come from the compiled XAML, which the constructor loads
 * through InitializeComponent before any member can reach them.
 */
using SelriTra.Models.Enums;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RightImageButton : Frame
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(RightImageButton), string.Empty, BindingMode.TwoWay);
        /// <summary>
        /// The default icon is read from Application.Current.Resources when the type is first
        /// initialised, so the "ExternalIconDark" resource must already be loaded at that point or
        /// the lookup throws.
        /// </summary>
        public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create(nameof(ImageSource), typeof(FontImageSource), typeof(RightImageButton), Application.Current.Resources["ExternalIconDark"], BindingMode.TwoWay);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(System.Windows.Input.ICommand), typeof(RightImageButton), null, BindingMode.TwoWay);
        public RightImageButton()
        {
            InitializeComponent();
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// Write-only, and it changes only the opacity (1 or 0.35), not IsEnabled, so the tap
        /// gesture still raises Tapped while the button looks disabled.
        /// </summary>
        public bool IsEnable
        {
            set
            {
                if (value)
                    Opacity = 1;
                else
                    Opacity = 0.35;
            }
        }

        public void SetColor(AssociationType associationType)
        {
            // In the light theme, association values other than QUATEZO and LORVOTIX leave the colours
            // unchanged.
            if (!App.HasDarkTheme)
            {
                if (associationType == AssociationType.QUATEZO)
                {
                    LunchIcon.Source = (FontImageSource)Application.Current.Resources["ExternalIconDark"];
                    var borderColor = (Color)Application.Current.Resources["QUATEZOPrimaryColor"];
                    TitleLbl.TextColor = borderColor;
                    BorderColor = borderColor;
                }
                else if (associationType == AssociationType.LORVOTIX)
                {
                    LunchIcon.Source = (FontImageSource)Application.Current.Resources["LORVOTIXExternalIconDark"];
                    var borderColor = (Color)Application.Current.Resources["LORVOTIXPrimaryColor"];
                    TitleLbl.TextColor = borderColor;
                    BorderColor = borderColor;
                }
            }
            else
            {
                // In the dark theme every association type gets the same white colour, and the
                // icon is left as it was.
                var borderColor = (Color)Application.Current.Resources["QUATEZOWhite"];
                TitleLbl.TextColor = borderColor;
                BorderColor = borderColor;
            }
        }
        public FontImageSource ImageSource
        {
            get { return (FontImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }
        public System.Windows.Input.ICommand Command
        {
            get { return (System.Windows.Input.ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }
        public event EventHandler<EventArgs> Tapped;

        /// <summary>
        /// Passes on the gesture recognizer's sender, not this control, as the sender of Tapped.
        /// </summary>
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Tapped?.Invoke(sender, e);
        }
    }
}
