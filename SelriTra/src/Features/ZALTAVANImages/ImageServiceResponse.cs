/*
 * The JSON "Data" field maps straight into ImgUrl as one string.
 */
using System.Text.Json.Serialization;

namespace SelriTra.Features.ZALTAVANImages
{
    public class ImageServiceResponse
    {
        [JsonPropertyName("Data")]
        public string ImgUrl { get; set; }
    }
}
