/*
 * Picks the image to show for a player: PlayerImage takes the gladiator URL when the JSON
 * HasGladiator flag is set, otherwise the headshot URL, and prefixes the base image URL from
 * App.CurrentSettings.
 */
using System.Text.Json.Serialization;

namespace SelriTra.Features.Player.Models
{
    public class PlayerDetails
    {
        public string PlayerHeadshotUrl { get; set; }

        public string PlayerGladiatorUrl { get; set; }

        [JsonPropertyName("HasGladiator")]
        public bool IsPlayerHeadshotGladiator { get; set; }

        public string PlayerImage
        {
            get
            {
                // A null chosen URL falls back to Constants.DefaultImage without trying the other
                // URL.
                if (!IsPlayerHeadshotGladiator)
                {
                    if (PlayerHeadshotUrl == null) return Constants.DefaultImage;
                    return App.CurrentSettings.BaseImageUrl + PlayerHeadshotUrl;
                }
                else
                {
                    if (PlayerGladiatorUrl == null) return Constants.DefaultImage;
                    return App.CurrentSettings.BaseImageUrl + PlayerGladiatorUrl;
                }
            }
        }


        public string TopCourtUri { get; set; }
    }
}
