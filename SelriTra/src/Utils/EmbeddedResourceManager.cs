/*
 * Reads a named manifest resource embedded in the executing assembly and returns its whole content
 * as one string, disposing the reader and the stream once it has been read.
 */
using System.IO;
using System.Reflection;

namespace SelriTra.Utils
{
    internal static class EmbeddedResourceManager
    {
        internal static string Load(string resourceName)
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
