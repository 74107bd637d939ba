/*
 * Display models for one match's stats. MatchStats groups an optional duration with service,
 * return and point groups. Those groups hold raw stat objects alongside read-only string
 * properties that format them for binding. Each string property reads its stat on every access and
 * renders it as either "dividend/divisor" or "percent%". Stats is a separate flat model of plain
 * numbers with one IsBetter flag per compared stat, and nothing here converts between the two
 * shapes.
 */
using System;

namespace SelriTra.Features.MatchDetails.Models
{

    public class MatchStats
    {
        /// <summary>
        /// Nullable, so a missing match time stays null instead of becoming a zero-length span.
        /// </summary>
        public TimeSpan? Time { get; set; }
        public ServiceStats ServiceStats { get; set; }
        public ReturnStats ReturnStats { get; set; }
        public PointStats PointStats { get; set; }
    }

    public class PointStats
    {
        public TotalPointsWon TotalServicePointsWon { get; set; }
        public TotalPointsWon TotalReturnPointsWon { get; set; }
        public TotalPointsWon TotalPointsWon { get; set; }

        /// <summary>
        /// Renders as Dividend, slash, Divisor, e.g. 45 and 60 give "45/60". A null stat or null
        /// part is written as empty text, so a missing stat shows just "/".
        /// </summary>
        public string TotalServicePointsWonDivisorAndDevidend { get { return $"{TotalServicePointsWon?.Dividend}/{TotalServicePointsWon?.Divisor}"; } }
        public string TotalReturnPointsWonDivisorAndDevidend { get { return $"{TotalReturnPointsWon?.Dividend}/{TotalReturnPointsWon?.Divisor}"; } }
        public string TotalPointsWonDivisorAndDevidend { get { return $"{TotalPointsWon?.Dividend}/{TotalPointsWon?.Divisor}"; } }

        /// <summary>
        /// Appends a percent sign to Percent, e.g. 75 gives "75%"; a missing stat or percent gives
        /// "%" alone.
        /// </summary>
        public string TotalServicePointsWonPercentage { get { return $"{TotalServicePointsWon?.Percent}%"; } }
        public string TotalReturnPointsWonPercentage { get { return $"{TotalReturnPointsWon?.Percent}%"; } }
        public string TotalPointsWonPercentage { get { return $"{TotalPointsWon?.Percent}%"; } }
    }

    public class ReturnStats
    {
        /// <summary>
        /// The rating has the same nullable number-plus-flag shape as the counts below, and its
        /// link is stored as plain text.
        /// </summary>
        public BreakPointOpportunities ReturnRating { get; set; }
        public string ReturnRatingLink { get; set; }

        public TotalPointsWon FirstServeReturnPointsWon { get; set; }
        public TotalPointsWon SecondServeReturnPointsWon { get; set; }
        public TotalPointsWon BreakPointsConverted { get; set; }
        public BreakPointOpportunities ReturnGamesPlayed { get; set; }

        /// <summary>
        /// Same "dividend/divisor" pattern as PointStats, showing "/" when the stat is null.
        /// </summary>
        public string FirstServeReturnPointsWonDivisorAndDevidend { get { return $"{FirstServeReturnPointsWon?.Dividend}/{FirstServeReturnPointsWon?.Divisor}"; } }
        public string SecondServeReturnPointsWonDivisorAndDevidend { get { return $"{SecondServeReturnPointsWon?.Dividend}/{SecondServeReturnPointsWon?.Divisor}"; } }
        public string BreakPointsConvertedDivisorAndDevidend { get { return $"{BreakPointsConverted?.Dividend}/{BreakPointsConverted?.Divisor}"; } }

        /// <summary>
        /// Same "percent%" pattern, showing "%" when the stat or its percent is missing.
        /// </summary>
        public string FirstServeReturnPointsWonPercentage { get { return $"{FirstServeReturnPointsWon?.Percent}%"; } }
        public string SecondServeReturnPointsWonPercentage { get { return $"{SecondServeReturnPointsWon?.Percent}%"; } }
        public string BreakPointsConvertedPercentage { get { return $"{BreakPointsConverted?.Percent}%"; } }

    }

    /// <summary>
    /// Aces, double faults, service games played and the rating are bare counts with no formatted
    /// strings; only the four ratio stats get paired fraction and percentage strings.
    /// </summary>
    public class ServiceStats
    {
        public BreakPointOpportunities ServeRating { get; set; }
        public string ServeRatingLink { get; set; }

        public BreakPointOpportunities Aces { get; set; }
        public BreakPointOpportunities DoubleFaults { get; set; }

        public TotalPointsWon FirstServe { get; set; }
        public TotalPointsWon FirstServePointsWon { get; set; }
        public TotalPointsWon SecondServePointsWon { get; set; }
        public TotalPointsWon BreakPointsSaved { get; set; }
        public BreakPointOpportunities ServiceGamesPlayed { get; set; }

