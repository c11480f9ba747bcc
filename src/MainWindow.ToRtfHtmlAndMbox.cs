/*
 * Converts each source mbox file listed in srcMboxFiles into one of four outputs, one method per
 * output: RTF through a Word-backed UseOffice instance, a single mbox, HTML, or a tree of mbox
 * files with companion folders. Each method walks the files in order and stops between files once
 * m_bStop is set. For each file it asks CheckMboxFile whether to abort or flag it, derives an
 * output folder under txtDestination.Text from the file's path relative to strSourceDirectory, and
 * passes the file to ReadFolderStructure with a mode number that differs per method. The tree mode
 * sets the shared fields strOutputMboxPath and mboxWriter through CreateMboxSubfolder and
 * BuildMboxFolderPath, and the two mbox modes dispose mboxWriter after the loop. All four then
 * report cancellation or completion and may open the destination in Explorer.
 */
using System;
using System.IO;                                 //file
using System.Windows.Forms;                      //windows forms
using System.Diagnostics;

namespace MBOXConverterWizard
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// In tree mode this text replaces a trailing "_mbx" in a folder name, or is appended to
        /// the name, so a folder's name differs from the mbox file path kept beside it.
        /// </summary>
        private const string FolderDirectorySuffix = "FOLDER_DIRECTORY_SUFFIX";
        /// <summary>
        /// Tree mode compares this text with the last five characters of the relative path and
        /// removes it from the path when they match.
        /// </summary>
        private const string SourceFileSuffix = "SOURCE_FILE_SUFFIX";
        /// <summary>
        /// Tree mode removes every occurrence of this text and the next two from the relative path
        /// before building folders.
        /// </summary>
        private const string ExcludedPathText1 = "EXCLUDED_PATH_TEXT_1";
        private const string ExcludedPathText2 = "EXCLUDED_PATH_TEXT_2";
        private const string ExcludedPathText3 = "EXCLUDED_PATH_TEXT_3";

        /// <summary>
        /// Runs the RTF conversion. Word is opened once through useOffice for the whole batch and
        /// closed after the loop. Output folders mirror the source tree below a folder named after
        /// the source directory.
        /// </summary>
        private void ConvertToRtf()
        {
            try
            {
                // A failure to construct or license useOffice is swallowed here. InitWord below
                // sits in its own guarded block, so the batch still runs.
                try
                {
                    useOffice = new SautinSoft.UseOffice();
                    useOffice.Serial = "YOUR_USEOFFICE_SERIAL";
                }
                catch
                {
                }

                int useOfficeSerialValid;

                try
                {
                    // When InitWord returns 4, the decrypted text is shown and the method returns
                    // before any file is processed or UpdateUIValues is called.
                    useOfficeSerialValid = useOffice.InitWord();
                    if (useOfficeSerialValid == 4)
                    {
                        string dialogText = Decrypt("MdgA4ldPVoBjQGYPtU+VolBTypea/7MYYAEZ3O08s5o=", true);
                        DialogResult response1 = TopMostMessageBox.Show(dialogText, m_MesgBoxCaption);
                        return;
                    }
                }
                catch
                {
                }
                int i;
                // j is the length of the source directory. Substring(j + 1) further down uses it
                // to drop the source prefix and its following backslash from every file path.
                int j = strSourceDirectory.Length;
                bool skip;

                for (i = 0; i < srcMboxFiles.Count; i++)
                {
                    try 
                    {
                        // The stop flag is checked only at the start of each file. A cancel
                        // therefore takes effect between files, and the summary below still runs.
                        if (m_bStop)
                            break;

                        skip = false;

                        // A result of -1 ends the whole batch at once, with no completion message
                        // and no CloseWord call. A result of 1 sets skip, which in this method
                        // only decides whether the file's own name becomes a final subfolder.
                        int result = CheckMboxFile(srcMboxFiles[i].ToString());
                        if (result == -1)
                        {
                            UpdateUIValues();
                            return;
                        }
                        else if (result == 1)
                        {
                            skip = true;
                        }

                        //Strip path and filename, leaving just filename
                        string mboxFileName = string.Empty;
                        // Keeps only the file name for strCurrentSourceName and drops the last
                        // extension from mboxFileName. Example: "C:\Mail\Inbox.mbox" gives
                        // "Inbox.mbox" and "Inbox".
                        int dirEndPos = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (dirEndPos != -1)
                        {
                            mboxFileName = srcMboxFiles[i].ToString().Substring(dirEndPos + 1);
                            strCurrentSourceName = mboxFileName;
                            dirEndPos = mboxFileName.ToString().LastIndexOf('.');
                            if (dirEndPos != -1)
                                mboxFileName = mboxFileName.ToString().Substring(0, dirEndPos);
                        }


                        string displayName = String.Empty;

                        string exportedDirName = String.Empty;
                        // The last segment of the source directory names the top output folder.
                        // With no backslash in strSourceDirectory, the destination itself is used
                        // instead.
                        dirEndPos = strSourceDirectory.ToString().LastIndexOf('\\');
                        string mboxOutputDirParentPath = String.Empty;

                        if (dirEndPos != -1)
                        {
                            exportedDirName = strSourceDirectory.ToString().Substring(dirEndPos + 1);

                            // The length test keeps a name of exactly "_mbx" unchanged. Replace
                            // then removes every "_mbx" in the name, not just the trailing one, so
                            // "Old_mbx_mbx" becomes "Old".
                            if (exportedDirName.Length > 4)
                            {
                                string chkIfMBOXFoldersChildDirectoryStructure = exportedDirName.Substring(exportedDirName.Length - 4, 4);
                                if (chkIfMBOXFoldersChildDirectoryStructure == "_mbx")
                                    exportedDirName = exportedDirName.Replace("_mbx", "");
                            }
                            displayName = exportedDirName;
                            //Get the parent directory from user-specified location if exist
                            try
                            {
                                // Example: destination "D:\Out" with source "C:\Mail\Export_mbx"
                                // gives "D:\Out\Export". Creation errors are swallowed, and later
                                // steps still use this path.
                                mboxOutputDirParentPath = txtDestination.Text + "\\" + displayName;
                                if (!Directory.Exists(mboxOutputDirParentPath))
                                {
                                    // Try to create the directory.
                                    DirectoryInfo di = Directory.CreateDirectory(mboxOutputDirParentPath);
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            mboxOutputDirParentPath = txtDestination.Text;
                        }

                        // Path of the file relative to the source directory. Example: source
                        // "C:\Mail\Export_mbx" and file
                        // "C:\Mail\Export_mbx\Inbox_mbx\Work.storage.mbox" give
                        // "Inbox_mbx\Work.storage.mbox".
                        string childPath = srcMboxFiles[i].ToString().Substring(j + 1);
                        //Strip the "_mbx" if it exist, as this could be a child directory of the parent. only want to strip from the original source dir
                        if (childPath.Length > 4)
                        {
                            // A ".storage.mbox" ending is cut in any letter case. The example
                            // becomes "Inbox_mbx\Work".
                            if (childPath.Length > 13)
                            {
                                string chkIfMBOXFoldersChildDirectoryStructure = childPath.Substring(childPath.Length - 13, 13);
                                if (chkIfMBOXFoldersChildDirectoryStructure.ToLower() == ".storage.mbox")
                                    childPath = childPath.Substring(0, childPath.Length - 13);
                            }
                            // When the remaining path ends in "_mbx", every "_mbx" in it is
                            // removed. "A_mbx\B_mbx" becomes "A\B", but "A_mbx\Work" keeps its
                            // inner "_mbx" because only the ending is tested.
                            string chkIfMBOXFoldersChildDirectory = childPath.Substring(Math.Max(childPath.Length - 4, 0));
                            if (chkIfMBOXFoldersChildDirectory == "_mbx")
                                childPath = childPath.Replace("_mbx", "");
                        }
                        // The folder walk runs only if the source directory or the file path
                        // contains a backslash. dirEndPos seeds the loop condition and is then
                        // reused inside it for positions in childPath.
                        dirEndPos = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (dirEndPos == -1)
                            dirEndPos = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (dirEndPos != -1)
                        {
                            // Consumes childPath one segment at a time and appends each folder
                            // segment to the output path, creating any that is missing. Example:
                            // "Inbox_mbx\Work" adds "\Inbox_mbx" and leaves "Work". A
                            // CreateDirectory failure here is not caught locally, so it ends this
                            // file and goes to the per-file handler.
                            while (dirEndPos != -1)
                            {
                                dirEndPos = childPath.IndexOf('\\');
                                if (dirEndPos != -1)
                                {
                                    string names = childPath.Substring(0, dirEndPos);
                                    if (!Directory.Exists(mboxOutputDirParentPath + "\\" + names))
                                    {
                                        mboxOutputDirParentPath = mboxOutputDirParentPath + "\\" + names;
                                        // Try to create the directory.
                                        DirectoryInfo di = Directory.CreateDirectory(mboxOutputDirParentPath);
                                    }
                                    else
                                        mboxOutputDirParentPath = mboxOutputDirParentPath + "\\" + names;

                                    childPath = childPath.Remove(0, dirEndPos + 1);
                                }
                                else
                                {
                                    string childPath2 = childPath;
                                    // The last segment, the file's own name, becomes a folder only
                                    // when CheckMboxFile returned 1. With the example and skip
                                    // set, the result is "D:\Out\Export\Inbox_mbx\Work".
                                    if (skip && !Directory.Exists(mboxOutputDirParentPath + "\\" + childPath2))
                                    {
                                        mboxOutputDirParentPath = mboxOutputDirParentPath + "\\" + childPath2;
                                        // Try to create the directory.
                                        DirectoryInfo di = Directory.CreateDirectory(mboxOutputDirParentPath);
                                    }
                                    else if (skip)
                                    {
                                        mboxOutputDirParentPath = mboxOutputDirParentPath + "\\" + childPath2;
                                    }

                                    break;
                                }
                            }
                        }

                        // Mode 8 with the computed folder as the output path. An exception from
                        // this file is shown by the catch below, and the loop continues with the
                        // next file.
                        ReadFolderStructure(i, 8, null, mboxOutputDirParentPath, srcMboxFiles[i].ToString(), "",null, null, null);
                    }
                    catch (Exception ex)
                    { MessageBox.Show(ex.Message); }
                }

                try
                {
                    // Closing is guarded because Word may already be closed or never opened.
                    useOffice.CloseWord();

                }
                catch
                {
                    //UseOffice used in validating, so could be already closed. Either use multiple instances or catch appropriately
                }

                string displayString;

                // The same summary runs after a cancel and after a full pass. Only the first
                // sentence differs.
                if (m_bStop)
                    displayString = "The operation has been cancelled by the user. ";
                else
                    displayString = "MBOX migration operation has been completed. ";

                // The trimmed destination is for display only.
                displayString = displayString + "  Migrated messages can be found in folder:"+ "\r\n\r\n" + 
                    txtDestination.Text.Trim();
                // The untrimmed text is kept for the existence check and the Explorer call below.
                string exportLoc = txtDestination.Text;

                UpdateUIValues();
                DialogResult response = TopMostMessageBox.Show(displayString, m_MesgBoxCaption);

                // Defaults to Yes, so when bShowFollowUpPrompt is false, Explorer opens whenever
                // the destination exists.
                DialogResult response2 = DialogResult.Yes;
                if (bShowFollowUpPrompt)
                {
                    displayString = "Would you like to open the output location as specified?  ";
                    response2 = TopMostMessageBox.Show(displayString, m_MesgBoxCaption, MessageBoxButtons.YesNo);
                
                }
                
                // Explorer is started only for an existing directory, so a typed but never-created
                // destination opens nothing.
                if (System.IO.Directory.Exists(exportLoc) && response2 == DialogResult.Yes)
                {

                    //Open migration directory
                    Process.Start("explorer.exe", exportLoc);
                }
               
            }
            catch (Exception e)
            {
                // Catches failures outside the per-file handler, such as those from the final
                // dialogs or the Explorer launch.
                DialogResult result2 = MessageBox.Show(e.Message);

            }
        }

        /// <summary>
        /// Runs the single-mbox conversion. No folder walk is done here: every file is passed to
        /// ReadFolderStructure in mode 4 with the destination root as its output path.
        /// </summary>
        private void ConvertToOneMbox()
        {
            try
            {
                int i;
                int j = strSourceDirectory.Length;
              
                bool skip;
              
                for (i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {
                        if (m_bStop)
                            break;

                        skip = false;

                        // Same outcomes as in the RTF path: -1 aborts the batch without a summary,
                        // and 1 sets skip, which this method never reads.
                        int result = CheckMboxFile(srcMboxFiles[i].ToString());
                        if (result == -1)
                        {
                            UpdateUIValues();
                            return;
                        }
                        else if (result == 1)
                        {
                            skip = true;
                        }

                        //Strip path and filename, leaving just filename
                        string mboxFileName = string.Empty;
                        // Sets strCurrentSourceName to the bare file name before conversion.
                        // mboxFileName is trimmed of its extension as in the other modes.
                        int dirEndPos = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (dirEndPos != -1)
                        {
                            mboxFileName = srcMboxFiles[i].ToString().Substring(dirEndPos + 1);
                            strCurrentSourceName = mboxFileName;
                            dirEndPos = mboxFileName.ToString().LastIndexOf('.');
                            if (dirEndPos != -1)
                                mboxFileName = mboxFileName.ToString().Substring(0, dirEndPos);
                        }

                        string mboxOutputDirParentPath = txtDestination.Text;

                        // Every file gets the same output path, so output from all sources lands
                        // under one location.
                        ReadFolderStructure(i, 4, null, mboxOutputDirParentPath, srcMboxFiles[i].ToString(), "",null, null, null);
                    }
                    catch (Exception ex)
                    { MessageBox.Show(ex.Message); }
                }
                // Disposes any writer left in the shared mboxWriter field and clears it, so a
                // later run starts with no open writer. This happens after a cancel too, but not
                // after an abort from CheckMboxFile or a failure outside the per-file handler.
                if (mboxWriter != null)
                {
                    mboxWriter.Dispose();
                    mboxWriter = null;
                }

                // The summary and optional Explorer step work as in ConvertToRtf.
                string displayString;

                if (m_bStop)
                    displayString = "The operation has been cancelled by the user. ";
               
                else
                    displayString = "MBOX migration operation has been completed. ";

                displayString = displayString + "  Migrated messages can be found in folder:"+ "\r\n\r\n" + 
                    txtDestination.Text.Trim();
                
                string exportLoc = txtDestination.Text;

                UpdateUIValues();
                DialogResult response = TopMostMessageBox.Show(displayString, m_MesgBoxCaption);

                DialogResult response2 = DialogResult.Yes;
                if (bShowFollowUpPrompt)
                {
                    displayString = "Would you like to open the output location as specified?  ";
                    response2 = TopMostMessageBox.Show(displayString, m_MesgBoxCaption, MessageBoxButtons.YesNo);
                    
                    
                }
                if (System.IO.Directory.Exists(exportLoc) && response2 == DialogResult.Yes)
                {

                    //Open migration directory
                    Process.Start("explorer.exe", exportLoc);
                }

            }
            catch (Exception e)
            {
                DialogResult result2 = MessageBox.Show(e.Message);
                
            }
        }

        /// <summary>
        /// Runs the HTML conversion with the same per-file checks and the same folder mirroring as
        /// ConvertToRtf, without opening Word. Each file is passed to ReadFolderStructure in mode
        /// 3.
        /// </summary>
        private void ConvertToHtml()
        {
            try
            {
                int i;
                int j = strSourceDirectory.Length;
                bool skip;

                for (i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {
                        if (m_bStop)
                        {
    break;
                        }
                        skip = false;

                        // -1 ends the batch with no summary. 1 makes the file's own name a final
                        // output folder.
                        int result = CheckMboxFile(srcMboxFiles[i].ToString());
                        if (result == -1)
                        {
                            UpdateUIValues();
                            return;
                        }
                        else if (result == 1)
                        {
                            skip = true;
                        }

                        //Strip path and filename, leaving just filename
                        string mboxFileName = string.Empty;
                        int dirEndPos = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (dirEndPos != -1)
                        {
                            mboxFileName = srcMboxFiles[i].ToString().Substring(dirEndPos + 1);
                            strCurrentSourceName = mboxFileName;
                            dirEndPos = mboxFileName.ToString().LastIndexOf('.');
                            if (dirEndPos != -1)
                                mboxFileName = mboxFileName.ToString().Substring(0, dirEndPos);
                        }
                       

                        string displayName = String.Empty;
                        string exportedDirName = String.Empty;
                        // Top output folder: the source directory's last segment with "_mbx"
                        // removed, under the destination. Example: "C:\Mail\Export_mbx" with
                        // "D:\Out" gives "D:\Out\Export".
                        dirEndPos = strSourceDirectory.ToString().LastIndexOf('\\');
                        string mboxOutputDirParentPath = String.Empty;

                        if (dirEndPos != -1)
                        {
                            exportedDirName = strSourceDirectory.ToString().Substring(dirEndPos + 1);

                            if (exportedDirName.Length > 4)
                            {
                                string chkIfMBOXFoldersChildDirectoryStructure = exportedDirName.Substring(exportedDirName.Length - 4, 4);
                                if (chkIfMBOXFoldersChildDirectoryStructure == "_mbx")
                                    exportedDirName = exportedDirName.Replace("_mbx", "");
                            }
                            displayName = exportedDirName;
                            //Get the parent directory from user-specified location if exist
                            try
                            {
                                mboxOutputDirParentPath = txtDestination.Text + "\\" + displayName;
                                if (!Directory.Exists(mboxOutputDirParentPath))
                                {
                                    // Try to create the directory.
                                    DirectoryInfo di = Directory.CreateDirectory(mboxOutputDirParentPath);
                                }
                            }
                            catch
                            { }
                        }
                        else
                        {
                            mboxOutputDirParentPath = txtDestination.Text;
                        }

                        // Relative path as in ConvertToRtf. A ".storage.mbox" ending is cut, and a
                        // trailing "_mbx" causes every "_mbx" in the path to be removed.
                        string childPath = srcMboxFiles[i].ToString().Substring(j + 1);
                        //Strip the "_mbx" if it exist, as this could be a child directory of the parent. only want to strip from the original source dir
                        if (childPath.Length > 4)
                        {
                            if (childPath.Length > 13)
                            {
                                string chkIfMBOXFoldersChildDirectoryStructure = childPath.Substring(childPath.Length - 13, 13);
                                if (chkIfMBOXFoldersChildDirectoryStructure.ToLower() == ".storage.mbox")
                                    childPath = childPath.Substring(0, childPath.Length - 13);
                            }
                            string chkIfMBOXFoldersChildDirectory = childPath.Substring(Math.Max(childPath.Length - 4, 0));
                            if (chkIfMBOXFoldersChildDirectory == "_mbx")
                                childPath = childPath.Replace("_mbx", "");
                        }
                        // Falls back to the file path's last backslash, so the walk also runs when
                        // strSourceDirectory has none.
                        dirEndPos = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (dirEndPos == -1)
                            dirEndPos = srcMboxFiles[i].ToString().LastIndexOf('\\');
                        if (dirEndPos != -1)
                        {
                            // Each "segment\" prefix becomes a nested output folder. The remaining
                            // name becomes one only when skip is set.
                            while (dirEndPos != -1)
                            {
                                dirEndPos = childPath.IndexOf('\\');
                                if (dirEndPos != -1)
                                {
                                    string names = childPath.Substring(0, dirEndPos);
                                    if (!Directory.Exists(mboxOutputDirParentPath + "\\" + names))
                                    {
                                        mboxOutputDirParentPath = mboxOutputDirParentPath + "\\" + names;
                                        // Try to create the directory.
                                        DirectoryInfo di = Directory.CreateDirectory(mboxOutputDirParentPath);
                                    }
                                    else
                                        mboxOutputDirParentPath = mboxOutputDirParentPath + "\\" + names;

                                    childPath = childPath.Remove(0, dirEndPos + 1);
                                }
                                else
                                {
                                    string childPath2 = childPath;
                                    if (skip && !Directory.Exists(mboxOutputDirParentPath + "\\" + childPath2))
                                    {
                                        mboxOutputDirParentPath = mboxOutputDirParentPath + "\\" + childPath2;
                                        // Try to create the directory.
                                        DirectoryInfo di = Directory.CreateDirectory(mboxOutputDirParentPath);
                                    }
                                    else if (skip)
                                    {
                                        mboxOutputDirParentPath = mboxOutputDirParentPath + "\\" + childPath2;
                                    }

                                    break;
                                }
                            }
                        }
                       
                        // Mode 3 with the mirrored folder. Per-file errors are shown, and the loop
                        // goes on.
                        ReadFolderStructure(i, 3, null, mboxOutputDirParentPath, srcMboxFiles[i].ToString(), "", null, null, null);
                    }
                    catch (Exception ex)
                    { MessageBox.Show(ex.Message); }
                }
                
                    string displayString;

                if (m_bStop)
                    displayString = "The operation has been cancelled by the user. ";
                else
                    displayString = "MBOX migration operation has been completed. ";

                displayString = displayString + "  Migrated messages can be found in folder:"+ "\r\n\r\n" + 
                    txtDestination.Text.Trim();
                
                // The untrimmed destination drives the existence check and Explorer, as in the
                // other modes.
                string exportLoc = txtDestination.Text;
                UpdateUIValues();
                DialogResult response = TopMostMessageBox.Show(displayString, m_MesgBoxCaption);

                DialogResult response2 = DialogResult.Yes;
                if (bShowFollowUpPrompt)
                {
                    displayString = "Would you like to open the output location as specified?  ";
                    response2 = TopMostMessageBox.Show(displayString, m_MesgBoxCaption, MessageBoxButtons.YesNo);
                    
                    
                }
                if (System.IO.Directory.Exists(exportLoc) && response2 == DialogResult.Yes)
                {

                    //Open migration directory
                    Process.Start("explorer.exe", exportLoc);
                }

            }
            catch (Exception e)
            {
                DialogResult result2 = MessageBox.Show(e.Message);
                
            }
        }

        /// <summary>
        /// Builds a tree of mbox files. Each source folder becomes an mbox file path plus a sibling
        /// folder marked with FolderDirectorySuffix. The folder walk sets strOutputMboxPath and
        /// mboxWriter as side effects instead of producing a path argument.
        /// </summary>
        private void ConvertToMboxTree()
        {
            try
            {
                int i;
                int j = strSourceDirectory.Length;
              
                bool skip;
              
                for (i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {
                        if (m_bStop)
  break;

                        skip = false;

                        // -1 aborts the batch. 1 makes the file's own name a final subfolder
                        // through CreateMboxSubfolder.
                        int result = CheckMboxFile(srcMboxFiles[i].ToString());
                        if (result == -1)
                        {
                            UpdateUIValues();
                            return;
                        }
                        else if (result == 1)
                        {
                            skip = true;
                        }

                        string mboxOutputDirParentPath = String.Empty;
                        string exportedDirName = String.Empty;
                        // Unlike the RTF and HTML modes, an empty top output path is kept when
                        // strSourceDirectory has no backslash. The walk below is then skipped,
                        // because there is no fallback to the file path.
                        int dirEndPos = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (dirEndPos != -1)
                        {
                            exportedDirName = strSourceDirectory.ToString().Substring(dirEndPos + 1);
                            mboxOutputDirParentPath = exportedDirName;
                            //Get the parent directory from user-specified location if exist
                            try
                            {
                                string pathEnding = txtDestination.Text + "\\" + mboxOutputDirParentPath;
                                // The last four characters of the combined path equal those of the
                                // source folder's name whenever that name has at least four
                                // characters. Example: "Export_mbx" becomes "D:\Out\Export" plus
                                // FolderDirectorySuffix, and "Export" becomes "D:\Out\Export" plus
                                // FolderDirectorySuffix as well.
                                pathEnding = pathEnding.Substring(pathEnding.Length - 4);
                                if (pathEnding == "_mbx")
                                {
                                    mboxOutputDirParentPath = mboxOutputDirParentPath.Replace("_mbx", FolderDirectorySuffix);
                                    mboxOutputDirParentPath = txtDestination.Text + "\\" + mboxOutputDirParentPath;
                                }
                                else
                                    mboxOutputDirParentPath = txtDestination.Text + "\\" + mboxOutputDirParentPath + FolderDirectorySuffix;

                                // Only when the top folder is new are strOutputMboxPath and an
                                // empty file set up. The file keeps the unmodified source name,
                                // e.g. "D:\Out\Export_mbx". File.Create truncates any existing
                                // file, and Close releases the handle it returns. If the folder
                                // already exists, strOutputMboxPath keeps its earlier value.
                                if (!Directory.Exists(mboxOutputDirParentPath))
                                {
    // Try to create the directory.
                                    DirectoryInfo di = Directory.CreateDirectory(mboxOutputDirParentPath);
                                    strOutputMboxPath = txtDestination.Text + "\\" + exportedDirName;
                                    File.Create(strOutputMboxPath).Close();
                                }
                            }
                            catch
                            { }
                        }
                        else
                        {
                            mboxOutputDirParentPath = txtDestination.Text;
                        }

                        string childPath = String.Empty;
                        try
                        {
                            // Substring throws when the file path is not longer than the source
                            // directory plus one character. The catch then leaves childPath empty,
                            // so no subfolders are made for that file.
                            childPath = srcMboxFiles[i].ToString().Substring(j + 1);
                            if (childPath.Length > 5)
                            {
                                string chkFileEnding = childPath.Substring(childPath.Length - 5, 5);
                                if (chkFileEnding == SourceFileSuffix)
                                    childPath = childPath.Replace(SourceFileSuffix, "");
                            }
                        }
                        catch
                        {
                            childPath = String.Empty;
                        }
                        //Strip the "_mbx" if it exist, as this could be a child directory of the parent. only want to strip from the original source dir
                        if (childPath.Length > 4)
                        {
                            // These removals apply anywhere in the path, not only at its end, and
                            // only when the path is longer than four characters.
                            childPath = childPath.Replace(ExcludedPathText1, "");
                            childPath = childPath.Replace(ExcludedPathText2, "");
                            childPath = childPath.Replace(ExcludedPathText3, "");
                            if (childPath.Length > 13)
                            {
                                string chkIfMBOXFoldersChildDirectoryStructure = childPath.Substring(childPath.Length - 13, 13);
                                if (chkIfMBOXFoldersChildDirectoryStructure.ToLower() == ".storage.mbox")
                                    childPath = childPath.Substring(0, childPath.Length - 13);
                            }
                            string chkIfMBOXFoldersChildDirectory = childPath.Substring(Math.Max(childPath.Length - 4, 0));
                            if (chkIfMBOXFoldersChildDirectory == "_mbx")
                                childPath = childPath.Replace("_mbx", "");
                        }
                        // dirEndPos seeds the loop condition and is then reused for backslash
                        // positions in childPath. The loop ends through break once no backslash is
                        // left.
                        dirEndPos = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (dirEndPos != -1)
                        {
                            while (dirEndPos != -1)
                            {
                                dirEndPos = childPath.IndexOf('\\');
                                if (dirEndPos != -1)
                                {
                                    string names = childPath.Substring(0, dirEndPos);
                                    // A missing folder is created through CreateMboxSubfolder,
                                    // which also advances the path and may open a new writer. For
                                    // an existing folder, only the plain segment name is appended.
                                    if (!Directory.Exists(mboxOutputDirParentPath + "\\" + names))
                                        CreateMboxSubfolder(ref mboxOutputDirParentPath, names);
                                    else
                                        mboxOutputDirParentPath = mboxOutputDirParentPath + "\\" + names;

                                    childPath = childPath.Remove(0, dirEndPos + 1);
                                }
                                else
                                {
                                    // The final segment is turned into a folder and mbox file only
                                    // when CheckMboxFile returned 1. Otherwise the current
                                    // strOutputMboxPath and mboxWriter stay as the last folder
                                    // step left them.
                                    if (skip)
                                    {
                                        string childPath2 = childPath;
                                        if (!Directory.Exists(mboxOutputDirParentPath + "\\" + childPath2))
                                            CreateMboxSubfolder(ref mboxOutputDirParentPath, childPath2);
                                        else
                                            mboxOutputDirParentPath = mboxOutputDirParentPath + "\\" + childPath2;
                                    }

                                    break;
  }
                            }
                        }

                        // Mode 12 with an empty output path. The folder walk above leaves its
                        // results in strOutputMboxPath and mboxWriter.
                        ReadFolderStructure(i, 12, null, "", srcMboxFiles[i].ToString(), "", null, null, null);
                    }
                    catch (Exception ex)
                    { MessageBox.Show(ex.Message); }
                }
                // Disposal errors are swallowed so the summary still appears. The field is cleared
                // only when Dispose returns normally.
                try
                {
                    if (mboxWriter != null)
                    {
                        mboxWriter.Dispose();
                        mboxWriter = null;
                    }
                }
                catch
                { }

                string displayString;

                if (m_bStop)
                    displayString = "The operation has been cancelled by the user. ";
                
                else
                    displayString = "MBOX migration operation has been completed. ";

                // Trimmed for display. The untrimmed text below is used for the existence check
                // and Explorer.
                string exportLocTrimmed = txtDestination.Text.Trim();
                displayString = displayString + "  Migrated messages can be found in folder:"+ "\r\n\r\n" + 
                    exportLocTrimmed;
                
                string exportLoc = txtDestination.Text;

                UpdateUIValues();
                DialogResult response = TopMostMessageBox.Show(displayString, m_MesgBoxCaption);

                DialogResult response2 = DialogResult.Yes;
                if (bShowFollowUpPrompt)
                {
                    displayString = "Would you like to open the output location as specified?  ";
                    response2 = TopMostMessageBox.Show(displayString, m_MesgBoxCaption, MessageBoxButtons.YesNo);
                    
                    
                }
                if (System.IO.Directory.Exists(exportLoc) && response2 == DialogResult.Yes)
                {

                    //Open migration directory
                    Process.Start("explorer.exe", exportLoc);
                }

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                
            }
        }

        /// <summary>
        /// Returns the folder path and gives the mbox file path through mboxFilePath. A trailing
        /// "_mbx" is dropped from the file path and replaced by FolderDirectorySuffix in the folder
        /// name and the returned path; otherwise the suffix is appended. Example: base "D:\Out\X"
        /// with "Inbox_mbx" gives file "D:\Out\X\Inbox" and folder "D:\Out\X\Inbox" plus the
        /// suffix. With "Work", the file is "D:\Out\X\Work" and the folder "D:\Out\X\Work" plus the
        /// suffix. folderName is by ref, so the caller sees the replaced name.
        /// </summary>
        private string BuildMboxFolderPath(string basePath, ref string folderName, out string mboxFilePath)
        {
            mboxFilePath = basePath + "\\" + folderName;
            string pathEnding = mboxFilePath.Substring(mboxFilePath.Length - 4);
            if (pathEnding == "_mbx")
            {
                folderName = folderName.Replace("_mbx", FolderDirectorySuffix);
                mboxFilePath = mboxFilePath.Substring(0, mboxFilePath.Length - 4);
                return basePath + "\\" + folderName;
            }
            return basePath + "\\" + folderName + FolderDirectorySuffix;
        }

        /// <summary>
        /// Moves mboxOutputDirParentPath down into a new suffixed folder, then points
        /// strOutputMboxPath at the matching mbox file. A new writer is opened only if that file
        /// does not exist yet.
        /// </summary>
        private void CreateMboxSubfolder(ref string mboxOutputDirParentPath, string folderName)
        {
            // The parent is kept before the ref argument is overwritten, because the long-path
            // retry needs it.
            string parentPath = mboxOutputDirParentPath;
            string mboxFilePath;
            mboxOutputDirParentPath = BuildMboxFolderPath(parentPath, ref folderName, out mboxFilePath);
            try
            {
                // Try to create the directory.
                DirectoryInfo di = Directory.CreateDirectory(mboxOutputDirParentPath);
            }
            catch
            {
                //Path too long, so retry one level higher
                if (mboxOutputDirParentPath.Length > 240)
                {
                    // After a failure on a path longer than 240 characters, the folder is rebuilt
                    // under the parent's parent. Example: parent "D:\A\B" is retried as "D:\A".
                    // Other failures are swallowed, and the path stays as first computed. A
                    // failure in the retry's own CreateDirectory is not caught here and goes to
                    // the caller's per-file handler.
                    int lastSlash = parentPath.LastIndexOf("\\");
                    if (lastSlash != -1)
                    {
                        mboxOutputDirParentPath = BuildMboxFolderPath(parentPath.Substring(0, lastSlash), ref folderName, out mboxFilePath);
                        if (!Directory.Exists(mboxOutputDirParentPath))
                        {
                            DirectoryInfo di = Directory.CreateDirectory(mboxOutputDirParentPath);
                        }
                    }
                }
            }

            // Set in every case, including after a swallowed creation failure. The file path comes
            // from whichever BuildMboxFolderPath call ran last.
            strOutputMboxPath = mboxFilePath;
            if (!File.Exists(strOutputMboxPath))
            {
                // The previous writer is disposed before it is replaced, so only one
                // MboxrdStorageWriter is held at a time.
                if (mboxWriter != null)
                {
                    mboxWriter.Dispose();
                    mboxWriter = null;
                }
                // When the file already exists, this branch is skipped and mboxWriter keeps
                // referring to whatever writer was open before.
                mboxWriter = new Aspose.Email.Storage.Mbox.MboxrdStorageWriter(strOutputMboxPath, false);
            }
        }
    }

}
