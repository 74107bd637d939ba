using System.Collections.Generic;
using SelriTra.Models;

namespace SelriTra.Controls
{
    /// <summary>
    /// A header filter that also keeps a player search's state: its busy flag and results.
    /// </summary>
    public class FilterHeaderControl : FilterTextHeaderControl
    {
        public bool ShowIndicator { get; set; }

        public List<PlayerInfo> PlayersItemSource { get; set; }
    }
}
