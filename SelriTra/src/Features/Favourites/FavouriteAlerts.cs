/*
 * The root object saved as JSON under the "FavouriteAlerts" key: favourite players, favourite
 * tournaments and the recorded channel names. The constructor's empty lists stay in place when the
 * JSON leaves a property out.
 */
using System.Collections.Generic;

namespace SelriTra.Features.Favourites
{
    public class FavouriteAlerts
    {
        public List<PlayerSettings> FavPlayersSettings { get; set; }

        public List<TournamentSettings> FavTournamentsSettings { get; set; }

        public List<string> SubscribedChannels { get; set; }

        public FavouriteAlerts()
        {
            FavPlayersSettings = new List<PlayerSettings>();
            FavTournamentsSettings = new List<TournamentSettings>();
            SubscribedChannels = new List<string>();
        }
    }
}
