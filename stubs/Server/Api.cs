// Stand-in for the app's back-end answers: each method builds one response shape the app's
// models read (SelriTra.Features.*.Models), cut from the data by the ids, years, types and text asked.
using System.Globalization;
using System.Text.Json.Nodes;

namespace SelriTra.Server;

public sealed class Api
{
    readonly Db db;
    public Api(Db db) => this.db = db;

    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static readonly string[] Internal = { "Type", "DrawEvents", "Draws", "PointsPrize", "Details", "TeamCup" };
    static readonly string[] NextRound = { "R16", "QF", "SF", "F", "W" };
    static readonly string[] KnockoutRounds = { "F", "SF", "QF" };

    public static JsonObject Wrap(JsonNode data, JsonNode content = null) => new JsonObject { ["Content"] = content, ["Data"] = data };
    static string Day(DateTime d) => d.ToString("yyyy-MM-ddT00:00:00", Inv);
    static string Money(string cur, int v) => cur + v.ToString("N0", Inv);
    static JsonNode Num(string id) => id == null ? null : long.TryParse(id, out var n) ? JsonValue.Create(n) : JsonValue.Create(id);
    static bool Lists(JsonObject o, string key, string id) => o.A(key).Any(x => x.ToString().Is(id));

    // ---------- tournaments and matches ----------
    public JsonObject Edition(string id, int year) => db.Editions.FirstOrDefault(e => e.S("EventId") == id && e.I("EventYear") == year);
    bool IsCurrent(JsonObject e) => e.D("MainDrawStartDate").Date <= db.Today && db.Today <= e.D("PlayEndDate").Date;
    IEnumerable<JsonObject> Current => db.Editions.Where(IsCurrent).OrderBy(e => e.I("DisplayOrder"));
    static bool IsTeam(JsonObject e) => e != null && (e.S("EventType").Is("ATPC") || e.S("EventType").Is("UC"));
    IEnumerable<JsonObject> Of(string id, int year) => db.Matches.Where(m => m.S("EventId") == id && m.I("EventYear") == year);
    JsonObject EditionOf(JsonObject m) => Edition(m.S("EventId"), m.I("EventYear"));
    static string St(JsonObject m) => m.S("MatchStatus");
    static JsonObject Team(JsonObject m, int side) => m.O(side == 0 ? "PlayerTeam" : "OpponentTeam");
    static string Pid(JsonObject team, string who = "Player") => team?.O(who)?.S("PlayerId");
    static int MatchNo(JsonObject m) => int.TryParse(m.S("MatchId").Substring(2), out var n) ? n : 0;
    static string RoundOf(JsonObject m) => m.O("Round")?.S("ShortName");
    static bool Doubles(JsonObject m) => m.S("IsDoubles") == "true";
    static int Side(JsonObject m, string pid) =>
        Pid(Team(m, 0)) == pid || Pid(Team(m, 0), "Partner") == pid ? 0 : Pid(Team(m, 1)) == pid || Pid(Team(m, 1), "Partner") == pid ? 1 : -1;
    static int Winner(JsonObject m) => m.S("WinningPlayerId") is string w ? (Pid(Team(m, 0)) == w || Pid(Team(m, 0), "Partner") == w ? 0 : 1) : -1;
    IEnumerable<JsonObject> PlayedBy(string pid) => db.Matches.Where(m => Side(m, pid) >= 0);

    /// Set scores as (this side, other side, tie-break points of the set's loser).
    static List<(int a, int b, int? tb)> Sets(JsonObject m, int side = 0)
    {
        var mine = Team(m, side).A("SetScores").OfType<JsonObject>().Where(s => s.I("SetNumber") > 0).ToList();
        var other = Team(m, 1 - side).A("SetScores").OfType<JsonObject>().ToList();
        return mine.Select(s =>
        {
            var o = other.FirstOrDefault(x => x.I("SetNumber") == s.I("SetNumber"));
            var tbs = new[] { s.S("TieBreakScore"), o?.S("TieBreakScore") }.Where(t => t != null).Select(int.Parse).ToList();
            return (s.I("SetScore"), o?.I("SetScore") ?? 0, tbs.Count == 0 ? (int?)null : tbs.Min());
        }).ToList();
    }

    static string Result(JsonObject m, int side) =>
        string.Join(" ", Sets(m, side).Select(s => $"{s.a}-{s.b}" + (s.tb != null ? $"({s.tb})" : "")));

    string DisplayDate(JsonObject e)
    {
        DateTime a = e.D("MainDrawStartDate"), b = e.D("PlayEndDate");
        return a.Month == b.Month ? $"{a:dd} - {b:dd MMMM, yyyy}" : $"{a:dd MMMM} - {b:dd MMMM, yyyy}";
    }

    JsonObject Event(JsonObject e)
    {
        var c = e.Without(Internal);
        c["TournamentDate"] = e.S("MainDrawStartDate");
        c["TournamentEndDate"] = e.S("PlayEndDate");
        c["TournamentDisplayDate"] = DisplayDate(e);
        return c;
    }

    static JsonObject ScoresContent(JsonObject e) => new JsonObject
    {
        ["ScoresDetails"] = new JsonObject
        {
            ["ScoresLogoUrl"] = e?.S("TournamentLogo")?.TrimStart('/'),
            ["ScoresLogoLightUrl"] = e?.S("TournamentLogo")?.TrimStart('/'),
            ["ScoresLogoWhiteUrl"] = e?.S("TournamentLogo")?.TrimStart('/')
        }
    };

    static int PointsPrizeFor(JsonObject e, string round, string key) =>
        e?.O("PointsPrize")?.A("Singles").OfType<JsonObject>().FirstOrDefault(r => r.S("RoundName") == round)?.I(key) ?? 0;
    int PointsFor(JsonObject e, string round) => PointsPrizeFor(e, round, "Points");
    int PrizeFor(JsonObject e, string round) => PointsPrizeFor(e, round, "Prize");

    /// Furthest round a player reached in an edition: ("QF", out) / ("W", won the final) / ("SF", still in).
    (string round, bool alive) Reached(string pid, IEnumerable<JsonObject> ms)
    {
        var last = LastMatch(pid, ms);
        if (last == null) return (null, false);
        if (St(last) != "F") return (RoundOf(last), true);
        bool won = Winner(last) == Side(last, pid);
        return (won && RoundOf(last) == "F" ? "W" : RoundOf(last), false);
    }
    JsonObject LastMatch(string pid, IEnumerable<JsonObject> ms) => ms.Where(m => Side(m, pid) >= 0).OrderBy(MatchNo).FirstOrDefault();

    // ---------- players ----------
    JsonObject P(string pid) => pid != null && db.PlayerById.TryGetValue(pid, out var p) ? p : null;
    JsonObject FindPlayer(string pid) => P(pid) ?? db.Players.FirstOrDefault(p => p.S("PlayerId").Is(pid));
    static string Headshot(string pid) => "{server}/images/headshots/" + pid + ".png";
    int Age(JsonObject p)
    {
        var b = p.D("BirthDate");
        return db.Today.Year - b.Year - (db.Today.DayOfYear < b.DayOfYear ? 1 : 0);
    }

    JsonObject JointPlayer(string pid) => P(pid) is JsonObject p ? new JsonObject
    {
        ["PlayerId"] = pid, ["PlayerCountry"] = p.S("NatlId"), ["PlayerCountryName"] = p.S("Nationality"),
        ["PlayerFirstName"] = p.S("FirstName"), ["PlayerLastName"] = p.S("LastName"), ["Org"] = p.S("Org")
    } : null;

    JsonObject SchedulePlayer(string pid) => P(pid) is JsonObject p ? new JsonObject
    {
        ["PlayerId"] = pid, ["PlayerFirstName"] = p.S("FirstName"), ["PlayerLastName"] = p.S("LastName"), ["Country"] = p.S("NatlId")
    } : null;

    public JsonObject PlayerInfo(JsonObject p) => new JsonObject
    {
        ["PlayerId"] = p.S("PlayerId"), ["PlayerName"] = p.S("FirstName") + " " + p.S("LastName"),
        ["FirstName"] = p.S("FirstName"), ["LastName"] = p.S("LastName"), ["NatlId"] = p.S("NatlId"), ["CountryCode"] = p.S("NatlId"),
        ["HeadshotUrl"] = Headshot(p.S("PlayerId")), ["PlayerHeadshotUrl"] = Headshot(p.S("PlayerId")),
        ["IsLORVOTIXPlayer"] = p.S("Org") == "LORVOTIX"
    };

    JsonObject RankOf(string pid, string track) => P(pid) is JsonObject p ? Ranked(p.S("Org"), track).FirstOrDefault(r => r.S("PlayerId") == pid) : null;

    // ---------- start-up ----------
    public JsonObject Settings()
    {
        var s = db.Settings.Copy();
        s.O("Data")["CurrentEventYear"] = db.Season;
        return s;
    }

    public JsonObject AppVersion(string platform, string version)
    {
        var rule = db.Version.FirstOrDefault(p => p.Key.Is(platform)).Value as JsonObject;
        bool forced = false, optional = false;
        if (rule?["MinimumVersion"] != null && Version.TryParse(version, out var v))
        {
            forced = v < Version.Parse(rule.S("MinimumVersion"));
            optional = !forced && v < Version.Parse(rule.S("LatestVersion"));
        }
        return Wrap(new JsonObject
        {
            ["IsForcedUpdate"] = forced, ["IsUpdateForApp"] = optional,
            ["OptionalText"] = forced ? db.Version["ForcedText"].Copy() : optional ? db.Version["OptionalText"].Copy() : null
        });
    }

    // ---------- scores ----------
    public JsonObject LiveEvents(string type)
    {
        var list = Current.Where(e => type.Is("All")
            || (type.Is("Challenger") && e.S("EventType").Is("ch"))
            || (type.Is("Lorvotix") && e.S("Org").Is("LORVOTIX"))
            || (type.Is("tour") && !e.S("EventType").Is("ch"))).ToList();
        var events = list.Select((e, i) =>
        {
            var c = Event(e);
            c["PreviousEventId"] = i > 0 ? list[i - 1].I("EventId") : 0;
            c["NextEventId"] = i < list.Count - 1 ? list[i + 1].I("EventId") : 0;
            return (JsonNode)c;
        });
        return Wrap(events.Arr(), ScoresContent(null));
    }

    public JsonObject LiveMatchIds() =>
        Wrap(new JsonObject { ["EventIds"] = Current.Where(e => Of(e.S("EventId"), e.I("EventYear")).Any(m => St(m) == "P")).Select(e => (JsonNode)e.I("EventId")).Arr() });

    public JsonObject LiveScores(string id, int year)
    {
        var ms = Of(id, year).Where(m => St(m) == "P").OrderBy(m => m.I("CourtId"));
        return Wrap(new JsonObject
        {
            ["Eventyear"] = year, ["EventId"] = short.TryParse(id, out var s) ? s : (short)0,
            ["LiveMatches"] = ms.Select(Live).Arr()
        }, ScoresContent(Edition(id, year)));
    }

    public JsonObject Completed(string id, int year)
    {
        var e = Edition(id, year);
        if (e == null) return Wrap(null, ScoresContent(null));
        var ms = Of(id, year).Where(m => St(m) == "F").OrderByDescending(m => m.D("MatchDate")).ToList();
        return Wrap(new JsonObject
        {
            ["EventId"] = e.I("EventId"), ["EventType"] = e.S("EventType"), ["EventDisplayName"] = e.S("EventDisplayName"),
            ["EventSponsorTitle"] = e.S("EventSponsorTitle"), ["EventCity"] = e.O("Location")?.S("EventCity"),
            // Results are dated by day, so a team tie's matches of one day make one row.
            ["Matches"] = ms.Select(m => { var c = Live(m); c["MatchDate"] = Day(m.D("MatchDate")); return (JsonNode)c; }).Arr(), ["MatchCountries"] = Countries(e),
            ["MatchDates"] = ms.Select(m => m.D("MatchDate").Date).Distinct().Select(d => (JsonNode)Day(d)).Arr()
        }, ScoresContent(e));
    }

    JsonArray Countries(JsonObject e) => IsTeam(e)
        ? e.O("TeamCup").A("Groups").SelectMany(g => g.A("Countries")).Select(c => (JsonNode)new JsonObject { ["Key"] = c[0].Copy(), ["Value"] = c[1].Copy() }).Arr()
        : null;

