// Stand-in for the Lotus Notes/Domino COM library (no Notes client on these machines):
// databases and their documents are kept on disk in a plain form that can be read back.
//
// A database is a directory: "database.txt" (template it was made from), "acl.txt"
// ("name: level" lines), "folders.txt" ("document id: folder" lines) and one
// subdirectory per saved document holding "items.txt" ("name: value" lines),
// "<item>.eml" per MIME entity (headers, blank line, content) and "<item>/" per
// rich text item with its attachments. Relative database names are resolved in the
// session's data directory: MBOX_NOTES_DATA, or "NotesData" under the temp folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Domino
{
    public enum ACLLEVEL
    {
        ACLLEVEL_READER
    }

    public enum EMBED_TYPE
    {
        EMBED_ATTACHMENT
    }

    // Content is stored as given, whatever the encoding value.
    public enum MIME_ENCODING
    {
    }

    public class NotesSession
    {
        internal string DataDirectory { get; private set; }

        /// <summary>
        /// Setting this changes nothing here, whereas in Notes it decides whether MIME content is
        /// converted to rich text.
        /// </summary>
        public bool ConvertMime { get; set; }

        public string NotesVersion
        {
            // Always reports this fixed release, whereas the real session reports the release of
            // the Notes or Domino software it runs on.
            get { return "Release 8.5.3"; }
        }

        // There is no ID file here, so the password is not used.
        public void Initialize(string password)
        {
            string data = Environment.GetEnvironmentVariable("MBOX_NOTES_DATA");
            DataDirectory = string.IsNullOrEmpty(data) ? Path.Combine(Path.GetTempPath(), "NotesData") : Local(data);
            Directory.CreateDirectory(DataDirectory);
        }

        // Local databases only: the server name is not used.
        public NotesDatabase GetDatabase(string server, string dbFile, bool createOnFail)
        {
            string path = Resolve(dbFile);
            if (createOnFail && !Directory.Exists(path))
                Directory.CreateDirectory(path);
            return new NotesDatabase(this, path);
        }

        public NotesStream CreateStream()
        {
            return new NotesStream();
        }

        internal string Resolve(string dbFile)
        {
            string path = Local(dbFile);
            return Path.IsPathRooted(path) ? path : Path.Combine(DataDirectory, path);
        }

        // The program writes Windows paths; on Unix the separators are turned into '/'.
        internal static string Local(string path)
        {
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }
    }

    public class NotesSessionClass : NotesSession
    {
    }

    public class NotesDatabase
    {
        private readonly NotesSession session;

        internal string FilePath { get; private set; }

        internal NotesDatabase(NotesSession session, string path)
        {
            this.session = session;
            FilePath = path;
        }

        // Local databases only: the server name is not used.
        public NotesDatabase CreateFromTemplate(string server, string dbFile, bool inherit, int maxSize)
        {
            if (!Directory.Exists(FilePath))
                throw new DirectoryNotFoundException("No template database at " + FilePath);
            string path = session.Resolve(dbFile);
            if (Directory.Exists(path) || File.Exists(path))
                throw new IOException("A database already exists at " + path);
            Directory.CreateDirectory(path);
            File.WriteAllLines(Path.Combine(path, "database.txt"), new[] { "Template: " + FilePath, "Inherit: " + inherit, "MaxSize: " + maxSize });
            return new NotesDatabase(session, path);
        }

        public void GrantAccess(string name, ACLLEVEL level)
        {
            string file = Path.Combine(FilePath, "acl.txt");
            List<string> lines = File.Exists(file) ? File.ReadAllLines(file).ToList() : new List<string>();
            lines.RemoveAll(l => l.StartsWith(name + ": ", StringComparison.OrdinalIgnoreCase));
            lines.Add(name + ": " + level);
            File.WriteAllLines(file, lines);
        }

        public NotesDocument CreateDocument()
        {
            return new NotesDocument(this);
        }

        internal void AddToFolder(string documentId, string folder, bool createOnFail)
        {
            string file = Path.Combine(FilePath, "folders.txt");
            if (!createOnFail && !(File.Exists(file) && File.ReadAllLines(file).Any(l => l.Substring(l.IndexOf(": ") + 2) == folder)))
                throw new InvalidOperationException("No folder " + folder);
            File.AppendAllText(file, documentId + ": " + folder + Environment.NewLine);
        }
    }

    public class NotesItem
    {
        internal string Name { get; private set; }
        internal object Value { get; private set; }

        internal NotesItem(string name, object value)
        {
            Name = name;
            Value = value;
        }

        internal string Text
        {
            get
            {
                string text = Value is DateTime ? ((DateTime)Value).ToString("yyyy-MM-dd HH:mm:ss") : Convert.ToString(Value, CultureInfo.InvariantCulture);
                return (text ?? "").Replace("\r", " ").Replace("\n", " ");
            }
        }
    }

    public class NotesDocument
    {
        private readonly NotesDatabase database;
        private readonly string id = Guid.NewGuid().ToString("N").ToUpperInvariant();
        private readonly List<NotesItem> items = new List<NotesItem>();
        private readonly List<NotesMIMEEntity> entities = new List<NotesMIMEEntity>();
        private readonly List<NotesRichTextItem> richTextItems = new List<NotesRichTextItem>();

        internal NotesDocument(NotesDatabase database)
        {
            this.database = database;
        }

        public NotesItem ReplaceItemValue(string itemName, object value)
        {
            items.RemoveAll(i => string.Equals(i.Name, itemName, StringComparison.OrdinalIgnoreCase));
            NotesItem item = new NotesItem(itemName, value);
            items.Add(item);
            return item;
        }

        public NotesMIMEEntity CreateMIMEEntity(string itemName)
        {
            NotesMIMEEntity entity = new NotesMIMEEntity(itemName);
            entities.Add(entity);
            return entity;
        }

        public NotesRichTextItem CreateRichTextItem(string name)
        {
            NotesRichTextItem item = new NotesRichTextItem(name);
            richTextItems.Add(item);
            return item;
        }

        // Writes the document into its directory in the database.
        public bool Save(bool force, bool makeResponse, bool markRead)
        {
            // Unlike Notes, the force, response and mark-read flags are ignored, and true is
            // returned whenever nothing throws. Saving again rewrites the same directory, because
            // the id is fixed when the document is created.
            string dir = Path.Combine(database.FilePath, id);
            Directory.CreateDirectory(dir);
            File.WriteAllLines(Path.Combine(dir, "items.txt"), items.Select(i => i.Name + ": " + i.Text));
            foreach (NotesMIMEEntity entity in entities)
                File.WriteAllBytes(Path.Combine(dir, entity.ItemName + ".eml"), entity.ToBytes());
            foreach (NotesRichTextItem item in richTextItems)
            {
                string itemDir = Path.Combine(dir, item.Name);
                Directory.CreateDirectory(itemDir);
                foreach (KeyValuePair<string, byte[]> file in item.Files)
                    File.WriteAllBytes(Path.Combine(itemDir, file.Key), file.Value);
            }
            return true;
        }

        public void PutInFolder(string name, bool createOnFail)
        {
            database.AddToFolder(id, name, createOnFail);
        }
    }

    public class NotesMIMEEntity
    {
        private readonly List<NotesMIMEHeader> headers = new List<NotesMIMEHeader>();
        private string contentType;
        private byte[] content = new byte[0];

        internal string ItemName { get; private set; }

        internal NotesMIMEEntity(string itemName)
        {
            ItemName = itemName;
        }

        public NotesMIMEHeader CreateHeader(string headerName)
        {
            NotesMIMEHeader header = new NotesMIMEHeader(headerName);
            headers.Add(header);
            return header;
        }

        public void SetContentFromBytes(NotesStream stream, string contentType, MIME_ENCODING encoding)
        {
            this.contentType = contentType;
            content = stream.Content;
        }

        internal byte[] ToBytes()
        {
            StringBuilder head = new StringBuilder();
            foreach (NotesMIMEHeader header in headers)
                head.Append(header.Name + ": " + header.Value + "\r\n");
            if (contentType != null)
                head.Append("Content-Type: " + contentType + "\r\n");
            head.Append("\r\n");
            return Encoding.UTF8.GetBytes(head.ToString()).Concat(content).ToArray();
        }
    }

    public class NotesMIMEHeader
    {
        internal string Name { get; private set; }
        internal string Value { get; private set; }

        internal NotesMIMEHeader(string name)
        {
            Name = name;
            Value = "";
        }

        public bool SetHeaderVal(string headerValue)
        {
            Value = (headerValue ?? "").Replace("\r", " ").Replace("\n", " ");
            return true;
        }
    }

    // Open reads the file's bytes; the charset is not needed for bytes.
    public class NotesStream
    {
        internal byte[] Content { get; private set; } = new byte[0];

        public bool Open(string pathname, string charset)
        {
            try
            {
                string path = NotesSession.Local(pathname);
                Content = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
                return true;
            }
            catch { return false; }
        }

        public void Close()
        {
            Content = new byte[0];
        }
    }

    public class NotesRichTextItem
    {
        internal string Name { get; private set; }
        internal List<KeyValuePair<string, byte[]>> Files { get; } = new List<KeyValuePair<string, byte[]>>();

        internal NotesRichTextItem(string name)
        {
            Name = name;
        }

        // Copies the attachment now; a repeated file name gets a number in front.
        public void EmbedObject(EMBED_TYPE type, string className, string source, string name)
        {
            string path = NotesSession.Local(source);
            string fileName = Path.GetFileName(path);
            if (Files.Any(f => f.Key == fileName))
                fileName = Files.Count + "_" + fileName;
            Files.Add(new KeyValuePair<string, byte[]>(fileName, File.ReadAllBytes(path)));
        }
    }
}
