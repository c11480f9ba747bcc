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

                    TxtFileName.Text = folderBrowserDialog1.FileName;
                    
                    IsSelectedall = false;
                      strSourceDirectory = folderBrowserDialog1.FileName;
                }
            }
            catch 
            {
                groupBoxDays.Visible = false;
            }
        }

        // A new source starts the tree scan once the picker has set the source fields.
        private void TxtFileName_TextChanged(object sender, EventArgs e)
        {
            if (TxtFileName.Text.Length == 0 || backgroundWorker2.IsBusy)
                return;
            c500a432018f62257c504f480c3096791.Nodes.Clear();
            c507fddf2f6ab8e8cc42e5d327fd7ac8a = false;
            c3465aa03d2cbd30e6de2f1a72bf350b1.Visible = true;
            c50da71bf425976baaab116823ff6218a.Visible = true;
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

        private void TxtFileName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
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
            cf0f5207e0b476f020c254070a13f69b1 = Put(panel1, new ProgressBar(), nameof(cf0f5207e0b476f020c254070a13f69b1), 10, 10, 600, 20);
            c4987788c8f71737297267827b23ab46d = Put(panel1, new Label(), nameof(c4987788c8f71737297267827b23ab46d), 10, 35, 600, 20);
            c747cc8e6134af7b254b79f0b5e9fc382 = Put(panel1, new Label(), nameof(c747cc8e6134af7b254b79f0b5e9fc382), 10, 60, 600, 20);
            cbae7cd508cfe3a43ca3dcdf109c11c34 = Put(panel1, new Label(), nameof(cbae7cd508cfe3a43ca3dcdf109c11c34), 10, 80, 600, 20);
            c1768c98edfd6d8af45a519c7a659756f = Put(panel1, new Label(), nameof(c1768c98edfd6d8af45a519c7a659756f), 620, 80, 10, 10);
            c1df3a25d29050e765e7224535faa22ae = Put(panel1, new Button(), nameof(c1df3a25d29050e765e7224535faa22ae), 840, 10, 130, 30);
            btn_continuesynch = Put(panel1, new Button(), nameof(btn_continuesynch), 700, 10, 130, 30);
            btn_stop_continuesynch = Put(panel1, new Button(), nameof(btn_stop_continuesynch), 700, 50, 130, 30);

            c0840f1b9feeab8615c938c1b9d61c5ef = Put(this, new TabControl(), nameof(c0840f1b9feeab8615c938c1b9d61c5ef), 0, 0, 980, 560);
            c0840f1b9feeab8615c938c1b9d61c5ef.Dock = DockStyle.Fill;
            c0840f1b9feeab8615c938c1b9d61c5ef.SizeMode = TabSizeMode.Fixed;
            c0840f1b9feeab8615c938c1b9d61c5ef.ItemSize = new System.Drawing.Size(120, 22);
            tabPage1 = new TabPage { Name = nameof(tabPage1) };
            tabPage2 = new TabPage { Name = nameof(tabPage2) };
            c0419d9f55528c50857a92462a83b0848 = new TabPage { Name = nameof(c0419d9f55528c50857a92462a83b0848) };
            tabPage3 = new TabPage { Name = nameof(tabPage3) };
            c0840f1b9feeab8615c938c1b9d61c5ef.TabPages.AddRange(new[] { tabPage1, tabPage2, c0419d9f55528c50857a92462a83b0848, tabPage3 });

            // Source page: folder or files, the scan and the source tree.
            c8b372f435a1b4dda09c3ecbca7a506f2 = Put(tabPage1, new TextBox(), nameof(c8b372f435a1b4dda09c3ecbca7a506f2), 10, 10, 520, 23);
            btn_folder_browse = Put(tabPage1, new Button(), nameof(btn_folder_browse), 540, 9, 90, 25);
            btnSelectSourceFile = Put(tabPage1, new Button(), nameof(btnSelectSourceFile), 635, 9, 90, 25);
            button_clear_list = Put(tabPage1, new Button(), nameof(button_clear_list), 730, 9, 90, 25);
            cce70f0f6d1aef65e4bbc1b77d0fd783e = Put(tabPage1, new CheckBox(), nameof(cce70f0f6d1aef65e4bbc1b77d0fd783e), 10, 40, 150, 20);
            cce10173c6ff08116d39b4a6f3a8b1bb8 = Put(tabPage1, new CheckBox(), nameof(cce10173c6ff08116d39b4a6f3a8b1bb8), 170, 40, 150, 20);
            comboBox1 = Put(tabPage1, new ComboBox(), nameof(comboBox1), 330, 38, 150, 23);
            c78091c5f20843c71c20167749dcb3f0f = Put(tabPage1, new RadioButton(), nameof(c78091c5f20843c71c20167749dcb3f0f), 490, 40, 120, 20);
            rbOutlook = Put(tabPage1, new RadioButton(), nameof(rbOutlook), 615, 40, 120, 20);
            MBOXToOlmRadio = Put(tabPage1, new RadioButton(), nameof(MBOXToOlmRadio), 740, 40, 120, 20);
            btnSelectSourceDir = Put(tabPage1, new Button(), nameof(btnSelectSourceDir), 10, 66, 90, 25);
            btnSelectOutlookMapiPath = Put(tabPage1, new Button(), nameof(btnSelectOutlookMapiPath), 105, 66, 90, 25);
            lblSourceMBOX = Put(tabPage1, new Label(), nameof(lblSourceMBOX), 200, 70, 330, 20);
            lblMessageMBOX = Put(tabPage1, new Label(), nameof(lblMessageMBOX), 540, 70, 400, 20);
            labSelect = Put(tabPage1, new Label(), nameof(labSelect), 860, 40, 100, 20);
            c500a432018f62257c504f480c3096791 = Put(tabPage1, new TreeView(), nameof(c500a432018f62257c504f480c3096791), 10, 100, 620, 420);
            c500a432018f62257c504f480c3096791.CheckBoxes = true;
            c3465aa03d2cbd30e6de2f1a72bf350b1 = Put(tabPage1, new GroupBox(), nameof(c3465aa03d2cbd30e6de2f1a72bf350b1), 640, 100, 320, 110);
            c14cec4aba0900213dd12cd56d76449af = Put(c3465aa03d2cbd30e6de2f1a72bf350b1, new Label(), nameof(c14cec4aba0900213dd12cd56d76449af), 10, 20, 300, 40);
            c50da71bf425976baaab116823ff6218a = Put(c3465aa03d2cbd30e6de2f1a72bf350b1, new Button(), nameof(c50da71bf425976baaab116823ff6218a), 10, 70, 100, 28);
            c7327700af63daf90aecc196847f15524 = new OpenFileDialog { Multiselect = true };
            backgroundWorker2 = new System.ComponentModel.BackgroundWorker();

            // Destination page: format, path or server settings and their options.
            cbfbaef5267eaabdb9ab5b4f36b4a2876 = Put(tabPage2, new ComboBox(), nameof(cbfbaef5267eaabdb9ab5b4f36b4a2876), 10, 10, 300, 23);
            c1e70ba8e0058a64f1267610e7e98f0ac = Put(tabPage2, new RadioButton(), nameof(c1e70ba8e0058a64f1267610e7e98f0ac), 320, 10, 120, 20);
            cca30edee7d2dcd7b3bd5a7514bc65157 = Put(tabPage2, new RadioButton(), nameof(cca30edee7d2dcd7b3bd5a7514bc65157), 445, 10, 120, 20);
            cb_folder_browse = Put(tabPage2, new ComboBox(), nameof(cb_folder_browse), 570, 10, 200, 23);
            c1d5012b2f224cb17859423ec81e0ccb9 = Put(tabPage2, new Label(), nameof(c1d5012b2f224cb17859423ec81e0ccb9), 10, 42, 150, 20);
            c3a94470e82822d21ff8cc625c02280c1 = Put(tabPage2, new ComboBox(), nameof(c3a94470e82822d21ff8cc625c02280c1), 170, 40, 300, 23);
            lblDestinationFormat = Put(tabPage2, new Label(), nameof(lblDestinationFormat), 480, 42, 200, 20);
            cb2efb21c9e375312395ba9a35dcccfee = Put(tabPage2, new Label(), nameof(cb2efb21c9e375312395ba9a35dcccfee), 10, 74, 150, 20);
            cec068ee4144c98c0c936201513db560e = Put(tabPage2, new TextBox(), nameof(cec068ee4144c98c0c936201513db560e), 170, 72, 600, 23);
            cbd41f2be51f94a59785e9a691c11366d = Put(tabPage2, new Button(), nameof(cbd41f2be51f94a59785e9a691c11366d), 780, 71, 90, 25);
            cfd4ae61c7e41d9490578b623733fb13d = Put(tabPage2, new Label(), nameof(cfd4ae61c7e41d9490578b623733fb13d), 10, 106, 150, 20);
            c538c878118ac42a40cee093a9202adce = Put(tabPage2, new TextBox(), nameof(c538c878118ac42a40cee093a9202adce), 170, 104, 300, 23);
            c07ab790f18539d1b4b38745fd28fce15 = Put(tabPage2, new Label(), nameof(c07ab790f18539d1b4b38745fd28fce15), 10, 138, 150, 20);
            c88981b12206bb032b6f29ab0315fb9a2 = Put(tabPage2, new TextBox(), nameof(c88981b12206bb032b6f29ab0315fb9a2), 170, 136, 300, 23);
            c88981b12206bb032b6f29ab0315fb9a2.UseSystemPasswordChar = true;
            cf5ade30dc74044e730d8657c4df557ae = Put(tabPage2, new Label(), nameof(cf5ade30dc74044e730d8657c4df557ae), 10, 170, 150, 20);
            c4763bc4a501b7b5dd9714e556657eef2 = Put(tabPage2, new TextBox(), nameof(c4763bc4a501b7b5dd9714e556657eef2), 170, 168, 300, 23);
            c7b1792d38a90e7481b0650e9a1bc4d9c = Put(tabPage2, new Label(), nameof(c7b1792d38a90e7481b0650e9a1bc4d9c), 10, 202, 150, 20);
            c2e26853f2b0b8dcf95ebc651ee7d841a = Put(tabPage2, new TextBox(), nameof(c2e26853f2b0b8dcf95ebc651ee7d841a), 170, 200, 100, 23);
            caf60e01a09949e6ebd68a563c0acdbe3 = Put(tabPage2, new CheckBox(), nameof(caf60e01a09949e6ebd68a563c0acdbe3), 10, 234, 250, 20);
            c490c7c1b1e0e92e9c9bd9559c12fbdb1 = Put(tabPage2, new CheckBox(), nameof(c490c7c1b1e0e92e9c9bd9559c12fbdb1), 10, 260, 250, 20);
            c4f0d20ed39d08d729879970051b57630 = Put(tabPage2, new ComboBox(), nameof(c4f0d20ed39d08d729879970051b57630), 270, 258, 200, 23);
            cfa833f961700e1f986db54adfdbef035 = Put(tabPage2, new CheckBox(), nameof(cfa833f961700e1f986db54adfdbef035), 10, 286, 250, 20);
            c3deaf4c9a3462b94f05dadfb2be0cf4f = Put(tabPage2, new Label(), nameof(c3deaf4c9a3462b94f05dadfb2be0cf4f), 270, 288, 500, 20);
            ccfcffc96722167b5de10a67b159ac9a5 = Put(tabPage2, new CheckBox(), nameof(ccfcffc96722167b5de10a67b159ac9a5), 10, 312, 250, 20);
            c260deca505129d2dd32da0acb290cba9 = Put(tabPage2, new Label(), nameof(c260deca505129d2dd32da0acb290cba9), 270, 314, 500, 20);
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
            c48fd4536a8a5ee08a1dc5c4379f10f9e = new SaveFileDialog();
            folderBrowserDialog1 = new FolderBrowserDialog();
            // The list texts are in the hidden string table; the lists only need their entries.
            cbfbaef5267eaabdb9ab5b4f36b4a2876.DropDownStyle = c3a94470e82822d21ff8cc625c02280c1.DropDownStyle = c4f0d20ed39d08d729879970051b57630.DropDownStyle = ComboBoxStyle.DropDownList;
            cbfbaef5267eaabdb9ab5b4f36b4a2876.Items.AddRange(System.Linq.Enumerable.Repeat<object>(string.Empty, 26).ToArray());
            c3a94470e82822d21ff8cc625c02280c1.Items.AddRange(System.Linq.Enumerable.Repeat<object>(string.Empty, 10).ToArray());
            c4f0d20ed39d08d729879970051b57630.Items.AddRange(System.Linq.Enumerable.Repeat<object>(string.Empty, 9).ToArray());

            // Mailbox mapping page: one row per source, the account chosen from the menu.
            c9d9d4d46058a2f5224498fda17c84f0e = Put(c0419d9f55528c50857a92462a83b0848, new Label(), nameof(c9d9d4d46058a2f5224498fda17c84f0e), 10, 10, 600, 20);
            cc708434559cfe8a55088fb6c59fde81d = Put(c0419d9f55528c50857a92462a83b0848, new DataGridView(), nameof(cc708434559cfe8a55088fb6c59fde81d), 10, 35, 940, 430);
            cc708434559cfe8a55088fb6c59fde81d.AllowUserToAddRows = false;
            cc708434559cfe8a55088fb6c59fde81d.Columns.AddRange(new DataGridViewColumn[] { new DataGridViewTextBoxColumn { Width = 300 }, new DataGridViewTextBoxColumn { Width = 400 }, new DataGridViewButtonColumn() });
            c6e866c2b624e7c2a8426e17ffa906a62 = Put(c0419d9f55528c50857a92462a83b0848, new Button(), nameof(c6e866c2b624e7c2a8426e17ffa906a62), 10, 475, 130, 30);
            c28d68a10c84945c4d818c7a4aaec2bd8 = new ContextMenuStrip(components) { Name = nameof(c28d68a10c84945c4d818c7a4aaec2bd8) };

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
            c78091c5f20843c71c20167749dcb3f0f.CheckedChanged += rbttnMultipleMbox_CheckedChanged;
            c8b372f435a1b4dda09c3ecbca7a506f2.TextChanged += TxtFileName_TextChanged;
            c8b372f435a1b4dda09c3ecbca7a506f2.Validating += TxtFileName_Validating;
            comboBox1.SelectedIndexChanged += comboBox1_SelectedIndexChanged;
            labSelect.Click += labSelect_Click;
            c500a432018f62257c504f480c3096791.AfterCheck += SelectAllColumn_AfterCheck;
            c500a432018f62257c504f480c3096791.Click += treeViewSelectFolderTree_Click;
            c500a432018f62257c504f480c3096791.DoubleClick += treeViewSelectFolderTree_DoubleClick;
            c3465aa03d2cbd30e6de2f1a72bf350b1.Enter += groupBoxDays_Enter;
            c50da71bf425976baaab116823ff6218a.Click += btnPStore_Click;
            backgroundWorker2.DoWork += t_DoWork;
            cbfbaef5267eaabdb9ab5b4f36b4a2876.SelectedIndexChanged += cbfbaef5267eaabdb9ab5b4f36b4a2876_SelectedIndexChanged;
            c1e70ba8e0058a64f1267610e7e98f0ac.CheckedChanged += MBOXToNotesRadio_CheckedChanged;
            cca30edee7d2dcd7b3bd5a7514bc65157.CheckedChanged += MBOXToOtherFormatRadio_CheckedChanged;
            c3a94470e82822d21ff8cc625c02280c1.SelectedIndexChanged += cboOutlookProfiles_SelectedIndexChanged;
            c4f0d20ed39d08d729879970051b57630.SelectedIndexChanged += c4f0d20ed39d08d729879970051b57630_SelectedIndexChanged;
            cbd41f2be51f94a59785e9a691c11366d.Click += CallBrowseDestinationfolder;
            cfa833f961700e1f986db54adfdbef035.CheckedChanged += checkAll_gv_CheckedChanged;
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
            c0840f1b9feeab8615c938c1b9d61c5ef.SelectedIndexChanged += tabControl1_SelectedIndexChanged;
            c0840f1b9feeab8615c938c1b9d61c5ef.SelectedIndexChanged += masterTabControl_SelectedIndexChanged;
            c0840f1b9feeab8615c938c1b9d61c5ef.Paint += masterTabControl_Paint;
            tabPage1.Paint += tabPageInitialScreen_Paint;
            cc708434559cfe8a55088fb6c59fde81d.CellClick += ImportUserList_Click;
            c6e866c2b624e7c2a8426e17ffa906a62.Click += btnMigrateUsers_Click;
            c1df3a25d29050e765e7224535faa22ae.Click += c1df3a25d29050e765e7224535faa22ae_Click;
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

        private TabControl c0840f1b9feeab8615c938c1b9d61c5ef, tabs;
        private TabPage c0419d9f55528c50857a92462a83b0848, tabPageMarkDate;
        private Button c1df3a25d29050e765e7224535faa22ae, cbd41f2be51f94a59785e9a691c11366d, c6e866c2b624e7c2a8426e17ffa906a62, c50da71bf425976baaab116823ff6218a;
        private Button btn_folder_browse, btnSelectSourceFile, btnSelectSourceDir, btnSelectOutlookMapiPath, button_clear_list, SelectStoragePath;
        private Label cf5ade30dc74044e730d8657c4df557ae, c3deaf4c9a3462b94f05dadfb2be0cf4f, c260deca505129d2dd32da0acb290cba9, cb2efb21c9e375312395ba9a35dcccfee, cfd4ae61c7e41d9490578b623733fb13d;
        private Label c07ab790f18539d1b4b38745fd28fce15, c7b1792d38a90e7481b0650e9a1bc4d9c, c1d5012b2f224cb17859423ec81e0ccb9, c9d9d4d46058a2f5224498fda17c84f0e, c747cc8e6134af7b254b79f0b5e9fc382;
        private Label cbae7cd508cfe3a43ca3dcdf109c11c34, c1768c98edfd6d8af45a519c7a659756f, c4987788c8f71737297267827b23ab46d, c14cec4aba0900213dd12cd56d76449af;
        private Label lblSourceMBOX, lblMessageMBOX, lblDestinationFormat, labSelect, lblSelectStorage, lblPSTHint;
        private TextBox c4763bc4a501b7b5dd9714e556657eef2, cec068ee4144c98c0c936201513db560e, c538c878118ac42a40cee093a9202adce, c88981b12206bb032b6f29ab0315fb9a2, c2e26853f2b0b8dcf95ebc651ee7d841a, c8b372f435a1b4dda09c3ecbca7a506f2;
        private CheckBox cfa833f961700e1f986db54adfdbef035, caf60e01a09949e6ebd68a563c0acdbe3, ccfcffc96722167b5de10a67b159ac9a5, c490c7c1b1e0e92e9c9bd9559c12fbdb1, cce70f0f6d1aef65e4bbc1b77d0fd783e, cce10173c6ff08116d39b4a6f3a8b1bb8;
        private CheckBox checkMaxSize, checkBoxMarkYearOld, genericShowAll, SelectAllText, SelectAllDocuments, ExistPST, checkBoxMigratingJournalItems;
        private ComboBox cbfbaef5267eaabdb9ab5b4f36b4a2876, c3a94470e82822d21ff8cc625c02280c1, c4f0d20ed39d08d729879970051b57630, cb_folder_browse, comboMaxSize;
        private RadioButton c1e70ba8e0058a64f1267610e7e98f0ac, cca30edee7d2dcd7b3bd5a7514bc65157, c78091c5f20843c71c20167749dcb3f0f, rbOutlook, MBOXToOlmRadio, radioImageOneDrive;
        private LinkLabel Services, Support, linklblLibreOffice, linklblAdobeReader, linklblCloudFolder;
        private GroupBox c3465aa03d2cbd30e6de2f1a72bf350b1, groupBoxSelectDateRange, groupBoxFolderStructure, groupBoxConvertationDetails, gbPrivateFolders;
        private DateTimePicker dateTimePickerFrom, dateTimePickerTo;
        private TreeView c500a432018f62257c504f480c3096791;
        private ProgressBar cf0f5207e0b476f020c254070a13f69b1;
        private DataGridView cc708434559cfe8a55088fb6c59fde81d, grdTasks;
        private ContextMenuStrip c28d68a10c84945c4d818c7a4aaec2bd8;
        private SaveFileDialog c48fd4536a8a5ee08a1dc5c4379f10f9e;
        private OpenFileDialog c7327700af63daf90aecc196847f15524;
        private Timer BackgroundMigrationStart;
    }
}