    public JsonObject Schedule(string id, int year)
    {
        var e = Edition(id, year);
        if (e == null) return Wrap(null);
        var days = Of(id, year).GroupBy(m => m.D("MatchDate").Date).OrderBy(g => g.Key).ToList();
        return Wrap(new JsonObject
        {
            ["EventYear"] = year, ["EventId"] = e.I("EventId"), ["EventType"] = e.S("EventType"), ["EventDisplayName"] = e.S("EventDisplayName"),
            ["SchedulePdfUrl"] = "{server}" + e.S("SchedulePdfUrl"),
            ["MatchDates"] = days.Select(g => (JsonNode)Day(g.Key)).Arr(),
            ["ScheduleDays"] = days.Select((g, i) => (JsonNode)new JsonObject
            {
                ["MatchDate"] = Day(g.Key), ["DaySequence"] = i + 1,
                ["ScheduleCourts"] = g.GroupBy(m => m.S("CourtName")).Select(c => (JsonNode)new JsonObject
                {
                    ["CourtId"] = c.First().I("CourtId"), ["CourtName"] = c.Key, ["CityName"] = e.O("Location")?.S("EventCity"),
                    ["ScheduleMatches"] = c.OrderBy(m => m.D("MatchDate")).Select((m, k) => (JsonNode)ToSchedule(m, k + 1)).Arr()
                }).Arr()
            }).Arr(),
            ["MatchCountries"] = Countries(e),
            ["ActiveScheduleDay"] = days.Any(g => g.Key == db.Today) ? Day(db.Today) : null
        });
    }

    public JsonObject DrawEvents(JsonObject e)
    {
        if (e == null) return Wrap(null);
        return Wrap(new JsonObject
        {
            ["EventYear"] = e.I("EventYear"), ["EventId"] = e.I("EventId"), ["PreviousEventId"] = null, ["NextEventId"] = null,
            ["TournamentImage"] = e.S("TournamentImage"), ["TournamentLogo"] = e.S("TournamentLogo"),
            ["EventDisplayName"] = e.S("EventDisplayName"), ["EventType"] = e.S("EventType"), ["EventSponsorTitle"] = e.S("EventSponsorTitle"),
            ["EventCity"] = e.O("Location")?.S("EventCity"), ["TournamentDrawEventsItem"] = e.A("DrawEvents").OfType<JsonObject>().Select(d => { var c = d.Copy(); c["DrawPdfUrl"] = "{server}" + d.S("DrawPdfUrl"); return (JsonNode)c; }).Arr()
        }, DrawContent(e));
    }

    static JsonObject DrawContent(JsonObject e) => new JsonObject
    {
        ["TournamentScoresDetails"] = new JsonObject
        {
            ["EventId"] = e.I("EventId"), ["EventYear"] = e.I("EventYear"),
            ["TournamentScoresLogoUrl"] = "{server}" + e.S("TournamentLogo"), ["SponsorLogoUrl"] = "{server}" + e.S("TournamentImage")
        }
    };

    public JsonObject Draw(string id, int year, string type)
    {
        var e = Edition(id, year);
        var entries = e?.O("Draws")?.A(type?.ToUpperInvariant() ?? "");
        if (entries == null || entries.Count == 0) return Wrap(null);
        var ms = Of(id, year).Where(m => m.S("MatchId").StartsWith(type, StringComparison.OrdinalIgnoreCase)).ToList();
        var current = ms.Where(m => St(m) != "F").OrderByDescending(MatchNo).FirstOrDefault() ?? ms.OrderBy(MatchNo).FirstOrDefault();
        var loc = e.O("Location");
        var ev = new JsonObject
        {
            ["Location"] = loc?.S("EventLocation"), ["DrawPdfUrl"] = "{server}" + e.A("DrawEvents").OfType<JsonObject>().FirstOrDefault(d => d.S("DrawEventType").Is(type))?.S("DrawPdfUrl"),
            ["EventDrawCurrentRound"] = current?.O("Round")?.Without("ScRoundName"),
            ["EventYear"] = year, ["EventId"] = id, ["EventType"] = e.S("EventType"), ["EventTypeCode"] = e.S("EventType"),
            ["EventDisplayName"] = e.S("EventDisplayName"), ["EventName"] = e.S("EventName"), ["EventTitle"] = e.S("EventTitle"),
            ["EventCity"] = loc?.S("EventCity"), ["EventCountry"] = loc?.S("EventCountry"), ["EventLocation"] = loc?.S("EventLocation"),
            ["EventDate"] = e.S("MainDrawStartDate"), ["PlayEndDate"] = e.S("PlayEndDate"), ["Surface"] = e.S("Surface"),
            ["Prize"] = e.I("Prize"), ["TotFinclCommit"] = e.I("TotFinclCommit"), ["CurrSymbol"] = e.S("CurrSymbol"),
            ["SglDrawSize"] = e.I("SglDrawSize"), ["DblDrawSize"] = e.I("DblDrawSize"), ["DisplayHtmlDraw"] = true, ["DisplayPdfDraw"] = true
        };
        var draw = entries.OfType<JsonObject>().Select(d =>
        {
            var p = P(d.S("PlayerId"));
            var c = d.Copy();
            c["PlayerFirstName"] = p?.S("FirstName"); c["PlayerLastName"] = p?.S("LastName"); c["PlayerNatlId"] = p?.S("NatlId");
            return (JsonNode)c;
        });
        var results = ms.GroupBy(RoundOf).OrderByDescending(g => g.Max(MatchNo)).Select(g => (JsonNode)new JsonObject
        {
            ["Round"] = g.First().O("Round").Copy(), ["Matches"] = g.OrderBy(MatchNo).Select(ToDraw).Arr()
        });
        return Wrap(new JsonObject { ["Event"] = ev, ["Draw"] = draw.Arr(), ["Results"] = results.Arr() }, DrawContent(e));
    }

    public JsonObject GroupStandings(string type, string id, int year)
    {
        var e = Edition(id, year);
        return Wrap(e?.O("GroupStandings")?[type.ToLowerInvariant()]?.Copy());
    }

    // ---------- match shapes ----------
    /// JointLiveMatch: names from players.json, tie and full statistics filled in.
    public JsonObject Live(JsonObject m)
    {
        var e = EditionOf(m);
        var c = m.Copy();
        c["Org"] = e?.S("Org");
        c["EventType"] = e?.S("EventType");
        c["RoundName"] = m.O("Round")?.S("LongName");
        bool known = Pid(Team(m, 0)) != null && Pid(Team(m, 1)) != null;
        c["HasHeadToHead"] = known;
        c["HasHead2Head"] = known;
        if (IsTeam(e)) c["TeamTieResults"] = Tie(e, m.I("TieNumber"));
        // Challenger TV has a video of every started Challenger match; a televised event's live matches are on the TV app.
        c["HasChallengerTv"] = HasCtv(m);
        if (St(m) == "P" && e?.S("Televised") == "true")
        {
            c["HasWatchLive"] = true;
            c["IsWatchLive"] = true;
            c["WatchLiveVideoMobileMatchKey"] = $"{m.I("EventYear")}-{m.S("EventId")}-{m.S("MatchId")}";
        }
        var stats = new[] { Stats0(m, 0), Stats0(m, 1) };
        for (int side = 0; side < 2; side++)
        {
            var t = Team(c, side);
            t["Player"] = JointPlayer(Pid(t));
            t["Partner"] = JointPlayer(Pid(t, "Partner")) ?? (IsTeam(e) ? new JsonObject() : null);
            t["Org"] = e?.S("Org");
            var s0 = t.A("SetScores").OfType<JsonObject>().FirstOrDefault(s => s.I("SetNumber") == 0);
            if (s0 != null && stats[side] != null && stats[1 - side] != null) s0["Stats"] = FullStats(stats[side], stats[1 - side]);
        }
        return c;
    }

    static JsonObject Stats0(JsonObject m, int side) =>
        Team(m, side)?.A("SetScores").OfType<JsonObject>().FirstOrDefault(s => s.I("SetNumber") == 0)?.O("Stats");

    static int Pct(int a, int b) => b == 0 ? 0 : (int)Math.Round(100.0 * a / b);

    /// The flat MatchDetails Stats of one side; return figures come from the other side's serve.
    static JsonObject FullStats(JsonObject s, JsonObject o)
    {
        JsonObject One(JsonObject me, JsonObject op)
        {
            int fp = me.I("FirstServePointsPlayed"), fw = me.I("FirstServePointsWon"), sp = me.I("SecondServePointsPlayed"), sw = me.I("SecondServePointsWon");
            int faced = me.I("BreakPointsFacedServing"), broken = me.I("NumberOfTimesBroken");
            int ofp = op.I("FirstServePointsPlayed"), ofw = op.I("FirstServePointsWon"), osp = op.I("SecondServePointsPlayed"), osw = op.I("SecondServePointsWon");
            int conv = op.I("NumberOfTimesBroken"), opp = op.I("BreakPointsFacedServing");
            int rw = ofp - ofw + osp - osw;
            return new JsonObject
            {
                ["Time"] = me.S("Time"), ["Aces"] = me.I("Aces"), ["DoubleFaults"] = me.I("DoubleFaults"),
                ["FirstServePercentage"] = Pct(fp, fp + sp), ["FirstServePercentageDivisor"] = fp + sp,
                ["FirstServePointsWonPercentage"] = Pct(fw, fp), ["SecondServePointsWonPercentage"] = Pct(sw, sp),
                ["BreakPointsSavedPercentage"] = Pct(faced - broken, faced), ["BreakPointsSavedPercentageDividend"] = faced - broken,
                ["BreakPointsWonPercentage"] = Pct(conv, opp),
                ["FirstReturnPointsWonPercentage"] = Pct(ofp - ofw, ofp), ["SecondReturnPointsWonPercentage"] = Pct(osp - osw, osp),
                ["TotalServicePointsWonPercentage"] = Pct(fw + sw, fp + sp), ["TotalServicePointsWonPercentageDividend"] = fw + sw, ["TotalServicePointsWonPercentageDivisor"] = fp + sp,
                ["TotalReturnPointsWonPercentage"] = Pct(rw, ofp + osp), ["TotalReturnPointsWonPercentageDividend"] = rw, ["TotalReturnPointsWonPercentageDivisor"] = ofp + osp,
                ["TotalPointsWonPercentage"] = Pct(fw + sw + rw, fp + sp + ofp + osp), ["TotalPointsWonPercentageDividend"] = fw + sw + rw, ["TotalPointsWonPercentageDivisor"] = fp + sp + ofp + osp,
                ["FirstServePointsWon"] = fw, ["FirstServePointsPlayed"] = fp, ["SecondServePointsWon"] = sw, ["SecondServePointsPlayed"] = sp,
                ["BreakPointsFacedServing"] = faced, ["ServiceGamesPlayed"] = me.I("ServiceGamesPlayed"), ["ReturnGamesPlayed"] = op.I("ServiceGamesPlayed"),
                ["FirstServeReturnPointsWon"] = ofp - ofw, ["FirstServeReturnOpportunities"] = ofp,
                ["SecondServeReturnPointsWon"] = osp - osw, ["SecondServeReturnOpportunities"] = osp,
                ["BreakPointsConverted"] = conv, ["NumberOfTimesBroken"] = broken, ["BreakPointsOpportunities"] = opp
            };
        }
        JsonObject a = One(s, o), b = One(o, s);
        bool More(string k) => a.I(k) > b.I(k);
        a["AcesIsBetter"] = More("Aces"); a["DoubleFaultsIsBetter"] = a.I("DoubleFaults") < b.I("DoubleFaults");
        foreach (var k in new[] { "FirstServePercentage", "FirstServePointsWonPercentage", "SecondServePointsWonPercentage", "BreakPointsSavedPercentage",
                     "FirstReturnPointsWonPercentage", "SecondReturnPointsWonPercentage", "TotalServicePointsWonPercentage",
                     "TotalReturnPointsWonPercentage", "TotalPointsWonPercentage", "ServiceGamesPlayed", "ReturnGamesPlayed", "BreakPointsConverted" })
            a[k + "IsBetter"] = More(k);
        return a;
    }

