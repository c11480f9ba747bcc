// Stand-in for the Aspose.Email library (paid, not served): mail clients; IMAP is handed to MailKit.
using System;
using System.Net;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Security;

namespace Aspose.Email.Clients
{
    public enum SecurityOptions { Auto }

    public abstract class EmailClient : IDisposable
    {
        public abstract int Timeout { get; set; }
        public abstract void Dispose();
    }

    public class OAuthNetworkCredential : NetworkCredential
    {
        public OAuthNetworkCredential(string accessToken) : base(string.Empty, accessToken) { }
    }
}

namespace Aspose.Email.Clients.Imap
{
    public class ImapFolderInfo
    {
        internal ImapFolderInfo() { }
    }

    // Connects and logs in when made. MBOX_IMAP_HOST / MBOX_IMAP_PORT replace the host / port; with
    // MBOX_IMAP_HOST set the server's certificate is accepted (local test server). Port 993 (or a
    // test port ending in 993, such as 10993) uses TLS on connect, any other port STARTTLS when offered.
    public class ImapClient : EmailClient
    {
        readonly MailKit.Net.Imap.ImapClient client = new MailKit.Net.Imap.ImapClient();

        public ImapClient(string host, int port, string username, string password)
        {
            string hostOverride = Environment.GetEnvironmentVariable("MBOX_IMAP_HOST");
            int portOverride;
            if (!string.IsNullOrEmpty(hostOverride))
            {
                host = hostOverride;
                client.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => true;
            }
            if (int.TryParse(Environment.GetEnvironmentVariable("MBOX_IMAP_PORT"), out portOverride)) port = portOverride;
            client.Connect(host, port, port % 1000 == 993 ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.StartTlsWhenAvailable);
            client.Authenticate(username, password);
        }

        public override int Timeout
        {
            get { return client.Timeout; }
            set { client.Timeout = value; }
        }

        public SecurityOptions SecurityOptions { get; set; }

        char Separator { get { return client.PersonalNamespaces.Count > 0 ? client.PersonalNamespaces[0].DirectorySeparator : '/'; } }

        string[] Parts(string name) { return name.Split(new[] { '/', Separator }, StringSplitOptions.RemoveEmptyEntries); }

        // Throws FolderNotFoundException when the folder does not exist.
        IMailFolder Folder(string name)
        {
            string path = string.Join(Separator.ToString(), Parts(name));
            return path.Equals("INBOX", StringComparison.OrdinalIgnoreCase) ? client.Inbox : client.GetFolder(path);
        }

        public ImapFolderInfo GetFolderInfo(string folderName)
        {
            Folder(folderName);
            return new ImapFolderInfo();
        }

        public bool ExistFolder(string folderName)
        {
            try { Folder(folderName); return true; }
            catch (FolderNotFoundException) { return false; }
        }

        // Missing parent folders are made on the way; the last one is created by the server.
        public void CreateFolder(string folderName)
        {
            string[] parts = Parts(folderName);
            IMailFolder parent = client.GetFolder(client.PersonalNamespaces[0]);
            for (int i = 0; i < parts.Length; i++)
            {
                IMailFolder next = null;
                if (i < parts.Length - 1)
                    try { next = parent.GetSubfolder(parts[i]); } catch (FolderNotFoundException) { }
                parent = next ?? parent.Create(parts[i], true);
            }
        }

        public string AppendMessage(string folderName, MailMessage message)
        {
            UniqueId? uid = Folder(folderName).Append(message.Mime);
            return uid.HasValue ? uid.Value.ToString() : string.Empty;
        }

        public void SelectFolder(string folderName) { Folder(folderName).Open(FolderAccess.ReadWrite); }

        public override void Dispose()
        {
            if (client.IsConnected) client.Disconnect(true);
            client.Dispose();
        }
    }
}
