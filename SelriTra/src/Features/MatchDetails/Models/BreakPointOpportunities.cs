/*
 * A nullable count plus an IsStatBetter flag, both null when absent.
 */
namespace SelriTra.Features.MatchDetails.Models;


public class BreakPointOpportunities
{
    public short? Number { get; set; }
    public bool? IsStatBetter { get; set; }
}
