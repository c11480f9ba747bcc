/*
 * xUnit tests that drive the converter's main form through a Window helper. Each test opens a new
 * window in a using block, finds controls by their form names, and sets them or clicks them with
 * PerformClick. It then polls with WaitFor until the job thread or the message-box count reaches
 * the expected state. Sources supplies the mailbox folder and new output folders. Three tests
 * reach the form's own methods by reflection (CopytoFile, GetCsvRow, FillEmlTemplate), so the
 * argument arrays built here must keep matching those methods' parameter lists.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Aspose.Email;
using Aspose.Email.Mapi;
using Xunit;

namespace MBOXConverterWizard.Tests
{
    public class RunTests
    {
        /// <summary>
        /// These are the form's own control names; renaming a control on the form breaks every
        /// lookup that uses them.
        /// </summary>
        const string Destinations = "comboSavetoFormat";
        const string Destination = "txtDestination";
        const string StartStop = "btnStart";

        [Fact]
        public void Choosing_a_destination_shows_the_controls_it_needs()
        {
            using (Window w = new Window())
            {
                // The destination controls are checked through Visible, which in Windows Forms is
                // false while a parent is hidden, so their tab must be showing first.
                w.Get<TabControl>("masterTabControl").SelectedIndex = 1;
                ComboBox destinations = w.Get<ComboBox>(Destinations);
                // Index 23 shows the first and third setting boxes and hides the destination box;
                // index 22 hides the second box.
                destinations.SelectedIndex = 23;
                Assert.True(w.Get<TextBox>("txtSettingOne").Visible);
                Assert.True(w.Get<TextBox>("txtSettingThree").Visible);
                Assert.False(w.Get<TextBox>(Destination).Visible);
                destinations.SelectedIndex = 22;
                Assert.False(w.Get<TextBox>("txtSettingTwo").Visible);
                // With index 2 the destination box comes back, and it must be prefilled with a
                // path under the user's Desktop.
                destinations.SelectedIndex = 2;
                Assert.True(w.Get<TextBox>(Destination).Visible);
                Assert.False(w.Get<TextBox>("txtSettingOne").Visible);
                Assert.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), w.Get<TextBox>(Destination).Text);
            }
        }

        [Fact]
        public void Browsing_for_a_destination_folder_fills_the_destination_box()
        {
            string folder = Sources.NewFolder();
            using (Window w = new Window())
            {
                w.Get<TabControl>("masterTabControl").SelectedIndex = 1;
                w.Get<ComboBox>(Destinations).SelectedIndex = 2;
                ((FolderBrowserDialog)w.Field("folderBrowserDialog1")).SelectedPath = folder;
                // The form's private dialog field is preset to the new folder. The assertions only
                // require the resulting text to start with that folder and name a directory that
                // exists, so the form may add a subfolder of its own.
                w.Get<Button>("btnBrowseDestination").PerformClick();
                string chosen = w.Get<TextBox>(Destination).Text;
                Assert.StartsWith(folder, chosen);
                Assert.True(Directory.Exists(chosen));
            }
        }

        [Fact]
        public void Start_runs_the_job_thread_Stop_ends_it_and_the_window_comes_back_to_idle()
        {
            string folder = Sources.MailFolder();
            using (Window w = new Window())
            {
                w.CheckSources(folder, "a.mbox", "b.mbox");
                w.Get<ComboBox>(Destinations).SelectedIndex = 2;
                w.Get<TextBox>(Destination).Text = Sources.NewFolder();
                Button startStop = w.Get<Button>(StartStop);
                startStop.PerformClick();
                // WaitFor reports whether the condition came true in time. The thread is captured
                // here because the form clears JobThread when the run ends.
                Assert.True(w.WaitFor(() => w.JobThread != null));
                System.Threading.Thread job = w.JobThread;
                // While the job runs, the destination list is locked.
                Assert.False(w.Get<ComboBox>(Destinations).Enabled);

                // Closing the window during a run is refused: after 500 ms of message pumping the
                // form must still be visible.
                w.Form.Close();
                w.Pump(500);
                Assert.True(w.Form.Visible);

                // The same button now acts as Stop. The second WaitFor argument allows a longer
                // wait for the thread to finish, after which JobThread is null and the controls
                // are enabled again.
                startStop.PerformClick();
                Assert.True(w.WaitFor(() => !job.IsAlive, 60));
                Assert.Null(w.JobThread);
                Assert.True(startStop.Enabled);
                Assert.True(w.Get<ComboBox>(Destinations).Enabled);
            }
        }

        [Fact]
        public void Pst_destination_creates_the_storage_at_the_chosen_path()
        {
            string pst = Path.Combine(Sources.NewFolder(), "out.pst");
            using (Window w = new Window())
            {
                w.CheckSources(Sources.MailFolder(), "a.mbox", "b.mbox");
                // Index 0 is the PST destination. The check is Directory.Exists, so in this setup
                // the storage made at out.pst is a directory rather than a file.
                w.Get<ComboBox>(Destinations).SelectedIndex = 0;
                w.Get<TextBox>(Destination).Text = pst;
                w.Get<Button>(StartStop).PerformClick();
                Assert.True(w.WaitFor(() => Directory.Exists(pst) && w.JobThread != null));
            }
        }

        [Fact]
        public void Start_with_no_source_checked_gives_the_message_and_starts_nothing()
        {
            using (Window w = new Window())
            {
                // No source is checked here, so Start must raise exactly one message box.
                w.Get<ComboBox>(Destinations).SelectedIndex = 2;
                w.Get<Button>(StartStop).PerformClick();
                Assert.True(w.WaitFor(() => w.MessageBoxCount == 1));
                // The extra pumping gives a late start the chance to show itself before the test
                // asserts that no thread exists.
                w.Pump(300);
                Assert.Null(w.JobThread);
            }
        }

        // A source whose output folder can't be made (a file of that name is in the way) is
        // reported, then the run goes on to its final message.
        [Theory]
        [InlineData(4)]
        [InlineData(6)]
        public void A_source_that_fails_is_reported_before_the_final_message(int destination)
        {
            string output = Sources.NewFolder();
            // A file named like the source sits in the output folder, so the folder the run would
            // create for that source can't be made.
            File.WriteAllText(Path.Combine(output, "a.mbox"), "in the way");
            using (Window w = new Window())
            {
                w.CheckSources(Sources.MailFolder(), "a.mbox");
                // Index 4 and index 6 are the two destinations that write into per-source output
                // folders.
                w.Get<ComboBox>(Destinations).SelectedIndex = destination;
                w.Get<TextBox>(Destination).Text = output;
                w.Get<Button>(StartStop).PerformClick();
                // The run must first start and then end by itself, with no Stop click. Only then
                // are at least two message boxes expected: the first names the failed source, and
                // a later one is the final message.
                Assert.True(w.WaitFor(() => w.JobThread != null));
                Assert.True(w.WaitFor(() => w.JobThread == null, 60));
                Assert.True(w.WaitFor(() => w.MessageBoxCount >= 2));
                Assert.Contains("a.mbox", w.MessageBoxes[0]);
            }
        }

        // User folders whose names share a prefix are each listed for the mailbox mapping.
        [Fact]
        public void Sources_in_user_folders_whose_names_share_a_prefix_are_each_listed()
        {
            string folder = Sources.NewFolder();
            // "user" is a prefix of "user1", so a match by prefix alone would merge or drop one of
            // them; each folder gets its own copy of a.mbox.
            foreach (string user in new[] { "user", "user1" })
            {
                Directory.CreateDirectory(Path.Combine(folder, user));
                File.Copy(Path.Combine(Sources.MailFolder(), "a.mbox"), Path.Combine(folder, user, "a.mbox"));
            }
            using (Window w = new Window())
            {
                // Source paths are given relative to the folder with backslashes, as the program
                // writes them.
                w.CheckSources(folder, "user\\a.mbox", "user1\\a.mbox");
                w.Get<ComboBox>(Destinations).SelectedIndex = 2;
                w.Get<TextBox>(Destination).Text = Sources.NewFolder();
                w.Get<Button>(StartStop).PerformClick();
                Assert.True(w.WaitFor(() => w.JobThread != null));
                // The private user list must hold both names once each, in this order.
                Assert.Equal(new[] { "user", "user1" }, (System.Collections.Generic.List<string>)w.Field("objListUsers"));
            }
        }

        // A record of the custom-marker source format is copied byte for byte (it is not text of
        // any one encoding), and a copy that can't be written says so.
        [Fact]
        public void Custom_record_is_copied_byte_for_byte_and_a_failed_copy_returns_false()
        {
            string folder = Sources.NewFolder();
            // The record is 45 zero bytes followed by 7 bytes. The byte 0xE9 is not valid UTF-8 on
            // its own, so any decode and re-encode would change the copy.
            byte[] record = new byte[45].Concat(new byte[] { (byte)'a', (byte)'b', (byte)'c', 0xE9, (byte)'d', (byte)'e', (byte)'f' }).ToArray();
            File.WriteAllBytes(Path.Combine(folder, "source"), record);
            using (Window w = new Window())
            using (FileStream fs = File.OpenRead(Path.Combine(folder, "source")))
            using (BinaryReader reader = new BinaryReader(fs))
            {
                // GetMethod is called without binding flags, so CopytoFile must stay public for
                // this lookup to find it.
                MethodInfo copy = typeof(MainWindow).GetMethod("CopytoFile");
                // The copy runs over the whole stream, from 0 to its length. The two lists go in
                // empty and the last argument is true.
                Func<string, bool> copyTo = target => (bool)copy.Invoke(w.Form, new object[] { fs, reader, 0L, fs.Length, target, Path.Combine(folder, "source"), new System.Collections.Generic.List<string>(), new System.Collections.Generic.List<string>(), true });
                Assert.True(copyTo(Path.Combine(folder, "copy")));
                // Of the 52 bytes read, the copy must hold only the last 7: the first 45 are
                // expected to be left out.
                Assert.Equal(record.Skip(45), File.ReadAllBytes(Path.Combine(folder, "copy")));
                // A target inside a folder that doesn't exist must give false. If the method threw
                // instead, Invoke would wrap the exception and the test would fail rather than
                // pass.
                Assert.False(copyTo(Path.Combine(folder, "missing", "copy")));
            }
        }

        // The CSV list (one row per message) keeps its columns when subject and body hold quotes
        // and commas.
        [Fact]
        public void Csv_list_row_keeps_quotes_in_subject_and_body_inside_their_fields()
        {
            string eml = Path.Combine(Sources.NewFolder(), "in.eml");
            // Both the subject and the body hold double quotes and commas, the two characters that
            // could split or shift CSV fields.
            File.WriteAllText(eml, "From: sender@example.com\nTo: rcpt@example.com\nSubject: say \"hi\", ok\n\nHe said \"yes, sure\"\n");
            using (Window w = new Window())
            {
                string row = (string)typeof(MainWindow).GetMethod("GetCsvRow", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(w.Form, new object[] { MapiMessage.FromMailMessage(MailMessage.Load(eml)) });
                // The expected text shows each double quote turned into '-' and each field wrapped
                // in quotes, so the inner commas stay inside their fields. The body's closing
                // quote is not checked, because the body may end with a line break.
                Assert.Contains(",\"say -hi-, ok\",\"He said -yes, sure-", row);
            }
        }

        // The template-document writer (saving type 22) fills eml.template from the installation
        // folder; a plain-text message with an attachment, a CC and a subject.
        [Fact]
        public void Template_document_is_filled_into_well_formed_markup_with_its_attachment_block()
        {
            string folder = Sources.NewFolder();
            // The template gives empty elements to fill and has no CC element, so MD_EMAILCC must
            // be added by the writer.
            File.WriteAllText(Path.Combine(folder, "eml.template"), "<MD_EMAIL><MD_SUBMESSAGETYPE></MD_SUBMESSAGETYPE><MD_EMAILFROM></MD_EMAILFROM><MD_EMAILTO></MD_EMAILTO>" +
                "<MD_EMAILSUBJECT></MD_EMAILSUBJECT><MD_EMAILDATE></MD_EMAILDATE><MD_CREATED></MD_CREATED><MD_MODIFIED></MD_MODIFIED>" +
                "<MD_BODYTEXT></MD_BODYTEXT><MD_BODYHTML></MD_BODYHTML></MD_EMAIL>");
            // A multipart message: a plain-text body plus note.txt sent as an attachment, with two
            // To and two CC addresses.
            File.WriteAllText(Path.Combine(folder, "in.eml"),
                "From: Sender <sender@example.com>\nTo: Rcpt <rcpt@example.com>, other@example.com\nCc: copy@example.com, copy2@example.com\n" +
                "Subject: with attachment\nDate: Mon, 1 Jan 2024 10:00:00 +0000\nMIME-Version: 1.0\nContent-Type: multipart/mixed; boundary=\"b1\"\n\n" +
                "--b1\nContent-Type: text/plain\n\nSee attached.\n--b1\nContent-Type: text/plain; name=\"note.txt\"\n" +
                "Content-Disposition: attachment; filename=\"note.txt\"\n\nattached text\n--b1--\n");
            string output = Path.Combine(folder, "out.eml");
            using (Window w = new Window())
            {
                // The template is looked up in the installation path, so pointing that path at the
                // test folder makes the writer use the template written above.
                w.Form.strInstallationPath = folder;
                w.Get<TextBox>(Destination).Text = folder;
                MailMessage msg = MailMessage.Load(Path.Combine(folder, "in.eml"));
                // The fourth argument names a "mail" path under the folder that the test never
                // creates.
                typeof(MainWindow).GetMethod("FillEmlTemplate", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(w.Form, new object[] { msg, MapiMessage.FromMailMessage(msg), output, Path.Combine(folder, "mail") });
            }
            string s = File.ReadAllText(output);
            XElement email = XElement.Parse(s);
            // A ">>" in the output would mean a doubled closing bracket left over from filling an
            // element.
            Assert.DoesNotContain(">>", s);
            Assert.Equal("with attachment", email.Element("MD_EMAILSUBJECT").Value);
            // The date has no zero padding, and its minutes and seconds stay 0. The hour is left
            // open because the local time zone can shift it from 10; MD_MODIFIED must carry the
            // same value.
            Assert.Matches(@"^2024-1-1 \d+:0:0$", email.Element("MD_EMAILDATE").Value);
            Assert.Equal(email.Element("MD_EMAILDATE").Value, email.Element("MD_MODIFIED").Value);
            // Both the To and the CC lists must keep two MD_ADDRESS entries each, including the
            // addresses that have no display name.
            Assert.Equal(2, email.Element("MD_EMAILTO").Elements("MD_ADDRESS").Count());
            Assert.Equal(2, email.Element("MD_EMAILCC").Elements("MD_ADDRESS").Count());
            Assert.Equal("sender@example.com", email.Element("MD_EMAILFROM").Element("MD_ADDRESS").Element("MD_EMAILNODE").Value);
            // The attachment block must sit directly before MD_BODYTEXT, as an MD_EMAILTEMP
            // element naming note.txt.
            XElement block = email.Element("MD_BODYTEXT").ElementsBeforeSelf().Last();
            Assert.Equal("MD_EMAILTEMP", block.Name.LocalName);
            Assert.Equal("note.txt", block.Element("MD_ATTACHMENT").Element("MD_FILENAME").Value);
            Assert.Equal("See attached.", email.Element("MD_BODYTEXT").Value.Trim());
        }
    }
}
