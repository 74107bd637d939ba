using SelriTra.Models;
using SelriTra.Utils;

namespace SelriTra.Controls
{
    /// <summary>
    /// One group of calendar tournaments under its heading.
    /// </summary>
    public class CalenderEventList : GroupedList<string, TournamentCalendar>
    {
    }
}
