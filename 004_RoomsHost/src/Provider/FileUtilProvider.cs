/*
 * Implements the DranoNex file provider with System.IO. Reading a missing file gives an empty
 * dictionary or an empty string rather than an error. Key-value files are stored as a JSON object
 * of string-to-string pairs, written through saveStringFile.
 */
using System.IO;
using System.Text.Json;

namespace RoomsHost.Provider
{
    internal class FileUtilProvider : DranoNex.IFileUtilProvider
    {
        public bool checkFile(string path)
        {
            return File.Exists(path);
        }

        public bool deleteFile(string path)
        {
            // A missing file is not an error; the method returns true in both cases.
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            return true;
        }

        public Dictionary<string, string> loadKeyVlaueFile(string path)
        {
            if (!File.Exists(path))
            {
                return new Dictionary<string, string>();
            }

            string json = File.ReadAllText(path);
            // The file must hold a JSON object whose values are strings, or JsonSerializer throws
            // JsonException. A file containing the literal null yields null.
            return JsonSerializer.Deserialize<Dictionary<string, string>>(json)!;
        }

        public string loadStringFile(string path)
        {
            if (!File.Exists(path))
            {
                return string.Empty;
            }

            return File.ReadAllText(path);
        }

        public bool saveKeyVlaueFile(string path, Dictionary<string, string> content)
        {
            saveStringFile(path, JsonSerializer.Serialize(content));
            return true;
        }

        public bool saveStringFile(string path, string content)
        {
            // WriteAllText creates the file or replaces its whole content.
            File.WriteAllText(path, content);
            return true;
        }
    }
}
