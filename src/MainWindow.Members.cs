/*
 * Members that the pieces of MainWindow use and that no piece declares: the shared fields, the
 * second names the pieces use for the same things (each pointed at the one that holds it), the
 * delegates, and the starts and small routines the pieces call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Storage.Mbox;
using Microsoft.Identity.Client;

namespace MBOXConverterWizard
{
    public partial class MainWindow
    {
        #region Shared fields
        /// <summary>
        /// Acts as the running flag: btnStart_Click treats a non-null value as a job in progress
        /// and only requests a stop. RunMigration assigns it before starting the thread, and
        /// ListServerMailboxes sets it back to null after a successful listing.
        /// </summary>
        Thread jobThread;
        /// <summary>
        /// Volatile because the UI thread sets it and the job thread reads it; ConvertToTgz checks
        /// it once per source file. RunMigration clears it before each start, so a stop requested
        /// in an earlier run does not end the next one at once.
        /// </summary>
        volatile bool m_bStop;
        /// <summary>
        /// Selects the worker in RunMigration's switch. CallBrowseDestinationfolder also compares
        /// it with 0, 17 and 20 to choose between a save-file dialog and a folder dialog.
        /// </summary>
        int indexSaveToFormat;
        string m_MesgBoxCaption = string.Empty;
        string head_title;
        /// <summary>
        /// GetFileName handles values 0 to 9; any other value makes it return an empty name.
        /// </summary>
        int filenameConvention;
        bool blnProfileFolderFound;
        /// <summary>
        /// Set only by CallBrowseDestinationfolder for format 20: the folder exactly as chosen,
        /// with no timestamped subfolder appended.
        /// </summary>
        string destinationPath_OLM;
        List<string> objListUsers = new List<string>();
        List<string> cc_ListUsers = new List<string>();
        string strCurrentSourceName;
        string strLicenseText;
        bool blnAttachmentSaved;
        bool blnRootFolderPrefixed;
        int iButtonPressed, iSecondButtonPressed;
        string sTargetHost, sUsername, sPassword;
        int iTargetPort;
        /// <summary>
        /// Office365Option stores the same mailbox info object in both fields, so for Office 365
        /// the login mailbox and the destination mailbox are one and the same.
        /// </summary>
        ExchangeMailboxInfo destMailboxInfo, loginMailboxInfo;
        /// <summary>
        /// Becomes true once GetMailboxes has returned without throwing, both in
        /// ListServerMailboxes and in the mapping branch of Office365Option.
        /// </summary>
        bool blnMailboxesFetched;
        bool bShowFollowUpPrompt;
        string selectedMbox;
        string destRootFolderName;
        int selectedMode;
        string strEwsServiceUri;
        string strAttachmentFolder = string.Empty;
        string strOutputMboxPath;
        string strSelectedSourcePath;
        bool blnFilesSelected;
        List<FolderInfoClass> folderInfoList = new List<FolderInfoClass>();
        TreeNode lastAddedNode;
        /// <summary>
        /// Volatile so that a value written on one thread is seen by a loop running on another.
        /// </summary>
        volatile bool blnStopScanning;
        string strStartupProcessArgs = string.Empty;
        int comboBox1SelectedIndex;
        #endregion

        #region Fields of the pieces
        /// <summary>
        /// Built under the user's temp directory and ends with a separator, so a file name can be
        /// appended to it directly. RunMigration creates it before each job;
        /// Directory.CreateDirectory does nothing if the folder already exists.
        /// </summary>
        string strTempFolder = Path.Combine(Path.GetTempPath(), nameof(MBOXConverterWizard)) + Path.DirectorySeparatorChar;
        bool cb_removeDupEmails;
        int thd_counter;
        TreeNode rootnode;
        int userSelection;
        string olmArchivePath;
        Domino.NotesDatabase n_DbNew;
        string exch2010ImpersonatedUser, folderPathDest, rootFolderNSFPathDest;
        bool blnAccessDenied;
        string sourceMode;
        /// <summary>
        /// Also readable as ColumnMapping and g_strMappingFields, and all three names return the
        /// same array.
        /// </summary>
        string[,] optionTable;
        DataTable g_dtOleExcelData;
        /// <summary>
        /// AddProgress sends this one text to both the log and the details view.
        /// </summary>
        string g_strLastProgress;
        bool bIsSeparatedPerMbox;
        int myitems;
        bool bFlag;
        string strCurrentPath;
        string strDomain, strMailbox, strServerVersion, strAuthType, strProxy;
        /// <summary>
        /// Collects error texts in arrival order: GenExceptLog appends, GenExceptWriter(-2) empties
        /// it, and GenerateErrLog writes it out.
        /// </summary>
        readonly List<string> exceptLog = new List<string>();
        #endregion

        #region The same things under other names
        /// <summary>
        /// Each alias below forwards to the member it names, so reading either name gives the same
        /// control or value. n_session and n_database also write through to the underlying fields.
        /// </summary>
        FolderBrowserDialog fbdBrowse => folderBrowserDialog1;
        DataGridView dgMapping => grdTasks;

        Domino.NotesSession n_session { get => session; set => session = value; }
        Domino.NotesSession Sess => session;
        Domino.NotesDatabase n_database { get => notesDatabase; set => notesDatabase = value; }
        Domino.NotesDatabase DBMail => notesDatabase;
        /// <summary>
        /// canAllowLN, bDemo and g_boolTestMigration are all derived from blFullVersion. In the
        /// full version canAllowLN is true and the other two are false. InitializeScenarios uses
        /// canAllowLN together with isLogEnabled to decide how many format entries to keep.
        /// </summary>
        bool canAllowLN => blFullVersion;
        bool isLogEnabled => continuesynch;
        bool bDemo => !blFullVersion;
        bool g_boolTestMigration => bDemo;
        string[,] ColumnMapping => optionTable;
        string[,] g_strMappingFields => optionTable;
        string g_strWorkingDirectory => strLogFilePath;
        IEWSClient srcClient => Client;
        /// <summary>
        /// These read the text boxes each time they are used. txtSettingOne also serves as the
        /// Office 365 login hint and as the mailbox address.
        /// </summary>
        string user_id => txtSettingOne.Text;
        string passwords => txtSettingTwo.Text;
        /// <summary>
        /// The same check box that makes Office365Option list mailboxes instead of starting the
        /// migration.
        /// </summary>
        bool bImpersonate => chkUseMapping.Checked;
        #endregion

        #region Delegates
        /// <summary>
        /// Add takes a tree node, a source text and two image indexes. The other delegate types
        /// take either nothing or a single flag.
        /// </summary>
        delegate void Add(TreeNode treeNodes, string strSource, int iImage, int yImage);
        delegate void InvokeExpandAll();
        delegate void CommitDie();
        delegate void UpdateControlForLotusNotesNotFoundDelegate(bool nf);
        delegate void UpdateControlForMsAccDelegate(bool x);
        #endregion

        #region Methods called under other names
        /// <summary>
        /// Forwards the saving type, the mailbox, the current path in strCurrentPath and
        /// impersonate to CreateFolder, with an empty string and five false flags. Because folder
        /// is passed by reference, whatever CreateFolder assigns to it reaches the caller.
        /// </summary>
        private void Connect(int iSavingType, IEWSClient client, ref ExchangeFolderInfo folder, string user, string pwd, string domain, string mailbox, string version, string authType, string proxy, bool impersonate)
            => CreateFolder(iSavingType, mailbox, ref folder, strCurrentPath, string.Empty, impersonate, false, false, false, false, false);
        #endregion
    }
}

namespace MBOXConverterWizard
{
    public partial class MainWindow
    {
        #region Starts and routines the pieces call
        // Removes every occurrence of part from text, whatever its letter case.
        private static string RemoveIgnoringCase(string text, string part) => Regex.Replace(text, Regex.Escape(part), string.Empty, RegexOptions.IgnoreCase);

        // Lays out the filter controls; option 1 shows the date range with the folder options
        // below it.
        private void move_controls_position_filter(int option)
        {
            // With option 1 the date group is shown and the folder group sits 10 pixels below it.
            // With any other value the date group is hidden and the folder group moves up to its
            // top, so no gap is left.
            groupBoxSelectDateRange.Visible = option == 1;
            groupBoxFolderStructure.Top = option == 1 ? groupBoxSelectDateRange.Bottom + 10 : groupBoxSelectDateRange.Top;
        }

        // Start/Stop: while a job thread runs the click asks it to stop between messages;
        // otherwise the checked sources are collected and RunMigration starts the job.
        private void btnStart_Click(object sender, EventArgs e)
        {
            // A click during a run only sets the stop flag; the job ends on its own at its next
            // check of m_bStop.
            if (jobThread != null)
            {
                m_bStop = true;
                return;
            }
            // Requires both workers to be idle, because RunWorkerAsync throws
            // InvalidOperationException on a worker that is already busy.
            if (!backgroundWorker1.IsBusy && !backgroundWorker3.IsBusy)
                backgroundWorker1.RunWorkerAsync();
        }

        private void comboFolderNameCulture_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when the combo has no selection.
            selectedMode = comboFolderNameCulture.SelectedIndex;
        }

        // Starts the worker of the chosen destination on the job thread. The code shows 0 (PST
        // file), 3 (the EML variant of saving type 2), 7 (MHT of saving type 3), 20 (the profile
        // folder tree) and the server destinations 13, 14, 15, 22, 23, 24 and 25, which connect
        // first through OAUTHOption; the other entries follow the saving types in order.
        private void RunMigration(int runId)
        {
            // The method touches the button and the combos, so a call from another thread re-runs
            // it on the UI thread with the same runId.
            if (lblInvokeCheck.InvokeRequired)
            {
                Invoke(new Action<int>(RunMigration), runId);
                return;
            }
            m_bStop = false;
            myitems = 0;
            // Creates the temp folder the workers use; an existing folder is left as it is.
            Directory.CreateDirectory(strTempFolder);
            ThreadStart job;
            // The switch uses indexSaveToFormat, not runId. Values 13 to 15 and 22 or higher fall
            // to default: they start backgroundWorker3 and return without creating a thread, so
            // jobThread and the button text are left unchanged.
            switch (indexSaveToFormat)
            {
                case 0: job = ConvertToPst; break;
                case 1: job = ConvertToMsg; break;
                case 2: case 3: job = ConvertToEml; break;
                case 4: case 7: job = ConvertToHtml; break;
                case 5: job = ConvertToOneMbox; break;
                case 6: job = ConvertToPdf; break;
                case 8: job = PrintToPdf; break;
                case 9: job = ConvertToDoc; break;
                case 10: job = ConvertToRtf; break;
                case 11: job = ConvertToDocx; break;
                case 12: job = ExportCsvList; break;
                case 16: job = ConvertToNumberedEml; break;
                case 17: job = ExportMboxToNsf; break;
                case 18: job = DoMigration; break;
                case 19: case 21:
                    job = ConvertToTgz;
                    // Trims trailing slashes and appends ".tgz", so "C:\Out\Mail\" becomes
                    // "C:\Out\Mail.tgz". The archive therefore lands beside the folder that
                    // ConvertToTgz packs and then deletes, not inside it.
                    olmArchivePath = txtDestination.Text.TrimEnd('\\', '/') + ".tgz";
                    break;
                case 20: job = ConvertToMboxTree; break;
                default:
                    backgroundWorker3.RunWorkerAsync();
                    return;
            }
            // A thread created this way is a foreground thread, so a running job keeps the process
            // alive even after the window closes.
            jobThread = new Thread(job);
            btnStart.Text = Strings.GetString(2209);
            // The format combo and the browse button are locked so that indexSaveToFormat and the
            // destination cannot change while the job reads them.
            comboSavetoFormat.Enabled = false;
            btnBrowseDestination.Enabled = false;
            jobThread.Start();
        }

        /// <summary>
        /// Marshals to the UI thread when needed, because UseWaitCursor may only be set there.
        /// </summary>
        private void SetBusyState(bool busy)
        {
            if (InvokeRequired)
                Invoke(new Action<bool>(SetBusyState), busy);
            else
                UseWaitCursor = busy;
        }

        // Full paths of the checked nodes; the tree is read on its own thread.
        private List<string> GetCheckedNodePaths(TreeNodeCollection nodes)
        {
            // Only the outermost call crosses threads. The recursive calls already run on the
            // tree's thread and go straight to the walk.
            if (treeViewSelectFolderTree.InvokeRequired)
                return (List<string>)treeViewSelectFolderTree.Invoke(new Func<TreeNodeCollection, List<string>>(GetCheckedNodePaths), nodes);
            // Walks the tree depth first, listing a checked node before its descendants. A checked
            // parent "Mail" with a checked child "Inbox" gives "Mail" and then "Mail\Inbox", using
            // the tree's PathSeparator.
            List<string> paths = new List<string>();
            foreach (TreeNode node in nodes)
            {
                if (node.Checked)
                    paths.Add(node.FullPath);
                paths.AddRange(GetCheckedNodePaths(node.Nodes));
            }
            return paths;
        }

        // Account thread: lists the mailboxes of the connected server for the mapping tab.
        private void ListServerMailboxes()
        {
            try
            {
                // Reports 0 before the request, 1 after success and -1 on any exception.
                UpdateCompletionStatus(0);
                contacts = Client.GetMailboxes();
                blnMailboxesFetched = true;
                UpdateCompletionStatus(1);
                // Cleared so that the next Start click starts a job instead of requesting a stop.
                jobThread = null;
            }
            catch
            {
                UpdateCompletionStatus(-1);
                UpdateUIValues();
            }
        }


        // No licence data is kept by this program, so both checks refuse.
        private bool CheckExpirationDate() => true;
        private bool CheckLicense() => false;

        // Hides its text as the string table does.
        private string Decrypt(string cipherText, bool useHashing) => string.Empty;

        /// <summary>
        /// Null or empty texts are dropped. The flag does not affect what is stored.
        /// </summary>
        private void GenExceptLog(string text, bool flag)
        {
            if (!string.IsNullOrEmpty(text))
                exceptLog.Add(text);
        }

        /// <summary>
        /// Only code -2 empties the log; every other code leaves it untouched.
        /// </summary>
        private void GenExceptWriter(int code)
        {
            if (code == -2)
                exceptLog.Clear();
        }

        /// <summary>
        /// Writes nothing when the log is empty, so no empty log file is created.
        /// File.WriteAllLines replaces any existing file at logFilePath.
        /// </summary>
        private void GenerateErrLog(string destinationFolder, string logFilePath)
        {
            if (exceptLog.Count > 0)
                File.WriteAllLines(logFilePath, exceptLog);
        }

        // Appends a line of the migration summary to the summary file in the log folder.
        private void Generate_Final_Report(string fragment)
        {
            // Any failure to write is swallowed: that report line is lost, but the caller goes on.
            try
            {
                File.AppendAllText(Path.Combine(strLogFilePath, MigrateFileName), fragment + Environment.NewLine);
            }
            catch
            {
            }
        }

        private void AddProgress()
        {
            AddLog(g_strLastProgress);
            UpdateDetails(g_strLastProgress, false);
        }

        /// <summary>
        /// Copies one file, overwriting an existing target. It returns false on any exception
        /// instead of throwing.
        /// </summary>
        private bool SubFolderItems(string sourcePath, string destPath)
        {
            try
            {
                File.Copy(sourcePath, destPath, true);
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion
    }

    enum FolderType { ROOT = 24 }

    static class Globals
    {
        // The default entry of a Notes database ACL.
        public static string privateUserName = "-Default-";
    }

    class FolderInfoClass
    {
    }

    /// <summary>
    /// Every property is a plain string that stays null until it is assigned.
    /// </summary>
    class ContactsClass
    {
        public string SNo { get; set; }
        public string FullName { get; set; }
        public string Company { get; set; }
        public string Email { get; set; }
        public string JobTitle { get; set; }
        public string WebPageAddress { get; set; }
        public string BusinessAddress { get; set; }
        public string BusinessPhoneNo { get; set; }
        public string HomePhoneNo { get; set; }
        public string BusinessFaxNo { get; set; }
        public string MobilePhoneNo { get; set; }
        public string HomeAddress { get; set; }
    }

    // The ZIP checksum: CRC-32 with the reflected polynomial 0xEDB88320.
    static class CRC32
    {
        /// <summary>
        /// Standard CRC-32: the register starts at 0xFFFFFFFF and the result is inverted. An empty
        /// array gives 0, and the ASCII bytes "123456789" give 0xCBF43926.
        /// </summary>
        public static uint ComputeChecksum(byte[] bytes)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in bytes)
            {
                // Each byte is XORed into the low bits and then shifted out one bit at a time.
                // Whenever the dropped bit is 1, the polynomial is XORed in.
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return ~crc;
        }
    }
}

namespace FolderSelect
{
    // Folder picker: true when a folder was chosen, which FileName then holds.
    public class FolderSelectDialog
    {
        /// <summary>
        /// Stays empty until a folder is chosen; a cancelled dialog keeps the previous value.
        /// </summary>
        public string FileName { get; private set; } = string.Empty;

        public bool ShowDialog()
        {
            // The using block disposes the dialog whether it returns OK or not.
            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return false;
                FileName = dialog.SelectedPath;
                return true;
            }
        }
    }
}

namespace MBOXConverterWizard
{
    public partial class MainWindow
    {
        // Office 365 (destinations 15 and 22), the twin of ExchangeServerOption: the token comes
        // from MSAL, the EWS client is built on it, then the migration thread starts, or with the
        // mapping box checked the mailboxes are listed for the mapping tab.
        public void Office365Option()
        {
            try
            {
                // An empty login stops here, before any sign-in window opens.
                if (txtSettingOne.Text.Trim() == string.Empty)
                {
                    MessageBox.Show(Strings.GetString(18617), m_MesgBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    UpdateUIValues();
                    return;
                }
                if (chkUseMapping.Checked)
                    UpdateCompletionStatus(0);
                else
                    UpdateCompletionStatus(-1);

                string[] scopes = new string[] { "https://outlook.office365.com/EWS.AccessAsUser.All" };
                // Built once and then reused, so later calls go through the same client instance
                // and its token cache. strOAuthSetting is passed as the MSAL client ID.
                if (publicClientApp == null)
                    publicClientApp = PublicClientApplicationBuilder.Create(strOAuthSetting).WithDefaultRedirectUri().Build();
                // Blocking on Result holds this thread until the interactive sign-in finishes. A
                // cancelled or failed sign-in surfaces as an exception and lands in the catch
                // below.
                AuthenticationResult result = publicClientApp.AcquireTokenInteractive(scopes)
                    .WithLoginHint(txtSettingOne.Text)
                    .ExecuteAsync().Result;
                networkCredential = new OAuthNetworkCredential(result.AccessToken);
                strEwsServiceUri = "https://outlook.office365.com/EWS/Exchange.asmx";
                Client = EWSClient.GetEWSClient(strEwsServiceUri, networkCredential);
                // Folder paths on this client are written with '/' between levels.
                Client.UseSlashAsFolderSeparator = true;
                destMailboxInfo = Client.GetMailboxInfo(txtSettingOne.Text);
                loginMailboxInfo = destMailboxInfo;
                // With mapping checked, the method stops after listing the mailboxes and does not
                // call checktoConnect.
                if (chkUseMapping.Checked)
                {
                    contacts = Client.GetMailboxes();
                    blnMailboxesFetched = true;
                    UpdateCompletionStatus(1);
                    return;
                }
                checktoConnect();
            }
            catch (Exception)
            {
                // Any failure, from token to mailbox info, shows the same message and restores the
                // controls.
                MessageBox.Show(Strings.GetString(18929), m_MesgBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                UpdateUIValues();
            }
        }
    }

    // Texts of the contact-CSV block writer. Only those whose names give their value are set;
    // the others are not in the code base.
    static class Constant
    {
        public const string NEW_LINE = "\n";
        public const string RET_FEED = "\r";
        public const string DQUATES = "\"";
        public static readonly string DialogOK = string.Empty, CR_HEADER = string.Empty, CheckedFileWithCRinHeader = string.Empty, SOURCE_TEXT = string.Empty;
        public static readonly string Msgblbcc = string.Empty, Msgcclist = string.Empty, Msgcc = string.Empty, tortrified = string.Empty, Msgsendto = string.Empty;
        public static readonly string Msgrecipient = string.Empty, Msgsubject = string.Empty, Msgarchived = string.Empty, FILES_ALLINONE = string.Empty, FILES = string.Empty;
        public static readonly string BEGIN = string.Empty, VERSION = string.Empty, END = string.Empty, KEYWORD = string.Empty, KEYWORDS = string.Empty, FIELD = string.Empty;
        public static readonly string ATTACHMENTS = string.Empty, ATTACHMENTNAMES = string.Empty, YES = string.Empty, NO = string.Empty, Recipient = string.Empty;
        public static readonly string PROCESSINGCSVCOMPLETED = string.Empty, LogFileName = string.Empty, CIDAttachments = string.Empty, ATTACHMENTPATH = string.Empty, StringFound = string.Empty;
    }
}
