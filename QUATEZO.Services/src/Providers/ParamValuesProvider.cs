/*
 * Translates enum values from several filters into the text used as request parameters. It reads
 * from one fixed table and throws for any value the table lacks.
 */
using System;
using QUATEZO.Models.Enums;
using System.Collections.Generic;

namespace QUATEZO.Services.Providers
{
    public class ParamValuesProvider : IParamValuesProvider
    {
        /// <summary>
        /// Keys are boxed enum values, and enum equality compares type as well as value, so
        /// EventLevel.Tour and TournamentType.Tour are separate entries. A repeated key would make
        /// the collection initializer's Add throw when the provider is constructed. The text is
        /// returned exactly as stored, with mixed casing such as "CH" and "Challenger".
        /// </summary>
        private readonly IDictionary<Enum, string> _paramValues = new Dictionary<Enum, string>
        {
            // Events
            { EventLevel.Tour, "Tour" },
            { EventLevel.Challenger, "CH" },
            { EventLevel.ITF, "ITF" },

            // Matches
            { MatchType.Singles, "singles" },
            { MatchType.Doubles, "doubles" },
            { MatchType.Team, "team" },

            // Match Filter
            { SurfaceType.All, "all" },
            { SurfaceType.Carpet, "carpet" },
            { SurfaceType.Clay, "clay" },
            { SurfaceType.Grass, "grass" },
            { SurfaceType.Hard, "hard" },
            { SurfaceType.Mixed, "mixed" },

            // Rankings
            { RankingTrack.SinglesRoll, "sglroll" },
            { RankingTrack.SinglesRace, "sglrace" },
            { RankingTrack.SinglesRaceNextGen, "sglrace/nextgen" },
            { RankingTrack.NextGenRace, "nextgenrace" },
            { RankingTrack.DoublesRoll, "dblroll" },
            { RankingTrack.TeamRace, "teamrace" },
            { RankingTrack.TeamCup, "teamcup" },

            // Tournament Filter
            { TournamentType.Tour, "tour" },
            { TournamentType.Challenger, "Challenger" },
            { TournamentType.Lorvotix, "Lorvotix" },

            // Video Filter
            { VideoBy.Tournament, "tournament" },
            { VideoBy.Player, "player" },
            { VideoBy.Channel, "channel" },

            // Years Filter
            { YearFilterType.Latest, "latest" },
            { YearFilterType.Year, "year" },

            // Win Loss Filter
            { WinLossType.Ytd, "ytd" },
            { WinLossType.Career, "career" },
            { WinLossType.Titles, "titles" },
        };

        public string Get<T>(T value) where T : Enum
        {
            // For example, RankingTrack.SinglesRaceNextGen returns "sglrace/nextgen", and
            // SurfaceType.Clay returns "clay".
            if (_paramValues.TryGetValue(value, out string mappedObject))
            {
                return mappedObject;
            }

            // The message names the missing value, for example a MatchType member that has no
            // entry in the table.
            throw new ArgumentException($"Parameter value not available for {value}");
        }
    }
}
