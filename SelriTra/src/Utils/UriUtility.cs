using System;
using System.Net.Http;

namespace SelriTra.Utils
{
    public static class UriUtility
    {
        public static string WrapUrl(string url)
        {
            if (!url.StartsWith("http"))
                return "http://" + url;

            return url;
        }
    }
}
