using Xamarin.Forms;

namespace SelriTra.Controls
{
    public partial class BrandingControl : Grid
    {
        public BrandingControl()
        {
            // Must run first, because BrandImage and BrandingRow are created here.
            InitializeComponent();

            // If it's empty, just don't have it appear at all.
            if (string.IsNullOrEmpty(App.JointAppSettingsContent.AppSponsorSmall.ImageDarkMode))
            {
                // Zeroing both image and control keeps the strip from taking space.
                BrandImage.HeightRequest = 0;
                HeightRequest = 0;
                return;
            }

            // Set image and show the row
            BrandImage.Source = App.JointAppSettingsContent.AppSponsorSmall.ImageDarkMode;
            // Fixed 31-unit row minus the 8+8 margin leaves the logo 15 units tall.
            BrandingRow.Height = (GridLength)31;
            BrandImage.Margin = new Thickness(0, 8, 0, 8);
        }
    }
}
