using System;
using System.IO;
using SelriTra.Abstractions;

namespace SelriTra.Services
{
    /// <summary>
    /// Whole text files in the app's local data folder (ESSENTIALS_DATA_DIR if set, as the
    /// preferences use). A file not yet written reads as null.
    /// </summary>
    public class FileService : IFileService
    {
        static string Folder =>
            Environment.GetEnvironmentVariable("ESSENTIALS_DATA_DIR") is string dir && dir.Length > 0
                ? dir
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SelriTra");

        public string Read(string fileName)
        {
            var path = Path.Combine(Folder, fileName);
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        public void Write(string fileName, string content)
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(Path.Combine(Folder, fileName), content);
        }
    }
}
