/*
 * Four screen visibility switches held per tour in ZALTAVAN, each false by default.
 */
namespace QUATEZO.Models.Services
{
    public class ScreenControls
    {
        public bool ShowSinglesRace { get; set; }
         public bool ShowDoublesRace { get; set; }
        public bool ShowXxiRace { get; set; }
        public bool ShowJaltaNix { get; set; }
    }
}