    JsonObject ToSchedule(JsonObject m, int seq)
    {
        var e = EditionOf(m);
        JsonObject t0 = Team(m, 0), t1 = Team(m, 1);
        string st = St(m);
        var when = m.D("MatchDate");
        var r = new JsonObject
        {
            ["TeamTieResults"] = IsTeam(e) ? Tie(e, m.I("TieNumber")) : null,
            ["MatchId"] = m.S("MatchId"), ["Round"] = m.O("Round").Without("ScRoundName"), ["CourtName"] = m.S("CourtName"),
            ["MatchState"] = st, ["HasStats"] = st != "U", ["MatchSequence"] = seq.ToString(Inv),
            ["NotBeforeText"] = st == "U" && seq > 1 ? "Not Before" : "Starts At",
            ["DisplayTime"] = (st == "U" && seq > 1 ? "Not Before " : "Starts At ") + when.ToString("HH:mm", Inv),
            ["DisplayIsoTime"] = m.S("MatchDate"), ["MatchTimeUtcIsoDateTime"] = m.S("MatchDate"),
            ["SeedTeam1"] = t0.S("Seed"), ["SeedTeam2"] = t1.S("Seed"), ["EntryTypeTeam1"] = t0.S("EntryType"), ["EntryTypeTeam2"] = t1.S("EntryType"),
            ["Player"] = SchedulePlayer(Pid(t0)) ?? new JsonObject { ["PlayerId"] = "TBD" },
            ["Partner"] = SchedulePlayer(Pid(t0, "Partner")),
            ["Opponent"] = SchedulePlayer(Pid(t1)) ?? new JsonObject { ["PlayerId"] = "TBD" },
            ["OpponentPartner"] = SchedulePlayer(Pid(t1, "Partner")),
            ["WinningPlayerId"] = m.S("WinningPlayerId"), ["Winner"] = Winner(m) >= 0 ? (Winner(m) + 1).ToString(Inv) : null,
            ["ResultString"] = st == "F" ? Result(m, 0) : null, ["Tour"] = e?.S("Org"),
            ["HasHead2Head"] = Pid(t0) != null && Pid(t1) != null,
            ["UmpireFirstName"] = m.S("UmpireFirstName"), ["UmpireLastName"] = m.S("UmpireLastName")
        };
        var sc = new JsonObject { ["PointA"] = t0.S("GameScore"), ["PointB"] = t1.S("GameScore") };
        var sets = Sets(m);
        for (int i = 0; i < sets.Count; i++)
        {
            sc[$"ScoreSet{i + 1}A"] = sets[i].a.ToString(Inv);
            sc[$"ScoreSet{i + 1}B"] = sets[i].b.ToString(Inv);
            sc[$"ScoreTBSet{i + 1}"] = sets[i].tb?.ToString(Inv);
        }
        r["MatchScores"] = sc;
        if (Pid(t0) == null)
        {
            // Not yet known: the players of the two matches that feed this one.
            var n = MatchNo(m);
            JsonArray Feed(int no) => Of(m.S("EventId"), m.I("EventYear")).Where(x => MatchNo(x) == no && x.S("MatchId")[..2] == m.S("MatchId")[..2])
                .SelectMany(x => new[] { SchedulePlayer(Pid(Team(x, 0))), SchedulePlayer(Pid(Team(x, 1))) }).Where(x => x != null).Select(x => (JsonNode)x).Arr();
            r["PossiblePlayers"] = Feed(2 * n);
            r["PossibleOpponents"] = Feed(2 * n + 1);
        }
        return r;
    }

    JsonObject ToDraw(JsonObject m)
    {
        JsonObject t0 = Team(m, 0), t1 = Team(m, 1);
        JsonObject p = P(Pid(t0)), o = P(Pid(t1)), pp = P(Pid(t0, "Partner")), op = P(Pid(t1, "Partner"));
        var r = new JsonObject
        {
            ["MatchId"] = m.S("MatchId"), ["WinningPlayerId"] = m.S("WinningPlayerId"), ["HasStats"] = St(m) != "U",
            ["PlayerId"] = Num(Pid(t0)), ["PlayerSeed"] = t0["Seed"]?.Copy(), ["PlayerEntryType"] = t0.S("EntryType"),
            ["PlayerLastName"] = p?.S("LastName"), ["PlayerFirstName"] = p?.S("FirstName"),
            ["OpponentId"] = Num(Pid(t1)), ["OpponentSeed"] = t1["Seed"]?.Copy(), ["OpponentEntryType"] = t1.S("EntryType"),
            ["OpponentLastName"] = o?.S("LastName"), ["OpponentFirstName"] = o?.S("FirstName"),
            ["PartnerId"] = Pid(t0, "Partner"), ["PartnerLastName"] = pp?.S("LastName"), ["PartnerFirstName"] = pp?.S("FirstName"),
            ["OpponentPartnerId"] = Pid(t1, "Partner"), ["OpponentPartnerLastName"] = op?.S("LastName"), ["OpponentPartnerFirstName"] = op?.S("FirstName")
        };
        var sets = Sets(m);
        for (int i = 0; i < sets.Count; i++)
        {
            r[$"Set{i + 1}Player"] = sets[i].a;
            r[$"Set{i + 1}Opponent"] = sets[i].b;
            r[$"Set{i + 1}Tie"] = sets[i].tb;
        }
        return r;
    }

    /// Scores.Models.Match (PlayerTeam1/PlayerTeam2 shape).
    JsonObject ToMatch(JsonObject m)
    {
        var e = EditionOf(m);
        var live = Live(m);
        var r = new JsonObject
        {
            ["EventDisplayName"] = e?.S("EventDisplayName"), ["TournamentId"] = m.S("EventId"), ["EventType"] = e?.S("EventType"),
            ["TeamTieResults"] = live["TeamTieResults"]?.Copy(), ["MatchId"] = m.S("MatchId"),
            ["UmpireFirstName"] = m.S("UmpireFirstName"), ["UmpireLastName"] = m.S("UmpireLastName"),
            ["MatchDate"] = m.S("MatchDate"), ["CourtId"] = m.I("CourtId"), ["CourtName"] = m.S("CourtName"), ["Round"] = m.O("Round").Copy(),
            ["MatchTime"] = m.S("MatchTimeTotal") ?? m.S("MatchTime"), ["IsDoubles"] = Doubles(m), ["HasStats"] = St(m) != "U",
            ["HasHead2Head"] = live["HasHead2Head"]?.Copy(), ["Status"] = St(m), ["Winner"] = m.S("WinningPlayerId"),
            ["WinningPlayerId"] = m.S("WinningPlayerId"), ["ResultString"] = St(m) == "F" ? Result(m, 0) : null,
            ["MatchComplete"] = St(m) == "F", ["NumberOfSets"] = 3, ["Org"] = e?.S("Org"), ["IsWinLossCountable"] = true,
            ["LastServer"] = St(m) == "P" ? (m.I("ServerTeam") == 0 ? "0" : "1") : null
        };
        for (int side = 0; side < 2; side++)
        {
            var t = Team(live, side);
            JsonObject pl = t.O("Player"), pa = t.O("Partner");
            r[side == 0 ? "PlayerTeam1" : "PlayerTeam2"] = new JsonObject
            {
                ["PlayerId"] = pl?.S("PlayerId"), ["PlayerFirstName"] = pl?.S("PlayerFirstName"), ["PlayerLastName"] = pl?.S("PlayerLastName"),
                ["PlayerCountryCode"] = pl?.S("PlayerCountry"),
                ["PartnerId"] = pa?.S("PlayerId"), ["PartnerFirstName"] = pa?.S("PlayerFirstName"), ["PartnerLastName"] = pa?.S("PlayerLastName"),
                ["PartnerCountryCode"] = pa?.S("PlayerCountry"), ["SeedPlayerTeam"] = t.S("Seed"), ["EntryStatusPlayerTeam"] = t.S("EntryType"),
                ["GamePointsPlayerTeam"] = t.S("GameScore"), ["Sets"] = t.A("SetScores").Copy()
            };
        }
        return r;
    }

    // ---------- team cup ----------
    JsonObject Tie(JsonObject e, int n)
    {
        var t = e?.O("TeamCup")?.A("Ties").OfType<JsonObject>().FirstOrDefault(x => x.I("TieNumber") == n);
        if (t == null) return null;
        var r = t.Without("TieNumber");
        var done = Of(e.S("EventId"), e.I("EventYear")).Where(m => m.I("TieNumber") == n && St(m) == "F").ToList();
        int w0 = done.Count(m => P(Pid(Team(m, Winner(m))))?.S("NatlId") == t.S("TeamCountryCode")), w1 = done.Count - w0;
        r["TeamTieMatchWins"] = w0;
        r["OpponentTeamTieMatchWins"] = w1;
        r["TotalTieMatchesPlayed"] = done.Count;
        r["TieWinnerTeamCountryCode"] = w0 >= 2 ? t.S("TeamCountryCode") : w1 >= 2 ? t.S("OpponentTeamCountryCode") : null;
        r["IsJaltaNix"] = true;
        return r;
    }

    public JsonObject TieDetails(int year, string id, string team, string opponent)
    {
        var e = Edition(id, year);
        var tie = e?.O("TeamCup")?.A("Ties").OfType<JsonObject>().FirstOrDefault(t =>
            (t.S("TeamCountryCode").Is(team) && t.S("OpponentTeamCountryCode").Is(opponent)) || (t.S("TeamCountryCode").Is(opponent) && t.S("OpponentTeamCountryCode").Is(team)));
        if (tie == null) return Wrap(null);
        int n = tie.I("TieNumber");
        return Wrap(new JsonObject
        {
            ["TeamTieResults"] = Tie(e, n),
            ["Matches"] = Of(id, year).Where(m => m.I("TieNumber") == n).OrderBy(m => m.D("MatchDate")).Select(ToMatch).Arr()
        });
    }

    /// Team standings of each group, counted from the ties' matches.
    List<JsonObject> Groups(JsonObject e)
    {
        var ms = Of(e.S("EventId"), e.I("EventYear")).Where(m => St(m) == "F").ToList();
        var ties = e.O("TeamCup").A("Ties").OfType<JsonObject>().Where(t => t.S("IsRoundRobin") == "true").Select(t => Tie(e, t.I("TieNumber"))).ToList();
        JsonObject Stat(int w, int l) => new JsonObject { ["Won"] = w, ["Lost"] = l, ["WinPercentage"] = w + l == 0 ? 0 : Math.Round(100.0 * w / (w + l), 2) };
        return e.O("TeamCup").A("Groups").OfType<JsonObject>().Select(g =>
        {
            var teams = g.A("Countries").Select(c =>
            {
                string code = c[0].ToString();
                bool Mine(JsonObject m, int side) => P(Pid(Team(m, side)))?.S("NatlId") == code;
                var mine = ms.Where(m => Mine(m, 0) || Mine(m, 1)).ToList();
                int mw = mine.Count(m => Mine(m, Winner(m)));
                int sw = 0, sl = 0, gw = 0, gl = 0;
                foreach (var m in mine)
                    foreach (var s in Sets(m, Mine(m, 0) ? 0 : 1)) { gw += s.a; gl += s.b; if (s.a > s.b) sw++; else sl++; }
                int tw = ties.Count(t => t.S("TieWinnerTeamCountryCode") == code);
                int tl = ties.Count(t => t.S("TieWinnerTeamCountryCode") != null && t.S("TieWinnerTeamCountryCode") != code && (t.S("TeamCountryCode") == code || t.S("OpponentTeamCountryCode") == code));
                return new JsonObject
                {
                    ["TeamCountryCode"] = code, ["TeamCountryName"] = c[1].ToString(), ["GroupName"] = g.S("GroupName"), ["IsJaltaNix"] = true,
                    ["TieStatistics"] = Stat(tw, tl), ["MatchStatistics"] = Stat(mw, mine.Count - mw), ["SetStatistics"] = Stat(sw, sl), ["GameStatistics"] = Stat(gw, gl)
                };
            }).OrderByDescending(t => t.O("TieStatistics").I("Won")).ThenByDescending(t => t.O("MatchStatistics").I("Won")).ThenByDescending(t => t.O("SetStatistics").I("Won")).ToList();
            for (int i = 0; i < teams.Count; i++) { teams[i]["TeamPositionInGroup"] = i + 1; teams[i]["WillTeamQualify"] = i == 0; }
            return new JsonObject
            {
                ["GroupCity"] = g.S("GroupCity"), ["GroupName"] = g.S("GroupName"), ["ShowGroupName"] = true, ["IsJaltaNix"] = true,
                ["GroupStandingsTeams"] = teams.Select(t => (JsonNode)t).Arr()
            };
        }).ToList();
    }

