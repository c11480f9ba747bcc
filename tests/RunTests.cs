using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace MBOXConverterWizard.Tests
{
    public class RunTests
    {
        const string Destinations = "cbfbaef5267eaabdb9ab5b4f36b4a2876";
        const string Destination = "cec068ee4144c98c0c936201513db560e";
        const string StartStop = "c1df3a25d29050e765e7224535faa22ae";

        [Fact]
        public void Choosing_a_destination_shows_the_controls_it_needs()
        {
            using (Window w = new Window())
            {
                w.Get<TabControl>("c0840f1b9feeab8615c938c1b9d61c5ef").SelectedIndex = 1;
                ComboBox destinations = w.Get<ComboBox>(Destinations);
                destinations.SelectedIndex = 23;
                Assert.True(w.Get<TextBox>("c538c878118ac42a40cee093a9202adce").Visible);
                Assert.True(w.Get<TextBox>("c4763bc4a501b7b5dd9714e556657eef2").Visible);
                Assert.False(w.Get<TextBox>(Destination).Visible);
                destinations.SelectedIndex = 22;
                Assert.False(w.Get<TextBox>("c88981b12206bb032b6f29ab0315fb9a2").Visible);
                destinations.SelectedIndex = 2;
                Assert.True(w.Get<TextBox>(Destination).Visible);
                Assert.False(w.Get<TextBox>("c538c878118ac42a40cee093a9202adce").Visible);
                Assert.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), w.Get<TextBox>(Destination).Text);
            }
        }

        [Fact]
        public void Browsing_for_a_destination_folder_fills_the_destination_box()
        {
            string folder = Sources.NewFolder();
            using (Window w = new Window())
            {
                w.Get<TabControl>("c0840f1b9feeab8615c938c1b9d61c5ef").SelectedIndex = 1;
                w.Get<ComboBox>(Destinations).SelectedIndex = 2;
                ((FolderBrowserDialog)w.Field("folderBrowserDialog1")).SelectedPath = folder;
                w.Get<Button>("cbd41f2be51f94a59785e9a691c11366d").PerformClick();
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
                Assert.True(w.WaitFor(() => w.JobThread != null));
                System.Threading.Thread job = w.JobThread;
                Assert.False(w.Get<ComboBox>(Destinations).Enabled);

                w.Form.Close();
                w.Pump(500);
                Assert.True(w.Form.Visible);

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
                w.Get<ComboBox>(Destinations).SelectedIndex = 2;
                w.Get<Button>(StartStop).PerformClick();
                Assert.True(w.WaitFor(() => w.MessageBoxCount == 1));
                w.Pump(300);
                Assert.Null(w.JobThread);
            }
        }
    }
}
