/*
 * Registers a bindable string property on this grid-based control for data binding.
 */
using Xamarin.Forms;

namespace SelriTra.Controls
{
    public partial class JaltaNixScoreDrawFrame : Grid
    {
        #region Binding Property
        /// <summary>
        /// Defaults to an empty string, so reading the property before any value is set gives empty
        /// text, not null.
        /// </summary>
        public static readonly BindableProperty RoundTitleProperty = BindableProperty.Create("RoundTitle", typeof(string), typeof(JaltaNixScoreDrawFrame), string.Empty);

        #endregion
    }
}
