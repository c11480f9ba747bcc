// Stand-in for the Aspose.Email library (paid, not served): no Exchange server can be had, so the
// "server" is a folder store. Each mailbox is a directory named by its SMTP address under the folder
// named by MBOX_EWS_STORE (default: <temp>/ews-store); mail folders are subdirectories, messages are
// .eml files, and a "<message>.eml.read" marker file means the message is read. Folder and message
// URIs are their paths.
using System;
using System.IO;
using System.Linq;
using System.Net;
using Aspose.Email.Clients.Exchange.WebService;

namespace Aspose.Email.Clients.Exchange
{
    public class ExchangeMailboxInfo
    {
        public string RootUri { get; internal set; }
        public string InboxUri { get; internal set; }
        public string DeletedItemsUri { get; internal set; }
        public string DraftsUri { get; internal set; }
        public string SentItemsUri { get; internal set; }
        public string OutboxUri { get; internal set; }
        public string JournalUri { get; internal set; }
        public string NotesUri { get; internal set; }
        public string CalendarUri { get; internal set; }
        public string TasksUri { get; internal set; }
    }

    public class ExchangeFolderInfo
    {
        public string Uri { get; internal set; }
    }
}

namespace Aspose.Email.Clients.Exchange.WebService
{
    public enum ItemChoice { SmtpAddress }

    public interface IEWSClient : IDisposable
    {
        bool UseSlashAsFolderSeparator { get; set; }
        Exchange.ExchangeMailboxInfo GetMailboxInfo();
        Exchange.ExchangeMailboxInfo GetMailboxInfo(string mailboxAddress);
        PersonalInfo.Contact[] GetMailboxes();
        void ImpersonateUser(ItemChoice valueType, string value);
        Exchange.ExchangeFolderInfo GetFolderInfo(string folderUri);
        bool FolderExists(string parentFolderUri, string folderName, out Exchange.ExchangeFolderInfo folder);
        Exchange.ExchangeFolderInfo CreateFolder(string parentFolderUri, string folderName);
        string AppendMessage(string folderUri, MailMessage message);
        void SetReadFlag(string messageUri, bool isRead);
    }

    // The mailbox is user@domain (user alone when it has '@'); an OAuth credential without a user
    // name leaves the choice to the first GetMailboxInfo(address). The URI and password are not checked.
    public static class EWSClient
    {
        /// <summary>
        /// No connection is made here. The store directory is created on the spot, and for a known
        /// address the signed-in mailbox with its standard folders is created too. Aspose instead
        /// talks to the Exchange service over the network.
        /// </summary>
        public static IEWSClient GetEWSClient(string mailboxUri, string username, string password, string domain)
        {
            return new FolderStoreClient(username.Contains("@") || string.IsNullOrEmpty(domain) ? username : username + "@" + domain);
        }

        public static IEWSClient GetEWSClient(string mailboxUri, string username, string password)
        {
            return GetEWSClient(mailboxUri, username, password, null);
        }

        public static IEWSClient GetEWSClient(string mailboxUri, ICredentials credentials)
        {
            var credential = credentials as NetworkCredential ?? credentials.GetCredential(new Uri(mailboxUri), "Basic");
            return string.IsNullOrEmpty(credential.UserName) ? new FolderStoreClient(null)
                : GetEWSClient(mailboxUri, credential.UserName, credential.Password, credential.Domain);
        }
    }

    internal class FolderStoreClient : IEWSClient
    {
        static readonly string[] StandardFolders = { "Inbox", "Deleted Items", "Drafts", "Sent Items", "Outbox", "Journal", "Notes", "Calendar", "Tasks" };
        readonly string store;
        string login, current;
        bool disposed;

        public FolderStoreClient(string address)
        {
            store = Environment.GetEnvironmentVariable("MBOX_EWS_STORE");
            if (string.IsNullOrEmpty(store)) store = Path.Combine(Path.GetTempPath(), "ews-store");
            Directory.CreateDirectory(store);
            if (!string.IsNullOrEmpty(address)) login = current = Open(MailboxDir(address), true);
        }

        public bool UseSlashAsFolderSeparator { get; set; }

        string MailboxDir(string address)
        {
            return Path.Combine(store, FolderDirectory.Encode(address.Trim().ToLowerInvariant()));
        }

        // Only the signed-in user's mailbox is made on first use; the others must exist.
        string Open(string dir, bool create)
        {
            if (disposed) throw new ObjectDisposedException(GetType().Name);
            if (!Directory.Exists(dir) && !create) throw new InvalidOperationException("The mailbox " + Path.GetFileName(dir) + " does not exist.");
            foreach (string name in StandardFolders) Directory.CreateDirectory(Path.Combine(dir, name));
            return dir;
        }

