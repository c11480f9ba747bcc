/*
 * Converts or exports each mailbox file listed in srcMboxFiles. For each file it first builds a
 * folder tree under the path in txtDestination.Text that mirrors the file's path relative to
 * strSourceDirectory, then passes that folder and the file path to ReadFolderStructure. The four
 * methods run the same loop and differ in the integer they pass (16, 19, 2 or 1); ConvertToMsg
 * also nests files whose path ends in one of two table strings one level deeper. All four share
 * form state: strSourceDirectory must lead every listed path, m_bStop is read before each file,
 * and strCurrentSourceName is written for each file. After the loop each method refreshes the UI,
 * shows a summary and an optional follow-up message, then opens the destination in Explorer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Aspose.Email.Mapi;
using Aspose.Email.Tools.Search;
using System.Diagnostics;

namespace MBOXConverterWizard
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// Handles files in list order. An exception for one file is shown in a message box and the
        /// loop moves on to the next file. A CheckMboxFile result of -1 ends the whole run at once,
        /// after UpdateUIValues, with no summary and no Explorer window. A set m_bStop ends the
        /// loop before the next file but still shows the summary, with the stopped text.
        /// </summary>
        void ConvertToNumberedEml()
        {
            try
            {
                // The length of the source root, used below to cut each listed path down to its
                // part under that root. A null strSourceDirectory throws here into the outer catch
                // before any file is read.
                int srcDirLen = strSourceDirectory.Length;
                string strResult;
                string strOutputDirectory = String.Empty;
                // strOutputDirectory is declared outside this loop but reassigned for every file
                // below, so one file's nested folders never carry over to the next file.
                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {
                        if (m_bStop == true)
                            break;
                        bool bOutlook = false;
                        // A result of -1 aborts the run and 1 sets bOutlook. Any other value
                        // leaves bOutlook false, and bOutlook only changes how the last path
                        // segment is handled in the folder walk.
                        int nOutlookPST = CheckMboxFile(srcMboxFiles[i].ToString());
                        if (nOutlookPST == -1)
                        {
                            UpdateUIValues();
                            return;
                        }
                        else if (nOutlookPST == 1)
                        {
                            bOutlook = true;
                        }

                        string strFolderName = string.Empty;
                        // Takes the text after the last backslash. For example,
                        // "C:\Mail\Inbox.mbx" stores "Inbox.mbx" in strCurrentSourceName and
                        // "Inbox" in strFolderName. A path with no backslash leaves
                        // strCurrentSourceName holding the previous file's name.
                        int nFolderIndex = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (!(nFolderIndex == -1))
                        {
                            strFolderName = srcMboxFiles[i].ToString().Substring(nFolderIndex + 1);
                            strCurrentSourceName = strFolderName;

                            nFolderIndex = strFolderName.ToString().LastIndexOf('.');
                            if (!(nFolderIndex == -1))
                                strFolderName = strFolderName.ToString().Substring(0, nFolderIndex);
                        }

                        string strPSTFileName = String.Empty;
                        string strSourceDir = String.Empty;
                        // The base output folder is the destination plus the last segment of
                        // strSourceDirectory. Source "C:\Data\Archive.pst" with destination
                        // "D:\Out" gives "D:\Out\Archive". ".pst" is removed only when the segment
                        // is longer than four characters and ends with it in lower case.
                        nFolderIndex = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (!(nFolderIndex == -1))
                        {
                            strSourceDir=strSourceDirectory.ToString().Substring(nFolderIndex + 1);
                            if(strSourceDir.Length>4)
                            {
                                string strExtension=strSourceDir.Substring(strSourceDir.Length-4,4);
                                if(strExtension==".pst")
                                    strSourceDir=strSourceDir.Replace(".pst","");
                            }
                            strPSTFileName = strSourceDir;

                            // need to create sub-folder
                            try
                            {
                                // A failure to create this folder is ignored, and
                                // strOutputDirectory keeps the path anyway. The CreateDirectory
                                // calls in the walk below are outside this try, so their errors go
                                // to the per-file catch instead.
                                strOutputDirectory = txtDestination.Text + "\\" + strPSTFileName;

                                if (!System.IO.Directory.Exists(strOutputDirectory))
                                {
                                    System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(strOutputDirectory);
                                }
                            }
                            catch
                            {

                            }
                        }
                        else
                        {
                            // With no backslash in strSourceDirectory, the output starts at the
                            // destination itself, with no folder named after the source.
                            strOutputDirectory = txtDestination.Text;
                        }
                        // Cuts the source root and one separator off the file path, so root
                        // "C:\Data" and file "C:\Data\Mail\Inbox" give "Mail\Inbox". This relies
                        // on every listed path starting with strSourceDirectory plus a separator.
                        // A shorter path throws here and is reported by the per-file catch.
                        string strSrcMboxFileName = srcMboxFiles[i].ToString().Substring(srcDirLen + 1);
                        if (strSrcMboxFileName.Length > 4)
                        {
                            // A trailing ".sbd\crashlog" of 13 characters, in any case, is
                            // dropped. So "Inbox.sbd\crashlog" becomes "Inbox", and the walk below
                            // treats Inbox as the last segment.
                            if (strSrcMboxFileName.Length > 13)
                            {
                                string sTemp = strSrcMboxFileName.Substring(strSrcMboxFileName.Length - 13, 13);
                                if (sTemp.ToLower() == ".sbd\\crashlog")
                                    strSrcMboxFileName = strSrcMboxFileName.Substring(0, strSrcMboxFileName.Length - 13);
                            }
                            // The extension test reads the last four characters of the name after
                            // any crashlog trim. ".pst" is matched case-sensitively, so
                            // "Mail\Old.pst" becomes "Mail\Old" while "Mail\Old.PST" is left as it
                            // is.
                            string strExtension = strSrcMboxFileName.Substring(strSrcMboxFileName.Length - 4, 4);
                            if (strExtension == ".pst")
                                strSrcMboxFileName = strSrcMboxFileName.Replace(".pst", "");
                        }

                        // This index only gates the walk. The walk runs when strSourceDirectory
                        // contains a backslash, or failing that, when the file path does. Inside
                        // the loop the index is reassigned on each pass, and the loop ends only
                        // through the break in the else branch.
                        nFolderIndex = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (nFolderIndex == -1)
                            nFolderIndex = srcMboxFiles[i].ToString().LastIndexOf('\\');

                        if (!(nFolderIndex == -1))
                        {
                            while (!(nFolderIndex == -1))
                            {
                                // Each pass takes the first segment of the relative name and
                                // appends it to the output path, creating that folder when
                                // missing. For example, "Mail\Sub\Inbox" adds "Mail", then "Sub",
                                // and leaves "Inbox" for the final pass.
                                nFolderIndex = strSrcMboxFileName.IndexOf('\\');

                                if (!(nFolderIndex == -1))
                                {
                                    string strHoldPstFileName = strSrcMboxFileName.Substring(0, nFolderIndex);

                                    if (!System.IO.Directory.Exists(strOutputDirectory + "\\" + strHoldPstFileName))
                                    {
                                        strOutputDirectory = strOutputDirectory + "\\" + strHoldPstFileName;
                                        System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(strOutputDirectory);
                                    }
                                    else
                                        strOutputDirectory = strOutputDirectory + "\\" + strHoldPstFileName;

                                    // Removing the segment together with its backslash lets the
                                    // next IndexOf find the following separator. Once no separator
                                    // is left, the else branch runs.
                                    strSrcMboxFileName = strSrcMboxFileName.Remove(0, nFolderIndex + 1);
                                }
                                else
                                {
                                    // The remaining segment is the file's own name, and it becomes
                                    // a further folder only when bOutlook is set. For "Mail\Inbox"
                                    // under "D:\Out\Data", a plain file goes to "D:\Out\Data\Mail"
                                    // and an Outlook one goes to "D:\Out\Data\Mail\Inbox".
                                    string strHoldPstFileName = strSrcMboxFileName;

                                    if (bOutlook && !System.IO.Directory.Exists(strOutputDirectory + "\\" + strHoldPstFileName))
                                    {
                                        strOutputDirectory = strOutputDirectory + "\\" + strHoldPstFileName;
                                        System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(strOutputDirectory);
                                    }
                                    else if (bOutlook)
                                    {
                                        // An Outlook file whose folder already exists still has
                                        // the segment appended, without a create call.
                                        strOutputDirectory = strOutputDirectory + "\\" + strHoldPstFileName;
                                    }
                                    break;
                                }
                            }
                        }
                        // Passes the file index, the folder built above and the full source path;
                        // the remaining arguments are empty or null. The second argument, 16, is
                        // the only difference in this call among the first three methods.
                        ReadFolderStructure(i, 16, null, strOutputDirectory, srcMboxFiles[i].ToString(), String.Empty, null, null, null);

                    }
                    catch (System.Exception ex)
                    {
                        // Reporting here keeps one failing file from ending the run, so the next
                        // file is still processed.
                        MessageBox.Show(ex.Message);
                    }
                }

                // Picks key 21248 when m_bStop is set and 21287 otherwise. The joining text 21356
                // and the trimmed destination are then appended to it.
                if (m_bStop == true)
                    strResult = StringTable.Get(21248);
                else
                    strResult = StringTable.Get(21287);

                strResult = strResult + StringTable.Get(21356) + txtDestination.Text.Trim(); 
                // Resetting to the destination root means Explorer opens txtDestination.Text
                // itself, not the last file's subfolder. This path uses the text as typed, while
                // the message shows it trimmed.
                strOutputDirectory = txtDestination.Text;
                // UpdateUIValues runs before the modal boxes, and each box blocks until it is
                // dismissed. So Explorer opens only after the user has closed them.
                UpdateUIValues();
                DialogResult dlgResult = TopMostMessageBox.Show(strResult, m_MesgBoxCaption);




                // When bShowFollowUpPrompt is set, a second message with key 21423 follows the
                // summary.
                if (bShowFollowUpPrompt)
                {

                    strResult =StringTable.Get(21423);
                    dlgResult = TopMostMessageBox.Show(strResult, m_MesgBoxCaption);
                }
                // Explorer is launched only if the destination root exists at this point. A
                // missing one is passed over without an error.
                if (Directory.Exists(strOutputDirectory))
                {
                    System.Diagnostics.Process.Start("explorer.exe", strOutputDirectory);
                }            
            }
            catch (System.Exception ex)
            {
                // Catches what escapes the per-file handling, such as a null strSourceDirectory or
                // an error from UpdateUIValues or the message boxes. The remaining summary and
                // Explorer steps are then skipped.
                DialogResult dlgResult = MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Same flow as ConvertToNumberedEml, but passes 19 to ReadFolderStructure. Every path
        /// rule, stop check and message step described there applies here unchanged.
        /// </summary>
        void ExportCsvList()
        {
            try
            {
                int srcDirLen = strSourceDirectory.Length;
                string strResult;
                string strOutputDirectory = String.Empty;
                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {
                        if (m_bStop == true)
                            break;
                        bool bOutlook = false;
                        // As in the other methods, -1 returns at once without a summary, and 1
                        // turns on the extra folder for the file's own name.
                        int nOutlookPST = CheckMboxFile(srcMboxFiles[i].ToString());
                        if (nOutlookPST == -1)
                        {
                            UpdateUIValues();
                            return;
                        }
                        else if (nOutlookPST == 1)
                        {
                            bOutlook = true;
                        }

                        string strFolderName = string.Empty;
                        int nFolderIndex = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (!(nFolderIndex == -1))
                        {
                            strFolderName = srcMboxFiles[i].ToString().Substring(nFolderIndex + 1);
                            strCurrentSourceName = strFolderName;

                            nFolderIndex = strFolderName.ToString().LastIndexOf('.');
                            if (!(nFolderIndex == -1))
                                strFolderName = strFolderName.ToString().Substring(0, nFolderIndex);
                        }

                        string strPSTFileName = String.Empty;
                        string strSourceDir = String.Empty;
                        // Rebuilt for every file from strSourceDirectory, so the nested folders
                        // added for the previous file are discarded.
                        nFolderIndex = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (!(nFolderIndex == -1))
                        {
                            strSourceDir=strSourceDirectory.ToString().Substring(nFolderIndex + 1);
                            if(strSourceDir.Length>4)
                            {
                                string strExtension=strSourceDir.Substring(strSourceDir.Length-4,4);
                                if(strExtension==".pst")
                                    strSourceDir=strSourceDir.Replace(".pst","");
                            }
                            strPSTFileName = strSourceDir;

                            // need to create sub-folder
                            try
                            {
                                strOutputDirectory = txtDestination.Text + "\\" + strPSTFileName;

                                if (!System.IO.Directory.Exists(strOutputDirectory))
                                {
                                    System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(strOutputDirectory);
                                }
                            }
                            catch
                            {

                            }
                        }
                        else
                        {
                            strOutputDirectory = txtDestination.Text;
                        }
                        // Depends on each listed path beginning with strSourceDirectory and one
                        // separator. Otherwise the substring is misaligned or throws into the
                        // per-file catch.
                        string strSrcMboxFileName = srcMboxFiles[i].ToString().Substring(srcDirLen + 1);
                        if (strSrcMboxFileName.Length > 4)
                        {
                            if (strSrcMboxFileName.Length > 13)
                            {
                                string sTemp = strSrcMboxFileName.Substring(strSrcMboxFileName.Length - 13, 13);
                                if (sTemp.ToLower() == ".sbd\\crashlog")
                                    strSrcMboxFileName = strSrcMboxFileName.Substring(0, strSrcMboxFileName.Length - 13);
                            }
                            string strExtension = strSrcMboxFileName.Substring(strSrcMboxFileName.Length - 4, 4);
                            if (strExtension == ".pst")
                                strSrcMboxFileName = strSrcMboxFileName.Replace(".pst", "");
                        }

                        // Only gates the walk below. The loop itself ends through the break once
                        // the relative name has no backslash left.
                        nFolderIndex = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (nFolderIndex == -1)
                            nFolderIndex = srcMboxFiles[i].ToString().LastIndexOf('\\');

                        if (!(nFolderIndex == -1))
                        {
                            while (!(nFolderIndex == -1))
                            {
                                nFolderIndex = strSrcMboxFileName.IndexOf('\\');

                                if (!(nFolderIndex == -1))
                                {
                                    string strHoldPstFileName = strSrcMboxFileName.Substring(0, nFolderIndex);

                                    if (!System.IO.Directory.Exists(strOutputDirectory + "\\" + strHoldPstFileName))
                                    {
                                        strOutputDirectory = strOutputDirectory + "\\" + strHoldPstFileName;
                                        System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(strOutputDirectory);
                                    }
                                    else
                                        strOutputDirectory = strOutputDirectory + "\\" + strHoldPstFileName;

                                    strSrcMboxFileName = strSrcMboxFileName.Remove(0, nFolderIndex + 1);
                                }
                                else
                                {
                                    string strHoldPstFileName = strSrcMboxFileName;

                                    // Without bOutlook, output stays at the file's parent folder.
                                    // With it, the file's own name becomes one more folder level.
                                    if (bOutlook && !System.IO.Directory.Exists(strOutputDirectory + "\\" + strHoldPstFileName))
                                    {
                                        strOutputDirectory = strOutputDirectory + "\\" + strHoldPstFileName;
                                        System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(strOutputDirectory);
                                    }
                                    else if (bOutlook)
                                    {
                                        strOutputDirectory = strOutputDirectory + "\\" + strHoldPstFileName;
                                    }
                                    break;
                                }
                            }
                        }
                        // The same call as in the other methods, except for the selector value 19.
                        ReadFolderStructure(i, 19, null, strOutputDirectory, srcMboxFiles[i].ToString(), String.Empty, null, null, null);

                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }

                // A stopped run still reaches this point through the break and reports the stopped
                // text. An abort from CheckMboxFile never gets here.
                if (m_bStop == true)
                    strResult = StringTable.Get(21248);
                else
                    strResult = StringTable.Get(21287);

                strResult = strResult + StringTable.Get(21356) + txtDestination.Text.Trim(); 
                // Explorer is pointed at the destination root, not the last per-file folder.
                strOutputDirectory = txtDestination.Text;
                UpdateUIValues();
                DialogResult dlgResult = TopMostMessageBox.Show(strResult, m_MesgBoxCaption);




                if (bShowFollowUpPrompt)
                {

                    strResult =StringTable.Get(21423);
                    dlgResult = TopMostMessageBox.Show(strResult, m_MesgBoxCaption);
                }
                // The check keeps Explorer from being started on a destination that does not
                // exist.
                if (Directory.Exists(strOutputDirectory))
                {
                    System.Diagnostics.Process.Start("explorer.exe", strOutputDirectory);
                }

            }
            catch (System.Exception ex)
            {
                // Errors outside the per-file try land here, and the rest of the summary is
                // skipped.
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Same flow as ConvertToNumberedEml, but passes 2 to ReadFolderStructure. The folder tree
        /// under the destination is built by the same rules.
        /// </summary>
        void ConvertToEml()
        {
            try
            {
                int srcDirLen = strSourceDirectory.Length;
                string strResult;
                string strOutputDirectory = String.Empty;
                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {
                        if (m_bStop == true)
                            break;
                        bool bOutlook = false;
                        // A result of -1 stops the whole run here, including files not yet
                        // processed, and skips the summary.
                        int nOutlookPST = CheckMboxFile(srcMboxFiles[i].ToString());
                        if (nOutlookPST == -1)
                        {
                            UpdateUIValues();
                            return;
                        }
                        else if (nOutlookPST == 1)
                        {
                            bOutlook = true;
                        }

                        string strFolderName = string.Empty;
                        int nFolderIndex = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (!(nFolderIndex == -1))
                        {
                            strFolderName = srcMboxFiles[i].ToString().Substring(nFolderIndex + 1);
                            strCurrentSourceName = strFolderName;

                            nFolderIndex = strFolderName.ToString().LastIndexOf('.');
                            if (!(nFolderIndex == -1))
                                strFolderName = strFolderName.ToString().Substring(0, nFolderIndex);
                        }

                        string strPSTFileName = String.Empty;
                        string strSourceDir = String.Empty;
                        // For source "C:\Data\Export" and destination "D:\Out", every file's tree
                        // starts at "D:\Out\Export".
                        nFolderIndex = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (!(nFolderIndex == -1))
                        {
                            strSourceDir=strSourceDirectory.ToString().Substring(nFolderIndex + 1);
                            if(strSourceDir.Length>4)
                            {
                                string strExtension=strSourceDir.Substring(strSourceDir.Length-4,4);
                                if(strExtension==".pst")
                                    strSourceDir=strSourceDir.Replace(".pst","");
                            }
                            strPSTFileName = strSourceDir;

                            // need to create sub-folder
                            try
                            {
                                strOutputDirectory = txtDestination.Text + "\\" + strPSTFileName;

                                if (!System.IO.Directory.Exists(strOutputDirectory))
                                {
                                    System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(strOutputDirectory);
                                }
                            }
                            catch
                            {

                            }
                        }
                        else
                        {
                            strOutputDirectory = txtDestination.Text;
                        }
                        // Yields the path under the source root, for example "Mail\Inbox". The
                        // steps below trim a crashlog tail and ".pst" from it.
                        string strSrcMboxFileName = srcMboxFiles[i].ToString().Substring(srcDirLen + 1);
                        if (strSrcMboxFileName.Length > 4)
                        {
                            if (strSrcMboxFileName.Length > 13)
                            {
                                string sTemp = strSrcMboxFileName.Substring(strSrcMboxFileName.Length - 13, 13);
                                if (sTemp.ToLower() == ".sbd\\crashlog")
                                    strSrcMboxFileName = strSrcMboxFileName.Substring(0, strSrcMboxFileName.Length - 13);
                            }
                            string strExtension = strSrcMboxFileName.Substring(strSrcMboxFileName.Length - 4, 4);
                            if (strExtension == ".pst")
                                strSrcMboxFileName = strSrcMboxFileName.Replace(".pst", "");
                        }

                        // Tests strSourceDirectory first and the file path second. The walk is
                        // skipped only if neither has a backslash, leaving output at the base
                        // folder.
                        nFolderIndex = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (nFolderIndex == -1)
                            nFolderIndex = srcMboxFiles[i].ToString().LastIndexOf('\\');

                        if (!(nFolderIndex == -1))
                        {
                            while (!(nFolderIndex == -1))
                            {
                                // Each found separator adds one folder level. For example,
                                // "A\B\Inbox" yields base\A\B before the final segment is handled.
                                nFolderIndex = strSrcMboxFileName.IndexOf('\\');

                                if (!(nFolderIndex == -1))
                                {
                                    string strHoldPstFileName = strSrcMboxFileName.Substring(0, nFolderIndex);

                                    if (!System.IO.Directory.Exists(strOutputDirectory + "\\" + strHoldPstFileName))
                                    {
                                        strOutputDirectory = strOutputDirectory + "\\" + strHoldPstFileName;
                                        System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(strOutputDirectory);
                                    }
                                    else
                                        strOutputDirectory = strOutputDirectory + "\\" + strHoldPstFileName;

                                    strSrcMboxFileName = strSrcMboxFileName.Remove(0, nFolderIndex + 1);
                                }
                                else
                                {
                                    // Only bOutlook adds the file's own name as a folder here.
                                    string strHoldPstFileName = strSrcMboxFileName;

                                    if (bOutlook && !System.IO.Directory.Exists(strOutputDirectory + "\\" + strHoldPstFileName))
                                    {
                                        strOutputDirectory = strOutputDirectory + "\\" + strHoldPstFileName;
                                        System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(strOutputDirectory);
                                    }
                                    else if (bOutlook)
                                    {
                                        strOutputDirectory = strOutputDirectory + "\\" + strHoldPstFileName;
                                    }
                                    break;
                                }
                            }
                        }
                        // Selector 2 is the only difference from the matching calls in the other
                        // methods.
                        ReadFolderStructure(i, 2, null, strOutputDirectory, srcMboxFiles[i].ToString(), String.Empty, null, null, null);

                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }

                // The text is chosen by m_bStop alone, so a run whose files all failed in the
                // per-file catch still gets the non-stopped text.
                if (m_bStop == true)
                    strResult = StringTable.Get(21248);
                else
                    strResult = StringTable.Get(21287);

                strResult = strResult + StringTable.Get(21356) + txtDestination.Text.Trim(); 
                // Opens the destination root rather than the subfolder built for the last file.
                strOutputDirectory = txtDestination.Text;
                UpdateUIValues();
                DialogResult dlgResult = TopMostMessageBox.Show(strResult, m_MesgBoxCaption);




                if (bShowFollowUpPrompt)
                {

                    strResult = StringTable.Get(21423);
                    dlgResult = TopMostMessageBox.Show(strResult, m_MesgBoxCaption);
                }
                // Explorer starts only after the user has closed the summary and any follow-up
                // box.
                if (Directory.Exists(strOutputDirectory))
                {
                    System.Diagnostics.Process.Start("explorer.exe", strOutputDirectory);
                }

            }
            catch (System.Exception ex)
            {
                // Reports failures outside the per-file try. The summary and Explorer steps after
                // the failing point are skipped.
                DialogResult dlgResult = MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Same flow as ConvertToNumberedEml, passing 1 to ReadFolderStructure. It adds one step: a
        /// file whose full path ends with StringTable entry 2921 or 2928 loses the last segment of
        /// its relative name, and that shortened name is then always turned into a folder.
        /// </summary>
        void ConvertToMsg()
        {
            try
            {
                int srcDirLen = strSourceDirectory.Length;
                string strResult;
                string strOutputDirectory = String.Empty;
                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {
                        if (m_bStop == true)
                            break;
                        bool bOutlook = false;
                        // As in the other methods, -1 aborts and 1 sets bOutlook. The two suffix
                        // flags below are decided separately from this result.
                        int nOutlookPST = CheckMboxFile(srcMboxFiles[i].ToString());
                        if (nOutlookPST == -1)
                        {
                            UpdateUIValues();
                            return;
                        }
                        else if (nOutlookPST == 1)
                        {
                            bOutlook = true;
                        }

                        string strFolderName = string.Empty;
                        int nFolderIndex = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (!(nFolderIndex == -1))
                        {
                            strFolderName = srcMboxFiles[i].ToString().Substring(nFolderIndex + 1);
                            strCurrentSourceName = strFolderName;

                            nFolderIndex = strFolderName.ToString().LastIndexOf('.');
                            if (!(nFolderIndex == -1))
                                strFolderName = strFolderName.ToString().Substring(0, nFolderIndex);
                        }

                        string strPSTFileName = String.Empty;
                        string strSourceDir = String.Empty;
                        nFolderIndex = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (!(nFolderIndex == -1))
                        {
                            // The base folder comes from the last segment of strSourceDirectory. A
                            // trailing ".pst" is removed only when that segment is longer than
                            // four characters.
                            strSourceDir = strSourceDirectory.ToString().Substring(nFolderIndex + 1);
                            if (strSourceDir.Length > 4)
                            {
                                string strExtension = strSourceDir.Substring(strSourceDir.Length - 4, 4);
                                if (strExtension == ".pst")
                                    strSourceDir = strSourceDir.Replace(".pst", "");
                            }
                            strPSTFileName = strSourceDir;

                            // need to create sub-folder
                            try
                            {
                                strOutputDirectory = txtDestination.Text + "\\" + strPSTFileName;

                                if (!System.IO.Directory.Exists(strOutputDirectory))
                                {
                                    System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(strOutputDirectory);
                                }
                            }
                            catch
                            {

                            }
                        }
                        else
                        {
                            strOutputDirectory = txtDestination.Text;
                        }
                        // The relative name is trimmed of a crashlog tail and ".pst" before the
                        // suffix test below, so the suffix trim works on the already trimmed name.
                        string strSrcMboxFileName = srcMboxFiles[i].ToString().Substring(srcDirLen + 1);
                        if (strSrcMboxFileName.Length > 4)
                        {
                            if (strSrcMboxFileName.Length > 13)
                            {
                                string sTemp = strSrcMboxFileName.Substring(strSrcMboxFileName.Length - 13, 13);
                                if (sTemp.ToLower() == ".sbd\\crashlog")
                                    strSrcMboxFileName = strSrcMboxFileName.Substring(0, strSrcMboxFileName.Length - 13);
                            }
                            string strExtension = strSrcMboxFileName.Substring(strSrcMboxFileName.Length - 4, 4);
                            if (strExtension == ".pst")
                                strSrcMboxFileName = strSrcMboxFileName.Replace(".pst", "");
                        }

                        // files of these kinds are placed in a folder named after their parent
                        bool bFirstSuffix = false;
                        bool bSecondSuffix = false;
                        // The full path is lowercased before the test. A table string with
                        // upper-case letters could therefore never match.
                        string strLowerSource = srcMboxFiles[i].ToString().ToLower();
                        // Only the first matching suffix sets a flag, since the checks form an
                        // else-if chain. Both flags lead to the same handling below.
                        if (strLowerSource.EndsWith(StringTable.Get(2921)))
                        {
                            bFirstSuffix = true;
                            // Drops the last segment of the relative name, so "Mail\Inbox\item"
                            // becomes "Mail\Inbox". A name with no backslash stays whole, and the
                            // walk below then makes that whole name a folder.
                            int nLastSlash = strSrcMboxFileName.LastIndexOf('\\');
                            if (!(nLastSlash == -1))
                                strSrcMboxFileName = strSrcMboxFileName.Substring(0, nLastSlash);
                        }
                        else if (strLowerSource.EndsWith(StringTable.Get(2928)))
                        {
                            bSecondSuffix = true;
                            int nLastSlash = strSrcMboxFileName.LastIndexOf('\\');
                            if (!(nLastSlash == -1))
                                strSrcMboxFileName = strSrcMboxFileName.Substring(0, nLastSlash);
                        }

                        // Only gates the walk below, as in the other methods; the loop ends
                        // through its break.
                        nFolderIndex = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (nFolderIndex == -1)
                            nFolderIndex = srcMboxFiles[i].ToString().LastIndexOf('\\');

                        if (!(nFolderIndex == -1))
                        {
                            while (!(nFolderIndex == -1))
                            {
                                nFolderIndex = strSrcMboxFileName.IndexOf('\\');

                                if (!(nFolderIndex == -1))
                                {
                                    string strHoldPstFileName = strSrcMboxFileName.Substring(0, nFolderIndex);

                                    if (!System.IO.Directory.Exists(strOutputDirectory + "\\" + strHoldPstFileName))
                                    {
                                        strOutputDirectory = strOutputDirectory + "\\" + strHoldPstFileName;
                                        System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(strOutputDirectory);
                                    }
                                    else
                                        strOutputDirectory = strOutputDirectory + "\\" + strHoldPstFileName;

                                    strSrcMboxFileName = strSrcMboxFileName.Remove(0, nFolderIndex + 1);
                                }
                                else
                                {
                                    string strHoldPstFileName = strSrcMboxFileName;

                                    // A flagged file always has its remaining segment appended,
                                    // and CreateDirectory is called, which does nothing for a
                                    // folder that already exists. The Outlook case keeps its
                                    // existence check. For example, "Mail\Inbox" from the trace
                                    // above ends at base\Mail\Inbox.
                                    if ((bFirstSuffix | bSecondSuffix) || (bOutlook && !System.IO.Directory.Exists(strOutputDirectory + "\\" + strHoldPstFileName)))
                                    {
                                        strOutputDirectory = strOutputDirectory + "\\" + strHoldPstFileName;
                                        System.IO.DirectoryInfo di = System.IO.Directory.CreateDirectory(strOutputDirectory);
                                    }
                                    else if (bOutlook | bFirstSuffix | bSecondSuffix)
                                    {
                                        // Reached only when both flags are false, because flagged
                                        // files take the branch above. So here only bOutlook
                                        // selects it, appending an Outlook folder that already
                                        // exists.
                                        strOutputDirectory = strOutputDirectory + "\\" + strHoldPstFileName;
                                    }
                                    break;
                                }
                            }
                        }
                        // Selector 1, with the folder that may include the extra suffix-driven
                        // level.
                        ReadFolderStructure(i, 1, null, strOutputDirectory, srcMboxFiles[i].ToString(), String.Empty, null, null, null);

                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }

                // Key 21248 when stopped and 21287 otherwise, then 21356 and the trimmed
                // destination are appended.
                if (m_bStop == true)
                    strResult = StringTable.Get(21248);
                else
                    strResult = StringTable.Get(21287);

                strResult = strResult + StringTable.Get(21356) + txtDestination.Text.Trim();
                // Explorer opens the destination root, not the per-file folder built above.
                strOutputDirectory = txtDestination.Text;
                UpdateUIValues();
                DialogResult dlgResult = TopMostMessageBox.Show(strResult, m_MesgBoxCaption);

                if (bShowFollowUpPrompt)
                {
                    strResult = StringTable.Get(21423);
                    dlgResult = TopMostMessageBox.Show(strResult, m_MesgBoxCaption);
                }
                // Runs after the summary and any follow-up box are closed, and only if the root
                // exists.
                if (Directory.Exists(strOutputDirectory))
                {
                    System.Diagnostics.Process.Start("explorer.exe", strOutputDirectory);
                }
            }
            catch (System.Exception ex)
            {
                // Catches failures outside the per-file handling and reports them. The remaining
                // summary and Explorer steps are skipped.
                MessageBox.Show(ex.Message);
            }
        }

    }
}
