/*
 * Wrapper exposing the menu tags via Content; Content starts null.
 */
namespace QUATEZO.Models.Services
{
    public class NewsMenuResponse
    {
        public NewsMenuContent Content { get; set; }
    }
}
