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
        public void ExchangeServerOption()
        {
            try
            {
                if (c538c878118ac42a40cee093a9202adce.Text.Trim() == string.Empty || c88981b12206bb032b6f29ab0315fb9a2.Text.Trim() == string.Empty || c4763bc4a501b7b5dd9714e556657eef2.Text.Trim() == string.Empty)
                {
                    string strMsg = Strings.GetString(18617);
                    MessageBoxButtons btMessageBox = MessageBoxButtons.OK;
                    DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(strMsg, c2c3487df09b0b9aea3e2a263b8ecc23c, btMessageBox, MessageBoxIcon.Exclamation);

                    this.changetoConnect();
                    return;
                }

                try
                {
                    if (cfa833f961700e1f986db54adfdbef035.Checked == true)
                        SelectDefaultOption(0);
                    else
                        ClearDefaultOption(-1);

                    int tlsRetryCount = (int)System.Net.ServicePointManager.SecurityProtocol;
                    if (tlsRetryCount != 0)
                    {
                        ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12; //enum 세팅

                    }


                    var url = Strings.GetString(18755) + c4763bc4a501b7b5dd9714e556657eef2.Text + Strings.GetString(18772);
                    int charIndex = c538c878118ac42a40cee093a9202adce.Text.IndexOf(Strings.GetString(2353));

                    if (charIndex == -1)
                    {
                        charIndex = c538c878118ac42a40cee093a9202adce.Text.IndexOf(Strings.GetString(18809));
                    }

                    string username = string.Empty;
                    string domain = string.Empty;
                    if (charIndex != -1)
                    {
                        domain = c538c878118ac42a40cee093a9202adce.Text.Substring(0, charIndex);
                        username = c538c878118ac42a40cee093a9202adce.Text.Substring(charIndex + 1);
                    }
                    else
                    {
                        username = c538c878118ac42a40cee093a9202adce.Text;
                    }

                    try
                    {
                        domain = domain.Trim();
                        username = username.Trim();
                    }
                    catch { }

                    Client = EWSClient.GetEWSClient(url, username, c88981b12206bb032b6f29ab0315fb9a2.Text, domain);

                    Client.UseSlashAsFolderSeparator = true;
                    c03584331082c3d99cff5b6b4892385bd = Client.GetMailboxInfo();
                    if (Client == null)
                    {
                        string strMsg = Strings.GetString(18812);
                        MessageBoxButtons btMessageBox = MessageBoxButtons.OK;
                        DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(strMsg, c2c3487df09b0b9aea3e2a263b8ecc23c, btMessageBox, MessageBoxIcon.Exclamation);

                        this.changetoConnect();
                        return;
                    }

                    cd2152df59c5dd2fa0d5463cac24d31fb = c03584331082c3d99cff5b6b4892385bd;
                    if (cfa833f961700e1f986db54adfdbef035.Checked == true)
                    {
                        try
                        {
                            c0995a6ecf0babe484d8f92c209584928 = Client.GetMailboxes();
                            ce108404ac204a31613e58c9f42c4ed8b = true;
                            SelectDefaultOption(1);
                            return;
                        }
                        catch { }
                    }
                    else
                        ce108404ac204a31613e58c9f42c4ed8b = false;



                }
                catch (Exception)
                {
                    string strMsg = Strings.GetString(18812);
                    MessageBoxButtons btMessageBox = MessageBoxButtons.OK;
                    DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(strMsg, c2c3487df09b0b9aea3e2a263b8ecc23c, btMessageBox, MessageBoxIcon.Exclamation);


                    this.changetoConnect();
                    return;
                }

                this.checktoConnect(); return;

            }
            catch (Exception)
            {
                string strMsg = Strings.GetString(18929);
                MessageBoxButtons btMessageBox = MessageBoxButtons.OK;
                DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(strMsg, c2c3487df09b0b9aea3e2a263b8ecc23c, btMessageBox, MessageBoxIcon.Exclamation);


                this.changetoConnect();
            }
        }

        private void checktoConnect()
        {
            try
            {
                if (!c1768c98edfd6d8af45a519c7a659756f.InvokeRequired)
                {

                    c1df3a25d29050e765e7224535faa22ae.Enabled = true;

                    cd149fdda0fbfd8c0baee679e350b2366 = new Thread(new ThreadStart(CheckO365Option));
                    if (this.cd149fdda0fbfd8c0baee679e350b2366 != null)
                    {
                        c1df3a25d29050e765e7224535faa22ae.Text = Strings.GetString(2209);

                        cbd41f2be51f94a59785e9a691c11366d.Enabled = false;


                        c538c878118ac42a40cee093a9202adce.Enabled = false;


                        c88981b12206bb032b6f29ab0315fb9a2.Enabled = false;
                        c4763bc4a501b7b5dd9714e556657eef2.Enabled = false;
                    }
                    this.cd149fdda0fbfd8c0baee679e350b2366.Start();
                    return;
                }
                CommitDie d = new CommitDie(checktoConnect);
                base.Invoke(d, new object[0]);
            }
            catch
            {
                this.changetoConnect();


            }
        }

        public void IMAPOption()
        {
            try
            {
                if (c538c878118ac42a40cee093a9202adce.Text.Trim() == string.Empty || c88981b12206bb032b6f29ab0315fb9a2.Text.Trim() == string.Empty)
                {
                    string strMsg = string.Empty;
                    if (c192ef7615cade44c63f94acff421d49f == 13)
                        strMsg = Strings.GetString(19002);
                    else if (c192ef7615cade44c63f94acff421d49f == 24)
                        strMsg = Strings.GetString(19097);
                    else if (c192ef7615cade44c63f94acff421d49f == 14)
                        strMsg = Strings.GetString(19196);
                    else if (c192ef7615cade44c63f94acff421d49f == 25)
                        strMsg = Strings.GetString(19291);
                    MessageBoxButtons btMessageBox = MessageBoxButtons.OK;
                    DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(strMsg, c2c3487df09b0b9aea3e2a263b8ecc23c, btMessageBox, MessageBoxIcon.Exclamation);

                    this.changetoConnect();
                    return;
                }

                Chilkat.Imap imap;
                try
                {
                    imap = new Chilkat.Imap();

                    bool success = imap.UnlockComponent(Strings.GetString(19386));
                    if (success != true)
                    {
                        MessageBoxButtons btMessageBoy = MessageBoxButtons.OK;
                        DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(Strings.GetString(19441), c2c3487df09b0b9aea3e2a263b8ecc23c, btMessageBoy, MessageBoxIcon.Error);
                        return;
                    }
                }
                catch
                {
                    MessageBoxButtons btMessageBoy = MessageBoxButtons.OK;
                    DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(Strings.GetString(19441), c2c3487df09b0b9aea3e2a263b8ecc23c, btMessageBoy, MessageBoxIcon.Error);
                    return;
                }

                string mto = c98ea704e5b022ba35e738ac717265590;

                try
                {
                    ClearDefaultOption(-1);
                    string folder = string.Empty;
                    if (c192ef7615cade44c63f94acff421d49f == 13 || c192ef7615cade44c63f94acff421d49f == 24)
                    {
                        folder = Strings.GetString(19528);
                        cbacfafe344e0526f1b82428f69d2ac97 = Strings.GetString(19549);
                        c3960d9854fb24878559174a945364ef7 = 993;
                    }
                    else if (c192ef7615cade44c63f94acff421d49f == 14)
                    {
                        folder = Strings.GetString(19578);
                        cbacfafe344e0526f1b82428f69d2ac97 = Strings.GetString(19599);
                        c3960d9854fb24878559174a945364ef7 = 993;
                    }
                    else if (c192ef7615cade44c63f94acff421d49f == 25)
                    {
                        if (c4763bc4a501b7b5dd9714e556657eef2.Text.Trim() == string.Empty || c2e26853f2b0b8dcf95ebc651ee7d841a.Text.Trim() == string.Empty)
                        {
                            string strMsg = string.Empty;
                            if (c4763bc4a501b7b5dd9714e556657eef2.Text.Trim() == string.Empty)
                                strMsg = Strings.GetString(19638);
                            else
                                strMsg = Strings.GetString(19695);
                            MessageBoxButtons btMessageBox = MessageBoxButtons.OK;
                            DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(strMsg, c2c3487df09b0b9aea3e2a263b8ecc23c, btMessageBox, MessageBoxIcon.Exclamation);

                            this.changetoConnect();
                            return;
                        }
                        folder = "";
                        cbacfafe344e0526f1b82428f69d2ac97 = c4763bc4a501b7b5dd9714e556657eef2.Text;
                        int.TryParse(c2e26853f2b0b8dcf95ebc651ee7d841a.Text, out c3960d9854fb24878559174a945364ef7);
                    }

                    c98ea704e5b022ba35e738ac717265590 = c538c878118ac42a40cee093a9202adce.Text;

                    c1ea59d435f5ef293c0156f526f4d49f4 = c88981b12206bb032b6f29ab0315fb9a2.Text;

                    mto = c98ea704e5b022ba35e738ac717265590;

                    imap.Ssl = true;
                    imap.Port = c3960d9854fb24878559174a945364ef7;


                    bool success = imap.Connect(cbacfafe344e0526f1b82428f69d2ac97);

                    bool success2 = true;
                
                    if (success)
                    {
                        success2 = imap.Login(mto, c1ea59d435f5ef293c0156f526f4d49f4);

                        if (success2)
                        {
                            imap.Disconnect();
                        }
                    }

                    if (!success || !success2)
                    {
                        MessageBoxButtons btMessageBoy = MessageBoxButtons.OK;
                        DialogResult dlgResult;

                        if (c192ef7615cade44c63f94acff421d49f == 13 || c192ef7615cade44c63f94acff421d49f == 24)
                            dlgResult = System.Windows.Forms.MessageBox.Show(Strings.GetString(19760), c2c3487df09b0b9aea3e2a263b8ecc23c, btMessageBoy, MessageBoxIcon.Exclamation);
                        else if (c192ef7615cade44c63f94acff421d49f == 14)
                        {
                            dlgResult = System.Windows.Forms.MessageBox.Show(Strings.GetString(20200), c2c3487df09b0b9aea3e2a263b8ecc23c, btMessageBoy, MessageBoxIcon.Exclamation);
                            Process.Start(Strings.GetString(20706));
                        }
                        else if (c192ef7615cade44c63f94acff421d49f == 25)
                            dlgResult = System.Windows.Forms.MessageBox.Show(Strings.GetString(20827), c2c3487df09b0b9aea3e2a263b8ecc23c, btMessageBoy, MessageBoxIcon.Exclamation);

                        this.changetoConnect();
                        return;
                    }

                    c98ea704e5b022ba35e738ac717265590 = mto;

                }
                catch (Exception)
                {
                    MessageBoxButtons btMessageBoy = MessageBoxButtons.OK;
                    DialogResult dlgResult;

                    if (c192ef7615cade44c63f94acff421d49f == 13 || c192ef7615cade44c63f94acff421d49f == 24)
                        dlgResult = System.Windows.Forms.MessageBox.Show(Strings.GetString(19760), c2c3487df09b0b9aea3e2a263b8ecc23c, btMessageBoy, MessageBoxIcon.Exclamation);
                    else if (c192ef7615cade44c63f94acff421d49f == 14)
                    {
                        dlgResult = System.Windows.Forms.MessageBox.Show(Strings.GetString(20200), c2c3487df09b0b9aea3e2a263b8ecc23c, btMessageBoy, MessageBoxIcon.Exclamation);
                        Process.Start(Strings.GetString(20706));
                    }
                    else if (c192ef7615cade44c63f94acff421d49f == 25)
                        dlgResult = System.Windows.Forms.MessageBox.Show(Strings.GetString(20827), c2c3487df09b0b9aea3e2a263b8ecc23c, btMessageBoy, MessageBoxIcon.Exclamation);

                    this.changetoConnect();
                    return;
                }

                this.changetoBeginImap();
            }
            catch (Exception)
            {
                string strMsg = Strings.GetString(18929);
                MessageBoxButtons btMessageBox = MessageBoxButtons.OK;
                DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(strMsg, c2c3487df09b0b9aea3e2a263b8ecc23c, btMessageBox, MessageBoxIcon.Exclamation);


                this.changetoConnect();
            }
        }

        public void GmailOption()
        {
            ImapClient client = null;

            try
            {
                if (c538c878118ac42a40cee093a9202adce.Text.Trim() == string.Empty || c88981b12206bb032b6f29ab0315fb9a2.Text.Trim() == string.Empty)
                {
                    string strMsg = string.Empty;
                    if (c192ef7615cade44c63f94acff421d49f == 13)
                        strMsg = Strings.GetString(19002);
                    else if (c192ef7615cade44c63f94acff421d49f == 24)
                        strMsg = Strings.GetString(19097);
                    else if (c192ef7615cade44c63f94acff421d49f == 14)
                        strMsg = Strings.GetString(19196);
                    else if (c192ef7615cade44c63f94acff421d49f == 25)
                        strMsg = Strings.GetString(19291);
                    MessageBoxButtons btMessageBox = MessageBoxButtons.OK;
                    DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(strMsg, c2c3487df09b0b9aea3e2a263b8ecc23c, btMessageBox, MessageBoxIcon.Exclamation);

                    this.changetoConnect();
                    return;
                }

                string folder = cec068ee4144c98c0c936201513db560e.Text;

                try
                {
                    ClearDefaultOption(-1);
                    string gmailaddress = string.Empty;
                    if (c192ef7615cade44c63f94acff421d49f == 13 || c192ef7615cade44c63f94acff421d49f == 24)
                    {
                        gmailaddress = Strings.GetString(19528);
                        cbacfafe344e0526f1b82428f69d2ac97 = Strings.GetString(19549);
                        c3960d9854fb24878559174a945364ef7 = 993;
                    }
                    else if (c192ef7615cade44c63f94acff421d49f == 14)
                    {
                        gmailaddress = Strings.GetString(19578);
                        cbacfafe344e0526f1b82428f69d2ac97 = Strings.GetString(19599);
                        c3960d9854fb24878559174a945364ef7 = 993;
                    }
                    else if (c192ef7615cade44c63f94acff421d49f == 25)
                    {
                        if (c4763bc4a501b7b5dd9714e556657eef2.Text.Trim() == string.Empty || c2e26853f2b0b8dcf95ebc651ee7d841a.Text.Trim() == string.Empty)
                        {
                            string strMsg = string.Empty;
                            if (c4763bc4a501b7b5dd9714e556657eef2.Text.Trim() == string.Empty)
                                strMsg = Strings.GetString(19638);
                            else
                                strMsg = Strings.GetString(19695);
                            MessageBoxButtons btMessageBox = MessageBoxButtons.OK;
                            DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(strMsg, c2c3487df09b0b9aea3e2a263b8ecc23c, btMessageBox, MessageBoxIcon.Exclamation);

                            this.changetoConnect();
                            return;
                        }
                        gmailaddress = "";
                        cbacfafe344e0526f1b82428f69d2ac97 = c4763bc4a501b7b5dd9714e556657eef2.Text;
                        int.TryParse(c2e26853f2b0b8dcf95ebc651ee7d841a.Text, out c3960d9854fb24878559174a945364ef7);
                    }

                    c98ea704e5b022ba35e738ac717265590 = c538c878118ac42a40cee093a9202adce.Text;

                    c1ea59d435f5ef293c0156f526f4d49f4 = c88981b12206bb032b6f29ab0315fb9a2.Text;

                    string gmailserveraddress = c98ea704e5b022ba35e738ac717265590;
                    if (c98ea704e5b022ba35e738ac717265590.ToLower().Trim().Contains(gmailaddress))
                        client = new ImapClient(cbacfafe344e0526f1b82428f69d2ac97, c3960d9854fb24878559174a945364ef7, gmailserveraddress, c1ea59d435f5ef293c0156f526f4d49f4);
                    else
                    {
                        client = new ImapClient(cbacfafe344e0526f1b82428f69d2ac97, c3960d9854fb24878559174a945364ef7, gmailserveraddress + gmailaddress, c1ea59d435f5ef293c0156f526f4d49f4);
                        gmailserveraddress = gmailserveraddress + gmailaddress;
                    }

                    client.Timeout = 40000;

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

                            add_YahooExistFolder1(folder);
                            c91f1a53760e3ae21a6e72a4da33e83db = true;
                        }
                    }

                    client.Dispose();

                    c98ea704e5b022ba35e738ac717265590 = gmailserveraddress;
                }

                catch (Exception)
                {
                    try
                    {
                        client.Dispose();
                        client = new ImapClient(cbacfafe344e0526f1b82428f69d2ac97, c3960d9854fb24878559174a945364ef7, c98ea704e5b022ba35e738ac717265590, c1ea59d435f5ef293c0156f526f4d49f4);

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
                                
                                add_YahooExistFolder1(folder);
                                c91f1a53760e3ae21a6e72a4da33e83db = true;
                            }
                        }

                        client.Dispose();
                    }
                    catch
                    {
                        MessageBoxButtons btMessageBoy = MessageBoxButtons.OK;
                        DialogResult dlgResult;

                        if (c192ef7615cade44c63f94acff421d49f == 13 || c192ef7615cade44c63f94acff421d49f == 24)
                            dlgResult = System.Windows.Forms.MessageBox.Show(Strings.GetString(19760), c2c3487df09b0b9aea3e2a263b8ecc23c, btMessageBoy, MessageBoxIcon.Exclamation);
                        else if (c192ef7615cade44c63f94acff421d49f == 14)
                        {
                            dlgResult = System.Windows.Forms.MessageBox.Show(Strings.GetString(20200), c2c3487df09b0b9aea3e2a263b8ecc23c, btMessageBoy, MessageBoxIcon.Exclamation);
                            Process.Start(Strings.GetString(20706));
                        }
                        else if (c192ef7615cade44c63f94acff421d49f == 25)
                            dlgResult = System.Windows.Forms.MessageBox.Show(Strings.GetString(20827), c2c3487df09b0b9aea3e2a263b8ecc23c, btMessageBoy, MessageBoxIcon.Exclamation);

                        this.changetoConnect();
                        return;
                    }
                }

                this.changetoBeginYahoo();
            }
            catch (Exception)
            {
                string strMsg = Strings.GetString(18929);
                MessageBoxButtons btMessageBox = MessageBoxButtons.OK;
                DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(strMsg, c2c3487df09b0b9aea3e2a263b8ecc23c, btMessageBox, MessageBoxIcon.Exclamation);


                this.changetoConnect();
            }
        }
        private void changetoBeginImap()
        {
            try
            {
                if (!c1768c98edfd6d8af45a519c7a659756f.InvokeRequired)
                {

                    c1df3a25d29050e765e7224535faa22ae.Enabled = true;

                    cd149fdda0fbfd8c0baee679e350b2366 = new Thread(new ThreadStart(CheckImapOption));
                    if (this.cd149fdda0fbfd8c0baee679e350b2366 != null)
                    {
                        c1df3a25d29050e765e7224535faa22ae.Text = Strings.GetString(2209);

                        cbd41f2be51f94a59785e9a691c11366d.Enabled = false;


                        c538c878118ac42a40cee093a9202adce.Enabled = false;


                        c88981b12206bb032b6f29ab0315fb9a2.Enabled = false;
                        c4763bc4a501b7b5dd9714e556657eef2.Enabled = false;
                        c2e26853f2b0b8dcf95ebc651ee7d841a.Enabled = false;
                    }
                    this.cd149fdda0fbfd8c0baee679e350b2366.Start();
                    return;
                }
                CommitDie d = new CommitDie(changetoBeginImap);
                object obj = base.Invoke(d, new object[0]);

            }
            catch
            {
                this.changetoConnect();


            }
        }

        private void changetoBeginYahoo()
        {
            try
            {
                if (!c1768c98edfd6d8af45a519c7a659756f.InvokeRequired)
                {

                    c1df3a25d29050e765e7224535faa22ae.Enabled = true;

                    cd149fdda0fbfd8c0baee679e350b2366 = new Thread(new ThreadStart(CheckImapOption));
                    if (this.cd149fdda0fbfd8c0baee679e350b2366 != null)
                    {
                        c1df3a25d29050e765e7224535faa22ae.Text = Strings.GetString(2209);

                        cbd41f2be51f94a59785e9a691c11366d.Enabled = false;


                        c538c878118ac42a40cee093a9202adce.Enabled = false;


                        c88981b12206bb032b6f29ab0315fb9a2.Enabled = false;
                        c4763bc4a501b7b5dd9714e556657eef2.Enabled = false;
                        c2e26853f2b0b8dcf95ebc651ee7d841a.Enabled = false;
                    }
                    this.cd149fdda0fbfd8c0baee679e350b2366.Start();
                    return;
                }
                CommitDie d = new CommitDie(changetoBeginYahoo);
                object obj = base.Invoke(d, new object[0]);
            }
            catch
            {
                this.changetoConnect();


            }
        }


        private void OAUTHOption(object sender, DoWorkEventArgs e)
        {            
            try
            {
                if (c192ef7615cade44c63f94acff421d49f == 13 || c192ef7615cade44c63f94acff421d49f == 14 || c192ef7615cade44c63f94acff421d49f == 24 || c192ef7615cade44c63f94acff421d49f == 25)
                {
                    if (!ccfcffc96722167b5de10a67b159ac9a5.Checked)
                        GmailOption();
                    else
                        IMAPOption();
                }
                else if (c192ef7615cade44c63f94acff421d49f == 15 || c192ef7615cade44c63f94acff421d49f == 22)
                {
                    Office365Option();
                }
                else if (c192ef7615cade44c63f94acff421d49f == 23)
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
