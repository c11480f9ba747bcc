using System;
using System.IO;
using System.Windows.Forms;

namespace MBOXConverterWizard
{
    public partial class MainWindow : Form
    {
        private void cbfbaef5267eaabdb9ab5b4f36b4a2876_SelectedIndexChanged(object sender, EventArgs e)
        {
            c1df3a25d29050e765e7224535faa22ae.Text = Property.GetString(2048);
            cf5ade30dc74044e730d8657c4df557ae.Visible = false;
            c4763bc4a501b7b5dd9714e556657eef2.Visible = false;
            c3deaf4c9a3462b94f05dadfb2be0cf4f.Visible = false;
            cfa833f961700e1f986db54adfdbef035.Visible = false;
            cec068ee4144c98c0c936201513db560e.Text = "";
            cbd41f2be51f94a59785e9a691c11366d.Enabled = true;
            caf60e01a09949e6ebd68a563c0acdbe3.Visible = false;
            ccfcffc96722167b5de10a67b159ac9a5.Visible = false;
            c260deca505129d2dd32da0acb290cba9.Visible = false;
            c0840f1b9feeab8615c938c1b9d61c5ef.TabPages.Remove(c0419d9f55528c50857a92462a83b0848);
            c192ef7615cade44c63f94acff421d49f = cbfbaef5267eaabdb9ab5b4f36b4a2876.SelectedIndex;
            if (c192ef7615cade44c63f94acff421d49f == 0)
            {
                cb2efb21c9e375312395ba9a35dcccfee.Visible = true;
                cec068ee4144c98c0c936201513db560e.Visible = true;
                cbd41f2be51f94a59785e9a691c11366d.Visible = true;
                cfd4ae61c7e41d9490578b623733fb13d.Visible = false;
                c538c878118ac42a40cee093a9202adce.Visible = false;
                c07ab790f18539d1b4b38745fd28fce15.Visible = false;
                c88981b12206bb032b6f29ab0315fb9a2.Visible = false;
                cf5ade30dc74044e730d8657c4df557ae.Visible = false;
                c7b1792d38a90e7481b0650e9a1bc4d9c.Visible = false;
                c4763bc4a501b7b5dd9714e556657eef2.Visible = false;
                c2e26853f2b0b8dcf95ebc651ee7d841a.Visible = false;
                c3a94470e82822d21ff8cc625c02280c1.Enabled = false;
                c3a94470e82822d21ff8cc625c02280c1.Visible = false;
                c1d5012b2f224cb17859423ec81e0ccb9.Visible = false;
                cec068ee4144c98c0c936201513db560e.Text = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                c48fd4536a8a5ee08a1dc5c4379f10f9e.InitialDirectory = cec068ee4144c98c0c936201513db560e.Text;
                c12da34dacfbcc8cd782ca967b7c8bc39 = Property.GetString(2465);
                c48fd4536a8a5ee08a1dc5c4379f10f9e.Filter = Property.GetString(13532);
                string suggestedPSTPath;
                DateTime now = DateTime.Now;
                string datestr = now.ToString(Property.GetString(2320));
                if (srcMboxFiles.Count == 1)
                {
                    string zimbraEmail = string.Empty;
                    int n = srcMboxFiles[0].ToString().LastIndexOf('\\');
                    if (!(n == -1))
                    {
                        zimbraEmail = srcMboxFiles[0].ToString().Substring(n + 1);
                        zimbraEmail = Path.GetFileNameWithoutExtension(zimbraEmail);
                        suggestedPSTPath = datestr + Property.GetString(3001) + zimbraEmail;
                        c48fd4536a8a5ee08a1dc5c4379f10f9e.FileName = suggestedPSTPath;
                        cec068ee4144c98c0c936201513db560e.Text = cec068ee4144c98c0c936201513db560e.Text + Property.GetString(2353) + suggestedPSTPath + Property.GetString(13998);
                    }
                }
                else
                {
                    suggestedPSTPath = Property.GetString(2356) + datestr;
                    c48fd4536a8a5ee08a1dc5c4379f10f9e.FileName = suggestedPSTPath;
                    cec068ee4144c98c0c936201513db560e.Text = c48fd4536a8a5ee08a1dc5c4379f10f9e.InitialDirectory + Property.GetString(2353) + suggestedPSTPath + Property.GetString(13998);
                }
            }
            else
            {
                c490c7c1b1e0e92e9c9bd9559c12fbdb1.Visible = false;
                c4f0d20ed39d08d729879970051b57630.Visible = false;
                c490c7c1b1e0e92e9c9bd9559c12fbdb1.Enabled = false;
                c4f0d20ed39d08d729879970051b57630.Enabled = false;
                if (c192ef7615cade44c63f94acff421d49f == 13 || c192ef7615cade44c63f94acff421d49f == 14 || c192ef7615cade44c63f94acff421d49f == 15 || c192ef7615cade44c63f94acff421d49f == 22 || c192ef7615cade44c63f94acff421d49f == 23 || c192ef7615cade44c63f94acff421d49f == 24 || c192ef7615cade44c63f94acff421d49f == 25)
                {
                    switch (c192ef7615cade44c63f94acff421d49f)
                    {
                        case 22:
                            c0419d9f55528c50857a92462a83b0848.Text = Property.GetString(14007);
                            c9d9d4d46058a2f5224498fda17c84f0e.Text = Property.GetString(14038);
                            cfd4ae61c7e41d9490578b623733fb13d.Text = Property.GetString(14087);
                            caf60e01a09949e6ebd68a563c0acdbe3.Visible = true;
                            c490c7c1b1e0e92e9c9bd9559c12fbdb1.Visible = true;
                            c4f0d20ed39d08d729879970051b57630.Visible = true;
                            c490c7c1b1e0e92e9c9bd9559c12fbdb1.Enabled = true;
                            if (c490c7c1b1e0e92e9c9bd9559c12fbdb1.Checked)
                                c4f0d20ed39d08d729879970051b57630.Enabled = true;
                            else
                                c4f0d20ed39d08d729879970051b57630.Enabled = false;
                            cfa833f961700e1f986db54adfdbef035.Visible = true;
                            c3deaf4c9a3462b94f05dadfb2be0cf4f.Visible = true;
                            c3deaf4c9a3462b94f05dadfb2be0cf4f.Text = Property.GetString(14132);
                            if (cfa833f961700e1f986db54adfdbef035.Checked)
                                c1df3a25d29050e765e7224535faa22ae.Text = Property.GetString(2109);
                            break;
                        case 15:
                            cfd4ae61c7e41d9490578b623733fb13d.Text = Property.GetString(8663);
                            break;
                        case 23:
                            c0419d9f55528c50857a92462a83b0848.Text = Property.GetString(14007);
                            c9d9d4d46058a2f5224498fda17c84f0e.Text = Property.GetString(14038);
                            cfd4ae61c7e41d9490578b623733fb13d.Text = Property.GetString(14266);
                            caf60e01a09949e6ebd68a563c0acdbe3.Visible = true;
                            c490c7c1b1e0e92e9c9bd9559c12fbdb1.Visible = true;
                            c4f0d20ed39d08d729879970051b57630.Visible = true;
                            c490c7c1b1e0e92e9c9bd9559c12fbdb1.Enabled = true;
                            if (c490c7c1b1e0e92e9c9bd9559c12fbdb1.Checked)
                                c4f0d20ed39d08d729879970051b57630.Enabled = true;
                            else
                                c4f0d20ed39d08d729879970051b57630.Enabled = false;
                            cfa833f961700e1f986db54adfdbef035.Visible = true;
                            c3deaf4c9a3462b94f05dadfb2be0cf4f.Visible = true;
                            c3deaf4c9a3462b94f05dadfb2be0cf4f.Text = Property.GetString(6722);
                            if (cfa833f961700e1f986db54adfdbef035.Checked)
                                c1df3a25d29050e765e7224535faa22ae.Text = Property.GetString(2109);
                            break;
                        case 13:
                            cfd4ae61c7e41d9490578b623733fb13d.Text = Property.GetString(14303);
                            c260deca505129d2dd32da0acb290cba9.Visible = true;
                            break;
                        case 24:
                            cfd4ae61c7e41d9490578b623733fb13d.Text = Property.GetString(14352);
                            c260deca505129d2dd32da0acb290cba9.Visible = true;
                            break;
                        case 14:
                            cfd4ae61c7e41d9490578b623733fb13d.Text = Property.GetString(14405);
                            break;
                        case 25:
                            cfd4ae61c7e41d9490578b623733fb13d.Text = Property.GetString(14450);
                            break;
                    }
                    c12da34dacfbcc8cd782ca967b7c8bc39 = Property.GetString(2375);
                    c3a94470e82822d21ff8cc625c02280c1.Enabled = false;
                    c3a94470e82822d21ff8cc625c02280c1.Visible = false;
                    c1d5012b2f224cb17859423ec81e0ccb9.Visible = false;
                    if (c192ef7615cade44c63f94acff421d49f != 15 && c192ef7615cade44c63f94acff421d49f != 22 && c192ef7615cade44c63f94acff421d49f != 23)
                        ccfcffc96722167b5de10a67b159ac9a5.Visible = true;
                    else
                        ccfcffc96722167b5de10a67b159ac9a5.Visible = false;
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
                    DateTime now = DateTime.Now;
                    cec068ee4144c98c0c936201513db560e.Text = now.ToString(Property.GetString(2320));
                    if (c192ef7615cade44c63f94acff421d49f == 22)
                    {
                        cfa833f961700e1f986db54adfdbef035.Enabled = true;
                    }
                    else if (c192ef7615cade44c63f94acff421d49f == 23)
                    {
                        cf5ade30dc74044e730d8657c4df557ae.Visible = true;
                        cf5ade30dc74044e730d8657c4df557ae.Text = Property.GetString(14493);
                        c4763bc4a501b7b5dd9714e556657eef2.Visible = true;
                        c7b1792d38a90e7481b0650e9a1bc4d9c.Visible = false;
                        c2e26853f2b0b8dcf95ebc651ee7d841a.Visible = false;
                        cfa833f961700e1f986db54adfdbef035.Enabled = true;
                    }
                    else if (c192ef7615cade44c63f94acff421d49f == 25)
                    {
                        cf5ade30dc74044e730d8657c4df557ae.Visible = true;
                        cf5ade30dc74044e730d8657c4df557ae.Text = Property.GetString(14520);
                        c7b1792d38a90e7481b0650e9a1bc4d9c.Visible = true;
                        c4763bc4a501b7b5dd9714e556657eef2.Visible = true;
                        c2e26853f2b0b8dcf95ebc651ee7d841a.Visible = true;
                    }
                    else
                    {
                        cf5ade30dc74044e730d8657c4df557ae.Visible = false;
                        c7b1792d38a90e7481b0650e9a1bc4d9c.Visible = false;
                        c4763bc4a501b7b5dd9714e556657eef2.Visible = false;
                        c2e26853f2b0b8dcf95ebc651ee7d841a.Visible = false;
                    }
                }
                else if (c192ef7615cade44c63f94acff421d49f == 17)
                {
                    cb2efb21c9e375312395ba9a35dcccfee.Visible = true;
                    cec068ee4144c98c0c936201513db560e.Visible = true;
                    cbd41f2be51f94a59785e9a691c11366d.Visible = true;
                    cfd4ae61c7e41d9490578b623733fb13d.Visible = false;
                    c538c878118ac42a40cee093a9202adce.Visible = false;
                    c07ab790f18539d1b4b38745fd28fce15.Visible = false;
                    c88981b12206bb032b6f29ab0315fb9a2.Visible = false;
                    cf5ade30dc74044e730d8657c4df557ae.Visible = false;
                    c7b1792d38a90e7481b0650e9a1bc4d9c.Visible = false;
                    c4763bc4a501b7b5dd9714e556657eef2.Visible = false;
                    c2e26853f2b0b8dcf95ebc651ee7d841a.Visible = false;
                    c3a94470e82822d21ff8cc625c02280c1.Enabled = false;
                    c3a94470e82822d21ff8cc625c02280c1.Visible = false;
                    c1d5012b2f224cb17859423ec81e0ccb9.Visible = false;
                    cec068ee4144c98c0c936201513db560e.Text = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                    c48fd4536a8a5ee08a1dc5c4379f10f9e.InitialDirectory = cec068ee4144c98c0c936201513db560e.Text;
                    c12da34dacfbcc8cd782ca967b7c8bc39 = Property.GetString(2465);
                    DateTime now = DateTime.Now;
                    string datestr = now.ToString(Property.GetString(14551));
                    string suggestedPSTPath = Property.GetString(2356) + datestr;
                    c48fd4536a8a5ee08a1dc5c4379f10f9e.FileName = suggestedPSTPath;
                    c48fd4536a8a5ee08a1dc5c4379f10f9e.Filter = Property.GetString(14584);
                    cec068ee4144c98c0c936201513db560e.Text = cec068ee4144c98c0c936201513db560e.Text + Property.GetString(2353) + suggestedPSTPath + Property.GetString(14615);
                }
                else
                {
                    c3a94470e82822d21ff8cc625c02280c1.Enabled = true;
                    cb2efb21c9e375312395ba9a35dcccfee.Visible = true;
                    cec068ee4144c98c0c936201513db560e.Visible = true;
                    cbd41f2be51f94a59785e9a691c11366d.Visible = true;
                    cfd4ae61c7e41d9490578b623733fb13d.Visible = false;
                    c538c878118ac42a40cee093a9202adce.Visible = false;
                    c07ab790f18539d1b4b38745fd28fce15.Visible = false;
                    c88981b12206bb032b6f29ab0315fb9a2.Visible = false;
                    cf5ade30dc74044e730d8657c4df557ae.Visible = false;
                    c7b1792d38a90e7481b0650e9a1bc4d9c.Visible = false;
                    c4763bc4a501b7b5dd9714e556657eef2.Visible = false;
                    c2e26853f2b0b8dcf95ebc651ee7d841a.Visible = false;
                    if (c192ef7615cade44c63f94acff421d49f == 20)
                    {
                        c4cb23571d28bac15a5ab90aee0aaa5bd = false;
                        c3a94470e82822d21ff8cc625c02280c1.Enabled = false;
                        string regkey = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                        regkey += Property.GetString(14624);
                        DirectoryInfo thunderbird_dir = null;
                        if (!System.IO.Directory.Exists(regkey))
                        {
                            string msg3 = Property.GetString(14667);
                            MessageBoxButtons button = MessageBoxButtons.OK;
                            DialogResult result = MessageBox.Show(msg3, c2c3487df09b0b9aea3e2a263b8ecc23c, button, MessageBoxIcon.Exclamation);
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
                                    file.ReadLine();
                                    profileName = file.ReadLine();
                                    profileName = profileName.Replace(Property.GetString(14858), "");
                                }
                            }
                            catch { }
                            c12da34dacfbcc8cd782ca967b7c8bc39 = Property.GetString(2375);
                            thunderbird_dir = new DirectoryInfo(regkey);
                            string projDirectory = string.Empty;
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
                            if (projDirectory.Length > 0)
                            {
                                c4cb23571d28bac15a5ab90aee0aaa5bd = true;
                                projDirectory += Property.GetString(14910);
                                c94e2cd8828dd6f80b4de75cebc478b7e = projDirectory;
                                cec068ee4144c98c0c936201513db560e.Text = c94e2cd8828dd6f80b4de75cebc478b7e;
                            }
                            else
                            {
                                string msg2 = Property.GetString(14949);
                                MessageBoxButtons button = MessageBoxButtons.OK;
                                DialogResult result = MessageBox.Show(msg2, c2c3487df09b0b9aea3e2a263b8ecc23c, button, MessageBoxIcon.Exclamation);
                            }
                        }
                    }
                    else
                    {
                        if (c192ef7615cade44c63f94acff421d49f == 5 || c192ef7615cade44c63f94acff421d49f == 12 || c192ef7615cade44c63f94acff421d49f == 17 || c192ef7615cade44c63f94acff421d49f == 18 ||
                            c192ef7615cade44c63f94acff421d49f == 21 || cce70f0f6d1aef65e4bbc1b77d0fd783e.Checked)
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
                        DateTime now = DateTime.Now;
                        string datestr = now.ToString(Property.GetString(2320));
                        string suggestedPSTDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                        suggestedPSTDirectory = suggestedPSTDirectory + Property.GetString(15117) + datestr;
                        cec068ee4144c98c0c936201513db560e.Text = suggestedPSTDirectory;
                        c12da34dacfbcc8cd782ca967b7c8bc39 = Property.GetString(2375);
                    }
                }
            }
        }
        private void cboOutlookProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            c55538ab7d0f4b61aaf3e229f4100397e = c3a94470e82822d21ff8cc625c02280c1.SelectedIndex;
        }
        private void cbUpdateControlForLotusNotesNotFound(bool nf)
        {
            try
            {
                if (!c1768c98edfd6d8af45a519c7a659756f.InvokeRequired)
                {
                    if (nf == true)
                    {
                        c747cc8e6134af7b254b79f0b5e9fc382.Visible = true;
                    }
                    else
                    {
                        c747cc8e6134af7b254b79f0b5e9fc382.Visible = false;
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
        private void cbUpdateControlForMsAcc(bool x)
        {
            try
            {
                if (!c1768c98edfd6d8af45a519c7a659756f.InvokeRequired)
                {
                    if (x == true)
                    {
                        c1df3a25d29050e765e7224535faa22ae.Enabled = false;
                        cbae7cd508cfe3a43ca3dcdf109c11c34.Visible = true;
                    }
                    else
                    {
                        c1df3a25d29050e765e7224535faa22ae.Enabled = true;
                        cbae7cd508cfe3a43ca3dcdf109c11c34.Visible = false;
                    }
                }
                else
                {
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
