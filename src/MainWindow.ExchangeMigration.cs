/*
 * Migrates each file in srcMboxFiles into an Exchange mailbox through the shared Client, then
 * reports the result. For each file it validates with CheckMboxFile, builds a backslash-separated
 * subfolder path from the file's place under strSourceDirectory, may impersonate the user mapped
 * from the first path segment, and finds or creates the target ExchangeFolderInfo, which
 * ReadFolderStructure then receives. Client and destMailboxInfo are used as already set up;
 * nothing here creates them. A stop request ends the loop but still reaches the report and the
 * closing message, while an exception in any file ends the whole run after one message box.
 */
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
        /// <summary>
        /// Every way out of this method calls UpdateUIValues, whether the run completes, stops, is
        /// abandoned by CheckMboxFile or fails, so the form is always reset.
        /// </summary>
        private void MigrateToExchange()
        {
            try
            {
                // Substring(src_length + 1) below skips the root and the separator after it, so
                // each file path must begin with strSourceDirectory.
                int src_length = strSourceDirectory.Length;
                string strF;
                // Files are handled in list order, and the index i is also passed to
                // ReadFolderStructure.
                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {
                        // The stop flag is checked once per file, so a stop takes effect between
                        // files; breaking out still runs the report and the "Conversion Stopped"
                        // message below.
                        if (m_bStop)
                            break;
                        bool val = false;
                        // A result of -1 abandons the whole migration with no report; 1 keeps the
                        // file's own name as the last folder level; any other value leaves val
                        // false, so the path ends at the parent folder.
                        int valins = CheckMboxFile(srcMboxFiles[i].ToString());
                        if (valins == -1)
                        {
                            UpdateUIValues();
                            return;
                        }
                        else if (valins == 1)
                            val = true;
                        string stSubFolderStr = string.Empty;
                        // Path relative to the source root. For example, root "C:\Mail" and file
                        // "C:\Mail\Work.sbd\Q1" give "Work.sbd\Q1".
                        string tst = srcMboxFiles[i].ToString().Substring(src_length + 1);
                        if (tst.Length > 4)
                        {
                            string L13, tt;
                            // A relative path ending in ".sbd/inbox0.sbd" (15 characters, compared
                            // in lower case) loses that tail, so the inbox file maps to its
                            // parent.
                            if (tst.Length > 15)
                            {
                                L13 = tst.Substring(tst.Length - 15, 15);
                                if (L13.ToLower() == ".sbd/inbox0.sbd")
                                    tst = tst.Substring(0, tst.Length - 15);
                            }
                            tt = tst.Substring(tst.Length - 4, 4);
                            // This test is case-sensitive, and when it matches every ".sbd" in the
                            // path is removed, not only the last. For example,
                            // "Local.sbd\Work.sbd" becomes "Local\Work".
                            if (tt == ".sbd")
                                tst = tst.Replace(".sbd", "");
                        }
                        // iflag only gates the split below: it is the last backslash of the source
                        // root, or of the file path if the root has none; when both lack one,
                        // stSubFolderStr stays empty and strCurrentSourceName is not updated.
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
                                // Shortens long names for display: a name over 40 characters keeps
                                // its last 40, prefixed with ".../". For example, a 52-character
                                // name shows as 44 characters.
                                if (newstr.Length > 40)
                                {
                                    newstr = newstr.Remove(0, newstr.Length - 40);
                                    newstr = ".../" + newstr;
                                }
                                strCurrentSourceName = newstr;
                            }

                            // Turns a ".files/maildb-data" part into a backslash so the split
                            // below treats it as a folder break.
                            tst = tst.Replace(".files/maildb-data", "\\");
                            // Each complete segment is appended with a trailing backslash; the
                            // last segment is appended only when val is true. For example,
                            // "Work\Projects\Q1" gives "Work\Projects\", or "Work\Projects\Q1"
                            // with val set.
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
                        // Refreshed for every file; CreateFolder reads this same shared field for
                        // its lookup under the destination root.
                        destRootFolderName = txtDestination.Text.ToString();
                        ExchangeFolderInfo efi_exitstingfolder = new ExchangeFolderInfo();
                        if (chkUseMapping.Checked)
                        {
                            // Any error in this block that the inner handlers do not catch is
                            // swallowed, and the file then continues with the destMailboxInfo
                            // already in place.
                            try
                            {
                                string name = string.Empty, pstName = srcMboxFiles[i].ToString();
                                // pstName becomes the first segment under the source root; for
                                // example, "C:\Mail\sales\Inbox" gives "sales". An empty segment
                                // skips the file.
                                pstName = pstName.Substring(strSourceDirectory.Length + 1);
                                int index = pstName.IndexOf('\\');
                                if (index != (-1))
                                {
                                    pstName = pstName.Substring(0, index);
                                }
                                if (pstName == "")
                                    continue;

                                // Takes the first entry in objListUsers where either name starts
                                // with the other, ignoring case, and uses the address at the same
                                // index in cc_ListUsers. For example, "sales" matches an entry
                                // "sales-team". When pstName is longer than an entry it does not
                                // start with, the second IndexOf gets a count past the entry's end
                                // and throws, and the empty catch treats that as no match.
                                for (int k = 0; k < objListUsers.Count; k++)
                                {
                                    try
                                    {
                                        if (pstName.IndexOf(objListUsers[k], 0, pstName.Length, StringComparison.OrdinalIgnoreCase) == 0
                                            || objListUsers[k].IndexOf(pstName, 0, pstName.Length, StringComparison.OrdinalIgnoreCase) == 0)
                                        {
                                            name = cc_ListUsers[k];
                                            break;
                                        }
                                    }
                                    catch { }
                                }

                                // A file with no mapped user, a failed impersonation or a failed
                                // mailbox lookup is skipped without any message and never reaches
                                // ReadFolderStructure; otherwise destMailboxInfo switches to that
                                // user's mailbox.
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
                                        destMailboxInfo = EMI;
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
                        // Every catch in this block rethrows, so a failed folder lookup or
                        // creation reaches the per-file handler and ends the migration.
                        try
                        {
                            string strexchangeflder = stSubFolderStr;

                            if (chkMapStandardFolders.Checked)
                            {
                                string delName = "iNotes/Trash.sbd";
                                string inboxName = "inbox0.sbd";
                                string outboxName = "iNotes/Outbox.sbd";
                                string draftsName = "iNotes/Drafts.sbd";
                                string sentName = "iNotes/Sent.sbd";
                                string calendarName = "iNotes/Calendar.sbd";
                                string contactsName = "iNotes/Contacts.sbd";
                                // These default names may be replaced by
                                // GetMappedStandardFolderNames; inboxName, delName, draftsName and
                                // sentName then serve as path prefixes in the marker tests.
                                if (chkTranslateFolderNames.Checked)
                                {
                                    GetMappedStandardFolderNames(ref delName, ref inboxName, ref outboxName, ref draftsName, ref sentName, ref calendarName, ref contactsName);
                                }

                                try
                                {
                                    // Suffix tests run first, in this order, on the lower-cased
                                    // path; a match uses the existing well-known folder and
                                    // creates nothing. For example, a path ending in
                                    // "inotes/archive.sbd" goes to Sent Items.
                                    string strExchangeFolderPath = stSubFolderStr;
                                    if (strExchangeFolderPath.ToLower().EndsWith("notes.sbd"))
                                        efi_exitstingfolder = Client.GetFolderInfo(destMailboxInfo.NotesUri);
                                    else if (strExchangeFolderPath.ToLower().EndsWith("tasks.sbd"))
                                        efi_exitstingfolder = Client.GetFolderInfo(destMailboxInfo.TasksUri);
                                    else if (strExchangeFolderPath.ToLower().EndsWith("inbox0.sbd"))
                                        efi_exitstingfolder = Client.GetFolderInfo(destMailboxInfo.InboxUri);
                                    else if (strExchangeFolderPath.ToLower().EndsWith("inotes/trash.sbd"))
                                        efi_exitstingfolder = Client.GetFolderInfo(destMailboxInfo.DeletedItemsUri);
                                    else if (strExchangeFolderPath.ToLower().EndsWith("inotes/drafts.sbd"))
                                        efi_exitstingfolder = Client.GetFolderInfo(destMailboxInfo.DraftsUri);
                                    else if (strExchangeFolderPath.ToLower().EndsWith("inotes/sent.sbd") || strExchangeFolderPath.ToLower().EndsWith("inotes/archive.sbd"))
                                        efi_exitstingfolder = Client.GetFolderInfo(destMailboxInfo.SentItemsUri);
                                    else if (strExchangeFolderPath.ToLower().EndsWith("inotes/outbox.sbd"))
                                        efi_exitstingfolder = Client.GetFolderInfo(destMailboxInfo.OutboxUri);
                                    else if (strExchangeFolderPath.ToLower().EndsWith("journal"))
                                        efi_exitstingfolder = Client.GetFolderInfo(destMailboxInfo.JournalUri);
                                    else
                                    {
                                        // The first marker found anywhere in the path picks the
                                        // parent folder, so a path holding both "notes.sbd" and
                                        // "inbox0.sbd" goes under Notes. The marker is passed to
                                        // RemoveIgnoringCase, every backslash is then deleted
                                        // rather than turned into a separator, so a remainder of
                                        // "A\B\" becomes "AB", and that name is found with
                                        // FolderExists or created when FolderExists returns null.
                                        if (strexchangeflder.IndexOf("notes.sbd", StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            strexchangeflder = RemoveIgnoringCase(strexchangeflder, "notes.sbd");
                                            string notesstr = strexchangeflder.Replace("\\", "");
                                            //New Folder creation with the current User/ Impersonated user path
                                            Client.FolderExists(destMailboxInfo.NotesUri, notesstr, out efi_exitstingfolder);
                                            if (efi_exitstingfolder == null)
                                                efi_exitstingfolder = Client.CreateFolder(destMailboxInfo.NotesUri, notesstr);
                                        }
                                        else if (strexchangeflder.IndexOf("tasks.sbd", StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            strexchangeflder = RemoveIgnoringCase(strexchangeflder, "tasks.sbd");
                                            string taskstr = strexchangeflder.Replace("\\", "");
                                            //New Folder creation with the current User/ Impersonated user path
                                            bool blnT = Client.FolderExists(destMailboxInfo.TasksUri, taskstr, out efi_exitstingfolder);
                                            if (efi_exitstingfolder == null)
                                                efi_exitstingfolder = Client.CreateFolder(destMailboxInfo.TasksUri, taskstr);
                                        }
                                        else if (strexchangeflder.IndexOf("inbox0.sbd", StringComparison.OrdinalIgnoreCase) != -1
                                             || strexchangeflder.IndexOf(inboxName + "\\", StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            // Both the inboxName-plus-backslash prefix and the
                                            // literal "inbox0.sbd" are stripped before the lookup
                                            // under InboxUri.
                                            if (strexchangeflder.IndexOf(inboxName + "\\", StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                strexchangeflder = RemoveIgnoringCase(strexchangeflder, inboxName + "\\");
                                            }
                                            strexchangeflder = RemoveIgnoringCase(strexchangeflder, "inbox0.sbd");
                                            string inboxstr = strexchangeflder.Replace("\\", "");
                                            //New Folder creation with the current User/ Impersonated user path
                                            Client.FolderExists(destMailboxInfo.InboxUri, inboxstr, out efi_exitstingfolder);
                                            if (efi_exitstingfolder == null)
                                                efi_exitstingfolder = Client.CreateFolder(destMailboxInfo.InboxUri, inboxstr);
                                        }
                                        else if (strexchangeflder.IndexOf("Trash.sbd", StringComparison.OrdinalIgnoreCase) != -1 || strexchangeflder.IndexOf(delName + "\\", StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            // Trash paths, found by the literal "Trash.sbd" or by
                                            // the delName prefix, go under DeletedItemsUri.
                                            if (strexchangeflder.IndexOf(delName + "\\", StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                strexchangeflder = RemoveIgnoringCase(strexchangeflder, delName + "\\");
                                            }
                                            strexchangeflder = RemoveIgnoringCase(strexchangeflder, "Trash.sbd");
                                            string delstr = strexchangeflder.Replace("\\", "");
                                            //New Folder creation with the current User/ Impersonated user path
                                            bool blnDT = Client.FolderExists(destMailboxInfo.DeletedItemsUri, delstr, out efi_exitstingfolder);
                                            if (efi_exitstingfolder == null)
                                                efi_exitstingfolder = Client.CreateFolder(destMailboxInfo.DeletedItemsUri, delstr);
                                        }
                                        else if (strexchangeflder.IndexOf("drafts.sbd", StringComparison.OrdinalIgnoreCase) != -1 || strexchangeflder.IndexOf(draftsName + "\\", StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            // Same strip, look up and create steps as the inbox
                                            // branch, with draftsName as the prefix and DraftsUri
                                            // as the parent.
                                            if (strexchangeflder.IndexOf(draftsName + "\\", StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                strexchangeflder = RemoveIgnoringCase(strexchangeflder, draftsName + "\\");
                                            }
                                            strexchangeflder = RemoveIgnoringCase(strexchangeflder, "drafts.sbd");
                                            string drftstr = strexchangeflder.Replace("\\", "");
                                            //New Folder creation with the current User/ Impersonated user path
                                            bool blnDrt = Client.FolderExists(destMailboxInfo.DraftsUri, drftstr, out efi_exitstingfolder);
                                            if (efi_exitstingfolder == null)
                                                efi_exitstingfolder = Client.CreateFolder(destMailboxInfo.DraftsUri, drftstr);
                                        }

                                        else if (strexchangeflder.IndexOf("sent.sbd", StringComparison.OrdinalIgnoreCase) != -1
                                            || strexchangeflder.IndexOf("Archive2.sbd", StringComparison.OrdinalIgnoreCase) != -1
                                            || strexchangeflder.IndexOf(sentName + "\\", StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            // Paths marked "sent.sbd", "Archive2.sbd" or the
                                            // sentName prefix all go under SentItemsUri; the
                                            // prefix is stripped first, then both literal markers.
                                            if (strexchangeflder.IndexOf(sentName + "\\", StringComparison.OrdinalIgnoreCase) != -1)
                                            {
                                                strexchangeflder = RemoveIgnoringCase(strexchangeflder, sentName + "\\");
                                            }
                                            strexchangeflder = RemoveIgnoringCase(strexchangeflder, "sent.sbd");
                                            strexchangeflder = RemoveIgnoringCase(strexchangeflder, "Archive2.sbd");
                                            string sentstr = strexchangeflder.Replace("\\", "");
                                            //New Folder creation with the current User/ Impersonated user path
                                            bool blnS = Client.FolderExists(destMailboxInfo.SentItemsUri, sentstr, out efi_exitstingfolder);
                                            if (efi_exitstingfolder == null)
                                                efi_exitstingfolder = Client.CreateFolder(destMailboxInfo.SentItemsUri, sentstr);
                                        }
                                        else if (strexchangeflder.IndexOf("outbox.sbd", StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            strexchangeflder = RemoveIgnoringCase(strexchangeflder, "outbox.sbd");
                                            string outboxstr = strexchangeflder.Replace("\\", "");
                                            //New Folder creation with the current User/ Impersonated user path
                                            bool blnObx = Client.FolderExists(destMailboxInfo.OutboxUri, outboxstr, out efi_exitstingfolder);
                                            if (efi_exitstingfolder == null)
                                                efi_exitstingfolder = Client.CreateFolder(destMailboxInfo.OutboxUri, outboxstr);
                                        }
                                        else if (strexchangeflder.IndexOf("journal.sbd", StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            strexchangeflder = RemoveIgnoringCase(strexchangeflder, "journal.sbd");
                                            string jrnlstr = strexchangeflder.Replace("\\", "");
                                            //New Folder creation with the current User/ Impersonated user path
                                            bool blnJ = Client.FolderExists(destMailboxInfo.JournalUri, jrnlstr, out efi_exitstingfolder);
                                            if (efi_exitstingfolder == null)
                                                efi_exitstingfolder = Client.CreateFolder(destMailboxInfo.JournalUri, jrnlstr);
                                        }
                                        else
                                        {
                                            // With no marker matched, the path with its
                                            // backslashes deleted is found or created directly
                                            // under the mailbox root, not under
                                            // destRootFolderName.
                                            string rstr = strexchangeflder.Replace("\\", "");
                                            try
                                            {
                                                bool blnX = Client.FolderExists(destMailboxInfo.RootUri, rstr, out efi_exitstingfolder);
                                                if (efi_exitstingfolder == null)
                                                    efi_exitstingfolder = Client.CreateFolder(destMailboxInfo.RootUri, rstr);
                                            }
                                            catch
                                            {
                                                // Rethrows with the original stack so the failure
                                                // reaches the per-file handler.
                                                throw;
                                            }
                                        }
                                    }
                                }
                                catch { throw; }
                            }
                            else
                            {
                                // Without standard-folder mapping, this pass strips a
                                // case-sensitive ".sbd" ending from each inner segment, passes
                                // every segment through MapFolderName, whose non-empty result
                                // replaces it, and joins the segments with backslashes.
                                if (chkTranslateFolderNames.Checked)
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
                                                if (chkTranslateFolderNames.Checked)
                                                {
                                                    // replaced files with undesired names
                                                    gstr = MapFolderName(ref tstr);
                                                }
                                                if (gstr.Length > 0) tstr = gstr;
                                                if (sCount == 0 && chkMapStandardFolders.Checked)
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
                                                // Drops the consumed segment and its separator; for
                                                // example, "A\B\C" leaves "B\C", then "C", which has
                                                // no backslash and ends the loop.
                                                tst_path = tst_path.Remove(0, sflag + 1);

                                            }
                                            else
                                            {
                                                string gstr = string.Empty;
                                                if (chkTranslateFolderNames.Checked)
                                                {
                                                    // replaced files with undesired names
                                                    gstr = MapFolderName(ref tst_path);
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
                                // Backslashes are deleted here, so the joined segments run
                                // together before the destination root is prefixed. For example,
                                // destination "Archive" and "Work\Q1" give "Archive\WorkQ1", found
                                // or created under RootUri.
                                string tlf1 = strexchangeflder.Replace("\\", "");
                                string tlf = destRootFolderName + "\\" + tlf1;
                                Client.FolderExists(destMailboxInfo.RootUri, tlf, out efi_exitstingfolder);
                                if (efi_exitstingfolder == null)
                                    efi_exitstingfolder = Client.CreateFolder(destMailboxInfo.RootUri, tlf);
                            }

                        }
                        catch { throw; }
                        selectedMbox = srcMboxFiles[i].ToString();
                        // ReadFolderStructure receives the file index, the ROOT folder type, the
                        // file path and the Exchange folder resolved above.
                        ReadFolderStructure(i, (int)FolderType.ROOT, null, "", srcMboxFiles[i].ToString(), "", null, null, efi_exitstingfolder);
                    }
                    catch (Exception ex)
                    {
                        // Any exception for a file, including a rethrown folder error, shows its
                        // message and ends the whole run, skipping the remaining files, the report
                        // and the closing message.
                        MessageBox.Show(ex.Message);
                        UpdateUIValues();
                        return;
                    }
                }
                // The report and closing message name the destination text box, or nothing when
                // standard folders are mapped, because folders then go to well-known mailbox
                // folders rather than under one destination root.
                string rpt_name = txtDestination.Text.Trim();
                if (chkMapStandardFolders.Checked)
                    rpt_name = string.Empty;
                // Report errors are swallowed so they cannot stop the closing message.
                try
                {
                    string HtnStr = "<br><H2 align=\"center\">" + "File Name :" + rpt_name;
                    Generate_Final_Report(HtnStr);
                    if (m_bStop)
                        Generate_Final_Report(string.Concat(new string[] { "<br><H2 align=\"center\">Source File Name :</H3></br>" }));
                    else
                        Generate_Final_Report(string.Concat(new string[] { "<br><H2 align=\"center\">Source File Name :</H3></br>" }));
                }
                catch { }
                // A stopped run gets this message with the same destination suffix as a completed
                // one.
                if (m_bStop)
                    strF = "Conversion Stopped";
                else
                    strF = "Conversion Completed Successfully";
                string strTmp = txtDestination.Text.ToString().Trim();
                if (chkMapStandardFolders.Checked) strTmp = string.Empty;

                strF = strF + "\nFiles are successfully created at the destination, " + strTmp;
                // UpdateUIValues runs before the modal message boxes, so the form is reset while
                // the user reads them.
                UpdateUIValues();

                DialogResult result = TopMostMessageBox.Show(strF, m_MesgBoxCaption);
                if (bShowFollowUpPrompt)
                {
                    strF = "Do you want to create a template?";
                    DialogResult result1 = TopMostMessageBox.Show(strF, m_MesgBoxCaption);
                }
            }
            catch (Exception ex)
            {
                // Catches errors outside the per-file handler, shows the message and resets the
                // form.
                DialogResult result1 = MessageBox.Show(ex.Message);
                UpdateUIValues();
            }

        }
        #endregion
    }
}
