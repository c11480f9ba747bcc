// Stand-in for the Chilkat library: IMAP handed to MailKit, tar.gz to SharpZipLib.
using System.Collections.Generic;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;

namespace Chilkat
{
    // Writes the added directory trees into a .tar.gz; each tree is stored
    // under its own directory name (entries relative to the directory's parent).
    public class Tar
    {
        private readonly List<string> roots = new List<string>();

        // Kept as given; the archive is written in SharpZipLib's tar form.
        public string WriteFormat { get; set; }

        // There is no licence to grant here.
        public bool UnlockComponent(string unlockCode)
        {
            return false;
        }

        public bool AddDirRoot(string dirPath)
        {
            string dir = Local(dirPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            if (!Directory.Exists(dir))
                return false;
            roots.Add(dir);
            return true;
        }

        public bool WriteTarGz(string tgzPath)
        {
            try
            {
                using (FileStream file = File.Create(Local(tgzPath)))
                using (GZipOutputStream gzip = new GZipOutputStream(file))
                using (TarOutputStream tar = new TarOutputStream(gzip, Encoding.UTF8))
                {
                    foreach (string root in roots)
                        AddTree(tar, root, Path.GetFileName(root));
                }
                return true;
            }
            catch { return false; }
        }

        private static void AddTree(TarOutputStream tar, string path, string name)
        {
            TarEntry entry = TarEntry.CreateEntryFromFile(path);
            if (Directory.Exists(path))
            {
                entry.Name = name + "/";
                entry.TarHeader.Mode = 493; // rwxr-xr-x
                tar.PutNextEntry(entry);
                tar.CloseEntry();
                foreach (string sub in Directory.GetFileSystemEntries(path))
                    AddTree(tar, sub, name + "/" + Path.GetFileName(sub));
            }
            else
            {
                entry.Name = name;
                entry.TarHeader.Mode = 420; // rw-r--r--
                tar.PutNextEntry(entry);
                using (FileStream input = File.OpenRead(path))
                    input.CopyTo(tar);
                tar.CloseEntry();
            }
        }

        // The program writes Windows paths; on Unix the separators are turned into '/'.
        private static string Local(string path)
        {
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }
    }
}
