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
            try
            {
                if (!c1768c98edfd6d8af45a519c7a659756f.InvokeRequired)
                {
                    #region  Invoke Not Required

                    cf0f5207e0b476f020c254070a13f69b1.Visible = true;
                    c4987788c8f71737297267827b23ab46d.Visible = true;

                    // set value property
                    if (iProgress > 0)
                    {
                        cf0f5207e0b476f020c254070a13f69b1.Value = iProgress;
                    }

                    try
                    {
                        // set stage
                        if (iProgress == 0)
                        {
                            c4987788c8f71737297267827b23ab46d.Visible = true;
                            c4987788c8f71737297267827b23ab46d.Text = StatusMessages.GetLanguageText(107);
                            c6e866c2b624e7c2a8426e17ffa906a62.Enabled = false;
                            cc708434559cfe8a55088fb6c59fde81d.Rows.Clear();
                            cf63c55724da17ea3ef8aa12aa86f8723.Clear();
                            c28d68a10c84945c4d818c7a4aaec2bd8.Items.Clear();
                            if (c192ef7615cade44c63f94acff421d49f == 22)
                            {
                                cc708434559cfe8a55088fb6c59fde81d.Columns[1].HeaderText = StatusMessages.GetLanguageText(152);
                            }
                            else if (c192ef7615cade44c63f94acff421d49f == 23)
                            {
                                cc708434559cfe8a55088fb6c59fde81d.Columns[1].HeaderText = StatusMessages.GetLanguageText(153);
                            }
                        }
                        else if (iProgress == 1)//Completed
                        {
                            List<string> strListOfAccountsSelected = new List<string>();
                            List<string> strListOfUserName = new List<string>();
                            if (this.c0995a6ecf0babe484d8f92c209584928.Length >= 100)
                            {
                                SearchMails objSearchDlg = new SearchMails(this.c0995a6ecf0babe484d8f92c209584928, c192ef7615cade44c63f94acff421d49f);
                                try
                                {
                                    objSearchDlg.strMessageBoxCaption = c2c3487df09b0b9aea3e2a263b8ecc23c;
                                    objSearchDlg.iListViewSelectedIndex = c192ef7615cade44c63f94acff421d49f;

                                }
                                catch { }

                                DialogResult dlgres = objSearchDlg.ShowDialog();
                                if (objSearchDlg.iButtonPressed == 2)
                                {
                                    strListOfUserName = objSearchDlg.strUserName;
                                    strListOfAccountsSelected = objSearchDlg.strAccountsSelected;
                                    for (int iName = 0; iName < strListOfUserName.Count; iName++)
                                    {
                                        try
                                        {
                                            string d = strListOfAccountsSelected[iName];
                                            string u = strListOfUserName[iName];
                                            string sss = u + StatusMessages.GetLanguageText(168) + d + StatusMessages.GetLanguageText(195);
                                            
                                            cf63c55724da17ea3ef8aa12aa86f8723.Add(sss);
                                        }
                                        catch { }
                                    }
                                }
                            }
                            if (cf63c55724da17ea3ef8aa12aa86f8723.Count == 0)
                            {
                                for (int iCnt = 0; iCnt < this.c0995a6ecf0babe484d8f92c209584928.Length; iCnt++)
                                {
                                    try
                                    {
                                        string sEmail = ((MailAddress)(this.c0995a6ecf0babe484d8f92c209584928[iCnt].EmailAddresses[0])).Address;
                                        if (sEmail.IndexOf(StatusMessages.GetLanguageText(207), 0, StringComparison.OrdinalIgnoreCase) == 0)
                                        {
                                            if (this.c0995a6ecf0babe484d8f92c209584928[iCnt].EmailAddresses.Count > 1)
                                                sEmail = ((MailAddress)(this.c0995a6ecf0babe484d8f92c209584928[iCnt].EmailAddresses[1])).Address;
                                        }

                                        string sTemp = sEmail;
                                        //Cleaning any extra space or alias
                                        string[] spliter = sTemp.Split(',');
                                        string sDisplayname = this.c0995a6ecf0babe484d8f92c209584928[iCnt].DisplayName + StatusMessages.GetLanguageText(168) + spliter[0] + StatusMessages.GetLanguageText(195);
                                        cf63c55724da17ea3ef8aa12aa86f8723.Add(sDisplayname);
                                    }
                                    catch { }
                                }
                            }

                            c0840f1b9feeab8615c938c1b9d61c5ef.TabPages.Remove(c0419d9f55528c50857a92462a83b0848);
                            c0840f1b9feeab8615c938c1b9d61c5ef.TabPages.Insert(1, c0419d9f55528c50857a92462a83b0848);
                            c4987788c8f71737297267827b23ab46d.Visible = false;
                            c4987788c8f71737297267827b23ab46d.Text = "";
                            cf0f5207e0b476f020c254070a13f69b1.Visible = false;
                            c0840f1b9feeab8615c938c1b9d61c5ef.SelectedIndex = 1;
                            c6e866c2b624e7c2a8426e17ffa906a62.Enabled = true;

                            for (int iCnt = 0; iCnt < c6a778799674771cfe4a35357668470f7.Count; iCnt++)
                            {
                                try
                                {
                                    cc708434559cfe8a55088fb6c59fde81d.Rows.Add();
                                    cc708434559cfe8a55088fb6c59fde81d.Rows[iCnt].Cells[0].Value = c6a778799674771cfe4a35357668470f7[iCnt];
                                    cc708434559cfe8a55088fb6c59fde81d.Rows[iCnt].Cells[1].Value = StatusMessages.GetLanguageText(2387);
                                    cc708434559cfe8a55088fb6c59fde81d.Rows[iCnt].Cells[2].Value = StatusMessages.GetLanguageText(100);
                                }
                                catch { }
                            }
                            System.Windows.Forms.ToolStripMenuItem m = null;
                            for (int iCnt = 0; iCnt < cf63c55724da17ea3ef8aa12aa86f8723.Count; iCnt++)
                            {
                                try
                                {
                                    m = (System.Windows.Forms.ToolStripMenuItem)c28d68a10c84945c4d818c7a4aaec2bd8.Items.Add(cf63c55724da17ea3ef8aa12aa86f8723[iCnt]);
                                    m.Click += new EventHandler(itemClicked);
                                }
                                catch { }
                            }
                            for (int iCnt = 0; iCnt < c6a778799674771cfe4a35357668470f7.Count; iCnt++)
                            {
                                try
                                {
                                    string sFrom = c6a778799674771cfe4a35357668470f7[iCnt];
                                    for (int iFile = 0; iFile < cf63c55724da17ea3ef8aa12aa86f8723.Count; iFile++)
                                    {
                                        try
                                        {
                                            string sAccount = cf63c55724da17ea3ef8aa12aa86f8723[iFile];
                                            if (sAccount.Contains(sFrom))
                                            {
                                                cc708434559cfe8a55088fb6c59fde81d.Rows[iCnt].Cells[1].Value = sAccount;
                                            }
                                            else if (sAccount.IndexOf(sFrom, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                cc708434559cfe8a55088fb6c59fde81d.Rows[iCnt].Cells[1].Value = sAccount;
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
                                                        cc708434559cfe8a55088fb6c59fde81d.Rows[iCnt].Cells[1].Value = sAccount;
                                                    }
                                                    else if (sAccount.IndexOf(sUser, 0, StringComparison.OrdinalIgnoreCase) != -1)
                                                    {
                                                        cc708434559cfe8a55088fb6c59fde81d.Rows[iCnt].Cells[1].Value = sAccount;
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
                            c4987788c8f71737297267827b23ab46d.Visible = true;
                            c4987788c8f71737297267827b23ab46d.Text = StatusMessages.GetLanguageText(117);
                        }
                    }
                    catch { }

                    #endregion
                }
                else
                {
                    Delegate_UpdateFolderStatus invoke = UpdateCompletionStatus;
                    object[] args = { iProgress };
                    
                    object result = this.Invoke(invoke, args);
                }
            }
            catch { }
        }

        // Delegate fro UpdateCompletionStatus Method
        private delegate void Delegate_UpdateFolderStatus(int iProgress);


        private void UpdateStatusForAccount(int iProgress)
        {
            try
            {
                if (!c1768c98edfd6d8af45a519c7a659756f.InvokeRequired)
                {
                    #region Invoke Not Required
                    cf0f5207e0b476f020c254070a13f69b1.Visible = true;
                    c4987788c8f71737297267827b23ab46d.Visible = true;
                    // set value property
                    if (iProgress > 0)
                    {
                        cf0f5207e0b476f020c254070a13f69b1.Value = iProgress;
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
                if (c4987788c8f71737297267827b23ab46d.InvokeRequired)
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

                        c4987788c8f71737297267827b23ab46d.Visible = true;
                        c4987788c8f71737297267827b23ab46d.Text = StatusMessages.GetLanguageText(127);
                    }
                    else if (iProgress == 0)
                    {

                        c4987788c8f71737297267827b23ab46d.Visible = true;
                        c4987788c8f71737297267827b23ab46d.Text = StatusMessages.GetLanguageText(117);
                    }
                    else if (iProgress == 1)
                    {
                        c4987788c8f71737297267827b23ab46d.Visible = true;
                        string strStatus = "";
                        strStatus += caf6603d17970444e5aae941ed7444d8a + StatusMessages.GetLanguageText(149) + StatusMessages.GetLanguageText(150);
                        c4987788c8f71737297267827b23ab46d.Text = strStatus;
                    }
                    else if (iProgress != -2)
                    {
                        c4987788c8f71737297267827b23ab46d.Visible = true;
                        string strStatus = "";
                        strStatus += caf6603d17970444e5aae941ed7444d8a + StatusMessages.GetLanguageText(149) + iProgress.ToString() + StatusMessages.GetLanguageText(15484);
                        c4987788c8f71737297267827b23ab46d.Text = strStatus;
                    }
                }
            }
            catch { }
        }

        private delegate void Delegate_UpdateStatusForAccount(int iProgress);

        #endregion

        // delegate for checking message
        private delegate void Delegate_Message(string sHeading, bool blank);

        private void GetMessageText(string sHeading, bool blank)
        {
            try
            {
                if (!c1768c98edfd6d8af45a519c7a659756f.InvokeRequired)
                {
                    #region Invoke Not Required
                    // set heading
                    if (blank == true)
                    {
                        c747cc8e6134af7b254b79f0b5e9fc382.Visible = false;
                    }
                    else
                    {
                        c747cc8e6134af7b254b79f0b5e9fc382.Visible = true;
                        c747cc8e6134af7b254b79f0b5e9fc382.Text = sHeading;
                    }
                    #endregion
                }
                else
                {
                    #region invoke required
                    Delegate_Message invoke = GetMessageText;
                    object[] args = { sHeading, blank };
                    
                    object result = this.Invoke(invoke, args);
                    #endregion
                }
            }
            catch { }
        }


        private void UpdateImapStatus(int iProgress)
        {
            try
            {
                if (!c1768c98edfd6d8af45a519c7a659756f.InvokeRequired)
                {
                    #region Update Result Status
                    if (iProgress == -1)
                    {
                        c4987788c8f71737297267827b23ab46d.Visible = true;
                        c4987788c8f71737297267827b23ab46d.Text = StatusMessages.GetLanguageText(154);
                        cf0f5207e0b476f020c254070a13f69b1.Visible = false;
                    }
                    else if (iProgress == -2)
                    {
                        c4987788c8f71737297267827b23ab46d.Visible = true;
                        if (c192ef7615cade44c63f94acff421d49f == 21)
                            c4987788c8f71737297267827b23ab46d.Text = StatusMessages.GetLanguageText(155);
                        else
                            c4987788c8f71737297267827b23ab46d.Text = StatusMessages.GetLanguageText(15663);
                        cf0f5207e0b476f020c254070a13f69b1.Visible = false;
                    }
                    else
                    {
                        cf0f5207e0b476f020c254070a13f69b1.Visible = true;
                        c4987788c8f71737297267827b23ab46d.Visible = true;
                        if (iProgress > 0)
                        {
                            cf0f5207e0b476f020c254070a13f69b1.Value = iProgress;
                        }
                    }
                    #endregion
                    
                }
                else
                {
                    Delegate_UpdateImapStatus invoke = UpdateImapStatus;
                    object[] args = { iProgress };
                    
                    object result = this.Invoke(invoke, args);
                }
            }
            catch { }

            try
            {
                if (c4987788c8f71737297267827b23ab46d.InvokeRequired)
                {
                    Delegate_UpdateImapStatus invoke = UpdateImapStatus;
                    object[] args = { iProgress };
                    this.Invoke(invoke, args);
                }
                else if (iProgress == -1)
                {
                    c4987788c8f71737297267827b23ab46d.Visible = true;
                    c4987788c8f71737297267827b23ab46d.Text = StatusMessages.GetLanguageText(154);
                    cf0f5207e0b476f020c254070a13f69b1.Visible = false;
                }
                else if (iProgress == -2)
                {
                    c4987788c8f71737297267827b23ab46d.Visible = true;
                    if (c192ef7615cade44c63f94acff421d49f == 21)
                        c4987788c8f71737297267827b23ab46d.Text = StatusMessages.GetLanguageText(155);
                    else
                        c4987788c8f71737297267827b23ab46d.Text = StatusMessages.GetLanguageText(15663);
                    cf0f5207e0b476f020c254070a13f69b1.Visible = false;
                }
                else if (iProgress == 0)
                {
                    c4987788c8f71737297267827b23ab46d.Visible = true;
                    c4987788c8f71737297267827b23ab46d.Text = StatusMessages.GetLanguageText(117);
                }
                else if (iProgress == 1)
                {
                    c4987788c8f71737297267827b23ab46d.Visible = true;
                    string strStatus = "";
                    strStatus += StatusMessages.GetLanguageText(157) + StatusMessages.GetLanguageText(150);
                    c4987788c8f71737297267827b23ab46d.Text = strStatus;
                }
                else if (iProgress > 1)
                {
                    c4987788c8f71737297267827b23ab46d.Visible = true;
                    string strStatus = "";
                    strStatus += StatusMessages.GetLanguageText(157) + iProgress.ToString() + StatusMessages.GetLanguageText(213);
                    c4987788c8f71737297267827b23ab46d.Text = strStatus;
                }
            }
            catch { }
        }

        // Delegate For UpdateImapStatus Method
        private delegate void Delegate_UpdateImapStatus(int iProgress);

        // Sets the licenses for the mail and PDF libraries
        private void SetLicense()
        {
            try
            {
                string codeLicense = "ASPOSE_LICENSE_BASE64_PLACEHOLDER";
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

            c07e3ad700da52c3850c68c8f396269ec = StatusMessages.GetLanguageText(18544);
        }

        private void UpdateAccountName(string strAccount)
        {
            try
            {
                if (!c1768c98edfd6d8af45a519c7a659756f.InvokeRequired)
                {
                    #region Invoke Not Required
                    cec068ee4144c98c0c936201513db560e.Text = strAccount;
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
            try
            {
                if (!c1768c98edfd6d8af45a519c7a659756f.InvokeRequired)
                {
                    c7b7bd28f123967982c5888c64cca8539 = false;
                    cd149fdda0fbfd8c0baee679e350b2366 = null;
                    c1df3a25d29050e765e7224535faa22ae.Enabled = true;
                    cf0f5207e0b476f020c254070a13f69b1.Visible = false;
                    c4987788c8f71737297267827b23ab46d.Visible = false;
                    c1df3a25d29050e765e7224535faa22ae.Text = StatusMessages.GetLanguageText(110);
                    c3b6210d1de3a788c00d83268bb3fdb38 = false;

                    // enable controls
                    cbfbaef5267eaabdb9ab5b4f36b4a2876.Enabled = true;

                    bool hideVersionSelection = c192ef7615cade44c63f94acff421d49f == 0 || c192ef7615cade44c63f94acff421d49f == 5 || c192ef7615cade44c63f94acff421d49f == 12 || c192ef7615cade44c63f94acff421d49f == 17 || c192ef7615cade44c63f94acff421d49f == 18 || c192ef7615cade44c63f94acff421d49f == 21;
                    if (hideVersionSelection)
                    {
                        c3a94470e82822d21ff8cc625c02280c1.Enabled = false;
                        c3a94470e82822d21ff8cc625c02280c1.Visible = false;

                        c1d5012b2f224cb17859423ec81e0ccb9.Visible = false;

                    }
                    else
                    {
                        c3a94470e82822d21ff8cc625c02280c1.Enabled = true;
                        c3a94470e82822d21ff8cc625c02280c1.Visible = true;
                        c1d5012b2f224cb17859423ec81e0ccb9.Visible = true;
                    }
                    if (c192ef7615cade44c63f94acff421d49f == 22 || c192ef7615cade44c63f94acff421d49f == 23)
                    {
                        if (cfa833f961700e1f986db54adfdbef035.Checked == true)
                        {
                            c1df3a25d29050e765e7224535faa22ae.Text = StatusMessages.GetLanguageText(167);
                        }
                       
                    }
                    if (c192ef7615cade44c63f94acff421d49f == 13 || c192ef7615cade44c63f94acff421d49f == 14 || c192ef7615cade44c63f94acff421d49f == 15 || c192ef7615cade44c63f94acff421d49f == 22 || c192ef7615cade44c63f94acff421d49f == 23 || c192ef7615cade44c63f94acff421d49f == 24 || c192ef7615cade44c63f94acff421d49f == 25)
                    {
                        try
                        {
                            ((IDisposable)Client).Dispose();
                        }
                        catch { }
                        Client = null;
                        c12da34dacfbcc8cd782ca967b7c8bc39 = "";
                        c3a94470e82822d21ff8cc625c02280c1.Visible = false;
                        c1d5012b2f224cb17859423ec81e0ccb9.Visible = false;
                        cb2efb21c9e375312395ba9a35dcccfee.Visible = false;
                        cec068ee4144c98c0c936201513db560e.Visible = false;
                        cbd41f2be51f94a59785e9a691c11366d.Visible = false;
                        cfd4ae61c7e41d9490578b623733fb13d.Visible = true;
                        c538c878118ac42a40cee093a9202adce.Visible = true;
                        if (c192ef7615cade44c63f94acff421d49f == 22)
                        {
                            c07ab790f18539d1b4b38745fd28fce15.Visible = false;
                            c88981b12206bb032b6f29ab0315fb9a2.Visible = false;
                        }
                        else
                        {
                            c07ab790f18539d1b4b38745fd28fce15.Visible = true;
                            c88981b12206bb032b6f29ab0315fb9a2.Visible = true;
                        }
                        c538c878118ac42a40cee093a9202adce.Enabled = true;
                        c88981b12206bb032b6f29ab0315fb9a2.Enabled = true;
                        c538c878118ac42a40cee093a9202adce.Enabled = true;
                        c88981b12206bb032b6f29ab0315fb9a2.Enabled = true;
                        c4763bc4a501b7b5dd9714e556657eef2.Enabled = true;
                        c2e26853f2b0b8dcf95ebc651ee7d841a.Enabled = true;
                    }
                    // reset iButton Pressed
                    this.cb51497fba563fef526206330648c78c3 = 0;
                    this.ccab8c185a5c69e713566552d571d556c = 0;

                    // show option to change migration type
                    c1e70ba8e0058a64f1267610e7e98f0ac.Enabled = true;
                    cca30edee7d2dcd7b3bd5a7514bc65157.Enabled = true;
                    c78091c5f20843c71c20167749dcb3f0f.Enabled = true;
                    cec068ee4144c98c0c936201513db560e.Enabled = true;
                    cbd41f2be51f94a59785e9a691c11366d.Enabled = true;
                    cec068ee4144c98c0c936201513db560e.Text = string.Empty;
                    c91f1a53760e3ae21a6e72a4da33e83db = false;
                }
                else
                {
                    Delegate_UIValues invoke = UpdateUIValues;
                    
                    object result = this.Invoke(invoke);
                }
            }
            catch { }
        }

        // delegate for UpdateUIValues method
        private delegate void Delegate_UIValues();

        private void itemClicked(object sender, EventArgs e)
        {
            if (!(sender is ToolStripItem))
                return;

            ToolStripItem menuItem = (ToolStripItem)sender;
            if (menuItem.Text == StatusMessages.GetLanguageText(154))
            {
                cc708434559cfe8a55088fb6c59fde81d.Rows[(int)c28d68a10c84945c4d818c7a4aaec2bd8.Tag].Cells[1].Value = "";
            }
            else
                cc708434559cfe8a55088fb6c59fde81d.Rows[(int)c28d68a10c84945c4d818c7a4aaec2bd8.Tag].Cells[1].Value = menuItem.Text;
        }

        // Starts the thread that collects the account information
        private void StartAccountThread()
        {
            try
            {
                if (!c1768c98edfd6d8af45a519c7a659756f.InvokeRequired)
                {
                    c1df3a25d29050e765e7224535faa22ae.Enabled = true;
                    cd149fdda0fbfd8c0baee679e350b2366 = new Thread(new ThreadStart(cc2f9ac077f984816025b1b6b917e8665));
                    if (cd149fdda0fbfd8c0baee679e350b2366 != null)
                    {
                        c1df3a25d29050e765e7224535faa22ae.Text = StatusMessages.GetLanguageText(2209);
                        cbd41f2be51f94a59785e9a691c11366d.Enabled = false;
                        c538c878118ac42a40cee093a9202adce.Enabled = false;
                        c88981b12206bb032b6f29ab0315fb9a2.Enabled = false;
                    }
                    cd149fdda0fbfd8c0baee679e350b2366.Start();
                }
                else
                {
                    Delegate_StartAccountThread invoke = StartAccountThread;

                    object result = this.Invoke(invoke);
                }
            }
            catch
            {
                UpdateUIValues();
            }
        }

        // delegate for StartAccountThread method
        private delegate void Delegate_StartAccountThread();
    }
}
