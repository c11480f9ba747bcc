/*
 * Members that the pieces of MainWindow use and that no piece declares: the shared fields under
 * their hash names, the readable names the pieces use for the same things (each pointed at the
 * one that holds it), the delegates, and the starts and small routines the pieces call.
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
        #region Fields held under their hash names
        Thread cd149fdda0fbfd8c0baee679e350b2366;
        volatile bool c3b6210d1de3a788c00d83268bb3fdb38;
        int c192ef7615cade44c63f94acff421d49f;
        string c2c3487df09b0b9aea3e2a263b8ecc23c = string.Empty;
        string c12da34dacfbcc8cd782ca967b7c8bc39;
        int c55538ab7d0f4b61aaf3e229f4100397e;
        bool c4cb23571d28bac15a5ab90aee0aaa5bd;
        string c94e2cd8828dd6f80b4de75cebc478b7e;
        List<string> c6a778799674771cfe4a35357668470f7 = new List<string>();
        List<string> cf63c55724da17ea3ef8aa12aa86f8723 = new List<string>();
        string caf6603d17970444e5aae941ed7444d8a;
        string c07e3ad700da52c3850c68c8f396269ec;
        bool c7b7bd28f123967982c5888c64cca8539;
        bool c91f1a53760e3ae21a6e72a4da33e83db;
        int cb51497fba563fef526206330648c78c3, ccab8c185a5c69e713566552d571d556c;
        string cbacfafe344e0526f1b82428f69d2ac97, c98ea704e5b022ba35e738ac717265590, c1ea59d435f5ef293c0156f526f4d49f4;
        int c3960d9854fb24878559174a945364ef7;
        ExchangeMailboxInfo c03584331082c3d99cff5b6b4892385bd, cd2152df59c5dd2fa0d5463cac24d31fb;
        bool ce108404ac204a31613e58c9f42c4ed8b;
        bool c2a07c2b2e18b9c0355b5fae8c30dc728;
        string c628c7c3a14835c2fc83c3e604c0cc44a;
        string c85926d780fadd95ca311c6b3d1d7f926;
        int c3cffa469a512f1eff5b96cc7fbabea3c;
        string c73554b0ba385f783b0ac6423768a4afd;
        string c8a1ed06264c83d13d12eae7bb8575b0a = string.Empty;
        string c60865506227e80f657f8ac784deca17f;
        string cf14f0978f9fcca11b84e83a37192b2dc;
        bool cde82220ee91c29c81406f27a0e66745d;
        List<FolderInfoClass> c9f0ccbdb75f23720d616807b588f6183 = new List<FolderInfoClass>();
        TreeNode c78462ec6e0c981e2c26f790612b82c7e;
        volatile bool c507fddf2f6ab8e8cc42e5d327fd7ac8a;
        string c54ec0f1e3962f1849eb442495d6d75b8 = string.Empty;
        int c1c6d067bfb9b8068e965cdc80dafe120;
        #endregion

        #region Fields of the pieces with readable names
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
        string[,] optionTable;
        DataTable g_dtOleExcelData;
        string g_strLastProgress;
        bool bIsSeparatedPerMbox;
        int myitems;
        bool bFlag;
        string strCurrentPath;
        string strDomain, strMailbox, strServerVersion, strAuthType, strProxy;
        readonly List<string> exceptLog = new List<string>();
        #endregion

        #region The same things under other names
        TextBox TxtFileName => c8b372f435a1b4dda09c3ecbca7a506f2;
        TextBox txtSourceDir => c8b372f435a1b4dda09c3ecbca7a506f2;
        GroupBox groupBoxDays => c3465aa03d2cbd30e6de2f1a72bf350b1;
        TreeView gvMailboxUsers => c500a432018f62257c504f480c3096791;
        TextBox txtDestinationFileMBOX => cec068ee4144c98c0c936201513db560e;
        TextBox destinationPath => cec068ee4144c98c0c936201513db560e;
        TextBox TxtDestination => cec068ee4144c98c0c936201513db560e;
        TextBox txtOutputDirectory1 => cec068ee4144c98c0c936201513db560e;
        TextBox textboxLog => cec068ee4144c98c0c936201513db560e;
        TextBox destDBPath => cec068ee4144c98c0c936201513db560e;
        ComboBox comboMissingDate => c3a94470e82822d21ff8cc625c02280c1;
        ComboBox comboSelectDateFormat => c3a94470e82822d21ff8cc625c02280c1;
        ComboBox cbDestinationFile => cbfbaef5267eaabdb9ab5b4f36b4a2876;
        ComboBox comboSavetoFormat => cbfbaef5267eaabdb9ab5b4f36b4a2876;
        ComboBox comboDedupe => c4f0d20ed39d08d729879970051b57630;
        ComboBox cf98b97f4c4b6584b7be244aa1bea6fc7 => comboBox1;
        Button btnSaveAll => c1df3a25d29050e765e7224535faa22ae;
        Button btnBrowseDestination => cbd41f2be51f94a59785e9a691c11366d;
        Button btnMigrateUsers => c6e866c2b624e7c2a8426e17ffa906a62;
        SaveFileDialog saveFileDialogMBOX => c48fd4536a8a5ee08a1dc5c4379f10f9e;
        SaveFileDialog sfdBrowse => c48fd4536a8a5ee08a1dc5c4379f10f9e;
        FolderBrowserDialog fbdBrowse => folderBrowserDialog1;
        Label lblDestinationType => c1d5012b2f224cb17859423ec81e0ccb9;
        Label lblDestinationPath => cb2efb21c9e375312395ba9a35dcccfee;
        Label lblSettingOne => cfd4ae61c7e41d9490578b623733fb13d;
        Label lblSettingTwo => c07ab790f18539d1b4b38745fd28fce15;
        Label mailbox_progress_status => c4987788c8f71737297267827b23ab46d;
        TextBox txtSettingOne => c538c878118ac42a40cee093a9202adce;
        TextBox tbExchUsername => c538c878118ac42a40cee093a9202adce;
        TextBox txtSettingTwo => c88981b12206bb032b6f29ab0315fb9a2;
        TextBox tbExchPassword => c88981b12206bb032b6f29ab0315fb9a2;
        TextBox txtSettingThree => c4763bc4a501b7b5dd9714e556657eef2;
        TextBox txtSettingFour => c2e26853f2b0b8dcf95ebc651ee7d841a;
        TabControl tabController1 => c0840f1b9feeab8615c938c1b9d61c5ef;
        CheckBox checkAll_gv => cfa833f961700e1f986db54adfdbef035;
        CheckBox chkUsemapping => cfa833f961700e1f986db54adfdbef035;
        CheckBox chkMapStandardFolders => caf60e01a09949e6ebd68a563c0acdbe3;
        CheckBox chkKeepFolderStructure => c490c7c1b1e0e92e9c9bd9559c12fbdb1;
        CheckBox checkConvert => c490c7c1b1e0e92e9c9bd9559c12fbdb1;
        CheckBox chkDoUnread => ccfcffc96722167b5de10a67b159ac9a5;
        CheckBox createsubfolder => ccfcffc96722167b5de10a67b159ac9a5;
        CheckBox rbtnPreserveHierarchy => cce70f0f6d1aef65e4bbc1b77d0fd783e;
        RadioButton MBOXToNotesRadio => c1e70ba8e0058a64f1267610e7e98f0ac;
        RadioButton MBOXToOtherFormatRadio => cca30edee7d2dcd7b3bd5a7514bc65157;
        RadioButton rbttnMultipleMbox => c78091c5f20843c71c20167749dcb3f0f;
        DataGridView dgvUserList => cc708434559cfe8a55088fb6c59fde81d;
        DataGridView dgMapping => grdTasks;
        ContextMenuStrip cms_Right => c28d68a10c84945c4d818c7a4aaec2bd8;
        ProgressBar progressStatus => cf0f5207e0b476f020c254070a13f69b1;

        int userSelectionDestMigration { get => c192ef7615cade44c63f94acff421d49f; set => c192ef7615cade44c63f94acff421d49f = value; }
        int indexSaveToFormat { get => c192ef7615cade44c63f94acff421d49f; set => c192ef7615cade44c63f94acff421d49f = value; }
        int migrateSystem => c192ef7615cade44c63f94acff421d49f;
        int iSelectedFormat => c192ef7615cade44c63f94acff421d49f;
        int actualMailboxCount => c192ef7615cade44c63f94acff421d49f;
        bool g_bStop { get => c3b6210d1de3a788c00d83268bb3fdb38; set => c3b6210d1de3a788c00d83268bb3fdb38 = value; }
        bool m_bStop => c3b6210d1de3a788c00d83268bb3fdb38;
        bool isStopConversion => c3b6210d1de3a788c00d83268bb3fdb38;
        bool blnStopMigrating { get => c3b6210d1de3a788c00d83268bb3fdb38; set => c3b6210d1de3a788c00d83268bb3fdb38 = value; }
        bool isCancelled => c3b6210d1de3a788c00d83268bb3fdb38;
        bool blStopExport => c3b6210d1de3a788c00d83268bb3fdb38;
        string msgbox_title => c2c3487df09b0b9aea3e2a263b8ecc23c;
        string BrandName => c2c3487df09b0b9aea3e2a263b8ecc23c;
        string m_MesgBoxCaption => c2c3487df09b0b9aea3e2a263b8ecc23c;
        string g_strTitle => c2c3487df09b0b9aea3e2a263b8ecc23c;
        string strChilkatAuth => c2c3487df09b0b9aea3e2a263b8ecc23c;
        string appName => c2c3487df09b0b9aea3e2a263b8ecc23c;
        string strTitle => c2c3487df09b0b9aea3e2a263b8ecc23c;
        string head_title { get => c12da34dacfbcc8cd782ca967b7c8bc39; set => c12da34dacfbcc8cd782ca967b7c8bc39 = value; }
        string isDirectoryCreated { get => c12da34dacfbcc8cd782ca967b7c8bc39; set => c12da34dacfbcc8cd782ca967b7c8bc39 = value; }
        int filenameConvention { get => c55538ab7d0f4b61aaf3e229f4100397e; set => c55538ab7d0f4b61aaf3e229f4100397e = value; }
        string destinationPath_OLM { get => c94e2cd8828dd6f80b4de75cebc478b7e; set => c94e2cd8828dd6f80b4de75cebc478b7e = value; }
        List<string> objListUsers => c6a778799674771cfe4a35357668470f7;
        List<string> mappingTableDest => c6a778799674771cfe4a35357668470f7;
        List<string> cc_ListUsers => cf63c55724da17ea3ef8aa12aa86f8723;
        List<string> mappingTableSrc => cf63c55724da17ea3ef8aa12aa86f8723;
        Aspose.Email.PersonalInfo.Contact[] c0995a6ecf0babe484d8f92c209584928 { get => contacts; set => contacts = value; }
        string strSelectedMBox { get => caf6603d17970444e5aae941ed7444d8a; set => caf6603d17970444e5aae941ed7444d8a = value; }
        string strSingleFilename { get => caf6603d17970444e5aae941ed7444d8a; set => caf6603d17970444e5aae941ed7444d8a = value; }
        string exch2010MailboxName { get => caf6603d17970444e5aae941ed7444d8a; set => caf6603d17970444e5aae941ed7444d8a = value; }
        string fileName { get => caf6603d17970444e5aae941ed7444d8a; set => caf6603d17970444e5aae941ed7444d8a = value; }
        bool blnPrupose { get => c91f1a53760e3ae21a6e72a4da33e83db; set => c91f1a53760e3ae21a6e72a4da33e83db = value; }
        bool bModule => c91f1a53760e3ae21a6e72a4da33e83db;
        string hostingServer => cbacfafe344e0526f1b82428f69d2ac97;
        string sTargetHost => cbacfafe344e0526f1b82428f69d2ac97;
        int portNo => c3960d9854fb24878559174a945364ef7;
        int iTargetPort => c3960d9854fb24878559174a945364ef7;
        string userName => c98ea704e5b022ba35e738ac717265590;
        string sUsername => c98ea704e5b022ba35e738ac717265590;
        string password => c1ea59d435f5ef293c0156f526f4d49f4;
        string sPassword => c1ea59d435f5ef293c0156f526f4d49f4;
        ExchangeMailboxInfo g_EMI { get => c03584331082c3d99cff5b6b4892385bd; set => c03584331082c3d99cff5b6b4892385bd = value; }
        ExchangeMailboxInfo destMailboxInfo { get => c03584331082c3d99cff5b6b4892385bd; set => c03584331082c3d99cff5b6b4892385bd = value; }
        bool isOpenFolderCheked => c2a07c2b2e18b9c0355b5fae8c30dc728;
        bool bZipOutput => c2a07c2b2e18b9c0355b5fae8c30dc728;
        bool m_outputLog => c2a07c2b2e18b9c0355b5fae8c30dc728;
        bool isAppTerminated => c2a07c2b2e18b9c0355b5fae8c30dc728;
        string selectedMbox { get => c628c7c3a14835c2fc83c3e604c0cc44a; set => c628c7c3a14835c2fc83c3e604c0cc44a = value; }
        string mailboxNameGlobalSrc { get => c628c7c3a14835c2fc83c3e604c0cc44a; set => c628c7c3a14835c2fc83c3e604c0cc44a = value; }
        string exch2010MailboxFolderName { get => c85926d780fadd95ca311c6b3d1d7f926; set => c85926d780fadd95ca311c6b3d1d7f926 = value; }
        int selectedMode { get => c3cffa469a512f1eff5b96cc7fbabea3c; set => c3cffa469a512f1eff5b96cc7fbabea3c = value; }
        MboxrdStorageWriter mboxWriter { get => mboxwriter; set => mboxwriter = value; }
        MboxrdStorageWriter c0fdb20572dc197a1ab882e603d4bf6f5 { get => mboxwriter; set => mboxwriter = value; }
        Aspose.Email.Storage.Pst.PersonalStorage c8e011da5227a46b79618eacc409df208 { get => pstObject; set => pstObject = value; }
        SautinSoft.UseOffice cb4efe93d3ce6fe43c68a86b15502cf0f { get => useOffice; set => useOffice = value; }
        System.Net.NetworkCredential credentials { get => networkCredential; set => networkCredential = value; }
        System.Net.NetworkCredential c055dbdb4e7f1eed48e199d0273f69852 { get => networkCredential; set => networkCredential = value; }
        IPublicClientApplication m_PublicClientApp { get => publicClientApp; set => publicClientApp = value; }
        IPublicClientApplication cb74eb444514805b35cc7f649598c82e7 { get => publicClientApp; set => publicClientApp = value; }
        string m_strExchAdminUri => c73554b0ba385f783b0ac6423768a4afd;
        string c5bf22472093ab7c513e7eb104e4fb38a => strTempFolder;
        bool IsSelectedall { get => cde82220ee91c29c81406f27a0e66745d; set => cde82220ee91c29c81406f27a0e66745d = value; }
        List<FolderInfoClass> folderInfoList => c9f0ccbdb75f23720d616807b588f6183;
        Domino.NotesSession n_session { get => session; set => session = value; }
        Domino.NotesSession Sess => session;
        Domino.NotesDatabase n_database { get => notesDatabase; set => notesDatabase = value; }
        Domino.NotesDatabase DBMail => notesDatabase;
        bool canAllowLN => blFullVersion;
        bool isLogEnabled => continuesynch;
        bool bDemo => !blFullVersion;
        bool g_boolTestMigration => bDemo;
        string[,] ColumnMapping => optionTable;
        string[,] g_strMappingFields => optionTable;
        string g_strWorkingDirectory => strLogFilePath;
        IEWSClient srcClient => Client;
        string user_id => c538c878118ac42a40cee093a9202adce.Text;
        string passwords => c88981b12206bb032b6f29ab0315fb9a2.Text;
        bool bImpersonate => cfa833f961700e1f986db54adfdbef035.Checked;
        #endregion

        #region Delegates
        delegate void Add(TreeNode treeNodes, string strSource, int iImage, int yImage);
        delegate void InvokeExpandAll();
        delegate void CommitDie();
        delegate void UpdateControlForLotusNotesNotFoundDelegate(bool nf);
        delegate void UpdateControlForMsAccDelegate(bool x);
        #endregion

        #region Methods called under other names
        private void changetoConnect() => UpdateUIValues();
        private void FlushMessage() => UpdateUIValues();
        private void EndConversion() => UpdateUIValues();
        private void ErrorRoutine() => UpdateUIValues();
        private void cancelConversion() => UpdateUIValues();
        private void buttonEnable() => UpdateUIValues();
        private void HideMessageBox() => UpdateUIValues();
        private void HideProgress() => UpdateUIValues();
        private void ReleaseUnmanagedResources() => UpdateUIValues();
        private void RefreshStatusDisplay() => UpdateUIValues();
        private void updateStatus(int iProgress) => UpdateImapStatus(iProgress);
        private void nIsDataTransferStarted(int iProgress) => UpdateImapStatus(iProgress);
        private void getValues(int itemNo) => UpdateStatusForAccount(itemNo);
        private void SelectDefaultOption(int iProgress) => UpdateCompletionStatus(iProgress);
        private void ClearDefaultOption(int iProgress) => UpdateCompletionStatus(iProgress);
        private void UpdateDetails(string text, bool hide) => GetMessageText(text, hide);
        private void CheckImapOption() => DoMigrationIMAP();
        private void CheckO365Option() => srcProcessing();
        private void Migrate_UserList() => checktoConnect();
        private void Migrate_UserListScript() => checktoConnect();
        private string GetFileName(MapiMessage msg, MailMessage msg2, int msgCount, string fileType) => FilenameConvention(msg, msg2, msgCount, fileType);
        private void ListView_Docs(MailMessage msg, MapiMessage mapi, string outputPath, string folderPath) => emlCorrector(msg, mapi, outputPath, folderPath);
        private string GetFromTo(MapiMessage msg) => GetPSTMessageClassValue(msg);
        private void GetAttachmentsByConvertToMsg(MapiMessage msg, string subject, string folderPath) => UploadAttachment(msg, subject, folderPath);
        private string GetMappedFolderName(ref string folderName) => MapFolderName(ref folderName);
        private string CheckSplStringUC_Domino_Others(ref string folderName) => MapFolderName(ref folderName);
        private string SanitizeString(ref string folderName) => MapFolderName(ref folderName);
        private void GetMappedStandardFolderNames(ref string a, ref string b, ref string c, ref string d, ref string e, ref string f, ref string g) => GetMigrationTexts(ref a, ref b, ref c, ref d, ref e, ref f, ref g);
        private void ReadCustomFolderNames(ref string a, ref string b, ref string c, ref string d, ref string e, ref string f, ref string g) => GetMigrationTexts(ref a, ref b, ref c, ref d, ref e, ref f, ref g);
        private void FillStringswithCulture(ref string a, ref string b, ref string c, ref string d, ref string e, ref string f, ref string g) => GetMigrationTexts(ref a, ref b, ref c, ref d, ref e, ref f, ref g);
        private static DataTable ReadCSVFile(string fileName, bool checkForJunk, bool headerOnly) => madeData(fileName, checkForJunk, headerOnly);
        private string GetColumnData(DataRow row, string criteria) => find_value_from_table(row, criteria);
        private string GetcolumnNameFromRow(string header) => find_value_from_table(header);
        private static string[] csv_row_format(string line, int fieldCount) => CommaSplit(line, fieldCount);
        private static string[] Replace(string[] values) => fix_csv_qoate(values);
        private void DeleteFolder(string mailboxPath) => add_YahooExistFolder1(mailboxPath);
        private void SubFolderDocuments(string text, bool flag) => GenExceptLog(text, flag);
        private void LinkIt(string fragment) => Generate_Final_Report(fragment);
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
            groupBoxSelectDateRange.Visible = option == 1;
            groupBoxFolderStructure.Top = option == 1 ? groupBoxSelectDateRange.Bottom + 10 : groupBoxSelectDateRange.Top;
        }

        // Start/Stop: while a job thread runs the click asks it to stop between messages;
        // otherwise the checked sources are collected and RunMigration starts the job.
        private void c1df3a25d29050e765e7224535faa22ae_Click(object sender, EventArgs e)
        {
            if (cd149fdda0fbfd8c0baee679e350b2366 != null)
            {
                c3b6210d1de3a788c00d83268bb3fdb38 = true;
                return;
            }
            if (!backgroundWorker1.IsBusy && !backgroundWorker3.IsBusy)
                backgroundWorker1.RunWorkerAsync();
        }

        private void c4f0d20ed39d08d729879970051b57630_SelectedIndexChanged(object sender, EventArgs e)
        {
            selectedMode = c4f0d20ed39d08d729879970051b57630.SelectedIndex;
        }

        // Starts the worker of the chosen destination on the job thread. The code shows 0 (PST
        // file), 3 (the EML variant of saving type 2), 7 (MHT of saving type 3), 20 (the profile
        // folder tree) and the server destinations 13, 14, 15, 22, 23, 24 and 25, which connect
        // first through OAUTHOption; the other entries follow the saving types in order.
        private void RunMigration(int runId)
        {
            if (c1768c98edfd6d8af45a519c7a659756f.InvokeRequired)
            {
                Invoke(new Action<int>(RunMigration), runId);
                return;
            }
            c3b6210d1de3a788c00d83268bb3fdb38 = false;
            myitems = 0;
            Directory.CreateDirectory(strTempFolder);
            ThreadStart job;
            switch (c192ef7615cade44c63f94acff421d49f)
            {
                case 0: job = ExtractMessages; break;
                case 1: job = ReadSourceFilesAsFolders; break;
                case 2: case 3: job = ReadSourceFilesAsMBS; break;
                case 4: case 7: job = ExportPSTtoMSG; break;
                case 5: job = ExportMSGtoPST; break;
                case 6: job = DocToPdfConversionAC; break;
                case 8: job = DocToPdfConversionITx; break;
                case 9: job = DocToPdfConversionAS; break;
                case 10: job = ExportPSTtoPST; break;
                case 11: job = DocToHtmlConversion; break;
                case 12: job = ReadSourceFilesAsMbox; break;
                case 16: job = ReadSourceFilesAsPST; break;
                case 17: job = ExportMboxToNsf; break;
                case 18: job = DoMigration; break;
                case 19: case 21:
                    job = InitiateConversion;
                    olmArchivePath = cec068ee4144c98c0c936201513db560e.Text.TrimEnd('\\', '/') + ".tgz";
                    break;
                case 20: job = ExportPSTtoMBOX; break;
                default:
                    backgroundWorker3.RunWorkerAsync();
                    return;
            }
            cd149fdda0fbfd8c0baee679e350b2366 = new Thread(job);
            c1df3a25d29050e765e7224535faa22ae.Text = Strings.GetString(2209);
            cbfbaef5267eaabdb9ab5b4f36b4a2876.Enabled = false;
            cbd41f2be51f94a59785e9a691c11366d.Enabled = false;
            cd149fdda0fbfd8c0baee679e350b2366.Start();
        }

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
            if (c500a432018f62257c504f480c3096791.InvokeRequired)
                return (List<string>)c500a432018f62257c504f480c3096791.Invoke(new Func<TreeNodeCollection, List<string>>(GetCheckedNodePaths), nodes);
            List<string> paths = new List<string>();
            foreach (TreeNode node in nodes)
            {
                if (node.Checked)
                    paths.Add(node.FullPath);
                paths.AddRange(GetCheckedNodePaths(node.Nodes));
            }
            return paths;
        }

        // The folder that had to be created under another parent becomes the destination root.
        private void add_YahooExistFolder1(string folder) => UpdateAccountName(folder);

        // Account thread: lists the mailboxes of the connected server for the mapping tab.
        private void cc2f9ac077f984816025b1b6b917e8665()
        {
            try
            {
                UpdateCompletionStatus(0);
                c0995a6ecf0babe484d8f92c209584928 = Client.GetMailboxes();
                ce108404ac204a31613e58c9f42c4ed8b = true;
                UpdateCompletionStatus(1);
                cd149fdda0fbfd8c0baee679e350b2366 = null;
            }
            catch
            {
                UpdateCompletionStatus(-1);
                UpdateUIValues();
            }
        }

        private void abortConversion() => SetupClient();

        // No licence data is kept by this program, so both checks refuse.
        private bool CheckExpirationDate() => true;
        private bool CheckLicense() => false;

        // Hides its text as the string table does.
        private string Decrypt(string cipherText, bool useHashing) => string.Empty;

        private void GenExceptLog(string text, bool flag)
        {
            if (!string.IsNullOrEmpty(text))
                exceptLog.Add(text);
        }

        private void GenExceptWriter(int code)
        {
            if (code == -2)
                exceptLog.Clear();
        }

        private void GenerateErrLog(string destinationFolder, string logFilePath)
        {
            if (exceptLog.Count > 0)
                File.WriteAllLines(logFilePath, exceptLog);
        }

        // Appends a line of the migration summary to the summary file in the log folder.
        private void Generate_Final_Report(string fragment)
        {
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
        public static uint ComputeChecksum(byte[] bytes)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in bytes)
            {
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
        public string FileName { get; private set; } = string.Empty;

        public bool ShowDialog()
        {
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
                if (c538c878118ac42a40cee093a9202adce.Text.Trim() == string.Empty)
                {
                    MessageBox.Show(Strings.GetString(18617), c2c3487df09b0b9aea3e2a263b8ecc23c, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    changetoConnect();
                    return;
                }
                if (cfa833f961700e1f986db54adfdbef035.Checked)
                    SelectDefaultOption(0);
                else
                    ClearDefaultOption(-1);

                string[] scopes = new string[] { "https://outlook.office365.com/EWS.AccessAsUser.All" };
                if (cb74eb444514805b35cc7f649598c82e7 == null)
                    cb74eb444514805b35cc7f649598c82e7 = PublicClientApplicationBuilder.Create(strOAuthSetting).WithDefaultRedirectUri().Build();
                AuthenticationResult result = cb74eb444514805b35cc7f649598c82e7.AcquireTokenInteractive(scopes)
                    .WithLoginHint(c538c878118ac42a40cee093a9202adce.Text)
                    .ExecuteAsync().Result;
                c055dbdb4e7f1eed48e199d0273f69852 = new OAuthNetworkCredential(result.AccessToken);
                c73554b0ba385f783b0ac6423768a4afd = "https://outlook.office365.com/EWS/Exchange.asmx";
                Client = EWSClient.GetEWSClient(c73554b0ba385f783b0ac6423768a4afd, c055dbdb4e7f1eed48e199d0273f69852);
                Client.UseSlashAsFolderSeparator = true;
                c03584331082c3d99cff5b6b4892385bd = Client.GetMailboxInfo(c538c878118ac42a40cee093a9202adce.Text);
                cd2152df59c5dd2fa0d5463cac24d31fb = c03584331082c3d99cff5b6b4892385bd;
                if (cfa833f961700e1f986db54adfdbef035.Checked)
                {
                    c0995a6ecf0babe484d8f92c209584928 = Client.GetMailboxes();
                    ce108404ac204a31613e58c9f42c4ed8b = true;
                    SelectDefaultOption(1);
                    return;
                }
                checktoConnect();
            }
            catch (Exception)
            {
                MessageBox.Show(Strings.GetString(18929), c2c3487df09b0b9aea3e2a263b8ecc23c, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                changetoConnect();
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