    public JsonObject TeamStandings(string id, int year)
    {
        var e = Edition(id, year);
        if (!IsTeam(e)) return Wrap(null);
        return Wrap(new JsonObject { ["Type"] = "team", ["EventYear"] = year, ["EventId"] = e.I("EventId"), ["Groups"] = Groups(e).Select(g => (JsonNode)g).Arr() });
    }

    public JsonObject Final8(string id, int year)
    {
        var e = Edition(id, year);
        if (!IsTeam(e)) return Wrap(null);
        var teams = Groups(e).Select(g => g.A("GroupStandingsTeams").OfType<JsonObject>().ToList()).ToList();
        JsonArray Pick(Func<List<JsonObject>, IEnumerable<JsonObject>> f) => teams.SelectMany(f).Select(t => (JsonNode)t.Copy()).Arr();
        return Wrap(new JsonObject
        {
            ["CurrentGroupLeaders"] = Pick(g => g.Take(1)),
            ["CurrentBestSecondPlaceTeams"] = Pick(g => g.Skip(1).Take(1)),
            ["TeamsInContention"] = Pick(g => g.Skip(2))
        });
    }

    public JsonObject KnockoutTies(string id, int year)
    {
        var e = Edition(id, year);
        if (!IsTeam(e)) return Wrap(null);
        // Final first, then the semi-finals and quarter-finals; each tie's TieNumber is its round's number of ties (1, 2, 4).
        var ties = e.O("TeamCup").A("Ties").OfType<JsonObject>().Where(t => t.S("IsRoundRobin") != "true")
            .OrderBy(t => Array.IndexOf(KnockoutRounds, t.S("KnockoutRoundId"))).ThenBy(t => t.I("TieNumber"))
            .Select(t => (JsonNode)new JsonObject { ["TieNumber"] = 1 << Array.IndexOf(KnockoutRounds, t.S("KnockoutRoundId")), ["TeamTieResults"] = Tie(e, t.I("TieNumber")) });
        return Wrap(new JsonObject { ["KODrawPdfUrl"] = "{server}" + e.O("TeamCup").S("KODrawPdfUrl"), ["KnockOutDrawTeamTieResults"] = ties.Arr() });
    }

    // ---------- match details and head to head ----------
    public JsonObject MatchStats(int year, string id, string matchId)
    {
        var m = Of(id, year).FirstOrDefault(x => x.S("MatchId").Is(matchId));
        return new JsonObject { ["Data"] = m == null ? null : Live(m) };
    }

    IEnumerable<JsonObject> Between(string pid, string oid, bool doubles) =>
        db.Matches.Where(m => St(m) == "F" && Doubles(m) == doubles && Side(m, pid) >= 0 && Side(m, oid) >= 0 && Side(m, pid) != Side(m, oid));

    JsonObject H2HContent(string pid, string partner, string oid, string oppPartner) => new JsonObject
    {
        ["Head2HeadAssets"] = new JsonObject { ["SponsorLogoUrl"] = "{server}/images/sponsors/h2h-light.png" },
        ["MatchDetailsPlayerImages"] = new JsonObject
        {
            ["PlayerImageUrl"] = Headshot(pid), ["PartnerImageUrl"] = string.IsNullOrEmpty(partner) ? null : Headshot(partner),
            ["OpponentImageUrl"] = Headshot(oid), ["OpponentPartnerImageUrl"] = string.IsNullOrEmpty(oppPartner) ? null : Headshot(oppPartner), ["IsHeadshotGladiator"] = false
        }
    };

    public JsonObject H2HPlayers(string type, string pid, string partner, string oid, string oppPartner)
    {
        bool doubles = type.Is("doubles");
        JsonObject p = FindPlayer(pid), o = FindPlayer(oid);
        partner = string.IsNullOrEmpty(partner) ? null : partner; oppPartner = string.IsNullOrEmpty(oppPartner) ? null : oppPartner;
        if (p == null || o == null) return Wrap(null, H2HContent(pid, partner, oid, oppPartner));
        pid = p.S("PlayerId"); oid = o.S("PlayerId");
        var met = Between(pid, oid, doubles).ToList();
        int wins = met.Count(m => Winner(m) == Side(m, pid));
        JsonObject Card(JsonObject x, string partnerId, int record)
        {
            string id = x.S("PlayerId");
            var pa = P(partnerId);
            var ytd = Record(id, false, db.Season);
            return new JsonObject
            {
                ["PlayerId"] = id, ["PlayerFirstName"] = x.S("FirstName"), ["PlayerLastName"] = x.S("LastName"),
                ["PlayerCountryCode"] = x.S("NatlId"), ["PlayerCountryName"] = x.S("Nationality"),
                ["PartnerId"] = pa?.S("PlayerId"), ["PartnerFirstName"] = pa?.S("FirstName"), ["PartnerLastName"] = pa?.S("LastName"),
                ["PartnerCountryCode"] = pa?.S("NatlId"), ["PartnerCountryName"] = pa?.S("Nationality"),
                ["Record"] = record, ["RecordWinPercentage"] = met.Count == 0 ? "0%" : Pct(record, met.Count) + "%",
                ["Ranking"] = RankOf(id, doubles ? "dblroll" : "sglroll")?["Rank"]?.Copy(), ["Age"] = Age(x), ["BirthDate"] = x.S("BirthDate"),
                ["BirthPlace"] = x.S("BirthCity") + ", " + x.S("Nationality"), ["BirthCity"] = x.S("BirthCity"), ["Residence"] = x.S("Residence"),
                ["HeightCm"] = x.I("HeightCm"), ["WeightKg"] = x.I("WeightKg"), ["HeightIn"] = (int)Math.Round(x.I("HeightCm") / 2.54),
                ["HeightFt"] = $"{x.I("HeightCm") * 100 / 3048}'{(int)Math.Round(x.I("HeightCm") / 2.54) % 12}\"", ["WeightLb"] = (int)Math.Round(x.I("WeightKg") * 2.2046),
                ["PlayHand"] = x.O("PlayHand")?.S("Id"), ["BackHand"] = x.O("BackHand")?.Copy(), ["ProYear"] = x.I("ProYear"),
                ["YearToDateWins"] = ytd.w, ["YearToDateLosses"] = ytd.l, ["YearToDateTitles"] = ytd.titles, ["CareerTitles"] = x.I("SglCareerTitles"),
                ["CareerPrizeMoney"] = x.I("CareerPrize"), ["CareerPrizeMoneyFormatted"] = Money("$", x.I("CareerPrize")),
                ["SglCareerWon"] = x.I("SglCareerWon"), ["SglCareerLost"] = x.I("SglCareerLost")
            };
        }
        return Wrap(new JsonArray(Card(p, partner, wins), Card(o, oppPartner, met.Count - wins)), H2HContent(pid, partner, oid, oppPartner));
    }

    public JsonObject H2HBreakdown(string type, string pid, string partner, string oid, string oppPartner)
    {
        JsonObject p = FindPlayer(pid), o = FindPlayer(oid);
        if (p == null || o == null) return Wrap(null, H2HContent(pid, partner, oid, oppPartner));
        pid = p.S("PlayerId"); oid = o.S("PlayerId");
        var met = Between(pid, oid, type.Is("doubles")).OrderByDescending(m => m.D("MatchDate")).ToList();
        JsonObject Team(JsonObject x) => new JsonObject
        {
            ["PlayerId"] = x.S("PlayerId"), ["PlayerFirstName"] = x.S("FirstName"), ["PlayerLastName"] = x.S("LastName"), ["PlayerCountryCode"] = x.S("NatlId")
        };
        var tournaments = met.GroupBy(m => (m.S("EventId"), m.I("EventYear"))).Select(g =>
        {
            var e = EditionOf(g.First());
            return (JsonNode)new JsonObject
            {
                ["EventYear"] = g.Key.Item2, ["EventId"] = g.Key.Item1, ["EventDisplayName"] = e?.S("EventDisplayName"), ["EventType"] = e?.S("EventType"),
                ["EventLevel"] = e?.S("EventLevel"), ["EventCity"] = e?.O("Location")?.S("EventCity"), ["EventLocation"] = e?.O("Location")?.S("EventLocation"),
                ["Surface"] = e?.S("Surface"), ["InOutdoor"] = e?.S("InOutdoor"), ["InOutdoorDisplay"] = e?.S("InOutdoor") == "I" ? "Indoor" : "Outdoor", ["PlayStartDate"] = e?.S("MainDrawStartDate"),
                ["TournamentLogo"] = e?.S("TournamentLogo"), ["Matches"] = g.Select(ToMatch).Arr()
            };
        });
        return Wrap(new JsonObject { ["PlayerTeam1"] = Team(p), ["PlayerTeam2"] = Team(o), ["Tournaments"] = tournaments.Arr(), ["OtherTournaments"] = new JsonArray() },
            H2HContent(pid, partner, oid, oppPartner));
    }

    // ---------- rankings ----------
    /// A track's list in points order, ranks counted (equal points share a rank).
    public List<JsonObject> Ranked(string org, string track)
    {
        var rows = (db.Rankings.O(org)?[track] as JsonArray ?? new JsonArray()).OfType<JsonObject>().OrderByDescending(r => r.I("Points")).ToList();
        var list = new List<JsonObject>();
        for (int i = 0, rank = 0; i < rows.Count; i++)
        {
            if (i == 0 || rows[i].I("Points") != rows[i - 1].I("Points")) rank = i + 1;
            var c = rows[i].Copy();
            c["Rank"] = rank;
            c["IsTie"] = rows.Count(r => r.I("Points") == rows[i].I("Points")) > 1;
            list.Add(c);
        }
        return list;
    }

    (JsonObject e, string city) PlayingNow(string pid)
    {
        var m = Current.SelectMany(e => Of(e.S("EventId"), e.I("EventYear"))).FirstOrDefault(x => Side(x, pid) >= 0);
        var e = m == null ? null : EditionOf(m);
        return (e, e?.O("Location")?.S("EventCity"));
    }

    JsonObject RankRow(JsonObject r)
    {
        var c = r.Copy();
        string pid = r.S("PlayerId");
        var p = P(pid);
        c["FirstName"] = p?.S("FirstName"); c["LastName"] = p?.S("LastName"); c["NatlId"] = p?.S("NatlId");
        c["AgeAtRankDate"] = p == null ? null : Age(p);
        c["PlayerHeadshotUrl"] = Headshot(pid);
        var now = PlayingNow(pid);
        c["IsPlayingThisWeek"] = now.e != null;
        c["CurrentWeekEventCity"] = now.city;
        return c;
    }

    static bool InRange(JsonObject r, int from, int to) => r.I("Rank") >= from && (to <= 0 || r.I("Rank") <= to);

    JsonObject RankingsContent() => new JsonObject
    {
        ["RankingsContentModel"] = new JsonObject { ["RankingsSponsorUri"] = "{server}/images/sponsors/rank-light.png", ["TopCourtUri"] = null }
    };

    public JsonObject Rankings(string org, string track, int from, int to)
    {
        var players = Ranked(org, track).Where(r => InRange(r, from, to)).Select(r => (JsonNode)RankRow(r));
        return Wrap(new JsonObject { ["Rankings"] = new JsonObject { ["RankDate"] = db.Rankings.S("RankDate"), ["Players"] = players.Arr() } }, RankingsContent());
    }

    public JsonObject TeamRace(string org, int from, int to)
    {
        var teams = Ranked(org, "teamrace").Where(r => InRange(r, from, to)).Select(r =>
        {
            var c = r.Copy();
            JsonObject p = P(r.S("PlayerId")), q = P(r.S("PartnerId"));
            c["PlayerFirstName"] = p?.S("FirstName"); c["PlayerLastName"] = p?.S("LastName"); c["PlayerNatlId"] = p?.S("NatlId");
            c["PartnerFirstName"] = q?.S("FirstName"); c["PartnerLastName"] = q?.S("LastName"); c["PartnerNatlId"] = q?.S("NatlId");
            c["PlayerAgeAtRankDate"] = p == null ? null : Age(p); c["PartnerAgeAtRankDate"] = q == null ? null : Age(q);
            return (JsonNode)c;
        });
        return Wrap(new JsonObject { ["Rankings"] = new JsonObject { ["RankDate"] = db.Rankings.S("RankDate"), ["Teams"] = teams.Arr() } }, RankingsContent());
    }

