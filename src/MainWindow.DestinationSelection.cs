/*
 * Rebuilds the destination part of the wizard each time the output format changes, and provides
 * two callbacks that other threads use to switch status controls. The format handler stores the
 * selected index in indexSaveToFormat and resets the shared controls. It then picks one layout.
 * Index 0 and index 17 get a single output file with a suggested name, and indexes 13–15 and 22–25
 * get setting text boxes in place of a path. Index 20 searches the application-data folder for a
 * profile directory, and every other index gets a dated Desktop folder. The two callbacks check
 * InvokeRequired and call themselves again through Invoke when they run off the UI thread.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace MBOXConverterWizard
{
    public partial class MainWindow : Form
    {
        private void comboSavetoFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // These resets run before the branch on the index, so every layout starts from the
            // same baseline: the start caption is reset, the mapping, IMAP and third-setting
            // controls are hidden, and the destination is cleared.
            btnStart.Text = Property.GetString(2048);
            lblSettingThree.Visible = false;
            txtSettingThree.Visible = false;
            lblUseMappingHint.Visible = false;
            chkUseMapping.Visible = false;
            txtDestination.Text = "";
            btnBrowseDestination.Enabled = true;
            chkMapStandardFolders.Visible = false;
            chkUseChilkatImap.Visible = false;
            lblImapHint.Visible = false;
            // The user list tab is removed on every change, and nothing in this handler adds it
            // back; cases 22 and 23 only set its caption.
            masterTabControl.TabPages.Remove(tabPageUserList);
            // The index is kept in a field so that other methods can read the chosen format after
            // this handler returns.
            indexSaveToFormat = comboSavetoFormat.SelectedIndex;
            if (indexSaveToFormat == 0)
            {
                lblDestinationPath.Visible = true;
                txtDestination.Visible = true;
                btnBrowseDestination.Visible = true;
                lblSettingOne.Visible = false;
                txtSettingOne.Visible = false;
                lblSettingTwo.Visible = false;
                txtSettingTwo.Visible = false;
                lblSettingThree.Visible = false;
                lblSettingFour.Visible = false;
                txtSettingThree.Visible = false;
                txtSettingFour.Visible = false;
                comboFilenameConvention.Enabled = false;
                comboFilenameConvention.Visible = false;
                lblFilenameConvention.Visible = false;
                // The Desktop path is both the default destination and the starting folder of the
                // save dialog, and the suggested file name is built on top of it below.
                txtDestination.Text = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                sfdBrowse.InitialDirectory = txtDestination.Text;
                head_title = Property.GetString(2465);
                sfdBrowse.Filter = Property.GetString(13532);
                string suggestedPSTPath;
                DateTime now = DateTime.Now;
                // The current time is formatted with a pattern from the string table, and the
                // result becomes part of the suggested name.
                string datestr = now.ToString(Property.GetString(2320));
                // With one source file, the name comes from that file. For example, a path ending
                // in "\box.mbox" gives "box", and the suggestion is the date string, then a
                // separator string, then "box". Without a backslash in the path nothing is
                // suggested, and the destination stays the bare Desktop path.
                if (srcMboxFiles.Count == 1)
                {
                    string zimbraEmail = string.Empty;
                    int n = srcMboxFiles[0].ToString().LastIndexOf('\\');
                    if (!(n == -1))
                    {
                        zimbraEmail = srcMboxFiles[0].ToString().Substring(n + 1);
                        zimbraEmail = Path.GetFileNameWithoutExtension(zimbraEmail);
                        suggestedPSTPath = datestr + Property.GetString(3001) + zimbraEmail;
                        sfdBrowse.FileName = suggestedPSTPath;
                        txtDestination.Text = txtDestination.Text + Property.GetString(2353) + suggestedPSTPath + Property.GetString(13998);
                    }
                }
                else
                {
                    // With zero or several source files, a fixed prefix is followed by the date.
                    // InitialDirectory holds the same Desktop path as in the single-file case.
                    suggestedPSTPath = Property.GetString(2356) + datestr;
                    sfdBrowse.FileName = suggestedPSTPath;
                    txtDestination.Text = sfdBrowse.InitialDirectory + Property.GetString(2353) + suggestedPSTPath + Property.GetString(13998);
                }
            }
            else
            {
                // Folder-name translation is hidden and disabled for every non-zero index here,
                // and only cases 22 and 23 turn it back on.
                chkTranslateFolderNames.Visible = false;
                comboFolderNameCulture.Visible = false;
                chkTranslateFolderNames.Enabled = false;
                comboFolderNameCulture.Enabled = false;
                // Only these seven indexes show setting boxes instead of a destination path. Each
                // case sets its own first label, and cases 13 and 24 also show the IMAP hint.
                if (indexSaveToFormat == 13 || indexSaveToFormat == 14 || indexSaveToFormat == 15 || indexSaveToFormat == 22 || indexSaveToFormat == 23 || indexSaveToFormat == 24 || indexSaveToFormat == 25)
                {
                    switch (indexSaveToFormat)
                    {
                        case 22:
                            tabPageUserList.Text = Property.GetString(14007);
                            lblUserListCaption.Text = Property.GetString(14038);
                            lblSettingOne.Text = Property.GetString(14087);
                            chkMapStandardFolders.Visible = true;
                            chkTranslateFolderNames.Visible = true;
                            comboFolderNameCulture.Visible = true;
                            chkTranslateFolderNames.Enabled = true;
                            // The culture combo follows the current state of the translate
                            // checkbox, so reselecting the format keeps the user's earlier choice.
                            if (chkTranslateFolderNames.Checked)
                                comboFolderNameCulture.Enabled = true;
                            else
                                comboFolderNameCulture.Enabled = false;
                            chkUseMapping.Visible = true;
                            lblUseMappingHint.Visible = true;
                            lblUseMappingHint.Text = Property.GetString(14132);
                            // The start caption changes only when mapping is already checked;
                            // otherwise it keeps the text set at the top of the handler.
                            if (chkUseMapping.Checked)
                                btnStart.Text = Property.GetString(2109);
                            break;
                        case 15:
                            lblSettingOne.Text = Property.GetString(8663);
                            break;
                        case 23:
                            tabPageUserList.Text = Property.GetString(14007);
                            lblUserListCaption.Text = Property.GetString(14038);
                            lblSettingOne.Text = Property.GetString(14266);
                            chkMapStandardFolders.Visible = true;
                            chkTranslateFolderNames.Visible = true;
                            comboFolderNameCulture.Visible = true;
                            chkTranslateFolderNames.Enabled = true;
                            if (chkTranslateFolderNames.Checked)
                                comboFolderNameCulture.Enabled = true;
                            else
                                comboFolderNameCulture.Enabled = false;
                            chkUseMapping.Visible = true;
                            lblUseMappingHint.Visible = true;
                            lblUseMappingHint.Text = Property.GetString(6722);
                            if (chkUseMapping.Checked)
                                btnStart.Text = Property.GetString(2109);
                            break;
                        case 13:
                            lblSettingOne.Text = Property.GetString(14303);
                            lblImapHint.Visible = true;
                            break;
                        case 24:
                            lblSettingOne.Text = Property.GetString(14352);
                            lblImapHint.Visible = true;
                            break;
                        case 14:
                            lblSettingOne.Text = Property.GetString(14405);
                            break;
                        case 25:
                            lblSettingOne.Text = Property.GetString(14450);
                            break;
                    }
                    head_title = Property.GetString(2375);
                    comboFilenameConvention.Enabled = false;
                    comboFilenameConvention.Visible = false;
                    lblFilenameConvention.Visible = false;
                    // The IMAP library checkbox is shown for 13, 14, 24 and 25, and hidden for 15,
                    // 22 and 23.
                    if (indexSaveToFormat != 15 && indexSaveToFormat != 22 && indexSaveToFormat != 23)
                        chkUseChilkatImap.Visible = true;
                    else
                        chkUseChilkatImap.Visible = false;
                    lblDestinationPath.Visible = false;
                    txtDestination.Visible = false;
                    btnBrowseDestination.Visible = false;
                    lblSettingOne.Visible = true;
                    txtSettingOne.Visible = true;
                    // Index 22 is the only one in this group that hides the second setting.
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
                    DateTime now = DateTime.Now;
                    // The destination box is hidden here, but it still receives the current time,
                    // formatted with the same pattern used for index 0.
                    txtDestination.Text = now.ToString(Property.GetString(2320));
                    // Only 22 and 23 enable mapping, and they are also the only cases that made
                    // the mapping checkbox visible. Index 23 adds a third setting, and index 25
                    // adds both a third and a fourth.
                    if (indexSaveToFormat == 22)
                    {
                        chkUseMapping.Enabled = true;
                    }
                    else if (indexSaveToFormat == 23)
                    {
                        lblSettingThree.Visible = true;
                        lblSettingThree.Text = Property.GetString(14493);
                        txtSettingThree.Visible = true;
                        lblSettingFour.Visible = false;
                        txtSettingFour.Visible = false;
                        chkUseMapping.Enabled = true;
                    }
                    else if (indexSaveToFormat == 25)
                    {
                        lblSettingThree.Visible = true;
                        lblSettingThree.Text = Property.GetString(14520);
                        lblSettingFour.Visible = true;
                        txtSettingThree.Visible = true;
                        txtSettingFour.Visible = true;
                    }
                    else
                    {
                        lblSettingThree.Visible = false;
                        lblSettingFour.Visible = false;
                        txtSettingThree.Visible = false;
                        txtSettingFour.Visible = false;
                    }
                }
                else if (indexSaveToFormat == 17)
                {
                    lblDestinationPath.Visible = true;
                    txtDestination.Visible = true;
                    btnBrowseDestination.Visible = true;
                    lblSettingOne.Visible = false;
                    txtSettingOne.Visible = false;
                    lblSettingTwo.Visible = false;
                    txtSettingTwo.Visible = false;
                    lblSettingThree.Visible = false;
                    lblSettingFour.Visible = false;
                    txtSettingThree.Visible = false;
                    txtSettingFour.Visible = false;
                    comboFilenameConvention.Enabled = false;
                    comboFilenameConvention.Visible = false;
                    lblFilenameConvention.Visible = false;
                    txtDestination.Text = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                    sfdBrowse.InitialDirectory = txtDestination.Text;
                    head_title = Property.GetString(2465);
                    DateTime now = DateTime.Now;
                    string datestr = now.ToString(Property.GetString(14551));
                    string suggestedPSTPath = Property.GetString(2356) + datestr;
                    sfdBrowse.FileName = suggestedPSTPath;
                    sfdBrowse.Filter = Property.GetString(14584);
                    txtDestination.Text = txtDestination.Text + Property.GetString(2353) + suggestedPSTPath + Property.GetString(14615);
                }
                else
                {
                    // The convention combo is enabled first, and the index-20 and folder branches
                    // below may disable it again.
                    comboFilenameConvention.Enabled = true;
                    lblDestinationPath.Visible = true;
                    txtDestination.Visible = true;
                    btnBrowseDestination.Visible = true;
                    lblSettingOne.Visible = false;
                    txtSettingOne.Visible = false;
                    lblSettingTwo.Visible = false;
                    txtSettingTwo.Visible = false;
                    lblSettingThree.Visible = false;
                    lblSettingFour.Visible = false;
                    txtSettingThree.Visible = false;
                    txtSettingFour.Visible = false;
                    if (indexSaveToFormat == 20)
                    {
                        // The flag is cleared before the search, so a profile found under an
                        // earlier selection does not count for this one.
                        blnProfileFolderFound = false;
                        comboFilenameConvention.Enabled = false;
                        // The profile root is the application-data folder plus a fixed subpath
                        // from the string table.
                        string regkey = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                        regkey += Property.GetString(14624);
                        DirectoryInfo thunderbird_dir = null;
                        // When the root folder is missing, a warning is shown and the handler
                        // returns at once. The destination stays empty from the reset, the flag
                        // stays false, and head_title is not updated.
                        if (!System.IO.Directory.Exists(regkey))
                        {
                            string msg3 = Property.GetString(14667);
                            MessageBoxButtons button = MessageBoxButtons.OK;
                            DialogResult result = MessageBox.Show(msg3, m_MesgBoxCaption, button, MessageBoxIcon.Exclamation);
                            return;
                        }
                        else
                        {
                            string profileName = String.Empty;
                            try
                            {
                                string sPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                                sPath += Property.GetString(14807);
                                using (System.IO.StreamReader file = new System.IO.StreamReader(sPath))
                                {
                                    // The first line of the file is skipped. The second line,
                                    // minus a marker string, is taken as the profile name.
                                    file.ReadLine();
                                    profileName = file.ReadLine();
                                    profileName = profileName.Replace(Property.GetString(14858), "");
                                }
                            }
                            catch { }
                            head_title = Property.GetString(2375);
                            thunderbird_dir = new DirectoryInfo(regkey);
                            string projDirectory = string.Empty;
                            // A named profile is used only if its folder exists. Otherwise the
                            // first subfolder, in enumeration order, whose name ends with the
                            // suffix string is taken.
                            if (System.IO.Directory.Exists(regkey + Property.GetString(2353) + profileName) && profileName.Length > 0)
                            {
                                projDirectory = regkey + Property.GetString(2353) + profileName;
                            }
                            else
                            {
                                foreach (var di in thunderbird_dir.EnumerateDirectories())
                                {
                                    if (di.Name.EndsWith(Property.GetString(14893)))
                                    {
                                        projDirectory = di.FullName;
                                        break;
                                    }
                                }
                            }
                            // On success the flag is set, a further subpath is appended, and the
                            // result is stored in destinationPath_OLM and shown. If no folder
                            // matches, only a warning appears and the destination stays empty.
                            if (projDirectory.Length > 0)
                            {
                                blnProfileFolderFound = true;
                                projDirectory += Property.GetString(14910);
                                destinationPath_OLM = projDirectory;
                                txtDestination.Text = destinationPath_OLM;
                            }
                            else
                            {
                                string msg2 = Property.GetString(14949);
                                MessageBoxButtons button = MessageBoxButtons.OK;
                                DialogResult result = MessageBox.Show(msg2, m_MesgBoxCaption, button, MessageBoxIcon.Exclamation);
                            }
                        }
                    }
                    else
                    {
                        // Formats 5, 12, 18 and 21, and any format while hierarchy preservation is
                        // checked, write without a file-name convention, so the combo and its
                        // label are hidden.
                        if (indexSaveToFormat == 5 || indexSaveToFormat == 12 || indexSaveToFormat == 17 || indexSaveToFormat == 18 ||
                            indexSaveToFormat == 21 || chkPreserveHierarchy.Checked)
                        {
                            comboFilenameConvention.Enabled = false;
                            comboFilenameConvention.Visible = false;
                            lblFilenameConvention.Visible = false;
                        }
                        else
                        {
                            comboFilenameConvention.Enabled = true;
                            comboFilenameConvention.Visible = true;
                            lblFilenameConvention.Visible = true;
                        }
                        DateTime now = DateTime.Now;
                        string datestr = now.ToString(Property.GetString(2320));
                        string suggestedPSTDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                        // The suggested output folder is the Desktop, a separator string and the
                        // date, so each run gets a new folder name.
                        suggestedPSTDirectory = suggestedPSTDirectory + Property.GetString(15117) + datestr;
                        txtDestination.Text = suggestedPSTDirectory;
                        head_title = Property.GetString(2375);
                    }
                }
            }
        }
        private void comboFilenameConvention_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The chosen index is stored in a field so it can be read later without touching the
            // combo.
            filenameConvention = comboFilenameConvention.SelectedIndex;
        }
        /// <summary>
        /// Shows the status label when nf is true and hides it otherwise.
        /// </summary>
        private void cbUpdateControlForLotusNotesNotFound(bool nf)
        {
            try
            {
                // lblInvokeCheck is used only to test which thread is running. Off the UI thread,
                // the method is queued back onto it through a delegate with nf boxed in an array,
                // and Invoke waits for it to finish.
                if (!lblInvokeCheck.InvokeRequired)
                {
                    if (nf == true)
                    {
                        lblStatusMessage.Visible = true;
                    }
                    else
                    {
                        lblStatusMessage.Visible = false;
                    }
                }
                else
                {
                    UpdateControlForLotusNotesNotFoundDelegate d = new UpdateControlForLotusNotesNotFoundDelegate(cbUpdateControlForLotusNotesNotFound);
                    object[] objs = new object[] { nf };
                    this.Invoke(d, objs);
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// While x is true, the start button is disabled and the notice is shown. Passing false
        /// reverses both, so the button is re-enabled even if other code had disabled it.
        /// </summary>
        private void cbUpdateControlForMsAcc(bool x)
        {
            try
            {
                if (!lblInvokeCheck.InvokeRequired)
                {
                    if (x == true)
                    {
                        btnStart.Enabled = false;
                        lblMsAccNotice.Visible = true;
                    }
                    else
                    {
                        btnStart.Enabled = true;
                        lblMsAccNotice.Visible = false;
                    }
                }
                else
                {
                    // This uses the same marshalling as the status callback: the call is repeated
                    // on the UI thread with x passed through Invoke.
                    UpdateControlForMsAccDelegate d = new UpdateControlForMsAccDelegate(cbUpdateControlForMsAcc);
                    object[] objs = new object[] { x };
                    this.Invoke(d, objs);
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
