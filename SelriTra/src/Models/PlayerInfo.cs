/*
 * Holds a player's identity, country and headshot fields and works out display values from
 * whichever fields are filled in. The name, headshot URL and flag id each fall back from one field
 * to another, and relative headshot paths are made absolute with BaseImageUrl from
 * App.CurrentSettings.
 */
using System;

namespace SelriTra.Models
{
    public class PlayerInfo
    {
        #region Properties

        public string PlayerId { get; set; }

        public string PlayerName { get; set; }

        public string CountryCode { get; set; }

        public string HeadshotUrl { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string NatlId { get; set; }

        public string PlayerHeadshotUrl { get; set; }

        public bool IsFavorite { get; set; }

        /// <summary>
        /// PlayerName wins when it has text. Otherwise a non-empty first name is cut to its
        /// initial, e.g. "First" and "Last" give "F. Last", and with no first name only LastName is
        /// shown.
        /// </summary>
        public string DisplayName => string.IsNullOrEmpty(PlayerName) ? (FirstName?.Length > 0 ? FirstName?.Substring(0, 1) + ". " + LastName : LastName) : PlayerName;

        public string DisplayNameFull => FirstName + " " + LastName;

        public string HeadshotImageUrl
        {
            get
            {
                // An empty HeadshotUrl falls back to PlayerHeadshotUrl. A HeadshotUrl containing
                // "wtafiles" is returned as is, and any other gets BaseImageUrl and a slash in
                // front.
                if (string.IsNullOrEmpty(HeadshotUrl))
                {
                    return PlayerHeadshotUrl;
                }
                else
                {
                    return HeadshotUrl.Contains("wtafiles") ? HeadshotUrl : App.CurrentSettings.BaseImageUrl + "/" + HeadshotUrl;
                }
            }
        }

        /// <summary>
        /// Uses CountryCode when it has text and NatlId otherwise, lowercased either way; the
        /// result is null when the chosen field is null.
        /// </summary>
        public string EventCountryFlagResourceId => string.IsNullOrEmpty(CountryCode) ? NatlId?.ToLower() : CountryCode?.ToLower();

        public bool IsLastItem { get; set; }

        public bool IsLORVOTIXPlayer { get; set; }

        #endregion
    }
}