        static Exchange.ExchangeMailboxInfo Info(string dir)
        {
            return new Exchange.ExchangeMailboxInfo
            {
                RootUri = dir,
                InboxUri = Path.Combine(dir, "Inbox"),
                DeletedItemsUri = Path.Combine(dir, "Deleted Items"),
                DraftsUri = Path.Combine(dir, "Drafts"),
                SentItemsUri = Path.Combine(dir, "Sent Items"),
                OutboxUri = Path.Combine(dir, "Outbox"),
                JournalUri = Path.Combine(dir, "Journal"),
                NotesUri = Path.Combine(dir, "Notes"),
                CalendarUri = Path.Combine(dir, "Calendar"),
                TasksUri = Path.Combine(dir, "Tasks")
            };
        }

        public Exchange.ExchangeMailboxInfo GetMailboxInfo()
        {
            if (current == null) throw new InvalidOperationException("No mailbox is selected.");
            return Info(Open(current, false));
        }

        public Exchange.ExchangeMailboxInfo GetMailboxInfo(string mailboxAddress)
        {
            string dir = MailboxDir(mailboxAddress);
            Open(dir, login == null || dir == login);
            if (login == null) login = current = dir;
            return Info(dir);
        }

        /// <summary>
        /// Every directory in the store counts as a mailbox. Each contact carries only that
        /// directory's name, as both display name and address, not the directory entries Aspose
        /// reads from the server.
        /// </summary>
        public PersonalInfo.Contact[] GetMailboxes()
        {
            if (disposed) throw new ObjectDisposedException(GetType().Name);
            return Directory.GetDirectories(store).Select(d => Path.GetFileName(d)).OrderBy(n => n)
                .Select(n => new PersonalInfo.Contact(n, new MailAddressCollection(new[] { new MimeKit.MailboxAddress(n, n) }))).ToArray();
        }

        /// <summary>
        /// The valueType argument is ignored, and value is always taken as an SMTP address. The
        /// mailbox must already exist. Only calls made after this one, such as GetMailboxInfo(),
        /// see the newly selected mailbox.
        /// </summary>
        public void ImpersonateUser(ItemChoice valueType, string value) { current = Open(MailboxDir(value), false); }

        string Folder(string uri)
        {
            if (disposed) throw new ObjectDisposedException(GetType().Name);
            if (!Directory.Exists(uri)) throw new DirectoryNotFoundException("No folder at " + uri);
            return uri;
        }

        string[] Parts(string name)
        {
            return name.Split(new[] { UseSlashAsFolderSeparator ? '/' : '\\' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public Exchange.ExchangeFolderInfo GetFolderInfo(string folderUri)
        {
            return new Exchange.ExchangeFolderInfo { Uri = Folder(folderUri) };
        }

        public bool FolderExists(string parentFolderUri, string folderName, out Exchange.ExchangeFolderInfo folder)
        {
            string dir = Folder(parentFolderUri);
            foreach (string part in Parts(folderName))
                if (dir != null) dir = FolderDirectory.Find(dir, part);
            folder = dir == null ? null : new Exchange.ExchangeFolderInfo { Uri = dir };
            return folder != null;
        }

        // Makes the missing folders of the path; an existing folder is returned as it is.
        public Exchange.ExchangeFolderInfo CreateFolder(string parentFolderUri, string folderName)
        {
            string dir = Folder(parentFolderUri);
            foreach (string part in Parts(folderName))
            {
                string next = FolderDirectory.Find(dir, part) ?? Path.Combine(dir, FolderDirectory.Encode(part));
                Directory.CreateDirectory(next);
                dir = next;
            }
            return new Exchange.ExchangeFolderInfo { Uri = dir };
        }

        public string AppendMessage(string folderUri, MailMessage message)
        {
            string file = FolderDirectory.NewFile(Folder(folderUri), ".eml");
            message.Mime.WriteTo(file);
            return file;
        }

        public void SetReadFlag(string messageUri, bool isRead)
        {
            if (!File.Exists(messageUri)) throw new FileNotFoundException("No message at " + messageUri);
            if (isRead) File.WriteAllText(messageUri + ".read", string.Empty);
            else File.Delete(messageUri + ".read");
        }

        public void Dispose() { disposed = true; }
    }
}

namespace Aspose.Email.PersonalInfo
{
    public class Contact
    {
        internal Contact(string displayName, MailAddressCollection emailAddresses)
        {
            DisplayName = displayName;
            EmailAddresses = emailAddresses;
        }

        public string DisplayName { get; }
        public MailAddressCollection EmailAddresses { get; }
    }
}
