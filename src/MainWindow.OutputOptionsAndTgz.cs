/*
 * Handles choosing the destination, filling the format list, naming saved messages and the TGZ
 * export. CallBrowseDestinationfolder writes into txtDestination either a new timestamped folder
 * or a save-file path, depending on indexSaveToFormat. InitializeScenarios resets the options and
 * refills comboSavetoFormat according to the hierarchy box and the licence flags. GetFileName
 * builds a message's file name from its subject, sender and date in the layout chosen by
 * filenameConvention. ConvertToTgz walks srcMboxFiles, rebuilds each file's relative folders under
 * the destination and hands each file to ReadFolderStructure. It then packs the destination folder
 * into olmArchivePath and deletes the folder once the archive is written; every visible text comes
 * from _Scheme by number.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

using System.Collections.Concurrent;
using Aspose.Email.Mapi;
using Aspose.Email;
using System.Runtime.InteropServices;

namespace MBOXConverterWizard
{
    #pragma warning disable 1591
    public partial class MainWindow
    {
        /// <summary>
        /// Format 0 and format 17 use the save-file dialog. Every other format uses the folder
        /// browser, and except for format 20 it creates a new timestamped subfolder at once.
        /// </summary>
        private void CallBrowseDestinationfolder (Object thisObject, EventArgs e)
        {
			const int SAVE_PDF = 17;
			const int SAVE_OLM = 20;

			if (indexSaveToFormat != 0 && indexSaveToFormat != SAVE_PDF)
            {
                if (fbdBrowse.ShowDialog() == DialogResult.OK)
                {
                    // The name is the current time formatted with a pattern from the string table,
                    // so each browse proposes a different folder.
                    string strDestnName = DateTime.Now.ToString(_Scheme.GetValue(2320));
                    string strTempSrcFilePath = fbdBrowse.SelectedPath;
                    strTempSrcFilePath += _Scheme.GetValue(15117) + strDestnName;
                    // Format 20 uses the chosen folder as it is and also stores it in
                    // destinationPath_OLM; no subfolder is created.
                    if (indexSaveToFormat != SAVE_OLM)
                    {
                        // The folder is created as soon as it is chosen, before any job starts.
                        DirectoryInfo newDir = Directory.CreateDirectory(strTempSrcFilePath);
                        txtDestination.Text = strTempSrcFilePath;
                        head_title = _Scheme.GetValue(2375);
                    }
                    else
                    {
                        strTempSrcFilePath = fbdBrowse.SelectedPath;
                        txtDestination.Text = strTempSrcFilePath;
                        destinationPath_OLM = strTempSrcFilePath;
                    }
                }
            }
            else if (indexSaveToFormat == 0)
            {
                // Proposes a fixed prefix plus the timestamp. After OK the dialog's name is set
                // back to that proposal, so the next opening shows the proposal instead of the
                // path just chosen.
                string strDestnName = DateTime.Now.ToString(_Scheme.GetValue(2320)); ;
                string strFileName = _Scheme.GetValue(2356) + strDestnName;
                sfdBrowse.FileName = strFileName;
                if (sfdBrowse.ShowDialog() == DialogResult.OK)
                {
                    txtDestination.Text = sfdBrowse.FileName;
                    head_title = _Scheme.GetValue(2465);
                    sfdBrowse.FileName = strFileName;
                }
            }
            else if (indexSaveToFormat == SAVE_PDF)
            {
                // This branch uses its own timestamp pattern and sets a filter. The filter stays
                // on sfdBrowse afterwards, because the format 0 branch does not reset it.
                string strDestnName = DateTime.Now.ToString(_Scheme.GetValue(14551)); ;
                string strFileName = _Scheme.GetValue(2356) + strDestnName;
                sfdBrowse.FileName = strFileName;
                sfdBrowse.Filter = _Scheme.GetValue(14584);
                if (sfdBrowse.ShowDialog() == DialogResult.OK)
                {
                    txtDestination.Text = sfdBrowse.FileName;
                    head_title = _Scheme.GetValue(2465);
                }
            }
        }

        /// <summary>
        /// Returns true on every path. An exception part-way through is swallowed and the remaining
        /// steps are skipped.
        /// </summary>
        private bool InitializeScenarios()
        {
            try
            {
                filenameConvention = 0;
                comboFilenameConvention.SelectedIndex = 0;
                comboSavetoFormat.SelectedIndex = 0;
                indexSaveToFormat = 0;
                comboFolderNameCulture.SelectedIndex = 0;
                filenameConvention = 0;
                comboFilenameConvention.Enabled = false;
                chkTranslateFolderNames.Visible = false;
                comboFolderNameCulture.Visible = false;
                chkTranslateFolderNames.Enabled = false;
                comboFolderNameCulture.Enabled = false;
                // The default destination is the desktop path, then a separator, then the prefix
                // and timestamp, then a suffix from the table. The save dialog starts in the
                // desktop folder.
                txtDestination.Text = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
                sfdBrowse.InitialDirectory = txtDestination.Text;
                head_title = _Scheme.GetValue(2465);
                string strDestnName = DateTime.Now.ToString(_Scheme.GetValue(2320));
                string strFileName = _Scheme.GetValue(2356) + strDestnName; ;
                sfdBrowse.FileName = strFileName;
                txtDestination.Text = txtDestination.Text + _Scheme.GetValue(2353) + strFileName + _Scheme.GetValue(13998);
                lblDestinationFormat.Text = _Scheme.GetValue(7302);
                lblDestinationFormat.Visible = false;
                // With the hierarchy box checked the list holds three entries; otherwise it is
                // filled with 26 and then trimmed.
                if (chkPreserveHierarchy.Checked)
                {
                    comboSavetoFormat.Items.Clear();
                    int n1 = comboSavetoFormat.Items.Add(_Scheme.GetValue(9035));
                    int n2 = comboSavetoFormat.Items.Add(_Scheme.GetValue(21137));
                    int n3 = comboSavetoFormat.Items.Add(_Scheme.GetValue(21148));
                    comboSavetoFormat.SelectedIndex = 0;
                }
                else
                {
                    comboSavetoFormat.Items.Clear();
                    int n1 = comboSavetoFormat.Items.Add(_Scheme.GetValue(9035));
                    int n2 = comboSavetoFormat.Items.Add(_Scheme.GetValue(9042));
                    int n3 = comboSavetoFormat.Items.Add(_Scheme.GetValue(9049));
                    int n4 = comboSavetoFormat.Items.Add(_Scheme.GetValue(9056));
                    int n5 = comboSavetoFormat.Items.Add(_Scheme.GetValue(9065));
                    int n6 = comboSavetoFormat.Items.Add(_Scheme.GetValue(9072));
                    int n7 = comboSavetoFormat.Items.Add(_Scheme.GetValue(9081));
                    int n8 = comboSavetoFormat.Items.Add(_Scheme.GetValue(9090));
                    int n9 = comboSavetoFormat.Items.Add(_Scheme.GetValue(9097));
                    int n10 = comboSavetoFormat.Items.Add(_Scheme.GetValue(9104));
                    int n11 = comboSavetoFormat.Items.Add(_Scheme.GetValue(9111));
                    int n12 = comboSavetoFormat.Items.Add(_Scheme.GetValue(9118));
                    int n13 = comboSavetoFormat.Items.Add(_Scheme.GetValue(9153));
                    int n14 = comboSavetoFormat.Items.Add(_Scheme.GetValue(9160));
                    int n15 = comboSavetoFormat.Items.Add(_Scheme.GetValue(9171));
                    int n16 = comboSavetoFormat.Items.Add(_Scheme.GetValue(9182));
                    int n17 = comboSavetoFormat.Items.Add(_Scheme.GetValue(9205));
                    int n18 = comboSavetoFormat.Items.Add(_Scheme.GetValue(9212));
                    int n19 = comboSavetoFormat.Items.Add(_Scheme.GetValue(9235));
                    int n20 = comboSavetoFormat.Items.Add(_Scheme.GetValue(9248));
                    int n21 = comboSavetoFormat.Items.Add(_Scheme.GetValue(9263));
                    int n22 = comboSavetoFormat.Items.Add(_Scheme.GetValue(9286));
                    int n23 = comboSavetoFormat.Items.Add(_Scheme.GetValue(9345));
                    int n24 = comboSavetoFormat.Items.Add(_Scheme.GetValue(9366));
                    int n25 = comboSavetoFormat.Items.Add(_Scheme.GetValue(9397));
                    int n26 = comboSavetoFormat.Items.Add(_Scheme.GetValue(9412));
                    comboSavetoFormat.SelectedIndex = 0;
                    // Each RemoveAt shifts the following items up. Four removals at index 22
                    // therefore drop the original entries 22 to 25 and keep 22 entries, and ten
                    // removals at 16 drop entries 16 to 25 and keep 16. A full version with
                    // continuesynch set keeps all 26.
                    if (canAllowLN && !isLogEnabled)
                    {
                        comboSavetoFormat.Items.RemoveAt(22);
                        comboSavetoFormat.Items.RemoveAt(22);
                        comboSavetoFormat.Items.RemoveAt(22);
                        comboSavetoFormat.Items.RemoveAt(22);
                    }
                    else if (!canAllowLN)
                    {
                        comboSavetoFormat.Items.RemoveAt(16);
                        comboSavetoFormat.Items.RemoveAt(16);
                        comboSavetoFormat.Items.RemoveAt(16);
                        comboSavetoFormat.Items.RemoveAt(16);
                        comboSavetoFormat.Items.RemoveAt(16);
                        comboSavetoFormat.Items.RemoveAt(16);
                        comboSavetoFormat.Items.RemoveAt(16);
                        comboSavetoFormat.Items.RemoveAt(16);
                        comboSavetoFormat.Items.RemoveAt(16);
                        comboSavetoFormat.Items.RemoveAt(16);
                    }
                }
            }
            catch { }
            return true;
        }
        /// <summary>
        /// The MAPI message supplies only the delivery time. The MailMessage supplies the subject,
        /// the sender and the fallback date.
        /// </summary>
        private string GetFileName(MapiMessage msg , MailMessage msg2 , int msgCount, string fileType)
        {
            string subject = string.Empty;
            string from = string.Empty;
            string day = string.Empty;
            string month = string.Empty;
            string year = string.Empty;
            string hour = string.Empty;
            string minute = string.Empty;
            string second = string.Empty;
            string newFileName = string.Empty;
            try
            {
                // A null subject throws, and the catch leaves subject empty. Characters not
                // allowed in Windows file names, plus tab and newline, become '_', so "Re: Q1?"
                // turns into "Re_ Q1_".
                if (msg2.Subject.ToString().Length> 0)
                {
                    subject =msg2.Subject.ToString();
                    string strTempSub = subject.Trim();
                    subject = subject.Replace(':', '_');
                    subject = subject.Replace('*', '_');
                    subject = subject.Replace('?', '_');
                    subject = subject.Replace('>', '_');
                    subject = subject.Replace('<', '_');
                    subject = subject.Replace('|', '_');
                    subject = subject.Replace('\"', '_');
                    subject = subject.Replace('\\', '_');
                    subject = subject.Replace('/', '_');
                    subject = subject.Replace('\t', '_');
                    subject = subject.Replace('\n', '_');
                }
            }
            catch { }
            try
            {
                // Same replacement as for the subject, applied to the sender's text; a failure
                // leaves from empty.
                if (msg2.From.ToString().Length> 0)
                {
                    from =msg2.From.ToString();
                    string strTempFrom = from.Trim();
                    from = from.Replace(':', '_');
                    from = from.Replace('*', '_');
                    from = from.Replace('?', '_');
                    from = from.Replace('>', '_');
                    from = from.Replace('<', '_');
                    from = from.Replace('|', '_');
                    from = from.Replace('\"', '_');
                    from = from.Replace('\\', '_');
                    from = from.Replace('/', '_');
                    from = from.Replace('\t', '_');
                    from = from.Replace('\n', '_');
                }
            }
            catch { }
            // If reading DeliveryTime throws, for example because msg is null, the parts come from
            // msg2.Date. The parts are not zero-padded: 9:07 gives hour "9" and minute "7".
            try
            {
                day = msg.DeliveryTime.Day.ToString();
                month = msg.DeliveryTime.Month.ToString();
                year = msg.DeliveryTime.Year.ToString();
                hour = msg.DeliveryTime.Hour.ToString();
                minute = msg.DeliveryTime.Minute.ToString();
                second = msg.DeliveryTime.Second.ToString();
            }
            catch
            {
                day = msg2.Date.Day.ToString();
                month = msg2.Date.Month.ToString();
                year = msg2.Date.Year.ToString();
                hour = msg2.Date.Hour.ToString();
                minute = msg2.Date.Minute.ToString();
                second = msg2.Date.Second.ToString();
            }
            // Separators come from the string table. Conventions 5 and 6 join hour and minute with
            // no separator, so 9:07 becomes "97" and 19:07 becomes "197".
            if (filenameConvention == 0)//subject-date-month-year
            {
                newFileName = subject + _Scheme.GetValue(3001) +   day + _Scheme.GetValue(21155) + month + _Scheme.GetValue(21155) + year;
            }
            else if (filenameConvention == 1)//from-subject-year-month-day
            {
                newFileName = from + _Scheme.GetValue(3001) + subject +_Scheme.GetValue(3001)+ year +_Scheme.GetValue(21155)+month+_Scheme.GetValue(21155)+day ;
            }
            else if (filenameConvention == 2)//from-subject-day-month-year
            {
                newFileName = from + _Scheme.GetValue(3001) + subject +_Scheme.GetValue(3001)+ day +_Scheme.GetValue(21155)+month+_Scheme.GetValue(21155)+year;
            }
            else if (filenameConvention == 3)//day -month -year - from - subject
            {
                
                newFileName = day + _Scheme.GetValue(21155) + month + _Scheme.GetValue(21155)+year + _Scheme.GetValue(3001)+ from +_Scheme.GetValue(3001)+subject ;
            }
            else if (filenameConvention == 4)//year-month-day - hr - min - sec - from - subject
            {
                newFileName = year + _Scheme.GetValue(21155) + month + _Scheme.GetValue(21155) + day + _Scheme.GetValue(21158) + hour + _Scheme.GetValue(3001) + minute + _Scheme.GetValue(3001)+ second+_Scheme.GetValue(3001)+from+_Scheme.GetValue(3001)+subject;
            }
            else if (filenameConvention == 5)//year-month-day - hr min
            {
                newFileName = year + _Scheme.GetValue(21155) + month + _Scheme.GetValue(21155) + day+ _Scheme.GetValue(21155) + hour + minute;
            }
            else if (filenameConvention == 6)//from - year-mon-day - hr min
            {
                newFileName = from + _Scheme.GetValue(3001) + year + _Scheme.GetValue(21155) + month + _Scheme.GetValue(21155) + day + _Scheme.GetValue(21155) + hour + minute;
            }
            else if (filenameConvention == 7)//mon -day-year- subject-from
            {
                newFileName = month + _Scheme.GetValue(21155) + day + _Scheme.GetValue(21155) + year + _Scheme.GetValue(3001) + subject + _Scheme.GetValue(3001) + from;
            }
            else if (filenameConvention == 8)//year-mon-day - from -subject
            {
                newFileName = year + _Scheme.GetValue(21155) + month + _Scheme.GetValue(21155) + day + _Scheme.GetValue(3001) +from + _Scheme.GetValue(3001) + subject; ;
            }
            else if (filenameConvention == 9)//message number
            {
                // Convention 9 ignores subject, sender and date and uses only the running message
                // count.
                newFileName = msgCount.ToString();
            }
            // An unknown convention reaches this point with newFileName still empty.
            return newFileName;

        }
        private void ConvertToTgz()
        {
            try
            {
                // Every entry of srcMboxFiles is expected to start with strSourceDirectory plus
                // one separator. The +1 in Substring below skips that separator.
                int strSrcLength = strSourceDirectory.Length;
                string openFolderPath;
                int iLastIndexCnt;

                for (int dirCnt = 0; dirCnt < srcMboxFiles.Count; dirCnt++)
                {
                    try
                    {
                        // The stop flag is checked once per file. Breaking out here still runs the
                        // archive step for what has been written so far.
                        if (m_bStop == true)
                        {
                            break;
                        }
                        bool isOverWrite = false;
                        // A result of -1 ends the whole method at once, with no archive and no
                        // final message. A result of 1 makes the file's last path segment become a
                        // folder of its own below.
                        int isEmlx = CheckMboxFile(srcMboxFiles[dirCnt].ToString());
                        if (isEmlx == -1)
                        {
                            UpdateUIValues();
                            return;
                        }
                        else if (isEmlx == 1)
                        {
                            isOverWrite = true;
                        }

                        string Heading = string.Empty;
                        iLastIndexCnt = srcMboxFiles[dirCnt].ToString().LastIndexOf('\\');
                        if (iLastIndexCnt != -1)
                        {
                            Heading = srcMboxFiles[dirCnt].ToString().Substring(iLastIndexCnt + 1);
                            // Keeps the file name with its extension; Heading then holds the same
                            // name without its extension.
                            strCurrentSourceName = Heading;
                            iLastIndexCnt = Heading.ToString().LastIndexOf('.');
                            if (iLastIndexCnt != -1)
                                Heading = Heading.ToString().Substring(0, iLastIndexCnt);
                        }
                        string destinationDir = string.Empty;

                        string newVal = string.Empty;
                        // The last segment of the source folder names the top output folder, with
                        // a four-character suffix from the table removed when the segment ends in
                        // it. A failure to create the folder is ignored.
                        iLastIndexCnt = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (iLastIndexCnt != -1)
                        {
                            newVal = strSourceDirectory.ToString().Substring(iLastIndexCnt + 1);
                            if (newVal.Length > 4)
                            {
                                string temp2 = newVal.Substring(newVal.Length - 4, 4);
                                if (temp2 == _Scheme.GetValue(2912))
                                    newVal = newVal.Replace(_Scheme.GetValue(2912), "");
                            }
                            destinationDir = newVal;
                            try
                            {
                                destinationDir = txtDestination.Text + _Scheme.GetValue(2353) + destinationDir;
                                if (!Directory.Exists(destinationDir))
                                {
                                    DirectoryInfo newDir = Directory.CreateDirectory(destinationDir);
                                }
                            }
                            catch { }
                        }
                        else
                        {
                            // A source path with no backslash writes straight into the
                            // destination.
                            destinationDir = txtDestination.Text;
                        }

                        string strTempSrcPath;

                        // Drops a 13-character ending (compared in lower case) and then a
                        // 4-character ending, both taken from the string table, from the path
                        // relative to the source folder.
                        strTempSrcPath = srcMboxFiles[dirCnt].ToString().Substring(strSrcLength + 1);
                        if (strTempSrcPath.Length > 4)
                        {
                            if (strTempSrcPath.Length > 13)
                            {
                                string sTempStr = strTempSrcPath.Substring(strTempSrcPath.Length - 13, 13);
                                if (sTempStr.ToLower() == _Scheme.GetValue(21161))
                                    strTempSrcPath = strTempSrcPath.Substring(0, strTempSrcPath.Length - 13);
                            }
                            string temp2 = strTempSrcPath.Substring(strTempSrcPath.Length - 4, 4);
                            if (temp2 == _Scheme.GetValue(2912))
                                strTempSrcPath = strTempSrcPath.Replace(_Scheme.GetValue(2912), "");
                        }

                        iLastIndexCnt = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (iLastIndexCnt == -1)
                            iLastIndexCnt = srcMboxFiles[dirCnt].ToString().LastIndexOf('\\');
                        if (iLastIndexCnt != -1)
                        {
                            // Peels off one folder segment per pass and appends it to
                            // destinationDir, creating it if missing. For "A\B\Inbox" this adds
                            // "A", then "B", and then "Inbox" only when isOverWrite is set. The
                            // last segment always ends the loop.
                            while (iLastIndexCnt != -1)
                            {
                                iLastIndexCnt = strTempSrcPath.IndexOf('\\');
                                if (iLastIndexCnt != -1)
                                {
                                    string sPath = strTempSrcPath.Substring(0, iLastIndexCnt);
                                    if (!Directory.Exists(destinationDir + _Scheme.GetValue(2353) + sPath))
                                    {
                                        destinationDir = destinationDir + _Scheme.GetValue(2353) + sPath;
                                        DirectoryInfo newDir = Directory.CreateDirectory(destinationDir);
                                    }
                                    else
                                        destinationDir = destinationDir + _Scheme.GetValue(2353) + sPath;

                                    strTempSrcPath = strTempSrcPath.Remove(0, iLastIndexCnt + 1);
                                }
                                else
                                {
                                    string sPath = strTempSrcPath;
                                    if (isOverWrite && !Directory.Exists(destinationDir + _Scheme.GetValue(2353) + sPath))
                                    {
                                        destinationDir = destinationDir + _Scheme.GetValue(2353) + sPath;
                                        DirectoryInfo newDir = Directory.CreateDirectory(destinationDir);
                                    }
                                    else if (isOverWrite)
                                    {
                                        destinationDir = destinationDir + _Scheme.GetValue(2353) + sPath;
                                    }
                                    break;
                                }
                            }
                        }

                        // Hands the file's index, mode value 9, the folder built above and the
                        // source path to ReadFolderStructure. An exception for one file is shown,
                        // and the loop moves on to the next file.
                        ReadFolderStructure(dirCnt, 9, null, destinationDir, srcMboxFiles[dirCnt].ToString(), "", null, null, null);
                    }
                    catch (Exception ex) { MessageBox.Show(ex.Message); }
                }

                // Packs the whole destination folder into olmArchivePath, which RunMigration set.
                // Only when the unlock, the add and the write all succeed is the folder deleted; a
                // false result at any step leaves it in place without a message.
                try
                {
                    string strDirPath = txtDestination.Text;
                    updateStatus(-1);
                    Chilkat.Tar tgz = new Chilkat.Tar();
                    bool success = tgz.UnlockComponent(_Scheme.GetValue(21188));
                    if (success == true)
                    {
                        tgz.WriteFormat = _Scheme.GetValue(21241);
                        success = tgz.AddDirRoot(strDirPath);
                        if (success == true)
                        {
                            success = tgz.WriteTarGz(olmArchivePath);
                            if (success == true)
                            {
                                updateStatus(-2);
                                Directory.Delete(strDirPath, true);
                            }
                        }
                    }
                }
                catch (Exception ex) { MessageBox.Show(ex.Message); }
                string strMessage;
                // Chooses the stopped or finished text, then appends the destination path.
                if (m_bStop == true)
                    strMessage = _Scheme.GetValue(21248);
                else
                    strMessage = _Scheme.GetValue(21287);
                strMessage += _Scheme.GetValue(21356) + txtDestination.Text.Trim();
                openFolderPath = txtDestination.Text;
                // Takes the parent of the destination, so "C:\Out\Mail" gives "C:\Out", the folder
                // that holds the archive.
                iLastIndexCnt = openFolderPath.LastIndexOf('\\');
                if (iLastIndexCnt != -1)
                {
                    openFolderPath = openFolderPath.Substring(0, iLastIndexCnt);
                }
                UpdateUIValues();
                TopMostMessageBox.Show(strMessage ,m_MesgBoxCaption);
                if (bShowFollowUpPrompt == true)
                {
                    string startPath = _Scheme.GetValue(21423);
                    DialogResult result1 = TopMostMessageBox.Show(startPath,m_MesgBoxCaption);

                }
                // Opens that folder with a program named in the string table, but only if the
                // folder exists.
                if (Directory.Exists(openFolderPath))
                {
                    System.Diagnostics.Process proc = System.Diagnostics.Process.Start(_Scheme.GetValue(21661), openFolderPath);
                }
            }
            catch(Exception ex)
            {
                // Any exception outside the per-file and archive blocks ends the method with its
                // message.
                DialogResult result = System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
    }
}
