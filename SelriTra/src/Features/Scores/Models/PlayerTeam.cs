/*
 * Describes one side of a match: a player and an optional partner. Name, country-code, entry and
 * headshot values are computed on each read from the stored fields. The Sets setter rebuilds the
 * incoming list in SetNumber order instead of storing it as given, and doubles is recognised by a
 * non-empty PartnerId.
 */
using SelriTra.Features.MatchDetails.Models;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using System.Linq;


namespace SelriTra.Features.Scores.Models
{
    public class PlayerTeam
    {
        public string PlayerId { get; set; }
        public string PartnerId { get; set; }
        public string PlayerFirstName { get; set; }
        public string PlayerFirstNameFull { get; set; }
        public string PlayerLastName { get; set; }
        public string PlayerScRelativeUrlPlayerProfile { get; set; }
        public string PlayerScRelativeUrlPlayerCountryFlag { get; set; }
        public string PartnerFirstName { get; set; }
        public string PartnerFirstNameFull { get; set; }
        public string PartnerLastName { get; set; }
        public string PartnerScRelativeUrlPlayerProfile { get; set; }
        public string PartnerScRelativeUrlPlayerCountryFlag { get; set; }
        public string SeedPlayerTeam { get; set; }
        public string EntryStatusPlayerTeam { get; set; }
        public string GamePointsPlayerTeam { get; set; }

        private List<Set> sets;
        public List<Set> Sets
        {
            get => sets;
            // A null value is ignored, so the previous list stays. Entries are then fetched by
            // SetNumber, counting up from 0, with null where a number is absent. At the first
            // element whose Stats is null, i-- makes the loop run one extra time, once only,
            // because isMissing stays true. For example, sets 0, 1 and 2 where set 1 lacks Stats
            // give [s0, s1, s2, null].
            set
            {
                if (value == null) { return; }
                var result = new List<Set>();
                bool isMissing = false;

                int setNumber = 0;
                for (var i = 0; i < value.Count; i++)
                {
                    if (!isMissing && value[i].Stats == null)
                    {
                        isMissing = true;
                        i--;
                    }
                    var set = value.FirstOrDefault(item => item.SetNumber == setNumber);
                    result.Add(set);
                    setNumber++;
                }
                sets = result;
            }
        }

        public YearToDateStats YearToDateStats { get; set; }
        
        private string _playerCountryCode;
        public string PlayerCountryCode
        {
            // A null or empty code reads as "", and any other code is lower-cased, so "FRA" reads
            // "fra".
            get => string.IsNullOrEmpty(_playerCountryCode)? "" : _playerCountryCode.ToLower();
            set => _playerCountryCode = value;
        }

        private string _partnerCountryCode;
        public string PartnerCountryCode
        {
            get => string.IsNullOrEmpty(_partnerCountryCode) ? "" : _partnerCountryCode.ToLower();
            set => _partnerCountryCode = value;
        }

        public string PlayerName => $"{PlayerFirstName} {PlayerLastName}";
        public string PartnerName => $"{PartnerFirstName} {PartnerLastName}";


        /// <summary>
        /// "Ann" and "Lee" give "A. Lee". With no first name it falls back to the last name, or "".
        /// </summary>
        public string PlayerNameShort => string.IsNullOrEmpty(PlayerFirstName) ? PlayerLastName ?? "" : $"{PlayerFirstName[0]}. {PlayerLastName}";
        public string PartnerNameShort => string.IsNullOrEmpty(PartnerFirstName) ? PartnerLastName ?? "" : $"{PartnerFirstName[0]}. {PartnerLastName}";
        /// <summary>
        /// Singles shows the short player name. Doubles shows both last names, for example "Lee /
        /// Kim".
        /// </summary>
        public string TeamName => string.IsNullOrEmpty(PartnerId) ? PlayerNameShort : PlayerLastName + " / " + PartnerLastName;

        /// <summary>
        /// The " / " prefix is added only when both the seed and the entry status are non-blank,
        /// for example seed "3" and status "WC" give " / WC". Otherwise the status is returned as
        /// is, possibly null.
        /// </summary>
        public string EntryType => string.IsNullOrWhiteSpace(SeedPlayerTeam) || string.IsNullOrWhiteSpace(EntryStatusPlayerTeam) ? EntryStatusPlayerTeam : $" / {EntryStatusPlayerTeam}";

        /// <summary>
        /// The id is appended to App.CurrentSettings.BaseImageUrl. A null PartnerId leaves the URL
        /// ending in "/".
        /// </summary>
        public string PlayerHeadshotUrl => $"{App.CurrentSettings.BaseImageUrl}/-/media/alias/player-headshot/{PlayerId}";
        public string PartnerHeadshotUrl => $"{App.CurrentSettings.BaseImageUrl}/-/media/alias/player-headshot/{PartnerId}";

        // The score card's name tap sends these, as it sends the live models' players.
        public JointPlayerInfo Player => new JointPlayerInfo { PlayerId = PlayerId };
        /// <summary>
        /// Each read builds a new object. Without a partner, its PlayerId is null.
        /// </summary>
        public JointPlayerInfo Partner => new JointPlayerInfo { PlayerId = PartnerId };
    }
}
