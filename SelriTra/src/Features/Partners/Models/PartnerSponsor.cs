/*
 * A sponsor's image, link and height as deserialized, plus display values that the JsonIgnore
 * attributes keep out of JSON.
 */
using System.Text.Json.Serialization;

namespace SelriTra.Features.Partners.Models {
		public class PartnerSponsor {
				public string PartnerImageUri { get; set; }
				public string PartnerUrl { get; set; }
				public	double PartnerImageHeight { get; set; }
				
				[JsonIgnore]
				public string PartnerImage
				{
					get
					{
						// A URI containing "https:" is used as is; a relative one such as
						// "logo.png" becomes BaseImageUrl followed by "/logo.png".
						return PartnerImageUri.Contains("https:") ? PartnerImageUri : $"{App.CurrentSettings.BaseImageUrl}/{PartnerImageUri}";
					}
				}
				
				[JsonIgnore]
				public double PartnerImageHt
				{
					get
					{
						// Zero, negative or NaN heights fall back to 50; a height of 150 gives 50
						// on a small device and 75 otherwise.
						return !(PartnerImageHeight > 0) ? 50 : System.Math.Round(PartnerImageHeight/ (App.IsASmallDevice() ? 3 : 2));
					}
				}
		}
}
