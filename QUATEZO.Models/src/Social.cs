/*
 * Per-tour social account links, one string per network, held by ZALTAVAN and null until assigned.
 */
namespace QUATEZO.Models.Services
{
    public class Social
    {
        public string Facebook { get; set; }
        public string Twitter { get; set; }
        public string Instagram { get; set; }
        public string YouTube { get; set; }
        public string Weibo { get; set; }
        public string TikTok { get; set; }
    }
}
