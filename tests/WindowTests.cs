/*
 * Tests of MainWindow with no destination: the edition chosen at startup from a registry value,
 * the background scan of a chosen source folder, cascading check marks in the source tree, and the
 * close confirmation. Each test opens the form through Window, which answers message boxes with
 * its Answer value and records their text.
 */
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace MBOXConverterWizard.Tests
{
    public class WindowTests
    {
        const string Destinations = "comboSavetoFormat";

        [Fact]
        public void Start_opens_the_full_edition_when_no_edition_values_are_stored()
        {
            using (Window w = new Window())
            {
                Assert.True(w.Form.Visible);
                Assert.True(w.Get<Button>("btn_continuesynch").Visible);
                // With no edition values stored, the full destination list appears and the first
                // entry is selected.
                Assert.Equal(26, w.Get<ComboBox>(Destinations).Items.Count);
                Assert.Equal(0, w.Get<ComboBox>(Destinations).SelectedIndex);
            }
        }

        [Fact]
        public void A_stored_demo_count_gives_the_demo_edition_without_the_gated_destinations()
        {
            // Written at the root of HKEY_CURRENT_USER; the finally block removes it so later
            // tests, which run one at a time, again see no stored edition values.
            Registry.CurrentUser.SetValue("DemoUsercount", "1");
            try
            {
                using (Window w = new Window())
                {
                    Assert.False(w.Get<Button>("btn_continuesynch").Visible);
                    // The demo edition shows fewer destinations and hides the continue-sync
                    // button.
                    Assert.Equal(16, w.Get<ComboBox>(Destinations).Items.Count);
                }
            }
            finally
            {
                Registry.CurrentUser.DeleteValue("DemoUsercount");
            }
        }

        [Fact]
        public void Choosing_a_source_folder_scans_it_into_the_source_tree()
        {
            string folder = Sources.MailFolder();
            using (Window w = new Window())
            {
                // This group box is visible while the scan runs, so its hiding marks the end of
                // the scan.
                GroupBox scanning = w.Get<GroupBox>("groupBoxDays");
                TreeView tree = w.Get<TreeView>("treeViewSelectFolderTree");
                w.Form.strSourceDirectory = folder;
                w.Get<TextBox>("txtSourceDir").Text = folder;
                Assert.True(w.WaitFor(() => tree.Nodes.Count == 1 && !scanning.Visible));
                Assert.Equal(folder, tree.Nodes[0].Text);
            }
        }

        [Fact]
        public void Checking_a_parent_node_checks_its_children_and_unchecking_clears_them()
        {
            using (Window w = new Window())
            {
                // Nodes are added straight to the tree without a scan; TreeView does not pass
                // check marks to children itself, so the cascade comes from the form's own
                // handling.
                TreeNode root = w.Get<TreeView>("treeViewSelectFolderTree").Nodes.Add("root");
                TreeNode child = root.Nodes.Add("child");
                TreeNode grandchild = child.Nodes.Add("grandchild");
                root.Checked = true;
                Assert.True(child.Checked && grandchild.Checked);
                root.Checked = false;
                Assert.False(child.Checked || grandchild.Checked);
            }
        }

        [Fact]
        public void Closing_asks_for_confirmation_and_No_keeps_the_window_open()
        {
            using (Window w = new Window())
            {
                // No answers the confirmation that Close raises, so the form must stay visible
                // with exactly one box recorded.
                w.Answer = DialogResult.No;
                w.Form.Close();
                w.Pump(500);
                Assert.Equal(1, w.MessageBoxCount);
                Assert.True(w.Form.Visible);
            }
        }
    }
}
