/*
 * The player info response; the JSON "Data" array binds to PlayerStats through the name attribute.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SelriTra.Features.Head2Head.Models
{
	public class Head2HeadStatsResponse
	{
		public Head2HeadStatsContent Content { get; set; }
		
		[JsonPropertyName("Data")] 
		public List<Head2HeadPlayerStats> PlayerStats { get; set; }
	}
}
