/*
 * Event handlers for the main form that reset, show and enable controls as the user picks an
 * output format, a conversion mode or a source, and that fill txtDestination with a desktop path
 * stamped with the current time. The background worker handler turns the checked tree nodes into
 * two lists: existing files in srcMboxFiles, without duplicates, and top-level folder names in
 * objListUsers. It then passes an incremented thd_counter to RunMigration. btnMigrateUsers_Click
 * gathers user names from the grid into cc_ListUsers and calls checktoConnect only for formats 22
 * and 23. Fields such as indexSaveToFormat, head_title and strSourceDirectory are written in one
 * handler and read in others, so the order of user actions decides their values.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using Microsoft.Identity.Client;

namespace MBOXConverterWizard
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shows message boxes owned by a hidden topmost form, so the box is not opened behind
        /// other windows.
        /// </summary>
        public static class TopMostMessageBox
        {

            /// <summary>
            /// Delegates with an empty title and an OK button.
            /// </summary>
            public static DialogResult Show(string message)
            {
                return Show(message, string.Empty, MessageBoxButtons.OK);
            }

            /// <summary>
            /// Delegates with an OK button.
            /// </summary>
            public static DialogResult Show(string message, string title)
            {
                return Show(message, title, MessageBoxButtons.OK);
            }

            /// <summary>
            /// Each call builds a fresh host form, shows it, makes it topmost, uses it as the owner
            /// of the modal box, then disposes it once the box returns.
            /// </summary>
            public static DialogResult Show(string message, string title, MessageBoxButtons buttons)
            {
                // Create a host form that is a TopMost window which will be the 
                // parent of the MessageBox.
                Form topmostForm = new Form();
                // We do not want anyone to see our topmostForm so 
                // lets make it invisible and size it so that it's not 
                // visible on the task bar.
                topmostForm.Size = new System.Drawing.Size(1, 1);
                // Without Manual the form would pick its own start position and ignore the
                // Location set below.
                topmostForm.StartPosition = FormStartPosition.Manual;
                // VirtualScreen spans all monitors, so coordinates taken from its bounds plus 10
                // put the 1x1 host outside the visible desktop.
                System.Drawing.Rectangle rect = SystemInformation.VirtualScreen;
                topmostForm.Location = new System.Drawing.Point(
                    rect.Bottom + 10, rect.Right + 10);
                // The form must be shown before Focus, BringToFront and TopMost can take effect on
                // it.
                topmostForm.Show();
                // Make sure this is the focused window, else the messagebox
                // may be opened behind other open windows.
                topmostForm.Focus();
                topmostForm.BringToFront();
                topmostForm.TopMost = true;
                // Show our modal dilaog as we like, with the same buttons
                // and icon that the user requested.
                DialogResult res = MessageBox.Show(topmostForm, message, title, buttons);
                // MessageBox.Show is modal, so the host is only disposed after the user has closed
                // the box and res holds the answer.
                topmostForm.Dispose(); // Clean it up.
                return res;
            }
        }

        #region Events

        #region UI State Management
        /// <summary>
        /// Resets the defaults on every change: both combos enabled, folder list hidden,
        /// destination cleared. It then caches the chosen index in indexSaveToFormat, which Load,
        /// the tab handler and btnMigrateUsers_Click read later.
        /// </summary>
        private void cbDestinationFile_SelectedIndexChanged(Object sender, System.EventArgs e)
        {
            comboSavetoFormat.Enabled = true;
            comboFilenameConvention.Enabled = true;
            cb_folder_browse.Visible = false;
            txtDestination.Text = "";
            indexSaveToFormat = comboSavetoFormat.SelectedIndex;

            // Index 0 means one output file whose name is built here, so the naming-convention
            // combo is disabled and the save dialog starts on the desktop.
            if (indexSaveToFormat == 0)
            {
                comboFilenameConvention.Enabled = false;
                txtDestination.Text = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                sfdBrowse.InitialDirectory = txtDestination.Text;

                head_title = ExchangeOutlook.Error_FormatCustomText(2465);
                // The text for 2320 is used as the DateTime format string, so every proposed name
                // carries the current time.
                string time_mark = DateTime.Now.ToString(ExchangeOutlook.Error_FormatCustomText(2320));

                // With exactly one source the name includes that file's name. With zero or several
                // sources a generic name from text 2356 plus the time is used.
                if (srcMboxFiles.Count == 1)
                {
                    string temp_name = string.Empty;
                    // Only a backslash counts as a separator. Example: "C:\mail\inbox.mbox" gives
                    // "inbox.mbox" and then "inbox". With no backslash nothing below runs, and
                    // txtDestination stays as the bare desktop path.
                    int idx = srcMboxFiles[0].ToString().LastIndexOf('\\');
                    if (idx != -1)
                    {
                        temp_name = srcMboxFiles[0].ToString().Substring(idx + 1);
                        temp_name = Path.GetFileNameWithoutExtension(temp_name);
                        string filename = time_mark + ExchangeOutlook.Error_FormatCustomText(3001) + temp_name;

                        sfdBrowse.FileName = filename;
                        // The destination is the desktop, then text 2353, the built name and text
                        // 13998.
                        txtDestination.Text = txtDestination.Text + ExchangeOutlook.Error_FormatCustomText(2353) + filename + ExchangeOutlook.Error_FormatCustomText(13998);
                    }
                }
                else
                {
                    string filename = ExchangeOutlook.Error_FormatCustomText(2356) + time_mark;
                    sfdBrowse.FileName = filename;
                    // InitialDirectory was set to the desktop above, so this has the same base as
                    // the single-file case.
                    txtDestination.Text = sfdBrowse.InitialDirectory + ExchangeOutlook.Error_FormatCustomText(2353) + filename + ExchangeOutlook.Error_FormatCustomText(13998);
                }
            }
            else
            {
                // Index 5 also disables the naming convention. Every other non-zero index enables
                // it.
                if (indexSaveToFormat == 5)
                    comboFilenameConvention.Enabled = false;
                else
                    comboFilenameConvention.Enabled = true;

                string time_mark = DateTime.Now.ToString(ExchangeOutlook.Error_FormatCustomText(2320));
                string desktop_path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

                // Folder destinations are the desktop plus text 15117 plus the time mark. The two
                // radio handlers below build the same shape.
                desktop_path = desktop_path + ExchangeOutlook.Error_FormatCustomText(15117) + time_mark;
                txtDestination.Text = desktop_path;
                // head_title is text 2465 for the single-file case and 2375 for folder outputs.
                // Load also starts with 2375.
                head_title = ExchangeOutlook.Error_FormatCustomText(2375);
            }
        }

        /// <summary>
        /// Locks both format combos and refills the folder choice with five entries. Clear comes
        /// first so that repeated checks do not append duplicates.
        /// </summary>
        private void MBOXToNotesRadio_CheckedChanged(Object sender, System.EventArgs e)
        {
            comboSavetoFormat.Enabled = false;
            comboFilenameConvention.Enabled = false;
            cb_folder_browse.Visible = true;
            cb_folder_browse.Items.Clear();
            cb_folder_browse.Items.Add(ExchangeOutlook.Error_FormatCustomText(31847));
            cb_folder_browse.Items.Add(ExchangeOutlook.Error_FormatCustomText(31872));
            cb_folder_browse.Items.Add(ExchangeOutlook.Error_FormatCustomText(31905));
            cb_folder_browse.Items.Add(ExchangeOutlook.Error_FormatCustomText(31946));
            cb_folder_browse.Items.Add(ExchangeOutlook.Error_FormatCustomText(31989));
            cb_folder_browse.SelectedIndex = 0;

            string time_mark = DateTime.Now.ToString(ExchangeOutlook.Error_FormatCustomText(2320));
            string desktop_path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            desktop_path = desktop_path + ExchangeOutlook.Error_FormatCustomText(15117) + time_mark;
            txtDestination.Text = desktop_path;
            head_title = ExchangeOutlook.Error_FormatCustomText(2375);
        }

        /// <summary>
        /// Same pattern as the handler above, but with a single entry, and the list is made visible
        /// only after it is filled.
        /// </summary>
        private void MBOXToOtherFormatRadio_CheckedChanged(Object sender, System.EventArgs e)
        {
            comboSavetoFormat.Enabled = false;
            comboFilenameConvention.Enabled = false;

            cb_folder_browse.Items.Clear();
            cb_folder_browse.Items.Add(ExchangeOutlook.Error_FormatCustomText(32020));
            cb_folder_browse.SelectedIndex = 0;
            cb_folder_browse.Visible = true;

            string time_mark = DateTime.Now.ToString(ExchangeOutlook.Error_FormatCustomText(2320));
            string desktop_path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            desktop_path = desktop_path + ExchangeOutlook.Error_FormatCustomText(15117) + time_mark;
            txtDestination.Text = desktop_path;
            head_title = ExchangeOutlook.Error_FormatCustomText(2375);
        }

        /// <summary>
        /// Disables both source-browse buttons until button_clear_list_Click turns them back on.
        /// The source is taken from lblSourceMBOX into both the text box and strSourceDirectory,
        /// and duplicate removal is turned off.
        /// </summary>
        private void btnSelectSourceDir_Click(Object sender, System.EventArgs e)
        {
            btn_folder_browse.Enabled = false;
            btnSelectSourceFile.Enabled = false;
            txtSourceDir.Text = lblSourceMBOX.Text;
            cb_removeDupEmails = false;
            strSourceDirectory = lblSourceMBOX.Text;
        }

        /// <summary>
        /// Shows the related controls every time, but only copies the source and clears duplicate
        /// removal when rbOutlook is checked.
        /// </summary>
        private void btnSelectOutlookMapiPath_Click(Object sender, System.EventArgs e)
        {
            rbOutlook.Visible = true;
            lblSourceMBOX.Visible = true;
            MBOXToOlmRadio.Visible = true;
            lblMessageMBOX.Visible = true;
            lblMessageMBOX.Text = ExchangeOutlook.Error_FormatCustomText(32223);

            if (rbOutlook.Checked)
            {
                txtSourceDir.Text = lblSourceMBOX.Text;
                cb_removeDupEmails = false;
                strSourceDirectory = lblSourceMBOX.Text;
            }
        }

        /// <summary>
        /// Undoes btnSelectOutlookMapiPath_Click: hides those controls, re-enables browsing and
        /// clears the chosen source.
        /// </summary>
        private void rbttnMultipleMbox_CheckedChanged(Object sender, System.EventArgs e)
        {
            rbOutlook.Visible = false;
            lblSourceMBOX.Visible = false;
            MBOXToOlmRadio.Visible = false;
            btn_folder_browse.Enabled = true;
            btnSelectSourceFile.Enabled = true;
            txtSourceDir.Text = string.Empty;
            strSourceDirectory = string.Empty;
            lblMessageMBOX.Visible = true;
            lblMessageMBOX.Text = ExchangeOutlook.Error_FormatCustomText(32334);
        }
        #endregion

        #region Hyperlink events
        private void Services_LinkClicked(Object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Starts a process for whatever target text 32472 returns.
            System.Diagnostics.Process.Start(new ProcessStartInfo(ExchangeOutlook.Error_FormatCustomText(32472)));
        }

        private void Support_LinkClicked(Object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(new ProcessStartInfo(ExchangeOutlook.Error_FormatCustomText(32901)));
        }

        /// <summary>
        /// RowIndex -1 is the header, so only data rows in column 2 open the menu. The row index is
        /// kept in Tag so the menu's handlers can tell which row was clicked.
        /// </summary>
        private void ImportUserList_Click(Object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex == 2)
            {
                cmsTargetAccounts.Tag = e.RowIndex;
                cmsTargetAccounts.Show(System.Windows.Forms.Cursor.Position);
            }
        }
        #endregion

        #region Form Events
        /// <summary>
        /// Puts the form into its starting state: first tab, progress hidden, destination controls
        /// hidden, and the Start caption set to text 2109.
        /// </summary>
        private void MainWindow_Load(Object sender, System.EventArgs e)
        {
            masterTabControl.SelectedIndex = 0;
            progressStatus.Visible = false;
            lblProgressStatus.Visible = false;
            lblProgressStatus.Text = "";

            head_title = ExchangeOutlook.Error_FormatCustomText(2375);

            comboFilenameConvention.Enabled = false;
            comboFilenameConvention.Visible = false;
            lblFilenameConvention.Visible = false;
            lblDestinationPath.Visible = false;
            txtDestination.Visible = false;
            btnBrowseDestination.Visible = false;
            lblSettingOne.Visible = true;
            txtSettingOne.Visible = true;

            // The second setting is hidden only when the format index is 22 at load time.
            if (indexSaveToFormat == 22)
            {
                lblSettingTwo.Visible = false;
                txtSettingTwo.Visible = false;
            }
            else
            {
                lblSettingTwo.Visible = true;
                txtSettingTwo.Visible = true;
            }

            txtSettingOne.Enabled = true;
            txtSettingTwo.Enabled = true;
            txtSettingThree.Enabled = true;
            txtSettingFour.Enabled = true;
            btnStart.Text = ExchangeOutlook.Error_FormatCustomText(2109);
        }
        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Adds rootnode and expands it and its first child. Nodes[0] is that root only if the tree
        /// was empty before, and the second Expand needs rootnode to have at least one child.
        /// </summary>
        private void Home_TreeListDialogBox()
        {

            int count = treeViewSelectFolderTree.Nodes.Add(rootnode);
            treeViewSelectFolderTree.Nodes[0].Expand();
            treeViewSelectFolderTree.Nodes[0].Nodes[0].Expand();

        }

        #endregion


        #region Worker Events

        /// <summary>
        /// Runs on the worker: collects the checked paths, rebuilds the source and user lists, then
        /// starts RunMigration.
        /// </summary>
        private void backgroundWorker1_DoWork(Object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                SetBusyState(true);
                List<string> selectedNodes = GetCheckedNodePaths(treeViewSelectFolderTree.Nodes);
                SetBusyState(false);

                // With nothing checked, a warning is shown and the lists and RunMigration are left
                // untouched.
                if (selectedNodes.Count == 0)
                {
                    MessageBox.Show(ExchangeOutlook.Error_FormatCustomText(32041), m_MesgBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // Both lists are rebuilt from scratch on every run.
                objListUsers.Clear();
                srcMboxFiles.Clear();
                strSourceDirectory = txtSourceDir.Text;
                ListSelectedPath = selectedNodes;

                for (int i = 0; i < ListSelectedPath.Count; i++)
                {
                    string filePath = ListSelectedPath[i];
                    bool fileFound = false;

                    // Trims the last backslash segment until an existing file is found. Example:
                    // "C:\src\alice\inbox.mbox\Sent" is not a file, but "C:\src\alice\inbox.mbox"
                    // is, so that file is used. If no prefix exists, nothing is added.
                    while (true)
                    {
                        if (File.Exists(filePath))
                        {
                            fileFound = true;
                            break;
                        }
                        int sepIndex = filePath.LastIndexOf('\\');
                        if (sepIndex == -1)
                            break;
                        filePath = filePath.Substring(0, sepIndex);
                    }

                    if (fileFound)
                    {
                        bool alreadyAdded = false;
                        // The exact, case-sensitive match means a file reached through several
                        // checked nodes is added once.
                        for (int j = 0; j < srcMboxFiles.Count; j++)
                        {
                            if (filePath == srcMboxFiles[j].ToString())
                            {
                                alreadyAdded = true;
                                break;
                            }
                        }
                        if (!alreadyAdded)
                            srcMboxFiles.Add(filePath);
                    }

                    try
                    {
                        // Takes the first segment after the source directory. Example: source
                        // "C:\src" and node "C:\src\alice\inbox.mbox" give "alice\inbox.mbox" and
                        // then "alice". A path no longer than the source makes Substring throw,
                        // and the empty catch skips that node.
                        string folderName = selectedNodes[i].ToString();
                        folderName = folderName.Substring(strSourceDirectory.Length + 1);
                        int idx = folderName.IndexOf('\\');
                        if (idx != -1)
                            folderName = folderName.Substring(0, idx);

                        bool listed = false;
                        // The comparison ignores case, so "Alice" and "alice" give one user entry.
                        for (int k = 0; k < objListUsers.Count; k++)
                        {
                            try
                            {
                                if (string.Equals(folderName, objListUsers[k], StringComparison.OrdinalIgnoreCase))
                                {
                                    listed = true;
                                    break;
                                }
                            }
                            catch
                            {
                            }
                        }
                        if (!listed)
                            objListUsers.Add(folderName);
                    }
                    catch
                    {
                    }
                }

                // The counter is raised before the call, so RunMigration receives the new value.
                thd_counter++;
                RunMigration(thd_counter);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, m_MesgBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void backgroundWorker1_completed(Object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
            }
            catch
            {
            }
        }

        #endregion

        #region Button_Events
        /// <summary>
        /// Re-enables the browse buttons that btnSelectSourceDir_Click disabled, and forgets the
        /// source.
        /// </summary>
        private void button_clear_list_Click(Object sender, System.EventArgs e)
        {
            btn_folder_browse.Enabled = true;
            btnSelectSourceFile.Enabled = true;
            txtSourceDir.Text = String.Empty;
            strSourceDirectory = String.Empty;
        }

        /// <summary>
        /// Builds cc_ListUsers from column 1 of every grid row and proceeds only if some name
        /// differs from text 2905.
        /// </summary>
        private void btnMigrateUsers_Click(Object sender, System.EventArgs e)
        {
            bool allEmpty = true;
            cc_ListUsers.Clear();

            foreach (DataGridViewRow row in dgvUserList.Rows)
            {
                try
                {
                    // A null cell makes ToString throw. The outer catch then skips the row, so it
                    // adds no name.
                    string userName = row.Cells[1].Value.ToString();
                    try
                    {
                        // When text 15226 occurs, everything up to and including the character at
                        // the match position is removed. Then every occurrence of texts 32604 and
                        // 15231 is stripped.
                        int idx = userName.IndexOf(ExchangeOutlook.Error_FormatCustomText(15226), 0);
                        if (idx != -1)
                        {
                            userName = userName.Remove(0, idx + 1);
                            userName = userName.Replace(ExchangeOutlook.Error_FormatCustomText(32604), "");
                            userName = userName.Replace(ExchangeOutlook.Error_FormatCustomText(15231), "");
                        }
                    }
                    catch
                    {
                    }

                    cc_ListUsers.Add(userName);
                    // allEmpty stays true only if every collected name equals text 2905, or if no
                    // row yielded a name.
                    if (userName != ExchangeOutlook.Error_FormatCustomText(2905))
                        allEmpty = false;
                }
                catch
                {
                }
            }

            if (allEmpty)
            {
                MessageBox.Show(ExchangeOutlook.Error_FormatCustomText(32607), m_MesgBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                btnMigrateUsers.Enabled = false;
                masterTabControl.SelectedIndex = 0;
                // Only formats 22 and 23 go on to checktoConnect. Other formats only disable the
                // button and switch to the first tab.
                if (indexSaveToFormat == 22)
                    checktoConnect();
                else if (indexSaveToFormat == 23)
                    checktoConnect();
            }
        }
        #endregion

        #region CheckBox_Changed Events
        /// <summary>
        /// The Start caption follows the mapping checkbox: text 2109 when checked, 2048 when not.
        /// </summary>
        private void chkUseMapping_CheckedChanged(object sender, EventArgs e)
        {
            if (chkUseMapping.Checked)
                btnStart.Text = ExchangeOutlook.Error_FormatCustomText(2109);
            else
                btnStart.Text = ExchangeOutlook.Error_FormatCustomText(2048);
        }
        #endregion

        #region IndexChange Events
        private void tabControl1_SelectedIndexChanged(Object sender, System.EventArgs e)
        {
            var customLabelText = masterTabControl.SelectedTab.Text.Trim();
            // Acts only when the trimmed caption of the selected tab matches text 2063. For
            // formats 22 and 23 with mapping checked, text 2109 replaces 2092.
            if (customLabelText == ExchangeOutlook.Error_FormatCustomText(2063))
            {
                btnStart.Text = ExchangeOutlook.Error_FormatCustomText(2092);

                if (indexSaveToFormat == 22 || indexSaveToFormat == 23)
                {
                    if (chkUseMapping.Checked)
                        btnStart.Text = ExchangeOutlook.Error_FormatCustomText(2109);
                }
            }
        }

        private void comboMaxSize_SelectedIndexChanged(Object sender, System.EventArgs e)
        {
            // Keeps the index in userSelection for use elsewhere.
            userSelection = comboMaxSize.SelectedIndex;
        }

        private void checkMaxSize_CheckedChanged(Object sender, System.EventArgs e)
        {
            // The size combo is usable only while the checkbox is checked.
            if (checkMaxSize.Checked)
                comboMaxSize.Enabled = true;
            else
                comboMaxSize.Enabled = false;
        }
        #endregion
    }
}
