/*
 * Models one social link as a network id and URL, and derives a display icon, a cleaned URI and
 * the user name at the URL's end. SocialUserId reads SocialUri, so the trimming there applies
 * before the last segment is taken.
 */
using Xamarin.Forms;
using System.Text.Json.Serialization;

namespace SelriTra.Models
{
    public class EntitySocialLink
    {
        private FontImageSource icon;

        public string SocialId { get; set; }

        public string SocialLink { get; set; }
        
        [JsonIgnore]
        public string SocialUri
        {
            get
            {
                // The id check ignores case; only one trailing slash is removed, and only for IG.
                if (string.Compare(SocialId, "IG", true) == 0 && SocialLink.EndsWith("/"))
                {
                    return SocialLink.Substring(0, SocialLink.Length - 1);
                }
                return SocialLink;
            }
        }

        [JsonIgnore]
        public string IconWidth { get; set; } = "20";

        [JsonIgnore]
        public FontImageSource Icon
        {
            get
            {
                // These cases match case-sensitively, and any other id returns whatever the setter
                // stored.
                switch (SocialId)
                {
                    case "FB":
                        return (FontImageSource)(Application.Current.Resources["FacebookIconDark"]);
                    case "IG":
                        return (FontImageSource)(Application.Current.Resources["InstagramIconDark"]);
                    case "TW":
                        return (FontImageSource)(Application.Current.Resources["TwitterIconDark"]);
                    default:
                        return icon;
                }
            }
            set
            {
                icon = value;
            }
        }

        public string SocialUserId()
        {
            var result = string.Empty;
            if(!string.IsNullOrEmpty(SocialLink))
            {
                int lastIndexOfSlash = SocialUri.LastIndexOf('/');
                if(lastIndexOfSlash >= 0)
                {
                    // For an IG link ending "/name/", the trimmed URI ends "/name", so the text
                    // after the last slash is "name"; with no slash the result stays empty.
                    result = SocialUri.Substring(lastIndexOfSlash + 1, SocialUri.Length - 1 - lastIndexOfSlash);
                }
            }
            return result;
        }
    }
}
