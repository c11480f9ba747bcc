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
        private string TrimAtLastSeparator(string value) {
            string result = value;
            int index = result.LastIndexOf(StringTable.Get(2353));
            if (index != -1)
                result = result.Substring(0, index);
            return result;
        }

        private void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (cd149fdda0fbfd8c0baee679e350b2366 != null)
                {
                    cd149fdda0fbfd8c0baee679e350b2366.Suspend();
                    string message = "";
                    message = StringTable.Get(31212);
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    var result1 = MessageBox.Show(message, c2c3487df09b0b9aea3e2a263b8ecc23c, buttons, MessageBoxIcon.Warning);
                    cd149fdda0fbfd8c0baee679e350b2366.Resume();
                    e.Cancel = true;
                    return;
                }

                string msg;
                msg = StringTable.Get(31388);
                MessageBoxButtons btns = MessageBoxButtons.YesNo;
                var answer = MessageBox.Show(msg, c2c3487df09b0b9aea3e2a263b8ecc23c, btns, MessageBoxIcon.Question);
                if (answer == DialogResult.Yes)
                {
                    try
                    {
                        Directory.Delete(c5bf22472093ab7c513e7eb104e4fb38a, true);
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
            if (System.IO.File.Exists(StringTable.Get(31429)))
            {
                System.Diagnostics.Process process = System.Diagnostics.Process.Start(StringTable.Get(31429), c54ec0f1e3962f1849eb442495d6d75b8);
                process.WaitForExit();

                bool bExpired = CheckExpirationDate();
                bool bLicenseValidate = CheckLicense();
            }
        }

        private void labSelect_Click(object sender, EventArgs e)
        {
            Process.Start(new ProcessStartInfo(StringTable.Get(31454)));
        }

        //add node in treeview
        public void Add1(TreeNode treeNodes, string strSource, int iImage, int yImage)
        {
            c14cec4aba0900213dd12cd56d76449af.Text = strSource + StringTable.Get(31567);
            if (c500a432018f62257c504f480c3096791.Nodes.Count == 0)
            {
                c78462ec6e0c981e2c26f790612b82c7e = c500a432018f62257c504f480c3096791.Nodes.Add(strSource, strSource, iImage, yImage);
                c500a432018f62257c504f480c3096791.SelectedNode = c500a432018f62257c504f480c3096791.Nodes[0];
                c500a432018f62257c504f480c3096791.Focus();
            }
            else
            {
                c78462ec6e0c981e2c26f790612b82c7e = treeNodes.Nodes.Add(strSource, strSource, iImage, yImage);
            }
            c500a432018f62257c504f480c3096791.ExpandAll();

        }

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
            try
            {
                string mailboxdir = c5bf22472093ab7c513e7eb104e4fb38a;
                mailboxdir = mailboxdir + StringTable.Get(2972);


                string sFileName = string.Empty;
                string[] filePaths = Directory.GetFiles(sSourceFolder, StringTable.Get(2965), SearchOption.TopDirectoryOnly);

                //file extensions
                for (int i = 0; i < filePaths.Length; i++)
                {
                    if (c507fddf2f6ab8e8cc42e5d327fd7ac8a)
                        break;
                    sFileName = filePaths[i];
                    string strFileName = string.Empty;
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
                        if (cce70f0f6d1aef65e4bbc1b77d0fd783e.Checked)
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
                                object result1 = c500a432018f62257c504f480c3096791.Invoke(new Add(Add1), ctvSource, sFileName1, 22, 22);
                                TreeNode treenode1 = c78462ec6e0c981e2c26f790612b82c7e;
                            }
                        }
                        else
                        {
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
                                    object result1 = c500a432018f62257c504f480c3096791.Invoke(new Add(Add1), ctvSource, sFileName1, 22, 22);
                                    TreeNode treenode1 = c78462ec6e0c981e2c26f790612b82c7e;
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

                                    if (sFileName1.Length > 4)
                                    {
                                        //remove the ext name
                                        string subString = sFileName1.Substring(sFileName1.Length - 4, 4);

                                        if (string.Compare(subString, StringTable.Get(2912), true) == 0)
                                        {
                                            sFileName1 = RemoveIgnoringCase(sFileName1, StringTable.Get(2912));
                                        }
                                    }
                                    
                                    object result1 = c500a432018f62257c504f480c3096791.Invoke(new Add(Add1), ctvSource, sFileName1, 22, 22);
                                    TreeNode treenode1 = c78462ec6e0c981e2c26f790612b82c7e;
                                }
                            }

                        }
                    }
                }

                sFileName = string.Empty;
                string[] pathNames = Directory.GetDirectories(sSourceFolder, StringTable.Get(2965), SearchOption.TopDirectoryOnly);

                for (int i = 0; i < pathNames.Length; i++)
                {
                    if (c507fddf2f6ab8e8cc42e5d327fd7ac8a)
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
                        if (cce70f0f6d1aef65e4bbc1b77d0fd783e.Checked)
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
                                    if (c507fddf2f6ab8e8cc42e5d327fd7ac8a)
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
                                    object result1 = c500a432018f62257c504f480c3096791.Invoke(new Add(Add1), ctvSource, strFileName, 21, 21);
                                    TreeNode treenode1 = c78462ec6e0c981e2c26f790612b82c7e;
                                    FillSubDirectories(sFileName, treenode1);//calling recursively
                                }
                            }
                        }
                        else
                        {
                            //check if need to add root folder to treeview or not
                            string sfilesinsubtree = string.Empty;

                            if (sFileName.ToLower().EndsWith(StringTable.Get(31672)))
                            {
                                object result1 = c500a432018f62257c504f480c3096791.Invoke(new Add(Add1), ctvSource, strFileName, 21, 21);
                                TreeNode treenode1 = c78462ec6e0c981e2c26f790612b82c7e;
                            }
                            else
                            {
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
                                        if (c507fddf2f6ab8e8cc42e5d327fd7ac8a)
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
                                        if ((strFileName == StringTable.Get(31689)) || (strFileName == StringTable.Get(31696)) || (strFileName == StringTable.Get(31703)))
                                        {
                                            object result1 = c500a432018f62257c504f480c3096791.Invoke(new Add(Add1), ctvSource, strFileName, 21, 21);
                                            TreeNode treenode1 = c78462ec6e0c981e2c26f790612b82c7e;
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

                                            TreeNode treenode1 = null;

                                            if (!ctvSource.Nodes.ContainsKey(strFileName))
                                            {
                                                object result1 = c500a432018f62257c504f480c3096791.Invoke(new Add(Add1), ctvSource, strFileName, 21, 21);
                                                treenode1 = c78462ec6e0c981e2c26f790612b82c7e;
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
                        object result1 = c500a432018f62257c504f480c3096791.Invoke(new Add(Add1), ctvSource, sFolderName, nImage, nImage);
                        treenode = c78462ec6e0c981e2c26f790612b82c7e;
                    }
                    else
                        treenode = ctvSource.Nodes[sFolderName];

                    //call recursively
                    if (bIsAttachment == true)
                    {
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
            string mailboxdir = c5bf22472093ab7c513e7eb104e4fb38a;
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
                    Directory.Delete(mailboxdir, true);
                    DirectoryInfo di = Directory.CreateDirectory(mailboxdir);
                }
            }
            catch
            {

            }

            try
            {
                if (!cde82220ee91c29c81406f27a0e66745d)
                {
                    //root drive
                    object result1 = c500a432018f62257c504f480c3096791.Invoke(new Add(Add1), null, strSourceDirectory, 0, 0);

                    TreeNode treenode1 = c78462ec6e0c981e2c26f790612b82c7e;

                    FillSubDirectories(c8b372f435a1b4dda09c3ecbca7a506f2.Text, treenode1);

                    InvokeExpandAllNode();
                }
                else
                {
                    //add the mbox to the tree
                    string sFileName = string.Empty;
                    string[] paths = c7327700af63daf90aecc196847f15524.FileNames;
                    int i = paths.Length;

                    if (paths.Length > 0)
                    {
                        string sFilePath = string.Empty;
                        int nIndex = paths[0].ToString().LastIndexOf('\\');
                        if (nIndex != -1)
                        {
                            sFilePath = paths[0].ToString().Substring(0, nIndex + 1);
                            strSourceDirectory = paths[0].ToString().Substring(0, nIndex);

                            object result0 = c500a432018f62257c504f480c3096791.Invoke(new Add(Add1), null, strSourceDirectory, 0, 0);
                            TreeNode treenode0 = c78462ec6e0c981e2c26f790612b82c7e;

                            for (int j = 0; j < i; j++)
                            {
                                sFileName = paths[j];
                                string strFileName = string.Empty;
                                int nIndex11 = sFileName.ToString().LastIndexOf('\\');
                                if (nIndex11 != -1)
                                {
                                    strFileName = sFileName.ToString().Substring(nIndex11 + 1);
                                }

                                if (strFileName.Length > 5)
                                {
                                    //remove the ext name
                                    string subString = strFileName.Substring(strFileName.Length-5, 5);
                                    if (subString == StringTable.Get(22547))
                                        strFileName = strFileName.Replace(StringTable.Get(22547), "");
                                }

                                //add the file into the treeview
                                object result1 = c500a432018f62257c504f480c3096791.Invoke(new Add(Add1), treenode0, strFileName, 22, 22);
                                TreeNode treenode1 = c78462ec6e0c981e2c26f790612b82c7e;
                            }

                        }
                        c7327700af63daf90aecc196847f15524.FileName = paths[0];

                        cf14f0978f9fcca11b84e83a37192b2dc = c7327700af63daf90aecc196847f15524.FileName;

                        //expand
                        InvokeExpandAllNode();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void InvokeExpandAllNode()
        {
            try
            {
                if (c500a432018f62257c504f480c3096791.InvokeRequired == false)
                {
                    c50da71bf425976baaab116823ff6218a.Visible = false;
                    c507fddf2f6ab8e8cc42e5d327fd7ac8a = false;
                    c3465aa03d2cbd30e6de2f1a72bf350b1.Visible = false;

                    c500a432018f62257c504f480c3096791.Sort();
                    if (c500a432018f62257c504f480c3096791.Nodes.Count > 0)
                    {
                        cf14f0978f9fcca11b84e83a37192b2dc = c500a432018f62257c504f480c3096791.Nodes[0].FullPath;
                        c500a432018f62257c504f480c3096791.ExpandAll();
                        c500a432018f62257c504f480c3096791.SelectedNode = c500a432018f62257c504f480c3096791.Nodes[0];
                        c500a432018f62257c504f480c3096791.Focus();
                    }
                    else
                    {
                        cf14f0978f9fcca11b84e83a37192b2dc = strSourceDirectory;

                        c500a432018f62257c504f480c3096791.ExpandAll();
                        c500a432018f62257c504f480c3096791.Focus();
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

        private void btnGetPath_Click(object sender, EventArgs e)
        {
            try
            {
                c9f0ccbdb75f23720d616807b588f6183.Clear();
                
                if (cce10173c6ff08116d39b4a6f3a8b1bb8.Checked)
                    c7327700af63daf90aecc196847f15524.Filter = StringTable.Get(31773);
                else
                    c7327700af63daf90aecc196847f15524.Filter = StringTable.Get(31804);

                DialogResult dr = c7327700af63daf90aecc196847f15524.ShowDialog();

                if (!(dr == DialogResult.Cancel))
                {
                    //folder has been selected
                    cde82220ee91c29c81406f27a0e66745d = true;

                    string[] paths = c7327700af63daf90aecc196847f15524.FileNames;
                    int i = paths.Length;
                    if (i > 0)
                    {
                        int nIndex = paths[0].ToString().LastIndexOf('\\');
                        if (nIndex != -1)
                        {
                            //extract only file path
                            string sFilePath = paths[0].Substring(0, nIndex);
                            c8b372f435a1b4dda09c3ecbca7a506f2.Text = sFilePath;
                        }
                    }
                }
            }
            catch
            {
                c3465aa03d2cbd30e6de2f1a72bf350b1.Visible = false;
            }
        }

        private void btnPStore_Click(object sender, EventArgs e)
        {
            string strMsg = StringTable.Get(2218);
            MessageBoxButtons btns = MessageBoxButtons.YesNo;
            var btnRetval = MessageBox.Show(strMsg, c2c3487df09b0b9aea3e2a263b8ecc23c, btns, MessageBoxIcon.Question);
            if (btnRetval == DialogResult.Yes)
                c507fddf2f6ab8e8cc42e5d327fd7ac8a = true;
            else
                c507fddf2f6ab8e8cc42e5d327fd7ac8a = false;
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            c1c6d067bfb9b8068e965cdc80dafe120 = cf98b97f4c4b6584b7be244aa1bea6fc7.SelectedIndex;
        }
    }
}
