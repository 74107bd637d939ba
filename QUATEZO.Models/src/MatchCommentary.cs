/*
 * List of commentary entries for a match; Data is null until assigned.
 */
using System.Collections.Generic;

namespace QUATEZO.Models.Services
{
    public class MatchCommentary
    {
        public List<CommentaryInfo> Data { get; set; }
    }
}
