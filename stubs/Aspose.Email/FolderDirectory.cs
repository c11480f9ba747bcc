// Stand-in for the Aspose.Email library (paid, not served): helper that keeps the folders of the
// stand-in storages (PST, Exchange mailboxes) as plain directories.
using System;
using System.IO;
using System.Linq;

namespace Aspose.Email
{
    internal static class FolderDirectory
    {
        // A folder name as a directory name: separators and '%' are written as %XX.
        public static string Encode(string name)
        {
            string encoded = name.Replace("%", "%25").Replace("/", "%2F").Replace("\\", "%5C");
            return encoded == "." || encoded == ".." ? encoded.Replace(".", "%2E") : encoded;
        }

        // The subdirectory of parent for a folder name (matched case-insensitively), or null.
        public static string Find(string parent, string name)
        {
            string encoded = Encode(name);
            return Directory.GetDirectories(parent).FirstOrDefault(d => string.Equals(Path.GetFileName(d), encoded, StringComparison.OrdinalIgnoreCase));
        }

        // The first free numbered file name in dir ("1.eml", "2.eml", ...).
        public static string NewFile(string dir, string extension)
        {
            for (int n = Directory.GetFiles(dir, "*" + extension).Length + 1; ; n++)
            {
                string path = Path.Combine(dir, n + extension);
                if (!File.Exists(path)) return path;
            }
        }
    }
}