    public JsonObject TeamCupBoard()
    {
        var rows = (db.Rankings.O("QUATEZO")?["teamcup"] as JsonArray ?? new JsonArray()).OfType<JsonObject>()
            .OrderByDescending(r => r.I("TopPlayerCupRaceRankPoints")).Select((r, i) =>
            {
                var c = r.Copy();
                c["CupTeamRank"] = i + 1;
                c["CupTeamRankMovement"] = r.I("PrevCupTeamRank") - (i + 1);
                c["CountryIconUrl"] = "{server}/images/flags/" + r.S("NatlId") + ".png";
                c["Players"] = r.A("Players").Select(id => P(id.ToString())).Where(p => p != null).Select(p => (JsonNode)PlayerInfo(p)).Arr();
                return (JsonNode)c;
            });
        return Wrap(new JsonObject { ["Rankings"] = new JsonObject { ["RankDate"] = db.Rankings.S("RankDate"), ["TeamCupLeaderboardNations"] = rows.Arr() } }, RankingsContent());
    }

    /// Official points plus what this week's singles results are worth.
    public JsonObject LiveRankings(string track)
    {
        string key = track.Is("nextgenrace") ? "sglrace/nextgen" : track;
        bool singles = key.StartsWith("sgl");
        var rows = Ranked("QUATEZO", key).Select(r =>
        {
            string pid = r.S("PlayerId");
            var p = P(pid);
            var (e, _) = PlayingNow(pid);
            var ms = singles && e != null && !IsTeam(e) ? Of(e.S("EventId"), e.I("EventYear")).Where(m => !Doubles(m)).ToList() : new List<JsonObject>();
            var reached = Reached(pid, ms);
            var last = LastMatch(pid, ms);
            // The app shows the opponent's name from between the "<|>" markers.
            var foe = last == null ? null : P(Pid(Team(last, 1 - Side(last, pid))));
            string opponent = foe == null ? "" : $"<|>{foe.S("FirstName")[0]}. {foe.S("LastName")}<|>";
            int gain = reached.round == null ? 0 : PointsFor(e, reached.round);
            string next = reached.alive ? NextRound[Array.IndexOf(NextRound, reached.round) + 1] : null;
            return new JsonObject
            {
                ["PlayerId"] = pid, ["FirstName"] = p?.S("FirstName"), ["LastName"] = p?.S("LastName"), ["NatlId"] = p?.S("NatlId"),
                ["CurrentTournament"] = e?.S("EventDisplayName"), ["RoundName"] = reached.round, ["OfficialRank"] = r.I("Rank"),
                ["LivePoints"] = r.I("Points") + gain, ["NextRoundPoints"] = next == null ? null : PointsFor(e, next),
                ["MaxPossiblePointsThisWeek"] = reached.alive ? r.I("Points") + PointsFor(e, "W") : r.I("Points") + gain,
                ["PlayerProgressMessageEncoded"] = reached.round == null ? null : reached.round == "W" ? "Won the title" : reached.alive ? $"{reached.round} vs {opponent}" : $"Lost to {opponent} in {reached.round}",
                ["IsPlayerStillInContention"] = reached.alive, ["ShowTopCourtIcon"] = false,
                ["LiveRankingsPlayer"] = new JsonObject { ["PlayerId"] = pid, ["FirstName"] = p?.S("FirstName"), ["LastName"] = p?.S("LastName"), ["NatlId"] = p?.S("NatlId"), ["PlayerAgeAtRankDate"] = p == null ? null : Age(p) },
                ["LiveRankingsPartner"] = P(r.S("PartnerId")) is JsonObject q ? new JsonObject { ["PlayerId"] = r.S("PartnerId"), ["FirstName"] = q.S("FirstName"), ["LastName"] = q.S("LastName"), ["NatlId"] = q.S("NatlId"), ["PlayerAgeAtRankDate"] = Age(q) } : null
            };
        }).OrderByDescending(r => r.I("LivePoints")).ThenBy(r => r.I("OfficialRank")).ToList();
        for (int i = 0; i < rows.Count; i++)
        {
            int move = rows[i].I("OfficialRank") - (i + 1);
            rows[i]["LiveRank"] = i + 1;
            rows[i]["LiveRankPosMoveValue"] = move == 0 ? "" : move > 0 ? "+" + move : move.ToString(Inv);
        }
        return new JsonObject { ["Data"] = new JsonObject { ["RankDate"] = db.Today.ToString("yyyy-MM-ddTHH:mm:ss", Inv), ["Players"] = rows.Select(r => (JsonNode)r).Arr() } };
    }

    // ---------- player profile ----------
    JsonObject ProfileContent(string pid) => new JsonObject
    {
        // The gateway gives QUATEZO headshots as a path under the site's base URL; the joint API gives full addresses.
        ["PlayerDetails"] = new JsonObject { ["PlayerHeadshotUrl"] = P(pid)?.S("Org") == "LORVOTIX" ? Headshot(pid) : "/images/headshots/" + pid + ".png", ["PlayerGladiatorUrl"] = null, ["HasGladiator"] = false, ["TopCourtUri"] = null },
        ["Sponsor"] = new JsonObject { ["SponsorImage"] = "{server}/images/sponsors/player-light.png" }
    };

    (int w, int l, int titles) Record(string pid, bool doubles, int? year) 
    {
        var ms = PlayedBy(pid).Where(m => St(m) == "F" && Doubles(m) == doubles && (year == null || m.I("EventYear") == year)).ToList();
        int w = ms.Count(m => Winner(m) == Side(m, pid));
        return (w, ms.Count - w, ms.Count(m => RoundOf(m) == "F" && Winner(m) == Side(m, pid)));
    }

    /// Prize money of this season's tournaments, by the round the player reached in each.
    string YtdPrize(string pid, bool doubles) => Money("$", PlayedBy(pid).Where(m => Doubles(m) == doubles && m.I("EventYear") == db.Season && St(m) != "U")
        .GroupBy(EditionOf).Where(g => g.Key != null).Sum(g => PrizeFor(g.Key, Reached(pid, g).round)));

    public JsonObject Overview(string pid)
    {
        var p = FindPlayer(pid);
        var videos = p == null ? new JsonArray() : VideoList(v => Lists(v, "PlayerIds", p.S("PlayerId")));
        var content = new JsonObject
        {
            ["PlayerProfileDetails"] = ProfileContent(pid)["PlayerDetails"].Copy(),
            ["VideoChannel"] = new JsonObject { ["ChannelName"] = "Videos", ["Slot"] = 0, ["Videos"] = videos }
        };
        if (p == null) return Wrap(null, content);
        pid = p.S("PlayerId");
        var d = p.Without("Bio", "History", "Org");
        var (sgl, dbl) = (RankOf(pid, "sglroll"), RankOf(pid, "dblroll"));
        var ytd = Record(pid, false, db.Season);
        var dytd = Record(pid, true, db.Season);
        int cm = p.I("HeightCm");
        d["Age"] = Age(p); d["HeightIn"] = (int)Math.Round(cm / 2.54); d["HeightFt"] = $"{(int)Math.Round(cm / 2.54) / 12}'{(int)Math.Round(cm / 2.54) % 12}\"";
        d["WeightLb"] = (int)Math.Round(p.I("WeightKg") * 2.2046); d["CountryCode"] = p.S("NatlId"); d["HeadshotUrl"] = Headshot(pid);
        d["BirthPlace"] = p.S("BirthCity") + ", " + p.S("Nationality");
        d["Active"] = new JsonObject { ["Id"] = "A", ["Description"] = "Active" };
        d["SglRank"] = sgl?["Rank"]?.Copy(); d["SglRankTie"] = sgl?.S("IsTie") == "true"; d["SglRankMove"] = sgl?["PrevRank"] == null ? null : sgl.I("PrevRank") - sgl.I("Rank");
        d["DblRank"] = dbl?["Rank"]?.Copy(); d["DblRankTie"] = dbl?.S("IsTie") == "true"; d["DblRankMove"] = dbl?["PrevRank"] == null ? 0 : dbl.I("PrevRank") - dbl.I("Rank");
        d["HeroRank"] = (sgl ?? dbl)?["Rank"]?.Copy(); d["DblSpecialist"] = sgl == null && dbl != null;
        d["SglYtdWon"] = ytd.w; d["SglYtdLost"] = ytd.l; d["SglYtdTitles"] = ytd.titles; d["SglYtdPrizeFormatted"] = YtdPrize(pid, false);
        d["DblYtdWon"] = dytd.w; d["DblYtdLost"] = dytd.l; d["DblYtdTitles"] = dytd.titles;
        d["SglCareerPrizeFormatted"] = Money("$", p.I("CareerPrize"));
        d["CareerPrizeFormatted"] = Money("$", p.I("CareerPrize"));
        d["ScRelativeUrlPlayerProfile"] = $"/players/{pid}/overview";
        // The player's latest match, under its tournament.
        var last = PlayedBy(pid).Where(m => St(m) != "U").OrderByDescending(m => m.D("MatchDate")).FirstOrDefault();
        var le = last == null ? null : EditionOf(last);
        d["Results"] = le == null ? new JsonArray() : new JsonArray(new JsonObject
        {
            ["EventYear"] = le.I("EventYear"), ["EventId"] = le.S("EventId"), ["EventType"] = le.S("EventType"), ["EventLevel"] = le.S("EventLevel"),
            ["EventDisplayName"] = le.S("EventDisplayName"), ["Matches"] = new JsonArray(ToMatch(last))
        });
        return Wrap(d, content);
    }

    public JsonObject Bio(string pid)
    {
        var p = FindPlayer(pid);
        if (p == null) return Wrap(null, ProfileContent(pid));
        var d = p.O("Bio").Copy();
        var r = RankOf(p.S("PlayerId"), "sglroll") ?? RankOf(p.S("PlayerId"), "dblroll");
        foreach (var k in new[] { "PlayerId", "FirstName", "LastName", "NatlId" }) d[k] = p.S(k);
        d["HeroRank"] = r?["Rank"]?.Copy();
        d["DblSpecialist"] = RankOf(p.S("PlayerId"), "sglroll") == null;
        return Wrap(d, ProfileContent(p.S("PlayerId")));
    }

    JsonObject Tournament(JsonObject e) => new JsonObject
    {
        ["EventId"] = e.S("EventId"), ["EventName"] = e.S("EventName"), ["EventType"] = e.S("EventType"), ["EventYear"] = e.I("EventYear"),
        ["EventDisplayName"] = e.S("EventDisplayName"), ["ScDisplayName"] = e.S("ScDisplayName"), ["EventDate"] = e.S("MainDrawStartDate"),
        ["PlayEndDate"] = e.S("PlayEndDate"), ["Location"] = e.O("Location").Copy(), ["Org"] = e.S("Org")
    };

    public JsonObject Activity(string pid, string type)
    {
        var p = FindPlayer(pid);
        if (p == null) return Wrap(null, ProfileContent(pid));
        pid = p.S("PlayerId");
        bool doubles = type.Is("doubles");
        var ms = PlayedBy(pid).Where(m => St(m) != "U" && Doubles(m) == doubles).ToList();
        var byEvent = ms.GroupBy(EditionOf).Where(g => g.Key != null).OrderByDescending(g => g.Key.D("MainDrawStartDate")).Select(g =>
        {
            var e = g.Key;
            var t = Tournament(e);
            var (round, _) = Reached(pid, g);
            t["PointsFormatted"] = PointsFor(e, round).ToString(Inv);
            t["PrizeFormatted"] = Money(e.S("CurrSymbol"), PrizeFor(e, round));
            t["PlayerRank"] = RankOf(pid, doubles ? "dblroll" : "sglroll")?["Rank"]?.Copy();
            if (doubles)
            {
                var partner = P(Pid(Team(g.First(), Side(g.First(), pid)), Pid(Team(g.First(), Side(g.First(), pid))) == pid ? "Partner" : "Player"));
                t["PartnerFirstName"] = partner?.S("FirstName"); t["PartnerLastName"] = partner?.S("LastName");
            }
            t["Matches"] = g.OrderBy(MatchNo).Select(m => (JsonNode)ToActivity(m, pid)).Arr();
            return t;
        }).ToList();
        int won = ms.Count(m => St(m) == "F" && Winner(m) == Side(m, pid)), lost = ms.Count(m => St(m) == "F") - won;
        int prize = byEvent.Sum(t => PrizeFor(Edition(t.S("EventId"), t.I("EventYear")), Reached(pid, ms.Where(m => m.S("EventId") == t.S("EventId") && m.I("EventYear") == t.I("EventYear"))).round));
        return Wrap(new JsonObject
        {
            ["PlayerId"] = pid, ["NatlId"] = p.S("NatlId"), ["Won"] = won, ["Lost"] = lost,
            ["Titles"] = ms.Count(m => RoundOf(m) == "F" && St(m) == "F" && Winner(m) == Side(m, pid)),
            ["Prize"] = prize, ["PrizeFormatted"] = Money("$", prize),
            ["ActivityYearsList"] = byEvent.Select(t => t.I("EventYear")).Distinct().Select(y => (JsonNode)y).Arr(),
            ["Activity"] = byEvent.GroupBy(t => t.I("EventYear")).Select(g => (JsonNode)new JsonObject { ["EventYear"] = g.Key, ["Tournaments"] = g.Select(t => (JsonNode)t).Arr() }).Arr(),
            ["ScRelativeUrlPlayerProfile"] = $"/players/{pid}/overview"
        }, ProfileContent(pid));
    }

