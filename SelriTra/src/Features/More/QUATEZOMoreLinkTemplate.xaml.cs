/*
 * A menu-link row whose write-only properties adjust controls declared in its XAML: the title's
 * style, the icon's width, and the bottom divider's visibility and color.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.More
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class QUATEZOMoreLinkTemplate : Grid
    {
        public QUATEZOMoreLinkTemplate()
        {
            InitializeComponent();
        }

        public bool HasBoldStyle
        {
            set
            {
                if (value)
                {
                    // Looks the style up in this grid's own resource dictionary, so both style
                    // keys must be defined there.
                    MenuTitleLabel.Style = Resources["MenuTextStyle"] as Style;
                }
                else
                {
                    MenuTitleLabel.Style = Resources["MenuDefaultTextStyle"] as Style;
                }
            }
        }

        public bool HasMenuIcon
        {
            set
            {
                // Only false acts; setting true later does not restore the icon's width or margin.
                if (!value)
                {
                    MenuIconImg.WidthRequest = 0;
                    MenuIconImg.Margin = 0;
                    // Shifts the whole row six units left.
                    Margin = new Thickness(-6, 0, 0, 0);
                }
            }
        }

        public bool HasBottomBorder
        {
            set
            {
                BottomBoxView.IsVisible = value;
            }
        }

        public Color BottomBorderColor
        {
            set
            {
                BottomBoxView.BackgroundColor = value;
            }
        }
    }
}
