/*
 * Wraps a response whose Data holds a list of integer event ids, next to an untyped Content value.
 */
using System.Collections.Generic;

namespace SelriTra.Features.Scores.Models
{
    public class CurrentEventResponse
    {
        public object Content { get; set; }
        public CurrentEventData Data { get; set; }
    }
    public class CurrentEventData
    {
        public List<int> EventIds { get; set; }
    }
}
