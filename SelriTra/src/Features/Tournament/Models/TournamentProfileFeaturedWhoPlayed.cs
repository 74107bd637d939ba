/*
 * Maps the who-played response, whose JSON "Content" object carries the list of featured players.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using SelriTra.Models;

namespace SelriTra.Features.Tournament.Models
{
    public class TournamentProfileFeaturedWhoPlayed
    {
        public List<PlayerInfo> FeaturedPlayers { get; set; }
    }
    
    public class TournamentProfileWhoPlayed
    {
        [JsonPropertyName("Content")]
        public TournamentProfileFeaturedWhoPlayed Content { get; set; }
    }
}
