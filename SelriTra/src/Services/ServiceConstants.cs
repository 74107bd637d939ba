/*
 * Holds string constants for service calls: the JSON content type, two API key parameter names,
 * and field keys that other code uses with response data. Each one is a const, so its text is
 * copied into every caller at compile time, and a change needs those callers rebuilt. Most texts
 * equal their identifiers exactly. The comments below point out the ones that do not, since those
 * are the easiest to get wrong.
 */
namespace SelriTra.Services
{
	public static class ServiceConstants
	{
		/// <summary>
		/// APIKey and APIKEY differ only in letter case, but they hold different texts, "apiKey"
		/// and "api_key". C# names are case-sensitive, so both compile, and choosing the wrong one
		/// sends the other parameter name.
		/// </summary>
		public const string APIKey = "apiKey";
		/// <summary>
		/// The MIME type for JSON bodies.
		/// </summary>
		public const string ContentType = "application/json";
		/// <summary>
		/// These two hold the bare words "Content" and "Data", not their identifiers, so a search
		/// for the identifier text will not find the key.
		/// </summary>
		public const string JsonContentKey = "Content";
		public const string JsonDataKey = "Data";
		/// <summary>
		/// From here on most texts equal their identifiers; the exceptions are noted where they
		/// occur.
		/// </summary>
		public const string Years = "Years";
		public const string History = "History";
		public const string PointsFormatted = "PointsFormatted";
		public const string YtdTitles = "YtdTitles";
		public const string YtdPrizeFormatted = "YtdPrizeFormatted";
		public const string Breakdown = "Breakdown";
		public const string YtdWon = "YtdWon";
		public const string YtdLost = "YtdLost";
		public const string Sponsor = "Sponsor";
		public const string SponsorImage = "SponsorImage";
		/// <summary>
		/// These four texts equal the names of the matching DrawEventType members, so a member's
		/// name can be compared with these strings.
		/// </summary>
		public const string MS = "MS";
		public const string MD = "MD";
		public const string QS = "QS";
		public const string QD = "QD";
		public const string Titles = "Titles";
		public const string Won = "Won";
		public const string Lost = "Lost";
		public const string Prize = "Prize";
		public const string PrizeFormatted = "PrizeFormatted";
		public const string ActivityYearsList = "ActivityYearsList";
		public const string Activity = "Activity";
		public const string Finalist = "Finalist";
		public const string Total = "Total";
		public const string TournamentProgressMatchesTeam1 = "TournamentProgressMatchesTeam1";
		public const string TournamentProgressMatchesTeam2 = "TournamentProgressMatchesTeam2";
		public const string OpponentTeam = "OpponentTeam";
		public const string CurrentMatchPlayerTeam1 = "CurrentMatchPlayerTeam1";
		public const string CurrentMatchPlayerTeam2 = "CurrentMatchPlayerTeam2";
		public const string Round = "Round";
		public const string ResultString = "ResultString";
		public const string ResponseTime = "ResponseTime";
		public const string JsonLength = "JsonLength";
		public const string ServerName = "ServerName";
		public const string TTL = "TTL";
		public const string ReasonPhrase = "ReasonPhrase";
		/// <summary>
		/// The snake-case API key name; see APIKey for how the two differ.
		/// </summary>
		public const string APIKEY = "api_key";
		/// <summary>
		/// Expires and Career are among the few lower-case texts here. Career's text equals
		/// WinLossType.Career's StringValue, "career".
		/// </summary>
		public const string Expires = "expires";
		public const string Career = "career";
		public const string PlayerProfileDetails = "PlayerProfileDetails";
		public const string PlayerHeadshotUrl = "PlayerHeadshotUrl";
		public const string IsPlayerHeadshotGladiator = "IsPlayerHeadshotGladiator";
		public const string StatYears = "StatYears";
		public const string FirstStatYear = "FirstStatYear";
		public const string LastStatYear = "LastStatYear";
		public const string Stats = "Stats";
		public const string PlayerId = "PlayerId";
		public const string LastName = "LastName";
		public const string NatlId = "NatlId";
		public const string FirstName = "FirstName";
		public const string HeroRank = "HeroRank";
		public const string Rank = "Rank";
		public const string RankDate = "RankDate";
		public const string Category = "Category";
		public const string Surface = "Surface";
		public const string EventYear = "EventYear";
		/// <summary>
		/// Aces through TotalPointsWonPercentage form one block of stat field keys, each identical
		/// to its identifier.
		/// </summary>
		public const string Aces = "Aces";
		public const string DoubleFaults = "DoubleFaults";
		public const string FirstServePercentage = "FirstServePercentage";
		public const string FirstServePointsWonPercentage = "FirstServePointsWonPercentage";
		public const string SecondServePointsWonPercentage = "SecondServePointsWonPercentage";
		public const string BreakPointsFaced = "BreakPointsFaced";
		public const string BreakPointsSavedPercentage = "BreakPointsSavedPercentage";
		public const string ServiceGamesPlayed = "ServiceGamesPlayed";
		public const string ServiceGamesWonPercentage = "ServiceGamesWonPercentage";
		public const string ServicePointsWonPercentage = "ServicePointsWonPercentage";
		public const string FirstServeReturnPointsWonPercentage = "FirstServeReturnPointsWonPercentage";
		public const string SecondServeReturnPointsWonPercentage = "SecondServeReturnPointsWonPercentage";
		public const string BreakPointsOpportunities = "BreakPointsOpportunities";
		public const string BreakPointsConvertedPercentage = "BreakPointsConvertedPercentage";
		public const string ReturnGamesPlayed = "ReturnGamesPlayed";
		public const string ReturnGamesWonPercentage = "ReturnGamesWonPercentage";
		public const string ReturnPointsWonPercentage = "ReturnPointsWonPercentage";
		public const string TotalPointsWonPercentage = "TotalPointsWonPercentage";
		public const string Tournaments = "Tournaments";
		public const string TournamentScoresDetails = "TournamentScoresDetails";
		public const string ScoresDetails = "ScoresDetails";
		public const string ScoresLogoUrl = "ScoresLogoUrl";
		public const string ScoresLogoLightUrl = "ScoresLogoLightUrl";
		/// <summary>
		/// Matches and Match differ only by the trailing s, and each looks up a different key.
		/// </summary>
		public const string MatchDate = "MatchDate";
		public const string EventDisplayName = "EventDisplayName";
		public const string TournamentImage = "TournamentImage";
		public const string Matches = "Matches";
		public const string Match = "Match";
		public const string Head2HeadUrl = "Head2HeadUrl";
		public const string SponsorUrl = "SponsorUrl";
		public const string MatchDetailsAssets = "MatchDetailsAssets";
		public const string MatchDetailsPlayerImages = "MatchDetailsPlayerImages";
		public const string TournamentLogo = "TournamentLogo";
		public const string PlayerImageUrl = "PlayerImageUrl";
		public const string PartnerImageUrl = "PartnerImageUrl";
		public const string OpponentImageUrl = "OpponentImageUrl";
		public const string OpponentPartnerImageUrl = "OpponentPartnerImageUrl";
		public const string IsHeadshotGladiator = "IsHeadshotGladiator";
		public const string Tournament = "Tournament";
		/// <summary>
		/// EventId sits beside PreviousEventId and NextEventId, which hold the neighbouring event
		/// ids.
		/// </summary>
		public const string EventId = "EventId";
		public const string PreviousEventId = "PreviousEventId";
		public const string NextEventId = "NextEventId";
		/// <summary>
		/// Inside this class the simple names EventType, Match and Tournament refer to these
		/// constants, not to the types of the same names. Code here must qualify those types to use
		/// them.
		/// </summary>
		public const string EventType = "EventType";
		public const string DrawEventItem = "DrawEventItem";
		/// <summary>
		/// The identifier spells HeadToHead while the text spells Head2Head, like Head2HeadUrl
		/// above, so trace this key by its text.
		/// </summary>
		public const string HeadToHeadAssets = "Head2HeadAssets";
		public const string OtherTournaments = "OtherTournaments";
	}
}
