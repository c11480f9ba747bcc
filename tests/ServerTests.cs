/*
 * Integration tests that run two mbox sources through MainWindow to server-side destinations, then
 * check what the destination received or what the window showed. Each test builds a Window, checks
 * sources in the tree, picks a destination by combo index, fills the user, password and server
 * boxes and clicks start; Start bundles these steps. Success is judged by the job thread appearing
 * and by effects outside the form: folders on a local IMAP server, directories under the folder
 * named by MBOX_EWS_STORE, or files under the NSF path. The empty-password, wrong-password and
 * empty-server cases expect exactly one message box and no job thread.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MailKit.Net.Imap;
using MailKit.Security;
using Xunit;

namespace MBOXConverterWizard.Tests
{
    // Destinations that connect before the job thread runs: IMAP (through OAUTHOption and
    // GmailOption), Exchange (ExchangeServerOption) and the file-like NSF export.
    public class ServerTests
    {
        /// <summary>
        /// Control names passed to Window.Get; the three generic setting boxes serve here as user,
        /// password and server fields.
        /// </summary>
        const string Destinations = "comboSavetoFormat";
        const string Destination = "txtDestination";
        const string User = "txtSettingOne";
        const string Password = "txtSettingTwo";
        const string Server = "txtSettingThree";
        const string StartStop = "btnStart";

        /// <summary>
        /// Fills the form in the order a user would and clicks start without waiting, so callers
        /// wait for the job thread or a message box themselves; server defaults to empty for the
        /// IMAP tests, which leave that box blank.
        /// </summary>
        static Window Start(int destination, string user, string password, string server = "")
        {
            Window w = new Window();
            w.CheckSources(Sources.MailFolder(), "a.mbox", "b.mbox");
            w.Get<ComboBox>(Destinations).SelectedIndex = destination;
            w.Get<TextBox>(User).Text = user;
            w.Get<TextBox>(Password).Text = password;
            w.Get<TextBox>(Server).Text = server;
            w.Get<Button>(StartStop).PerformClick();
            return w;
        }

        /// <summary>
        /// Logs in to the local IMAP server on its own connection, apart from the form, and returns
        /// the full name of every folder under the first personal namespace, so a test can see what
        /// the migration created.
        /// </summary>
        static string[] ImapFolders()
        {
            using (ImapClient client = new ImapClient())
            {
                client.ServerCertificateValidationCallback = (s, c, h, e) => true;
                client.Connect("127.0.0.1", 10993, SecureSocketOptions.SslOnConnect);
                client.Authenticate("mbw", "secret");
                return client.GetFolders(client.PersonalNamespaces[0]).Select(f => f.FullName).ToArray();
            }
        }

        [Fact]
        public void Imap_destination_connects_to_the_server_and_creates_the_destination_folder()
        {
            using (Window w = Start(13, "mbw", "secret"))
            {
                // Read after start, so the test compares against the folder name the form holds
                // once it has begun.
                string folder = w.Get<TextBox>(Destination).Text;
                Assert.True(w.WaitFor(() => w.JobThread != null));
                // Checked as soon as the job thread exists, so the folder must already be created
                // before the thread runs.
                Assert.Contains(folder, ImapFolders());
                Assert.Equal(0, w.MessageBoxCount);
            }
        }

        [Fact]
        public void Imap_migration_takes_a_message_file_that_sits_directly_in_the_source_folder()
        {
            string folder = Sources.MailFolder();
            // A .msg file at the top of the source folder rather than in a subfolder; the test
            // only checks that the run starts and goes on without an error box.
            File.WriteAllText(Path.Combine(folder, "x.msg"), "not read before the folder is chosen");
            using (Window w = new Window())
            {
                w.CheckSources(folder, "x.msg");
                w.Get<ComboBox>(Destinations).SelectedIndex = 13;
                w.Get<TextBox>(User).Text = "mbw";
                w.Get<TextBox>(Password).Text = "secret";
                w.Get<Button>(StartStop).PerformClick();
                Assert.True(w.WaitFor(() => w.JobThread != null));
                // Three seconds of message pumping give the job time to reach the file; any
                // message box shown meanwhile fails the next assert.
                w.Pump(3000);
                Assert.Equal(0, w.MessageBoxCount);
                Assert.NotNull(w.JobThread);
            }
        }

        [Fact]
        public void Imap_destination_with_an_empty_password_gives_the_message_and_stays_idle()
        {
            using (Window w = Start(13, "mbw", ""))
            {
                // The empty password gets one message box; the short pump lets any late start
                // settle before checking that no job thread exists and start is enabled again.
                Assert.True(w.WaitFor(() => w.MessageBoxCount == 1));
                w.Pump(300);
                Assert.Null(w.JobThread);
                Assert.True(w.Get<Button>(StartStop).Enabled);
            }
        }

        [Fact]
        public void Imap_destination_with_a_wrong_password_fails_to_connect_and_comes_back_to_idle()
        {
            using (Window w = Start(13, "mbw", "wrong"))
            {
                // Sixty seconds instead of the default thirty, because the rejection only comes
                // back after a real connection attempt.
                Assert.True(w.WaitFor(() => w.MessageBoxCount == 1, 60));
                w.Pump(300);
                Assert.Null(w.JobThread);
                // An enabled user box shows the inputs were unlocked again after the failed
                // attempt.
                Assert.True(w.Get<TextBox>(User).Enabled);
            }
        }

        [Fact]
        public void Exchange_destination_creates_the_root_folder_in_the_mailbox()
        {
            string store = Sources.NewFolder();
            // Points the Exchange client at a fresh folder, where the test expects one
            // subdirectory per mailbox.
            Environment.SetEnvironmentVariable("MBOX_EWS_STORE", store);
            using (Window w = Start(23, "user@example.com", "secret", "exchange.example.com"))
            {
                string root = w.Get<TextBox>(Destination).Text;
                Assert.True(w.WaitFor(() => w.JobThread != null));
                // Single throws unless exactly one mailbox directory was created.
                string mailbox = Directory.GetDirectories(store).Single();
                Assert.True(w.WaitFor(() => Directory.GetDirectories(mailbox, "*", SearchOption.AllDirectories).Any(d => d.Substring(mailbox.Length + 1).StartsWith(root))));
            }
        }

        [Fact]
        public void Exchange_mapping_lists_the_sources_and_the_menu_maps_one_to_a_mailbox()
        {
            string store = Sources.NewFolder();
            // A second mailbox directory gives the target-account menu an entry to pick.
            Directory.CreateDirectory(Path.Combine(store, "other@example.com"));
            Environment.SetEnvironmentVariable("MBOX_EWS_STORE", store);
            Window w = new Window();
            using (w)
            {
                w.CheckSources(Sources.MailFolder(), "a.mbox", "b.mbox");
                w.Get<ComboBox>(Destinations).SelectedIndex = 23;
                // With mapping on, start fills the source grid instead of starting a job, which is
                // why the job thread stays null at the end.
                w.Get<CheckBox>("chkUseMapping").Checked = true;
                w.Get<TextBox>(User).Text = "user@example.com";
                w.Get<TextBox>(Password).Text = "secret";
                w.Get<TextBox>(Server).Text = "exchange.example.com";
                w.Get<Button>(StartStop).PerformClick();
                DataGridView grid = (DataGridView)w.Field("dgvUserList");
                // One row for each of the two checked sources.
                Assert.True(w.WaitFor(() => grid.Rows.Count == 2));
                Assert.Equal(new[] { "a.mbox", "b.mbox" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                ContextMenuStrip menu = (ContextMenuStrip)w.Field("cmsTargetAccounts");
                ToolStripItem other = menu.Items.Cast<ToolStripItem>().Single(i => i.Text.Contains("other@example.com"));
                // The menu acts on the row index held in its Tag; 1 targets the b.mbox row, which
                // the last assert checks.
                menu.Tag = 1;
                other.PerformClick();
                Assert.Equal(other.Text, grid.Rows[1].Cells[1].Value);
                Assert.Null(w.JobThread);
            }
        }

        // A token refresh that fails (no signed-in account here) keeps the Exchange client usable.
        [Fact]
        public void A_failed_token_refresh_keeps_the_exchange_client_usable()
        {
            Environment.SetEnvironmentVariable("MBOX_EWS_STORE", Sources.NewFolder());
            using (Window w = new Window())
            {
                // A client built directly replaces the form's one, and the private SetupClient is
                // then run on it through reflection.
                w.Form.Client = Aspose.Email.Clients.Exchange.WebService.EWSClient.GetEWSClient("https://exchange.example.com", "user@example.com", "secret");
                typeof(MainWindow).GetMethod("SetupClient", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(w.Form, null);
                // A mailbox lookup that still answers shows the client stayed usable after
                // SetupClient.
                Assert.NotNull(w.Form.Client.GetMailboxInfo("user@example.com").InboxUri);
            }
        }

        [Fact]
        public void Exchange_destination_with_an_empty_server_gives_the_message_and_stays_idle()
        {
            // Only the server box is empty; user and password are filled.
            using (Window w = Start(23, "user@example.com", "secret", ""))
            {
                Assert.True(w.WaitFor(() => w.MessageBoxCount == 1));
                w.Pump(300);
                Assert.Null(w.JobThread);
            }
        }

        [Fact]
        public void Nsf_export_creates_the_database_with_its_access_list()
        {
            // The destination path ends in mail.nsf, yet the test looks for acl.txt inside it, so
            // the export is expected to write the database as a folder.
            string nsf = Path.Combine(Sources.NewFolder(), "mail.nsf");
            using (Window w = new Window())
            {
                w.CheckSources(Sources.MailFolder(), "a.mbox", "b.mbox");
                w.Get<ComboBox>(Destinations).SelectedIndex = 17;
                w.Get<TextBox>(Destination).Text = nsf;
                w.Get<Button>(StartStop).PerformClick();
                Assert.True(w.WaitFor(() => File.Exists(Path.Combine(nsf, "acl.txt"))));
                // The access list written for the database must contain a reader-level entry.
                Assert.Contains("ACLLEVEL_READER", File.ReadAllText(Path.Combine(nsf, "acl.txt")));
            }
        }
    }
}
