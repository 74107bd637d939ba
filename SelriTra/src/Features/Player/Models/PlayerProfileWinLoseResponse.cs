/*
 * Maps a player's win/loss response into Content, which carries a sponsor, and Data, which groups
 * nullable win and loss counts into match, pressure point, environment and other records. Each
 * record class adds read-only strings that set a wins count beside its losses count as "wins /
 * losses" for display. These strings are marked JsonIgnore so serialization skips them, and they
 * are recomputed on every read.
 */
using SelriTra.Models;
using System.Text.Json.Serialization;

namespace SelriTra.Features.Player.Models
{
    public class PlayerProfileWinLossResponse
    {
        [JsonPropertyName("Content")]
        public WinLossContent Content { get; set; }
        [JsonPropertyName("Data")]
        public WinLosData Data { get; set; }
    }

    public class WinLossContent
    {
        public SelriTra.Models.Sponsor Sponsor { get; set; }
        /// <summary>
        /// SponsorLogoUrl dereferences Sponsor with no null check, so Sponsor must be set before
        /// this is read; with base B and image a.png the result is B/a.png.
        /// </summary>
        [JsonIgnore]
        public string SponsorLogoUrl => App.CurrentSettings.BaseImageUrl + "/" + Sponsor.SponsorImage;
    }
    /// <summary>
    /// Each JsonPropertyName pins its JSON key to the name shown, so the four record groups are
    /// read from keys of exactly these names.
    /// </summary>
    public class WinLosData
    {
        [JsonPropertyName("WinLossRecordMatch")]
        public WinLossRecordMatch WinLossRecordMatch { get; set; }
        [JsonPropertyName("WinLossRecordPressurePoints")]
        public WinLossRecordPressurePoints WinLossRecordPressurePoints { get; set; }
        [JsonPropertyName("WinLossRecordEnvironment")]
        public WinLossRecordEnvironment WinLossRecordEnvironment { get; set; }
        [JsonPropertyName("WinLossRecordOther")]
        public WinLossRecordOther WinLossRecordOther { get; set; }
    }

    public class WinLossRecordMatch
    {
        public int? Wins { get; set; }
        public int? Losses { get; set; }
        public int? WinsGrandSlam { get; set; }
        public int? LossesGrandSlam { get; set; }
        public int? Wins1000 { get; set; }
        public int? Losses1000 { get; set; }

        /// <summary>
        /// A null count interpolates as an empty string, so Wins 12 with Losses null shows "12 / ",
        /// and both null show " / ".
        /// </summary>
        [JsonIgnore]
        public string WinLossStr => $"{Wins} / {Losses}";
        [JsonIgnore]
        public string GrandSlamWinLossStr => $"{WinsGrandSlam} / {LossesGrandSlam}";
        [JsonIgnore]
        public string WinLos1000sStr => $"{Wins1000} / {Losses1000}";
    }
    public class WinLossRecordOther
    {
        /// <summary>
        /// Counts come in Wins and Losses pairs by condition, and each display string below joins
        /// one pair; for example, WinsVsLeftHanders 30 with LossesVsLeftHanders 10 gives "30 / 10".
        /// </summary>
        public int? WinsAfter1StSetWin { get; set; }
        public int? LossesAfter1StSetWin { get; set; }
        public int? WinsAfter1StSetLoss { get; set; }
        public int? LossesAfter1StSetLoss { get; set; }
        public int? WinsVsLeftHanders { get; set; }
        public int? LossesVsLeftHanders { get; set; }
        public int? WinsVsRightHanders { get; set; }
        public int? LossesVsRightHanders { get; set; }

        [JsonIgnore]
        public string WinLossAfter1StSetStr => $"{WinsAfter1StSetWin} / {LossesAfter1StSetWin}";
        [JsonIgnore]
        public string WinLossAfter1StSetLossStr => $"{WinsAfter1StSetLoss} / {LossesAfter1StSetLoss}";
        [JsonIgnore]
        public string WinLosVsLeftHandersStr => $"{WinsVsLeftHanders} / {LossesVsLeftHanders}";
        [JsonIgnore]
        public string WinLosVsRightHandersStr => $"{WinsVsRightHanders} / {LossesVsRightHanders}";

    }
    public class WinLossRecordPressurePoints
    {
        /// <summary>
        /// Each pair here feeds one string below, and no total or percentage is computed: the two
        /// raw counts are only placed side by side.
        /// </summary>
        public int? WinsTiebreak { get; set; }
        public int? LossesTiebreak { get; set; }
        public int? WinsVsTop10 { get; set; }
        public int? LossesVsTop10 { get; set; }
        public int? WinsFinals { get; set; }
        public int? LossesFinals { get; set; }
        public int? WinsFinalSet { get; set; }
        public int? LossesFinalSet { get; set; }
        public int? Wins5thSet { get; set; }
        public int? Losses5thSet { get; set; }

        [JsonIgnore]
        public string WinLossTiebreakStr => $"{WinsTiebreak} / {LossesTiebreak}";
        [JsonIgnore]
        public string VsTop10WinLossStr => $"{WinsVsTop10} / {LossesVsTop10}";
        [JsonIgnore]
        public string FinalsWinLosStr => $"{WinsFinals} / {LossesFinals}";
        [JsonIgnore]
        public string FinalSetWinLosStr => $"{WinsFinalSet} / {LossesFinalSet}";
        [JsonIgnore]
        public string WinLos5thSetStr => $"{Wins5thSet} / {Losses5thSet}";
    }
    public class WinLossRecordEnvironment
    {
        /// <summary>
        /// The six pairs map to six strings in the same order; for example, WinsClay 45 with
        /// LossesClay 20 gives "45 / 20".
        /// </summary>
        public int? WinsClay { get; set; }
        public int? LossesClay { get; set; }
        public int? WinsGrass { get; set; }
        public int? LossesGrass { get; set; }
        public int? WinsHard { get; set; }
        public int? LossesHard { get; set; }
        public int? WinsCarpet { get; set; }
        public int? LossesCarpet { get; set; }
        public int? WinsIndoor { get; set; }
        public int? LossesIndoor { get; set; }
        public int? WinsOutdoor { get; set; }
        public int? LossesOutdoor { get; set; }

        [JsonIgnore]
        public string WinLossClayStr => $"{WinsClay} / {LossesClay}";
        [JsonIgnore]
        public string WinLossGrasssStr => $"{WinsGrass} / {LossesGrass}";
        [JsonIgnore]
        public string WinLossHardStr => $"{WinsHard} / {LossesHard}";
        [JsonIgnore]
        public string WinLossCarpetStr => $"{WinsCarpet} / {LossesCarpet}";
        [JsonIgnore]
        public string WinLossIndoorStr => $"{WinsIndoor} / {LossesIndoor}";
        [JsonIgnore]
        public string WinLossOutdoorStr => $"{WinsOutdoor} / {LossesOutdoor}";
    }
}
