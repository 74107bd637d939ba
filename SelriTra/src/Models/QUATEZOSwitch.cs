/*
 * Adds to a text link a switch type, an on/off state and an info message; none of these raise
 * change notifications.
 */
using SelriTra.Controls;
using SelriTra.Models.Enums;

namespace SelriTra.Models
{
    public class QUATEZOSwitch : QUATEZOTextLink
    {
        #region Properties

        public QUATEZOSwitchType SwitchType { get; set; }

        public bool SwitchState { get; set; }

        public string InfoMsg { get; set; }

        #endregion
    }
}
