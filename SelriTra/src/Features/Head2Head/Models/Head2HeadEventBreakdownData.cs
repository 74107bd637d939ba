/*
 * The breakdown payload holds both sides of the matchup and two tournament lists. Tournament is
 * pinned by an alias to the Scores models type.
 */
using System.Collections.Generic;
using SelriTra.Features.Scores.Models;

namespace SelriTra.Features.Head2Head.Models
{
	using Tournament = SelriTra.Features.Scores.Models.Tournament;
	public class Head2HeadEventBreakdownData
	{
		public PlayerTeam PlayerTeam1 { get; set; }
		
		public PlayerTeam PlayerTeam2 { get; set; }

		public List<Tournament> OtherTournaments { get; set; }
		
		public List<Tournament> Tournaments { get; set; }
	}
}
