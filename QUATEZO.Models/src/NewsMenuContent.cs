/*
 * Tag list for a news menu; Tags is null until assigned.
 */
using System.Collections.Generic;

namespace QUATEZO.Models.Services
{
    public class NewsMenuContent
    {
        public List<Tag> Tags { get; set; }
    }
}
