// Stand-in for the Aspose.Email library (paid, not served): no served package writes PST, so the
// storage is a directory, its folders are subdirectories and its items are .eml/.vcf/.ics files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Aspose.Email.Mapi;

namespace Aspose.Email.Storage.Pst
{
    public enum FileFormatVersion { Unicode }

    public enum StandardIpmFolder { Inbox }

    public class PersonalStorage : IDisposable
    {
        readonly string root;
        readonly Dictionary<StandardIpmFolder, FolderInfo> predefined = new Dictionary<StandardIpmFolder, FolderInfo>();

        PersonalStorage(string root)
        {
            this.root = root;
            Store = new MessageStore(root);
        }

        // Makes the storage directory at path (a file of that name is replaced).
        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            if (File.Exists(path)) File.Delete(path);
            Directory.CreateDirectory(path);
            return new PersonalStorage(path);
        }

        public MessageStore Store { get; }

        // Throws when the predefined folder of that kind was already created.
        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder folder)
        {
            if (predefined.ContainsKey(folder)) throw new InvalidOperationException("The predefined folder " + folder + " already exists.");
            var top = new FolderInfo(root);
            var info = top.GetSubFolder(name) ?? top.AddSubFolder(name);
            predefined[folder] = info;
            return info;
        }

        public FolderInfo GetPredefinedFolder(StandardIpmFolder folder)
        {
            FolderInfo info;
            return predefined.TryGetValue(folder, out info) ? info : null;
        }

        public void Dispose() { }
    }

    public class MessageStore
    {
        readonly string root;
        internal MessageStore(string root) { this.root = root; }

        public void ChangeDisplayName(string name)
        {
            File.WriteAllText(Path.Combine(root, "DisplayName.txt"), name ?? string.Empty);
        }
    }

    public class FolderInfo
    {
        readonly string path;
        internal FolderInfo(string path) { this.path = path; }

        public FolderInfo GetSubFolder(string name)
        {
            string dir = FolderDirectory.Find(path, name);
            return dir == null ? null : new FolderInfo(dir);
        }

        public FolderInfo AddSubFolder(string name) { return AddSubFolder(name, null); }

        // Throws when a folder of that name (any case) exists; the container class is kept in a text file.
        public FolderInfo AddSubFolder(string name, string containerClass)
        {
            if (FolderDirectory.Find(path, name) != null) throw new InvalidOperationException("A folder named '" + name + "' already exists.");
            string dir = Path.Combine(path, FolderDirectory.Encode(name));
            Directory.CreateDirectory(dir);
            if (containerClass != null) File.WriteAllText(Path.Combine(dir, "ContainerClass.txt"), containerClass);
            return new FolderInfo(dir);
        }

        // Writes the message as an .eml file (with a ".read" marker file when it is read); returns its path.
        public string AddMessage(MapiMessage message)
        {
            string file = FolderDirectory.NewFile(path, ".eml");
            message.Mime.WriteTo(file);
            if ((message.Flags & MapiMessageFlags.MSGFLAG_READ) != 0) File.WriteAllText(file + ".read", string.Empty);
            return file;
        }

        // Contacts are written as .vcf files, calendar items as .ics files.
        public string AddMapiMessageItem(IMapiMessageItem item)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));
            if (item is MapiMessage) return AddMessage((MapiMessage)item);
            bool contact = item is MapiContact;
            string file = FolderDirectory.NewFile(path, contact ? ".vcf" : ".ics");
            string text = contact ? ((MapiContact)item).ToVCard() : ((MapiCalendar)item).Event.Write(null);
            File.WriteAllText(file, text, new UTF8Encoding(false));
            return file;
        }
    }
}
