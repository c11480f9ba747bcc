/*
 * Shows job progress and results on the form and builds the grid that maps each source mailbox to
 * a target account. Every update method checks lblInvokeCheck.InvokeRequired, and when called off
 * the UI thread it calls itself again through Form.Invoke with a private delegate of the same
 * signature, so worker threads can call these methods directly. Integer codes pick the state: -1,
 * -2, 0 and 1 choose fixed messages, and values above 0 also set the progress bar.
 * StartAccountThread runs ListServerMailboxes on a new thread, UpdateCompletionStatus(0) and (1)
 * clear and then fill the mapping grid and its context menu, itemClicked lets the user change a
 * row's target, and UpdateUIValues puts the controls back afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email;

namespace MBOXConverterWizard
{
    /// <summary>
    /// Summary description for MainWindow.
    /// </summary>
    public partial class MainWindow : Form
	{
        #region Update Status

        // Update Status Label and Progressbar
        private void UpdateCompletionStatus(int iProgress)
        {
            // The outer try swallows every exception, including any raised inside the Invoke call,
            // so a failed update is silently dropped.
            try
            {
                // lblInvokeCheck serves only as a thread probe; when InvokeRequired is false the
                // caller is on the control's own thread and can touch controls directly.
                if (!lblInvokeCheck.InvokeRequired)
                {
                    #region  Invoke Not Required

                    progressStatus.Visible = true;
                    lblProgressStatus.Visible = true;

                    // set value property
                    if (iProgress > 0)
                    {
                        // The bar is set only for positive codes, so the completion code 1 also
                        // sets the bar to 1. A value outside the bar's Minimum..Maximum throws,
                        // and the outer catch then skips all stage handling below.
                        progressStatus.Value = iProgress;
                    }

                    try
                    {
                        // set stage
                        if (iProgress == 0)
                        {
                            // Code 0 starts a new listing: the grid, cc_ListUsers and the context
                            // menu are emptied, so the completion step later fills them from
                            // scratch and grid row indexes start at 0.
                            lblProgressStatus.Visible = true;
                            lblProgressStatus.Text = StatusMessages.GetLanguageText(107);
                            btnMigrateUsers.Enabled = false;
                            dgvUserList.Rows.Clear();
                            cc_ListUsers.Clear();
                            cmsTargetAccounts.Items.Clear();
                            // Only save formats 22 and 23 relabel grid column 1; any other format
                            // keeps the header it already had.
                            if (indexSaveToFormat == 22)
                            {
                                dgvUserList.Columns[1].HeaderText = StatusMessages.GetLanguageText(152);
                            }
                            else if (indexSaveToFormat == 23)
                            {
                                dgvUserList.Columns[1].HeaderText = StatusMessages.GetLanguageText(153);
                            }
                        }
                        else if (iProgress == 1)//Completed
                        {
                            // These lists are replaced outright by the dialog's lists below, not
                            // appended to.
                            List<string> strListOfAccountsSelected = new List<string>();
                            List<string> strListOfUserName = new List<string>();
                            // With 100 or more contacts the user picks accounts in the SearchMails
                            // dialog; with fewer, the dialog is skipped and the fallback loop
                            // below lists every contact.
                            if (this.contacts.Length >= 100)
                            {
                                SearchMails objSearchDlg = new SearchMails(this.contacts, indexSaveToFormat);
                                try
                                {
                                    objSearchDlg.strMessageBoxCaption = m_MesgBoxCaption;
                                    objSearchDlg.iListViewSelectedIndex = indexSaveToFormat;

                                }
                                catch { }

                                DialogResult dlgres = objSearchDlg.ShowDialog();
                                // Only button result 2 is used. Any other result leaves
                                // cc_ListUsers empty, and the fallback loop below then lists all
                                // contacts.
                                if (objSearchDlg.iButtonPressed == 2)
                                {
                                    strListOfUserName = objSearchDlg.strUserName;
                                    strListOfAccountsSelected = objSearchDlg.strAccountsSelected;
                                    // Names and accounts are paired by index. If the accounts list
                                    // is shorter, the indexer throws and the catch skips that
                                    // pair.
                                    for (int iName = 0; iName < strListOfUserName.Count; iName++)
                                    {
                                        try
                                        {
                                            string d = strListOfAccountsSelected[iName];
                                            string u = strListOfUserName[iName];
                                            // The entry has the shape name + text 168 + account +
                                            // text 195, the same shape built at the fallback, so
                                            // the matching loop below treats both sources alike.
                                            string sss = u + StatusMessages.GetLanguageText(168) + d + StatusMessages.GetLanguageText(195);
                                            
                                            cc_ListUsers.Add(sss);
                                        }
                                        catch { }
                                    }
                                }
                            }
                            // The fallback runs when there are fewer than 100 contacts, when the
                            // dialog was not confirmed, or when it returned no names.
                            if (cc_ListUsers.Count == 0)
                            {
                                for (int iCnt = 0; iCnt < this.contacts.Length; iCnt++)
                                {
                                    try
                                    {
                                        string sEmail = this.contacts[iCnt].EmailAddresses[0].Address;
                                        // When the first address begins, at position 0 and
                                        // ignoring case, with text 207, the second address is used
                                        // if one exists; otherwise the first is kept.
                                        if (sEmail.IndexOf(StatusMessages.GetLanguageText(207), 0, StringComparison.OrdinalIgnoreCase) == 0)
                                        {
                                            if (this.contacts[iCnt].EmailAddresses.Count > 1)
                                                sEmail = this.contacts[iCnt].EmailAddresses[1].Address;
                                        }

                                        string sTemp = sEmail;
                                        //Cleaning any extra space or alias
                                        string[] spliter = sTemp.Split(',');
                                        string sDisplayname = this.contacts[iCnt].DisplayName + StatusMessages.GetLanguageText(168) + spliter[0] + StatusMessages.GetLanguageText(195);
                                        cc_ListUsers.Add(sDisplayname);
                                    }
                                    catch { }
                                }
                            }

                            // Removing and then inserting at 1 puts the tab at position 1 whether
                            // or not it was already shown, so SelectedIndex = 1 below always
                            // selects it.
                            masterTabControl.TabPages.Remove(tabPageUserList);
                            masterTabControl.TabPages.Insert(1, tabPageUserList);
                            lblProgressStatus.Visible = false;
                            lblProgressStatus.Text = "";
                            progressStatus.Visible = false;
                            masterTabControl.SelectedIndex = 1;
                            btnMigrateUsers.Enabled = true;

                            // One row is added per objListUsers entry. Row iCnt matches entry iCnt
                            // only because code 0 emptied the grid first. Column 1 starts as text
                            // 2387 and column 2 as text 100 until a match is found.
                            for (int iCnt = 0; iCnt < objListUsers.Count; iCnt++)
                            {
                                try
                                {
                                    dgvUserList.Rows.Add();
                                    dgvUserList.Rows[iCnt].Cells[0].Value = objListUsers[iCnt];
                                    dgvUserList.Rows[iCnt].Cells[1].Value = StatusMessages.GetLanguageText(2387);
                                    dgvUserList.Rows[iCnt].Cells[2].Value = StatusMessages.GetLanguageText(100);
                                }
                                catch { }
                            }
                            // Each account string becomes a context-menu item, and its Click goes
                            // to itemClicked, which writes the item text into the chosen row.
                            System.Windows.Forms.ToolStripMenuItem m = null;
                            for (int iCnt = 0; iCnt < cc_ListUsers.Count; iCnt++)
                            {
                                try
                                {
                                    m = (System.Windows.Forms.ToolStripMenuItem)cmsTargetAccounts.Items.Add(cc_ListUsers[iCnt]);
                                    m.Click += new EventHandler(itemClicked);
                                }
                                catch { }
                            }
                            // Each source name is tested against every account, and a later match
                            // overwrites an earlier one, so the last matching account in
                            // cc_ListUsers wins. The tests run in order: a case-sensitive
                            // substring, then a case-insensitive substring, then a match on the
                            // user part only.
                            for (int iCnt = 0; iCnt < objListUsers.Count; iCnt++)
                            {
                                try
                                {
                                    string sFrom = objListUsers[iCnt];
                                    for (int iFile = 0; iFile < cc_ListUsers.Count; iFile++)
                                    {
                                        try
                                        {
                                            string sAccount = cc_ListUsers[iFile];
                                            if (sAccount.Contains(sFrom))
                                            {
                                                dgvUserList.Rows[iCnt].Cells[1].Value = sAccount;
                                            }
                                            else if (sAccount.IndexOf(sFrom, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                dgvUserList.Rows[iCnt].Cells[1].Value = sAccount;
                                            }
                                            else
                                            {//if email id is input then match just with user name
                                                int i18 = sFrom.IndexOf('@');
                                                if (i18 == -1)
                                                    i18 = sFrom.IndexOf('.');
                                                if (i18 != -1)
                                                {
                                                    string sUser = sFrom.Substring(0, i18);
                                                    if (sAccount.Contains(sUser))
                                                    {
                                                        dgvUserList.Rows[iCnt].Cells[1].Value = sAccount;
                                                    }
                                                    else if (sAccount.IndexOf(sUser, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                                    {
                                                        dgvUserList.Rows[iCnt].Cells[1].Value = sAccount;
                                                    }
                                                }
                                            }
                                        }
                                        catch { }
                                    }

                                }
                                catch { }
                            }



                        }
                        else if (iProgress == -1)
                        {
                            // Code -1 only shows text 117 and leaves the grid and tab untouched.
                            lblProgressStatus.Visible = true;
                            lblProgressStatus.Text = StatusMessages.GetLanguageText(117);
                        }
                    }
                    catch { }

                    #endregion
                }
                else
                {
                    // Invoke blocks the worker until the UI thread has run this call; the returned
                    // object is not used.
                    Delegate_UpdateFolderStatus invoke = UpdateCompletionStatus;
                    object[] args = { iProgress };
                    
                    object result = this.Invoke(invoke, args);
                }
            }
            catch { }
        }

        // Delegate fro UpdateCompletionStatus Method
        private delegate void Delegate_UpdateFolderStatus(int iProgress);


        /// <summary>
        /// Runs as two separate blocks: the first shows the bar and sets its value, the second
        /// picks the label text. Called from a worker, the first block invokes the whole method on
        /// the UI thread, and the second block then finds lblProgressStatus.InvokeRequired still
        /// true and invokes it again. The UI thread therefore runs it twice with the same code,
        /// which sets the same values both times.
        /// </summary>
        private void UpdateStatusForAccount(int iProgress)
        {
            try
            {
                if (!lblInvokeCheck.InvokeRequired)
                {
                    #region Invoke Not Required
                    progressStatus.Visible = true;
                    lblProgressStatus.Visible = true;
                    // set value property
                    if (iProgress > 0)
                    {
                        // As in UpdateCompletionStatus, a positive code outside the bar's range
                        // throws; the catch here ends only the first block, and the label block
                        // still runs.
                        progressStatus.Value = iProgress;
                    }
                    #endregion
                }
                else
                {
                    Delegate_UpdateStatusForAccount invoke = UpdateStatusForAccount;
                    object[] args = { iProgress };
                    this.Invoke(invoke, args);
                }
            }
            catch { }

            try
            {
                // lblProgressStatus is checked here instead of lblInvokeCheck; both belong to this
                // form, so they give the same answer.
                if (lblProgressStatus.InvokeRequired)
                {
                    #region Invoke Required
                    Delegate_UpdateStatusForAccount invoke = UpdateStatusForAccount;
                    object[] args = { iProgress };
                    object result = this.Invoke(invoke, args);
                    #endregion
                }
                else
                {
                    // set result
                    if (iProgress == -1)
                    {

                        lblProgressStatus.Visible = true;
                        // Code -1 shows text 127 and 0 shows text 117; code -2 matches no branch
                        // and leaves the label as it was.
                        lblProgressStatus.Text = StatusMessages.GetLanguageText(127);
                    }
                    else if (iProgress == 0)
                    {

                        lblProgressStatus.Visible = true;
                        lblProgressStatus.Text = StatusMessages.GetLanguageText(117);
                    }
                    else if (iProgress == 1)
                    {
                        lblProgressStatus.Visible = true;
                        string strStatus = "";
                        // Code 1 names the current source followed by texts 149 and 150, with no
                        // number.
                        strStatus += strCurrentSourceName + StatusMessages.GetLanguageText(149) + StatusMessages.GetLanguageText(150);
                        lblProgressStatus.Text = strStatus;
                    }
                    else if (iProgress != -2)
                    {
                        lblProgressStatus.Visible = true;
                        string strStatus = "";
                        // Any other code, including negatives below -2, shows source + text 149 +
                        // the number + text 15484. For example, 45 with strCurrentSourceName
                        // "Inbox" gives "Inbox" + text 149 + "45" + text 15484.
                        strStatus += strCurrentSourceName + StatusMessages.GetLanguageText(149) + iProgress.ToString() + StatusMessages.GetLanguageText(15484);
                        lblProgressStatus.Text = strStatus;
                    }
                }
            }
            catch { }
        }

        private delegate void Delegate_UpdateStatusForAccount(int iProgress);

        #endregion

        // delegate for checking message
        private delegate void Delegate_Message(string sHeading, bool blank);

        /// <summary>
        /// Sets or hides the status message line from any thread.
        /// </summary>
        private void UpdateDetails(string sHeading, bool blank)
        {
            try
            {
                if (!lblInvokeCheck.InvokeRequired)
                {
                    #region Invoke Not Required
                    // set heading
                    if (blank == true)
                    {
                        // When blank is true the label is only hidden; sHeading is ignored and the
                        // old text stays in the control.
                        lblStatusMessage.Visible = false;
                    }
                    else
                    {
                        lblStatusMessage.Visible = true;
                        lblStatusMessage.Text = sHeading;
                    }
                    #endregion
                }
                else
                {
                    #region invoke required
                    Delegate_Message invoke = UpdateDetails;
                    object[] args = { sHeading, blank };
                    
                    object result = this.Invoke(invoke, args);
                    #endregion
                }
            }
            catch { }
        }


        /// <summary>
        /// Follows the same two-block pattern as UpdateStatusForAccount, and so also runs twice on
        /// the UI thread when called from a worker. The first block handles -1 and -2 and the bar;
        /// the second repeats -1 and -2 and adds the label text for 0, 1 and values above 1.
        /// </summary>
        private void updateStatus(int iProgress)
        {
            try
            {
                if (!lblInvokeCheck.InvokeRequired)
                {
                    #region Update Result Status
                    if (iProgress == -1)
                    {
                        lblProgressStatus.Visible = true;
                        lblProgressStatus.Text = StatusMessages.GetLanguageText(154);
                        // Codes -1 and -2 are final states: both hide the bar and leave only the
                        // label visible.
                        progressStatus.Visible = false;
                    }
                    else if (iProgress == -2)
                    {
                        lblProgressStatus.Visible = true;
                        // For code -2 the message depends on the format: 21 gets text 155 and
                        // every other format gets text 15663.
                        if (indexSaveToFormat == 21)
                            lblProgressStatus.Text = StatusMessages.GetLanguageText(155);
                        else
                            lblProgressStatus.Text = StatusMessages.GetLanguageText(15663);
                        progressStatus.Visible = false;
                    }
                    else
                    {
                        progressStatus.Visible = true;
                        lblProgressStatus.Visible = true;
                        if (iProgress > 0)
                        {
                            // A code of 0 shows the bar without changing its value; a code below
                            // -2 also reaches this branch and shows the bar.
                            progressStatus.Value = iProgress;
                        }
                    }
                    #endregion
                    
                }
                else
                {
                    Delegate_UpdateStatus invoke = updateStatus;
                    object[] args = { iProgress };
                    
                    object result = this.Invoke(invoke, args);
                }
            }
            catch { }

            try
            {
                if (lblProgressStatus.InvokeRequired)
                {
                    Delegate_UpdateStatus invoke = updateStatus;
                    object[] args = { iProgress };
                    this.Invoke(invoke, args);
                }
                else if (iProgress == -1)
                {
                    lblProgressStatus.Visible = true;
                    lblProgressStatus.Text = StatusMessages.GetLanguageText(154);
                    progressStatus.Visible = false;
                }
                else if (iProgress == -2)
                {
                    lblProgressStatus.Visible = true;
                    if (indexSaveToFormat == 21)
                        lblProgressStatus.Text = StatusMessages.GetLanguageText(155);
                    else
                        lblProgressStatus.Text = StatusMessages.GetLanguageText(15663);
                    progressStatus.Visible = false;
                }
                else if (iProgress == 0)
                {
                    lblProgressStatus.Visible = true;
                    // Code 0 shows text 117. A code below -2 matches no branch here, so the label
                    // keeps its earlier text.
                    lblProgressStatus.Text = StatusMessages.GetLanguageText(117);
                }
                else if (iProgress == 1)
                {
                    lblProgressStatus.Visible = true;
                    string strStatus = "";
                    strStatus += StatusMessages.GetLanguageText(157) + StatusMessages.GetLanguageText(150);
                    lblProgressStatus.Text = strStatus;
                }
                else if (iProgress > 1)
                {
                    lblProgressStatus.Visible = true;
                    string strStatus = "";
                    // For example, a code of 30 gives text 157 + "30" + text 213; code 1 gives
                    // text 157 + text 150 with no number.
                    strStatus += StatusMessages.GetLanguageText(157) + iProgress.ToString() + StatusMessages.GetLanguageText(213);
                    lblProgressStatus.Text = strStatus;
                }
            }
            catch { }
        }

        // Delegate For updateStatus Method
        private delegate void Delegate_UpdateStatus(int iProgress);

        // Sets the licenses for the mail and PDF libraries
        private void SetLicense()
        {
            // Each library's license is set inside its own try, so a failure for the mail library
            // does not stop the PDF library from being licensed.
            try
            {
                string codeLicense = "ASPOSE_LICENSE_BASE64_PLACEHOLDER";
                // The string is decoded from Base64 to bytes and read as UTF-8 text. That text is
                // encoded back to UTF-8 bytes and wrapped in a MemoryStream, because SetLicense
                // reads the license from a stream.
                byte[] licenseBytes = Convert.FromBase64String(codeLicense);
                string licenseText = Encoding.UTF8.GetString(licenseBytes);
                MemoryStream licenseStream = new MemoryStream(Encoding.UTF8.GetBytes(licenseText));
                new Aspose.Email.License().SetLicense(licenseStream);
            }
            catch { }

            try
            {
                string codeLicense = "ASPOSE_LICENSE_BASE64_PLACEHOLDER";
                byte[] licenseBytes = Convert.FromBase64String(codeLicense);
                string licenseText = Encoding.UTF8.GetString(licenseBytes);
                MemoryStream licenseStream = new MemoryStream(Encoding.UTF8.GetBytes(licenseText));
                new Aspose.Pdf.License().SetLicense(licenseStream);
            }
            catch { }

            // strLicenseText is set whether or not either license call succeeded.
            strLicenseText = StatusMessages.GetLanguageText(18544);
        }

        /// <summary>
        /// Writes an account name into the destination box, marshalling to the UI thread when
        /// needed.
        /// </summary>
        private void UpdateAccountName(string strAccount)
        {
            try
            {
                if (!lblInvokeCheck.InvokeRequired)
                {
                    #region Invoke Not Required
                    txtDestination.Text = strAccount;
                    #endregion
                }
                else
                {
                    Delegate_UpdateAccountName invoke = UpdateAccountName;
                    object[] args = { strAccount };
                    
                    object result = this.Invoke(invoke, args);
                }
            }
            catch { }
        }

        // delegate for UpdateAccountName method
        private delegate void Delegate_UpdateAccountName(string strAccount);

        // Cancel Thread for Account Information collection And Changes Control Status
        private void UpdateUIValues()
        {
            // Returns the form to its idle state after a job ends or fails to start. Setting
            // jobThread to null only drops the reference and does not stop the thread.
            try
            {
                if (!lblInvokeCheck.InvokeRequired)
                {
                    blnAttachmentSaved = false;
                    jobThread = null;
                    btnStart.Enabled = true;
                    progressStatus.Visible = false;
                    lblProgressStatus.Visible = false;
                    btnStart.Text = StatusMessages.GetLanguageText(110);
                    m_bStop = false;

                    // enable controls
                    comboSavetoFormat.Enabled = true;

                    // Formats 0, 5, 12, 17, 18 and 21 hide the filename convention picker; every
                    // other format shows and enables it.
                    bool hideVersionSelection = indexSaveToFormat == 0 || indexSaveToFormat == 5 || indexSaveToFormat == 12 || indexSaveToFormat == 17 || indexSaveToFormat == 18 || indexSaveToFormat == 21;
                    if (hideVersionSelection)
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
                    // For formats 22 and 23 with mapping checked, the start button shows text 167
                    // instead of text 110.
                    if (indexSaveToFormat == 22 || indexSaveToFormat == 23)
                    {
                        if (chkUseMapping.Checked == true)
                        {
                            btnStart.Text = StatusMessages.GetLanguageText(167);
                        }
                       
                    }
                    // For formats 13, 14, 15 and 22 to 25, Client is disposed and cleared.
                    // Exceptions from Dispose, including a null Client, are swallowed, so Client
                    // ends up null either way. These formats also hide the filename convention
                    // picker that may have just been shown, swap the destination path controls for
                    // the setting fields, and show setting two for every format here except 22.
                    if (indexSaveToFormat == 13 || indexSaveToFormat == 14 || indexSaveToFormat == 15 || indexSaveToFormat == 22 || indexSaveToFormat == 23 || indexSaveToFormat == 24 || indexSaveToFormat == 25)
                    {
                        try
                        {
                            Client.Dispose();
                        }
                        catch { }
                        Client = null;
                        head_title = "";
                        comboFilenameConvention.Visible = false;
                        lblFilenameConvention.Visible = false;
                        lblDestinationPath.Visible = false;
                        txtDestination.Visible = false;
                        btnBrowseDestination.Visible = false;
                        lblSettingOne.Visible = true;
                        txtSettingOne.Visible = true;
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
                        txtSettingOne.Enabled = true;
                        txtSettingTwo.Enabled = true;
                        txtSettingThree.Enabled = true;
                        txtSettingFour.Enabled = true;
                    }
                    // reset iButton Pressed
                    this.iButtonPressed = 0;
                    this.iSecondButtonPressed = 0;

                    // show option to change migration type
                    MBOXToNotesRadio.Enabled = true;
                    MBOXToOtherFormatRadio.Enabled = true;
                    rbttnMultipleMbox.Enabled = true;
                    txtDestination.Enabled = true;
                    btnBrowseDestination.Enabled = true;
                    // The destination box is emptied and blnRootFolderPrefixed cleared, so nothing
                    // from the last run carries into the next one.
                    txtDestination.Text = string.Empty;
                    blnRootFolderPrefixed = false;
                }
                else
                {
                    // Invoke with no arguments matches the parameterless delegate and blocks until
                    // the reset is done.
                    Delegate_UIValues invoke = UpdateUIValues;
                    
                    object result = this.Invoke(invoke);
                }
            }
            catch { }
        }

        // delegate for UpdateUIValues method
        private delegate void Delegate_UIValues();

        /// <summary>
        /// Context-menu handler that writes the clicked item's text into column 1 of the grid row
        /// whose index is stored in cmsTargetAccounts.Tag.
        /// </summary>
        private void itemClicked(object sender, EventArgs e)
        {
            // Senders that are not ToolStripItems are ignored.
            if (!(sender is ToolStripItem))
                return;

            ToolStripItem menuItem = (ToolStripItem)sender;
            // An item whose text equals text 154 clears the row's target instead of setting it.
            // The casts need Tag to hold a boxed int row index; any other value throws, and this
            // handler has no catch.
            if (menuItem.Text == StatusMessages.GetLanguageText(154))
            {
                dgvUserList.Rows[(int)cmsTargetAccounts.Tag].Cells[1].Value = "";
            }
            else
                dgvUserList.Rows[(int)cmsTargetAccounts.Tag].Cells[1].Value = menuItem.Text;
        }

        // Starts the thread that collects the account information
        private void StartAccountThread()
        {
            // Creates the worker thread on ListServerMailboxes and, on the UI thread, switches the
            // controls to their running state before starting it.
            try
            {
                if (!lblInvokeCheck.InvokeRequired)
                {
                    // The start button stays enabled, and its text becomes text 2209 while the
                    // worker runs.
                    btnStart.Enabled = true;
                    jobThread = new Thread(new ThreadStart(ListServerMailboxes));
                    // The thread was just created with new, so this check always passes.
                    if (jobThread != null)
                    {
                        btnStart.Text = StatusMessages.GetLanguageText(2209);
                        btnBrowseDestination.Enabled = false;
                        txtSettingOne.Enabled = false;
                        txtSettingTwo.Enabled = false;
                    }
                    // Start is called after the controls are locked, so the worker never runs
                    // while the browse button and setting fields are still editable.
                    jobThread.Start();
                }
                else
                {
                    Delegate_StartAccountThread invoke = StartAccountThread;

                    object result = this.Invoke(invoke);
                }
            }
            catch
            {
                // If creating or starting the thread throws, UpdateUIValues restores the idle
                // controls and clears jobThread.
                UpdateUIValues();
            }
        }

        // delegate for StartAccountThread method
        private delegate void Delegate_StartAccountThread();
    }
}
