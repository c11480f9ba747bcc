/*
 * Fills the source tree with the mail files and folders found on disk, and handles the window's
 * closing and startup events. t_DoWork runs FillTree, which recreates a temp subfolder and then
 * either walks txtSourceDir with the recursive FillSubDirectories or lists the files picked in
 * ofdSourceFiles. InvokeExpandAllNode then sorts, expands and records strSelectedSourcePath on the
 * UI thread. Every node is added by invoking Add1 on the tree control, which leaves the new node
 * in lastAddedNode for the caller to read right after. btnStopScan_Click sets blnStopScanning to
 * end the scan loops early, and InvokeExpandAllNode clears it again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Diagnostics;
using Aspose.Email.Mime;
using System.Data;

namespace MBOXConverterWizard
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns the text before the last occurrence of a table separator string, or the input
        /// unchanged when it has none. For an input with matches at index 2 and 6, the result is
        /// characters 0 to 5. A null input throws.
        /// </summary>
        private string TrimAtLastSeparator(string value) {
            string result = value;
            int index = result.LastIndexOf(StringTable.Get(2353));
            if (index != -1)
                result = result.Substring(0, index);
            return result;
        }

        private void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // If anything here throws before e.Cancel is set, the catch ignores it and the close
            // goes ahead.
            try
            {
                // Closing is refused while jobThread is non-null, and the start methods set it.
                // The thread is suspended while the warning is shown and resumed afterwards, so
                // the job pauses during the prompt.
                if (jobThread != null)
                {
                    jobThread.Suspend();
                    string message = "";
                    message = StringTable.Get(31212);
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    var result1 = MessageBox.Show(message, m_MesgBoxCaption, buttons, MessageBoxIcon.Warning);
                    jobThread.Resume();
                    e.Cancel = true;
                    return;
                }

                string msg;
                msg = StringTable.Get(31388);
                MessageBoxButtons btns = MessageBoxButtons.YesNo;
                // Otherwise a Yes/No prompt decides the outcome. Yes removes strTempFolder with
                // its contents, ignoring errors such as a missing or locked folder, and then kills
                // the current process, which ends it at once without the rest of the close
                // sequence. No cancels the close.
                var answer = MessageBox.Show(msg, m_MesgBoxCaption, btns, MessageBoxIcon.Question);
                if (answer == DialogResult.Yes)
                {
                    try
                    {
                        Directory.Delete(strTempFolder, true);
                    }
                    catch
                    {

                    }
                    Process.GetCurrentProcess().Kill();
                }
                else
                {
                    e.Cancel = true;
                }
            }
            catch
            {
            }
        }

        private void MainWindow_Closed(object sender, EventArgs e)
        {

        }

        private void MainWindow_Activated(object sender, EventArgs e)
        {

        }

        private void MainWindow_Shown(object sender, EventArgs e)
        {
            // Runs only when the table-named file exists. It starts the file with
            // strStartupProcessArgs, blocks the UI thread in WaitForExit until it ends, then calls
            // CheckExpirationDate and CheckLicense. Their results are discarded here, so any
            // effect comes from inside those methods.
            if (System.IO.File.Exists(StringTable.Get(31429)))
            {
                System.Diagnostics.Process process = System.Diagnostics.Process.Start(StringTable.Get(31429), strStartupProcessArgs);
                process.WaitForExit();

                bool bExpired = CheckExpirationDate();
                bool bLicenseValidate = CheckLicense();
            }
        }

        private void labSelect_Click(object sender, EventArgs e)
        {
            // Hands a table string to the shell, which picks the program that opens it.
            Process.Start(new ProcessStartInfo(StringTable.Get(31454)));
        }

        //add node in treeview
        public void Add1(TreeNode treeNodes, string strSource, int iImage, int yImage)
        {
            // Callers reach this through treeViewSelectFolderTree.Invoke, so it runs on the UI
            // thread, and they read lastAddedNode right after the synchronous Invoke returns. The
            // first node goes at the top level and treeNodes is ignored, so null is accepted then;
            // later calls add under treeNodes. Text and key are both strSource, which is what
            // ContainsKey lookups elsewhere match.
            lblScanStatus.Text = strSource + StringTable.Get(31567);
            if (treeViewSelectFolderTree.Nodes.Count == 0)
            {
                lastAddedNode = treeViewSelectFolderTree.Nodes.Add(strSource, strSource, iImage, yImage);
                treeViewSelectFolderTree.SelectedNode = treeViewSelectFolderTree.Nodes[0];
                treeViewSelectFolderTree.Focus();
            }
            else
            {
                lastAddedNode = treeNodes.Nodes.Add(strSource, strSource, iImage, yImage);
            }
            // ExpandAll runs after every add, so the whole tree is re-expanded once per node.
            treeViewSelectFolderTree.ExpandAll();

        }

        /// <summary>
        /// Identifies a file by content: it decodes at most the first 5000 bytes as UTF-8 and
        /// returns true if either of two table marker strings appears. A 12000-byte file is tested
        /// on bytes 0 to 4999, and a 300-byte file on all 300. Any error while opening or reading
        /// returns false.
        /// </summary>
        private bool IsLocalMBOX(string filename)
        {
            bool bmOurFile = false;

            try
            {
                byte[] buffer = null;

                FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
                if (fs != null)
                {
                    BinaryReader br = new BinaryReader(fs);

                    long numBytes = new FileInfo(filename).Length;
                    if (numBytes > 5000)
                    {
                        // A marker that starts before byte 5000 but ends after it is not seen.
                        buffer = br.ReadBytes(5000);
                        string strFrom = System.Text.Encoding.UTF8.GetString(buffer);
                        bmOurFile = strFrom.Contains(StringTable.Get(31612));
                        if (bmOurFile == false)
                            bmOurFile = strFrom.Contains(StringTable.Get(31623));
                    }
                    else
                    {
                        buffer = br.ReadBytes((int)numBytes);
                        string strFrom = System.Text.Encoding.UTF8.GetString(buffer);
                        bmOurFile = strFrom.Contains(StringTable.Get(31612));
                        if (bmOurFile == false)
                            bmOurFile = strFrom.Contains(StringTable.Get(31623));
                    }

                    fs.Close();
                }
            }
            catch
            {

            }

            return bmOurFile;
        }

        //fill subfolders along with their files to treeview
        //Recursive function call
        private void FillSubDirectories(string sSourceFolder, TreeNode ctvSource)
        {
            // Adds to ctvSource the matching files in sSourceFolder, then the subfolders that hold
            // matches somewhere below, recursing into them. Nodes go through
            // treeViewSelectFolderTree.Invoke on Add1, so this can run from the worker that calls
            // FillTree. chkPreserveHierarchy decides which files count: two table extensions when
            // checked, and otherwise a wider set of name patterns plus a content check with
            // IsLocalMBOX. Any exception ends this call silently and keeps the nodes added so far.
            try
            {
                string mailboxdir = strTempFolder;
                mailboxdir = mailboxdir + StringTable.Get(2972);


                string sFileName = string.Empty;
                string[] filePaths = Directory.GetFiles(sSourceFolder, StringTable.Get(2965), SearchOption.TopDirectoryOnly);

                //file extensions
                for (int i = 0; i < filePaths.Length; i++)
                {
                    // blnStopScanning is checked before each file and folder, so a stop takes
                    // effect at the next entry on every level of recursion as it unwinds.
                    if (blnStopScanning)
                        break;
                    sFileName = filePaths[i];
                    string strFileName = string.Empty;
                    // The name is the part after the last backslash, and a path without one leaves
                    // it empty. Names containing a table ignore string are skipped.
                    int nIndex = sFileName.ToString().LastIndexOf('\\');

                    if (nIndex != -1)
                    {
                        strFileName = sFileName.ToString().Substring(nIndex + 1);
                    }
                    bool pass = true;
                    if (strFileName.Contains(StringTable.Get(31634)))
                    {
                        pass = false;
                    }
                    if (pass)
                    {
                        //chk single select
                        if (chkPreserveHierarchy.Checked)
                        {
                            if ((sFileName.ToLower().EndsWith(StringTable.Get(2921)) || sFileName.ToLower().EndsWith(StringTable.Get(2928))))
                            {
                                //add file into treeview
                                string sFileName1 = string.Empty;
                                int nIndex1 = sFileName.ToString().LastIndexOf('\\');

                                if (nIndex1 != -1)
                                {
                                    sFileName1 = sFileName.ToString().Substring(nIndex1 + 1);
                                }
                                object result1 = treeViewSelectFolderTree.Invoke(new Add(Add1), ctvSource, sFileName1, 22, 22);
                                TreeNode treenode1 = lastAddedNode;
                            }
                        }
                        else
                        {
                            // Unchecked mode takes files by lowercased extension or prefix from
                            // the table list, except one exact file name. Any other file is opened
                            // and checked with IsLocalMBOX, so a scan can read the start of every
                            // file in the tree.
                            if ((sFileName.ToLower().EndsWith(StringTable.Get(2935)) || sFileName.ToLower().EndsWith(StringTable.Get(2944)) || sFileName.ToLower().EndsWith(StringTable.Get(2951)) || sFileName.ToLower().StartsWith(StringTable.Get(2935)) || sFileName.ToLower().EndsWith(StringTable.Get(2958))))
                            {
                                //add file into treeview
                                string sFileName1 = string.Empty;
                                int nIndex1 = sFileName.ToString().LastIndexOf('\\');

                                if (nIndex1 != -1)
                                {
                                    sFileName1 = sFileName.ToString().Substring(nIndex1 + 1);
                                }

                                if (sFileName1.ToLower() != StringTable.Get(31647))
                                {
                                    object result1 = treeViewSelectFolderTree.Invoke(new Add(Add1), ctvSource, sFileName1, 22, 22);
                                    TreeNode treenode1 = lastAddedNode;
                                }

                            }
                            else
                            {
                                bool bLocalMBOX = false;

                                try
                                {
                                    bLocalMBOX = IsLocalMBOX(sFileName);
                                } catch
                                {
                                }

                                if (bLocalMBOX == true)
                                {
                                    string sFileName1 = string.Empty;
                                    int nIndex1 = sFileName.ToString().LastIndexOf('\\');

                                    if (nIndex1 != -1)
                                    {
                                        sFileName1 = sFileName.ToString().Substring(nIndex1 + 1);
                                    }

                                    // Only names longer than four characters are passed to
                                    // RemoveIgnoringCase, and only when their last four characters
                                    // match the table extension case-insensitively, so a name of
                                    // exactly four characters keeps its label.
                                    if (sFileName1.Length > 4)
                                    {
                                        //remove the ext name
                                        string subString = sFileName1.Substring(sFileName1.Length - 4, 4);

                                        if (string.Compare(subString, StringTable.Get(2912), true) == 0)
                                        {
                                            sFileName1 = RemoveIgnoringCase(sFileName1, StringTable.Get(2912));
                                        }
                                    }
                                    
                                    object result1 = treeViewSelectFolderTree.Invoke(new Add(Add1), ctvSource, sFileName1, 22, 22);
                                    TreeNode treenode1 = lastAddedNode;
                                }
                            }

                        }
                    }
                }

                sFileName = string.Empty;
                string[] pathNames = Directory.GetDirectories(sSourceFolder, StringTable.Get(2965), SearchOption.TopDirectoryOnly);

                for (int i = 0; i < pathNames.Length; i++)
                {
                    if (blnStopScanning)
                        break;

                    //get path name
                    sFileName = pathNames[i];
                    string strFileName = string.Empty;
                    int nIndex = sFileName.ToString().LastIndexOf('\\');
                    if (nIndex != -1)
                    {
                        strFileName = sFileName.ToString().Substring(nIndex + 1);
                    }

                    //check need to ignore or not
                    bool pass = true;
                    if (strFileName.Contains(StringTable.Get(31634)))
                    {
                        pass = false;
                    }

                    if (pass)
                    {
                        // Preserve mode lists every file in the subtree, with errors giving an
                        // empty list, and adds the folder only if one has a wanted extension. Each
                        // recursion lists its own subtree again, so deep trees are listed once per
                        // level.
                        if (chkPreserveHierarchy.Checked)
                        {
                            //check if need to add root folder to treeview or not
                            string sfilesinsubtree = string.Empty;
                            string[] filesinsubtree = new string[0];
                            try
                            {
                                filesinsubtree = Directory.GetFiles(sFileName, StringTable.Get(2965), SearchOption.AllDirectories);
                            }
                            catch
                            {
                            }
                            if ((filesinsubtree.Length) > 0)
                            {
                                bool FileFound = false;
                                for (int j = 0; j < filesinsubtree.Length; j++)
                                {
                                    if (blnStopScanning)
                                        break;
                                    sfilesinsubtree = filesinsubtree[j];
                                    if (sfilesinsubtree.ToLower().EndsWith(StringTable.Get(2921)) || sfilesinsubtree.ToLower().EndsWith(StringTable.Get(2928)))
                                    {
                                        FileFound = true;
                                        break;
                                    }
                                }

                                if (FileFound == true)
                                {
                                    object result1 = treeViewSelectFolderTree.Invoke(new Add(Add1), ctvSource, strFileName, 21, 21);
                                    TreeNode treenode1 = lastAddedNode;
                                    FillSubDirectories(sFileName, treenode1);//calling recursively
                                }
                            }
                        }
                        else
                        {
                            //check if need to add root folder to treeview or not
                            string sfilesinsubtree = string.Empty;

                            // A folder whose lowercased path ends with a table suffix becomes a
                            // single node without looking inside it.
                            if (sFileName.ToLower().EndsWith(StringTable.Get(31672)))
                            {
                                object result1 = treeViewSelectFolderTree.Invoke(new Add(Add1), ctvSource, strFileName, 21, 21);
                                TreeNode treenode1 = lastAddedNode;
                            }
                            else
                            {
                                // Otherwise the subtree is searched for a name match or an
                                // IsLocalMBOX hit, and the search stops at the first one found.
                                string[] filesinsubtree = new string[0];
                                try
                                {
                                    filesinsubtree = Directory.GetFiles(sFileName, StringTable.Get(2965), SearchOption.AllDirectories);
                                }
                                catch
                                {
                                }
                                if ((filesinsubtree.Length) > 0)
                                {
                                    bool FileFound = false;
                                    for (int j = 0; j < filesinsubtree.Length; j++)
                                    {
                                        if (blnStopScanning)
                                            break;
                                        sfilesinsubtree = filesinsubtree[j];
                                        if (sfilesinsubtree.ToLower().EndsWith(StringTable.Get(2935)) || sfilesinsubtree.ToLower().EndsWith(StringTable.Get(2944)) || sfilesinsubtree.ToLower().EndsWith(StringTable.Get(2951)) || sfilesinsubtree.ToLower().StartsWith(StringTable.Get(2935)) || sfilesinsubtree.ToLower().EndsWith(StringTable.Get(2958)))
                                        {
                                            FileFound = true;
                                            break;
                                        }
                                        else
                                        {
                                            bool bMBOXLocal = false;
                                            try
                                            {
                                                bMBOXLocal = IsLocalMBOX(sfilesinsubtree);
                                            }
                                            catch
                                            {
                                            }

                                            if (bMBOXLocal == true)
                                            {
                                                FileFound = true;
                                                break;
                                            }
                                        }
                                    }

                                    if (FileFound == true)
                                    {
                                        // Three table folder names are added as plain nodes
                                        // without recursing into them.
                                        if ((strFileName == StringTable.Get(31689)) || (strFileName == StringTable.Get(31696)) || (strFileName == StringTable.Get(31703)))
                                        {
                                            object result1 = treeViewSelectFolderTree.Invoke(new Add(Add1), ctvSource, strFileName, 21, 21);
                                            TreeNode treenode1 = lastAddedNode;
                                        }
                                        else
                                        {
                                            if (strFileName.Length > 4)
                                            {
                                                //remove the ext name
                                                string subString = strFileName.Substring(strFileName.Length - 4, 4);

                                                if (string.Compare(subString, StringTable.Get(2912), true) == 0)
                                                {
                                                    strFileName = RemoveIgnoringCase(strFileName, StringTable.Get(2912));
                                                }
                                            }

                                            // The extension is stripped as for files, and an
                                            // existing child with the same key is reused. A folder
                                            // whose stripped name equals a sibling file node added
                                            // above therefore nests its contents under that node
                                            // instead of creating a second one.
                                            TreeNode treenode1 = null;

                                            if (!ctvSource.Nodes.ContainsKey(strFileName))
                                            {
                                                object result1 = treeViewSelectFolderTree.Invoke(new Add(Add1), ctvSource, strFileName, 21, 21);
                                                treenode1 = lastAddedNode;
                                            }
                                            else
                                                treenode1 = ctvSource.Nodes[strFileName];

                                            FillSubDirectories(sFileName, treenode1);//calling recursively
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
            }
            catch
            {

            }
        }

        //fill subfolders along with their files to treeview
        //Recursive function call
        private void FillSubDirectoriesWithAttachment(string sSourceFolder, TreeNode ctvSource)
        {
            // Turns a '/'-separated path into a chain of nodes under ctvSource, reusing existing
            // nodes with the same key. Each call handles the first segment and recurses with the
            // rest, so "A/B/C" makes or finds A under ctvSource, then B under A, then C under B.
            // The loop body runs once per call: it either recurses and returns or finds no further
            // '/' and ends. A trailing '/' leaves an empty remainder, which stops without adding
            // an empty node.
            try
            {
                string strRootName = string.Empty;
                bool bIsAttachment = true;

                while (bIsAttachment == true)
                {
                    int nIndex = sSourceFolder.IndexOf('/', 0);
                    if (nIndex != -1)
                    {
                        bIsAttachment = true;
                        strRootName = sSourceFolder.Substring(0, nIndex);
                    }
                    else
                    {
                        bIsAttachment = false;
                        strRootName = sSourceFolder;
                    }

                    //add node in the tree
                    string sFolderName = strRootName;

                    // Icon 6 is the default. The first table substring found in the lowercased,
                    // trimmed segment picks another, tested in the order listed, so a segment
                    // containing two of them gets the earlier icon.
                    int nImage = 6;

                    //set icon
                    if (sFolderName.ToLower().Trim().Contains(StringTable.Get(31710)) || sFolderName.ToLower().Trim().Contains(StringTable.Get(31735)) || sFolderName.ToLower().Trim().Contains(StringTable.Get(31754)))
                        nImage = 3;
                    else if (sFolderName.ToLower().Trim().Contains(StringTable.Get(22180)))
                        nImage = 2;
                    else if (sFolderName.ToLower().Trim().Contains(StringTable.Get(22106)))
                        nImage = 4;
                    else if (sFolderName.ToLower().Trim().Contains(StringTable.Get(22146)))
                        nImage = 5;
                    else if (sFolderName.ToLower().Trim().Contains(StringTable.Get(21113)))
                        nImage = 8;
                    else if (sFolderName.ToLower().Trim().Contains(StringTable.Get(22159)))
                        nImage = 17;
                    else if (sFolderName.ToLower().Trim().Contains(StringTable.Get(22214)))
                        nImage = 13;
                    else if (sFolderName.ToLower().Trim().Contains(StringTable.Get(22225)))
                        nImage = 18;

                    TreeNode treenode = null;

                    if (!ctvSource.Nodes.ContainsKey(sFolderName))
                    {
                        object result1 = treeViewSelectFolderTree.Invoke(new Add(Add1), ctvSource, sFolderName, nImage, nImage);
                        treenode = lastAddedNode;
                    }
                    else
                        treenode = ctvSource.Nodes[sFolderName];

                    //call recursively
                    if (bIsAttachment == true)
                    {
                        // Remove cuts through the '/' itself, so "A/B/C" leaves "B/C".
                        sSourceFolder = sSourceFolder.Remove(0, nIndex + 1);
                        if (sSourceFolder.Length > 0)
                        {
                            FillSubDirectoriesWithAttachment(sSourceFolder, treenode);
                            return;
                        }
                        else
                        {
                            bIsAttachment = false;  //need to exit the loop
                        }
                    }
                }
            }
            catch
            {

            }
        }

        //fill right tree
        public void FillTree()
        {
            // Recreates the temp subfolder under strTempFolder as empty, ignoring errors, then
            // fills the tree in one of two ways chosen by blnFilesSelected. One is a recursive
            // folder scan from txtSourceDir; the other is a flat list of the files chosen in
            // ofdSourceFiles. Both branches end with InvokeExpandAllNode. An exception in the
            // filling part is swallowed before that call and keeps the nodes built so far.
            string mailboxdir = strTempFolder;
            mailboxdir = mailboxdir + StringTable.Get(2972);

            //remove directory if files are present in it

            try
            {
                if (!Directory.Exists(mailboxdir))
                {
                    Directory.CreateDirectory(mailboxdir);
                }
                else
                {
                    // An existing folder is deleted with its contents and created again, so
                    // nothing from a previous scan remains in it.
                    Directory.Delete(mailboxdir, true);
                    DirectoryInfo di = Directory.CreateDirectory(mailboxdir);
                }
            }
            catch
            {

            }

            try
            {
                if (!blnFilesSelected)
                {
                    //root drive
                    object result1 = treeViewSelectFolderTree.Invoke(new Add(Add1), null, strSourceDirectory, 0, 0);

                    TreeNode treenode1 = lastAddedNode;

                    FillSubDirectories(txtSourceDir.Text, treenode1);

                    InvokeExpandAllNode();
                }
                else
                {
                    //add the mbox to the tree
                    string sFileName = string.Empty;
                    string[] paths = ofdSourceFiles.FileNames;
                    int i = paths.Length;

                    if (paths.Length > 0)
                    {
                        string sFilePath = string.Empty;
                        // All chosen files go under the directory of the first path, with its
                        // trailing backslash dropped: files in C:\mail give a root node "C:\mail".
                        // If the first path has no backslash, no nodes are added.
                        int nIndex = paths[0].ToString().LastIndexOf('\\');
                        if (nIndex != -1)
                        {
                            sFilePath = paths[0].ToString().Substring(0, nIndex + 1);
                            strSourceDirectory = paths[0].ToString().Substring(0, nIndex);

                            object result0 = treeViewSelectFolderTree.Invoke(new Add(Add1), null, strSourceDirectory, 0, 0);
                            TreeNode treenode0 = lastAddedNode;

                            for (int j = 0; j < i; j++)
                            {
                                sFileName = paths[j];
                                string strFileName = string.Empty;
                                int nIndex11 = sFileName.ToString().LastIndexOf('\\');
                                if (nIndex11 != -1)
                                {
                                    strFileName = sFileName.ToString().Substring(nIndex11 + 1);
                                }

                                // A name longer than five characters whose last five characters
                                // equal a table suffix has that suffix removed through Replace.
                                if (strFileName.Length > 5)
                                {
                                    //remove the ext name
                                    string subString = strFileName.Substring(strFileName.Length-5, 5);
                                    if (subString == StringTable.Get(22547))
                                        strFileName = strFileName.Replace(StringTable.Get(22547), "");
                                }

                                //add the file into the treeview
                                object result1 = treeViewSelectFolderTree.Invoke(new Add(Add1), treenode0, strFileName, 22, 22);
                                TreeNode treenode1 = lastAddedNode;
                            }

                        }
                        // The first path becomes ofdSourceFiles.FileName and
                        // strSelectedSourcePath. InvokeExpandAllNode then overwrites
                        // strSelectedSourcePath with the root node's FullPath when the tree has
                        // nodes.
                        ofdSourceFiles.FileName = paths[0];

                        strSelectedSourcePath = ofdSourceFiles.FileName;

                        //expand
                        InvokeExpandAllNode();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Final step of a scan, run on the UI thread through the InvokeExpandAll delegate when
        /// called from elsewhere. It hides the stop button and groupBoxDays and clears
        /// blnStopScanning so the next scan starts unstopped. It sorts the tree by node text, then
        /// takes strSelectedSourcePath from the first root's FullPath, falling back to
        /// strSourceDirectory when the tree is empty.
        /// </summary>
        private void InvokeExpandAllNode()
        {
            try
            {
                if (treeViewSelectFolderTree.InvokeRequired == false)
                {
                    btnStopScan.Visible = false;
                    blnStopScanning = false;
                    groupBoxDays.Visible = false;

                    treeViewSelectFolderTree.Sort();
                    if (treeViewSelectFolderTree.Nodes.Count > 0)
                    {
                        strSelectedSourcePath = treeViewSelectFolderTree.Nodes[0].FullPath;
                        treeViewSelectFolderTree.ExpandAll();
                        treeViewSelectFolderTree.SelectedNode = treeViewSelectFolderTree.Nodes[0];
                        treeViewSelectFolderTree.Focus();
                    }
                    else
                    {
                        strSelectedSourcePath = strSourceDirectory;

                        treeViewSelectFolderTree.ExpandAll();
                        treeViewSelectFolderTree.Focus();
                    }
                }
                else
                {
                    InvokeExpandAll d = new InvokeExpandAll(InvokeExpandAllNode);
                    Invoke(d, new object[] { });
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Runs FillTree and drops any exception, so the worker completes normally.
        /// </summary>
        private void t_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                FillTree();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Chooses the dialog filter from chkSourceFileFilter. After any result other than Cancel
        /// it sets blnFilesSelected, so FillTree takes the file-list branch, and puts the directory
        /// of the first selected file in txtSourceDir. folderInfoList is emptied even when the
        /// dialog is cancelled.
        /// </summary>
        private void btnGetPath_Click(object sender, EventArgs e)
        {
            try
            {
                folderInfoList.Clear();
                
                if (chkSourceFileFilter.Checked)
                    ofdSourceFiles.Filter = StringTable.Get(31773);
                else
                    ofdSourceFiles.Filter = StringTable.Get(31804);

                DialogResult dr = ofdSourceFiles.ShowDialog();

                if (!(dr == DialogResult.Cancel))
                {
                    //folder has been selected
                    blnFilesSelected = true;

                    string[] paths = ofdSourceFiles.FileNames;
                    int i = paths.Length;
                    if (i > 0)
                    {
                        int nIndex = paths[0].ToString().LastIndexOf('\\');
                        if (nIndex != -1)
                        {
                            //extract only file path
                            string sFilePath = paths[0].Substring(0, nIndex);
                            txtSourceDir.Text = sFilePath;
                        }
                    }
                }
            }
            catch
            {
                // On an exception groupBoxDays is hidden.
                groupBoxDays.Visible = false;
            }
        }

        private void btnStopScan_Click(object sender, EventArgs e)
        {
            // Yes sets blnStopScanning, which the scan loops check between entries. No clears it,
            // which also undoes an earlier Yes that no loop has acted on yet.
            string strMsg = StringTable.Get(2218);
            MessageBoxButtons btns = MessageBoxButtons.YesNo;
            var btnRetval = MessageBox.Show(strMsg, m_MesgBoxCaption, btns, MessageBoxIcon.Question);
            if (btnRetval == DialogResult.Yes)
                blnStopScanning = true;
            else
                blnStopScanning = false;
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the current index in comboBox1SelectedIndex, which is -1 when nothing is
            // selected.
            comboBox1SelectedIndex = comboBox1.SelectedIndex;
        }
    }
}
