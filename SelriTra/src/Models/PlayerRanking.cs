/*
 * Holds one player's ranking row and turns the raw rank, points and image fields into display
 * strings, colors and icons for bound views. Rank movement comes from comparing Rank with
 * PrevRank, and both RankMoveColor and RankMovementIcon depend on that comparison. The
 * LastWeekPointsMove and TopCourtLink setters also update companion properties, so those
 * companions are only current after the setter has run. Several members read Application resources
 * or App.CurrentSettings, so they need the app to be started.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using SelriTra.Features.Config;
using SelriTra.Features.Localization;
using SelriTra.Services;
using System;
using System.Text.Json.Serialization;

namespace SelriTra.Models
{
    public partial class PlayerRanking
    {
        private int? lastWeekPointsMove;
        public string _topCourtLink;

        #region Player Properties
        public string PlayerId { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string NatlId { get; set; }
        public int? AgeAtRankDate { get; set; }
        #endregion

        #region Ranking Properties
        public short? Rank { get; set; }        
        public short? Points { get; set; }
        public bool IsTie { get; set; }
        #endregion

        public short? NbrEventsPlayed { get; set; }

        #region Player Ranking Pervious Week

        public short? PrevRank { get; set; }

        public short? PrevPoints { get; set; }

        #endregion


        public bool IsPlayingThisWeek { get; set; }

        public string CurrentWeekEventCity { get; set; }

        public bool IsFavorite { get; set; }

        public string PlayerCountryFlagResourceId
        {
            get
            {
                // Falls back to "missing" when NatlId is null or empty; otherwise the lowercase
                // code is the resource id.
                return string.IsNullOrEmpty(NatlId) ? "missing" : NatlId.ToLower();
            }
        }

        public bool HasFlag => !string.IsNullOrEmpty(NatlId);

        public string DisplayName
        {
            get
            {
                return FirstName + " " + LastName;
            }
        }
        public string DisplayNameInitial
        {
            get
            {
                // For FirstName "Ana" and LastName "Lopez" this gives "A. Lopez"; a null FirstName
                // yields ". Lopez".
                return FirstName?.Substring(0, 1) + ". " + LastName;
            }
        }

        /// <summary>
        /// A tied rank of 4 shows as "4T"; a null Rank gives null.
        /// </summary>
        public string DisplayRank => IsTie ? $"{Rank}T" : Rank?.ToString();      

        public string NatlIdSvgResourceId
        {
            get
            {
                return NatlId?.ToLower();
            }
        }

        public string PlayerHeadshotUrl { get; set; }
        
        public int? PointsDropping { get; set; }

        public string PointsDroppingStr
        {
            get
            {
                // Zero shows as "-", and a null value formats to an empty string.
                if (PointsDropping == 0)
                {
                    return "-";
                }
                return $"{PointsDropping}";
            }
        }

        public int? NextBestPoints { get; set; }

        public string NextBestPointsStr
        {
            get
            {
                if (NextBestPoints == 0)
                {
                    return "-";
                }
                return $"{NextBestPoints}";
            }
        }

        public string CurrentTournamentResult
        {
            get
            {
                string lblTournividStatus;

                // Null and zero both show "-"; otherwise the localized label comes before the
                // count, such as the label followed by "3".
                if (NbrEventsPlayed == null || NbrEventsPlayed == 0)
                {
                    lblTournividStatus = "-";
                }
                else
                {
                    lblTournividStatus = $"{AppResources.TournPlayed} {NbrEventsPlayed}";
                }

                return lblTournividStatus;
            }
        }

        public string RankMovement
        {
            get
            {
                if (Rank == null || PrevRank == null)
                {
                    return "";
                }

                // A lower rank number is better, so Rank 5 after PrevRank 8 gives a diff of -3 and
                // "+3", while Rank 10 after 7 gives "-3"; equal or missing ranks give an empty
                // string.
                var diff = Rank - PrevRank;

                if (diff == 0)
                {
                    return "";
                }
                else if (PrevRank > Rank)
                {
                    return $"{"+"}{Math.Abs(diff.Value)}";
                }
                else
                {
                    return $"{"-"}{Math.Abs(diff.Value)}";
                }
            }
        }
        
        [JsonIgnore]
        public Color RankMoveColor
        {
            get
            {
                // Follows the sign of RankMovement: no movement is transparent, "+" is green, and
                // anything else uses the app's red resource.
                if (string.IsNullOrEmpty(RankMovement))
                {
                    return Color.Transparent;
                }
                else if (RankMovement.Contains("+"))
                {
                    return Color.Green;
                }
                else
                {
                    return (Color)(Application.Current.Resources["QUATEZORed"]);
                }
            }
        }
        
        [JsonIgnore]
        public FontImageSource RankMovementIcon
        {
            get
            {
                // A positive diff means the rank number grew, which is a drop, so the red down
                // arrow is shown; if either rank is null both comparisons are false and the empty
                // icon is used.
                var diff = Rank - PrevRank;

                if (diff > 0)
                {
                    return ((FontImageSource)Application.Current.Resources["ArrowDownRedFilled"]);
                }
                else if (diff < 0)
                {
                    return ((FontImageSource)Application.Current.Resources["ArrowUpGreenFilled"]);
                }

                return ((FontImageSource)Application.Current.Resources["EmptyIcon"]);
            }
        }

        public string LastWeekPointsMoveStr { get; set; }

        public Color RankPointsMoveColor { get; set; }

        public int? LastWeekPointsMove
        {
            get
            {
                return lastWeekPointsMove;
            }
            set
            {
                lastWeekPointsMove = value;
                // Positive moves get a "+" prefix and green, negative ones keep their own minus
                // sign and get red; zero or null leaves the previous string and color unchanged.
                if (lastWeekPointsMove > 0)
                {
                    LastWeekPointsMoveStr = $"{"+"}{value}";
                    RankPointsMoveColor = Color.FromHex("#29E061");
                }
                if (lastWeekPointsMove < 0)
                {
                    LastWeekPointsMoveStr = $"{value}";
                    RankPointsMoveColor = Color.FromHex("#B03060");
                }
            }
        }

        public string CountryName { get; set; }

        public string PlayerGladiatorImageCmsUrl { get; set; }

        /// <summary>
        /// Always prefixes the base image URL, unlike the headshot URI below.
        /// </summary>
        public string PlayerGladiatorImageUri => App.CurrentSettings.BaseImageUrl + PlayerGladiatorImageCmsUrl;

        public string PlayerHeadshotImageCmsUrl { get; set; }

        public string PlayerHeadShotImageUri
        {
            get
            {
                // Check if Reader View is enabled
                if (AppConfig.IsReaderView)
                {
                    return "";
                }
                else
                {
                    // Values that already contain "http" are full URLs and are returned as they
                    // are; other values are treated as paths under the base image URL. Reader view
                    // returns an empty string before either check.
                    if (PlayerHeadshotImageCmsUrl != null && PlayerHeadshotImageCmsUrl.Contains("http"))
                    {
                        // live url
                        return PlayerHeadshotImageCmsUrl;
                    }
                    return App.CurrentSettings.BaseImageUrl + PlayerHeadshotImageCmsUrl;
                }

            }
        }

        /// <summary>
        /// Seven characters or fewer counts as short; with a null LastName both flags are false.
        /// </summary>
        public bool HasLongName => LastName?.Length > 7;

        public bool HasShortName => LastName?.Length <= 7;

        public string TopCourtLink
        {
            get
            {
                return _topCourtLink;
            }
            set
            {
                _topCourtLink = value;
                // Only a non-empty value turns the icon flag on; setting null or empty leaves
                // ShowTopCourtIcon as it was.
                if (!string.IsNullOrEmpty(value))
                {
                    ShowTopCourtIcon = true;
                }
            }
        }

        public bool ShowTopCourtIcon { get; set; }

        public bool HasAds { get; set; }

        /// <summary>
        /// Read from settings when each instance is created, with null mapped to an empty string.
        /// </summary>
        public string TopCourtIconUri { get; set; } = App.CurrentSettings.TopCourtImageUrl ?? "";
    }
}
