namespace MBOXConverterWizard
{
    using System;
    using System.Windows.Forms;
    using System.Diagnostics;
    using System.Web;
    using System.Data.SqlClient;
    using System.Linq;
    public partial class MainWindow : Form
    {
        private void label10_Click(object sender, LinkLabelLinkClickedEventArgs e)
        {

        }

        private void label11_Click(object sender, LinkLabelLinkClickedEventArgs e)
        {

        }

        private void label18_Click(object sender, LinkLabelLinkClickedEventArgs e)
        {

        }

        private void InstallPath_Click(object sender, EventArgs e)
        {
            try
            {
                folderInfoList.Clear();
                FolderSelect.FolderSelectDialog folderBrowserDialog1 = new FolderSelect.FolderSelectDialog();
                if (folderBrowserDialog1.ShowDialog() == true)
                {

                    txtSourceDir.Text = folderBrowserDialog1.FileName;
                    
                    blnFilesSelected = false;
                      strSourceDirectory = folderBrowserDialog1.FileName;
                }
            }
            catch 
            {
                groupBoxDays.Visible = false;
            }
        }

        // A new source starts the tree scan once the picker has set the source fields.
        private void txtSourceDir_TextChanged(object sender, EventArgs e)
        {
            if (txtSourceDir.Text.Length == 0 || backgroundWorker2.IsBusy)
                return;
            treeViewSelectFolderTree.Nodes.Clear();
            blnStopScanning = false;
            groupBoxDays.Visible = true;
            btnStopScan.Visible = true;
            BeginInvoke(new MethodInvoker(backgroundWorker2.RunWorkerAsync));
        }

        private void SelectAllColumn_AfterCheck(object sender, TreeViewEventArgs e)
        {
            e.Node.ExpandAll();
            if (e.Node.Nodes.Count != 0)
            {
                if (e.Node.Checked)
                    check(e.Node);
                else
                    uncheck(e.Node);

            }
        }

        private void check(TreeNode node1)
        {
            foreach (TreeNode child_node in node1.Nodes)
            {
                child_node.Checked = node1.Checked;
            }
        }

        private void uncheck(TreeNode node1)
        {
            foreach (TreeNode child_node in node1.Nodes)
            {
                child_node.Checked = node1.Checked;
            }
        }

        private void label12_Click(object sender, EventArgs e)
        {

        }

        private void SelectAllText_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void SelectAllDocuments_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void ExistPST_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void SelectStoragePath_Click(object sender, EventArgs e)
        {

        }

        private void lblSelectStorage_Click(object sender, EventArgs e)
        {

        }

        private void tabPageMarkDate_Paint(object sender, PaintEventArgs e)
        {

        }

        private void checkBoxMarkYearOld_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void tabPageMarkDate_Click(object sender, EventArgs e)
        {

        }

        private void tabs_Paint(object sender, PaintEventArgs e)
        {

        }

        private void radioImageOneDrive_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void masterTabControl_Paint(object sender, PaintEventArgs e)
        {

        }

        private void tabPageInitialScreen_Paint(object sender, PaintEventArgs e)
        {

        }
        private void groupBoxConvertationDetails_Paint(object sender, PaintEventArgs e)
        {

        }

        private void gbPrivateFolders_Enter(object sender, EventArgs e)
        {

        }

        private void groupBoxFolderStructure_Paint(object sender, PaintEventArgs e)
        {

        }

        private void txtSourceDir_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        private void genericShowAll_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void groupBoxSelectDateRange_Enter(object sender, EventArgs e)
        {

        }

        private void groupBoxFolderStructure_Enter(object sender, EventArgs e)
        {

        }

        private void groupBoxDays_Enter(object sender, EventArgs e)
        {

        }

        private void dateTimePickerTo_ValueChanged(object sender, EventArgs e)
        {

        }

        private void checkBoxMigratingJournalItems_Paint(object sender, PaintEventArgs e)
        {

        }

        private void lblPSTHint_Click(object sender, EventArgs e)
        {

        }

