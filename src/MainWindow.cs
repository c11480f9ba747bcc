/*
 * Holds the state of the migration main window and decides at startup which edition the tool runs
 * as. The constructor builds the controls, loads the read-me text, lays out the filter controls
 * and attaches the history grid columns. PrivacyY builds a registry sub-key name by passing a
 * stored string through GetBytes. It then reads the save path, log folder and edition values from
 * that key under the current user, and from them sets the edition flags, the window title and
 * whether the continuous-sync buttons show. Field initializers run before the constructor body, so
 * values such as intFilterOption are already set when the constructor uses them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Threading;

using System.Diagnostics;
using Microsoft.Win32;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Storage.Pst;

using Microsoft.Identity.Client;

namespace MBOXConverterWizard
{
    /// <summary>
    /// Summary description for MainWindow.
    /// </summary>
    public partial class MainWindow : System.Windows.Forms.Form
    {
        int cntr;
        Aspose.Email.PersonalInfo.Contact[] contacts = null;
        System.Data.DataTable dt_app_contacts;
        string[,] arrTemplateDataMatrix;
        System.Windows.Forms.TreeNode target;
        string strPathFolder;
        Domino.NotesSession session;
        Domino.NotesDatabase notesDatabase = null;
        Domino.NotesDatabase notesDatabase_ForDocument = null;
        Domino.NotesDatabase notesDatabase_ForDocument_Attachment = null;
        string requestUrl_old;
        string ApiToken;
        string ApiPath;
        public Aspose.Email.Clients.Exchange.WebService.IEWSClient Client { get; set; }
        ExchangeMailboxInfo exchmbxInfo1 = null;
        ExchangeMailboxInfo exchmbxInfo2 = null;
        ExchangeFolderInfo exchfldInfo = null;
        public List<string> ListSelectedPath;
        int intCurRow = 0;
        int intPrevRow = 0;
        public string strSourceDirectory;
        bool cancel_migration = false;
        Thread thrmigration;
        string strnsfFolderPath;
        Thread tstatusreport;
        TreeNode sourceNode;
        /// <summary>
        /// PrivacyY sets this true first and clears it only when the registry key holds a non-empty
        /// DemoUsercount value; while it is true the title comes from GetString(1589) and the
        /// continuous-sync buttons keep their visibility.
        /// </summary>
        bool flag_xmldate;
        /// <summary>
        /// PrivacyY sets this from the fullversion registry value only when DemoUsercount is
        /// present, e.g. "1" or "2" gives true and "0" gives false; otherwise it stays at the true
        /// set at the start of PrivacyY.
        /// </summary>
        bool blFullVersion;

        System.Windows.Forms.TabControl tabControlMain;
        System.Windows.Forms.TabPage tabPage1;
        System.Windows.Forms.Button button1;
        System.Windows.Forms.ImageList imageList1;
        System.Windows.Forms.ImageList imageList2;
        System.Windows.Forms.RichTextBox rtxt_ReadMe;
        System.Windows.Forms.Button button2;
        System.Windows.Forms.Panel panel1;
        System.Windows.Forms.Label label1;
        System.Windows.Forms.Panel panel2;
        System.Windows.Forms.Panel panel3;
        System.Windows.Forms.Label label2;
        System.Windows.Forms.Panel panel4;
        System.Windows.Forms.Label label3;
        System.Windows.Forms.Panel panel5;
        System.Windows.Forms.Label label4;
        System.Windows.Forms.Button button3;
        System.Windows.Forms.Label label5;
        System.Windows.Forms.Panel panel6;
        System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        System.Windows.Forms.TabPage tabPage2;
        System.Windows.Forms.Label label6;
        System.Windows.Forms.LinkLabel linkLabel1;
        System.Windows.Forms.Label label7;
        System.Windows.Forms.LinkLabel linkLabel2;
        System.Windows.Forms.Label label8;
        System.Windows.Forms.Label label9;
        System.Windows.Forms.Label label10;
        System.Windows.Forms.Label label11;
        System.Windows.Forms.LinkLabel linkLabel3;
        System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        System.Windows.Forms.SaveFileDialog saveFileDialog1;
        System.Windows.Forms.OpenFileDialog openFileDialog1;
        System.ComponentModel.BackgroundWorker backgroundWorker1;
        System.Windows.Forms.Panel panel7;
        System.Windows.Forms.ComboBox comboBox1;
        System.Windows.Forms.Label label12;
        System.Windows.Forms.Label label13;
        System.Windows.Forms.TextBox textBox1;
        System.Windows.Forms.Label label14;
        System.Windows.Forms.TextBox textBox2;
        System.Windows.Forms.Button button4;
        System.Windows.Forms.Label label15;
        System.Windows.Forms.Label label16;
        System.Windows.Forms.ComboBox comboBox2;
        System.Windows.Forms.TextBox textBox3;
        System.Windows.Forms.Label label17;
        System.Windows.Forms.ProgressBar progressBar1;
        System.Windows.Forms.Panel panel8;
        System.Windows.Forms.Panel panel9;
        System.Windows.Forms.TextBox textBox4;
        System.Windows.Forms.TreeView treeView1;
        System.Windows.Forms.Label label18;
        System.Windows.Forms.Label label19;
        System.Windows.Forms.Label label20;
        System.Windows.Forms.Button btn_stop_continuesynch;
        System.Windows.Forms.Button btn_continuesynch;
        System.Windows.Forms.Button button5;
        System.ComponentModel.BackgroundWorker backgroundWorker2;
        System.Windows.Forms.Button button6;
        System.Windows.Forms.ImageList imageList3;
        System.Windows.Forms.OpenFileDialog openFileDialog2;
        System.Windows.Forms.Label label21;
        System.Windows.Forms.CheckBox checkBox1;
        System.Windows.Forms.ComboBox comboBox3;
        System.Windows.Forms.RadioButton radioButton1;
        System.Windows.Forms.RadioButton radioButton2;
        System.Windows.Forms.RadioButton radioButton3;
        System.Windows.Forms.GroupBox groupBox1;
        System.Windows.Forms.Button button7;
        System.Windows.Forms.Label label22;
        System.Windows.Forms.ProgressBar progressBar2;
        System.Windows.Forms.CheckBox checkBox2;
        System.Windows.Forms.TextBox textBox5;
        System.Windows.Forms.Label label23;
        System.Windows.Forms.TextBox textBox6;
        System.Windows.Forms.Label label24;
        System.Windows.Forms.Label label25;
        System.Windows.Forms.Label label26;
        System.ComponentModel.BackgroundWorker backgroundWorker3;
        System.Windows.Forms.RadioButton radioButton4;
        System.Windows.Forms.RadioButton radioButton5;
        System.Windows.Forms.Label label27;
        System.Windows.Forms.Label label28;
        System.Windows.Forms.RadioButton radioButton6;
        System.Windows.Forms.GroupBox groupBox2;
        System.Windows.Forms.RadioButton radioButton7;
        System.Windows.Forms.RadioButton radioButton8;
        System.Windows.Forms.LinkLabel linkLabel4;
        System.Windows.Forms.DataGridView dataGridView1;
        System.Windows.Forms.CheckBox checkBox3;
        System.Windows.Forms.Label label29;
        System.Windows.Forms.CheckBox checkBox4;
        System.Windows.Forms.ComboBox comboBox4;
        System.Windows.Forms.CheckBox checkBox5;
        System.Windows.Forms.TabPage tabPage3;
        System.Windows.Forms.DataGridViewTextBoxColumn col_sno;
        System.Windows.Forms.DataGridViewTextBoxColumn col_date;
        System.Windows.Forms.DataGridViewButtonColumn col_path;
        System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        System.Windows.Forms.DataGridViewButtonColumn dataGridViewButtonColumn1;
        System.Windows.Forms.Panel panel10;
        System.Windows.Forms.Panel panel11;
        System.Windows.Forms.Button button8;
        System.Windows.Forms.Button button9;
        System.Windows.Forms.GroupBox groupBox3;
        System.Windows.Forms.DataGridView dgvHistory;
        System.Windows.Forms.LinkLabel linkLabel5;

        private string sucessmigratedfile = string.Empty;
        private string faildmigratedfile = string.Empty;
        /// <summary>
        /// Field initializers cannot reference instance members, so the GetString used here and in
        /// strOAuthSetting must be static.
        /// </summary>
        string MigrateFileName = GetString(33043);
        /// <summary>
        /// Filled by PrivacyY from Log_SavePath, or from strInstallationPath when that value is
        /// missing or empty; it can stay empty when both are absent.
        /// </summary>
        string strLogFilePath = string.Empty;
        bool strSetDefaultFolderAsContactFolder = false;
        List<string> selectedFolders = new List<string>();
        List<string> extFolders = new List<string>();

        bool blIsNSF = false;
        bool blIsPST = false;
        bool blisemail = false;

        string output_ext_is_zipped = string.Empty;
        System.Net.NetworkCredential networkCredential = null;
        string OutlookFileFolderPath = string.Empty;
        IPublicClientApplication publicClientApp = null;
        string strOAuthSetting = GetString(33050);
        int totalNotes = 0;
        int noOfAtt = 0;
        bool isTest = false;
        /// <summary>
        /// Set by PrivacyY only when MainFile_SavePath exists and is non-empty; otherwise it keeps
        /// the empty default.
        /// </summary>
        public string strInstallationPath = string.Empty;
        int intOutlookPortNo = 993;
        string base64UrlUsername = string.Empty;
        string accessToken = string.Empty;
        string idToken = string.Empty;
        MboxrdStorageWriter mboxWriter = null;
        private string promptfilename = string.Empty;
        List<FolderInfoClass> objlistzip = new List<FolderInfoClass>();
        bool bl_to_comp = false;
        int noOfMails = 0;
        int noOfContacts = 0;
        int noOfCalanders = 0;
        private PersonalStorage pstObject = null;
        string NotesChecklocalopenwsdl = string.Empty;
        public ArrayList srcMboxFiles = new ArrayList();
        bool blSourceSelected = false;
        string source_in_use = string.Empty;
        string database_name_in_use = string.Empty;
        public bool blNsfURL = false;
        string strSelectedPath = string.Empty;
        string strSelectedFormat = string.Empty;
        SautinSoft.UseOffice useOffice = null;
        string strConvertedFile = string.Empty;
        /// <summary>
        /// PrivacyY overrides this default with true and ends with it true either when no
        /// DemoUsercount value is found or when fullversion is "2".
        /// </summary>
        bool continuesynch = false;
        bool blIsRunning = false;
        string strFormTitle = string.Empty;
        /// <summary>
        /// Registry sub-key path built by PrivacyY: GetString(1440) followed by the GetBytes result
        /// of GetString(1417).
        /// </summary>
        string outKey = string.Empty;
        string strMigrationType = string.Empty;
        /// <summary>
        /// Already 1 when the constructor passes it to move_controls_position_filter, because field
        /// initializers run before the constructor body.
        /// </summary>
        int intFilterOption = 1;
        Stopwatch stopwatch = new Stopwatch();
        private System.ComponentModel.IContainer components = null;
        bool blSetting1 = false;
        bool blSetting2 = false;
        bool blSetting3 = false;
        bool blSetting4 = false;
        bool blSetting5 = false;
        bool blSetting6 = false;
        string strSetting1 = string.Empty;
        string strSetting2 = string.Empty;
        string strSetting3 = string.Empty;
        
        #region  Initialiaze Control
        public MainWindow()
        {
            
            // The control fields have no initializers, so the lines below rely on
            // InitializeComponent having assigned them; moving this call later would leave them
            // null.
            InitializeComponent();

            

            rtxt_ReadMe.Rtf = GetString(33145);

            move_controls_position_filter(intFilterOption);

            PrivacyY();
            SetLicense();
            Load += (sender, e) => InitializeScenarios();


            // The three history columns are added in order, so the serial number, date and path
            // button appear left to right in dgvHistory.
            dgvHistory.Columns.AddRange(new DataGridViewColumn[] { col_sno, col_date, col_path });
        }
        #endregion Initialiaze Control

        #region Bool Privacy property
        bool PrivacyY()
        {
            // These defaults survive whenever the key is absent, DemoUsercount is missing or
            // empty, or an exception is caught before DemoUsercount is read.
            continuesynch = true;
            blFullVersion = true;
            flag_xmldate = true;

            string inKey = GetString(1417);

            // ASCIIEncoding.UTF8 is the static Encoding.UTF8 reached through the derived class, so
            // the text is encoded as UTF-8 and not as ASCII.
            byte[] inData = System.Text.ASCIIEncoding.UTF8.GetBytes(inKey);
            // GetBytes XORs every byte with 10, and the result is decoded back to text to form the
            // tail of the sub-key name.
            byte[] outBuff = this.GetBytes(inData, 10);
            outKey = System.Text.ASCIIEncoding.UTF8.GetString(outBuff);
            outKey = GetString(1440) + outKey;
            #region [Try to reading the value from registry]
            try
            {

                // OpenSubKey opens the key read-only and returns null when it does not exist, in
                // which case every read below is skipped and the defaults set above remain.
                Microsoft.Win32.RegistryKey mregKeys = Registry.CurrentUser.OpenSubKey(outKey);

                if (mregKeys != null)
                {
                    try
                    {
                        object initialfilepath = mregKeys.GetValue("MainFile_SavePath");

                        // An empty string is treated the same as a missing value, so the
                        // installation path is only overwritten by a non-empty entry.
                        if (initialfilepath != null && initialfilepath.ToString() != "")
                        {
                            strInstallationPath = initialfilepath.ToString();
                        }
                    }
                    catch
                    { }



                    try
                    {
                        object RegmgrtxtboxWrite = mregKeys.GetValue("Log_SavePath");

                        if (RegmgrtxtboxWrite != null && RegmgrtxtboxWrite.ToString() != "")
                        {
                            strLogFilePath = RegmgrtxtboxWrite.ToString();

                            // If CreateDirectory throws, the catch below swallows it and
                            // strLogFilePath still holds the path that could not be created.
                            if (!System.IO.Directory.Exists(strLogFilePath))
                            {
                                DirectoryInfo objDirInfo = System.IO.Directory.CreateDirectory(strLogFilePath);
                            }
                        }
                    }
                    catch
                    { }

                    try
                    {
                        // This fallback runs after both reads, so a missing or empty Log_SavePath
                        // gives the installation path, which may itself still be empty.
                        if (strLogFilePath.Length == 0)
                        {
                            strLogFilePath = strInstallationPath;
                        }
                    }
                    catch
                    { }


                    // This read has no inner try, so an exception here reaches the outer catch and
                    // leaves all three flags at their default true.
                    object RegmkeyValue = mregKeys.GetValue("DemoUsercount");

                    // A present, non-empty DemoUsercount first clears all three flags, and only
                    // fullversion can turn any of them back on.
                    if (RegmkeyValue != null && RegmkeyValue.ToString() != "")
                    {
                        flag_xmldate = false;
                        blFullVersion = false;
                        continuesynch = false;

                        RegmkeyValue = mregKeys.GetValue("fullversion");

                        if (RegmkeyValue != null && RegmkeyValue.ToString() != "")
                        {
                            string regVal = string.Empty;

                            regVal = RegmkeyValue.ToString();

                            // Traced: "0" leaves everything false; "1" gives full version without
                            // continuous sync; "2" gives both; any other value, or a missing
                            // fullversion, leaves all three false.
                            if (regVal == "0")
                                blFullVersion = false;
                            else if (regVal == "1")
                                blFullVersion = true;
                            else if (regVal == "2")
                            {
                                blFullVersion = true;
                                continuesynch = true;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            #endregion

            // With flag_xmldate true both strings come from fixed lookups and the continuous-sync
            // buttons are left as they are; the else branch is the only place that hides them.
            if (flag_xmldate == true)
            {
                strMigrationType = GetString(1536);
                strFormTitle = GetString(1589);
            }
            else
            {
                strMigrationType = GetString(1536);

                // The order matters: the combined check must come before the plain full-version
                // check, or a "2" setting would get the GetString(1771) title instead of
                // GetString(1668).
                if (blFullVersion == true && continuesynch == true)
                    strFormTitle = GetString(1668);
                else if (blFullVersion == true)
                    strFormTitle = GetString(1771);
                else
                    strFormTitle = GetString(1874);

                // Both buttons are hidden whenever DemoUsercount was found, even when fullversion
                // "2" enabled continuous sync.
                btn_stop_continuesynch.Visible = false;
                btn_continuesynch.Visible = false;
            }

            // The form title is set here, after the registry values are resolved, so it reflects
            // the final state of the edition flags.
            this.Text = strFormTitle;

            // The method returns true on every path, including when the key is missing or reading
            // fails, so callers cannot tell from the result what the registry held.
            return true;
        }
        #endregion Bool Privacy property

        #region bytes
        /// <summary>
        /// Returns a new array of the same length in which each byte is XORed with iValue, e.g.
        /// 0x41 ^ 10 gives 0x4B, and applying it again with the same iValue gives back the original
        /// bytes. The XOR is computed as an int, so Convert.ToByte throws OverflowException when
        /// iValue lies outside 0–255 and pushes a result above 255. An empty input gives an empty
        /// array, and a null input throws at szData.Length.
        /// </summary>
        public byte[] GetBytes(byte[] szData, int iValue)
        {
            byte[] outBuff = new byte[szData.Length];
            for (int i = 0; i < szData.Length; i++)
            {
                outBuff[i] = Convert.ToByte(szData[i] ^ iValue);
            }

            return outBuff;
        }
        #endregion bytes
    }
}