    JsonObject ToActivity(JsonObject m, string pid)
    {
        int me = Side(m, pid), op = 1 - me;
        var e = EditionOf(m);
        string oid = Pid(Team(m, op)), opartner = Pid(Team(m, op), "Partner");
        string partner = Pid(Team(m, me)) == pid ? Pid(Team(m, me), "Partner") : Pid(Team(m, me));
        JsonObject o = P(oid), q = P(opartner);
        var r = new JsonObject
        {
            ["EventYear"] = m.I("EventYear"), ["MatchId"] = m.S("MatchId"), ["EventId"] = m.S("EventId"), ["Round"] = m.O("Round").Copy(),
            ["PartnerId"] = partner, ["OpponentId"] = oid, ["OpponentRank"] = RankOf(oid, Doubles(m) ? "dblroll" : "sglroll")?["Rank"]?.Copy(),
            ["OpponentFirstName"] = o?.S("FirstName"), ["OpponentLastName"] = o?.S("LastName"),
            ["OpponentPartnerId"] = opartner, ["OpponentPartnerFirstName"] = q?.S("FirstName"), ["OpponentPartnerLastName"] = q?.S("LastName"), ["OpponentPartnerNatlId"] = q?.S("NatlId"),
            ["HasStats"] = St(m) != "U", ["WinLoss"] = St(m) != "F" ? null : Winner(m) == me ? "W" : "L",
            ["EventType"] = e?.S("EventType"), ["EventCity"] = e?.O("Location")?.S("EventCity")
        };
        var sets = Sets(m, me);
        for (int i = 0; i < sets.Count; i++)
        {
            r[$"Set{i + 1}Player"] = sets[i].a; r[$"Set{i + 1}Opponent"] = sets[i].b; r[$"Set{i + 1}Tie"] = sets[i].tb;
        }
        return r;
    }

    static bool LevelMatches(JsonObject e, string level)
    {
        string t = e?.S("EventType");
        return level switch
        {
            "ch" => t.Is("ch"),
            "tour" => !t.Is("ch"),
            "Grand_Slam" => t.Is("GS"),
            "QUATEZO_MASTERS_1000" => t.Is("1000"),
            "QUATEZO_500" => t.Is("500"),
            "QUATEZO_250" => t.Is("250"),
            "World_Cup" => t.Is("WC"),
            "NextGen_XXI" => t.Is("XXI"),
            "ITF_Davis_Cup" => t.Is("DC"),
            "ITF_Davis_Cup_Round" => t.Is("DCR"),
            _ => true
        };
    }

    /// Win/loss records counted from the singles matches the data holds (both win/loss shapes in one answer).
    public JsonObject WinLoss(string pid, string type, string level)
    {
        var p = FindPlayer(pid);
        if (p == null) return Wrap(null);
        pid = p.S("PlayerId");
        var ms = PlayedBy(pid).Where(m => St(m) == "F" && !Doubles(m) && (!type.Is("ytd") || m.I("EventYear") == db.Season) && LevelMatches(EditionOf(m), level)).ToList();
        bool Won(JsonObject m) => Winner(m) == Side(m, pid);
        JsonObject Opp(JsonObject m) => P(Pid(Team(m, 1 - Side(m, pid))));
        (int, int) Count(Func<JsonObject, bool> f) { var x = ms.Where(f).ToList(); return (x.Count(Won), x.Count(m => !Won(m))); }
        var d = new JsonObject();
        void Put(string group, string winKey, string lossKey, (int w, int l) c)
        {
            d[group] ??= new JsonObject();
            d[group][winKey] = c.w; d[group][lossKey] = c.l;
        }
        JsonObject E(JsonObject m) => EditionOf(m);
        Put("WinLossRecordMatch", "Wins", "Losses", Count(m => true));
        Put("WinLossRecordMatch", "WinsGrandSlam", "LossesGrandSlam", Count(m => E(m).S("EventType").Is("GS")));
        Put("WinLossRecordMatch", "Wins1000", "Losses1000", Count(m => E(m).S("EventType").Is("1000")));
        int tbw = ms.Sum(m => Sets(m, Side(m, pid)).Count(s => s.tb != null && s.a > s.b)), tbl = ms.Sum(m => Sets(m, Side(m, pid)).Count(s => s.tb != null && s.a < s.b));
        Put("WinLossRecordPressurePoints", "WinsTiebreak", "LossesTiebreak", (tbw, tbl));
        Put("WinLossRecordPressurePoints", "WinsVsTop10", "LossesVsTop10", Count(m => (RankOf(Opp(m)?.S("PlayerId"), "sglroll")?.I("Rank") ?? 99) <= 10));
        Put("WinLossRecordPressurePoints", "WinsFinals", "LossesFinals", Count(m => RoundOf(m) == "F"));
        Put("WinLossRecordPressurePoints", "WinsFinalSet", "LossesFinalSet", Count(m => Sets(m).Count == 3));
        Put("WinLossRecordPressurePoints", "Wins5thSet", "Losses5thSet", Count(m => Sets(m).Count == 5));
        foreach (var s in new[] { "Clay", "Grass", "Hard", "Carpet" })
            Put("WinLossRecordEnvironment", "Wins" + s, "Losses" + s, Count(m => E(m).S("Surface").Is(s)));
        Put("WinLossRecordEnvironment", "WinsIndoor", "LossesIndoor", Count(m => E(m).S("InOutdoor").Is("I")));
        Put("WinLossRecordEnvironment", "WinsOutdoor", "LossesOutdoor", Count(m => E(m).S("InOutdoor").Is("O")));
        Put("WinLossRecordOther", "WinsAfter1StSetWin", "LossesAfter1StSetWin", Count(m => Sets(m, Side(m, pid)).First().a > Sets(m, Side(m, pid)).First().b));
        Put("WinLossRecordOther", "WinsAfter1StSetLoss", "LossesAfter1StSetLoss", Count(m => Sets(m, Side(m, pid)).First().a < Sets(m, Side(m, pid)).First().b));
        Put("WinLossRecordOther", "WinsVsLeftHanders", "LossesVsLeftHanders", Count(m => Opp(m)?.O("PlayHand")?.S("Id") == "L"));
        Put("WinLossRecordOther", "WinsVsRightHanders", "LossesVsRightHanders", Count(m => Opp(m)?.O("PlayHand")?.S("Id") == "R"));
        var titles = ms.Where(m => RoundOf(m) == "F" && Won(m)).ToList();
        d["WinLossRecordTitlesMatch"] = new JsonObject
        {
            ["CareerTitles"] = titles.Count, ["CareerGrandSlamTitles"] = titles.Count(m => E(m).S("EventType").Is("GS")), ["Career1000Titles"] = titles.Count(m => E(m).S("EventType").Is("1000"))
        };
        d["WinLossRecordTitlesEnvironment"] = new JsonObject
        {
            ["CareerHardTitles"] = titles.Count(m => E(m).S("Surface").Is("Hard")), ["CareerClayTitles"] = titles.Count(m => E(m).S("Surface").Is("Clay")),
            ["CareerGrassTitles"] = titles.Count(m => E(m).S("Surface").Is("Grass")), ["CareerCarpetTitles"] = titles.Count(m => E(m).S("Surface").Is("Carpet")),
            ["CareerIndoorTitles"] = titles.Count(m => E(m).S("InOutdoor").Is("I")), ["CareerOutdoorTitles"] = titles.Count(m => E(m).S("InOutdoor").Is("O"))
        };
        return Wrap(d, new JsonObject { ["Sponsor"] = new JsonObject { ["SponsorImage"] = "{server}/images/sponsors/player-light.png", ["SponsorPageUrl"] = "https://sponsor.example/player" } });
    }

    public JsonObject TitlesFinals(string pid)
    {
        var p = FindPlayer(pid);
        if (p == null) return new JsonObject { ["Data"] = null };
        pid = p.S("PlayerId");
        var finals = PlayedBy(pid).Where(m => RoundOf(m) == "F" && St(m) == "F").ToList();
        JsonObject Part(bool doubles, bool won)
        {
            var list = finals.Where(m => Doubles(m) == doubles && (Winner(m) == Side(m, pid)) == won).ToList();
            return new JsonObject
            {
                ["Total"] = list.Count,
                ["Years"] = list.GroupBy(m => m.I("EventYear")).OrderByDescending(g => g.Key).Select(g => (JsonNode)new JsonObject
                {
                    ["EventYear"] = g.Key, ["Count"] = g.Count(),
                    ["Events"] = g.Select(m =>
                    {
                        var e = EditionOf(m);
                        return (JsonNode)new JsonObject
                        {
                            ["EventId"] = e.S("EventId"), ["EventType"] = e.S("EventType"), ["EventName"] = e.S("EventName"), ["EventDisplayName"] = e.S("EventDisplayName"),
                            ["ScRelativeUrlTournamentProfile"] = $"/tournaments/{e.S("EventId")}/overview", ["Surface"] = e.S("Surface"),
                            ["InOutdoor"] = e.S("InOutdoor"), ["InOutdoorDisplay"] = e.S("InOutdoor") == "I" ? "Indoor" : "Outdoor"
                        };
                    }).Arr()
                }).Arr()
            };
        }
        JsonObject Both(bool doubles) => new JsonObject { ["Titles"] = Part(doubles, true), ["Finalist"] = Part(doubles, false) };
        var d = new JsonObject
        {
            ["Type"] = "titlesfinals", ["PlayerId"] = pid, ["LastName"] = p.S("LastName"), ["FirstName"] = p.S("FirstName"), ["NatlId"] = p.S("NatlId"),
            ["HeroRank"] = RankOf(pid, "sglroll")?.I("Rank") ?? 0, ["DblSpecialist"] = false,
            ["Singles"] = Both(false), ["Doubles"] = Both(true),
            ["Team"] = new JsonObject { ["Titles"] = new JsonObject { ["Total"] = 0, ["Years"] = new JsonArray() }, ["Finalist"] = new JsonObject { ["Total"] = 0, ["Years"] = new JsonArray() } }
        };
        return new JsonObject { ["Data"] = d };
    }

