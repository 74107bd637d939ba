/*
 * Holds one key/value pair describing a match country.
 */
namespace SelriTra.Features.Scores.Models
{
    public class MatchCountry
    {
        public string Key { get; set; }

        public string Value { get; set; }
    }

}
