/*
 * Exports the files in srcMboxFiles into a new Domino database created from a template at the path
 * in txtDestination. A session is started first, and its version string picks the template file
 * name. The new database gets reader access for Globals.privateUserName, and then each source file
 * is mapped to a folder path and handed to ReadFolderStructure. Setup failures and per-file read
 * failures show a message, call UpdateUIValues and return. m_bStop is checked before each file,
 * and the closing message depends on it.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Domino;

namespace MBOXConverterWizard
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
        private void ExportMboxToNsf()
        {
            try
            {
                string s_domino = string.Empty;
                Domino.NotesDatabase n_pNsfTestDB;
                try
                {
                    // The status is updated with -1 before the session starts.
                    updateStatus(-1);
                    n_session = new NotesSessionClass();
                    // Any failure in this block, from Initialize to the version parsing, is
                    // treated as the client not being found: the control is updated, a message is
                    // shown and the export ends.
                    n_session.Initialize("");
                    cbUpdateControlForLotusNotesNotFound(false);
                    // "Release " is removed, the first three characters are kept, and then every
                    // '8' and '9' is dropped. Example: "Release 8.5.3" gives "8.5" and then ".5",
                    // which goes into the template file name. A string shorter than three
                    // characters throws into the catch.
                    string ver = n_session.NotesVersion;
                    ver = ver.Replace("Release ", "");
                    s_domino = ver.Substring(0, 3);
                    if (s_domino.Length > 0)
                    {
                        s_domino = s_domino.Replace("8", "");
                        s_domino = s_domino.Replace("9", "");
                    }
                }
                catch
                {
                    cbUpdateControlForLotusNotesNotFound(true);
                    string strExceptionString = Properties.Resources.STR_IBM_LOTUS_NOTES;
                    DialogResult result1 = TopMostMessageBox.Show(strExceptionString, m_MesgBoxCaption, MessageBoxButtons.OK);
                    UpdateUIValues();
                    return;
                }

                n_pNsfTestDB = null;

                try
                {
                    n_DbNew = null;
                    n_database = null;

                    string strDBTitle = txtDestination.Text;
                    string theNewDbFileName = Properties.Resources.STR_MBOX_DATABASE_TEMPLATE + s_domino + Properties.Resources.STR_NSF_EXTENSION;

                    // Opens the template by file name. The text in txtDestination is then passed
                    // as the file argument of CreateFromTemplate.
                    n_pNsfTestDB = n_session.GetDatabase("", theNewDbFileName, true);
                    n_database = n_pNsfTestDB.CreateFromTemplate("", strDBTitle, true, 0);
                    n_database.GrantAccess(Globals.privateUserName, Domino.ACLLEVEL.ACLLEVEL_READER);
                }
                catch
                {
                    string strExceptionString = Properties.Resources.STR_UNABLE_CREATE_NSF_FILE;
                    DialogResult result1 = TopMostMessageBox.Show(strExceptionString, m_MesgBoxCaption, MessageBoxButtons.OK);
                    UpdateUIValues();
                    return;
                }
                // Set only after the database has been created.
                blNsfURL = true;
                // iLen is used to strip the source directory and its separator from each file
                // path.
                int iLen = strSourceDirectory.Length;
                for (int i = 0; i < srcMboxFiles.Count; i++)
                {
                    try
                    {
                        if (m_bStop == true)
                            break;

                        bool blMboxFile = false;
                        // A result of -1 aborts the whole export. A result of 1 marks the file as
                        // mbox, which decides whether its last segment becomes a folder below.
                        int result = CheckMboxFile(srcMboxFiles[i].ToString());
                        if (result == -1)
                        {
                            UpdateUIValues();
                            return;
                        }
                        else if (result == 1)
                        { blMboxFile = true; }

                        string sTmp3 = string.Empty;
                        string sTmp = string.Empty;
                        // The base path is the last segment of the source directory with a
                        // trailing ".vcf" removed. If there is no backslash, the destination text
                        // is the base instead.
                        int last_slash = strSourceDirectory.ToString().LastIndexOf('\\');


                        if (last_slash != -1)
                        {
                            sTmp = strSourceDirectory.ToString().Substring(last_slash + 1);
                            if (sTmp.Length > 4)
                            {

                                string sExt = sTmp.Substring(sTmp.Length - 4, 4);
                                if (sExt == ".vcf") sTmp = sTmp.Replace(".vcf", "");
                            }
                            sTmp3 = sTmp;
                        }
                        else
                        {
                            sTmp3 = txtDestination.Text;
                        }


                        string sTmp2 = string.Empty;
                        try
                        {
                            // Builds the path relative to the source. Example: source "C:\src" and
                            // file "C:\src\alice\inbox.vcf" give "alice\inbox.vcf" and then
                            // "alice\inbox". A 13-character suffix equal to STR_MBOX_SUFFIX,
                            // compared in lower case, is cut first. Any exception leaves the
                            // relative path empty.
                            sTmp2 = srcMboxFiles[i].ToString().Substring(iLen + 1);
                            if (sTmp2.Length > 4)
                            {
                                if (sTmp2.Length > 13)
                                {
                                    string sSuffix = sTmp2.Substring(sTmp2.Length - 13, 13);
                                    if (sSuffix.ToLower() == Properties.Resources.STR_MBOX_SUFFIX) sTmp2 = sTmp2.Substring(0, sTmp2.Length - 13);
                                }
                                string sExt2 = sTmp2.Substring(sTmp2.Length - 4, 4);
                                if (sExt2 == ".vcf") sTmp2 = sTmp2.Replace(".vcf", "");
                            }
                        }
                        catch { sTmp2 = string.Empty; }

                        last_slash = strSourceDirectory.ToString().LastIndexOf('\\');
                        if (last_slash != -1)
                        {
                            // Each leading segment is appended to the base. Example: "src" with
                            // "alice\inbox" gives "src\alice", and then, for mbox files only,
                            // "src\alice\inbox", created if missing.
                            while (last_slash != -1)
                            {
                                last_slash = sTmp2.IndexOf('\\');
                                if (last_slash != -1)
                                {
                                    string sTmp1 = sTmp2.Substring(0, last_slash);
                                    sTmp3 = sTmp3 + "\\" + sTmp1;
                                    sTmp2 = sTmp2.Remove(0, last_slash + 1);
                                }
                                else
                                {
                                    string sLast = sTmp2;

                                    if (blMboxFile == true && !Directory.Exists(sTmp3 + "\\" + sLast))
                                    {
                                        sTmp3 = sTmp3 + "\\" + sLast;
                                        DirectoryInfo di1 = Directory.CreateDirectory(sTmp3);
                                    }
                                    else if (blMboxFile == true)
                                    {
                                        sTmp3 = sTmp3 + "\\" + sLast;

                                    }

                                    break;
                                }
                            }
                        }

                        try
                        {
                            // The computed path is passed twice, with the file index and 10. A
                            // failure here ends the whole export rather than skipping the file.
                            ReadFolderStructure(i, 10, null, sTmp3, srcMboxFiles[i].ToString(), sTmp3, null, null, null);
                        }
                        catch

                        {
                            string strExceptionString = Properties.Resources.STR_UNABLE_CREATE_NSF_FILE;
                            DialogResult result1 = TopMostMessageBox.Show(strExceptionString, m_MesgBoxCaption, MessageBoxButtons.OK);
                            UpdateUIValues();
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
                try
                {
                    // Drops the Domino references before reporting.
                    n_DbNew = null;
                    n_database = null;
                    n_pNsfTestDB = null;
                    n_session = null;
                }
                catch { }
                string strCompleted;
                // The message says aborted or complete according to m_bStop.
                if (m_bStop == true)
                    strCompleted = Properties.Resources.STR_NSF_CREATED_ABORT;
                else
                    strCompleted = Properties.Resources.STR_NSF_CREATED_COMPLETE;


                string strFilePath = txtDestination.Text.Trim();
                strCompleted += Environment.NewLine + strFilePath;

                string strFolderPath = string.Empty;
                // Keeps the destination up to and including its last backslash. Example:
                // "C:\out\mail.nsf" gives "C:\out\". With no backslash the folder stays empty, and
                // the folder is not opened.
                int i1 = txtDestination.Text.LastIndexOf('\\');
                if (i1 != -1)
                {
                    strFolderPath = txtDestination.Text.Substring(0);
                    strFolderPath = strFolderPath.Remove(i1 + 1);
                }


                // The UI is restored before the modal messages block this method.
                UpdateUIValues();
                TopMostMessageBox.Show(strCompleted, m_MesgBoxCaption);

                if (bShowFollowUpPrompt == true)
                {
                    strCompleted = Properties.Resources.STR_LOG_File_Created;
                    TopMostMessageBox.Show(strCompleted, m_MesgBoxCaption);
                }

                if (Directory.Exists(strFolderPath))
                {
                    // Starts the STR_SHELL program with the destination folder as its argument.
                    System.Diagnostics.Process.Start(Properties.Resources.STR_SHELL, strFolderPath);
                }

            }
            catch (Exception exe)
            {

                MessageBox.Show(exe.Message);
                UpdateUIValues();
            }

        }

    }
}
