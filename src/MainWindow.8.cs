using System;
using System.Windows.Forms;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;

namespace MBOXConverterWizard
{
    /// <summary>
    /// Summary description for MainWindow.
    /// </summary>
    ///
    public partial class MainWindow : System.Windows.Forms.Form
    {
        #region Read the folder structure and messages and copy to destination Exchange/Office365.
        private void srcProcessing()
        {
            try
            {
                int src_length = strSourceDirectory.Length;
                string strF;
                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {
                        if (c3b6210d1de3a788c00d83268bb3fdb38)
                            break;
                        bool val = false;
                        int valins = CheckMboxFile(srcMboxFiles[i].ToString());
                        if (valins == -1)
                        {
                            EndConversion();
                            return;
                        }
                        else if (valins == 1)
                            val = true;
                        string stSubFolderStr = string.Empty;
                        string tst = srcMboxFiles[i].ToString().Substring(src_length + 1);
                        if (tst.Length > 4)
                        {
                            string L13, tt;
                            if (tst.Length > 15)
                            {
                                L13 = tst.Substring(tst.Length - 15, 15);
                                if (L13.ToLower() == ".sbd/inbox0.sbd")
                                    tst = tst.Substring(0, tst.Length - 15);
                            }
                            tt = tst.Substring(tst.Length - 4, 4);
                            if (tt == ".sbd")
                                tst = tst.Replace(".sbd", "");
                        }
                        int iflag = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (iflag == (-1))
                            iflag = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (iflag != (-1))
                        {
                            // Correct the new folder names for changing them file names to a lower length
                            int findSlash = srcMboxFiles[i].ToString().LastIndexOf('\\');
                            if (findSlash != (-1))
                            {
                                string sourcestr = srcMboxFiles[i].ToString().Substring(findSlash + 1);
                                string newstr = sourcestr;
                                if (newstr.Length > 40)
                                {
                                    newstr = newstr.Remove(0, newstr.Length - 40);
                                    newstr = ".../" + newstr;
                                }
                                caf6603d17970444e5aae941ed7444d8a = newstr;
                            }

                            tst = tst.Replace(".files/maildb-data", "\\");
                            while (iflag != (-1))
                            {
                                iflag = tst.IndexOf('\\');
                                if (iflag != (-1))
                                {
                                    string tstr = tst.Substring(0, iflag);
                                    stSubFolderStr = stSubFolderStr + tstr + "\\";
                                    tst = tst.Remove(0, iflag + 1);
                                }
                                else
                                {
                                    if (val)
                                        stSubFolderStr += tst;
                                    break;
                                }
                            }
                        }
                        c85926d780fadd95ca311c6b3d1d7f926 = cec068ee4144c98c0c936201513db560e.Text.ToString();
                        ExchangeFolderInfo efi_exitstingfolder = new ExchangeFolderInfo();
                        if (cfa833f961700e1f986db54adfdbef035.Checked)
                        {
                            try
                            {
                                string name = string.Empty, pstName = srcMboxFiles[i].ToString();
                                pstName = pstName.Substring(strSourceDirectory.Length + 1);
                                int index = pstName.IndexOf('\\');
                                if (index != (-1))
                                {
                                    pstName = pstName.Substring(0, index);
                                }
                                if (pstName == "")
                                    continue;

                                for (int k = 0; k < c6a778799674771cfe4a35357668470f7.Count; k++)
                                {
                                    try
                                    {
                                        if (pstName.IndexOf(c6a778799674771cfe4a35357668470f7[k], 0, pstName.Length, StringComparison.OrdinalIgnoreCase) == 0
                                            || c6a778799674771cfe4a35357668470f7[k].IndexOf(pstName, 0, pstName.Length, StringComparison.OrdinalIgnoreCase) == 0)
                                        {
                                            name = cf63c55724da17ea3ef8aa12aa86f8723[k];
                                            break;
                                        }
                                    }
                                    catch { }
                                }

                                if (name != "")
                                {
                                    try
                                    {
                                        ExchangeMailboxInfo EMI;
                                        try
                                        {
                                            Client.ImpersonateUser(ItemChoice.SmtpAddress, name);
                                        }
                                        catch (Exception ex) { continue; }
                                        EMI = Client.GetMailboxInfo(name);
                                        c03584331082c3d99cff5b6b4892385bd = EMI;
                                    }
                                    catch (Exception ex)
                                    {
                                        continue;
                                    }
                                }
                                else continue;
                            }
                            catch { }
                        }
                        try
                        {
                            string strexchangeflder = stSubFolderStr;

                            if (caf60e01a09949e6ebd68a563c0acdbe3.Checked)
                            {
                                string delName = "iNotes/Trash.sbd";
                                string inboxName = "inbox0.sbd";
                                string outboxName = "iNotes/Outbox.sbd";
                                string draftsName = "iNotes/Drafts.sbd";
                                string sentName = "iNotes/Sent.sbd";
                                string calendarName = "iNotes/Calendar.sbd";
                                string contactsName = "iNotes/Contacts.sbd";
                                if (c490c7c1b1e0e92e9c9bd9559c12fbdb1.Checked)
                                {
                                    ReadCustomFolderNames(ref delName, ref inboxName, ref outboxName, ref draftsName, ref sentName, ref calendarName, ref contactsName);
                                }

                                try
                                {
                                    string strExchangeFolderPath = stSubFolderStr;
                                    if (strExchangeFolderPath.ToLower().EndsWith("notes.sbd"))
                                        efi_exitstingfolder = Client.GetFolderInfo(c03584331082c3d99cff5b6b4892385bd.NotesUri);
                                    else if (strExchangeFolderPath.ToLower().EndsWith("tasks.sbd"))
                                        efi_exitstingfolder = Client.GetFolderInfo(c03584331082c3d99cff5b6b4892385bd.TasksUri);
                                    else if (strExchangeFolderPath.ToLower().EndsWith("inbox0.sbd"))
                                        efi_exitstingfolder = Client.GetFolderInfo(c03584331082c3d99cff5b6b4892385bd.InboxUri);
                                    else if (strExchangeFolderPath.ToLower().EndsWith("inotes/trash.sbd"))
                                        efi_exitstingfolder = Client.GetFolderInfo(c03584331082c3d99cff5b6b4892385bd.DeletedItemsUri);
                                    else if (strExchangeFolderPath.ToLower().EndsWith("inotes/drafts.sbd"))
                                        efi_exitstingfolder = Client.GetFolderInfo(c03584331082c3d99cff5b6b4892385bd.DraftsUri);
                                    else if (strExchangeFolderPath.ToLower().EndsWith("inotes/sent.sbd") || strExchangeFolderPath.ToLower().EndsWith("inotes/archive.sbd"))
                                        efi_exitstingfolder = Client.GetFolderInfo(c03584331082c3d99cff5b6b4892385bd.SentItemsUri);
                                    else if (strExchangeFolderPath.ToLower().EndsWith("inotes/outbox.sbd"))
                                        efi_exitstingfolder = Client.GetFolderInfo(c03584331082c3d99cff5b6b4892385bd.OutboxUri);
                                    else if (strExchangeFolderPath.ToLower().EndsWith("journal"))
                                        efi_exitstingfolder = Client.GetFolderInfo(c03584331082c3d99cff5b6b4892385bd.JournalUri);
                                    else
                                    {
                                        if (strexchangeflder.IndexOf("notes.sbd", StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            strexchangeflder = RemoveIgnoringCase(strexchangeflder, "notes.sbd");
                                            string notesstr = strexchangeflder.Replace("\\", "");
                                            //New Folder creation with the current User/ Impersonated user path
                                            Client.FolderExists(c03584331082c3d99cff5b6b4892385bd.NotesUri, notesstr, out efi_exitstingfolder);
                                            if (efi_exitstingfolder == null)
                                                efi_exitstingfolder = Client.CreateFolder(c03584331082c3d99cff5b6b4892385bd.NotesUri, notesstr);
                                        }
                                        else if (strexchangeflder.IndexOf("tasks.sbd", StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            strexchangeflder = RemoveIgnoringCase(strexchangeflder, "tasks.sbd");
                                            string taskstr = strexchangeflder.Replace("\\", "");
                                            //New Folder creation with the current User/ Impersonated user path
                                            bool blnT = Client.FolderExists(c03584331082c3d99cff5b6b4892385bd.TasksUri, taskstr, out efi_exitstingfolder);
                                            if (efi_exitstingfolder == null)
                                                efi_exitstingfolder = Client.CreateFolder(c03584331082c3d99cff5b6b4892385bd.TasksUri, taskstr);
                                        }
                                        else if (strexchangeflder.IndexOf("inbox0.sbd", StringComparison.OrdinalIgnoreCase) != -1
                                             || strexchangeflder.IndexOf(inboxName + "\\", StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            if (strexchangeflder.IndexOf(inboxName + "\\", StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                strexchangeflder = RemoveIgnoringCase(strexchangeflder, inboxName + "\\");
                                            }
                                            strexchangeflder = RemoveIgnoringCase(strexchangeflder, "inbox0.sbd");
                                            string inboxstr = strexchangeflder.Replace("\\", "");
                                            //New Folder creation with the current User/ Impersonated user path
                                            Client.FolderExists(c03584331082c3d99cff5b6b4892385bd.InboxUri, inboxstr, out efi_exitstingfolder);
                                            if (efi_exitstingfolder == null)
                                                efi_exitstingfolder = Client.CreateFolder(c03584331082c3d99cff5b6b4892385bd.InboxUri, inboxstr);
                                        }
                                        else if (strexchangeflder.IndexOf("Trash.sbd", StringComparison.OrdinalIgnoreCase) != -1 || strexchangeflder.IndexOf(delName + "\\", StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            if (strexchangeflder.IndexOf(delName + "\\", StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                strexchangeflder = RemoveIgnoringCase(strexchangeflder, delName + "\\");
                                            }
                                            strexchangeflder = RemoveIgnoringCase(strexchangeflder, "Trash.sbd");
                                            string delstr = strexchangeflder.Replace("\\", "");
                                            //New Folder creation with the current User/ Impersonated user path
                                            bool blnDT = Client.FolderExists(c03584331082c3d99cff5b6b4892385bd.DeletedItemsUri, delstr, out efi_exitstingfolder);
                                            if (efi_exitstingfolder == null)
                                                efi_exitstingfolder = Client.CreateFolder(c03584331082c3d99cff5b6b4892385bd.DeletedItemsUri, delstr);
                                        }
                                        else if (strexchangeflder.IndexOf("drafts.sbd", StringComparison.OrdinalIgnoreCase) != -1 || strexchangeflder.IndexOf(draftsName + "\\", StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            if (strexchangeflder.IndexOf(draftsName + "\\", StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                strexchangeflder = RemoveIgnoringCase(strexchangeflder, draftsName + "\\");
                                            }
                                            strexchangeflder = RemoveIgnoringCase(strexchangeflder, "drafts.sbd");
                                            string drftstr = strexchangeflder.Replace("\\", "");
                                            //New Folder creation with the current User/ Impersonated user path
                                            bool blnDrt = Client.FolderExists(c03584331082c3d99cff5b6b4892385bd.DraftsUri, drftstr, out efi_exitstingfolder);
                                            if (efi_exitstingfolder == null)
                                                efi_exitstingfolder = Client.CreateFolder(c03584331082c3d99cff5b6b4892385bd.DraftsUri, drftstr);
                                        }

                                        else if (strexchangeflder.IndexOf("sent.sbd", StringComparison.OrdinalIgnoreCase) != -1
                                            || strexchangeflder.IndexOf("Archive2.sbd", StringComparison.OrdinalIgnoreCase) != -1
                                            || strexchangeflder.IndexOf(sentName + "\\", StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            if (strexchangeflder.IndexOf(sentName + "\\", StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                strexchangeflder = RemoveIgnoringCase(strexchangeflder, sentName + "\\");
                                            }
                                            strexchangeflder = RemoveIgnoringCase(strexchangeflder, "sent.sbd");
                                            strexchangeflder = RemoveIgnoringCase(strexchangeflder, "Archive2.sbd");
                                            string sentstr = strexchangeflder.Replace("\\", "");
                                            //New Folder creation with the current User/ Impersonated user path
                                            bool blnS = Client.FolderExists(c03584331082c3d99cff5b6b4892385bd.SentItemsUri, sentstr, out efi_exitstingfolder);
                                            if (efi_exitstingfolder == null)
                                                efi_exitstingfolder = Client.CreateFolder(c03584331082c3d99cff5b6b4892385bd.SentItemsUri, sentstr);
                                        }
                                        else if (strexchangeflder.IndexOf("outbox.sbd", StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            strexchangeflder = RemoveIgnoringCase(strexchangeflder, "outbox.sbd");
                                            string outboxstr = strexchangeflder.Replace("\\", "");
                                            //New Folder creation with the current User/ Impersonated user path
                                            bool blnObx = Client.FolderExists(c03584331082c3d99cff5b6b4892385bd.OutboxUri, outboxstr, out efi_exitstingfolder);
                                            if (efi_exitstingfolder == null)
                                                efi_exitstingfolder = Client.CreateFolder(c03584331082c3d99cff5b6b4892385bd.OutboxUri, outboxstr);
                                        }
                                        else if (strexchangeflder.IndexOf("journal.sbd", StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            strexchangeflder = RemoveIgnoringCase(strexchangeflder, "journal.sbd");
                                            string jrnlstr = strexchangeflder.Replace("\\", "");
                                            //New Folder creation with the current User/ Impersonated user path
                                            bool blnJ = Client.FolderExists(c03584331082c3d99cff5b6b4892385bd.JournalUri, jrnlstr, out efi_exitstingfolder);
                                            if (efi_exitstingfolder == null)
                                                efi_exitstingfolder = Client.CreateFolder(c03584331082c3d99cff5b6b4892385bd.JournalUri, jrnlstr);
                                        }
                                        else
                                        {
                                            string rstr = strexchangeflder.Replace("\\", "");
                                            try
                                            {
                                                bool blnX = Client.FolderExists(c03584331082c3d99cff5b6b4892385bd.RootUri, rstr, out efi_exitstingfolder);
                                                if (efi_exitstingfolder == null)
                                                    efi_exitstingfolder = Client.CreateFolder(c03584331082c3d99cff5b6b4892385bd.RootUri, rstr);
                                            }
                                            catch
                                            {
                                                throw;
                                            }
                                        }
                                    }
                                }
                                catch { throw; }
                            }
                            else
                            {
                                if (c490c7c1b1e0e92e9c9bd9559c12fbdb1.Checked)
                                {
                                    int sflag = 0, sCount = 0;
                                    string tst_path = strexchangeflder;
                                    string sformat = string.Empty;
                                    if (sflag != (-1))
                                    {
                                        while (sflag != (-1))
                                        {
                                            sflag = tst_path.IndexOf('\\');
                                            if (sflag != (-1))
                                            {
                                                string tstr = tst_path.Substring(0, sflag);
                                                if (tstr.Length > 4)
                                                {
                                                    string sst = tstr.Substring(tstr.Length - 4, 4);
                                                    if (sst == ".sbd")
                                                        tstr = tstr.Replace(".sbd", "");
                                                }
                                                string gstr = string.Empty;
                                                if (c490c7c1b1e0e92e9c9bd9559c12fbdb1.Checked)
                                                {
                                                    // replaced files with undesired names
                                                    gstr = CheckSplStringUC_Domino_Others(ref tstr);
                                                }
                                                if (gstr.Length > 0) tstr = gstr;
                                                if (sCount == 0 && caf60e01a09949e6ebd68a563c0acdbe3.Checked)
                                                {
                                                    tstr = string.Empty;
                                                }

                                                if (sformat.Length == 0)
                                                {
                                                    sformat = sformat + tstr;
                                                }
                                                else
                                                {
                                                    sformat = sformat + "\\" + tstr;
                                                }
                                                tst_path = tst_path.Remove(0, sflag + 1);

                                            }
                                            else
                                            {
                                                string gstr = string.Empty;
                                                if (c490c7c1b1e0e92e9c9bd9559c12fbdb1.Checked)
                                                {
                                                    // replaced files with undesired names
                                                    gstr = CheckSplStringUC_Domino_Others(ref tst_path);
                                                }
                                                if (gstr.Length > 0) tst_path = gstr;
                                                if (sformat.Length == 0)
                                                {
                                                    sformat = sformat + tst_path;
                                                }
                                                else
                                                {
                                                    sformat = sformat + "\\" + tst_path;
                                                }
                                                break;
                                            }
                                            sCount++;
                                        }
                                    }
                                    strexchangeflder = sformat;
                                }
                                string tlf1 = strexchangeflder.Replace("\\", "");
                                string tlf = c85926d780fadd95ca311c6b3d1d7f926 + "\\" + tlf1;
                                Client.FolderExists(c03584331082c3d99cff5b6b4892385bd.RootUri, tlf, out efi_exitstingfolder);
                                if (efi_exitstingfolder == null)
                                    efi_exitstingfolder = Client.CreateFolder(c03584331082c3d99cff5b6b4892385bd.RootUri, tlf);
                            }

                        }
                        catch { throw; }
                        c628c7c3a14835c2fc83c3e604c0cc44a = srcMboxFiles[i].ToString();
                        ReadFolderStructure(i, 24, null, "", srcMboxFiles[i].ToString(), "", null, null, efi_exitstingfolder);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                        EndConversion();
                        return;
                    }
                }
                string rpt_name = cec068ee4144c98c0c936201513db560e.Text.Trim();
                if (caf60e01a09949e6ebd68a563c0acdbe3.Checked)
                    rpt_name = string.Empty;
                try
                {
                    string HtnStr = "<br><H2 align=\"center\">" + "File Name :" + rpt_name;
                    Generate_Final_Report(HtnStr);
                    if (c3b6210d1de3a788c00d83268bb3fdb38)
                        Generate_Final_Report(string.Concat(new string[] { "<br><H2 align=\"center\">Source File Name :</H3></br>" }));
                    else
                        Generate_Final_Report(string.Concat(new string[] { "<br><H2 align=\"center\">Source File Name :</H3></br>" }));
                }
                catch { }
                if (c3b6210d1de3a788c00d83268bb3fdb38)
                    strF = "Conversion Stopped";
                else
                    strF = "Conversion Completed Successfully";
                string strTmp = cec068ee4144c98c0c936201513db560e.Text.ToString().Trim();
                if (caf60e01a09949e6ebd68a563c0acdbe3.Checked) strTmp = string.Empty;

                strF = strF + "\nFiles are successfully created at the destination, " + strTmp;
                EndConversion();

                DialogResult result = TopMostMessageBox.Show(strF, c2c3487df09b0b9aea3e2a263b8ecc23c);
                if (c2a07c2b2e18b9c0355b5fae8c30dc728)
                {
                    strF = "Do you want to create a template?";
                    DialogResult result1 = TopMostMessageBox.Show(strF, c2c3487df09b0b9aea3e2a263b8ecc23c);
                }
            }
            catch (Exception ex)
            {
                DialogResult result1 = MessageBox.Show(ex.Message);
                EndConversion();
            }

        }
        #endregion
    }
}
