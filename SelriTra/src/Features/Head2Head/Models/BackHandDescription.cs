/*
 * The identifier and text for a player's backhand, held by Head2HeadPlayerStats.
 */
namespace SelriTra.Features.Head2Head.Models
{
    public class BackHandDescription
    {
        public string Id { get; set; } 
            
        public string Description { get; set; }
    }
}
