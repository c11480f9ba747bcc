/*
 * Checks that the wizard's destination settings can reach a server and, when they do, starts the
 * migration on a new thread. OAUTHOption picks a check by indexSaveToFormat. ExchangeServerOption
 * builds an Aspose EWS client from the setting boxes, IMAPOption logs in once with Chilkat IMAP,
 * and GmailOption logs in with an Aspose ImapClient and creates the destination folder if it is
 * missing. A passing check leaves its client, host, port or credentials in form fields. Unless
 * ExchangeServerOption stops after fetching mailboxes for mapping, it then calls a start method
 * that moves to the UI thread, locks the inputs and launches jobThread. Failures show a message
 * box, and most then call UpdateUIValues.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Threading;
using System.Windows.Forms;

using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Clients.Imap;

namespace MBOXConverterWizard
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Checks an EWS connection built from the three setting boxes. Box one holds the account
        /// as domain plus user name, box two is passed as the password, and box three is placed
        /// inside a URL made from two table strings. On success it either fetches the mailbox list
        /// for mapping and records status 1, or hands off to checktoConnect to start
        /// MigrateToExchange. Failures show a message and restore the UI through UpdateUIValues.
        /// </summary>
        public void ExchangeServerOption()
        {
            try
            {
                // Trimmed text is compared, so a box holding only spaces counts as empty, while
                // the untrimmed text is what gets used later.
                if (txtSettingOne.Text.Trim() == string.Empty || txtSettingTwo.Text.Trim() == string.Empty || txtSettingThree.Text.Trim() == string.Empty)
                {
                    string strMsg = Strings.GetString(18617);
                    MessageBoxButtons btMessageBox = MessageBoxButtons.OK;
                    DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(strMsg, m_MesgBoxCaption, btMessageBox, MessageBoxIcon.Exclamation);

                    this.UpdateUIValues();
                    return;
                }

                try
                {
                    // Status is set before connecting: 0 when mapping is on, -1 otherwise. A
                    // successful mailbox fetch below moves it to 1.
                    if (chkUseMapping.Checked == true)
                        UpdateCompletionStatus(0);
                    else
                        UpdateCompletionStatus(-1);

                    // The current SecurityProtocol flags are read as an int. Zero is SystemDefault
                    // and is left alone. Any other setting is replaced by TLS 1.2 alone, so other
                    // protocol flags set earlier in the process are dropped.
                    int tlsRetryCount = (int)System.Net.ServicePointManager.SecurityProtocol;
                    if (tlsRetryCount != 0)
                    {
                        ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12; //enum 세팅

                    }


                    // The URL is the third setting placed between two table strings, used as typed
                    // without trimming.
                    var url = Strings.GetString(18755) + txtSettingThree.Text + Strings.GetString(18772);
                    // The account text is split at the first occurrence of one separator string,
                    // or of a second one if the first is absent. Text before the match becomes the
                    // domain, and Substring(charIndex + 1) skips one character. For an
                    // eleven-character entry with the match at index 4, the domain is characters 0
                    // to 3 and the user name characters 5 to 10. With no match, the whole entry is
                    // the user name and the domain stays empty.
                    int charIndex = txtSettingOne.Text.IndexOf(Strings.GetString(2353));

                    if (charIndex == -1)
                    {
                        charIndex = txtSettingOne.Text.IndexOf(Strings.GetString(18809));
                    }

                    string username = string.Empty;
                    string domain = string.Empty;
                    if (charIndex != -1)
                    {
                        domain = txtSettingOne.Text.Substring(0, charIndex);
                        username = txtSettingOne.Text.Substring(charIndex + 1);
                    }
                    else
                    {
                        username = txtSettingOne.Text;
                    }

                    try
                    {
                        domain = domain.Trim();
                        username = username.Trim();
                    }
                    catch { }

                    // The client gets the URL, the split user name, the untrimmed password and a
                    // domain that may be empty.
                    Client = EWSClient.GetEWSClient(url, username, txtSettingTwo.Text, domain);

                    // Folder paths for this client are written with '/' between levels.
                    Client.UseSlashAsFolderSeparator = true;
                    // If GetMailboxInfo or any later call in this block throws, the catch below
                    // shows the connection message and returns without starting a thread.
                    destMailboxInfo = Client.GetMailboxInfo();
                    if (Client == null)
                    {
                        string strMsg = Strings.GetString(18812);
                        MessageBoxButtons btMessageBox = MessageBoxButtons.OK;
                        DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(strMsg, m_MesgBoxCaption, btMessageBox, MessageBoxIcon.Exclamation);

                        this.UpdateUIValues();
                        return;
                    }

                    // The login mailbox info is the same object as the destination info: the
                    // account that logs in is also the target.
                    loginMailboxInfo = destMailboxInfo;
                    // With mapping on, a successful GetMailboxes stores the list in contacts and
                    // returns at status 1 without starting the migration thread. If GetMailboxes
                    // throws, the error is swallowed and control falls through to checktoConnect,
                    // and blnMailboxesFetched is not set on that path.
                    if (chkUseMapping.Checked == true)
                    {
                        try
                        {
                            contacts = Client.GetMailboxes();
                            blnMailboxesFetched = true;
                            UpdateCompletionStatus(1);
                            return;
                        }
                        catch { }
                    }
                    else
                        blnMailboxesFetched = false;



                }
                catch (Exception)
                {
                    // Any exception from building the client or from the calls after it ends the
                    // check here with the connection message.
                    string strMsg = Strings.GetString(18812);
                    MessageBoxButtons btMessageBox = MessageBoxButtons.OK;
                    DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(strMsg, m_MesgBoxCaption, btMessageBox, MessageBoxIcon.Exclamation);


                    this.UpdateUIValues();
                    return;
                }

                // Reached when mapping is off, or when the mailbox fetch for mapping threw.
                this.checktoConnect(); return;

            }
            catch (Exception)
            {
                // Catches anything thrown outside the inner block and shows a general error
                // message instead of the connection one.
                string strMsg = Strings.GetString(18929);
                MessageBoxButtons btMessageBox = MessageBoxButtons.OK;
                DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(strMsg, m_MesgBoxCaption, btMessageBox, MessageBoxIcon.Exclamation);


                this.UpdateUIValues();
            }
        }

        /// <summary>
        /// Starts MigrateToExchange on a new thread from the UI thread, because the same step
        /// changes controls. Called from another thread, it re-invokes itself through the CommitDie
        /// delegate, and Invoke blocks until that UI-thread call returns. jobThread stays set after
        /// the start, and MainWindow_FormClosing uses its non-null value to refuse closing.
        /// </summary>
        private void checktoConnect()
        {
            try
            {
                if (!lblInvokeCheck.InvokeRequired)
                {

                    btnStart.Enabled = true;

                    jobThread = new Thread(new ThreadStart(MigrateToExchange));
                    if (this.jobThread != null)
                    {
                        btnStart.Text = Strings.GetString(2209);

                        // Destination browsing and the three setting boxes are disabled, so their
                        // values cannot be edited while the thread runs.
                        btnBrowseDestination.Enabled = false;


                        txtSettingOne.Enabled = false;


                        txtSettingTwo.Enabled = false;
                        txtSettingThree.Enabled = false;
                    }
                    // Start comes after the control changes, so the thread begins with the form
                    // already locked.
                    this.jobThread.Start();
                    return;
                }
                CommitDie d = new CommitDie(checktoConnect);
                base.Invoke(d, new object[0]);
            }
            catch
            {
                // If thread creation, the control updates or the Invoke call throw, UpdateUIValues
                // restores the UI.
                this.UpdateUIValues();


            }
        }

        /// <summary>
        /// Uses a Chilkat IMAP session only to test the host, port and credentials: it connects
        /// with SSL, logs in and disconnects at once. On success the values stay in sTargetHost,
        /// iTargetPort, sUsername and sPassword, and changetoBeginImap starts DoMigrationIMAP.
        /// </summary>
        public void IMAPOption()
        {
            try
            {
                if (txtSettingOne.Text.Trim() == string.Empty || txtSettingTwo.Text.Trim() == string.Empty)
                {
                    string strMsg = string.Empty;
                    // The empty-field message depends on indexSaveToFormat. A value other than 13,
                    // 24, 14 or 25 leaves the message empty.
                    if (indexSaveToFormat == 13)
                        strMsg = Strings.GetString(19002);
                    else if (indexSaveToFormat == 24)
                        strMsg = Strings.GetString(19097);
                    else if (indexSaveToFormat == 14)
                        strMsg = Strings.GetString(19196);
                    else if (indexSaveToFormat == 25)
                        strMsg = Strings.GetString(19291);
                    MessageBoxButtons btMessageBox = MessageBoxButtons.OK;
                    DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(strMsg, m_MesgBoxCaption, btMessageBox, MessageBoxIcon.Exclamation);

                    this.UpdateUIValues();
                    return;
                }

                Chilkat.Imap imap;
                try
                {
                    imap = new Chilkat.Imap();

                    // UnlockComponent is called before any other Imap call. A false result or an
                    // exception shows an error and returns before any setting is stored.
                    bool success = imap.UnlockComponent(Strings.GetString(19386));
                    if (success != true)
                    {
                        MessageBoxButtons btMessageBoy = MessageBoxButtons.OK;
                        DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(Strings.GetString(19441), m_MesgBoxCaption, btMessageBoy, MessageBoxIcon.Error);
                        return;
                    }
                }
                catch
                {
                    MessageBoxButtons btMessageBoy = MessageBoxButtons.OK;
                    DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(Strings.GetString(19441), m_MesgBoxCaption, btMessageBoy, MessageBoxIcon.Error);
                    return;
                }

                // mto starts with the previous sUsername and is overwritten with the new entry
                // before the login uses it.
                string mto = sUsername;

                try
                {
                    UpdateCompletionStatus(-1);
                    string folder = string.Empty;
                    // Formats 13 and 24 share a host from the table, and 14 has its own, all on
                    // port 993. Format 25 takes host and port from setting boxes three and four.
                    // Any other format keeps whatever sTargetHost and iTargetPort already held.
                    if (indexSaveToFormat == 13 || indexSaveToFormat == 24)
                    {
                        folder = Strings.GetString(19528);
                        sTargetHost = Strings.GetString(19549);
                        iTargetPort = 993;
                    }
                    else if (indexSaveToFormat == 14)
                    {
                        folder = Strings.GetString(19578);
                        sTargetHost = Strings.GetString(19599);
                        iTargetPort = 993;
                    }
                    else if (indexSaveToFormat == 25)
                    {
                        if (txtSettingThree.Text.Trim() == string.Empty || txtSettingFour.Text.Trim() == string.Empty)
                        {
                            string strMsg = string.Empty;
                            // Box three, the host, is checked first, so when both boxes are empty
                            // the host message is shown.
                            if (txtSettingThree.Text.Trim() == string.Empty)
                                strMsg = Strings.GetString(19638);
                            else
                                strMsg = Strings.GetString(19695);
                            MessageBoxButtons btMessageBox = MessageBoxButtons.OK;
                            DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(strMsg, m_MesgBoxCaption, btMessageBox, MessageBoxIcon.Exclamation);

                            this.UpdateUIValues();
                            return;
                        }
                        folder = "";
                        sTargetHost = txtSettingThree.Text;
                        // TryParse sets iTargetPort to 0 when the text is not an integer, such as
                        // "abc", and the connection test then uses port 0.
                        int.TryParse(txtSettingFour.Text, out iTargetPort);
                    }

                    // The credentials are stored in form fields before the test, so they hold the
                    // new values even when the test fails.
                    sUsername = txtSettingOne.Text;

                    sPassword = txtSettingTwo.Text;

                    mto = sUsername;

                    imap.Ssl = true;
                    imap.Port = iTargetPort;


                    bool success = imap.Connect(sTargetHost);

                    // success2 starts true so that a failed Connect fails the check below on
                    // !success alone, and Login is never tried.
                    bool success2 = true;
                
                    if (success)
                    {
                        success2 = imap.Login(mto, sPassword);

                        if (success2)
                        {
                            // Disconnect follows a successful login; the session exists only for
                            // this test.
                            imap.Disconnect();
                        }
                    }

                    if (!success || !success2)
                    {
                        MessageBoxButtons btMessageBoy = MessageBoxButtons.OK;
                        DialogResult dlgResult;

                        // The failure message depends on the format. Format 14 also opens a table
                        // string through Process.Start, which hands it to the shell.
                        if (indexSaveToFormat == 13 || indexSaveToFormat == 24)
                            dlgResult = System.Windows.Forms.MessageBox.Show(Strings.GetString(19760), m_MesgBoxCaption, btMessageBoy, MessageBoxIcon.Exclamation);
                        else if (indexSaveToFormat == 14)
                        {
                            dlgResult = System.Windows.Forms.MessageBox.Show(Strings.GetString(20200), m_MesgBoxCaption, btMessageBoy, MessageBoxIcon.Exclamation);
                            Process.Start(Strings.GetString(20706));
                        }
                        else if (indexSaveToFormat == 25)
                            dlgResult = System.Windows.Forms.MessageBox.Show(Strings.GetString(20827), m_MesgBoxCaption, btMessageBoy, MessageBoxIcon.Exclamation);

                        this.UpdateUIValues();
                        return;
                    }

                    // sUsername already equals mto here, so the typed user name is kept unchanged.
                    sUsername = mto;

                }
                catch (Exception)
                {
                    // Exceptions from Connect, Login or the settings code get the same
                    // format-specific message and, for format 14, the same Process.Start call.
                    MessageBoxButtons btMessageBoy = MessageBoxButtons.OK;
                    DialogResult dlgResult;

                    if (indexSaveToFormat == 13 || indexSaveToFormat == 24)
                        dlgResult = System.Windows.Forms.MessageBox.Show(Strings.GetString(19760), m_MesgBoxCaption, btMessageBoy, MessageBoxIcon.Exclamation);
                    else if (indexSaveToFormat == 14)
                    {
                        dlgResult = System.Windows.Forms.MessageBox.Show(Strings.GetString(20200), m_MesgBoxCaption, btMessageBoy, MessageBoxIcon.Exclamation);
                        Process.Start(Strings.GetString(20706));
                    }
                    else if (indexSaveToFormat == 25)
                        dlgResult = System.Windows.Forms.MessageBox.Show(Strings.GetString(20827), m_MesgBoxCaption, btMessageBoy, MessageBoxIcon.Exclamation);

                    this.UpdateUIValues();
                    return;
                }

                // Reached only after a successful login.
                this.changetoBeginImap();
            }
            catch (Exception)
            {
                string strMsg = Strings.GetString(18929);
                MessageBoxButtons btMessageBox = MessageBoxButtons.OK;
                DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(strMsg, m_MesgBoxCaption, btMessageBox, MessageBoxIcon.Exclamation);


                this.UpdateUIValues();
            }
        }

        /// <summary>
        /// Tests access with an Aspose ImapClient and makes sure the folder named in txtDestination
        /// exists on the server, creating it if needed. It first tries a login built by appending a
        /// table suffix to the user name. On any failure it tries again with the user name as
        /// typed, and an error is shown only if both attempts fail. On success changetoBeginYahoo
        /// starts DoMigrationIMAP.
        /// </summary>
        public void GmailOption()
        {
            ImapClient client = null;

            try
            {
                if (txtSettingOne.Text.Trim() == string.Empty || txtSettingTwo.Text.Trim() == string.Empty)
                {
                    string strMsg = string.Empty;
                    if (indexSaveToFormat == 13)
                        strMsg = Strings.GetString(19002);
                    else if (indexSaveToFormat == 24)
                        strMsg = Strings.GetString(19097);
                    else if (indexSaveToFormat == 14)
                        strMsg = Strings.GetString(19196);
                    else if (indexSaveToFormat == 25)
                        strMsg = Strings.GetString(19291);
                    MessageBoxButtons btMessageBox = MessageBoxButtons.OK;
                    DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(strMsg, m_MesgBoxCaption, btMessageBox, MessageBoxIcon.Exclamation);

                    this.UpdateUIValues();
                    return;
                }

                string folder = txtDestination.Text;

                try
                {
                    UpdateCompletionStatus(-1);
                    string gmailaddress = string.Empty;
                    if (indexSaveToFormat == 13 || indexSaveToFormat == 24)
                    {
                        gmailaddress = Strings.GetString(19528);
                        sTargetHost = Strings.GetString(19549);
                        iTargetPort = 993;
                    }
                    else if (indexSaveToFormat == 14)
                    {
                        gmailaddress = Strings.GetString(19578);
                        sTargetHost = Strings.GetString(19599);
                        iTargetPort = 993;
                    }
                    else if (indexSaveToFormat == 25)
                    {
                        if (txtSettingThree.Text.Trim() == string.Empty || txtSettingFour.Text.Trim() == string.Empty)
                        {
                            string strMsg = string.Empty;
                            if (txtSettingThree.Text.Trim() == string.Empty)
                                strMsg = Strings.GetString(19638);
                            else
                                strMsg = Strings.GetString(19695);
                            MessageBoxButtons btMessageBox = MessageBoxButtons.OK;
                            DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(strMsg, m_MesgBoxCaption, btMessageBox, MessageBoxIcon.Exclamation);

                            this.UpdateUIValues();
                            return;
                        }
                        gmailaddress = "";
                        sTargetHost = txtSettingThree.Text;
                        int.TryParse(txtSettingFour.Text, out iTargetPort);
                    }

                    sUsername = txtSettingOne.Text;

                    sPassword = txtSettingTwo.Text;

                    string gmailserveraddress = sUsername;
                    // The suffix is appended only when the lowercased, trimmed user name does not
                    // already contain it. An entry without it logs in as entry plus suffix, and
                    // that combined value is later saved in sUsername.
                    if (sUsername.ToLower().Trim().Contains(gmailaddress))
                        client = new ImapClient(sTargetHost, iTargetPort, gmailserveraddress, sPassword);
                    else
                    {
                        client = new ImapClient(sTargetHost, iTargetPort, gmailserveraddress + gmailaddress, sPassword);
                        gmailserveraddress = gmailserveraddress + gmailaddress;
                    }

                    // The first attempt uses 40000 here, against 30000 on the retry path.
                    client.Timeout = 40000;

                    // If GetFolderInfo or any later call throws, control moves to the retry in the
                    // catch block.
                    ImapFolderInfo folderInfo = client.GetFolderInfo(Strings.GetString(21113));

                    

                    // When CreateFolder fails, the name is retried with a table prefix. The
                    // prefixed name goes to UpdateAccountName, and blnRootFolderPrefixed records
                    // that the prefix was applied. If the second CreateFolder also throws, the
                    // exception reaches the catch block and the whole check is retried.
                    if (!client.ExistFolder(folder))
                    {
                        try
                        {
                            client.CreateFolder(folder);
                        }
                        catch
                        {
                            folder = Strings.GetString(21124) + folder;
                            client.CreateFolder(folder);

                            UpdateAccountName(folder);
                            blnRootFolderPrefixed = true;
                        }
                    }

                    client.Dispose();

                    // sUsername keeps the login that worked, with the suffix if one was appended.
                    sUsername = gmailserveraddress;
                }

                catch (Exception)
                {
                    // Retry: the first client is disposed and a new one logs in with sUsername as
                    // it stands. That is the typed entry when the failure came after it was
                    // assigned. The folder check and prefix fallback repeat.
                    try
                    {
                        client.Dispose();
                        client = new ImapClient(sTargetHost, iTargetPort, sUsername, sPassword);

                        client.Timeout = 30000;

                        ImapFolderInfo folderInfo = client.GetFolderInfo(Strings.GetString(21113));

                        if (!client.ExistFolder(folder))
                        {
                            try
                            {
                                client.CreateFolder(folder);
                            }
                            catch
                            {
                                folder = Strings.GetString(21124) + folder;
                                client.CreateFolder(folder);
                                
                                UpdateAccountName(folder);
                                blnRootFolderPrefixed = true;
                            }
                        }

                        client.Dispose();
                    }
                    catch
                    {
                        // Both attempts failed: a format-specific message, the extra Process.Start
                        // for format 14, then UpdateUIValues.
                        MessageBoxButtons btMessageBoy = MessageBoxButtons.OK;
                        DialogResult dlgResult;

                        if (indexSaveToFormat == 13 || indexSaveToFormat == 24)
                            dlgResult = System.Windows.Forms.MessageBox.Show(Strings.GetString(19760), m_MesgBoxCaption, btMessageBoy, MessageBoxIcon.Exclamation);
                        else if (indexSaveToFormat == 14)
                        {
                            dlgResult = System.Windows.Forms.MessageBox.Show(Strings.GetString(20200), m_MesgBoxCaption, btMessageBoy, MessageBoxIcon.Exclamation);
                            Process.Start(Strings.GetString(20706));
                        }
                        else if (indexSaveToFormat == 25)
                            dlgResult = System.Windows.Forms.MessageBox.Show(Strings.GetString(20827), m_MesgBoxCaption, btMessageBoy, MessageBoxIcon.Exclamation);

                        this.UpdateUIValues();
                        return;
                    }
                }

                // Reached after either attempt succeeds.
                this.changetoBeginYahoo();
            }
            catch (Exception)
            {
                string strMsg = Strings.GetString(18929);
                MessageBoxButtons btMessageBox = MessageBoxButtons.OK;
                DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(strMsg, m_MesgBoxCaption, btMessageBox, MessageBoxIcon.Exclamation);


                this.UpdateUIValues();
            }
        }
        /// <summary>
        /// Follows the same pattern as checktoConnect but runs DoMigrationIMAP on the thread and
        /// also locks setting box four.
        /// </summary>
        private void changetoBeginImap()
        {
            try
            {
                if (!lblInvokeCheck.InvokeRequired)
                {

                    btnStart.Enabled = true;

                    jobThread = new Thread(new ThreadStart(DoMigrationIMAP));
                    if (this.jobThread != null)
                    {
                        btnStart.Text = Strings.GetString(2209);

                        btnBrowseDestination.Enabled = false;


                        txtSettingOne.Enabled = false;


                        txtSettingTwo.Enabled = false;
                        txtSettingThree.Enabled = false;
                        txtSettingFour.Enabled = false;
                    }
                    this.jobThread.Start();
                    return;
                }
                CommitDie d = new CommitDie(changetoBeginImap);
                // Invoke runs this method again on the UI thread and waits for it to finish.
                object obj = base.Invoke(d, new object[0]);

            }
            catch
            {
                this.UpdateUIValues();


            }
        }

        /// <summary>
        /// Does exactly what changetoBeginImap does, including the DoMigrationIMAP thread target;
        /// GmailOption calls this one.
        /// </summary>
        private void changetoBeginYahoo()
        {
            try
            {
                if (!lblInvokeCheck.InvokeRequired)
                {

                    btnStart.Enabled = true;

                    jobThread = new Thread(new ThreadStart(DoMigrationIMAP));
                    if (this.jobThread != null)
                    {
                        btnStart.Text = Strings.GetString(2209);

                        btnBrowseDestination.Enabled = false;


                        txtSettingOne.Enabled = false;


                        txtSettingTwo.Enabled = false;
                        txtSettingThree.Enabled = false;
                        txtSettingFour.Enabled = false;
                    }
                    this.jobThread.Start();
                    return;
                }
                CommitDie d = new CommitDie(changetoBeginYahoo);
                object obj = base.Invoke(d, new object[0]);
            }
            catch
            {
                this.UpdateUIValues();


            }
        }


        /// <summary>
        /// Has the DoWork handler signature and picks the connection check by indexSaveToFormat.
        /// Formats 13, 14, 24 and 25 go to GmailOption unless chkUseChilkatImap is checked, which
        /// selects IMAPOption. Formats 15 and 22 go to Office365Option, and 23 to
        /// ExchangeServerOption. Other values do nothing, and an exception that escapes is
        /// swallowed, so the handler returns without reporting an error.
        /// </summary>
        private void OAUTHOption(object sender, DoWorkEventArgs e)
        {            
            try
            {
                if (indexSaveToFormat == 13 || indexSaveToFormat == 14 || indexSaveToFormat == 24 || indexSaveToFormat == 25)
                {
                    if (!chkUseChilkatImap.Checked)
                        GmailOption();
                    else
                        IMAPOption();
                }
                else if (indexSaveToFormat == 15 || indexSaveToFormat == 22)
                {
                    Office365Option();
                }
                else if (indexSaveToFormat == 23)
                {
                    ExchangeServerOption();
                }
            }
            catch
            {

            }
        }



    }
}
