/*
 * Points and prize for one round; Prize is an int kept beside a separate preformatted
 * PrizeFormatted string.
 */
namespace QUATEZO.Models.Services
{
    public class RoundPointPrize
    {
        public string RoundName { get; set; }
        public int Points { get; set; }
        public int Prize { get; set; }
        public string CurrSymbol { get; set; }
        public string PrizeFormatted { get; set; }
    }
}