    /// Serve and return figures summed from the statistics of the player's matches.
    public JsonObject Stats(string pid, int? year, string surface)
    {
        var p = FindPlayer(pid);
        if (p == null) return Wrap(null, ProfileContent(pid));
        pid = p.S("PlayerId");
        var mine = PlayedBy(pid).Where(m => !Doubles(m) && St(m) != "U").ToList();
        var ms = mine.Where(m => (year == null || m.I("EventYear") == year) && (surface == null || surface.Is("all") || EditionOf(m)?.S("Surface").Is(surface) == true))
            .Select(m => FullStats(Stats0(m, Side(m, pid)), Stats0(m, 1 - Side(m, pid)))).ToList();
        int Sum(string k) => ms.Sum(s => s.I(k));
        var st = new JsonObject
        {
            ["PlayerId"] = pid, ["LastName"] = p.S("LastName"), ["FirstName"] = p.S("FirstName"), ["NatlId"] = p.S("NatlId"),
            ["HeroRank"] = RankOf(pid, "sglroll")?["Rank"]?.Copy(), ["DblSpecialist"] = false, ["RankDate"] = db.Rankings.S("RankDate"),
            ["Category"] = year == null ? "career" : "year", ["Surface"] = surface ?? "all", ["EventYear"] = year ?? 0,
            ["Aces"] = Sum("Aces"), ["DoubleFaults"] = Sum("DoubleFaults"),
            ["FirstServePercentage"] = Pct(Sum("FirstServePointsPlayed"), Sum("FirstServePointsPlayed") + Sum("SecondServePointsPlayed")),
            ["FirstServePointsWonPercentage"] = Pct(Sum("FirstServePointsWon"), Sum("FirstServePointsPlayed")),
            ["SecondServePointsWonPercentage"] = Pct(Sum("SecondServePointsWon"), Sum("SecondServePointsPlayed")),
            ["BreakPointsFaced"] = Sum("BreakPointsFacedServing"),
            ["BreakPointsSavedPercentage"] = Pct(Sum("BreakPointsFacedServing") - Sum("NumberOfTimesBroken"), Sum("BreakPointsFacedServing")),
            ["ServiceGamesPlayed"] = Sum("ServiceGamesPlayed"),
            ["ServiceGamesWonPercentage"] = Pct(Sum("ServiceGamesPlayed") - Sum("NumberOfTimesBroken"), Sum("ServiceGamesPlayed")),
            ["ServicePointsWonPercentage"] = Pct(Sum("TotalServicePointsWonPercentageDividend"), Sum("TotalServicePointsWonPercentageDivisor")),
            ["FirstServeReturnPointsWonPercentage"] = Pct(Sum("FirstServeReturnPointsWon"), Sum("FirstServeReturnOpportunities")),
            ["SecondServeReturnPointsWonPercentage"] = Pct(Sum("SecondServeReturnPointsWon"), Sum("SecondServeReturnOpportunities")),
            ["BreakPointsOpportunities"] = Sum("BreakPointsOpportunities"),
            ["BreakPointsConvertedPercentage"] = Pct(Sum("BreakPointsConverted"), Sum("BreakPointsOpportunities")),
            ["ReturnGamesPlayed"] = Sum("ReturnGamesPlayed"),
            ["ReturnGamesWonPercentage"] = Pct(Sum("BreakPointsConverted"), Sum("ReturnGamesPlayed")),
            ["ReturnPointsWonPercentage"] = Pct(Sum("TotalReturnPointsWonPercentageDividend"), Sum("TotalReturnPointsWonPercentageDivisor")),
            ["TotalPointsWonPercentage"] = Pct(Sum("TotalPointsWonPercentageDividend"), Sum("TotalPointsWonPercentageDivisor"))
        };
        var years = mine.Select(m => m.I("EventYear")).DefaultIfEmpty(db.Season).ToList();
        return Wrap(new JsonObject
        {
            ["Stats"] = ms.Count == 0 ? null : st,
            ["StatYears"] = new JsonObject { ["FirstStatYear"] = years.Min(), ["LastStatYear"] = years.Max() }
        }, ProfileContent(pid));
    }

    public JsonObject History(string pid, int? year)
    {
        var p = FindPlayer(pid);
        if (p == null) return new JsonObject { ["Data"] = null };
        var all = p.A("History").OfType<JsonObject>().OrderByDescending(h => h.D("RankDate")).ToList();
        var years = all.Select(h => h.D("RankDate").Year).DefaultIfEmpty(db.Season).ToList();
        var list = all.Where(h => year == null ? h.D("RankDate") > db.Today.AddYears(-1) : h.D("RankDate").Year == year).Select(h =>
        {
            var c = h.Copy();
            c["AgeAtRankDate"] = h.D("RankDate").Year - p.D("BirthDate").Year;
            return (JsonNode)c;
        });
        return new JsonObject
        {
            ["Data"] = new JsonObject
            {
                ["PlayerId"] = p.S("PlayerId"), ["LastName"] = p.S("LastName"), ["FirstName"] = p.S("FirstName"), ["NatlId"] = p.S("NatlId"),
                ["HeroRank"] = RankOf(p.S("PlayerId"), "sglroll")?["Rank"]?.Copy(), ["DblSpecialist"] = false,
                ["FirstRankYear"] = years.Min(), ["LastRankYear"] = years.Max(), ["History"] = list.Arr()
            }
        };
    }

    /// Points per tournament of the last 52 weeks, from each edition's points table.
    public JsonObject Breakdown(string track, string pid)
    {
        var p = FindPlayer(pid);
        if (p == null) return Wrap(null, ProfileContent(pid));
        pid = p.S("PlayerId");
        bool doubles = track.StartsWith("dbl") || track.Is("teamrace");
        var r = RankOf(pid, track);
        var ytd = Record(pid, doubles, db.Season);
        var events = PlayedBy(pid).Where(m => Doubles(m) == doubles).GroupBy(EditionOf)
            .Where(g => g.Key != null && !IsTeam(g.Key) && g.Key.D("PlayEndDate") > db.Today.AddDays(-364) && (!track.Contains("race") || g.Key.I("EventYear") == db.Season))
            .OrderByDescending(g => g.Key.D("MainDrawStartDate")).Select(g =>
            {
                var e = g.Key;
                var (round, _) = Reached(pid, g);
                var hi = g.OrderBy(MatchNo).First().O("Round");
                return (JsonNode)new JsonObject
                {
                    ["EventId"] = e.S("EventId"), ["EventDisplayName"] = e.S("EventDisplayName"), ["EventName"] = e.S("EventName"),
                    ["TournamentDisplayDate"] = DisplayDate(e), ["EventDate"] = e.S("MainDrawStartDate"), ["MainDrawStartDate"] = e.S("MainDrawStartDate"),
                    ["HiRoundData"] = new JsonObject { ["Id"] = hi.S("Id"), ["ShortName"] = round, ["LongName"] = round == "W" ? "Winner" : hi.S("LongName") },
                    ["Points"] = PointsFor(e, round), ["PointsDropDate"] = e.D("PlayEndDate").AddDays(364).ToString("yyyy-MM-ddTHH:mm:ss", Inv),
                    ["PlayerAgeAtRankDate"] = Age(p), ["ScRelativeUrlTournamentProfile"] = $"/tournaments/{e.S("EventId")}/overview"
                };
            }).ToList();
        return Wrap(new JsonObject
        {
            ["PlayerId"] = pid, ["LastName"] = p.S("LastName"), ["FirstName"] = p.S("FirstName"), ["NatlId"] = p.S("NatlId"),
            ["HeroRank"] = RankOf(pid, "sglroll")?["Rank"]?.Copy(), ["DblSpecialist"] = false, ["HasNextGenRank"] = RankOf(pid, "sglrace/nextgen") != null,
            ["Rank"] = r?["Rank"]?.Copy(), ["Points"] = r?["Points"]?.Copy(), ["PointsFormatted"] = r == null ? null : r.I("Points").ToString("N0", Inv),
            ["YtdWon"] = ytd.w, ["YtdLost"] = ytd.l, ["YtdTitles"] = ytd.titles, ["YtdPrizeFormatted"] = YtdPrize(pid, doubles),
            ["Breakdown"] = new JsonArray(new JsonObject { ["EventClass"] = "Tour", ["EventType"] = "Tour", ["Events"] = events.Arr() })
        }, ProfileContent(pid));
    }

    public JsonObject Search(string org, string term)
    {
        var words = (term ?? "").ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var found = words.Length == 0 ? Enumerable.Empty<JsonObject>() : db.Players.Where(p => p.S("Org") == org &&
            words.All(w => (p.S("FirstName") + " " + p.S("LastName")).ToLowerInvariant().Contains(w)));
        return Wrap(found.Select(p => (JsonNode)PlayerInfo(p)).Arr());
    }

    // ---------- tournaments ----------
    public JsonObject Calendar(string type, int year)
    {
        var list = db.Editions.Where(e => e.S("Type").Is(type) && e.I("EventYear") == year).OrderBy(e => e.D("MainDrawStartDate")).Select(e => (JsonNode)new JsonObject
        {
            ["EventYear"] = year, ["EventId"] = e.S("EventId"), ["EventDisplayName"] = e.S("EventDisplayName"), ["EventType"] = e.S("EventType"),
            ["EventLevel"] = e.S("EventLevel"), ["EventTitle"] = e.S("EventTitle"), ["TournamentDisplayDate"] = DisplayDate(e),
            ["MainDrawStartDate"] = e.S("MainDrawStartDate"), ["PlayEndDate"] = e.S("PlayEndDate"), ["Location"] = e.O("Location").Copy(),
            ["TournamentGladiatorImageCmsUrl"] = e.O("Details")?.S("TournamentImage"), ["TournamentSponsorImageCmsUrl"] = e.O("Details")?.S("SponsorLogo"),
            ["IsLORVOTIXTournment"] = e.S("Org") == "LORVOTIX",
            ["HasLiveMatch"] = Of(e.S("EventId"), year).Any(m => St(m) == "P")
        });
        return Wrap(new JsonObject { ["Tournaments"] = list.Arr() }, new JsonObject { ["CalendarPdfUrl"] = $"/-/media/calendar/{type.ToLowerInvariant()}-{year}.pdf" });
    }

    public JsonObject TournamentProfile(int year, string id)
    {
        var e = Edition(id, year);
        if (e == null) return Wrap(null);
        var t = e.Without(Internal);
        t["TournamentDisplayDate"] = DisplayDate(e);
        t["ScUrlName"] = e.S("EventName").ToLowerInvariant().Replace(' ', '-');
        t["ScRelativeUrlTournamentProfile"] = $"/tournaments/{id}/overview";
        t["IsSuspended"] = false;
        t["IsTeamEvent"] = IsTeam(e);
        return Wrap(new JsonObject { ["Tournament"] = t }, new JsonObject
        {
            ["TournamentDetails"] = e.O("Details").Copy(),
            ["RelatedVideos"] = VideoList(v => Lists(v, "EventIds", id)),
            ["ChannelName"] = "Highlights",
            ["SocialLinks"] = new JsonArray(new JsonObject { ["SocialId"] = "IG", ["SocialLink"] = "https://instagram.example/" + e.S("EventName").ToLowerInvariant().Replace(" ", "") })
        });
    }

    public JsonObject Hero(int year, string id)
    {
        var e = Edition(id, year);
        if (e == null) return new JsonObject { ["Content"] = null };
        var seeded = e.O("Draws")?.SelectMany(d => d.Value.AsArray()).OfType<JsonObject>().OrderBy(d => d.I("Seed") == 0 ? 99 : d.I("Seed")).Select(d => d.S("PlayerId")) ?? Enumerable.Empty<string>();
        var ids = seeded.Concat(Of(id, year).SelectMany(m => new[] { Pid(Team(m, 0)), Pid(Team(m, 1)), Pid(Team(m, 0), "Partner"), Pid(Team(m, 1), "Partner") }))
            .Where(x => x != null).Distinct();
        return new JsonObject { ["Content"] = new JsonObject { ["FeaturedPlayers"] = ids.Select(P).Where(p => p != null).Select(p => (JsonNode)PlayerInfo(p)).Arr() } };
    }

    public JsonObject Winners(string type, int year, string id)
    {
        bool doubles = type.Is("doubles");
        var finals = db.Matches.Where(m => m.S("EventId") == id && m.I("EventYear") <= year && RoundOf(m) == "F" && St(m) == "F" && Doubles(m) == doubles)
            .OrderByDescending(m => m.I("EventYear"));
        var years = finals.Select(m =>
        {
            var w = Team(m, Winner(m));
            JsonObject p = P(Pid(w)), q = P(Pid(w, "Partner"));
            return (JsonNode)new JsonObject
            {
                ["EventYear"] = m.I("EventYear"), ["PlayerId"] = Pid(w), ["PlayerFirstName"] = p?.S("FirstName"), ["PlayerLastName"] = p?.S("LastName"), ["PlayerNatlId"] = p?.S("NatlId"),
                ["ScRelativeUrlPlayerProfile"] = $"/players/{Pid(w)}/overview",
                ["PartnerId"] = Pid(w, "Partner"), ["PartnerFirstName"] = q?.S("FirstName"), ["PartnerLastName"] = q?.S("LastName"), ["PartnerNatlId"] = q?.S("NatlId"),
                ["ScRelativeUrlSinglesDrawArchive"] = $"/scores/archive/{id}/{m.I("EventYear")}/draws", ["ScRelativeUrlTournamentScoreCentreArchive"] = $"/scores/archive/{id}/{m.I("EventYear")}/results",
                ["EventDate"] = EditionOf(m)?.S("MainDrawStartDate")
            };
        });
        return new JsonObject { ["Data"] = new JsonObject { ["Years"] = years.Arr() } };
    }

