/*
 * Extends profile content with a sponsor, and the stats and rankings breakdown responses use it as
 * their Content.
 */
namespace SelriTra.Features.Player.Models
{
    public class PlayerProfileStatContent : PlayerProfileContent
    {
        public PlayerProfileSponsor Sponsor { get; set; }
    }
}
