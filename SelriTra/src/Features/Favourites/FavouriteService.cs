/*
 * Keeps the user's favourite players and tournaments, each with notification toggles, together
 * with a list of channel names. All of it lives in one FavouriteAlerts object that is loaded from
 * file storage at construction and rewritten whole after changes. Channels are named
 * "<id>:<kind>", plus a standalone "breakingnews". Mutations set a modified flag that
 * GetSubscribedChannels clears. Removing a favourite and toggling breaking news also call
 * NotificationService. Adding or modifying a favourite only changes the recorded list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using SelriTra.Abstractions;
using SelriTra.Features.Config;
using SelriTra.Models;
using SelriTra.Models.Enums;
using SelriTra.Utils;

namespace SelriTra.Features.Favourites
{
    public class FavouriteService : IFavouriteService
    {
        #region PROTECTED CONTROLS
        protected readonly IFileService PZFileService;
        protected readonly INotificationService NotificationService;
        #endregion

        #region PrIVATE CONTROLS
        /// <summary>
        /// The only in-memory copy of the favourites; every getter reads it and SaveAlertsToFile
        /// serializes all of it, so a change is persisted only when a save follows.
        /// </summary>
        private readonly FavouriteAlerts _favouriteAlerts;
        /// <summary>
        /// Set to true by the mutating methods and cleared by GetSubscribedChannels or
        /// SetFavouritesModified(false).
        /// </summary>
        private bool _isFavouritesModified;
        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// Services are resolved from the ServiceLocator, so both must be registered before this
        /// constructor runs.
        /// </summary>
        public FavouriteService()
        {
            PZFileService = ServiceLocator.Instance.Resolve<IFileService>();
            NotificationService = ServiceLocator.Instance.Resolve<INotificationService>();
            var fileData = PZFileService.Read("FavouriteAlerts");

            // A null or empty read gives an empty FavouriteAlerts; otherwise any deserialization
            // exception escapes the constructor.
            _favouriteAlerts = string.IsNullOrEmpty(fileData) ? new FavouriteAlerts() : JsonSerializer.Deserialize<FavouriteAlerts>(fileData);
        }
        #endregion

        #region INTERFACE IMPLEMENTATION
        /// <summary>
        /// Returns Success for a new player and for one that is already a favourite. Returns
        /// MaxCountExceeded at the cap, and SaveError for any exception, including one from the
        /// file write after the in-memory add.
        /// </summary>
        public FavouriteAlertsErrorType AddFavoritePlayer(PlayerSettings playerSettings, AssociationType associationType)
        {
            try
            {
                // Duplicates are found by exact PlayerId equality, so a repeat add changes nothing
                // but still saves.
                if (_favouriteAlerts.FavPlayersSettings.FindIndex(p => p.PlayerDetails.PlayerId == playerSettings.PlayerDetails.PlayerId) < 0)
                {
                    // The association flag is stamped on the caller's PlayerInfo before the cap
                    // check, so a refused player still carries it; GetFavoritePlayersList then
                    // counts only already-stored players of that association.
                    playerSettings.PlayerDetails.IsLORVOTIXPlayer = associationType == AssociationType.LORVOTIX;
                    // At most 20 favourites per association; the 21st LORVOTIX player is refused while
                    // other players can still be added.
                    if (GetFavoritePlayersList(associationType).Count >= 20)
                    {
                        return FavouriteAlertsErrorType.MaxCountExceeded;
                    }
                    // New favourites always start with news and highlights on, which matches the
                    // one channel recorded below.
                    playerSettings.Notifications.NewsHighlights = true;
                    _favouriteAlerts.FavPlayersSettings.Add(playerSettings);

                    // For PlayerId "123" this records "123:newsandhighlights".
                    var notificationsSelected = new List<string>
                    {
                        $"{playerSettings.PlayerDetails.PlayerId}:newsandhighlights"
                    };

                    _favouriteAlerts.SubscribedChannels.AddRange(notificationsSelected);
                }

                // Reached for a duplicate as well, so the modified flag is raised even when
                // nothing changed.
                _isFavouritesModified = true;
                SaveAlertsToFile();
            }
            catch (Exception)
            {
                return FavouriteAlertsErrorType.SaveError;
            }

            return FavouriteAlertsErrorType.Success;
        }

        /// <summary>
        /// Replaces the stored toggles with the given ones and rebuilds that player's recorded
        /// channels. NotificationService is not called here.
        /// </summary>
        public FavouriteAlertsErrorType ModifyFavoritePlayer(PlayerSettings playerSettings)
        {
            try
            {
                // An id that is not a favourite leaves playerInfo null; the exception that follows
                // is caught and reported as SaveError.
                var playerInfo = _favouriteAlerts.FavPlayersSettings.FirstOrDefault(p => p.PlayerDetails.PlayerId == playerSettings.PlayerDetails.PlayerId);

                // The stored settings now share the caller's Notifications object, so later
                // changes the caller makes to it show up here too.
                playerInfo.Notifications = playerSettings.Notifications;
                // The new toggles are read back through playerInfo. For example, NewsHighlights
                // and Results set for "123" give "123:newsandhighlights" and "123:results".
                var notificationsSelected = FindPlayerChannelsUserSelected(playerInfo);

                // Drops every channel whose name starts with the id and a colon, then adds the current
                // selection, so toggles replace rather than accumulate. Other ids that start with
                // this one are kept, e.g. "12" does not match "123:results".
                _favouriteAlerts.SubscribedChannels.RemoveAll(item => item.StartsWith(playerInfo.PlayerDetails.PlayerId + ":", StringComparison.Ordinal));
                _favouriteAlerts.SubscribedChannels.AddRange(notificationsSelected);
                _isFavouritesModified = true;
                SaveAlertsToFile();
            }
            catch (Exception)
            {
                return FavouriteAlertsErrorType.SaveError;
            }

            return FavouriteAlertsErrorType.Success;
        }

        public void RemoveFavoritePlayer(PlayerInfo playerInfo)
        {
            // Does nothing for a player that is not a favourite. There is no catch, so service or
            // file errors reach the caller.
            var playerSettings = _favouriteAlerts.FavPlayersSettings.FirstOrDefault(e => e.PlayerDetails.PlayerId == playerInfo.PlayerId);

            if (playerSettings is not null)
            {
                // The channels are derived from the stored toggles before the settings are
                // removed, because nothing else holds them afterwards.
                var channelNameList = FindPlayerChannelsUserSelected(playerSettings);

                _favouriteAlerts.FavPlayersSettings.Remove(playerSettings);
                _isFavouritesModified = true;
                // Unsubscribes only the channels the current toggles imply, not every recorded
                // name with this id prefix.
                NotificationService.UnSubscribeToChannels(channelNameList.ToArray());
                // Every computed channel is removed from the recorded list, even if an earlier one
                // was missing.
                channelNameList.ForEach(ch => _favouriteAlerts.SubscribedChannels.Remove(ch));
                SaveAlertsToFile();
            }
        }

        /// <summary>
        /// Returns ids only; players are split by the LORVOTIX flag set when they were added.
        /// </summary>
        public List<string> GetFavoritePlayersList(AssociationType associationType)
        {
            if (associationType == AssociationType.LORVOTIX)
            {
                return _favouriteAlerts.FavPlayersSettings.Where(p => p.PlayerDetails.IsLORVOTIXPlayer).Select(p => p.PlayerDetails.PlayerId).ToList();
            }

            // Equals(false) selects every player not flagged LORVOTIX, so the non-LORVOTIX call
            // covers all other associations.
            return _favouriteAlerts.FavPlayersSettings.Where(p => p.PlayerDetails.IsLORVOTIXPlayer.Equals(false)).Select(p => p.PlayerDetails.PlayerId).ToList();
        }

        /// <summary>
        /// Returns the stored PlayerInfo objects themselves, filtered by the same flag as
        /// GetFavoritePlayersList.
        /// </summary>
        public List<PlayerInfo> GetFavoritePlayersDetailsList(AssociationType associationType)
        {
            if (associationType == AssociationType.LORVOTIX)
            {
                return _favouriteAlerts.FavPlayersSettings.Where(p => p.PlayerDetails.IsLORVOTIXPlayer).Select(p => p.PlayerDetails).ToList();
            }

            return _favouriteAlerts.FavPlayersSettings.Where(p => p.PlayerDetails.IsLORVOTIXPlayer.Equals(false)).Select(p => p.PlayerDetails).ToList();
        }

        /// <summary>
        /// Returns null when the id is not a favourite; the match is exact and case-sensitive.
        /// </summary>
        public PlayerSettings GetFavoritePlayerSettings(string playerId)
        {
            return _favouriteAlerts.FavPlayersSettings.FirstOrDefault(p => p.PlayerDetails.PlayerId == playerId);
        }

        public bool IsFavoritePlayer(string playerId)
        {
            return _favouriteAlerts.FavPlayersSettings.Any(p => p.PlayerDetails.PlayerId == playerId);
        }

        /// <summary>
        /// Mirrors AddFavoritePlayer for tournaments, keyed by EventId, with the same return codes
        /// and the same save on duplicates.
        /// </summary>
        public FavouriteAlertsErrorType AddFavoriteTournament(TournamentSettings tournamentSettings, AssociationType associationType)
        {
            try
            {
                if (_favouriteAlerts.FavTournamentsSettings.FindIndex(e => e.TournamentDetails.EventId == tournamentSettings.TournamentDetails.EventId) < 0)
                {
                    // Stamped on the caller's TournamentCalendar before the cap check, as with
                    // players.
                    tournamentSettings.TournamentDetails.IsLORVOTIXTournment = associationType == AssociationType.LORVOTIX;
                    // At most 10 tournaments per association, so with 10 LORVOTIX tournaments
                    // stored the 11th is refused.
                    if (GetFavoriteTournamentsList(associationType).Count >= 10)
                    {
                        return FavouriteAlertsErrorType.MaxCountExceeded;
                    }
                    tournamentSettings.Notifications.NewsHighlights = true;
                    _favouriteAlerts.FavTournamentsSettings.Add(tournamentSettings);

                    var notificationsSelected = new List<string>
                    {
                        $"{tournamentSettings.TournamentDetails.EventId}:newsandhighlights"
                    };

                    // For EventId "e7" this records "e7:newsandhighlights", the only channel kind
                    // tournaments have.
                    _favouriteAlerts.SubscribedChannels.AddRange(notificationsSelected);
                }

                _isFavouritesModified = true;
                SaveAlertsToFile();
            }
            catch (Exception)
            {
                return FavouriteAlertsErrorType.SaveError;
            }

            return FavouriteAlertsErrorType.Success;
        }

        /// <summary>
        /// An EventId that is not a favourite throws on the null result and returns SaveError.
        /// </summary>
        public FavouriteAlertsErrorType ModifyFavoriteTournament(TournamentSettings tournamentSettings)
        {
            try
            {
                var tournamentInfo = _favouriteAlerts.FavTournamentsSettings.FirstOrDefault(e => e.TournamentDetails.EventId == tournamentSettings.TournamentDetails.EventId);

                tournamentInfo.Notifications = tournamentSettings.Notifications;
                // The flag is raised before the channel rebuild, so it stays true even if a later
                // step throws.
                _isFavouritesModified = true;

                var notificationsSelected = FindTournamentChannelsUserSelected(tournamentInfo);
                // The trailing colon keeps other ids that start with this one, as with players.
                _favouriteAlerts.SubscribedChannels.RemoveAll(item => item.StartsWith(tournamentInfo.TournamentDetails.EventId + ":", StringComparison.Ordinal));
                _favouriteAlerts.SubscribedChannels.AddRange(notificationsSelected);
                SaveAlertsToFile();
            }
            catch (Exception)
            {
                return FavouriteAlertsErrorType.SaveError;
            }

            return FavouriteAlertsErrorType.Success;
        }

        /// <summary>
        /// Does nothing for an unknown EventId, and exceptions are not caught.
        /// </summary>
        public void RemoveFavoriteTournament(TournamentCalendar tournament)
        {
            var tournamentSettings = _favouriteAlerts.FavTournamentsSettings.FirstOrDefault(e => e.TournamentDetails.EventId == tournament.EventId);

            if (tournamentSettings is not null)
            {
                // Yields at most one channel, and none if news and highlights was switched off.
                var channelNameList = FindTournamentChannelsUserSelected(tournamentSettings);

                _favouriteAlerts.FavTournamentsSettings.Remove(tournamentSettings);
                _isFavouritesModified = true;
                NotificationService.UnSubscribeToChannels(channelNameList.ToArray());
                // Stops at the first missing channel.
                channelNameList.All(ch => _favouriteAlerts.SubscribedChannels.Remove(ch));
                SaveAlertsToFile();
            }
        }

        /// <summary>
        /// Returns EventIds split by the LORVOTIX flag stamped at add time; the non-LORVOTIX branch
        /// takes every unflagged tournament.
        /// </summary>
        public List<string> GetFavoriteTournamentsList(AssociationType associationType)
        {
            if (associationType == AssociationType.LORVOTIX)
            {
                return _favouriteAlerts.FavTournamentsSettings.Where(p => p.TournamentDetails.IsLORVOTIXTournment).Select(p => p.TournamentDetails.EventId).ToList();
            }

            return _favouriteAlerts.FavTournamentsSettings.Where(p => p.TournamentDetails.IsLORVOTIXTournment.Equals(false)).Select(p => p.TournamentDetails.EventId).ToList();
        }

        /// <summary>
        /// Returns the stored TournamentCalendar objects, not copies made by this method.
        /// </summary>
        public List<TournamentCalendar> GetFavoriteTournamentsDetailsList(AssociationType associationType)
        {
            if (associationType == AssociationType.LORVOTIX)
            {
                return _favouriteAlerts.FavTournamentsSettings.Where(p => p.TournamentDetails.IsLORVOTIXTournment).Select(p => p.TournamentDetails).ToList();
            }

            return _favouriteAlerts.FavTournamentsSettings.Where(p => p.TournamentDetails.IsLORVOTIXTournment.Equals(false)).Select(p => p.TournamentDetails).ToList();
        }

        public TournamentSettings GetFavoriteTournamentSettings(string eventId)
        {
            return _favouriteAlerts.FavTournamentsSettings.FirstOrDefault(e => e.TournamentDetails.EventId == eventId);
        }

        public bool IsFavoriteTournament(string eventId)
        {
            return _favouriteAlerts.FavTournamentsSettings.Any(e => e.TournamentDetails.EventId == eventId);
        }

        /// <summary>
        /// Reading the channels clears the modified flag, so a later IsFavouritesModified call
        /// returns false until the next change.
        /// </summary>
        public string[] GetSubscribedChannels()
        {
            _isFavouritesModified = false;
            return _favouriteAlerts.SubscribedChannels.ToArray();
        }

        /// <summary>
        /// Drops every recorded player and tournament channel and leaves only "breakingnews". It
        /// neither saves, raises the flag nor calls NotificationService.
        /// </summary>
        public void SetDefaultChannels()
        {
            var channelName = new List<string>();
            _favouriteAlerts.SubscribedChannels.Clear();
            channelName.Add("breakingnews");
            _favouriteAlerts.SubscribedChannels.AddRange(channelName);
        }

        /// <summary>
        /// Writes the whole object under the same key the constructor reads. Exceptions propagate,
        /// and the Add and Modify methods turn them into SaveError.
        /// </summary>
        public void SaveAlertsToFile()
        {
            PZFileService.Write("FavouriteAlerts", JsonSerializer.Serialize(_favouriteAlerts));
        }

        public bool IsFavouritesModified()
        {
            return _isFavouritesModified;
        }

        /// <summary>
        /// Lets a caller set or clear the flag directly without touching the data.
        /// </summary>
        public void SetFavouritesModified(bool modifiedFlag)
        {
            _isFavouritesModified = modifiedFlag;
        }

        /// <summary>
        /// Builds names in a fixed order, newsandhighlights, then matchstart, then results, and
        /// returns an empty list when every toggle is off.
        /// </summary>
        public List<string> FindPlayerChannelsUserSelected(PlayerSettings playerDetails)
        {
            var noitificationChannels = new List<string>();

            if (playerDetails.Notifications.NewsHighlights.Equals(true))
            {
                noitificationChannels.Add(playerDetails.PlayerDetails.PlayerId + ":newsandhighlights");
            }

            if (playerDetails.Notifications.MatchStart.Equals(true))
            {
                noitificationChannels.Add(playerDetails.PlayerDetails.PlayerId + ":matchstart");
            }

            if (playerDetails.Notifications.Results.Equals(true))
            {
                noitificationChannels.Add(playerDetails.PlayerDetails.PlayerId + ":results");
            }

            return noitificationChannels;
        }

        /// <summary>
        /// Only the news-and-highlights toggle yields a channel for tournaments.
        /// </summary>
        public List<string> FindTournamentChannelsUserSelected(TournamentSettings tournamentDetails)
        {
            var noitificationChannels = new List<string>();

            if (tournamentDetails.Notifications.NewsHighlights.Equals(true))
            {
                noitificationChannels.Add(tournamentDetails.TournamentDetails.EventId + ":newsandhighlights");
            }

            return noitificationChannels;
        }

        /// <summary>
        /// Syncs the "breakingnews" channel with AppConfig.IsBreakingNewsStatus, then always raises
        /// the flag and saves.
        /// </summary>
        public void SetBreakingNewsSubscription()
        {
            List<string> channelName = new List<string>();
            channelName.Add("breakingnews");

            if (AppConfig.IsBreakingNewsStatus)
            {
                // Subscribing happens only when the name is not yet recorded, so repeated calls
                // while on subscribe once.
                if (!_favouriteAlerts.SubscribedChannels.Contains("breakingnews"))
                {
                    _favouriteAlerts.SubscribedChannels.Add("breakingnews");
                    NotificationService.SubscribeToChannels(channelName.ToArray());
                }
            }
            else
            {
                // Removal and unsubscribe run even if the name was not recorded.
                _favouriteAlerts.SubscribedChannels.Remove("breakingnews");
                NotificationService.UnSubscribeToChannels(channelName.ToArray());
            }

            _isFavouritesModified = true;
            SaveAlertsToFile();
        }

        /// <summary>
        /// Only sets the config flag and saves; the channel list is unchanged until
        /// SetBreakingNewsSubscription runs.
        /// </summary>
        public void SetDefaultAlerts()
        {
            AppConfig.IsBreakingNewsStatus = true;
            SaveAlertsToFile();
        }

        /// <summary>
        /// True if any of the three toggles is on; false for a player that is not a favourite.
        /// </summary>
        public bool IsPlayerNotificationOn(string playerId)
        {
            var playerDetails = GetFavoritePlayerSettings(playerId);

            if (playerDetails is null)
            {
                return false;
            }

            return playerDetails.Notifications.NewsHighlights || playerDetails.Notifications.MatchStart || playerDetails.Notifications.Results;
        }

        /// <summary>
        /// False for an unknown EventId; otherwise the single news-and-highlights toggle.
        /// </summary>
        public bool IsTournamentNotificationOn(string evenId)
        {
            var tournamentDetails = GetFavoriteTournamentSettings(evenId);

            if (tournamentDetails is null)
            {
                return false;
            }

            return tournamentDetails.Notifications.NewsHighlights;
        }

        /// <summary>
        /// player.IsFavorite chooses between adding and removing. Only MaxCountExceeded gives
        /// false, so a SaveError from the add still returns true.
        /// </summary>
        public bool UpdateFavouritePlayer(PlayerInfo player, AssociationType associationType)
        {
            if (player.IsFavorite)
            {
                // Notifications start all off; AddFavoritePlayer then turns news and highlights
                // on.
                var favouiteSettings = new PlayerSettings { PlayerDetails = player, Notifications = new PlayerNotifications() };
                if (AddFavoritePlayer(favouiteSettings, associationType).Equals(FavouriteAlertsErrorType.MaxCountExceeded))
                {
                    return false;
                }
            }
            else
            {
                RemoveFavoritePlayer(player);
            }

            return true;
        }

        /// <summary>
        /// Same decision as UpdateFavouritePlayer, using the tournament's IsFavorite and the
        /// 10-per-association cap.
        /// </summary>
        public bool UpdateFavouriteTournament(TournamentCalendar tournament, AssociationType associationType)
        {
            if (tournament.IsFavorite)
            {
                var favouiteSettings = new TournamentSettings { TournamentDetails = tournament, Notifications = new TournamentNotifications() };
                if (AddFavoriteTournament(favouiteSettings, associationType).Equals(FavouriteAlertsErrorType.MaxCountExceeded))
                {
                    return false;
                }
            }
            else
            {
                RemoveFavoriteTournament(tournament);
            }

            return true;
        }

        /// <summary>
        /// Marks which of the given players are favourites of the association and returns them in a
        /// new list.
        /// </summary>
        public List<PlayerRanking> InitFavPlayers(List<PlayerRanking> players, AssociationType associationType)
        {
            var currentPlayers = new List<PlayerRanking>(players);
            // Every entry is reset first, so favourites removed since the last call end up
            // unmarked.
            currentPlayers.ForEach(obj => { obj.IsFavorite = false; });

            GetFavoritePlayersList(associationType).ForEach(FavPlayers =>
            {
                // Matching ignores case, unlike the exact matches elsewhere: favourite "abc" marks
                // an entry with "ABC". SingleOrDefault throws InvalidOperationException if two
                // entries share an id, ignoring case.
                var player = currentPlayers.SingleOrDefault(player => FavPlayers.Equals(player.PlayerId, StringComparison.OrdinalIgnoreCase));

                if (player != null)
                {
                    player.IsFavorite = true;
                }
            });

            return currentPlayers;
        }

        /// <summary>
        /// Same marking as the PlayerRanking overload, applied to PlayerInfo entries.
        /// </summary>
        public List<PlayerInfo> InitFavPlayers(List<PlayerInfo> players, AssociationType associationType)
        {
            var currentPlayers = new List<PlayerInfo>(players);
            currentPlayers.ForEach(obj => { obj.IsFavorite = false; });

            GetFavoritePlayersList(associationType).ForEach(FavPlayers =>
            {
                var player = currentPlayers.SingleOrDefault(player => FavPlayers.Equals(player.PlayerId, StringComparison.OrdinalIgnoreCase));

                if (player != null)
                {
                    player.IsFavorite = true;
                }
            });

            return currentPlayers;
        }

        /// <summary>
        /// Resets IsFavorite on every tournament, then sets it for each whose EventId matches a
        /// favourite of the association, ignoring case.
        /// </summary>
        public List<TournamentCalendar> InitFavTournaments(List<TournamentCalendar> tournamentsCalendarCollection, AssociationType associationType)
        {
            var TournamentsCalendarCollection = new List<TournamentCalendar>(tournamentsCalendarCollection);
            TournamentsCalendarCollection.ForEach(obj => { obj.IsFavorite = false; });

            GetFavoriteTournamentsList(associationType).ForEach(Favtournaments =>
            {
                // Throws if two tournaments share an EventId, ignoring case.
                var player = TournamentsCalendarCollection.SingleOrDefault(tournaments => Favtournaments.Equals(tournaments.EventId, StringComparison.OrdinalIgnoreCase));

                if (player != null)
                {
                    player.IsFavorite = true;
                }
            });

            return TournamentsCalendarCollection;
        }
        #endregion
    }
}
