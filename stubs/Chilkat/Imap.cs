// Stand-in for the Chilkat library: IMAP handed to MailKit, tar.gz to SharpZipLib.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Security;
using MimeKit;

namespace Chilkat
{
    // IMAP client on MailKit. MBOX_IMAP_HOST / MBOX_IMAP_PORT redirect Connect
    // (with MBOX_IMAP_HOST set, the server's certificate is accepted as is).
    public class Imap
    {
        private readonly ImapClient client = new ImapClient();

        public bool Ssl { get; set; }
        public int Port { get; set; } = 143;

        // There is no licence to grant here.
        public bool UnlockComponent(string unlockCode)
        {
            return false;
        }

        public string SeparatorChar
        {
            get
            {
                try
                {
                    return client.PersonalNamespaces.Count > 0 ? client.PersonalNamespaces[0].DirectorySeparator.ToString() : "/";
                }
                catch { return "/"; }
            }
        }

        public bool Connect(string hostname)
        {
            try
            {
                string host = Environment.GetEnvironmentVariable("MBOX_IMAP_HOST");
                string port = Environment.GetEnvironmentVariable("MBOX_IMAP_PORT");
                if (!string.IsNullOrEmpty(host))
                {
                    hostname = host;
                    client.ServerCertificateValidationCallback = (s, c, h, e) => true;
                }
                int portNo = string.IsNullOrEmpty(port) ? Port : int.Parse(port);
                if (client.IsConnected)
                    client.Disconnect(true);
                client.Connect(hostname, portNo, Ssl ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.StartTlsWhenAvailable);
                return true;
            }
            catch { return false; }
        }

        public bool Login(string login, string password)
        {
            try
            {
                client.Authenticate(login, password);
                return true;
            }
            catch { return false; }
        }

        public bool Disconnect()
        {
            try
            {
                client.Disconnect(true);
                return true;
            }
            catch { return false; }
        }

        // Creates the mailbox under its parent (the part before the last separator).
        public bool CreateMailbox(string mailbox)
        {
            try
            {
                FolderNamespace ns = client.PersonalNamespaces[0];
                int last = mailbox.LastIndexOf(ns.DirectorySeparator);
                IMailFolder parent = last < 0 ? client.GetFolder(ns) : client.GetFolder(mailbox.Substring(0, last));
                parent.Create(mailbox.Substring(last + 1), true);
                return true;
            }
            catch { return false; }
        }

        // LIST reference + wildcard: '*' matches anything, '%' anything but the separator.
        public Mailboxes ListMailboxes(string reference, string wildcardedMailbox)
        {
            try
            {
                FolderNamespace ns = client.PersonalNamespaces[0];
                string sep = Regex.Escape(ns.DirectorySeparator.ToString());
                string pattern = "^" + Regex.Escape(reference + wildcardedMailbox).Replace("\\*", ".*").Replace("%", "[^" + sep + "]*") + "$";
                Regex regex = new Regex(pattern);
                // Unlike Chilkat, which sends the reference and pattern to the server in a LIST
                // command, this stub fetches every folder of the first personal namespace and
                // matches the names locally. Mailboxes outside that namespace are never returned.
                List<string> names = client.GetFolders(ns).Select(f => f.FullName).Where(n => regex.IsMatch(n)).ToList();
                return new Mailboxes(names);
            }
            catch { return null; }
        }

        public bool AppendMail(string mailbox, Email email)
        {
            try
            {
                client.GetFolder(mailbox).Append(email.Message);
                return true;
            }
            catch { return false; }
        }
    }

    public class Mailboxes
    {
        private readonly List<string> names;

        internal Mailboxes(List<string> names)
        {
            this.names = names;
        }

        public int Count
        {
            get { return names.Count; }
        }

        public string GetName(int index)
        {
            return index >= 0 && index < names.Count ? names[index] : null;
        }
    }

    // A mail message parsed with MimeKit.
    public class Email
    {
        internal MimeMessage Message { get; private set; }

        public bool LoadEml(string path)
        {
            try
            {
                Message = MimeMessage.Load(path);
                return true;
            }
            catch { return false; }
        }
    }
}
