/*
 * Response whose Data is a single string, null until assigned.
 */
namespace QUATEZO.Models.Services
{
    public class ImageServiceResponse
    {
        public string Data { get; set; }
    }
}
