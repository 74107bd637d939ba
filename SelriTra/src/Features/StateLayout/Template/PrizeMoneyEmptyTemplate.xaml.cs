/*
 * Xamarin.Forms grid whose content and layout are defined in its XAML markup.
 */
namespace SelriTra.Features.StateLayout.Template
{
    public partial class PrizeMoneyEmptyTemplate : global::Xamarin.Forms.Grid
    {
        public PrizeMoneyEmptyTemplate()
        {
            // Builds the children declared in XAML; without this call the grid stays empty.
            this.InitializeComponent();
        }
    }
}
