namespace SelriTra.Models.Enums
{
    /// <summary>
    /// How the tournament calendar is ordered.
    /// </summary>
    public enum TournamentSchedule
    {
        BySchedule
    }
}
