namespace MBOXConverterWizard
{
    using System;
    using System.Windows.Forms;
    using System.Diagnostics;
    using System.Web;
    using System.Data.SqlClient;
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

        private void TxtFileName_TextChanged(object sender, EventArgs e)
        {
            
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
    }
}