        private void dateTimePickerFrom_ValueChanged(object sender, EventArgs e)
        {

        }

        private void treeViewSelectFolderTree_Click(object sender, EventArgs e)
        {

        }

        private void treeViewSelectFolderTree_DoubleClick(object sender, EventArgs e)
        {

        }

        private void lblPSTHint_MouseHover(object sender, EventArgs e)
        {

        }

        private void masterTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void groupBoxConvertationDetails_Enter(object sender, EventArgs e)
        {

        }

        private void linklblLibreOffice_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(new ProcessStartInfo("https://download.documentfoundation.org/libreoffice/stable/6.2.0/win/x86_64/LibreOffice_6.2.0_Win_x64.msi")); 
        }

        private void linklblAdobeReader_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(new ProcessStartInfo("https://get.adobe.com/reader/"));
        }


        private void linklblCloudFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(new ProcessStartInfo("https://www.dropbox.com/Home"));
        }

        private void BackgroundMigrationStart_Tick(object sender, EventArgs e)
        {
            
        }
            private static T Put<T>(Control parent, T control, string name, int x, int y, int width, int height) where T : Control
        {
            control.Name = name;
            control.SetBounds(x, y, width, height);
            parent.Controls.Add(control);
            return control;
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            SuspendLayout();
            Name = nameof(MainWindow);
            ClientSize = new System.Drawing.Size(980, 660);
            StartPosition = FormStartPosition.CenterScreen;

            // Bottom bar: progress, status and the main Start/Stop button.
            panel1 = Put(this, new Panel(), nameof(panel1), 0, 560, 980, 100);
            panel1.Dock = DockStyle.Bottom;
            progressStatus = Put(panel1, new ProgressBar(), nameof(progressStatus), 10, 10, 600, 20);
            lblProgressStatus = Put(panel1, new Label(), nameof(lblProgressStatus), 10, 35, 600, 20);
            lblStatusMessage = Put(panel1, new Label(), nameof(lblStatusMessage), 10, 60, 600, 20);
            lblMsAccNotice = Put(panel1, new Label(), nameof(lblMsAccNotice), 10, 80, 600, 20);
            lblInvokeCheck = Put(panel1, new Label(), nameof(lblInvokeCheck), 620, 80, 10, 10);
            btnStart = Put(panel1, new Button(), nameof(btnStart), 840, 10, 130, 30);
            btn_continuesynch = Put(panel1, new Button(), nameof(btn_continuesynch), 700, 10, 130, 30);
            btn_stop_continuesynch = Put(panel1, new Button(), nameof(btn_stop_continuesynch), 700, 50, 130, 30);

            masterTabControl = Put(this, new TabControl(), nameof(masterTabControl), 0, 0, 980, 560);
            masterTabControl.Dock = DockStyle.Fill;
            masterTabControl.SizeMode = TabSizeMode.Fixed;
            masterTabControl.ItemSize = new System.Drawing.Size(120, 22);
            tabPage1 = new TabPage { Name = nameof(tabPage1) };
            tabPage2 = new TabPage { Name = nameof(tabPage2) };
            tabPageUserList = new TabPage { Name = nameof(tabPageUserList) };
            tabPage3 = new TabPage { Name = nameof(tabPage3) };
            masterTabControl.TabPages.AddRange(new[] { tabPage1, tabPage2, tabPageUserList, tabPage3 });

            // Source page: folder or files, the scan and the source tree.
            txtSourceDir = Put(tabPage1, new TextBox(), nameof(txtSourceDir), 10, 10, 520, 23);
            btn_folder_browse = Put(tabPage1, new Button(), nameof(btn_folder_browse), 540, 9, 90, 25);
            btnSelectSourceFile = Put(tabPage1, new Button(), nameof(btnSelectSourceFile), 635, 9, 90, 25);
            button_clear_list = Put(tabPage1, new Button(), nameof(button_clear_list), 730, 9, 90, 25);
            chkPreserveHierarchy = Put(tabPage1, new CheckBox(), nameof(chkPreserveHierarchy), 10, 40, 150, 20);
            chkSourceFileFilter = Put(tabPage1, new CheckBox(), nameof(chkSourceFileFilter), 170, 40, 150, 20);
            comboBox1 = Put(tabPage1, new ComboBox(), nameof(comboBox1), 330, 38, 150, 23);
            rbttnMultipleMbox = Put(tabPage1, new RadioButton(), nameof(rbttnMultipleMbox), 490, 40, 120, 20);
            rbOutlook = Put(tabPage1, new RadioButton(), nameof(rbOutlook), 615, 40, 120, 20);
            MBOXToOlmRadio = Put(tabPage1, new RadioButton(), nameof(MBOXToOlmRadio), 740, 40, 120, 20);
            btnSelectSourceDir = Put(tabPage1, new Button(), nameof(btnSelectSourceDir), 10, 66, 90, 25);
            btnSelectOutlookMapiPath = Put(tabPage1, new Button(), nameof(btnSelectOutlookMapiPath), 105, 66, 90, 25);
            lblSourceMBOX = Put(tabPage1, new Label(), nameof(lblSourceMBOX), 200, 70, 330, 20);
            lblMessageMBOX = Put(tabPage1, new Label(), nameof(lblMessageMBOX), 540, 70, 400, 20);
            labSelect = Put(tabPage1, new Label(), nameof(labSelect), 860, 40, 100, 20);
            treeViewSelectFolderTree = Put(tabPage1, new TreeView(), nameof(treeViewSelectFolderTree), 10, 100, 620, 420);
            treeViewSelectFolderTree.CheckBoxes = true;
            groupBoxDays = Put(tabPage1, new GroupBox(), nameof(groupBoxDays), 640, 100, 320, 110);
            lblScanStatus = Put(groupBoxDays, new Label(), nameof(lblScanStatus), 10, 20, 300, 40);
            btnStopScan = Put(groupBoxDays, new Button(), nameof(btnStopScan), 10, 70, 100, 28);
            ofdSourceFiles = new OpenFileDialog { Multiselect = true };
            backgroundWorker2 = new System.ComponentModel.BackgroundWorker();

            // Destination page: format, path or server settings and their options.
            comboSavetoFormat = Put(tabPage2, new ComboBox(), nameof(comboSavetoFormat), 10, 10, 300, 23);
            MBOXToNotesRadio = Put(tabPage2, new RadioButton(), nameof(MBOXToNotesRadio), 320, 10, 120, 20);
            MBOXToOtherFormatRadio = Put(tabPage2, new RadioButton(), nameof(MBOXToOtherFormatRadio), 445, 10, 120, 20);
            cb_folder_browse = Put(tabPage2, new ComboBox(), nameof(cb_folder_browse), 570, 10, 200, 23);
            lblFilenameConvention = Put(tabPage2, new Label(), nameof(lblFilenameConvention), 10, 42, 150, 20);
            comboFilenameConvention = Put(tabPage2, new ComboBox(), nameof(comboFilenameConvention), 170, 40, 300, 23);
            lblDestinationFormat = Put(tabPage2, new Label(), nameof(lblDestinationFormat), 480, 42, 200, 20);
            lblDestinationPath = Put(tabPage2, new Label(), nameof(lblDestinationPath), 10, 74, 150, 20);
            txtDestination = Put(tabPage2, new TextBox(), nameof(txtDestination), 170, 72, 600, 23);
            btnBrowseDestination = Put(tabPage2, new Button(), nameof(btnBrowseDestination), 780, 71, 90, 25);
            lblSettingOne = Put(tabPage2, new Label(), nameof(lblSettingOne), 10, 106, 150, 20);
            txtSettingOne = Put(tabPage2, new TextBox(), nameof(txtSettingOne), 170, 104, 300, 23);
            lblSettingTwo = Put(tabPage2, new Label(), nameof(lblSettingTwo), 10, 138, 150, 20);
            txtSettingTwo = Put(tabPage2, new TextBox(), nameof(txtSettingTwo), 170, 136, 300, 23);
            txtSettingTwo.UseSystemPasswordChar = true;
            lblSettingThree = Put(tabPage2, new Label(), nameof(lblSettingThree), 10, 170, 150, 20);
            txtSettingThree = Put(tabPage2, new TextBox(), nameof(txtSettingThree), 170, 168, 300, 23);
            lblSettingFour = Put(tabPage2, new Label(), nameof(lblSettingFour), 10, 202, 150, 20);
            txtSettingFour = Put(tabPage2, new TextBox(), nameof(txtSettingFour), 170, 200, 100, 23);
            chkMapStandardFolders = Put(tabPage2, new CheckBox(), nameof(chkMapStandardFolders), 10, 234, 250, 20);
            chkTranslateFolderNames = Put(tabPage2, new CheckBox(), nameof(chkTranslateFolderNames), 10, 260, 250, 20);
            comboFolderNameCulture = Put(tabPage2, new ComboBox(), nameof(comboFolderNameCulture), 270, 258, 200, 23);
            chkUseMapping = Put(tabPage2, new CheckBox(), nameof(chkUseMapping), 10, 286, 250, 20);
            lblUseMappingHint = Put(tabPage2, new Label(), nameof(lblUseMappingHint), 270, 288, 500, 20);
            chkUseChilkatImap = Put(tabPage2, new CheckBox(), nameof(chkUseChilkatImap), 10, 312, 250, 20);
            lblImapHint = Put(tabPage2, new Label(), nameof(lblImapHint), 270, 314, 500, 20);
            checkMaxSize = Put(tabPage2, new CheckBox(), nameof(checkMaxSize), 10, 338, 250, 20);
            comboMaxSize = Put(tabPage2, new ComboBox(), nameof(comboMaxSize), 270, 336, 200, 23);
            Services = Put(tabPage2, new LinkLabel(), nameof(Services), 10, 480, 150, 20);
            Support = Put(tabPage2, new LinkLabel(), nameof(Support), 170, 480, 150, 20);
            linklblLibreOffice = Put(tabPage2, new LinkLabel(), nameof(linklblLibreOffice), 330, 480, 150, 20);
            linklblAdobeReader = Put(tabPage2, new LinkLabel(), nameof(linklblAdobeReader), 490, 480, 150, 20);
            linklblCloudFolder = Put(tabPage2, new LinkLabel(), nameof(linklblCloudFolder), 650, 480, 150, 20);
            label10 = Put(tabPage2, new LinkLabel(), nameof(label10), 10, 505, 150, 20);
            label11 = Put(tabPage2, new LinkLabel(), nameof(label11), 170, 505, 150, 20);
            label18 = Put(tabPage2, new LinkLabel(), nameof(label18), 330, 505, 150, 20);
            sfdBrowse = new SaveFileDialog();
            folderBrowserDialog1 = new FolderBrowserDialog();
            // The list texts are in the hidden string table; the lists only need their entries.
            comboSavetoFormat.DropDownStyle = comboFilenameConvention.DropDownStyle = comboFolderNameCulture.DropDownStyle = ComboBoxStyle.DropDownList;
            comboSavetoFormat.Items.AddRange(System.Linq.Enumerable.Repeat<object>(string.Empty, 26).ToArray());
            comboFilenameConvention.Items.AddRange(System.Linq.Enumerable.Repeat<object>(string.Empty, 10).ToArray());
            comboFolderNameCulture.Items.AddRange(System.Linq.Enumerable.Repeat<object>(string.Empty, 9).ToArray());

            // Mailbox mapping page: one row per source, the account chosen from the menu.
            lblUserListCaption = Put(tabPageUserList, new Label(), nameof(lblUserListCaption), 10, 10, 600, 20);
            dgvUserList = Put(tabPageUserList, new DataGridView(), nameof(dgvUserList), 10, 35, 940, 430);
            dgvUserList.AllowUserToAddRows = false;
            dgvUserList.Columns.AddRange(new DataGridViewColumn[] { new DataGridViewTextBoxColumn { Width = 300 }, new DataGridViewTextBoxColumn { Width = 400 }, new DataGridViewButtonColumn() });
            btnMigrateUsers = Put(tabPageUserList, new Button(), nameof(btnMigrateUsers), 10, 475, 130, 30);
            cmsTargetAccounts = new ContextMenuStrip(components) { Name = nameof(cmsTargetAccounts) };

            // Filter, read-me and history page.
            groupBoxSelectDateRange = Put(tabPage3, new GroupBox(), nameof(groupBoxSelectDateRange), 10, 10, 460, 60);
            dateTimePickerFrom = Put(groupBoxSelectDateRange, new DateTimePicker(), nameof(dateTimePickerFrom), 10, 22, 200, 23);
            dateTimePickerTo = Put(groupBoxSelectDateRange, new DateTimePicker(), nameof(dateTimePickerTo), 230, 22, 200, 23);
            groupBoxFolderStructure = Put(tabPage3, new GroupBox(), nameof(groupBoxFolderStructure), 10, 80, 460, 110);
            checkBoxMarkYearOld = Put(groupBoxFolderStructure, new CheckBox(), nameof(checkBoxMarkYearOld), 10, 20, 200, 20);
            genericShowAll = Put(groupBoxFolderStructure, new CheckBox(), nameof(genericShowAll), 230, 20, 200, 20);
            SelectAllText = Put(groupBoxFolderStructure, new CheckBox(), nameof(SelectAllText), 10, 45, 200, 20);
            SelectAllDocuments = Put(groupBoxFolderStructure, new CheckBox(), nameof(SelectAllDocuments), 230, 45, 200, 20);
            ExistPST = Put(groupBoxFolderStructure, new CheckBox(), nameof(ExistPST), 10, 70, 200, 20);
            checkBoxMigratingJournalItems = Put(groupBoxFolderStructure, new CheckBox(), nameof(checkBoxMigratingJournalItems), 230, 70, 200, 20);
            groupBoxConvertationDetails = Put(tabPage3, new GroupBox(), nameof(groupBoxConvertationDetails), 480, 10, 470, 110);
            lblSelectStorage = Put(groupBoxConvertationDetails, new Label(), nameof(lblSelectStorage), 10, 22, 300, 20);
            SelectStoragePath = Put(groupBoxConvertationDetails, new Button(), nameof(SelectStoragePath), 320, 18, 100, 25);
            lblPSTHint = Put(groupBoxConvertationDetails, new Label(), nameof(lblPSTHint), 10, 50, 300, 20);
            label12 = Put(groupBoxConvertationDetails, new Label(), nameof(label12), 10, 75, 300, 20);
            gbPrivateFolders = Put(tabPage3, new GroupBox(), nameof(gbPrivateFolders), 480, 130, 470, 60);
            radioImageOneDrive = Put(gbPrivateFolders, new RadioButton(), nameof(radioImageOneDrive), 10, 22, 300, 20);
            tabs = Put(tabPage3, new TabControl(), nameof(tabs), 10, 200, 940, 320);
            tabPageMarkDate = new TabPage { Name = nameof(tabPageMarkDate) };
            tabs.TabPages.Add(tabPageMarkDate);
            rtxt_ReadMe = Put(tabPageMarkDate, new RichTextBox(), nameof(rtxt_ReadMe), 5, 5, 450, 280);
            dgvHistory = Put(tabPageMarkDate, new DataGridView(), nameof(dgvHistory), 465, 5, 460, 140);
            grdTasks = Put(tabPageMarkDate, new DataGridView(), nameof(grdTasks), 465, 150, 460, 135);
            grdTasks.AllowUserToAddRows = false;
            grdTasks.Columns.AddRange(new DataGridViewColumn[] { new DataGridViewTextBoxColumn(), new DataGridViewTextBoxColumn(), new DataGridViewTextBoxColumn() });
            col_sno = new DataGridViewTextBoxColumn { Name = nameof(col_sno) };
            col_date = new DataGridViewTextBoxColumn { Name = nameof(col_date) };
            col_path = new DataGridViewButtonColumn { Name = nameof(col_path) };
            BackgroundMigrationStart = new Timer(components);
            backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            backgroundWorker3 = new System.ComponentModel.BackgroundWorker();

            // Events.
            Load += MainWindow_Load;
            Shown += MainWindow_Shown;
            Activated += MainWindow_Activated;
            FormClosing += MainWindow_FormClosing;
            Closed += MainWindow_Closed;
            btn_folder_browse.Click += InstallPath_Click;
            btnSelectSourceFile.Click += btnGetPath_Click;
            button_clear_list.Click += button_clear_list_Click;
            btnSelectSourceDir.Click += btnSelectSourceDir_Click;
            btnSelectOutlookMapiPath.Click += btnSelectOutlookMapiPath_Click;
            rbttnMultipleMbox.CheckedChanged += rbttnMultipleMbox_CheckedChanged;
            txtSourceDir.TextChanged += txtSourceDir_TextChanged;
            txtSourceDir.Validating += txtSourceDir_Validating;
            comboBox1.SelectedIndexChanged += comboBox1_SelectedIndexChanged;
            labSelect.Click += labSelect_Click;
            treeViewSelectFolderTree.AfterCheck += SelectAllColumn_AfterCheck;
            treeViewSelectFolderTree.Click += treeViewSelectFolderTree_Click;
            treeViewSelectFolderTree.DoubleClick += treeViewSelectFolderTree_DoubleClick;
            groupBoxDays.Enter += groupBoxDays_Enter;
            btnStopScan.Click += btnStopScan_Click;
            backgroundWorker2.DoWork += t_DoWork;
            comboSavetoFormat.SelectedIndexChanged += comboSavetoFormat_SelectedIndexChanged;
            MBOXToNotesRadio.CheckedChanged += MBOXToNotesRadio_CheckedChanged;
            MBOXToOtherFormatRadio.CheckedChanged += MBOXToOtherFormatRadio_CheckedChanged;
            comboFilenameConvention.SelectedIndexChanged += comboFilenameConvention_SelectedIndexChanged;
            comboFolderNameCulture.SelectedIndexChanged += comboFolderNameCulture_SelectedIndexChanged;
            btnBrowseDestination.Click += CallBrowseDestinationfolder;
            chkUseMapping.CheckedChanged += chkUseMapping_CheckedChanged;
            checkMaxSize.CheckedChanged += checkMaxSize_CheckedChanged;
            comboMaxSize.SelectedIndexChanged += comboMaxSize_SelectedIndexChanged;
            Services.LinkClicked += Services_LinkClicked;
            Support.LinkClicked += Support_LinkClicked;
            linklblLibreOffice.LinkClicked += linklblLibreOffice_LinkClicked;
            linklblAdobeReader.LinkClicked += linklblAdobeReader_LinkClicked;
            linklblCloudFolder.LinkClicked += linklblCloudFolder_LinkClicked;
            ((LinkLabel)label10).LinkClicked += label10_Click;
            ((LinkLabel)label11).LinkClicked += label11_Click;
            ((LinkLabel)label18).LinkClicked += label18_Click;
            masterTabControl.SelectedIndexChanged += tabControl1_SelectedIndexChanged;
            masterTabControl.SelectedIndexChanged += masterTabControl_SelectedIndexChanged;
            masterTabControl.Paint += masterTabControl_Paint;
            tabPage1.Paint += tabPageInitialScreen_Paint;
            dgvUserList.CellClick += ImportUserList_Click;
            btnMigrateUsers.Click += btnMigrateUsers_Click;
            btnStart.Click += btnStart_Click;
            backgroundWorker1.DoWork += backgroundWorker1_DoWork;
            backgroundWorker1.RunWorkerCompleted += backgroundWorker1_completed;
            backgroundWorker3.DoWork += OAUTHOption;
            groupBoxSelectDateRange.Enter += groupBoxSelectDateRange_Enter;
            dateTimePickerFrom.ValueChanged += dateTimePickerFrom_ValueChanged;
            dateTimePickerTo.ValueChanged += dateTimePickerTo_ValueChanged;
            groupBoxFolderStructure.Enter += groupBoxFolderStructure_Enter;
            groupBoxFolderStructure.Paint += groupBoxFolderStructure_Paint;
            checkBoxMarkYearOld.CheckedChanged += checkBoxMarkYearOld_CheckedChanged;
            genericShowAll.CheckedChanged += genericShowAll_CheckedChanged;
            SelectAllText.CheckedChanged += SelectAllText_CheckedChanged;
            SelectAllDocuments.CheckedChanged += SelectAllDocuments_CheckedChanged;
            ExistPST.CheckedChanged += ExistPST_CheckedChanged;
            checkBoxMigratingJournalItems.Paint += checkBoxMigratingJournalItems_Paint;
            groupBoxConvertationDetails.Enter += groupBoxConvertationDetails_Enter;
            groupBoxConvertationDetails.Paint += groupBoxConvertationDetails_Paint;
            lblSelectStorage.Click += lblSelectStorage_Click;
            SelectStoragePath.Click += SelectStoragePath_Click;
            lblPSTHint.Click += lblPSTHint_Click;
            lblPSTHint.MouseHover += lblPSTHint_MouseHover;
            label12.Click += label12_Click;
            gbPrivateFolders.Enter += gbPrivateFolders_Enter;
            radioImageOneDrive.CheckedChanged += radioImageOneDrive_CheckedChanged;
            tabs.Paint += tabs_Paint;
            tabPageMarkDate.Paint += tabPageMarkDate_Paint;
            tabPageMarkDate.Click += tabPageMarkDate_Click;
            BackgroundMigrationStart.Tick += BackgroundMigrationStart_Tick;
            ResumeLayout(false);
        }

        private TabControl masterTabControl, tabs;
        private TabPage tabPageUserList, tabPageMarkDate;
        private Button btnStart, btnBrowseDestination, btnMigrateUsers, btnStopScan;
        private Button btn_folder_browse, btnSelectSourceFile, btnSelectSourceDir, btnSelectOutlookMapiPath, button_clear_list, SelectStoragePath;
        private Label lblSettingThree, lblUseMappingHint, lblImapHint, lblDestinationPath, lblSettingOne;
        private Label lblSettingTwo, lblSettingFour, lblFilenameConvention, lblUserListCaption, lblStatusMessage;
        private Label lblMsAccNotice, lblInvokeCheck, lblProgressStatus, lblScanStatus;
        private Label lblSourceMBOX, lblMessageMBOX, lblDestinationFormat, labSelect, lblSelectStorage, lblPSTHint;
        private TextBox txtSettingThree, txtDestination, txtSettingOne, txtSettingTwo, txtSettingFour, txtSourceDir;
        private CheckBox chkUseMapping, chkMapStandardFolders, chkUseChilkatImap, chkTranslateFolderNames, chkPreserveHierarchy, chkSourceFileFilter;
        private CheckBox checkMaxSize, checkBoxMarkYearOld, genericShowAll, SelectAllText, SelectAllDocuments, ExistPST, checkBoxMigratingJournalItems;
        private ComboBox comboSavetoFormat, comboFilenameConvention, comboFolderNameCulture, cb_folder_browse, comboMaxSize;
        private RadioButton MBOXToNotesRadio, MBOXToOtherFormatRadio, rbttnMultipleMbox, rbOutlook, MBOXToOlmRadio, radioImageOneDrive;
        private LinkLabel Services, Support, linklblLibreOffice, linklblAdobeReader, linklblCloudFolder;
        private GroupBox groupBoxDays, groupBoxSelectDateRange, groupBoxFolderStructure, groupBoxConvertationDetails, gbPrivateFolders;
        private DateTimePicker dateTimePickerFrom, dateTimePickerTo;
        private TreeView treeViewSelectFolderTree;
        private ProgressBar progressStatus;
        private DataGridView dgvUserList, grdTasks;
        private ContextMenuStrip cmsTargetAccounts;
        private SaveFileDialog sfdBrowse;
        private OpenFileDialog ofdSourceFiles;
        private Timer BackgroundMigrationStart;
    }
}
