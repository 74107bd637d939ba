/*
 * Declares storage of favourite players and tournaments, kept separately per AssociationType,
 * together with their alert settings and the notification channels that follow from them. Add and
 * Modify return a FavouriteAlertsErrorType, while Remove returns nothing. A modified flag, with
 * its own setter and getter, lets callers tell whether favourites changed, and SaveAlertsToFile is
 * the separate save step. The InitFav overloads take a loaded list of rankings, players or
 * tournaments for one association and return a list of the same type.
 */
using System.Collections.Generic;
using SelriTra.Models;
using SelriTra.Models.Enums;

namespace SelriTra.Features.Favourites
{
    public interface IFavouriteService
    {
        FavouriteAlertsErrorType AddFavoritePlayer(PlayerSettings playerSettings, AssociationType associationType);

        FavouriteAlertsErrorType ModifyFavoritePlayer(PlayerSettings playerSettings);

        void RemoveFavoritePlayer(PlayerInfo playerInfo);

        /// <summary>
        /// Returns only ids, while the matching DetailsList method returns full PlayerInfo objects
        /// for the association.
        /// </summary>
        List<string> GetFavoritePlayersList(AssociationType associationType);

        List<PlayerInfo> GetFavoritePlayersDetailsList(AssociationType associationType);

        PlayerSettings GetFavoritePlayerSettings(string playerId);

        bool IsFavoritePlayer(string playerId);

        FavouriteAlertsErrorType AddFavoriteTournament(TournamentSettings tournamentSettings, AssociationType associationType);

        FavouriteAlertsErrorType ModifyFavoriteTournament(TournamentSettings tournamentSettings);

        void RemoveFavoriteTournament(TournamentCalendar tournament);

        List<string> GetFavoriteTournamentsList(AssociationType associationType);

        List<TournamentCalendar> GetFavoriteTournamentsDetailsList(AssociationType associationType);

        TournamentSettings GetFavoriteTournamentSettings(string eventId);

        bool IsFavoriteTournament(string eventId);

        void SetDefaultChannels();

        void SaveAlertsToFile();

        /// <summary>
        /// Returns a string array, the same shape that INotificationService's subscribe, set and
        /// register methods take.
        /// </summary>
        string[] GetSubscribedChannels();

        bool IsFavouritesModified();

        void SetFavouritesModified(bool modifiedFlag);

        void SetBreakingNewsSubscription();

        void SetDefaultAlerts();

        bool IsPlayerNotificationOn(string playerId);

        bool IsTournamentNotificationOn(string eventId);

        List<string> FindPlayerChannelsUserSelected(PlayerSettings playerDetails);

        List<string> FindTournamentChannelsUserSelected(TournamentSettings tournamentDetails);

        /// <summary>
        /// The Update methods return a bool, not the FavouriteAlertsErrorType returned by Add and
        /// Modify.
        /// </summary>
        bool UpdateFavouritePlayer(PlayerInfo player, AssociationType associationType);

        bool UpdateFavouriteTournament(TournamentCalendar tournament, AssociationType associationType);

        List<PlayerRanking> InitFavPlayers(List<PlayerRanking> players, AssociationType associationType);

        List<PlayerInfo> InitFavPlayers(List<PlayerInfo> players, AssociationType associationType);

        List<TournamentCalendar> InitFavTournaments(List<TournamentCalendar> tournamentsCalendarCollection, AssociationType associationType);
    }
}
