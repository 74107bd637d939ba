/*
 * Base model for a titled link with a string icon and an untyped font icon.
 */
namespace SelriTra.Models
{
    public class QUATEZOTextLink
    {
        #region Properties

        public string Icon { get; set; }

        public object FontIcon { get; set; }

        public string Title { get; set; }

        #endregion
    }
}
