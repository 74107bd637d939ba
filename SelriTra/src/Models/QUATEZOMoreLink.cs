using SelriTra.Controls;
using SelriTra.Enums.Models;

namespace SelriTra.Models
{
    /// <summary>
    /// Link entry in the more menu; LinkType decides how PageNameOrUri is read.
    /// </summary>
    public class QUATEZOMoreLink : QUATEZOTextLink
    {
        #region Properties

        public QUATEZOLinkType LinkType { get; set; }

        /// <summary>
        /// Typed as object so it can hold any icon source the view accepts.
        /// </summary>
        public object LaunchIcon { get; set; }

        /// <summary>
        /// Depending on type, this can be a navigation page, an action to perform, and/or a URI.
        /// </summary>
        public string PageNameOrUri { get; set; }

        #endregion
    }
}
