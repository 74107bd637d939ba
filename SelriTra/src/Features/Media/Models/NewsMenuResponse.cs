/*
 * Models the news tag menu JSON: "Content" holds a tag list, each tag an id and a name; nothing is
 * created up front, so missing fields stay null.
 */
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SelriTra.Features.Media.Models
{
    public class NewsMenuResponse
    {
        [JsonPropertyName("Content")]
        public NewsMenuContent Content { get; set; }
    }

    public class Tag
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }

    public class NewsMenuContent
    {
        public List<Tag> Tags { get; set; }
    }
}
