/*
 * Imports each selected source mailbox file into an Exchange mailbox through the Aspose Exchange
 * web-service client held in Client. For each file it builds a relative folder path from where the
 * file sits under strSourceDirectory. It then finds or creates a matching destination folder and
 * passes the file and that folder to ReadFolderStructure. When user mapping is on, the first path
 * segment picks a user from the parallel lists objListUsers and cc_ListUsers, and Client
 * impersonates that user before destMailboxInfo is refreshed. Bracketed standard-folder tags in
 * the path can route a folder under the mailbox's well-known folders; otherwise the path is placed
 * under the destination root typed in txtDestination. After the loop it writes report entries,
 * resets the UI and shows the completion messages.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Windows.Forms;

using Aspose;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;
using System.Net.Mail;

namespace MBOXConverterWizard
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
        #region Methods..
        /// <summary>
        /// Runs the whole import loop and the closing summary. It reads and writes shared form
        /// fields (strCurrentSourceName, destRootFolderName, destMailboxInfo, folderPathDest,
        /// rootFolderNSFPathDest, selectedMbox, exch2010ImpersonatedUser), which
        /// ReadFolderStructure and the UI code may read. m_bStop is checked only at the top of each
        /// file, so a stop request takes effect between files, not during one.
        /// </summary>
        void CVMLTONSF_WORKER()
        {
            // This outer handler only catches failures outside the per-file block. It shows the
            // message and resets the UI, and skips the summary and report.
            try
            {
                // Stays empty in this method and is only copied into rootFolderNSFPathDest for
                // each file.
                string strRootFolderPath = string.Empty;
                // Used to cut the source directory and one separator off each file path. Every
                // file path is assumed to start with strSourceDirectory. Example: with "C:\Mail"
                // (7 characters), "C:\Mail\Alice\Inbox" gives Substring(8) = "Alice\Inbox".
                int strRootFolderPathLength = strSourceDirectory.Length;
                for (int iCount = 0; iCount < srcMboxFiles.Count; iCount++)
                {
                    try
                    {
                        if (m_bStop)
                        {
                            break;
                        }
                        bool isPSTFile = false;
                        // The result of CheckMboxFile decides two cases. -1 ends the whole run at
                        // once, after UpdateUIValues, with no summary message. 1 marks the file as
                        // PST, which keeps its last path segment as a folder below. Any other
                        // value is treated as a plain mailbox file.
                        int ret = CheckMboxFile(srcMboxFiles[iCount].ToString());

                        if (ret == -1)
                        {
                            UpdateUIValues();
                            return;
                        }

                        if (ret == 1)
                        {
                            isPSTFile = true;
                        }


                        string folderPathTemp = string.Empty;

                        #region Create folder structure in destination mailbox...
                        // The relative path of this file under the source directory. The rest of
                        // the folder-building block works on this value, not on the full path.
                        string srcFileName = (srcMboxFiles[iCount].ToString().Substring(strRootFolderPathLength + 1));
                        // Suffix trimming only runs for relative paths longer than 4 characters.
                        // The 13-character check inside it only runs for paths longer than 13.
                        if (srcFileName.Length > 4)
                        {
                            if (srcFileName.Length > 13)
                            {
                                // The last 13 characters are compared in lower case with that
                                // fixed literal. When they match, they are cut off the relative
                                // path.
                                string temp = srcFileName.Substring(srcFileName.Length - 13, 13);
                                if (temp.ToLower() == "sbd.snm.mbox.")
                                    srcFileName = srcFileName.Substring(0, srcFileName.Length - 13);
                            }
                            // The ".pst" suffix test is case-sensitive. However, Replace then
                            // removes every ".pst" in the relative path, not only the trailing
                            // one.
                            if (srcFileName.Substring(srcFileName.Length - 4, 4)== ".pst") srcFileName = srcFileName.Replace(".pst", "");
                        }
                        // index only acts as a flag here. If neither the source directory nor the
                        // file path holds a backslash, the folder path is not built and
                        // folderPathTemp stays empty.
                        int index = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (index == -1)
                            index = srcMboxFiles[iCount].ToString().LastIndexOf('\\');
                        if (index != -1)
                        {
                            int lastIndex = srcMboxFiles[iCount].ToString().LastIndexOf('\\');
                            if (lastIndex != -1)
                            {
                                // The display name for the UI is the file name after the last
                                // backslash. If it is longer than 40 characters, only its last 40
                                // are kept, with "[...]" in front. Example: a 50-character name
                                // becomes 45 characters.
                                string mailboxName = srcMboxFiles[iCount].ToString().Substring(lastIndex + 1);                                
                                string concatMailboxName = mailboxName;                        
                                if (concatMailboxName.Length > 40)
                                {
                                    concatMailboxName = concatMailboxName.Remove(0, concatMailboxName.Length - 40);
                                    concatMailboxName = "[...]" + concatMailboxName;
                                }                                
                                strCurrentSourceName = concatMailboxName;
                            }                            
                            // Separators are made forward slashes so the loop below and the later
                            // folder code can split on '/' only.
                            srcFileName = srcFileName.Replace("\\", "/");
                            // Peels off one leading segment per pass into folderPathTemp, each
                            // followed by "/". Example: "Alice/Archive/Old" gives folderPathTemp
                            // "Alice/Archive/" and leaves "Old". For a PST file the last part is
                            // appended, giving "Alice/Archive/Old". For other files it is dropped,
                            // so the file maps to its parent path with a trailing slash.
                            while (index != -1)
                            {
                                index = srcFileName.IndexOf('/');
                                if (index != -1)
                                {
                                    string subFolder = srcFileName.Substring(0, index);
                                    folderPathTemp = folderPathTemp + subFolder + "/";
                                    srcFileName = srcFileName.Remove(0, index + 1);
                                }
                                else
                                {                                    
                                    if (isPSTFile)
                                        folderPathTemp += srcFileName;
                                    break;
                                }
                            }
                        }
                        // Read again for each file, so a change to the destination text takes
                        // effect from the next file.
                        destRootFolderName = this.txtDestination.Text.ToString();
                        // Every later branch reassigns this, through GetFolderInfo, FolderExists
                        // or CreateFolder, before it is passed on.
                        ExchangeFolderInfo folder = new ExchangeFolderInfo();
                        if (chkUseMapping.Checked)
                        {
                            // Exceptions not handled inside this block fall into the empty catch
                            // further down. The file then goes on with whatever destMailboxInfo
                            // already holds.
                            try
                            {
                                string mappedUserName = string.Empty;
                                // The user key is the first path segment under the source
                                // directory. Example: "C:\Mail\alice\Inbox" gives "alice". A file
                                // placed directly in the source directory uses its whole file name
                                // as the key.
                                string mapPath = srcMboxFiles[iCount].ToString();
                                mapPath = mapPath.Substring(strSourceDirectory.Length + 1);

                                int mapIndex = mapPath.IndexOf('\\');
                                if (mapIndex != -1)
                                {
                                    mapPath = mapPath.Substring(0, mapIndex);
                                }
                                // An empty key skips this file without any import.
                                if (mapPath == "")
                                    continue;
                                for (int i = 0; i < objListUsers.Count; i++)
                                {
                                    try
                                    {
                                        // An entry matches when either string starts with the
                                        // other, ignoring case. Example: the key "alice" matches
                                        // the entry "alice.smith". The second test searches
                                        // mapPath.Length characters of the entry, so it throws
                                        // when the entry is shorter than the key. The empty catch
                                        // then moves on to the next entry. The first match wins,
                                        // and the same index selects the address from
                                        // cc_ListUsers.
                                        if (mapPath.IndexOf(objListUsers[i], 0, mapPath.Length, StringComparison.OrdinalIgnoreCase) == 0 ||
                                            (objListUsers[i].IndexOf(mapPath, 0, mapPath.Length, StringComparison.OrdinalIgnoreCase) == 0))
                                        {
                                            mappedUserName = cc_ListUsers[i];
                                            break;
                                        }

                                    }
                                    catch
                                    {

                                    }
                                }
                                // A mapped name equal to the literal "[...]" skips this file. Any
                                // other value goes on to impersonation.
                                if (mappedUserName != "[...]")
                                {
                                    try
                                    {
                                        ExchangeMailboxInfo mailboxInfo;
                                        try
                                        {
                                            // On failure there is one retry. If the message says
                                            // the user does not exist, or was not resolved in
                                            // Active Directory while indexSaveToFormat is 22,
                                            // SetupClient rebuilds the client first. Otherwise the
                                            // code waits 5 seconds. If the retry also throws, the
                                            // catch around it skips the file.
                                            Client.ImpersonateUser(ItemChoice.SmtpAddress, mappedUserName);
                                            exch2010ImpersonatedUser = mappedUserName;
                                        }
                                        catch (Exception exeex)
                                        {
                                            if (exeex.Message.IndexOf("user does not exist in the system", 0) != -1 ||
                                                (exeex.Message.IndexOf("user was not resolved in Active Directory", 0) != -1 && indexSaveToFormat == 22))
                                            {
                                                SetupClient();
                                               
                                            }
                                            else
                                            {
                                                //add delay between consecutive impersonations
                                                Thread.Sleep(5000);

                                            }

                                            Client.ImpersonateUser(ItemChoice.SmtpAddress, mappedUserName);
                                            exch2010ImpersonatedUser = mappedUserName;
                                        }
                                        // This refreshes destMailboxInfo for the impersonated
                                        // user. Without mapping, the folder code below uses
                                        // whatever destMailboxInfo already holds.
                                        mailboxInfo = Client.GetMailboxInfo(mappedUserName);
                                        destMailboxInfo = mailboxInfo;
                                    }
                                    catch (Exception)
                                    {
                                        continue;

                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            catch { }


                        }
                        // Published in shared fields for use after this block;
                        // rootFolderNSFPathDest always gets the empty path.
                        folderPathDest = folderPathTemp;
                        rootFolderNSFPathDest = strRootFolderPath;
                        try
                        {
                            string sanitisedFolderName = folderPathTemp;

                            // Standard-folder mode. Bracketed tags in the relative path route the
                            // folder under a well-known folder of the mailbox. Paths without a tag
                            // go under the mailbox root, and the destination root name is not
                            // added.
                            if (chkMapStandardFolders.Checked)
                            {
                                // Default tag names. When translation is on,
                                // GetMappedStandardFolderNames may replace them. Only the inbox,
                                // deleted items, drafts and sent items names are used in the
                                // matching below.
                                string deletedItemsName = "[deleted items]";
                                string inboxName = "[inbox]";
                                string outboxName = "[outbox]";
                                string draftsName = "[drafts]";
                                string sentItemsName = "[sent items]";
                                string otherFolderName1 = "[standard folder 6]";
                                string otherFolderName2 = "[standard folder 7]";
                                if (chkTranslateFolderNames.Checked)
                                {
                                    GetMappedStandardFolderNames(ref deletedItemsName, ref inboxName, ref outboxName, ref draftsName, ref sentItemsName, ref otherFolderName1, ref otherFolderName2);
                                }
                                try
                                {
                                    string folderName = folderPathTemp;
                                    // First pass: the lower-cased path is tested against tag
                                    // suffixes in this order, and the first hit wins. A match
                                    // binds straight to that well-known folder and creates
                                    // nothing. Example: the PST path "alice/[inbox]" resolves to
                                    // InboxUri.
                                    if (folderName.ToLower().EndsWith("[notes]"))
                                        folder = Client.GetFolderInfo(destMailboxInfo.NotesUri);
                                    else if (folderName.ToLower().EndsWith("[tasks]"))
                                        folder = Client.GetFolderInfo(destMailboxInfo.TasksUri);
                                    else if (folderName.ToLower().EndsWith("[inbox]"))
                                        folder = Client.GetFolderInfo(destMailboxInfo.InboxUri);
                                    else if (folderName.ToLower().EndsWith("[deleted items]"))
                                        folder = Client.GetFolderInfo(destMailboxInfo.DeletedItemsUri);
                                    else if (folderName.ToLower().EndsWith("[drafts]"))
                                        folder = Client.GetFolderInfo(destMailboxInfo.DraftsUri);
                                    else if (folderName.ToLower().EndsWith("[sent items]") || folderName.ToLower().EndsWith("[sent]"))
                                        folder = Client.GetFolderInfo(destMailboxInfo.SentItemsUri);
                                    else if (folderName.ToLower().EndsWith("[outbox]"))
                                        folder = Client.GetFolderInfo(destMailboxInfo.OutboxUri);
                                    else if (folderName.ToLower().EndsWith("[journal]"))
                                        folder = Client.GetFolderInfo(destMailboxInfo.JournalUri);
                                    else
                                    {
                                        // Second pass: a marker or "name/" anywhere in the path
                                        // picks the parent folder. The branch removes its marker
                                        // text, turns '/' into '\\', then looks the subpath up
                                        // under that folder and creates it when FolderExists
                                        // leaves folder null. Example: "[inbox]/Projects/" becomes
                                        // "Projects\" under InboxUri.
                                        if (sanitisedFolderName.IndexOf("[notes path]", StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            sanitisedFolderName = sanitisedFolderName.Replace("[notes prefix]", "");
                                            string notesFolderPath = sanitisedFolderName.Replace("/", "\\");
                                            Client.FolderExists(destMailboxInfo.NotesUri, notesFolderPath, out folder);
                                            if (folder == null)
                                                folder = Client.CreateFolder(destMailboxInfo.NotesUri, notesFolderPath);
                                        }
                                        else if (sanitisedFolderName.IndexOf("[tasks path]", StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            sanitisedFolderName = sanitisedFolderName.Replace("[tasks prefix]", "");
                                            string tasksFolderPath = sanitisedFolderName.Replace("/", "\\");
                                            Client.FolderExists(destMailboxInfo.TasksUri, tasksFolderPath, out folder);
                                            if (folder == null)
                                                folder = Client.CreateFolder(destMailboxInfo.TasksUri, tasksFolderPath);
                                        }
                                        else if (sanitisedFolderName.IndexOf("[inbox path]", StringComparison.OrdinalIgnoreCase) != -1 ||
                                            sanitisedFolderName.IndexOf(inboxName + "/", StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            // Here inboxName may be the translated name, so a
                                            // translated standard folder is also recognised and
                                            // stripped from the subpath.
                                            if (sanitisedFolderName.IndexOf(inboxName + "/", StringComparison.OrdinalIgnoreCase) != -1)
                                                sanitisedFolderName = sanitisedFolderName.Replace(inboxName + "/", "");
                                            sanitisedFolderName = sanitisedFolderName.Replace("[inbox prefix]", "");
                                            string inboxFolderPath = sanitisedFolderName.Replace("/", "\\");
                                            Client.FolderExists(destMailboxInfo.InboxUri, inboxFolderPath, out folder);
                                            if (folder == null)
                                                folder = Client.CreateFolder(destMailboxInfo.InboxUri, inboxFolderPath);
                                        }
                                        else if (sanitisedFolderName.IndexOf("[deleted items path]", StringComparison.OrdinalIgnoreCase) != -1 ||
                                            sanitisedFolderName.IndexOf(deletedItemsName + "/", StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            if (sanitisedFolderName.IndexOf(deletedItemsName + "/", StringComparison.OrdinalIgnoreCase) != -1)
                                                sanitisedFolderName = sanitisedFolderName.Replace(deletedItemsName + "/", "");
                                            sanitisedFolderName = sanitisedFolderName.Replace("[deleted items prefix]", "");
                                            string deletedItemsFolderPath = sanitisedFolderName.Replace("/", "\\");
                                            Client.FolderExists(destMailboxInfo.DeletedItemsUri, deletedItemsFolderPath, out folder);
                                            if (folder == null)
                                                folder = Client.CreateFolder(destMailboxInfo.DeletedItemsUri, deletedItemsFolderPath);
                                        }
                                        else if (sanitisedFolderName.IndexOf("[drafts path]", StringComparison.OrdinalIgnoreCase) != -1 ||
                                            sanitisedFolderName.IndexOf(draftsName + "/", StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            if (sanitisedFolderName.IndexOf(draftsName + "/", StringComparison.OrdinalIgnoreCase) != -1)
                                                sanitisedFolderName = sanitisedFolderName.Replace(draftsName + "/", "");
                                            sanitisedFolderName = sanitisedFolderName.Replace("[drafts prefix]", "");
                                            string draftsFolderPath = sanitisedFolderName.Replace("/", "\\");
                                            Client.FolderExists(destMailboxInfo.DraftsUri, draftsFolderPath, out folder);
                                            if (folder == null)
                                                folder = Client.CreateFolder(destMailboxInfo.DraftsUri, draftsFolderPath);
                                        }
                                        else if (sanitisedFolderName.IndexOf("[sent items path]", StringComparison.OrdinalIgnoreCase) != -1 ||
                                            sanitisedFolderName.IndexOf("[sent path]", StringComparison.OrdinalIgnoreCase) != -1 ||
                                            sanitisedFolderName.IndexOf(sentItemsName + "/", StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            // Sent items is reached by either marker, "[sent items
                                            // path]" or "[sent path]", or by the possibly
                                            // translated sent-items name followed by "/".
                                            if (sanitisedFolderName.IndexOf(sentItemsName + "/", StringComparison.OrdinalIgnoreCase) != -1)
                                                sanitisedFolderName = sanitisedFolderName.Replace(sentItemsName + "/", "");
                                            sanitisedFolderName = sanitisedFolderName.Replace("[sent items prefix]", "");
                                            string sentItemsFolderPath = sanitisedFolderName.Replace("/", "\\");
                                            Client.FolderExists(destMailboxInfo.SentItemsUri, sentItemsFolderPath, out folder);
                                            if (folder == null)
                                                folder = Client.CreateFolder(destMailboxInfo.SentItemsUri, sentItemsFolderPath);
                                        }
                                        else if (sanitisedFolderName.IndexOf("[outbox path]", StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            sanitisedFolderName = sanitisedFolderName.Replace("[outbox prefix]", "");
                                            string outboxFolderPath = sanitisedFolderName.Replace("/", "\\");
                                            Client.FolderExists(destMailboxInfo.OutboxUri, outboxFolderPath, out folder);
                                            if (folder == null)
                                                folder = Client.CreateFolder(destMailboxInfo.OutboxUri, outboxFolderPath);
                                        }
                                        else if (sanitisedFolderName.IndexOf("[journal path]", StringComparison.OrdinalIgnoreCase) != -1)
                                        {
                                            sanitisedFolderName = sanitisedFolderName.Replace("[journal prefix]", "");
                                            string journalFolderPath = sanitisedFolderName.Replace("/", "\\");
                                            Client.FolderExists(destMailboxInfo.JournalUri, journalFolderPath, out folder);
                                            if (folder == null)
                                                folder = Client.CreateFolder(destMailboxInfo.JournalUri, journalFolderPath);
                                        }
                                        else
                                        {
                                            // Fallback for paths with no tag: the whole path, with
                                            // backslashes, is found or created under RootUri.
                                            string rootFolderPathNew = sanitisedFolderName.Replace("/", "\\");
                                            try
                                            {
                                                Client.FolderExists(destMailboxInfo.RootUri, rootFolderPathNew, out folder);
                                                if (folder == null)
                                                    folder = Client.CreateFolder(destMailboxInfo.RootUri, rootFolderPathNew);
                                            }
                                            catch
                                            {
                                                // A rethrow, so the error reaches the per-file
                                                // handler, which shows it and ends the run.
                                                throw;
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                    throw;
                                }
                            }
                            else
                            {
                                // Without standard-folder mode, each path segment may be
                                // translated before the path is joined under the destination root
                                // name.
                                if (chkTranslateFolderNames.Checked)
                                {
                                    int folderStructCheck = 0;

                                    #region Build mapped folder path...
                                    // index still holds -1 from the earlier splitting loop. It is
                                    // reset so this loop runs at least once.
                                    index = 0;

                                    string concatMappedFolderName = string.Empty;
                                    // Splits on '/' and handles one segment per pass. Example:
                                    // "Alice/Inbox/" yields "Alice" and "Inbox". Then the empty
                                    // remainder is joined, which keeps the trailing slash unless
                                    // MapFolderName returns text for it.
                                    while (index != -1)
                                    {
                                        index = sanitisedFolderName.IndexOf('/');
                                        if (index != -1)
                                        {
                                            string subFolder = sanitisedFolderName.Substring(0, index);
                                            if (subFolder.Length > 5)
                                            {
                                                string folderExtension = subFolder.Substring(subFolder.Length - 5, 5);
                                                // The ".nsf~" suffix test is case-sensitive and only
                                                // checks segments longer than 5 characters. Replace
                                                // removes every occurrence in the segment.
                                                if (folderExtension == ".nsf~")
                                                {
                                                    subFolder = subFolder.Replace(".nsf~", "");
                                                }
                                            }
                                            string mappedFolderName = string.Empty;

                                            if (chkTranslateFolderNames.Checked)
                                            {
                                                // A non-empty result from MapFolderName replaces the
                                                // segment. An empty result keeps the original name.
                                                mappedFolderName = MapFolderName(ref subFolder);
                                            }
                                            if (mappedFolderName.Length > 0)
                                                subFolder = mappedFolderName;
                                            if (folderStructCheck == 0 && chkMapStandardFolders.Checked)
                                            {
                                                subFolder = string.Empty;
                                            }

                                            if (concatMappedFolderName.Length == 0)
                                            {
                                                concatMappedFolderName += subFolder;
                                            }
                                            else
                                            {
                                                concatMappedFolderName = concatMappedFolderName + "/" + subFolder;
                                            }
                                            sanitisedFolderName = sanitisedFolderName.Remove(0, index + 1);
                                            
                                        }
                                        else
                                        {
                                            string mappedFolderName = string.Empty;
                                            
                                            if (chkTranslateFolderNames.Checked)
                                            {
                                                // The last segment, which may be empty when the path
                                                // ended in '/', is translated the same way. The loop
                                                // then ends.
                                                mappedFolderName = MapFolderName(ref sanitisedFolderName);
                                            }
                                            if (mappedFolderName.Length > 0)
                                                sanitisedFolderName = mappedFolderName;

                                            if (concatMappedFolderName.Length == 0)
                                            {
                                                concatMappedFolderName += sanitisedFolderName;
                                            }
                                            else
                                            {
                                                concatMappedFolderName = concatMappedFolderName + "/" + sanitisedFolderName;
                                            }
                                            break;

                                        }
                                      
                                        folderStructCheck++;
                                    }                                   
                                    sanitisedFolderName = concatMappedFolderName;
                                    #endregion
                                }

                                // Example: with destination root "Imported" and path
                                // "Alice/Inbox/", the folder "Imported\Alice\Inbox\" is looked up
                                // under RootUri and created if missing.
                                string destPath = sanitisedFolderName.Replace("/", "\\");
                                string rootFolderPathNew = destRootFolderName + "\\" + destPath;
                            
                                Client.FolderExists(destMailboxInfo.RootUri, rootFolderPathNew, out folder);
                                if (folder == null)
                                    folder = Client.CreateFolder(destMailboxInfo.RootUri, rootFolderPathNew);
                            }
                        }
                        catch
                        {
                            // A rethrow, so folder lookup or creation errors reach the per-file
                            // handler.
                            throw;
                        }
                        #endregion

                       
                        // Set before the import call so the code it reaches can see which file is
                        // being processed.
                        selectedMbox = srcMboxFiles[iCount].ToString();
                        // Starts the import of this file at the ROOT level, with the resolved
                        // destination folder as the target.
                        ReadFolderStructure(iCount, (int)FolderType.ROOT, null, "", srcMboxFiles[iCount].ToString(), "", null, null, folder);
                    }
                    catch (Exception ex)
                    {
                        // Any error in one file shows its message, resets the UI and ends the
                        // whole run. No summary message or report entry follows.
                        DialogResult res;
                        res = MessageBox.Show(ex.Message);
                        UpdateUIValues();
                        return;
                    }
                }
                // Reached after all files are done or after a stop request; the title tells the
                // two apart by m_bStop.
                string strMailsConversionMessageBoxTitle;
                if (m_bStop)
                    strMailsConversionMessageBoxTitle = "Conversion aborted.";
                else strMailsConversionMessageBoxTitle = "Conversion finished successfully.";
                // In standard-folder mode, folders were placed under well-known folders rather
                // than the typed root. So the location shown is cleared.
                string server = txtDestination.Text.Trim();
                if (chkMapStandardFolders.Checked)
                    server = string.Empty;
                strMailsConversionMessageBoxTitle = strMailsConversionMessageBoxTitle + "\n\nYour database is available here : " + server;

                //Show HyperLink of the destination...
                try
                {
                    // Two report entries are written: the destination, then the status text. Any
                    // error from Generate_Final_Report is ignored by the empty catch.
                    string path = "src=" + "\"" + server;
                    Generate_Final_Report(path);
                    string test;
                    if (m_bStop)
                        test = "Conversion aborted.";
                    else test = "Conversion finished successfully.";
                    Generate_Final_Report("-text=" + "\"" + test + "\"");
                }
                catch
                {
                }
                // The UI is reset before the modal summary, so controls are back in their idle
                // state while the message is shown.
                UpdateUIValues();
                // Show MessageBox...
                DialogResult res1;
                res1 = MainWindow.TopMostMessageBox.Show(strMailsConversionMessageBoxTitle, m_MesgBoxCaption);

                // The extra question is shown only when bShowFollowUpPrompt is set.
                if (bShowFollowUpPrompt)
                {
                    strMailsConversionMessageBoxTitle = "Do you want to make your selected source folder(s) read only ?";
                    DialogResult result = MainWindow.TopMostMessageBox.Show(strMailsConversionMessageBoxTitle, m_MesgBoxCaption);
                }
            }
            catch (Exception exception)
            {
                // Catches errors outside the per-file block. It shows the message and resets the
                // UI, with no summary or report.
                DialogResult res;
                res = MessageBox.Show(exception.Message);
                UpdateUIValues();
            }
        }
        #endregion
    }
}
