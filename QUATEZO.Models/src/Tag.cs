/*
 * Id and name pair listed in NewsMenuContent.Tags; both are null until assigned.
 */
namespace QUATEZO.Models.Services
{
    public class Tag
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }
}