        public string FirstServeDivisorAndDevidend { get { return $"{FirstServe?.Dividend}/{FirstServe?.Divisor}"; } }
        public string FirstServePointsWonDivisorAndDevidend { get { return $"{FirstServePointsWon?.Dividend}/{FirstServePointsWon?.Divisor}"; } }
        public string SecondServePointsWonDivisorAndDevidend { get { return $"{SecondServePointsWon?.Dividend}/{SecondServePointsWon?.Divisor}"; } }
        public string BreakPointsSavedDivisorAndDevidend { get { return $"{BreakPointsSaved?.Dividend}/{BreakPointsSaved?.Divisor}"; } }

        public string FirstServePercentage { get { return $"{FirstServe?.Percent}%"; } }
        public string FirstServePointsWonPercentage { get { return $"{FirstServePointsWon?.Percent}%"; } }
        public string SecondServePointsWonPercentage { get { return $"{SecondServePointsWon?.Percent}%"; } }
        public string BreakPointsSavedPercentage { get { return $"{BreakPointsSaved?.Percent}%"; } }
    }

    /// <summary>
    /// Flat, non-nullable stat set: absent JSON members keep their defaults of 0, 0.0 or false, so
    /// a missing stat cannot be told apart from a real zero.
    /// </summary>
    public class Stats
    {
        public string Time { get; set; }
        public int Aces { get; set; }
        public int DoubleFaults { get; set; }
        public double FirstServePercentage { get; set; }

        /// <summary>
        /// Only some ratios keep a dividend or divisor next to their percentage; the rest carry the
        /// percentage alone.
        /// </summary>
        public int FirstServePercentageDivisor { get; set; }

        public double FirstServePointsWonPercentage { get; set; }
        public double SecondServePointsWonPercentage { get; set; }
        public double BreakPointsSavedPercentage { get; set; }
        public int BreakPointsSavedPercentageDividend { get; set; }
        public double BreakPointsWonPercentage { get; set; }

        public double FirstReturnPointsWonPercentage { get; set; }
        public double SecondReturnPointsWonPercentage { get; set; }

        public double TotalServicePointsWonPercentage { get; set; }
        public int TotalServicePointsWonPercentageDividend { get; set; }
        public int TotalServicePointsWonPercentageDivisor { get; set; }

        public double TotalReturnPointsWonPercentage { get; set; }
        public int TotalReturnPointsWonPercentageDividend { get; set; }
        public int TotalReturnPointsWonPercentageDivisor { get; set; }

        public double TotalPointsWonPercentage { get; set; }
        public int TotalPointsWonPercentageDividend { get; set; }
        public int TotalPointsWonPercentageDivisor { get; set; }

        /// <summary>
        /// Raw counts stored independently; nothing in this class recomputes the percentages from
        /// them or checks that the two agree.
        /// </summary>
        public int FirstServePointsWon { get; set; }
        public int FirstServePointsPlayed { get; set; }
        public int SecondServePointsWon { get; set; }
        public int SecondServePointsPlayed { get; set; }
        public int BreakPointsFacedServing { get; set; }
        public int ServiceGamesPlayed { get; set; }
        public int ReturnGamesPlayed { get; set; }

        public int FirstServeReturnPointsWon { get; set; }
        public int FirstServeReturnOpportunities { get; set; }
        public int SecondServeReturnPointsWon { get; set; }
        public int SecondServeReturnOpportunities { get; set; }
        public int BreakPointsConverted { get; set; }
        public int NumberOfTimesBroken { get; set; }
        public int BreakPointsOpportunities { get; set; }

        /// <summary>
        /// Plain settable flags; nothing in this class derives them from the numbers.
        /// </summary>
        public bool AcesIsBetter { get; set; }
        public bool DoubleFaultsIsBetter { get; set; }

        public bool FirstServePercentageIsBetter { get; set; }
        public bool FirstServePointsWonPercentageIsBetter { get; set; }
        public bool SecondServePointsWonPercentageIsBetter { get; set; }
        public bool BreakPointsSavedPercentageIsBetter { get; set; }
        public bool FirstReturnPointsWonPercentageIsBetter { get; set; }
        public bool SecondReturnPointsWonPercentageIsBetter { get; set; }
        public bool TotalServicePointsWonPercentageIsBetter { get; set; }
        public bool TotalReturnPointsWonPercentageIsBetter { get; set; }
        public bool TotalPointsWonPercentageIsBetter { get; set; }
        public bool ServiceGamesPlayedIsBetter { get; set; }
        public bool ReturnGamesPlayedIsBetter { get; set; }
        public bool BreakPointsConvertedIsBetter { get; set; }
    }
}
