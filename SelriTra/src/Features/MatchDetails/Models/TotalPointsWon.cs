/*
 * Percent, dividend and divisor as nullable shorts plus an IsStatBetter flag.
 */
namespace SelriTra.Features.MatchDetails.Models;


public class TotalPointsWon
{
    public short? Percent { get; set; }
    public short? Dividend { get; set; }
    public short? Divisor { get; set; }
    public bool? IsStatBetter { get; set; }
}