    public JsonObject Seeds(int year, string id)
    {
        var e = Edition(id, year);
        if (e == null) return new JsonObject { ["Data"] = null };
        var ms = Of(id, year).Where(m => !Doubles(m)).ToList();
        var singles = (e.O("Draws")?.FirstOrDefault().Value as JsonArray ?? new JsonArray()).OfType<JsonObject>().Where(d => d.I("Seed") > 0).OrderBy(d => d.I("Seed")).Select(d =>
        {
            string pid = d.S("PlayerId");
            var p = P(pid);
            var done = ms.Where(m => St(m) == "F" && Side(m, pid) >= 0).ToList();
            int w = done.Count(m => Winner(m) == Side(m, pid));
            var best = db.Matches.Where(m => m.S("EventId") == id && m.I("EventYear") < year && Side(m, pid) >= 0).GroupBy(m => m.I("EventYear"))
                .Select(g => (JsonNode)new JsonObject { ["RoundName"] = Reached(pid, g).round, ["EventYear"] = g.Key }).Arr();
            return (JsonNode)new JsonObject
            {
                ["Seed"] = d.I("Seed"),
                ["PlayerTeam"] = new JsonObject
                {
                    ["DrawPosition"] = d.I("DrawPosition"), ["Rank"] = RankOf(pid, "sglroll")?["Rank"]?.Copy(), ["PlayerId"] = pid,
                    ["PlayerFirstName"] = p?.S("FirstName"), ["PlayerLastName"] = p?.S("LastName"), ["PlayerNatlId"] = p?.S("NatlId"),
                    ["ScRelativeUrlPlayerProfile"] = $"/players/{pid}/overview", ["EventWins"] = w, ["EventLosses"] = done.Count - w,
                    ["BestResults"] = best, ["BestResultsFormatted"] = string.Join(", ", best.Select(b => $"{b["RoundName"]} ({b["EventYear"]})"))
                }
            };
        });
        return new JsonObject { ["Data"] = new JsonObject { ["Singles"] = singles.Arr(), ["Doubles"] = new JsonArray() } };
    }

    public JsonObject PointsPrize(int year, string id)
    {
        var e = Edition(id, year);
        if (e == null) return new JsonObject { ["Data"] = null };
        var pp = e.O("PointsPrize").Copy();
        foreach (var row in pp.A("Singles").Concat(pp.A("Doubles")).OfType<JsonObject>())
            row["PrizeFormatted"] = Money(row.S("CurrSymbol"), row.I("Prize"));
        return new JsonObject { ["Data"] = pp };
    }

    // ---------- news and videos ----------
    IEnumerable<JsonObject> News(string org, string lang)
    {
        var all = db.Media.A("News").OfType<JsonObject>().Where(a => org == null || a.S("Org") == org).ToList();
        var mine = all.Where(a => a.S("Language") == lang).ToList();
        return (mine.Count > 0 ? mine : all.Where(a => a.S("Language") == "en")).OrderByDescending(a => a.D("AuthoredDate"));
    }

    static JsonObject Article(JsonObject a) => a.Without("Org", "Language", "TagId", "PlayerIds", "EventIds", "Subtitle", "Author", "BodyContent");

    JsonObject NewsAnswer(IEnumerable<JsonObject> list)
    {
        var items = list.Select(Article).ToList();
        return new JsonObject
        {
            ["Content"] = new JsonObject
            {
                ["FeaturedArticles"] = items.Take(1).Select(a => (JsonNode)a.Copy()).Arr(),
                ["NewsSection"] = new JsonObject { ["SectionName"] = "Latest", ["Slot"] = 0, ["Articles"] = items.Select(a => (JsonNode)a).Arr() }
            }
        };
    }

    public JsonObject LatestNews(string org, string lang) => NewsAnswer(News(org, lang));
    public JsonObject NewsByTag(string tag, string lang) => NewsAnswer(News("QUATEZO", lang).Where(a => a.S("TagId").Is(tag)));
    public JsonObject NewsOfPlayer(string org, string pid, string lang) => NewsAnswer(News(org, lang).Where(a => Lists(a, "PlayerIds", pid)));
    public JsonObject Tags() => new JsonObject
    {
        ["Content"] = new JsonObject { ["Tags"] = db.Media.A("Tags").Select(t => (JsonNode)new JsonObject { ["Id"] = t.S("Id"), ["Name"] = t["Name"].Copy() }).Arr() }
    };

    public JsonObject Favourites(Func<JsonObject, bool> pick, string lang) => new JsonObject
    {
        ["Content"] = new JsonObject { ["Articles"] = News("QUATEZO", lang).Where(pick).Select(a => (JsonNode)Article(a)).Arr() }
    };
    public JsonObject FavouritesOfPlayer(string pid, string lang) => Favourites(a => Lists(a, "PlayerIds", pid), lang);
    public JsonObject FavouritesOfEvent(string id, string lang) => Favourites(a => Lists(a, "EventIds", id), lang);

    public JsonObject ArticleDetails(string org, string id, string lang)
    {
        var a = db.Media.A("News").OfType<JsonObject>().FirstOrDefault(x => x.S("Org") == org && x.S("ArticleId").Is(id));
        if (a == null) return new JsonObject { ["Content"] = null, ["Data"] = null };
        var d = a.Without("Org", "Language", "TagId", "PlayerIds", "EventIds");
        var related = News(org, a.S("Language")).Where(x => x != a && (x.S("TagId") == a.S("TagId") || x.A("PlayerIds").Any(p => a.A("PlayerIds").Any(q => q.ToString() == p.ToString())))).Take(3);
        return new JsonObject
        {
            ["Content"] = new JsonObject { ["ArticleDetails"] = d, ["RelatedNewsArticles"] = related.Select(x => (JsonNode)Article(x)).Arr() },
            ["Data"] = null
        };
    }

    JsonArray VideoList(Func<JsonObject, bool> pick) =>
        db.Media.A("Videos").OfType<JsonObject>().Where(pick).OrderByDescending(v => v.D("AuthoredDate"))
            .Select(v => (JsonNode)v.Without("Org", "PlayerIds", "EventIds")).Arr();

    static JsonNode Channel(string name, int slot, IEnumerable<JsonNode> videos) =>
        new JsonObject { ["ChannelName"] = name, ["Slot"] = slot, ["Videos"] = videos.Select(v => v.Copy()).Arr() };

    /// content/video: the association's videos newest first, all of them in channel "Latest", then by channel.
    public JsonObject Videos(string org)
    {
        var list = VideoList(v => v.S("Org") == org);
        var channels = list.GroupBy(v => v.S("Channel")).Select((g, i) => Channel(g.Key, i + 1, g)).Prepend(Channel("Latest", 0, list));
        return new JsonObject { ["Content"] = new JsonObject { ["FeaturedVideoArticle"] = list.FirstOrDefault()?.Copy(), ["VideoChannels"] = channels.Arr() }, ["Data"] = null };
    }

    /// content/video/search/by{Player|Tournament|Channel}.
    public JsonObject VideosBy(string by, string id)
    {
        Func<JsonObject, bool> pick = by.ToLowerInvariant() switch
        {
            "byplayer" => v => Lists(v, "PlayerIds", id),
            "bytournament" => v => Lists(v, "EventIds", id),
            _ => v => v.S("Channel").Is(id) && v.S("Org") == "QUATEZO"
        };
        var list = VideoList(pick);
        return new JsonObject { ["Content"] = new JsonObject { ["FeaturedVideoArticle"] = list.FirstOrDefault()?.Copy(), ["VideoChannels"] = new JsonArray(Channel("Videos", 0, list)) } };
    }

    /// Content API videos/search/channel/{name}: LORVOTIX videos of a channel ("Latest" = all).
    public JsonObject LorvotixChannel(string channel)
    {
        var list = VideoList(v => v.S("Org") == "LORVOTIX" && (channel.Is("Latest") || v.S("Channel").Is(channel)));
        return new JsonObject { ["Content"] = new JsonObject { ["FeaturedVideoArticle"] = list.Take(1).Select(v => v.Copy()).Arr(), ["VideoChannels"] = new JsonArray(Channel(channel, 0, list)) } };
    }

    // ---------- Challenger TV ----------
    JsonObject ToCtv(JsonObject m)
    {
        var e = EditionOf(m);
        JsonObject t0 = Team(m, 0), t1 = Team(m, 1);
        JsonObject p = P(Pid(t0)), o = P(Pid(t1));
        return new JsonObject
        {
            ["EventYear"] = m.I("EventYear"), ["EventId"] = m.I("EventId"), ["MatchId"] = m.S("MatchId"), ["TournamentMatchSortOrder"] = MatchNo(m),
            ["MatchInfoLastUpdatedDateTime"] = m.S("MatchDate"), ["DateSeq"] = (m.D("MatchDate").Date - e.D("MainDrawStartDate").Date).Days + 1,
            ["MatchTitle"] = $"{p?.S("LastName")} vs {o?.S("LastName")} - {m.O("Round")?.S("LongName")}",
            ["LivestreamPlayerUrl"] = $"{{server}}/videos/ctv/{m.I("EventYear")}/{m.S("EventId")}/{m.S("MatchId")}",
            ["IsLive"] = St(m) == "P",
            ["PlayerId"] = Pid(t0), ["PlayerFirstName"] = p?.S("FirstName"), ["PlayerLastName"] = p?.S("LastName"), ["PlayerNatlId"] = p?.S("NatlId"),
            ["SeedPlayerTeam"] = t0.S("Seed"), ["OpponentId"] = Pid(t1), ["OpponentFirstName"] = o?.S("FirstName"), ["OpponentLastName"] = o?.S("LastName"),
            ["OpponentNatlId"] = o?.S("NatlId"), ["SeedOpponentTeam"] = t1.S("Seed"),
            ["EventTitle"] = e.S("EventTitle"), ["EventNameSybase"] = e.S("EventName"), ["EventLocation"] = e.O("Location")?.S("EventLocation"),
            ["EventStartDate"] = e.S("MainDrawStartDate"), ["EventEndDate"] = e.S("PlayEndDate"), ["EventType"] = e.S("EventType"), ["EventTypeDetail"] = 0,
            ["CourtId"] = m.I("CourtId"), ["CourtName"] = m.S("CourtName"), ["ChallengerTVMatchItemId"] = $"ctv-{m.S("EventId")}-{m.I("EventYear")}-{m.S("MatchId")}",
            ["HighestMatchSeed"] = new[] { t0.I("Seed"), t1.I("Seed") }.Where(s => s > 0).DefaultIfEmpty(0).Min(),
            ["IsCurrentWeekTournament"] = IsCurrent(e), ["IsLatestWeekTournament"] = IsCurrent(e), ["HideFromChallengerTVMobile"] = false
        };
    }

    bool HasCtv(JsonObject m) => St(m) != "U" && EditionOf(m)?.S("EventType").Is("ch") == true;
    IEnumerable<JsonObject> CtvMatches => db.Matches.Where(HasCtv);

    public JsonObject Ctv(string type, Func<JsonObject, bool> pick) =>
        Wrap(new JsonObject { ["Type"] = type, ["ChallengerTVMatches"] = CtvMatches.Where(pick).OrderByDescending(m => m.D("MatchDate")).Select(m => (JsonNode)ToCtv(m)).Arr() });

    public JsonObject CurrentWeekCtv() => Ctv("currentweek", m => IsCurrent(EditionOf(m)));
    public JsonObject CtvByPlayer(string pid) => Ctv("player", m => Side(m, pid) >= 0);
    public JsonObject CtvByTournament(int year, string id) => Ctv("tournament", m => m.S("EventId") == id && m.I("EventYear") == year);

    public JsonObject Playlist(int year, string id, string matchId)
    {
        var m = CtvMatches.FirstOrDefault(x => x.S("EventId") == id && x.I("EventYear") == year && x.S("MatchId").Is(matchId));
        return Wrap(m == null ? null : new JsonObject { ["AuthenticatedMobileAppPlaybackUrl"] = $"{{server}}/videos/ctv/{year}/{id}/{m.S("MatchId")}/playlist.m3u8" });
    }

    // ---------- partners and images ----------
    public JsonObject Partners(string org) => new JsonObject { ["Content"] = db.Media.O("Partners")?.O(org)?.Copy(), ["Data"] = null };

    public JsonObject PlayerImage(string pid, string type) =>
        new JsonObject { ["Data"] = FindPlayer(pid) == null ? null : $"{{server}}/images/{(type.Is("hero") ? "hero" : "headshots")}/{FindPlayer(pid).S("PlayerId")}.png" };
}
