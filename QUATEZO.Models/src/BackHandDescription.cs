/*
 * Single-text wrapper used as the BackHand value of Head2HeadPlayerStats.
 */
namespace QUATEZO.Models.Services
{
    public class BackHandDescription
    {
        public string Description { get; set; }
    }
}
