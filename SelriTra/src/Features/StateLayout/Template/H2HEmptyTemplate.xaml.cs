/*
 * Code-behind for a ContentView compiled from XAML at build time; all of its content comes from
 * the markup, and the class adds no state or members.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SelriTra.Features.StateLayout.Template
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class H2HEmptyTemplate : ContentView
    {
        #region fields       

        #endregion

        #region Bindable Properties

        #endregion

        #region Constructors

        public H2HEmptyTemplate()
        {            
            // Builds the child views declared in the XAML; without this call the view renders
            // empty.
            InitializeComponent();
        }
        #endregion

        #region Public Methods
        #endregion
    }

}
