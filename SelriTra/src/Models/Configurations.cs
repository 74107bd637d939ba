namespace SelriTra.Models
{
    /// <summary>
    /// Feature switches. Loading both tours' calendars together is off: callers ask for one tour.
    /// </summary>
    public static class Configurations
    {
        public static bool BothTournamentsEnabled { get; set; }

        public static bool RelatedTournamentTypesEnabled { get; set; }
    }
}
