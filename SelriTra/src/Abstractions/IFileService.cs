/*
 * Declares synchronous reads and writes of string content, each addressed by a file name.
 */
namespace SelriTra.Abstractions
{
    public interface IFileService
    {
        string Read(string fileName);
        void Write(string fileName, string content);
    }
}
