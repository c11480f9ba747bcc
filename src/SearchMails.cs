/*
 * Search dialog for servers with many mailboxes: the user filters the mailbox list, ticks the
 * mailboxes to migrate into and confirms; the names and addresses of the ticked ones are handed
 * back in step, and iButtonPressed is 2 on OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.PersonalInfo;

namespace MBOXConverterWizard
{
    public class SearchMails : Form
    {
        public string strMessageBoxCaption;
        public int iListViewSelectedIndex;
        /// <summary>
        /// Stays 0 when the window is closed any way other than the OK button, so callers can tell
        /// a cancel from a confirm.
        /// </summary>
        public int iButtonPressed;
        /// <summary>
        /// Filled together with strAccountsSelected in btnOK_Click, so entry i of each list comes
        /// from the same checked row.
        /// </summary>
        public List<string> strUserName = new List<string>();
        public List<string> strAccountsSelected = new List<string>();
        readonly Contact[] mailboxes;
        readonly TextBox txtSearch = new TextBox { Name = nameof(txtSearch), Dock = DockStyle.Top };
        readonly ListView lvMailboxes = new ListView { Name = nameof(lvMailboxes), Dock = DockStyle.Fill, View = View.Details, CheckBoxes = true };
        readonly Button btnOK = new Button { Name = nameof(btnOK), Dock = DockStyle.Bottom };

        public SearchMails(Contact[] mailboxes, int destIndex)
        {
            this.mailboxes = mailboxes;
            iListViewSelectedIndex = destIndex;
            Size = new System.Drawing.Size(600, 500);
            // Column 0 holds the display name and column 1 the address; FillList and btnOK_Click
            // rely on this SubItems order.
            lvMailboxes.Columns.Add(string.Empty, 250);
            lvMailboxes.Columns.Add(string.Empty, 300);
            Controls.AddRange(new Control[] { lvMailboxes, txtSearch, btnOK });
            // Each change of the search text rebuilds the list from the full mailboxes array, so
            // ticks are lost when the filter changes.
            txtSearch.TextChanged += (s, e) => FillList();
            btnOK.Click += btnOK_Click;
            // With the empty starting text IndexOf returns 0, so every mailbox is listed at first.
            FillList();
        }

        private void FillList()
        {
            lvMailboxes.Items.Clear();
            foreach (Contact mailbox in mailboxes)
            {
                // Only the first e-mail address of a contact is shown and searched.
                string address = mailbox.EmailAddresses[0].Address;
                // Case-insensitive substring test on either field: the text "ann" keeps both a
                // contact named Joanne and one whose address starts with anna.
                if (mailbox.DisplayName.IndexOf(txtSearch.Text, StringComparison.OrdinalIgnoreCase) != -1 || address.IndexOf(txtSearch.Text, StringComparison.OrdinalIgnoreCase) != -1)
                    lvMailboxes.Items.Add(new ListViewItem(new[] { mailbox.DisplayName, address }));
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in lvMailboxes.CheckedItems)
            {
                strUserName.Add(item.SubItems[0].Text);
                strAccountsSelected.Add(item.SubItems[1].Text);
            }
            iButtonPressed = 2;
            Close();
        }
    }
}
