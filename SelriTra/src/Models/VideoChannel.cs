/*
 * Groups a named channel's videos with its slot order and a layout height.
 */
using SelriTra.Features.Config;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Xamarin.Forms;
using SelriTra.Models;

namespace SelriTra.Models
{
    public class VideoChannel
    {
        public string ChannelName { get; set; }

        public int Slot { get; set; }

        public List<Article> Videos { get; set; }

        public VideoChannel()
        {
            // Starting with an empty list keeps ShowVideo false until videos are added.
            Videos = new List<Article>();
        }

        [JsonIgnore]
        public bool ShowVideo => Videos?.Count > 0;

        [JsonIgnore]
        public int Height { get; set; }
    }
}
