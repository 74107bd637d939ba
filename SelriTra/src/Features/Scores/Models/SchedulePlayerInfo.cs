/*
 * Holds one player's ID, names and country for schedule cards, and derives display forms of the
 * name and a lowercase country code.
 */
using System;

namespace SelriTra.Features.Scores.Models
{
    public class SchedulePlayerInfo
    {
        public string PlayerId { get; set; }

        public string PlayerFirstName { get; set; }

        public string PlayerLastName { get; set; }


        public string Country { get; set; }
        public string PlayerCountryCode => string.IsNullOrEmpty(Country)? "" : Country.ToLower();

        /// <summary>
        /// A null first name leaves a leading space before the last name.
        /// </summary>
        public string PlayerName => PlayerFirstName + " " + PlayerLastName;
        /// <summary>
        /// With a first name, this gives its initial and the last name. Without one, a TBD ID in
        /// any case is returned as stored; otherwise it gives the last name or an empty string.
        /// </summary>
        public string PlayerNameShort
        {
            get
            {
                if (!string.IsNullOrEmpty(PlayerFirstName))
                {
                    return $"{PlayerFirstName[0]}. {PlayerLastName}";
                }
                else
                {
                    return string.Compare(PlayerId, "TBD", true) == 0? PlayerId: PlayerLastName??"";
                }
            }
        }
    }

    
}
