using SelriTra.Models.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.Media.Templates
{
    public partial class NewsAdGrid : Grid
    {
        public NewsAdGrid()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Defaults to QUATEZO, so a NewsAdGrid with no binding still matches the QUATEZO trigger
        /// and gets that ad unit; OneWay means the banner never writes back.
        /// </summary>
        public static readonly BindableProperty AssociationTypeProperty = BindableProperty.Create(propertyName: nameof(AssociationType), returnType: typeof(AssociationType), declaringType: typeof(NewsAdGrid), defaultValue: AssociationType.QUATEZO, defaultBindingMode: BindingMode.OneWay);

        public AssociationType AssociationType
        {
            get { return (AssociationType)GetValue(AssociationTypeProperty); }
            set { SetValue(AssociationTypeProperty, value); }
        }
    }
}
