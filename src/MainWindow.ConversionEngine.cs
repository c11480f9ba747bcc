/*
 * Converts one source file into the output chosen by iSavingType, with ReadFolderStructure driving
 * the whole pass. It first decides from the path's ending whether the file is read as a mailbox of
 * messages or as a text file of contact or calendar blocks. Mailbox messages come either from an
 * MboxrdStorageReader over the whole file or, when that yields nothing, from a byte scan that cuts
 * the file at a four-byte marker and passes each slice through CopytoFile into a temporary file.
 * Contact and calendar blocks are found between begin and end strings, parsed one at a time, and
 * either added to a PST folder or appended to one combined output file. Before the save loop it
 * can create the target IMAP folder chain and open the shared mboxWriter, and it reads and updates
 * form state such as m_bStop, myitems, strCurrentPath, bDemo and bFlag. AttachmentFileName trims
 * directory parts from attachment names before they are used as file names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Clients.Exchange;
using iTextSharp.text.pdf;

namespace MBOXConverterWizard
{
    public partial class MainWindow : System.Windows.Forms.Form
    {
        #region Read
        /// <summary>
        /// Processes one source file at strTreePath and writes its items to a destination picked by
        /// iSavingType: folderInfo_Write for PST output, folderPath for files, the two IMAP
        /// clients, or exchangeFolderInfo with the shared Client. Each destination argument is used
        /// only by the iSavingType values that need it. iCurrentFileNo names the temporary contact
        /// file, and strCurrentFolder is the folder the Domino document is filed into. Errors
        /// inside one item are swallowed so the next item still runs. Anything that escapes reaches
        /// the final handler, which shows its text in a message box and returns.
        /// </summary>
        public void ReadFolderStructure(int iCurrentFileNo, int iSavingType, Aspose.Email.Storage.Pst.FolderInfo folderInfo_Write, string folderPath, string strTreePath, string strCurrentFolder, ImapClient clientImapTarget, Chilkat.Imap clientImapTargetChilkat, ExchangeFolderInfo exchangeFolderInfo)
        {
            try
            {
                #region Source type
                // Starts as true so that a path matching none of the suffix tests below is treated
                // as a mailbox and read message by message.
                bool aspose = true;
                // The tests run on the lower-cased path and compare case-sensitively, so the
                // Settings strings should be lower case to match. The first test that matches
                // decides. A path ending with Settings.Get(27244) goes to the non-mailbox branch
                // even if it would also match a later test, and no file is read for it in the
                // mailbox part.
                if (strTreePath.ToLower().EndsWith(Settings.Get(27244)))
                {
                    aspose = false;
                }
                else if (strTreePath.ToLower().EndsWith(Settings.Get(2935)) ||
                    strTreePath.ToLower().EndsWith(Settings.Get(2944)) ||
                    strTreePath.ToLower().EndsWith(Settings.Get(2951)) ||
                    strTreePath.ToLower().StartsWith(Settings.Get(2935)) ||
                    strTreePath.ToLower().EndsWith(Settings.Get(2958)))
                {
                    // This group also matches a path that starts with Settings.Get(2935), not only
                    // one that ends with it. It includes the Settings.Get(2958) suffix, which
                    // later skips the normal reader and goes straight to the byte scan.
                    aspose = true;
                }
                else if (strTreePath.ToLower().EndsWith(Settings.Get(2921)) ||
                     strTreePath.ToLower().EndsWith(Settings.Get(2928)))
                {
                    // These are the two suffixes tested again in the contact and calendar region
                    // below. Settings.Get(2921) selects the block parser that uses
                    // MapiContact.FromVCard, and Settings.Get(2928) selects the one that uses
                    // Appointment.Load.
                    aspose = false;
                }
                #endregion

                #region
                // fStream and mreader hold the reader opened over the whole source file. On the
                // byte-scan path mreader is reused for each temporary slice, opened over fs
                // instead of fStream.
                FileStream fStream = null;
                MboxrdStorageReader mreader = null;
                MailMessage msg = null;
                // myint counts messages and feeds the status updates, the demo limit, and the
                // numbered output and temporary file names. The contact and calendar loops set it
                // to the zero-based index of the current item instead.
                int myint = 0;
                // Passed by reference to CopytoFile on the scan path, it decides the read state of
                // saved items. It stays true for messages read straight through mreader, so those
                // keep their flags unchanged.
                bool myuseroption = true;
                // Rebuilt before each scan slice as the temporary file that CopytoFile writes and
                // that the next-message step deletes again.
                string tempPath = strTempFolder;
                // True while the current msg came from a byte-scan slice. It tells the
                // next-message step to scan for another slice instead of calling
                // mreader.ReadNextMessage.
                bool flag = false;
                // Byte offset in the source file where the next marker search begins. After each
                // slice it moves to end_Pos, so the closing marker of one message is found again
                // as the opening marker of the next.
                long position = 0;
                // binaryReader wraps gs, the raw read of the source file. Both stay open across
                // all slices, so one forward pass covers the whole file.
                BinaryReader binaryReader = null;
                FileStream gs = null;
                FileStream fs = null;
                // fs_length, start_Pos and end_Pos are byte offsets; -1 in start_Pos or end_Pos
                // means the marker has not been found yet in the current search.
                long fs_length = -1;
                long start_Pos = -1;
                long end_Pos = -1;
                // Record whether the first and the second marker of the current search have been
                // seen.
                bool found1 = false;
                bool found2 = false;
                #endregion

                #region Boolean-Aspose_True
                // Only mailbox-type paths try to read messages here. For the other paths msg stays
                // null, so the save loop below does not run and their items are handled entirely
                // in the contact and calendar region.
                if (aspose == true)
                {
                    // Counts how many of the first two reads returned a message, so it ends
                    // between 0 and 2.
                    int myc = 0;
                    #region
                    // Paths ending with Settings.Get(2958) skip the reader entirely. myc stays 0,
                    // so the byte scan below handles the file.
                    if (!strTreePath.ToLower().EndsWith(Settings.Get(2958)))
                    {
                        #region
                        try
                        {
                            // If the file cannot be opened or the reader cannot be built, the
                            // method gives up on the run. It sets m_bStop, which the item loops in
                            // this method also check, shows the exception text, and returns before
                            // any cleanup is needed.
                            fStream = new FileStream(strTreePath, FileMode.Open, FileAccess.Read);
                            mreader = new MboxrdStorageReader(fStream, new MboxLoadOptions());
                        }
                        catch (Exception Ex1)
                        {
                            m_bStop = true;
                            MainWindow.TopMostMessageBox.Show(Ex1.Message, m_MesgBoxCaption);
                            return;
                        }
                        #endregion
                        #region
                        try
                        {
                            // The first message is read to prove that the reader can parse the
                            // file. A null result or an exception sends the file to the byte scan
                            // instead; the empty catch leaves msg null in that case.
                            msg = mreader.ReadNextMessage();
                            if (msg != null)
                            {
                                myc++;

                                // A second read advances the reader past the first message, so the
                                // reader has to be reopened before the save loop starts with
                                // message one.
                                if (mreader.ReadNextMessage() != null)
                                    myc++;

                                // A non-null first message already makes myc at least 1, so
                                // whenever msg is non-null the reader is reopened and msg is set
                                // to the first message again.
                                if (myc >= 1)
                                {
                                    try
                                    {
                                        // The old reader and its stream are released before the
                                        // same file is opened a second time for reading. Any
                                        // failure while closing is ignored.
                                        if (mreader != null)
                                        {
                                            mreader.Dispose();
                                            fStream.Close();
                                        }
                                    }
                                    catch { }

                                    try
                                    {
                                        // Reopening from the start resets the reader. The
                                        // ReadNextMessage below returns message one, and the save
                                        // loop's later calls continue with message two.
                                        fStream = new FileStream(strTreePath, FileMode.Open, FileAccess.Read);
                                        mreader = new MboxrdStorageReader(fStream, new MboxLoadOptions());

                                        msg = mreader.ReadNextMessage();
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                        }
                        catch { }
                        #endregion
                    }
                    #endregion

                    // Reached when the reader found no message, failed on the first one, or was
                    // skipped for a Settings.Get(2958) path. The file is then cut into slices by
                    // searching for a four-byte marker.
                    if (myc < 1 || msg == null)
                    {
                        #region
                        try
                        {
                            // When the reader was never opened, mreader is null here and the
                            // resulting exception is swallowed. That is how this one cleanup
                            // serves both ways of arriving here.
                            mreader.Dispose();
                            fStream.Close();
                            mreader = null;
                        }
                        catch { }
                        #endregion

                        #region
                        // The raw stream stays open until the Dispose region, because each later
                        // slice is found by seeking this same stream forward from position.
                        gs = System.IO.File.OpenRead(strTreePath);
                        binaryReader = new BinaryReader(gs);
                        if (binaryReader != null)
                        {
                            fs_length = gs.Length;
                            tempPath = strTempFolder;
                            // The first slice's temporary name ends with myint, which is still 0
                            // here. Later slices use the running message count instead.
                            tempPath = tempPath + Settings.Get(28552) + myint.ToString();

                            start_Pos = -1;
                            end_Pos = -1;
                            found1 = false;
                            found2 = false;
                            // Scans in 4096-byte chunks until the second marker is found or the
                            // file ends. For a 10,000-byte file the chunks start at 0, 4096 and
                            // 8192. The last chunk reads only 10000 - 8192 = 1808 bytes, because
                            // 8192 + 4096 is not below the length.
                            while (position < fs_length)
                            {
                                // A new zeroed buffer for each chunk means bytes left unfilled by
                                // a short last read are 0, so stale data from an earlier chunk
                                // cannot complete a marker.
                                byte[] cc = new byte[4096];
                                int cc_length = 4096;
                                try
                                {
                                    if ((position + 4096) < fs_length)
                                    {
                                        int gh = binaryReader.Read(cc, 0, 4096);
                                        cc_length = 4096;
                                    }
                                    else
                                    {
                                        int gh = binaryReader.Read(cc, 0, (int)(fs_length - position));
                                        cc_length = (int)(fs_length - position);
                                    }

                                    // A match needs the four bytes '!', tab, 'p' and the character
                                    // with code 25, in that order. The first match sets start_Pos
                                    // and the second sets end_Pos, both as absolute offsets
                                    // position + j. Example: a marker at index 904 of the chunk
                                    // that starts at 4096 gives end_Pos 5000.
                                    for (int j = 0; j < cc_length; j++)
                                    {
                                        if (cc[j] == '!' && cc[j + 1] == '\t' && cc[j + 2] == 'p' && cc[j + 3] == ((char)25))
                                        {
                                            // After the second marker the inner loop stops. A
                                            // third marker in the same chunk is left for the next
                                            // search, which starts again at end_Pos.
                                            if (found1 == false) { start_Pos = position + j; found1 = true; }
                                            else { if (found2 == false) { end_Pos = position + j; found2 = true; } break; }
                                        }
                                    }
                                }
                                catch { }

                                // Breaking before position is advanced leaves position at the
                                // start of the chunk that held the closing marker. The slice code
                                // below replaces it with end_Pos.
                                if (found2 == true) break;
                                position = position + cc_length;
                            }

                            // start_Pos stays -1 when the file holds no marker at all. msg is then
                            // set to null and nothing from this file is saved.
                            if (start_Pos != -1)
                            {
                                // With a single marker the slice runs to the end of the file.
                                // Example: one marker at offset 100 in a 10,000-byte file gives
                                // the slice from 100 to 10000.
                                if (end_Pos == -1)
                                    end_Pos = fs_length;
                                try
                                {
                                    // Moving position to end_Pos makes the next search start
                                    // exactly at the closing marker, which then becomes the next
                                    // slice's start_Pos.
                                    position = end_Pos;
                                    #region
                                    // After CopytoFile returns, these two lists are read in
                                    // parallel. An entry in myAttachments is a path on disk, and
                                    // the entry at the same index in myAttachments_Filenames is
                                    // the attachment name compared against the parsed message.
                                    List<string> myAttachments = new List<string>();
                                    List<string> myAttachments_Filenames = new List<string>();

                                    // CopytoFile receives the open stream and reader together with
                                    // the slice bounds and writes the slice to tempPath. It also
                                    // sets myuseroption by reference. The slice is only parsed
                                    // when the call reports success and the file exists.
                                    bool write_success = CopytoFile(gs, binaryReader, start_Pos, end_Pos, tempPath, strTreePath, ref myAttachments, ref myAttachments_Filenames, ref myuseroption);
                                    if (write_success && System.IO.File.Exists(tempPath))
                                    {
                                        // The slice is parsed first as a one-message mailbox. If
                                        // that yields nothing, MailMessage.Load reads the same
                                        // temporary file as a single message.
                                        fs = new FileStream(tempPath, FileMode.Open, FileAccess.Read);
                                        mreader = new MboxrdStorageReader(fs, new MboxLoadOptions());
                                        msg = mreader.ReadNextMessage();
                                        if (msg == null)
                                            msg = MailMessage.Load(tempPath);

                                        #region
                                        // flag marks msg as coming from a slice. The next-message
                                        // step then deletes tempPath and scans again instead of
                                        // reading from mreader.
                                        if (msg != null)
                                        {
                                            flag = true;
                                            // For each listed attachment, a file that exists on
                                            // disk is added to msg. A missing file makes the inner
                                            // loop remove attachments whose name equals the listed
                                            // name, or the only attachment when the message holds
                                            // exactly one. Example: with a.txt and b.txt attached
                                            // and a missing entry named b.txt, only b.txt is
                                            // removed.
                                            for (int y = 0; y < myAttachments.Count; y++)
                                            {
                                                try
                                                {
                                                    if (System.IO.File.Exists(myAttachments[y]))
                                                    {
                                                        Aspose.Email.Attachment attach1 = new Aspose.Email.Attachment(myAttachments[y]);
                                                        msg.Attachments.Add(attach1);
                                                    }
                                                    else
                                                    {
                                                        for (int x = 0; x < msg.Attachments.Count; x++)
                                                        {
                                                            Aspose.Email.Attachment attach = msg.Attachments[x];
                                                            if (attach.Name == myAttachments_Filenames[y] || msg.Attachments.Count == 1)
                                                                msg.Attachments.Remove(attach);
                                                        }
                                                    }
                                                }
                                                catch { }
                                            }
                                        }
                                        #endregion
                                    }
                                    #endregion
                                }
                                catch { }
                            }
                            else
                            {
                                // No marker was found, so the file yields no message and the save
                                // loop is skipped.
                                msg = null;
                            }
                        }
                        #endregion
                    }
                }
                #endregion

                #region False-Aspose_False
                else
                {
                    aspose = false;
                }
                #endregion

                #region Contacts and calendars
                // Runs when the path is not a mailbox type or when no message was obtained.
                // Readers left over from the mailbox attempt are closed first, so their file
                // handles are not held while the blocks below read the file through their own
                // calls.
                if (aspose == false || msg == null)
                {
                    #region
                    try
                    {
                        // Closes whichever reader is still open from the mailbox attempt. A
                        // failure while closing is ignored because the reader is not used again.
                        if (mreader != null)
                        {
                            mreader.Dispose();
                            fStream.Close();
                            mreader = null;
                        }
                    }
                    catch { }
                    try
                    {
                        if (binaryReader != null)
                        {
                            // Closing the BinaryReader also closes gs, the stream it was created
                            // over.
                            binaryReader.Close();
                            binaryReader = null;
                        }
                    }
                    catch { }
                    #endregion

                    // Contact branch: SubFolderItems produces a text file at myfilelocation from
                    // strTreePath. That file is split into blocks between a begin string and an
                    // end string, and each block is parsed with MapiContact.FromVCard and written
                    // out.
                    if (strTreePath.ToLower().EndsWith(Settings.Get(2921)))
                    {
                        #region vCard
                        try
                        {
                            int addcounter = 0;

                            string myfilelocation = strTempFolder;
                            // The name includes iCurrentFileNo, so each source file gets its own
                            // temporary contact file. The file is deleted after all of its blocks
                            // have been processed.
                            myfilelocation = myfilelocation + Settings.Get(28557) + iCurrentFileNo.ToString() + Settings.Get(28568);
                            bool itemfile = SubFolderItems(strTreePath, myfilelocation);
                            GenExceptLog("", true);

                            if (System.IO.File.Exists(myfilelocation))
                            {
                                #region
                                try
                                {
                                    byte[] TEXT = System.IO.File.ReadAllBytes(myfilelocation);
                                    // The whole file is decoded as UTF-8 and consumed from the
                                    // front. Each pass removes the text before the current block's
                                    // end string, so the next search for the begin string finds
                                    // the following block.
                                    string sTEXT = Encoding.UTF8.GetString(TEXT);
                                    bool newitem = true;
                                    while (newitem)
                                    {
                                        try
                                        {
                                            // In demo mode without bFlag the loop stops after 25
                                            // contacts. addcounter counts the contacts already
                                            // started, so counts 0 to 24 pass and the pass with 25
                                            // breaks.
                                            if (bDemo && addcounter >= 25 && !bFlag)
                                            {
                                                break;
                                            }
                                            // A set m_bStop ends the loop before the next block is
                                            // read. A contact that has already started is finished
                                            // first.
                                            if (m_bStop)
                                            {
                                                break;
                                            }

                                            #region BEGIN-END
                                            // The status shows the one-based number of the contact
                                            // being processed. myint keeps the zero-based index
                                            // used in the output file name and in SNo.
                                            UpdateStatusForAccount(addcounter + 1);

                                            myint = addcounter;
                                            addcounter++;

                                            // The begin string is searched from 0 and the end
                                            // string from the begin position. If either is missing
                                            // the loop ends, so a last begin string without an end
                                            // string is ignored.
                                            int abeginPos = sTEXT.IndexOf(Settings.Get(27988), 0);
                                            if (abeginPos == -1) { break; }

                                            int aendPos = sTEXT.IndexOf(Settings.Get(28075), abeginPos);
                                            if (aendPos == -1) { break; }

                                            // The block runs from the begin string up to, but not
                                            // including, the end string. Example: begin at 10 and
                                            // end at 250 give a 240-character block. After the
                                            // Remove, the end string sits at the front of sTEXT.
                                            string vCard = sTEXT.Substring(abeginPos, aendPos - abeginPos);
                                            sTEXT = sTEXT.Remove(0, aendPos);
                                            #endregion

                                            string atempPath = strTempFolder;
                                            // Every block is written to the same temporary name
                                            // after the old file is deleted, so only the current
                                            // contact is on disk at a time.
                                            atempPath = atempPath + Settings.Get(28577) + Settings.Get(28568);

                                            if (System.IO.File.Exists(atempPath))
                                                System.IO.File.Delete(atempPath);
                                            System.IO.File.WriteAllBytes(atempPath, Encoding.UTF8.GetBytes(vCard));

                                            if (System.IO.File.Exists(atempPath))
                                            {
                                                ContactsClass single_contact_info = new ContactsClass();
                                                // The block is parsed as UTF-8, matching how it was
                                                // written. A parse failure throws, and the per-item
                                                // catch skips just this block.
                                                MapiContact outlook_contact = MapiContact.FromVCard(atempPath, Encoding.UTF8);

                                                string name = outlook_contact.NameInfo.DisplayName;
                                                string office = outlook_contact.ProfessionalInfo.CompanyName;
                                                string email = string.Empty;
                                                string PersonalEmailaddress = string.Empty;
                                                string BusinessEmailaddress = string.Empty;
                                                string OtherEmailaddress = string.Empty;
                                                #region
                                                // Each address slot is read in its own try, so an
                                                // exception while reading one slot leaves only that
                                                // address empty and the contact is still processed.
                                                try { PersonalEmailaddress = Convert.ToString(outlook_contact.ElectronicAddresses.Email1.EmailAddress); }
                                                catch { }
                                                try { BusinessEmailaddress = Convert.ToString(outlook_contact.ElectronicAddresses.Email2.EmailAddress); }
                                                catch { }
                                                try { OtherEmailaddress = Convert.ToString(outlook_contact.ElectronicAddresses.Email3.EmailAddress); }
                                                catch { }

                                                // Convert.ToString returns a null string unchanged,
                                                // so these checks turn missing addresses into empty
                                                // strings before the combination test below.
                                                if (PersonalEmailaddress == null) { PersonalEmailaddress = string.Empty; }
                                                if (BusinessEmailaddress == null) { BusinessEmailaddress = string.Empty; }
                                                if (OtherEmailaddress == null) { OtherEmailaddress = string.Empty; }

                                                // The eight branches cover every mix of filled and
                                                // empty slots and join the filled addresses in slot
                                                // order. Two addresses are joined with
                                                // Settings.Get(28592); with all three filled, the
                                                // third follows Settings.Get(28601). Example: Email1
                                                // filled, Email2 empty and Email3 filled gives
                                                // Email1, the 28592 separator, then Email3.
                                                if (PersonalEmailaddress != string.Empty && BusinessEmailaddress != string.Empty && OtherEmailaddress != string.Empty)
                                                    email = Convert.ToString(outlook_contact.ElectronicAddresses.Email1.EmailAddress) + Settings.Get(28592) + Convert.ToString(outlook_contact.ElectronicAddresses.Email2.EmailAddress) + Settings.Get(28601) + Convert.ToString(outlook_contact.ElectronicAddresses.Email3.EmailAddress);
                                                else if ((PersonalEmailaddress != string.Empty && BusinessEmailaddress != string.Empty && OtherEmailaddress == string.Empty))
                                                    email = Convert.ToString(outlook_contact.ElectronicAddresses.Email1.EmailAddress) + Settings.Get(28592) + Convert.ToString(outlook_contact.ElectronicAddresses.Email2.EmailAddress);
                                                else if ((PersonalEmailaddress != string.Empty && BusinessEmailaddress == string.Empty && OtherEmailaddress != string.Empty))
                                                    email = Convert.ToString(outlook_contact.ElectronicAddresses.Email1.EmailAddress) + Settings.Get(28592) + Convert.ToString(outlook_contact.ElectronicAddresses.Email3.EmailAddress);
                                                else if ((PersonalEmailaddress == string.Empty && BusinessEmailaddress != string.Empty && OtherEmailaddress != string.Empty))
                                                    email = Convert.ToString(outlook_contact.ElectronicAddresses.Email2.EmailAddress) + Settings.Get(28592) + Convert.ToString(outlook_contact.ElectronicAddresses.Email3.EmailAddress);
                                                else if (PersonalEmailaddress != string.Empty && BusinessEmailaddress == string.Empty && OtherEmailaddress == string.Empty)
                                                    email = Convert.ToString(outlook_contact.ElectronicAddresses.Email1.EmailAddress);
                                                else if (PersonalEmailaddress == string.Empty && BusinessEmailaddress != string.Empty && OtherEmailaddress == string.Empty)
                                                    email = Convert.ToString(outlook_contact.ElectronicAddresses.Email2.EmailAddress);
                                                else if (PersonalEmailaddress == string.Empty && BusinessEmailaddress == string.Empty && OtherEmailaddress != string.Empty)
                                                    email = Convert.ToString(outlook_contact.ElectronicAddresses.Email3.EmailAddress);
                                                else if (PersonalEmailaddress == string.Empty && BusinessEmailaddress == string.Empty && OtherEmailaddress == string.Empty) { email = string.Empty; }
                                                #endregion

                                                string JobTitle = string.Empty;
                                                string WebPageAddress = string.Empty;
                                                string BusinessAddress = string.Empty;
                                                string BusinessPhoneNo = string.Empty;
                                                string BusinessPhoneNo2 = string.Empty;
                                                #region
                                                // Job title, web page and work address are read the
                                                // same guarded way. An exception leaves the field
                                                // empty instead of dropping the contact.
                                                try { JobTitle = outlook_contact.ProfessionalInfo.Title; }
                                                catch { }
                                                try { WebPageAddress = outlook_contact.PersonalInfo.BusinessHomePage; }
                                                catch { }
                                                try { BusinessAddress = outlook_contact.PhysicalAddresses.WorkAddress.Address; }
                                                catch { }

                                                try { BusinessPhoneNo = Convert.ToString(outlook_contact.Telephones.BusinessTelephoneNumber); }
                                                catch { }
                                                try { BusinessPhoneNo2 = Convert.ToString(outlook_contact.Telephones.Business2TelephoneNumber); }
                                                catch { }

                                                string telephone_no = string.Empty;
                                                if (BusinessPhoneNo == null) { BusinessPhoneNo = string.Empty; }
                                                if (BusinessPhoneNo2 == null) { BusinessPhoneNo2 = string.Empty; }
                                                // Business numbers follow the same pattern with two
                                                // slots. Both filled are joined with
                                                // Settings.Get(28610), a single filled slot is used
                                                // alone, and two empty slots leave telephone_no
                                                // empty. The third test is a separate if, but its
                                                // condition cannot overlap the first two, so the
                                                // result matches an else-if chain.
                                                if (BusinessPhoneNo != string.Empty && BusinessPhoneNo2 != string.Empty)
                                                {
                                                    telephone_no = Convert.ToString(outlook_contact.Telephones.BusinessTelephoneNumber) + Settings.Get(28610) + outlook_contact.Telephones.Business2TelephoneNumber;
                                                }
                                                else if (BusinessPhoneNo == string.Empty && BusinessPhoneNo2 != string.Empty) { telephone_no = Convert.ToString(outlook_contact.Telephones.Business2TelephoneNumber); }
                                                if (BusinessPhoneNo != string.Empty && BusinessPhoneNo2 == string.Empty)
                                                {
                                                    telephone_no = Convert.ToString(outlook_contact.Telephones.BusinessTelephoneNumber);
                                                }
                                                #endregion

                                                string HomePhoneNo = string.Empty;
                                                string HomePhoneNo2 = string.Empty;
                                                #region
                                                try { HomePhoneNo = outlook_contact.Telephones.HomeTelephoneNumber; }
                                                catch { }
                                                try { HomePhoneNo2 = outlook_contact.Telephones.Home2TelephoneNumber; }
                                                catch { }

                                                if (HomePhoneNo == null) { HomePhoneNo = string.Empty; }
                                                if (HomePhoneNo2 == null) { HomePhoneNo2 = string.Empty; }
                                                string home_telephone_no = string.Empty;
                                                // Home numbers use the same rule as business
                                                // numbers: both slots joined with
                                                // Settings.Get(28610), one slot alone, or empty when
                                                // neither is filled.
                                                if (HomePhoneNo != string.Empty && HomePhoneNo2 != string.Empty)
                                                {
                                                    home_telephone_no = Convert.ToString(outlook_contact.Telephones.HomeTelephoneNumber) + Settings.Get(28610) + Convert.ToString(outlook_contact.Telephones.Home2TelephoneNumber);
                                                }
                                                else if (HomePhoneNo != string.Empty && HomePhoneNo2 == string.Empty)
                                                {
                                                    home_telephone_no = Convert.ToString(outlook_contact.Telephones.HomeTelephoneNumber);
                                                }
                                                else if (HomePhoneNo == string.Empty && HomePhoneNo2 != string.Empty) { home_telephone_no = Convert.ToString(outlook_contact.Telephones.Home2TelephoneNumber); }
                                                #endregion

                                                string BusinessFaxNo = string.Empty;
                                                string MobilePhoneNo = string.Empty;
                                                string HomeAddress = string.Empty;
                                                #region
                                                try { BusinessFaxNo = outlook_contact.ElectronicAddresses.BusinessFax.FaxNumber; }
                                                catch { }
                                                try { MobilePhoneNo = outlook_contact.Telephones.MobileTelephoneNumber; }
                                                catch { }
                                                try { HomeAddress = outlook_contact.PhysicalAddresses.HomeAddress.Address; }
                                                catch { }
                                                // Null or blank values become empty strings, so the
                                                // ContactsClass fields and the HTML rows below never
                                                // receive null. A value made only of spaces is
                                                // emptied too.
                                                if (name == null || name.Trim() == string.Empty) { name = ""; }
                                                if (office == null || office.Trim() == string.Empty) { office = ""; }
                                                if (email == null || email.Trim() == string.Empty) { email = ""; }
                                                if (JobTitle == null || JobTitle.Trim() == string.Empty) { JobTitle = ""; }
                                                if (email == null || email.Trim() == string.Empty) { email = ""; }
                                                if (WebPageAddress == null || WebPageAddress.Trim() == string.Empty) { WebPageAddress = ""; }
                                                if (BusinessAddress == null || BusinessAddress.Trim() == string.Empty) { BusinessAddress = ""; }
                                                if (BusinessAddress == null || BusinessAddress.Trim() == string.Empty) { BusinessAddress = ""; }
                                                if (telephone_no == null || telephone_no.Trim() == string.Empty) { telephone_no = ""; }
                                                if (WebPageAddress == null || WebPageAddress.Trim() == string.Empty) { WebPageAddress = ""; }
                                                if (home_telephone_no == null || home_telephone_no.Trim() == string.Empty) { home_telephone_no = ""; }
                                                if (BusinessFaxNo == null || BusinessFaxNo.Trim() == string.Empty) { BusinessFaxNo = ""; }
                                                if (MobilePhoneNo == null || MobilePhoneNo.Trim() == string.Empty) { MobilePhoneNo = ""; }
                                                if (HomeAddress == null || HomeAddress.Trim() == string.Empty) { HomeAddress = ""; }

                                                // SNo takes the zero-based index myint. Only
                                                // FullName and Company are trimmed; the other fields
                                                // keep any surrounding spaces they had.
                                                single_contact_info.SNo = myint.ToString();
                                                single_contact_info.FullName = name.Trim();
                                                single_contact_info.Company = office.Trim();
                                                single_contact_info.Email = email;
                                                single_contact_info.JobTitle = JobTitle;
                                                single_contact_info.WebPageAddress = WebPageAddress;
                                                single_contact_info.BusinessAddress = BusinessAddress;
                                                single_contact_info.BusinessPhoneNo = telephone_no;
                                                single_contact_info.HomePhoneNo = home_telephone_no;
                                                single_contact_info.BusinessFaxNo = BusinessFaxNo;
                                                single_contact_info.BusinessFaxNo = BusinessFaxNo;
                                                single_contact_info.MobilePhoneNo = MobilePhoneNo;
                                                single_contact_info.HomeAddress = HomeAddress;
                                                #endregion

                                                string tempPath2 = strTempFolder;
                                                // The contact is saved as a Unicode MSG file and
                                                // read back twice. The MailMessage form receives the
                                                // HTML body below, and the MapiMessage form supplies
                                                // the attachments and the contact conversion used
                                                // later.
                                                tempPath2 = tempPath2 + Settings.Get(28617) + Settings.Get(28632);

                                                if (System.IO.File.Exists(tempPath2)) System.IO.File.Delete(tempPath2);
                                                outlook_contact.Save(tempPath2, ContactSaveFormat.MsgUnicode);
                                                MailMessage msg2 = MailMessage.Load(tempPath2);
                                                MapiMessage msg2_mapi = MapiMessage.Load(tempPath2);

                                                // des_msg is the same object as msg2, not a copy, so
                                                // the changes below also apply to msg2.
                                                MailMessage des_msg = msg2;

                                                #region
                                                // In demo mode with bFlag set, sender and recipient
                                                // are replaced with the Settings.Get(28641) value.
                                                // msg2_mapi is then rebuilt from the changed
                                                // message, and the non-PST output below converts
                                                // from msg2_mapi.
                                                if (bFlag && bDemo)
                                                {
                                                    try
                                                    {
                                                        des_msg.From = Settings.Get(28641);
                                                        des_msg.To = Settings.Get(28641);
                                                        msg2_mapi = MapiMessage.FromMailMessage(des_msg, MapiConversionOptions.UnicodeFormat);
                                                    }
                                                    catch { }
                                                }
                                                #endregion

                                                #region
                                                // The HTML is assembled from fixed Settings strings:
                                                // an opening, an optional picture row, then one row
                                                // per field, and a closing Settings.Get(29718).
                                                StringBuilder sb_email = new StringBuilder();

                                                sb_email.Append(Settings.Get(28668));
                                                sb_email.Append(Settings.Get(29052));

                                                #region Contact picture
                                                try
                                                {
                                                    // Only the first MAPI attachment is used. It is
                                                    // saved to the temporary folder under its name
                                                    // stripped of directory parts, and the loop breaks
                                                    // after that one pass.
                                                    if (msg2_mapi.Attachments.Count > 0)
                                                    {
                                                        string savepath = string.Empty;
                                                        foreach (MapiAttachment attach in msg2_mapi.Attachments)
                                                        {
                                                            savepath = strTempFolder;
                                                            savepath += AttachmentFileName(attach.LongFileName);
                                                            if (System.IO.File.Exists(savepath)) System.IO.File.Delete(savepath);
                                                            attach.Save(savepath);
                                                            break;
                                                        }

                                                        // The picture row is added only when the save
                                                        // actually produced a file. savepath is placed as a
                                                        // local path between Settings.Get(29195) and
                                                        // Settings.Get(29216).
                                                        if (System.IO.File.Exists(savepath))
                                                        {
                                                            sb_email.Append(Settings.Get(29151));
                                                            sb_email.Append(Settings.Get(29160));
                                                            sb_email.Append(Settings.Get(29195) + savepath + Settings.Get(29216));
                                                            sb_email.Append(Settings.Get(29271));
                                                            sb_email.Append(Settings.Get(29318));
                                                        }
                                                    }
                                                }
                                                catch { }
                                                #endregion

                                                // Each field row has the same five-part shape:
                                                // Settings.Get(29151), Settings.Get(29329), a label
                                                // string with the cleaned ContactsClass value,
                                                // Settings.Get(29387) and Settings.Get(29318). Only
                                                // the label string differs from row to row.
                                                sb_email.Append(Settings.Get(29151));
                                                sb_email.Append(Settings.Get(29329));
                                                sb_email.Append(Settings.Get(29362) + single_contact_info.FullName);
                                                sb_email.Append(Settings.Get(29387));
                                                sb_email.Append(Settings.Get(29318));

                                                sb_email.Append(Settings.Get(29151));
                                                sb_email.Append(Settings.Get(29329));
                                                sb_email.Append(Settings.Get(29398) + single_contact_info.Email);
                                                sb_email.Append(Settings.Get(29387));
                                                sb_email.Append(Settings.Get(29318));

                                                sb_email.Append(Settings.Get(29151));
                                                sb_email.Append(Settings.Get(29329));
                                                sb_email.Append(Settings.Get(29415) + single_contact_info.Company);
                                                sb_email.Append(Settings.Get(29387));
                                                sb_email.Append(Settings.Get(29318));

                                                sb_email.Append(Settings.Get(29151));
                                                sb_email.Append(Settings.Get(29329));
                                                sb_email.Append(Settings.Get(29436) + single_contact_info.JobTitle);
                                                sb_email.Append(Settings.Get(29387));
                                                sb_email.Append(Settings.Get(29318));

                                                sb_email.Append(Settings.Get(29151));
                                                sb_email.Append(Settings.Get(29329));
                                                sb_email.Append(Settings.Get(29461) + single_contact_info.WebPageAddress);
                                                sb_email.Append(Settings.Get(29387));
                                                sb_email.Append(Settings.Get(29318));

                                                sb_email.Append(Settings.Get(29151));
                                                sb_email.Append(Settings.Get(29329));
                                                sb_email.Append(Settings.Get(29500) + single_contact_info.BusinessAddress);
                                                sb_email.Append(Settings.Get(29387));
                                                sb_email.Append(Settings.Get(29318));

                                                sb_email.Append(Settings.Get(29151));
                                                sb_email.Append(Settings.Get(29329));
                                                sb_email.Append(Settings.Get(29539) + single_contact_info.BusinessPhoneNo);
                                                sb_email.Append(Settings.Get(29387));
                                                sb_email.Append(Settings.Get(29318));

                                                sb_email.Append(Settings.Get(29151));
                                                sb_email.Append(Settings.Get(29329));
                                                sb_email.Append(Settings.Get(29580) + single_contact_info.HomePhoneNo);
                                                sb_email.Append(Settings.Get(29387));
                                                sb_email.Append(Settings.Get(29318));

                                                sb_email.Append(Settings.Get(29151));
                                                sb_email.Append(Settings.Get(29329));
                                                sb_email.Append(Settings.Get(29613) + single_contact_info.BusinessFaxNo);
                                                sb_email.Append(Settings.Get(29387));
                                                sb_email.Append(Settings.Get(29318));

                                                sb_email.Append(Settings.Get(29151));
                                                sb_email.Append(Settings.Get(29329));
                                                sb_email.Append(Settings.Get(29650) + single_contact_info.MobilePhoneNo);
                                                sb_email.Append(Settings.Get(29387));
                                                sb_email.Append(Settings.Get(29318));

                                                sb_email.Append(Settings.Get(29151));
                                                sb_email.Append(Settings.Get(29329));
                                                sb_email.Append(Settings.Get(29687) + single_contact_info.HomeAddress);
                                                sb_email.Append(Settings.Get(29387));
                                                sb_email.Append(Settings.Get(29318));
                                                sb_email.Append(Settings.Get(29718));

                                                try
                                                {
                                                    // HtmlBody, To and Date are set in separate tries,
                                                    // so a value the message rejects skips only that one
                                                    // property.
                                                    des_msg.HtmlBody = sb_email.ToString();
                                                }
                                                catch { }
                                                try
                                                {
                                                    des_msg.To = single_contact_info.Email;
                                                }
                                                catch { }
                                                try
                                                {
                                                    // DateTime.Today carries today's date with the time
                                                    // at midnight, not the contact's own date.
                                                    des_msg.Date = DateTime.Today;
                                                }
                                                catch { }

                                                // For a PST target, the parsed outlook_contact
                                                // object is added as the item. The id returned by
                                                // AddMapiMessageItem is not used.
                                                if (iSavingType == 0)
                                                {
                                                    try
                                                    {
                                                        string newId = folderInfo_Write.AddMapiMessageItem(outlook_contact);
                                                    }
                                                    catch { }
                                                }
                                                else
                                                {
                                                    #region
                                                    string strExt = string.Empty;
                                                    try
                                                    {
                                                        // Each contact is first written to its own numbered
                                                        // file, then copied into one combined file in
                                                        // folderPath and deleted. The output folder thus
                                                        // ends with a single file that holds the processed
                                                        // contacts in order.
                                                        strExt = folderPath + Settings.Get(2353) + Settings.Get(29735) + myint.ToString() + Settings.Get(28568);

                                                        string strExt2 = string.Empty;
                                                        strExt2 = folderPath + Settings.Get(2353) + Settings.Get(29752) + Settings.Get(28568);

                                                        // The cast expects the item converted back from
                                                        // msg2_mapi to be a contact. If ToMapiMessageItem
                                                        // returns another type, the cast throws and the
                                                        // catch skips this contact's file output.
                                                        MapiContact outlook_contact2 = (MapiContact)msg2_mapi.ToMapiMessageItem();
                                                        if (outlook_contact2 != null)
                                                        {
                                                            outlook_contact2.Save(strExt, ContactSaveFormat.VCard);

                                                            try
                                                            {
                                                                byte[] TEXT2 = System.IO.File.ReadAllBytes(strExt);
                                                                string sTEXT2 = Encoding.UTF8.GetString(TEXT2);

                                                                // The separator Settings.Get(29775) is written
                                                                // before a contact only when the combined file
                                                                // already exists, so the first contact starts the
                                                                // file. Example: contacts 0, 1 and 2 give contact 0,
                                                                // separator, contact 1, separator, contact 2.
                                                                if (System.IO.File.Exists(strExt2))
                                                                    System.IO.File.AppendAllText(strExt2, Settings.Get(29775));
                                                                System.IO.File.AppendAllText(strExt2, sTEXT2);

                                                                System.IO.File.Delete(strExt);
                                                            }
                                                            catch { }
                                                        }
                                                    }
                                                    catch { }
                                                    #endregion
                                                }
                                                #endregion
                                            }
                                        }
                                        catch { }
                                    }

                                    if (binaryReader != null) binaryReader.Close();
                                }
                                catch { }
                                #endregion

                                // The temporary file produced by SubFolderItems is removed once
                                // its blocks are processed. A failure to delete it is ignored.
                                try { System.IO.File.Delete(myfilelocation); }
                                catch { }
                            }
                        }
                        catch { }
                        #endregion
                    }
                    else if (strTreePath.ToLower().EndsWith(Settings.Get(2928)))
                    {
                        #region iCal
                        try
                        {
                            // Calendar branch: reads strTreePath itself rather than a temporary
                            // copy and splits it like the contact branch, using
                            // Settings.Get(29780) and Settings.Get(29811) as the begin and end
                            // strings.
                            int myint2 = 0;
                            string mydocumentfile = strTreePath;
                            if (System.IO.File.Exists(mydocumentfile))
                            {
                                try
                                {
                                    // Declared outside the loop; when one block's conversion
                                    // fails, the catch sets it back to null instead of leaving the
                                    // previous item in place.
                                    MapiCalendar calendar_appointment = null;
                                    byte[] TEXT = System.IO.File.ReadAllBytes(mydocumentfile);
                                    string sTEXT = Encoding.UTF8.GetString(TEXT);
                                    bool newitem = true;
                                    while (newitem)
                                    {
                                        try
                                        {
                                            // Same demo limit as the contact loop: 25 calendar
                                            // items unless bFlag is set, counted by myint2 before
                                            // it is increased.
                                            if (bDemo && myint2 >= 25 && !bFlag)
                                            {
                                                break;
                                            }
                                            if (m_bStop)
                                            {
                                                break;
                                            }

                                            UpdateStatusForAccount(myint2 + 1);
                                            // myint takes the zero-based item index, which numbers
                                            // the per-item ICS file below.
                                            myint = myint2;
                                            myint2++;

                                            #region BEGIN-END
                                            int abeginPos = sTEXT.IndexOf(Settings.Get(29780), 0);
                                            if (abeginPos == -1) { break; }

                                            int aendPos = sTEXT.IndexOf(Settings.Get(29811), abeginPos);
                                            if (aendPos == -1) { break; }

                                            string iCal = sTEXT.Substring(abeginPos, aendPos - abeginPos);
                                            // As with contacts, the end string stays at the front
                                            // of sTEXT, and the next search for the begin string
                                            // starts again from 0.
                                            sTEXT = sTEXT.Remove(0, aendPos);
                                            #endregion

                                            string atempPath = strTempFolder;
                                            // Each block goes to one fixed temporary name with the
                                            // Settings.Get(29838) extension and is replaced on
                                            // every pass.
                                            atempPath = atempPath + Settings.Get(28577) + Settings.Get(29838);

                                            if (System.IO.File.Exists(atempPath))
                                                System.IO.File.Delete(atempPath);
                                            System.IO.File.WriteAllBytes(atempPath, Encoding.UTF8.GetBytes(iCal));

                                            if (System.IO.File.Exists(atempPath))
                                            {
                                                // Appointment.Load parses the block. The appointment
                                                // is wrapped with RequestApointment as an alternate
                                                // view of an empty MailMessage, and converting that
                                                // message to a MapiMessage is what yields the
                                                // MapiCalendar used for output.
                                                Aspose.Email.Calendar.Appointment appointment = Aspose.Email.Calendar.Appointment.Load(atempPath);
                                                MailMessage msg44 = new MailMessage();

                                                try
                                                {
                                                    msg44.AddAlternateView(appointment.RequestApointment());
                                                    MapiMessage msg44_MAPI = MapiMessage.FromMailMessage(msg44, MapiConversionOptions.UnicodeFormat);
                                                    calendar_appointment = (MapiCalendar)msg44_MAPI.ToMapiMessageItem();
                                                }
                                                catch { calendar_appointment = null; }

                                                // In demo mode with bFlag, the subject gets the
                                                // Settings.Get(29847) prefix. When the conversion
                                                // failed, calendar_appointment is null and the
                                                // exception is swallowed.
                                                if (bFlag && bDemo)
                                                {
                                                    try
                                                    {
                                                        calendar_appointment.Subject = Settings.Get(29847) + calendar_appointment.Subject;
                                                    }
                                                    catch { }
                                                }

                                                try
                                                {
                                                    if (appointment != null)
                                                    {
                                                        // Attendees from the parsed appointment replace
                                                        // those on the converted item. Each attendee's
                                                        // ToString() is used as both address and display
                                                        // name, every one is added as a To recipient, and no
                                                        // response is requested.
                                                        if (appointment.Attendees != null)
                                                        {
                                                            #region RequiredAttendees
                                                            if (appointment.Attendees.Count > 0)
                                                            {
                                                                MapiRecipientCollection MyapeCollection = new MapiRecipientCollection();
                                                                for (int q2 = 0; q2 < appointment.Attendees.Count; q2++)
                                                                {
                                                                    MyapeCollection.Add(appointment.Attendees[q2].ToString(), appointment.Attendees[q2].ToString(), MapiRecipientType.MAPI_TO);
                                                                }
                                                                MapiCalendarAttendees CalendarAttendees = new MapiCalendarAttendees();
                                                                CalendarAttendees.AppointmentRecipients = MyapeCollection;
                                                                CalendarAttendees.ResponseRequested = false;
                                                                calendar_appointment.Attendees = CalendarAttendees;
                                                            }
                                                            #endregion
                                                        }
                                                    }
                                                }
                                                catch { }

                                                #region
                                                // PST output adds the converted calendar item
                                                // directly; the returned id is not used.
                                                if (iSavingType == 0)
                                                {
                                                    try
                                                    {
                                                        string newId = folderInfo_Write.AddMapiMessageItem(calendar_appointment);
                                                    }
                                                    catch { }
                                                }
                                                else
                                                {
                                                    try
                                                    {
                                                        string file_ical = string.Empty;
                                                        // Like contacts, each item is saved as its own ICS
                                                        // file, appended to one combined file after a
                                                        // Settings.Get(29775) separator when that file
                                                        // already exists, and then deleted.
                                                        file_ical = folderPath + Settings.Get(2353) + Settings.Get(29858) + myint.ToString() + Settings.Get(29838);
                                                        string vmessageFile = string.Empty;
                                                        vmessageFile = folderPath + Settings.Get(2353) + Settings.Get(29877) + Settings.Get(29838);

                                                        if (calendar_appointment != null)
                                                        {
                                                            calendar_appointment.Save(file_ical, Aspose.Email.Calendar.AppointmentSaveFormat.Ics);

                                                            try
                                                            {
                                                                byte[] TEXT2 = System.IO.File.ReadAllBytes(file_ical);
                                                                string sTEXT2 = Encoding.UTF8.GetString(TEXT2);

                                                                if (System.IO.File.Exists(vmessageFile))
                                                                    System.IO.File.AppendAllText(vmessageFile, Settings.Get(29775));
                                                                System.IO.File.AppendAllText(vmessageFile, sTEXT2);

                                                                System.IO.File.Delete(file_ical);
                                                            }
                                                            catch { }
                                                        }
                                                    }
                                                    catch { }
                                                }
                                                #endregion
                                            }
                                        }
                                        catch { }
                                    }

                                    if (binaryReader != null) binaryReader.Close();
                                }
                                catch { }
                            }
                        }
                        catch { }
                        #endregion
                    }
                    else
                    {
                        #region
                        try
                        {
                            if (bFlag && bDemo)
                            {
                                try
                                {
                                    msg.From = Settings.Get(28641);
                                    msg.To = Settings.Get(28641);
                                }
                                catch { }
                            }
                        }
                        catch { }
                        #endregion
                    }
                }
                #endregion

                #region Create IMAP folder
                // For IMAP output, folderPath arrives as a chain of levels separated by '/' and is
                // rebuilt as the target mailbox name. Each level is created on the server when it
                // is missing. Afterwards folderPath holds that mailbox name, which the IMAP save
                // branch appends into.
                if (iSavingType == 21)
                {
                    // my_folder keeps the part of the chain still to process, while folderPath is
                    // cleared and grown one level at a time.
                    string my_folder = folderPath;
                    int index = 1;
                    folderPath = string.Empty;
                    // chkUseChilkatImap selects the client. The Chilkat branch checks whether a
                    // level exists by listing mailboxes, and the other branch asks
                    // clientImapTarget.ExistFolder.
                    if (chkUseChilkatImap.Checked)
                    {
                        #region
                        while (index != -1)
                        {
                            // Each pass takes the text before the next '/' as one level. The last
                            // level, with no '/' after it, is handled in the else branch, which
                            // ends the loop with break.
                            index = my_folder.IndexOf('/');
                            if (index != -1)
                            {
                                string sFirstBeforeSlash = my_folder.Substring(0, index);
                                // Everything from the first '!' in the level is dropped, and the
                                // level is then cut at the last occurrence of Settings.Get(15226).
                                // If that string is absent, LastIndexOf returns -1, Substring
                                // throws, and the catch leaves the level unchanged.
                                int number = sFirstBeforeSlash.IndexOf('!', 0);
                                if (number != -1)
                                {
                                    sFirstBeforeSlash = sFirstBeforeSlash.Remove(number, sFirstBeforeSlash.Length - number);
                                }
                                try
                                {
                                    sFirstBeforeSlash = sFirstBeforeSlash.Substring(0, sFirstBeforeSlash.LastIndexOf(Settings.Get(15226)));
                                }
                                catch { }
                                sFirstBeforeSlash = sFirstBeforeSlash.Trim();

                                string new_folder = string.Empty;
                                // The first level is used as it is. Later levels are joined with
                                // Settings.Get(1414) when blnRootFolderPrefixed is set, and with
                                // Settings.Get(18809) otherwise. Example with
                                // blnRootFolderPrefixed false and the chain A/B: the first pass
                                // gives A, the second gives A, the 18809 separator, then B.
                                if (folderPath.Length == 0)
                                    new_folder = sFirstBeforeSlash;
                                else
                                {
                                    if (blnRootFolderPrefixed)
                                    {
                                        new_folder = Settings.Get(1414) + sFirstBeforeSlash;
                                    }
                                    else
                                    {
                                        new_folder = Settings.Get(18809) + sFirstBeforeSlash;
                                    }
                                }

                                try
                                {
                                    // The listing is filtered with the pattern
                                    // Settings.Get(24704). Each returned name is split on the
                                    // server's separator and rejoined with Settings.Get(18809), so
                                    // it can be compared with the locally built path whatever the
                                    // server's separator is. The comparison ignores case.
                                    Chilkat.Mailboxes mailboxes = clientImapTargetChilkat.ListMailboxes(folderPath + new_folder, Settings.Get(24704));
                                    bool folderExits = false;

                                    #region
                                    if (mailboxes.Count > 0)
                                    {
                                        try
                                        {
                                            char[] SeparatorArray = clientImapTargetChilkat.SeparatorChar.ToCharArray();
                                            for (int i = 0; i < mailboxes.Count; i++)
                                            {
                                                try
                                                {
                                                    string[] strItems = mailboxes.GetName(i).Split(SeparatorArray);
                                                    string strPath = strItems[0];
                                                    for (int z = 1; z < strItems.Length; z++)
                                                        strPath = strPath + Settings.Get(18809) + strItems[z];
                                                    if (string.Compare(strPath, folderPath + new_folder, true) == 0)
                                                    {
                                                        folderExits = true;
                                                        break;
                                                    }
                                                }
                                                catch { }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    #endregion

                                    // A missing level is created. If creation fails, the level is
                                    // joined with Settings.Get(3001) instead, checked again and
                                    // created under that name, so folderPath can end up with a
                                    // different joiner than the one tried first.
                                    if (!folderExits)
                                    {
                                        #region
                                        // old_path keeps the parent name, so the fallback can be
                                        // rebuilt from it without the new_folder that failed.
                                        string old_path = folderPath;
                                        folderPath = folderPath + new_folder;
                                        try
                                        {
                                            folderPath = folderPath.Trim();
                                            bool success = clientImapTargetChilkat.CreateMailbox(folderPath);
                                            if (!success)
                                            {
                                                try
                                                {
                                                    folderPath = old_path;
                                                    folderPath = folderPath + Settings.Get(3001) + sFirstBeforeSlash;
                                                    folderPath = folderPath.Trim();
                                                    mailboxes = clientImapTargetChilkat.ListMailboxes(folderPath, Settings.Get(24704));
                                                    folderExits = false;

                                                    #region
                                                    if (mailboxes.Count > 0)
                                                    {
                                                        try
                                                        {
                                                            char[] SeparatorArray = clientImapTargetChilkat.SeparatorChar.ToCharArray();
                                                            for (int i = 0; i < mailboxes.Count; i++)
                                                            {
                                                                try
                                                                {
                                                                    string[] strItems = mailboxes.GetName(i).Split(SeparatorArray);
                                                                    string strPath = strItems[0];
                                                                    for (int z = 1; z < strItems.Length; z++)
                                                                        strPath = strPath + Settings.Get(18809) + strItems[z];
                                                                    if (string.Compare(strPath, folderPath, true) == 0)
                                                                    {
                                                                        folderExits = true;
                                                                        break;
                                                                    }
                                                                }
                                                                catch { }
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                    #endregion

                                                    if (!folderExits)
                                                        success = clientImapTargetChilkat.CreateMailbox(folderPath);
                                                }
                                                catch (Exception) { }
                                            }
                                        }
                                        catch { }
                                        #endregion
                                    }
                                    else
                                        folderPath = folderPath + new_folder;
                                }
                                catch
                                {
                                    // If listing or comparing throws, the level is appended to the
                                    // name without any further server call, so later levels and
                                    // the save still use the intended name.
                                    folderPath = folderPath + new_folder;
                                }
                                // Drops the processed level and its '/' from my_folder; for
                                // example A/B/C becomes B/C.
                                my_folder = my_folder.Remove(0, index + 1);
                            }
                            else
                            {
                                // The last level gets the same '!' and Settings.Get(15226)
                                // trimming as the inner levels before it is joined and checked.
                                int number = my_folder.IndexOf('!', 0);
                                if (number != -1)
                                {
                                    my_folder = my_folder.Remove(number, my_folder.Length - number);
                                }
                                string sFirstBeforeSlash = my_folder;
                                try
                                {
                                    sFirstBeforeSlash = sFirstBeforeSlash.Substring(0, sFirstBeforeSlash.LastIndexOf(Settings.Get(15226)));
                                }
                                catch { }
                                sFirstBeforeSlash = sFirstBeforeSlash.Trim();

                                string new_folder = string.Empty;
                                if (folderPath.Length == 0)
                                    new_folder = sFirstBeforeSlash;
                                else
                                {
                                    if (blnRootFolderPrefixed)
                                    {
                                        new_folder = Settings.Get(1414) + sFirstBeforeSlash;
                                    }
                                    else
                                    {
                                        new_folder = Settings.Get(18809) + sFirstBeforeSlash;
                                    }
                                }

                                try
                                {
                                    Chilkat.Mailboxes mailboxes = clientImapTargetChilkat.ListMailboxes(folderPath + new_folder, Settings.Get(24704));
                                    bool folderExits = false;

                                    #region
                                    if (mailboxes.Count > 0)
                                    {
                                        try
                                        {
                                            char[] SeparatorArray = clientImapTargetChilkat.SeparatorChar.ToCharArray();
                                            for (int i = 0; i < mailboxes.Count; i++)
                                            {
                                                try
                                                {
                                                    string[] strItems = mailboxes.GetName(i).Split(SeparatorArray);
                                                    string strPath = strItems[0];
                                                    for (int z = 1; z < strItems.Length; z++)
                                                        strPath = strPath + Settings.Get(18809) + strItems[z];
                                                    if (string.Compare(strPath, folderPath + new_folder, true) == 0)
                                                    {
                                                        folderExits = true;
                                                        break;
                                                    }
                                                }
                                                catch { }
                                            }
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    #endregion

                                    if (!folderExits)
                                    {
                                        #region
                                        string old_path = folderPath;
                                        folderPath = folderPath + new_folder;
                                        try
                                        {
                                            folderPath = folderPath.Trim();
                                            bool success = clientImapTargetChilkat.CreateMailbox(folderPath);
                                            if (!success)
                                            {
                                                try
                                                {
                                                    folderPath = old_path;
                                                    folderPath = folderPath + Settings.Get(3001) + sFirstBeforeSlash;
                                                    folderPath = folderPath.Trim();
                                                    mailboxes = clientImapTargetChilkat.ListMailboxes(folderPath, Settings.Get(24704));
                                                    folderExits = false;
                                                    #region
                                                    if (mailboxes != null && mailboxes.Count > 0)
                                                    {
                                                        try
                                                        {
                                                            char[] SeparatorArray = clientImapTargetChilkat.SeparatorChar.ToCharArray();
                                                            for (int i = 0; i < mailboxes.Count; i++)
                                                            {
                                                                try
                                                                {
                                                                    string[] strItems = mailboxes.GetName(i).Split(SeparatorArray);
                                                                    string strPath = strItems[0];
                                                                    for (int z = 1; z < strItems.Length; z++)
                                                                        strPath = strPath + Settings.Get(18809) + strItems[z];
                                                                    if (string.Compare(strPath, folderPath, true) == 0)
                                                                    {
                                                                        folderExits = true;
                                                                        break;
                                                                    }
                                                                }
                                                                catch { }
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                    #endregion

                                                    // The last level has one more fallback when the
                                                    // Settings.Get(3001) name also cannot be created.
                                                    // The Chilkat client reconnects to sTargetHost and
                                                    // logs in again with sUsername and sPassword. Every
                                                    // Settings.Get(18809) in the path is then replaced
                                                    // with Settings.Get(3001), the first character is
                                                    // dropped, and creation is tried once more.
                                                    if (!folderExits)
                                                    {
                                                        success = clientImapTargetChilkat.CreateMailbox(folderPath);
                                                        if (!success)
                                                        {
                                                            try
                                                            {
                                                                clientImapTargetChilkat.Disconnect();
                                                            }
                                                            catch { }
                                                            try
                                                            {
                                                                bool success_A = clientImapTargetChilkat.Connect(sTargetHost);
                                                                bool loginOk = true;
                                                                if (success_A)
                                                                {
                                                                    loginOk = clientImapTargetChilkat.Login(sUsername, sPassword);
                                                                }
                                                            }
                                                            catch { }
                                                            folderPath = folderPath.Replace(Settings.Get(18809), Settings.Get(3001));
                                                            folderPath = folderPath.Remove(0, 1);
                                                            success = clientImapTargetChilkat.CreateMailbox(folderPath);
                                                        }
                                                    }
                                                }
                                                catch (Exception) { }
                                            }
                                        }
                                        catch { }
                                        #endregion
                                    }
                                    else
                                        folderPath = folderPath + new_folder;
                                }
                                catch
                                {
                                    folderPath = folderPath + new_folder;
                                }
                                // The last level ends the walk, so folderPath now holds the full
                                // mailbox name.
                                break;
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        #region
                        // The branch for the Aspose ImapClient walks the chain the same way and
                        // trims each level identically. It only checks ExistFolder and calls
                        // CreateFolder, with no fallback to another name.
                        while (index != -1)
                        {
                            index = my_folder.IndexOf('/');
                            if (index != -1)
                            {
                                string sFirstBeforeSlash = my_folder.Substring(0, index);
                                int number = sFirstBeforeSlash.IndexOf('!', 0);
                                if (number != -1)
                                {
                                    sFirstBeforeSlash = sFirstBeforeSlash.Remove(number, sFirstBeforeSlash.Length - number);
                                }
                                try
                                {
                                    sFirstBeforeSlash = sFirstBeforeSlash.Substring(0, sFirstBeforeSlash.LastIndexOf(Settings.Get(15226)));
                                }
                                catch { }
                                sFirstBeforeSlash = sFirstBeforeSlash.Trim();

                                string new_folder = string.Empty;
                                if (folderPath.Length == 0)
                                    new_folder = sFirstBeforeSlash;
                                else
                                {
                                    if (blnRootFolderPrefixed)
                                    {
                                        new_folder = Settings.Get(1414) + sFirstBeforeSlash;
                                    }
                                    else
                                    {
                                        new_folder = Settings.Get(18809) + sFirstBeforeSlash;
                                    }
                                }

                                try
                                {
                                    if (!clientImapTarget.ExistFolder(folderPath + new_folder))
                                    {
                                        folderPath = folderPath + new_folder;
                                        try
                                        {
                                            folderPath = folderPath.Trim();
                                            // A CreateFolder failure is ignored. folderPath still
                                            // includes the level, so messages are later appended
                                            // to that name.
                                            clientImapTarget.CreateFolder(folderPath);
                                        }
                                        catch { }
                                    }
                                    else
                                        folderPath = folderPath + new_folder;
                                }
                                catch
                                {
                                    folderPath = folderPath + new_folder;
                                }
                                my_folder = my_folder.Remove(0, index + 1);
                            }
                            else
                            {
                                int number = my_folder.IndexOf('!', 0);
                                if (number != -1)
                                {
                                    my_folder = my_folder.Remove(number, my_folder.Length - number);
                                }
                                string sFirstBeforeSlash = my_folder;
                                try
                                {
                                    sFirstBeforeSlash = sFirstBeforeSlash.Substring(0, sFirstBeforeSlash.LastIndexOf(Settings.Get(15226)));
                                }
                                catch { }
                                sFirstBeforeSlash = sFirstBeforeSlash.Trim();

                                string new_folder = string.Empty;
                                if (folderPath.Length == 0)
                                    new_folder = sFirstBeforeSlash;
                                else
                                {
                                    if (blnRootFolderPrefixed)
                                    {
                                        new_folder = Settings.Get(1414) + sFirstBeforeSlash;
                                    }
                                    else
                                    {
                                        new_folder = Settings.Get(18809) + sFirstBeforeSlash;
                                    }
                                }

                                try
                                {
                                    if (!clientImapTarget.ExistFolder(folderPath + new_folder))
                                    {
                                        folderPath = folderPath + new_folder;
                                        try
                                        {
                                            folderPath = folderPath.Trim();
                                            clientImapTarget.CreateFolder(folderPath);
                                        }
                                        catch { }
                                    }
                                    else
                                        folderPath = folderPath + new_folder;
                                }
                                catch
                                {
                                    folderPath = folderPath + new_folder;
                                }
                                break;
                            }
                        }
                        #endregion
                    }
                }
                #endregion

                #region Mbox writer
                // mboxWriter is a shared field created only while it is null. The first file saved
                // with iSavingType 4 creates it under a name stamped with the current time in the
                // Settings.Get(14551) format, and later files write to the same writer.
                if (iSavingType == 4 && mboxWriter == null)
                {
                    string sNewFile_Name = string.Empty;
                    DateTime dateDTime = DateTime.Now;
                    string asDateTime = dateDTime.ToString(Settings.Get(14551));
                    sNewFile_Name = Settings.Get(29902) + asDateTime + Settings.Get(29921);
                    string sNewFile = folderPath + Settings.Get(2353) + sNewFile_Name;
                    mboxWriter = new MboxrdStorageWriter(sNewFile, false);
                }
                #endregion

                #region Current path
                // strCurrentPath keeps only the last 40 characters of a long path, preceded by
                // Settings.Get(2905). Example: a 55-character path loses its first 15 characters
                // before the prefix is added.
                if (aspose == true)
                {
                    string strPath = strTreePath;
                    if (strPath.Length > 40)
                    {
                        strPath = strPath.Remove(0, strPath.Length - 40);
                        strPath = Settings.Get(2905) + strPath;
                    }
                    strCurrentPath = strPath;
                }
                else
                {
                    // For non-mailbox files the folder part of the path is used instead of the
                    // full file path. A path without a backslash leaves strCurrentPath unchanged.
                    int nIndexOf = strTreePath.LastIndexOf('\\');
                    if (nIndexOf != -1)
                    {
                        string strPath = strTreePath.Substring(0, nIndexOf);
                        if (strPath.Length > 40)
                        {
                            strPath = strPath.Remove(0, strPath.Length - 40);
                            strPath = Settings.Get(2905) + strPath;
                        }
                        strCurrentPath = strPath;
                    }
                }
                #endregion

                #region Save messages
                // Runs once per message. Each pass writes msg in the format chosen by iSavingType,
                // then the next-message step fetches the following message or sets msg to null. A
                // failure inside one branch is swallowed by the catch below, so the loop moves on.
                while (msg != null)
                {
                    try
                    {
                        if (m_bStop)
                        {
                            break;
                        }
                        if (aspose == true)
                        {
                            // The demo check runs before myint is increased, so 25 messages are
                            // saved: myint values 0 to 24 pass and become 1 to 25, and the pass
                            // that finds 25 breaks. From here on myint is the one-based number
                            // used in file names and the status.
                            if (bDemo && myint >= 25 && !bFlag)
                            {
                                break;
                            }
                            myint++;
                            UpdateStatusForAccount(myint);
                        }
                        else
                        {
                            UpdateStatusForAccount(iCurrentFileNo);
                        }

                        // mapi_msg is built once per message and is used by GetFileName, the PST
                        // target, SaveAttachments, GetCsvRow and FillEmlTemplate. In demo mode
                        // with bFlag it is rebuilt after From and To are replaced, using the
                        // Unicode conversion option.
                        MapiMessage mapi_msg = MapiMessage.FromMailMessage(msg);
                        try
                        {
                            msg.BodyEncoding = Encoding.UTF8;
                        }
                        catch { }
                        if (bFlag && bDemo)
                        {
                            try
                            {
                                msg.From = Settings.Get(28641);
                                msg.To = Settings.Get(28641);
                                mapi_msg = MapiMessage.FromMailMessage(msg, MapiConversionOptions.UnicodeFormat);
                            }
                            catch { }
                        }

                        if (iSavingType == 0)
                        {
                            #region
                            // When CopytoFile set myuseroption to false, the read bit is cleared
                            // from the flags so the item is stored unread. Example: flags holding
                            // the read bit and one other bit keep only the other bit. Messages
                            // read through mreader keep myuseroption true and their flags
                            // unchanged.
                            if (!myuseroption)
                                mapi_msg.SetMessageFlags(mapi_msg.Flags & ~MapiMessageFlags.MSGFLAG_READ);
                            string status = folderInfo_Write.AddMessage(mapi_msg);
                            // myitems counts saved items across all branches. It is increased only
                            // after the write call returns without throwing.
                            myitems++;
                            #endregion
                        }
                        else if (iSavingType == 1)
                        {
                            #region
                            string emlFileName = string.Empty;
                            string emlFile = string.Empty;
                            // GetFileName builds the base name from the message. If a file with
                            // that name already exists, myint is added after Settings.Get(3001) so
                            // the earlier file is kept. Example: an existing name X with myint 7
                            // gives X, the 3001 joiner, 7, then the extension.
                            emlFileName = GetFileName(mapi_msg, msg, myint, strTreePath);
                            emlFile = folderPath + Settings.Get(2353) + emlFileName + Settings.Get(28632);
                            if (System.IO.File.Exists(emlFile))
                            {
                                emlFile = string.Empty;
                                emlFile = folderPath + Settings.Get(2353) + emlFileName + Settings.Get(3001) + myint.ToString() + Settings.Get(28632);
                            }
                            // Creating the file tests whether the built name can be written. If
                            // the test left a file, it is deleted and the name kept. If creation
                            // threw, the name falls back to the bare message number, for example 7
                            // followed by the extension.
                            try
                            {
                                using (System.IO.File.Create(emlFile))
                                {
                                    System.IO.File.Create(emlFile).Close();
                                }
                            }
                            catch { }
                            if (System.IO.File.Exists(emlFile))
                            {
                                System.IO.File.Delete(emlFile);
                            }
                            else
                            {
                                emlFile = folderPath + Settings.Get(2353) + myint.ToString() + Settings.Get(28632);
                            }
                            MsgSaveOptions saveOptions = new MsgSaveOptions(MailMessageSaveType.OutlookMessageFormatUnicode)
                            {
                                PreserveOriginalDates = true
                            };
                            msg.Save(emlFile, saveOptions);
                            myitems++;
                            #endregion
                        }
                        else if (iSavingType == 3)
                        {
                            #region
                            // indexSaveToFormat 7 writes MHTML directly through
                            // SaveOptions.DefaultMhtml, after the same name building and creation
                            // test as the MSG branch. Any other value writes HTML with a header
                            // block built below.
                            if (indexSaveToFormat == 7)
                            {
                                #region
                                string mhtmlFileName = string.Empty;
                                string mhtmlFile = string.Empty;
                                mhtmlFileName = GetFileName(mapi_msg, msg, myint, strTreePath);
                                mhtmlFile = folderPath + Settings.Get(2353) + mhtmlFileName + Settings.Get(29932);
                                if (System.IO.File.Exists(mhtmlFile))
                                {
                                    mhtmlFile = string.Empty;
                                    mhtmlFile = folderPath + Settings.Get(2353) + mhtmlFileName + Settings.Get(3001) + myint.ToString() + Settings.Get(29932);
                                }
                                try
                                {
                                    using (System.IO.File.Create(mhtmlFile))
                                    {
                                        System.IO.File.Create(mhtmlFile).Close();
                                    }
                                }
                                catch { }
                                if (System.IO.File.Exists(mhtmlFile))
                                {
                                    System.IO.File.Delete(mhtmlFile);
                                }
                                else
                                {
                                    mhtmlFile = folderPath + Settings.Get(2353) + myint.ToString() + Settings.Get(29932);
                                }
                                msg.Save(mhtmlFile, SaveOptions.DefaultMhtml);
                                myitems++;
                                #endregion
                            }
                            else
                            {
                                #region
                                // A Unicode MSG copy named from Settings.Get(29941) and myint is
                                // written into folderPath first. It is removed again after the
                                // HTML save returns.
                                string savePath = folderPath + Settings.Get(29941) + myint.ToString() + Settings.Get(28632);
                                if (System.IO.File.Exists(savePath)) System.IO.File.Delete(savePath);
                                try
                                {
                                    msg.BodyEncoding = Encoding.UTF8;
                                }
                                catch { }
                                msg.Save(savePath, SaveOptions.DefaultMsgUnicode);

                                #region HTML file
                                try
                                {
                                    string file1Name = string.Empty;
                                    string file1 = string.Empty;
                                    file1Name = GetFileName(mapi_msg, msg, myint, strTreePath);
                                    file1 = folderPath + Settings.Get(2353) + file1Name + Settings.Get(29950);
                                    if (System.IO.File.Exists(file1))
                                    {
                                        file1 = string.Empty;
                                        file1 = folderPath + Settings.Get(2353) + file1Name + Settings.Get(3001) + myint.ToString() + Settings.Get(29950);
                                    }
                                    try
                                    {
                                        using (System.IO.File.Create(file1))
                                        {
                                            System.IO.File.Create(file1).Close();
                                        }
                                    }
                                    catch { }
                                    if (System.IO.File.Exists(file1))
                                    {
                                        System.IO.File.Delete(file1);
                                    }
                                    else
                                    {
                                        file1 = folderPath + Settings.Get(2353) + myint.ToString() + Settings.Get(29950);
                                    }

                                    string s2 = file1;
                                    msg.Save(s2, SaveOptions.DefaultHtml);

                                    if (System.IO.File.Exists(savePath)) System.IO.File.Delete(savePath);

                                    // The HTML written by the save is read back, so a header block
                                    // can be placed in front of it and the file rewritten.
                                    byte[] byteHtml = System.IO.File.ReadAllBytes(s2);
                                    MapiMessage mapimsg = MapiMessage.FromMailMessage(msg, MapiConversionOptions.UnicodeFormat);

                                    string att = string.Empty;
                                    // Attachment names come from LongFileName, else DisplayName,
                                    // else FileName. Each non-empty name is followed by
                                    // Settings.Get(24701), so the list also ends with that
                                    // separator. Example: a.pdf and b.txt give a.pdf, separator,
                                    // b.txt, separator.
                                    foreach (MapiAttachment attachment in mapimsg.Attachments)
                                    {
                                        string File_Name = string.Empty;
                                        if (attachment.LongFileName != null) File_Name = attachment.LongFileName;
                                        else if (attachment.DisplayName != null) File_Name = attachment.DisplayName;
                                        else if (attachment.FileName != null) File_Name = attachment.FileName;
                                        if (File_Name.Length > 0)
                                        {
                                            att = att + File_Name;
                                            att = att + Settings.Get(24701);
                                        }
                                    }

                                    // The header starts with Settings.Get(29972), the fixed
                                    // Settings.Get(29961) text and Settings.Get(30116). Then comes
                                    // one row each for date, sender, recipients, copies, blind
                                    // copies, subject and attachments. A row is added only when
                                    // its value is non-empty, and a field whose reading throws is
                                    // left out.
                                    string From = string.Empty;
                                    string subject = string.Empty;
                                    try { subject = Settings.Get(29961); }
                                    catch { }
                                    From = Settings.Get(29972) + subject + Settings.Get(30116);
                                    try { if (msg.Date.ToString().Length > 0) From = From + Settings.Get(30147) + msg.Date.ToString() + Settings.Get(30168); }
                                    catch { }
                                    try { if (msg.From.ToString().Length > 0) From = From + Settings.Get(30189) + msg.From.ToString() + Settings.Get(30168); }
                                    catch { }
                                    try { if (msg.To.ToString().Length > 0) From = From + Settings.Get(30210) + msg.To.ToString() + Settings.Get(30168); }
                                    catch { }
                                    try { if (msg.CC.Count > 0) From = From + Settings.Get(30227) + msg.CC.ToString() + Settings.Get(30168); }
                                    catch { }
                                    try { if (msg.Bcc.Count > 0) From = From + Settings.Get(30244) + msg.Bcc.ToString() + Settings.Get(30168); }
                                    catch { }
                                    try { if (msg.Subject.ToString().Length > 0) From = From + Settings.Get(30263) + msg.Subject.ToString() + Settings.Get(30168); }
                                    catch { }
                                    if (att.Length > 0) From = From + Settings.Get(30290) + att.ToString() + Settings.Get(30168);

                                    // The original HTML follows the header after
                                    // Settings.Get(29775), and Settings.Get(30323) closes the
                                    // block. The result replaces the file's contents, encoded as
                                    // UTF-8.
                                    From = From + Settings.Get(29775);
                                    From = From + Encoding.UTF8.GetString(byteHtml);
                                    From = From + Settings.Get(30323);
                                    System.IO.File.WriteAllBytes(s2, Encoding.UTF8.GetBytes(From));
                                    myitems++;
                                }
                                catch { }
                                #endregion
                                #endregion
                            }
                            #endregion
                        }
                        else if (iSavingType == 2)
                        {
                            #region
                            string emlFileName = string.Empty;
                            string emlFile = string.Empty;
                            emlFileName = GetFileName(mapi_msg, msg, myint, strTreePath);
                            emlFile = folderPath + Settings.Get(2353) + emlFileName + Settings.Get(30352);
                            if (System.IO.File.Exists(emlFile))
                            {
                                emlFile = string.Empty;
                                emlFile = folderPath + Settings.Get(2353) + emlFileName + Settings.Get(3001) + myint.ToString() + Settings.Get(30352);
                            }
                            try
                            {
                                using (System.IO.File.Create(emlFile))
                                {
                                    System.IO.File.Create(emlFile).Close();
                                }
                            }
                            catch { }
                            if (System.IO.File.Exists(emlFile))
                            {
                                System.IO.File.Delete(emlFile);
                            }
                            else
                            {
                                emlFile = folderPath + Settings.Get(2353) + myint.ToString() + Settings.Get(30352);
                            }
                            // indexSaveToFormat 3 adds Settings.Get(30361) after the extension.
                            // The creation test above was made on the name without it.
                            if (indexSaveToFormat == 3)
                            {
                                emlFile = emlFile + Settings.Get(30361);
                            }
                            msg.Save(emlFile, SaveOptions.DefaultEml);
                            myitems++;
                            #endregion
                        }
                        else if (iSavingType == 4)
                        {
                            #region
                            // Appends msg to the shared mboxWriter opened before the loop. The
                            // returned string is not used.
                            string strMessage = mboxWriter.WriteMessage(msg);
                            myitems++;
                            #endregion
                        }
                        else if (iSavingType == 5)
                        {
                            #region
                            // PDF through HTML. This branch writes no MSG copy, so savePath is
                            // deleted only if a file of that name already exists. The composed
                            // HTML file savePath1 is the input for the PDF rendering and is
                            // removed at the end.
                            string savePath = folderPath + Settings.Get(29941) + myint.ToString() + Settings.Get(28632);
                            try
                            {
                                msg.BodyEncoding = Encoding.UTF8;
                            }
                            catch { }

                            try
                            {
                                string savePath1 = folderPath + Settings.Get(29941) + myint.ToString() + Settings.Get(29950);
                                msg.Save(savePath1, SaveOptions.DefaultHtml);

                                if (System.IO.File.Exists(savePath)) System.IO.File.Delete(savePath);
                                byte[] byteHtml = System.IO.File.ReadAllBytes(savePath1);
                                MapiMessage mapimsg = MapiMessage.FromMailMessage(msg, MapiConversionOptions.UnicodeFormat);
                                string strAttachments = string.Empty;

                                foreach (MapiAttachment attachment in mapimsg.Attachments)
                                {
                                    string File_Name = string.Empty;
                                    if (attachment.LongFileName != null) File_Name = attachment.LongFileName;
                                    else if (attachment.DisplayName != null) File_Name = attachment.DisplayName;
                                    else if (attachment.FileName != null) File_Name = attachment.FileName;
                                    if (File_Name.Length > 0)
                                    {
                                        strAttachments = strAttachments + File_Name;
                                        strAttachments = strAttachments + Settings.Get(24701);
                                    }
                                }

                                string From = string.Empty;
                                string subject = string.Empty;
                                try { subject = Settings.Get(29961); }
                                catch { }
                                From = Settings.Get(29972) + subject + Settings.Get(30116);
                                // The date row prefers mapi_msg.DeliveryTime. It falls back to
                                // msg.Date only when reading DeliveryTime throws.
                                try
                                {
                                    if (mapi_msg.DeliveryTime.ToString().Length > 0) From = From + Settings.Get(30147) + mapi_msg.DeliveryTime.ToString() + Settings.Get(30168);
                                }
                                catch
                                {
                                    if (msg.Date.ToString().Length > 0) From = From + Settings.Get(30147) + msg.Date.ToString() + Settings.Get(30168);
                                }
                                try { if (msg.From.ToString().Length > 0) From = From + Settings.Get(30189) + msg.From.ToString() + Settings.Get(30168); }
                                catch { }
                                try { if (msg.To.ToString().Length > 0) From = From + Settings.Get(30210) + msg.To.ToString() + Settings.Get(30168); }
                                catch { }
                                try { if (msg.CC.Count > 0) From = From + Settings.Get(30227) + msg.CC.ToString() + Settings.Get(30168); }
                                catch { }
                                try { if (msg.Bcc.Count > 0) From = From + Settings.Get(30244) + msg.Bcc.ToString() + Settings.Get(30168); }
                                catch { }
                                try { if (msg.Subject.ToString().Length > 0) From = From + Settings.Get(30263) + msg.Subject.ToString() + Settings.Get(30168); }
                                catch { }

                                if (strAttachments.Length > 0) From = From + Settings.Get(30290) + strAttachments.ToString() + Settings.Get(30168);
                                From = From + Settings.Get(29775);
                                From = From + Encoding.UTF8.GetString(byteHtml);
                                From = From + Settings.Get(30323);
                                System.IO.File.WriteAllBytes(savePath1, Encoding.UTF8.GetBytes(From));

                                string pdfvFileName = string.Empty;
                                string pdfFile = string.Empty;
                                pdfvFileName = GetFileName(mapi_msg, msg, myint, strTreePath);
                                pdfFile = folderPath + Settings.Get(2353) + pdfvFileName + Settings.Get(30364);
                                if (System.IO.File.Exists(pdfFile))
                                {
                                    pdfFile = string.Empty;
                                    pdfFile = folderPath + Settings.Get(2353) + pdfvFileName + Settings.Get(3001) + myint.ToString() + Settings.Get(30364);
                                }
                                try
                                {
                                    using (System.IO.File.Create(pdfFile))
                                    {
                                        System.IO.File.Create(pdfFile).Close();
                                    }
                                }
                                catch { }
                                if (System.IO.File.Exists(pdfFile))
                                {
                                    System.IO.File.Delete(pdfFile);
                                }
                                else
                                {
                                    pdfFile = folderPath + Settings.Get(2353) + myint.ToString() + Settings.Get(30364);
                                }

                                #region
                                // With no attachments the PDF is rendered straight into pdfFile.
                                // With attachments it is rendered to an intermediate file named
                                // from Settings.Get(30373), and the copy with embedded files is
                                // written to pdfFile afterwards.
                                string attachPath = pdfFile;
                                if (mapimsg.Attachments.Count > 0)
                                    attachPath = folderPath + Settings.Get(2353) + Settings.Get(30373) + Settings.Get(30364);

                                // The HTML file is opened as the input stream and is also passed
                                // to HtmlLoadOptions. Pages are set to portrait, and the stream is
                                // closed once the PDF is saved.
                                FileStream stream = new FileStream(savePath1, FileMode.Open);
                                Aspose.Pdf.HtmlLoadOptions loadopt = new Aspose.Pdf.HtmlLoadOptions(savePath1);
                                loadopt.PageInfo.IsLandscape = false;
                                Aspose.Pdf.Document pdf = new Aspose.Pdf.Document(stream, loadopt);
                                pdf.Save(attachPath);
                                stream.Close();
                                #endregion

                                #region Embed attachments
                                // The rendered PDF is read and a stamped copy is written to
                                // stampedPath. The stamper runs even when there are no
                                // attachments; in that case its output is deleted afterwards.
                                string stampedPath = folderPath + Settings.Get(2353) + Settings.Get(30382) + Settings.Get(30364);

                                PdfReader pdfReader = new PdfReader(attachPath);
                                FileStream fileStream = new FileStream(stampedPath, FileMode.Create);
                                PdfStamper pdfStamper = new PdfStamper(pdfReader, fileStream);
                                PdfWriter writer = pdfStamper.Writer;
                                // Each attachment is saved in folderPath under its
                                // directory-stripped name and embedded into the stamped PDF. The
                                // full path serves as the embedded file's name and description.
                                // The saved file is then deleted. A failed attachment is skipped
                                // without stopping the others.
                                foreach (MapiAttachment attachment in mapimsg.Attachments)
                                {
                                    string File_Name = string.Empty;
                                    if (attachment.LongFileName != null) File_Name = attachment.LongFileName;
                                    else if (attachment.DisplayName != null) File_Name = attachment.DisplayName;
                                    else if (attachment.FileName != null) File_Name = attachment.FileName;
                                    File_Name = AttachmentFileName(File_Name);
                                    try
                                    {
                                        if (File_Name != null)
                                        {
                                            attachment.Save(folderPath + Settings.Get(2353) + File_Name);
                                            string embedfilePath = folderPath + Settings.Get(2353) + File_Name;
                                            PdfFileSpecification pdffile = PdfFileSpecification.FileEmbedded(writer, embedfilePath, embedfilePath, (byte[])null);
                                            writer.AddFileAttachment(embedfilePath, pdffile);
                                            if (System.IO.File.Exists(embedfilePath)) System.IO.File.Delete(embedfilePath);
                                        }
                                    }
                                    catch { }
                                }
                                // The stamped file is complete only after the stamper is closed,
                                // which is why the copy below comes after this call.
                                pdfStamper.Close();
                                pdfReader.Close();
                                // With attachments, the stamped copy becomes pdfFile and the
                                // intermediate render is deleted. Without attachments, pdfFile
                                // already holds the render and the stamped copy is removed.
                                if (System.IO.File.Exists(stampedPath) && mapimsg.Attachments.Count > 0)
                                {
                                    if (System.IO.File.Exists(attachPath)) System.IO.File.Delete(attachPath);
                                    System.IO.File.Copy(stampedPath, pdfFile);
                                    System.IO.File.Delete(stampedPath);
                                }
                                else
                                {
                                    if (System.IO.File.Exists(stampedPath)) System.IO.File.Delete(stampedPath);
                                }
                                if (System.IO.File.Exists(savePath1)) System.IO.File.Delete(savePath1);
                                #endregion
                                myitems++;
                            }
                            catch { }
                            #endregion
                        }
                        else if (iSavingType == 6)
                        {
                            #region
                            // PDF through MailPrinter. The composed header-plus-HTML is written
                            // both to savePath1 and into msg.HtmlBody, because the printer renders
                            // msg itself rather than the HTML file.
                            string savePath = folderPath + Settings.Get(29941) + myint.ToString() + Settings.Get(28632);
                            try
                            {
                                msg.BodyEncoding = Encoding.UTF8;
                            }
                            catch { }
                            msg.Save(savePath, SaveOptions.DefaultMsgUnicode);

                            try
                            {
                                string savePath1 = folderPath + Settings.Get(29941) + myint.ToString() + Settings.Get(29950);
                                msg.Save(savePath1, SaveOptions.DefaultHtml);
                                if (System.IO.File.Exists(savePath)) System.IO.File.Delete(savePath);
                                byte[] byteHtml = System.IO.File.ReadAllBytes(savePath1);

                                #region
                                MapiMessage mapimsg = MapiMessage.FromMailMessage(msg, MapiConversionOptions.UnicodeFormat);
                                string attachments = string.Empty;
                                foreach (MapiAttachment attachment in mapimsg.Attachments)
                                {
                                    string File_Name = string.Empty;
                                    if (attachment.LongFileName != null) File_Name = attachment.LongFileName;
                                    else if (attachment.DisplayName != null) File_Name = attachment.DisplayName;
                                    else if (attachment.FileName != null) File_Name = attachment.FileName;
                                    File_Name = AttachmentFileName(File_Name);

                                    // Attachments are saved into folderPath plus
                                    // Settings.Get(30393), a folder created when first needed. A
                                    // name already taken there gets myint and Settings.Get(3001)
                                    // in front. Example: a second report.pdf from message 9 is
                                    // saved as 9, the joiner, then report.pdf.
                                    string dirPath = folderPath + Settings.Get(30393);
                                    if (!Directory.Exists(dirPath))
                                    {
                                        DirectoryInfo di = Directory.CreateDirectory(dirPath);
                                    }

                                    string AttPath = dirPath + Settings.Get(2353) + File_Name;
                                    if (System.IO.File.Exists(AttPath))
                                    {
                                        string saveFileName = myint.ToString() + Settings.Get(3001) + File_Name;
                                        File_Name = saveFileName;
                                        AttPath = dirPath + Settings.Get(2353) + File_Name;
                                    }
                                    // This save is not guarded on its own. A failure leaves the
                                    // surrounding try, so this message's output is not produced
                                    // and myitems is not increased.
                                    attachment.Save(AttPath);

                                    if (File_Name.Length > 0)
                                    {
                                        attachments = attachments + File_Name;
                                        attachments = attachments + Settings.Get(24701);
                                    }
                                }
                                #endregion

                                string From = string.Empty;
                                string subject = string.Empty;
                                try { subject = Settings.Get(29961); }
                                catch { }
                                From = Settings.Get(29972) + subject + Settings.Get(30116);
                                try { if (msg.Date.ToString().Length > 0) From = From + Settings.Get(30147) + msg.Date.ToString() + Settings.Get(30168); }
                                catch { }
                                try { if (msg.From.ToString().Length > 0) From = From + Settings.Get(30189) + msg.From.ToString() + Settings.Get(30168); }
                                catch { }
                                try { if (msg.To.ToString().Length > 0) From = From + Settings.Get(30210) + msg.To.ToString() + Settings.Get(30168); }
                                catch { }
                                try { if (msg.CC.Count > 0) From = From + Settings.Get(30227) + msg.CC.ToString() + Settings.Get(30168); }
                                catch { }
                                try { if (msg.Bcc.Count > 0) From = From + Settings.Get(30244) + msg.Bcc.ToString() + Settings.Get(30168); }
                                catch { }
                                try { if (msg.Subject.ToString().Length > 0) From = From + Settings.Get(30263) + msg.Subject.ToString() + Settings.Get(30168); }
                                catch { }
                                try { if (attachments.Length > 0) From = From + Settings.Get(30290) + attachments.ToString() + Settings.Get(30168); }
                                catch { }
                                From = From + Settings.Get(29775);
                                From = From + Encoding.UTF8.GetString(byteHtml);
                                From = From + Settings.Get(30323);
                                msg.HtmlBody = From;
                                System.IO.File.WriteAllBytes(savePath1, Encoding.UTF8.GetBytes(From));

                                string pdfvFileName = string.Empty;
                                string pdfFile = string.Empty;
                                pdfvFileName = GetFileName(mapi_msg, msg, myint, strTreePath);
                                pdfFile = folderPath + Settings.Get(2353) + pdfvFileName + Settings.Get(30416);
                                if (System.IO.File.Exists(pdfFile))
                                {
                                    pdfFile = string.Empty;
                                    pdfFile = folderPath + Settings.Get(2353) + pdfvFileName + Settings.Get(3001) + myint.ToString() + Settings.Get(30416);
                                }
                                try
                                {
                                    using (System.IO.File.Create(pdfFile))
                                    {
                                        System.IO.File.Create(pdfFile).Close();
                                    }
                                }
                                catch { }
                                if (System.IO.File.Exists(pdfFile))
                                {
                                    System.IO.File.Delete(pdfFile);
                                }
                                else
                                {
                                    pdfFile = folderPath + Settings.Get(2353) + myint.ToString() + Settings.Get(30364);
                                }

                                // Renders msg, now carrying the composed HTML body, into pdfFile.
                                // FormattingFlags None and the default PrintFormat are passed
                                // unchanged.
                                Aspose.Email.Printing.MailPrinter printer = new Aspose.Email.Printing.MailPrinter();
                                printer.FormattingFlags = Aspose.Email.Printing.MessageFormattingFlags.None;
                                printer.Print(msg, pdfFile, default(Aspose.Email.Printing.PrintFormat));
                                if (System.IO.File.Exists(savePath1)) System.IO.File.Delete(savePath1);
                                myitems++;
                            }
                            catch { }
                            #endregion
                        }
                        else if (iSavingType == 7)
                        {
                            #region
                            // DOC output. The steps up to the composed HTML file match the
                            // MailPrinter branch; useOffice then converts that HTML file into the
                            // document.
                            string savePath = folderPath + Settings.Get(29941) + myint.ToString() + Settings.Get(28632);
                            if (System.IO.File.Exists(savePath)) System.IO.File.Delete(savePath);
                            try
                            {
                                msg.BodyEncoding = Encoding.UTF8;
                            }
                            catch { }
                            msg.Save(savePath, SaveOptions.DefaultMsgUnicode);

                            try
                            {
                                string savePath1 = folderPath + Settings.Get(29941) + myint.ToString() + Settings.Get(29950);
                                msg.Save(savePath1, SaveOptions.DefaultHtml);
                                if (System.IO.File.Exists(savePath)) System.IO.File.Delete(savePath);
                                byte[] byteHtml = System.IO.File.ReadAllBytes(savePath1);

                                #region
                                MapiMessage mapimsg = MapiMessage.FromMailMessage(msg, MapiConversionOptions.UnicodeFormat);
                                string strAttachments = string.Empty;
                                foreach (MapiAttachment attachment in mapimsg.Attachments)
                                {
                                    string File_Name = string.Empty;
                                    if (attachment.LongFileName != null) File_Name = attachment.LongFileName;
                                    else if (attachment.DisplayName != null) File_Name = attachment.DisplayName;
                                    else if (attachment.FileName != null) File_Name = attachment.FileName;
                                    File_Name = AttachmentFileName(File_Name);

                                    string dirPath = folderPath + Settings.Get(30393);
                                    if (!Directory.Exists(dirPath))
                                    {
                                        DirectoryInfo di = Directory.CreateDirectory(dirPath);
                                    }

                                    string AttPath = dirPath + Settings.Get(2353) + File_Name;
                                    if (System.IO.File.Exists(AttPath))
                                    {
                                        string saveFileName = myint.ToString() + Settings.Get(3001) + File_Name;
                                        File_Name = saveFileName;
                                        AttPath = dirPath + Settings.Get(2353) + File_Name;
                                    }
                                    attachment.Save(AttPath);

                                    if (File_Name.Length > 0)
                                    {
                                        strAttachments = strAttachments + File_Name;
                                        strAttachments = strAttachments + Settings.Get(24701);
                                    }
                                }
                                #endregion

                                string From = string.Empty;
                                string subject = string.Empty;
                                try { subject = Settings.Get(29961); }
                                catch { }
                                From = Settings.Get(29972) + subject + Settings.Get(30116);
                                try { if (msg.Date.ToString().Length > 0) From = From + Settings.Get(30147) + msg.Date.ToString() + Settings.Get(30168); }
                                catch { }
                                try { if (msg.From.ToString().Length > 0) From = From + Settings.Get(30189) + msg.From.ToString() + Settings.Get(30168); }
                                catch { }
                                try { if (msg.To.ToString().Length > 0) From = From + Settings.Get(30210) + msg.To.ToString() + Settings.Get(30168); }
                                catch { }
                                try { if (msg.CC.Count > 0) From = From + Settings.Get(30227) + msg.CC.ToString() + Settings.Get(30168); }
                                catch { }
                                try { if (msg.Bcc.Count > 0) From = From + Settings.Get(30244) + msg.Bcc.ToString() + Settings.Get(30168); }
                                catch { }
                                try { if (msg.Subject.ToString().Length > 0) From = From + Settings.Get(30263) + msg.Subject.ToString() + Settings.Get(30168); }
                                catch { }
                                try { if (strAttachments.Length > 0) From = From + Settings.Get(30290) + strAttachments.ToString() + Settings.Get(30168); }
                                catch { }
                                From = From + Settings.Get(29775);
                                From = From + Encoding.UTF8.GetString(byteHtml);
                                From = From + Settings.Get(30323);
                                msg.HtmlBody = From;
                                System.IO.File.WriteAllBytes(savePath1, Encoding.UTF8.GetBytes(From));

                                string docFileName = string.Empty;
                                string docFile = string.Empty;
                                docFileName = GetFileName(mapi_msg, msg, myint, strTreePath);
                                docFile = folderPath + Settings.Get(2353) + docFileName + Settings.Get(30425);
                                if (System.IO.File.Exists(docFile))
                                {
                                    docFile = string.Empty;
                                    docFile = folderPath + Settings.Get(2353) + docFileName + Settings.Get(3001) + myint.ToString() + Settings.Get(30425);
                                }
                                try
                                {
                                    using (System.IO.File.Create(docFile))
                                    {
                                        System.IO.File.Create(docFile).Close();
                                    }
                                }
                                catch { }
                                if (System.IO.File.Exists(docFile))
                                {
                                    System.IO.File.Delete(docFile);
                                }
                                else
                                {
                                    docFile = folderPath + Settings.Get(2353) + myint.ToString() + Settings.Get(30425);
                                }

                                // useOffice is a shared converter. ConvertFile reads the composed
                                // HTML file and writes docFile, after which the HTML is deleted.
                                int result = useOffice.ConvertFile(savePath1, docFile, SautinSoft.UseOffice.eDirection.HTML_to_DOC);
                                if (System.IO.File.Exists(savePath1)) System.IO.File.Delete(savePath1);
                                myitems++;
                            }
                            catch { }
                            #endregion
                        }
                        else if (iSavingType == 8)
                        {
                            #region
                            // Identical to the DOC branch except that the extension is
                            // Settings.Get(30434) and the conversion direction is HTML_to_RTF.
                            string savePath = folderPath + Settings.Get(29941) + myint.ToString() + Settings.Get(28632);
                            if (System.IO.File.Exists(savePath)) System.IO.File.Delete(savePath);
                            try
                            {
                                msg.BodyEncoding = Encoding.UTF8;
                            }
                            catch { }
                            msg.Save(savePath, SaveOptions.DefaultMsgUnicode);

                            try
                            {
                                string savePath1 = folderPath + Settings.Get(29941) + myint.ToString() + Settings.Get(29950);
                                msg.Save(savePath1, SaveOptions.DefaultHtml);
                                if (System.IO.File.Exists(savePath)) System.IO.File.Delete(savePath);
                                byte[] byteHtml = System.IO.File.ReadAllBytes(savePath1);

                                #region
                                MapiMessage mapimsg = MapiMessage.FromMailMessage(msg, MapiConversionOptions.UnicodeFormat);
                                string strAttachments = string.Empty;
                                foreach (MapiAttachment attachment in mapimsg.Attachments)
                                {
                                    string File_Name = string.Empty;
                                    if (attachment.LongFileName != null) File_Name = attachment.LongFileName;
                                    else if (attachment.DisplayName != null) File_Name = attachment.DisplayName;
                                    else if (attachment.FileName != null) File_Name = attachment.FileName;
                                    File_Name = AttachmentFileName(File_Name);

                                    string dirPath = folderPath + Settings.Get(30393);
                                    if (!Directory.Exists(dirPath))
                                    {
                                        DirectoryInfo di = Directory.CreateDirectory(dirPath);
                                    }

                                    string AttPath = dirPath + Settings.Get(2353) + File_Name;
                                    if (System.IO.File.Exists(AttPath))
                                    {
                                        string saveFileName = myint.ToString() + Settings.Get(3001) + File_Name;
                                        File_Name = saveFileName;
                                        AttPath = dirPath + Settings.Get(2353) + File_Name;
                                    }
                                    attachment.Save(AttPath);

                                    if (File_Name.Length > 0)
                                    {
                                        strAttachments = strAttachments + File_Name;
                                        strAttachments = strAttachments + Settings.Get(24701);
                                    }
                                }
                                #endregion

                                string From = string.Empty;
                                string subject = string.Empty;
                                try { subject = Settings.Get(29961); }
                                catch { }
                                From = Settings.Get(29972) + subject + Settings.Get(30116);
                                try { if (msg.Date.ToString().Length > 0) From = From + Settings.Get(30147) + msg.Date.ToString() + Settings.Get(30168); }
                                catch { }
                                try { if (msg.From.ToString().Length > 0) From = From + Settings.Get(30189) + msg.From.ToString() + Settings.Get(30168); }
                                catch { }
                                try { if (msg.To.ToString().Length > 0) From = From + Settings.Get(30210) + msg.To.ToString() + Settings.Get(30168); }
                                catch { }
                                try { if (msg.CC.Count > 0) From = From + Settings.Get(30227) + msg.CC.ToString() + Settings.Get(30168); }
                                catch { }
                                try { if (msg.Bcc.Count > 0) From = From + Settings.Get(30244) + msg.Bcc.ToString() + Settings.Get(30168); }
                                catch { }
                                try { if (msg.Subject.ToString().Length > 0) From = From + Settings.Get(30263) + msg.Subject.ToString() + Settings.Get(30168); }
                                catch { }
                                try { if (strAttachments.Length > 0) From = From + Settings.Get(30290) + strAttachments.ToString() + Settings.Get(30168); }
                                catch { }
                                From = From + Settings.Get(29775);
                                From = From + Encoding.UTF8.GetString(byteHtml);
                                From = From + Settings.Get(30323);
                                msg.HtmlBody = From;
                                System.IO.File.WriteAllBytes(savePath1, Encoding.UTF8.GetBytes(From));

                                string rtfFileName = string.Empty;
                                string rtfFile = string.Empty;
                                rtfFileName = GetFileName(mapi_msg, msg, myint, strTreePath);
                                rtfFile = folderPath + Settings.Get(2353) + rtfFileName + Settings.Get(30434);
                                if (System.IO.File.Exists(rtfFile))
                                {
                                    rtfFile = string.Empty;
                                    rtfFile = folderPath + Settings.Get(2353) + rtfFileName + Settings.Get(3001) + myint.ToString() + Settings.Get(30434);
                                }
                                try
                                {
                                    using (System.IO.File.Create(rtfFile))
                                    {
                                        System.IO.File.Create(rtfFile).Close();
                                    }
                                }
                                catch { }
                                if (System.IO.File.Exists(rtfFile))
                                {
                                    System.IO.File.Delete(rtfFile);
                                }
                                else
                                {
                                    rtfFile = folderPath + Settings.Get(2353) + myint.ToString() + Settings.Get(30434);
                                }

                                int result = useOffice.ConvertFile(savePath1, rtfFile, SautinSoft.UseOffice.eDirection.HTML_to_RTF);
                                if (System.IO.File.Exists(savePath1)) System.IO.File.Delete(savePath1);
                                myitems++;
                            }
                            catch { }
                            #endregion
                        }
                        else if (iSavingType == 9)
                        {
                            #region
                            // Same EML save as the EML branch, without the indexSaveToFormat
                            // suffix. The file's last-write time is then set to the message date,
                            // so sorting files by date follows the mail date.
                            string emlFileName = string.Empty;
                            string emlFile = string.Empty;
                            emlFileName = GetFileName(mapi_msg, msg, myint, strTreePath);
                            emlFile = folderPath + Settings.Get(2353) + emlFileName + Settings.Get(30352);
                            if (System.IO.File.Exists(emlFile))
                            {
                                emlFile = string.Empty;
                                emlFile = folderPath + Settings.Get(2353) + emlFileName + Settings.Get(3001) + myint.ToString() + Settings.Get(30352);
                            }
                            try
                            {
                                using (System.IO.File.Create(emlFile))
                                {
                                    System.IO.File.Create(emlFile).Close();
                                }
                            }
                            catch { }
                            if (System.IO.File.Exists(emlFile))
                            {
                                System.IO.File.Delete(emlFile);
                            }
                            else
                            {
                                emlFile = folderPath + Settings.Get(2353) + myint.ToString() + Settings.Get(30352);
                            }

                            msg.Save(emlFile, SaveOptions.DefaultEml);
                            DateTime xt = msg.Date;
                            System.IO.File.SetLastWriteTime(emlFile, xt);
                            myitems++;
                            #endregion
                        }
                        else if (iSavingType == 10)
                        {
                            #region
                            // Domino output. The message is saved to the temporary folder as MSG
                            // and HTML, and the HTML file becomes the MIME content of a new
                            // document created in DBMail through the shared session Sess.
                            string path = strTempFolder;
                            string savePath = path + Settings.Get(30443) + myint.ToString() + Settings.Get(28632);
                            if (System.IO.File.Exists(savePath)) System.IO.File.Delete(savePath);
                            try
                            {
                                msg.BodyEncoding = Encoding.UTF8;
                            }
                            catch { }
                            msg.Save(savePath, SaveOptions.DefaultMsgUnicode);

                            try
                            {
                                string file1 = path + Settings.Get(30443) + myint.ToString() + Settings.Get(29950);
                                msg.Save(file1, SaveOptions.DefaultHtml);

                                if (System.IO.File.Exists(file1))
                                {
                                    string From = string.Empty;
                                    try { From = msg.From.ToString(); }
                                    catch { }
                                    string subject = string.Empty;
                                    try { subject = msg.Subject.ToString(); }
                                    catch { }

                                    // The root MIME entity gets subject, To and From headers from
                                    // msg. An item named Settings.Get(30450) is set on the
                                    // document, and the HTML file is streamed in as the entity
                                    // content with the Settings.Get(30541) type.
                                    try
                                    {
                                        #region
                                        Domino.NotesStream rtfStream = Sess.CreateStream();
                                        Domino.NotesDocument EmailDoc = DBMail.CreateDocument();
                                        EmailDoc.ReplaceItemValue(Settings.Get(30450), Settings.Get(30459));

                                        Domino.NotesMIMEEntity rootEntity = EmailDoc.CreateMIMEEntity(Settings.Get(30474));
                                        bool subjectSet = rootEntity.CreateHeader(Settings.Get(30483)).SetHeaderVal(subject);
                                        Domino.NotesMIMEHeader toHeader = rootEntity.CreateHeader(Settings.Get(30498));
                                        bool toSet = toHeader.SetHeaderVal(msg.To.ToString());
                                        bool fromSet = rootEntity.CreateHeader(Settings.Get(30511)).SetHeaderVal(From);

                                        // The date is stored as a document item under
                                        // Settings.Get(30520) rather than as a MIME header.
                                        EmailDoc.ReplaceItemValue(Settings.Get(30520), msg.Date);

                                        rtfStream.Open(file1, "");
                                        rootEntity.SetContentFromBytes(rtfStream, Settings.Get(30541), default(Domino.MIME_ENCODING));

                                        Sess.ConvertMime = true;

                                        Domino.NotesRichTextItem rtfRequest = EmailDoc.CreateRichTextItem(Settings.Get(30588));
                                        // Attachments go into a rich text item rather than the
                                        // MIME entity. Each is saved to the temporary folder under
                                        // its name with Settings.Get(26626) removed and directory
                                        // parts stripped, embedded, then deleted.
                                        foreach (Aspose.Email.Attachment attachment in msg.Attachments)
                                        {
                                            try
                                            {
                                                attachment.Save(path + AttachmentFileName(attachment.Name.Replace(Settings.Get(26626), "")));
                                                rtfRequest.EmbedObject(Domino.EMBED_TYPE.EMBED_ATTACHMENT, "", path + AttachmentFileName(attachment.Name.Replace(Settings.Get(26626), "")), Settings.Get(30588));
                                                System.IO.File.Delete(path + AttachmentFileName(attachment.Name.Replace(Settings.Get(26626), "")));
                                            }
                                            catch { }
                                        }

                                        bool ms = EmailDoc.Save(true, true, false);
                                        // The document is saved and then filed into
                                        // strCurrentFolder. myitems counts it only when none of
                                        // these calls threw.
                                        EmailDoc.PutInFolder(strCurrentFolder, true);

                                        rtfStream.Close();
                                        myitems++;
                                        #endregion
                                    }
                                    catch { }

                                    // Both temporary files are removed whether or not the Domino
                                    // steps succeeded, each in its own try.
                                    try
                                    {
                                        System.IO.File.Delete(file1);
                                    }
                                    catch { }
                                    try
                                    {
                                        System.IO.File.Delete(savePath);
                                    }
                                    catch { }
                                }
                            }
                            catch { }
                            #endregion
                        }
                        else if (iSavingType == 11)
                        {
                            #region
                            // Before the upload, a source file of 30 MB or more (1024*1024*30 =
                            // 31,457,280 bytes) moves each message's attachments out through
                            // SaveAttachments into folderPath and clears them from both msg and
                            // mapi_msg. The size tested is that of the whole source file, not of
                            // the message.
                            try
                            {
                                FileInfo ff = new FileInfo(strTreePath);
                                long filee_size = ff.Length;
                                if (filee_size >= (1024 * 1024 * 30))
                                {
                                    SaveAttachments(mapi_msg, msg.Subject, folderPath);
                                    msg.Attachments.Clear();
                                    mapi_msg.Attachments.Clear();
                                }
                            }
                            catch { }

                            try
                            {
                                // Client is the shared Exchange client and exchangeFolderInfo.Uri
                                // the target folder. The id returned by AppendMessage is used to
                                // set the read flag from myuseroption.
                                string status = Client.AppendMessage(exchangeFolderInfo.Uri, msg);
                                myitems++;
                                try
                                {
                                    // A failure to set the read flag does not undo the append; the
                                    // message stays counted.
                                    Client.SetReadFlag(status, myuseroption);
                                }
                                catch { }
                            }
                            catch (Exception ex)
                            {
                                #region
                                try
                                {
                                    bool error_occur_change_operation = false;
                                    // On failure the append is retried once. If the error text
                                    // contains Settings.Get(22020), or contains
                                    // Settings.Get(22099) while indexSaveToFormat is 22, the
                                    // connection is rebuilt through Connect, which can replace
                                    // exchangeFolderInfo by reference. Any other error waits three
                                    // seconds first. A second failure is dropped and the message
                                    // is not counted.
                                    if (ex.Message.IndexOf(Settings.Get(22020), 0) != -1 || ex.Message.IndexOf(Settings.Get(22099), 0) != -1 && indexSaveToFormat == 22)
                                    {
                                        error_occur_change_operation = true;
                                        Connect(iSavingType, srcClient, ref exchangeFolderInfo, user_id, passwords, strDomain, strMailbox, strServerVersion, strAuthType, strProxy, bImpersonate);
                                    }
                                    else
                                    {
                                        error_occur_change_operation = true;
                                        System.Threading.Thread.Sleep(3000);
                                    }

                                    if (error_occur_change_operation)
                                    {
                                        try
                                        {
                                            string status = Client.AppendMessage(exchangeFolderInfo.Uri, msg);
                                            myitems++;
                                            try
                                            {
                                                Client.SetReadFlag(status, myuseroption);
                                            }
                                            catch { }
                                        }
                                        catch (Exception) { }
                                    }
                                }
                                catch { }
                                #endregion
                            }
                            #endregion
                        }
                        else if (iSavingType == 12)
                        {
                            #region
                            // Writes through mboxWriter like the iSavingType 4 branch. This method
                            // creates the writer only for 4, so for 12 it has to exist before the
                            // loop runs; otherwise the call throws and the catch skips the
                            // message.
                            string strMessage = mboxWriter.WriteMessage(msg);
                            myitems++;
                            #endregion
                        }
                        else if (iSavingType == 16)
                        {
                            #region
                            // The message is first saved as EML in the temporary folder, so its
                            // byte size can be put into the final file name.
                            string savePath = strTempFolder;
                            savePath = savePath + myint.ToString() + Settings.Get(3001) + Settings.Get(30609);
                            if (System.IO.File.Exists(savePath)) System.IO.File.Delete(savePath);
                            msg.Save(savePath, SaveOptions.DefaultEml);

                            if (System.IO.File.Exists(savePath))
                            {
                                long size = new FileInfo(savePath).Length;
                                string folder_item = string.Empty;

                                // folder_item is the source file name without directory or
                                // extension. Example: C:\mail\Inbox.mbox gives Inbox.
                                int nIndexOf2 = strTreePath.LastIndexOf('\\');
                                if (nIndexOf2 != (-1))
                                {
                                    folder_item = strTreePath.Substring((nIndexOf2 + 1));
                                    nIndexOf2 = folder_item.ToString().LastIndexOf('.');
                                    if (nIndexOf2 != (-1)) folder_item = folder_item.ToString().Substring(0, (nIndexOf2));
                                }

                                string labelFolder = string.Empty;
                                string myFileResults = string.Empty;

                                labelFolder = GetFileName(mapi_msg, msg, myint, strTreePath);
                                // The final name joins myint, the GetFileName result and
                                // folder_item with Settings.Get(1414), then adds
                                // Settings.Get(30626), the size and Settings.Get(30633). Example:
                                // message 4 of 2048 bytes gives 4, joiner, name, joiner, Inbox,
                                // the 30626 text, 2048, the ending. If the creation test fails,
                                // the name keeps only myint and the size parts.
                                myFileResults = folderPath + Settings.Get(2353) + myint.ToString() + Settings.Get(1414) + labelFolder + Settings.Get(1414) + folder_item + Settings.Get(30626) + size.ToString() + Settings.Get(30633);
                                if (System.IO.File.Exists(myFileResults))
                                {
                                    myFileResults = string.Empty;
                                    myFileResults = folderPath + Settings.Get(2353) + myint.ToString() + Settings.Get(1414) + labelFolder + Settings.Get(1414) + folder_item + Settings.Get(30626) + size.ToString() + Settings.Get(30633);
                                }
                                try
                                {
                                    using (System.IO.File.Create(myFileResults))
                                    {
                                        System.IO.File.Create(myFileResults).Close();
                                    }
                                }
                                catch { }
                                if (System.IO.File.Exists(myFileResults))
                                {
                                    System.IO.File.Delete(myFileResults);
                                }
                                else
                                {
                                    myFileResults = folderPath + Settings.Get(2353) + myint.ToString() + Settings.Get(30626) + size.ToString() + Settings.Get(30633);
                                }
                                // The copy overwrites an existing target, then the temporary EML
                                // is deleted.
                                System.IO.File.Copy(savePath, myFileResults, true);
                                System.IO.File.Delete(savePath);
                                myitems++;
                            }
                            #endregion
                        }
                        else if (iSavingType == 19)
                        {
                            #region
                            string savePath = string.Empty;
                            try
                            {
                                string file1 = string.Empty;
                                // One file in folderPath collects a row per message. When it does
                                // not exist it is started with the fixed Settings.Get(30668) text;
                                // each message then appends Settings.Get(29775) followed by the
                                // row from GetCsvRow(mapi_msg).
                                file1 = folderPath + Settings.Get(2353) + Settings.Get(30642) + Settings.Get(30659);
                                if (!System.IO.File.Exists(file1))
                                {
                                    string htmlString = Settings.Get(30668);
                                    // WriteAllText with Encoding.UTF8 puts a byte order mark at
                                    // the start of the new file; the appends that follow add text
                                    // without one.
                                    System.IO.File.WriteAllText(file1, htmlString, Encoding.UTF8);
                                }
                                savePath = string.Empty;
                                savePath = GetCsvRow(mapi_msg);
                                System.IO.File.AppendAllText(file1, Settings.Get(29775));
                                System.IO.File.AppendAllText(file1, savePath);
                                myitems++;
                            }
                            catch { }
                            #endregion
                        }
                        else if (iSavingType == 20)
                        {
                            #region
                            // DOCX output. The message is written as EML and loaded back as mimsg,
                            // and mimsg rather than msg supplies the HTML, the attachments and the
                            // header rows. The remaining steps follow the DOC branch, converting
                            // with HTML_to_DOCX into a Settings.Get(30755) file.
                            string savePath1 = folderPath + Settings.Get(29941) + myint.ToString() + Settings.Get(30352);
                            msg.Save(savePath1, SaveOptions.DefaultEml);
                            try
                            {
                                MailMessage mimsg = MailMessage.Load(savePath1);

                                string htmlfile = folderPath + Settings.Get(29941) + myint.ToString() + Settings.Get(29950);
                                mimsg.Save(htmlfile, SaveOptions.DefaultHtml);
                                if (System.IO.File.Exists(savePath1)) System.IO.File.Delete(savePath1);

                                byte[] byteHtml = System.IO.File.ReadAllBytes(htmlfile);
                                MapiMessage mapimsg = MapiMessage.FromMailMessage(mimsg);
                                string strAttachments = string.Empty;
                                foreach (MapiAttachment attachment in mapimsg.Attachments)
                                {
                                    string File_Name = string.Empty;
                                    if (attachment.LongFileName != null) File_Name = attachment.LongFileName;
                                    else if (attachment.DisplayName != null) File_Name = attachment.DisplayName;
                                    else if (attachment.FileName != null) File_Name = attachment.FileName;
                                    File_Name = AttachmentFileName(File_Name);

                                    string dirPath = folderPath + Settings.Get(30393);
                                    if (!Directory.Exists(dirPath)) Directory.CreateDirectory(dirPath);

                                    string AttPath = dirPath + Settings.Get(2353) + File_Name;
                                    if (System.IO.File.Exists(AttPath))
                                    {
                                        string saveFileName = myint.ToString() + Settings.Get(3001) + File_Name;
                                        File_Name = saveFileName;
                                        AttPath = dirPath + Settings.Get(2353) + File_Name;
                                    }
                                    attachment.Save(AttPath);

                                    if (File_Name.Length > 0)
                                    {
                                        strAttachments = strAttachments + File_Name;
                                        strAttachments = strAttachments + Settings.Get(24701);
                                    }
                                }

                                string From = string.Empty;
                                string subject = string.Empty;
                                try { subject = Settings.Get(29961); }
                                catch { }
                                From = Settings.Get(29972) + subject + Settings.Get(30116);
                                try { if (mimsg.Date.ToString().Length > 0) From = From + Settings.Get(30147) + mimsg.Date.ToString() + Settings.Get(30168); }
                                catch { }
                                try { if (mimsg.From.ToString().Length > 0) From = From + Settings.Get(30189) + mimsg.From.ToString() + Settings.Get(30168); }
                                catch { }
                                try { if (mimsg.To.ToString().Length > 0) From = From + Settings.Get(30210) + mimsg.To.ToString() + Settings.Get(30168); }
                                catch { }
                                try { if (mimsg.CC.Count > 0) From = From + Settings.Get(30227) + mimsg.CC.ToString() + Settings.Get(30168); }
                                catch { }
                                try { if (mimsg.Bcc.Count > 0) From = From + Settings.Get(30244) + mimsg.Bcc.ToString() + Settings.Get(30168); }
                                catch { }
                                try { if (mimsg.Subject.ToString().Length > 0) From = From + Settings.Get(30263) + mimsg.Subject.ToString() + Settings.Get(30168); }
                                catch { }
                                try { if (strAttachments.Length > 0) From = From + Settings.Get(30290) + strAttachments.ToString() + Settings.Get(30168); }
                                catch { }
                                From = From + Settings.Get(29775);
                                From = From + Encoding.UTF8.GetString(byteHtml);
                                From = From + Settings.Get(30323);
                                mimsg.HtmlBody = From;
                                System.IO.File.WriteAllBytes(htmlfile, Encoding.UTF8.GetBytes(From));

                                string docxFileName = string.Empty;
                                string docxFile = string.Empty;
                                docxFileName = GetFileName(mapi_msg, mimsg, myint, strTreePath);
                                docxFile = folderPath + Settings.Get(2353) + docxFileName + Settings.Get(30755);
                                if (System.IO.File.Exists(docxFile))
                                {
                                    docxFile = string.Empty;
                                    docxFile = folderPath + Settings.Get(2353) + docxFileName + Settings.Get(3001) + myint.ToString() + Settings.Get(30755);
                                }
                                try
                                {
                                    using (System.IO.File.Create(docxFile))
                                    {
                                        System.IO.File.Create(docxFile).Close();
                                    }
                                }
                                catch { }
                                if (System.IO.File.Exists(docxFile))
                                {
                                    System.IO.File.Delete(docxFile);
                                }
                                else
                                {
                                    docxFile = folderPath + Settings.Get(2353) + myint.ToString() + Settings.Get(30755);
                                }

                                int result = useOffice.ConvertFile(htmlfile, docxFile, SautinSoft.UseOffice.eDirection.HTML_to_DOCX);
                                if (System.IO.File.Exists(htmlfile)) System.IO.File.Delete(htmlfile);
                                myitems++;
                            }
                            catch { }
                            #endregion
                        }
                        else if (iSavingType == 21)
                        {
                            #region
                            // Chilkat IMAP upload. The message is written as EML to the temporary
                            // folder and appended only when that file is under 25 MB (1024*1024*25
                            // = 26,214,400 bytes). A larger message leaves chilkat_result false
                            // and goes straight to the prompt.
                            if (chkUseChilkatImap.Checked)
                            {
                                bool chilkat_result = false;
                                string savePath1 = string.Empty;
                                try
                                {
                                    savePath1 = strTempFolder;
                                    savePath1 = savePath1 + Settings.Get(30443) + myint.ToString() + Settings.Get(30352);
                                    msg.Save(savePath1, SaveOptions.DefaultEml);
                                    FileInfo status = new FileInfo(savePath1);
                                    if (status.Length < 1024 * 1024 * 25) chilkat_result = true;
                                }
                                catch { }
                                // Repeats until the message is appended, skipped, or the user
                                // aborts. Abort sets m_bStop and breaks. Retry reconnects to
                                // sTargetHost and logs in again before the next attempt. Any other
                                // answer deletes the temporary EML and moves on to the next
                                // message.
                                while (true)
                                {
                                    bool telnum2 = chilkat_result;
                                    try
                                    {
                                        if (chilkat_result)
                                        {
                                            Chilkat.Email email = new Chilkat.Email();
                                            if (email.LoadEml(savePath1))
                                            {
                                                // When the EML loads, this result alone decides
                                                // between counting the message and prompting the
                                                // user.
                                                telnum2 = clientImapTargetChilkat.AppendMail(folderPath, email);
                                            }
                                        }
                                        if (telnum2)
                                        {
                                            myitems++;
                                            // The temporary EML is deleted right after a
                                            // successful append, before leaving the retry loop.
                                            System.IO.File.Delete(savePath1);
                                            break;
                                        }
                                    }
                                    catch { telnum2 = false; }
                                    if (!telnum2)
                                    {
                                        string strMessage = Settings.Get(30764);
                                        MessageBoxButtons buttons = MessageBoxButtons.AbortRetryIgnore;
                                        DialogResult result = MainWindow.TopMostMessageBox.Show(strMessage, m_MesgBoxCaption, buttons);
                                        if (result == DialogResult.Abort)
                                        {
                                            m_bStop = true;
                                            break;
                                        }
                                        if (result == DialogResult.Retry)
                                        {
                                            try
                                            {
                                                bool success = clientImapTargetChilkat.Disconnect();
                                            }
                                            catch { }
                                            try
                                            {
                                                bool success = clientImapTargetChilkat.Connect(sTargetHost);
                                                bool loginOk = true;
                                                if (success)
                                                {
                                                    loginOk = clientImapTargetChilkat.Login(sUsername, sPassword);
                                                }
                                            }
                                            catch { }
                                        }
                                        else
                                        {
                                            System.IO.File.Delete(savePath1);
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Upload through the Aspose ImapClient. The EML is written only to
                                // measure the message and is deleted at once. A message of 25 MB
                                // or more is skipped without a prompt, because the loop breaks
                                // without appending.
                                bool chilkat_result = false;
                                try
                                {
                                    string savePath1 = strTempFolder;
                                    savePath1 = savePath1 + Settings.Get(30443) + myint.ToString() + Settings.Get(30352);
                                    msg.Save(savePath1, SaveOptions.DefaultEml);
                                    FileInfo status = new FileInfo(savePath1);
                                    if (status.Length < 1024 * 1024 * 25) chilkat_result = true;
                                    System.IO.File.Delete(savePath1);
                                }
                                catch { }
                                while (true)
                                {
                                    try
                                    {
                                        if (chilkat_result)
                                        {
                                            // Sends msg to folderPath, the mailbox name built in
                                            // the folder-creation region before the loop.
                                            string status = clientImapTarget.AppendMessage(folderPath, msg);
                                            myitems++;
                                        }
                                        break;
                                    }
                                    catch (Exception)
                                    {
                                        string strMessage = Settings.Get(30764);
                                        MessageBoxButtons buttons = MessageBoxButtons.AbortRetryIgnore;
                                        DialogResult result = MainWindow.TopMostMessageBox.Show(strMessage, m_MesgBoxCaption, buttons);
                                        if (result == DialogResult.Abort)
                                        {
                                            m_bStop = true;
                                            break;
                                        }
                                        // Retry disposes the client and builds a new one from
                                        // sTargetHost, iTargetPort, sUsername and sPassword with
                                        // SecurityOptions.Auto, then selects folderPath. The
                                        // parameter refers to the new client for the rest of this
                                        // call, and each step's failure is ignored before the next
                                        // attempt.
                                        if (result == DialogResult.Retry)
                                        {
                                            try
                                            {
                                                clientImapTarget.Dispose();
                                            }
                                            catch { }
                                            try
                                            {
                                                clientImapTarget = new ImapClient(sTargetHost, iTargetPort, sUsername, sPassword);
                                                clientImapTarget.SecurityOptions = SecurityOptions.Auto;
                                            }
                                            catch { }
                                            try
                                            {
                                                clientImapTarget.SelectFolder(folderPath);
                                            }
                                            catch { }
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                            #endregion
                        }
                        else if (iSavingType == 22)
                        {
                            #region
                            // The numbered output path in folderPath is built from
                            // Settings.Get(30889), myint and Settings.Get(30914). FillEmlTemplate
                            // receives msg, mapi_msg, that path and folderPath.
                            string savePath1 = folderPath + Settings.Get(2353) + Settings.Get(30889) + myint.ToString() + Settings.Get(30914);
                            FillEmlTemplate(msg, mapi_msg, savePath1, folderPath);
                            myitems++;
                            #endregion
                        }
                        else if (iSavingType == (int)FolderType.ROOT)
                        {
                            #region
                            // Same Exchange append as the iSavingType 11 branch, but without the
                            // large-file attachment handling and without the retry. A failure is
                            // swallowed by the loop's catch, and the message is not counted.
                            string status = Client.AppendMessage(exchangeFolderInfo.Uri, msg);
                            try
                            {
                                Client.SetReadFlag(status, myuseroption);
                            }
                            catch { }
                            myitems++;
                            #endregion
                        }
                    }
                    catch { }

                    #region Next message
                    // For mailbox paths the next message comes either from another byte-scan
                    // slice, when flag is set, or from mreader. Otherwise msg becomes null and the
                    // loop ends.
                    if (aspose == true)
                    {
                        if (flag == true)
                        {
                            // flag is cleared first so it stays false if no further slice is
                            // found. It is set again below only when a slice yields a message.
                            flag = false;
                            #region
                            try
                            {
                                // The previous slice's temporary file is closed and deleted before
                                // the next slice is written, so at most one slice file exists at a
                                // time.
                                if (fs != null)
                                {
                                    fs.Close();
                                    System.IO.File.Delete(tempPath);
                                }
                                // The slice reader and msg are disposed and msg is nulled. If no
                                // further slice yields a message, the while condition then ends
                                // the loop.
                                mreader.Dispose();
                                mreader = null;
                                msg.Dispose();
                                msg = null;
                            }
                            catch { }
                            #endregion

                            start_Pos = -1;
                            end_Pos = -1;
                            found1 = false;
                            found2 = false;

                            #region
                            // The stream is repositioned at position, the previous end marker, so
                            // the scan does not depend on where CopytoFile left the shared stream
                            // and reader.
                            long seek = gs.Seek(position, SeekOrigin.Begin);
                            while (position < fs_length)
                            {
                                byte[] cc = new byte[4096];
                                int cc_length = 4096;
                                try
                                {
                                    if ((position + 4096) < fs_length)
                                    {
                                        int gh = binaryReader.Read(cc, 0, 4096);
                                        cc_length = 4096;
                                    }
                                    else
                                    {
                                        int gh = binaryReader.Read(cc, 0, (int)(fs_length - position));
                                        cc_length = (int)(fs_length - position);
                                    }

                                    // Because position is the previous end marker, the first match
                                    // is at j = 0 and becomes start_Pos, and the following marker
                                    // becomes end_Pos. Example: markers at 5000 and 9000 give the
                                    // slice 5000 to 9000.
                                    for (int j = 0; j < cc_length; j++)
                                    {
                                        if (cc[j] == '!' && cc[j + 1] == '\t' && cc[j + 2] == 'p' && cc[j + 3] == ((char)25))
                                        {
                                            if (found1 == false) { start_Pos = position + j; found1 = true; }
                                            else { if (found2 == false) { end_Pos = position + j; found2 = true; } break; }
                                        }
                                    }
                                }
                                catch { }

                                if (found2 == true) break;
                                position = position + cc_length;
                            }
                            #endregion

                            if (start_Pos != -1)
                            {
                                // The last message has no closing marker, so its slice runs to the
                                // end of the file.
                                if (end_Pos == -1) end_Pos = fs_length;
                                // If the slice cannot be written or parsed, msg stays null from
                                // the cleanup above, and the loop ends at that slice.
                                try
                                {
                                    position = end_Pos;
                                    // The temporary name now ends with the current myint, so
                                    // successive slices are written under different names.
                                    tempPath = strTempFolder;
                                    tempPath = tempPath + Settings.Get(28552) + myint.ToString();

                                    List<string> myAttachments = new List<string>();
                                    List<string> myAttachments_Filenames = new List<string>();
                                    bool write_success = CopytoFile(gs, binaryReader, start_Pos, end_Pos, tempPath, strTreePath, ref myAttachments, ref myAttachments_Filenames, ref myuseroption);

                                    if (write_success && System.IO.File.Exists(tempPath))
                                    {
                                        // Same parse order as the first slice: the one-message
                                        // mailbox reader first, then MailMessage.Load on the same
                                        // file, followed by the same attachment merge.
                                        fs = new FileStream(tempPath, FileMode.Open, FileAccess.Read);
                                        mreader = new MboxrdStorageReader(fs, new MboxLoadOptions());
                                        msg = mreader.ReadNextMessage();
                                        if (msg == null)
                                            msg = MailMessage.Load(tempPath);

                                        if (msg != null)
                                        {
                                            flag = true;
                                            for (int y = 0; y < myAttachments.Count; y++)
                                            {
                                                try
                                                {
                                                    if (System.IO.File.Exists(myAttachments[y]))
                                                    {
                                                        Aspose.Email.Attachment attach1 = new Aspose.Email.Attachment(myAttachments[y]);
                                                        msg.Attachments.Add(attach1);
                                                    }
                                                    else
                                                    {
                                                        for (int x = 0; x < msg.Attachments.Count; x++)
                                                        {
                                                            Aspose.Email.Attachment attach = msg.Attachments[x];
                                                            if (attach.Name == myAttachments_Filenames[y] || msg.Attachments.Count == 1)
                                                                msg.Attachments.Remove(attach);
                                                        }
                                                    }
                                                }
                                                catch { }
                                            }
                                        }
                                    }
                                }
                                catch { }
                            }
                            else
                            {
                                // No further marker means the file is exhausted, so msg becomes
                                // null and the loop ends.
                                msg = null;
                            }
                        }
                        else
                        {
                            try
                            {
                                // If the first read throws, the reader is tried once more. A
                                // second exception leaves the method through the method-wide
                                // handler, which shows its text.
                                msg = mreader.ReadNextMessage();
                            }
                            catch
                            {
                                msg = mreader.ReadNextMessage();
                            }
                        }
                    }
                    else
                    {
                        msg = null;
                    }
                    #endregion
                }
                #endregion

                #region Dispose
                try
                {
                    // Releases the reader still open after the loop, together with fStream. Errors
                    // while closing are ignored.
                    if (mreader != null)
                    {
                        mreader.Dispose();
                        fStream.Close();
                    }
                }
                catch { }
                try
                {
                    if (binaryReader != null)
                    {
                        // Closing the BinaryReader also closes gs, ending the raw read used by the
                        // byte scan.
                        binaryReader.Close();
                        binaryReader = null;
                    }
                }
                catch { }
                #endregion
            }
            catch (Exception ex) { MainWindow.TopMostMessageBox.Show(ex.Message, m_MesgBoxCaption); }
        }
        #endregion

        /// <summary>
        /// Returns the part of name after its last backslash, slash or colon, so the result
        /// contains none of these characters. Null and empty names are returned unchanged.
        /// Examples: C:\tmp\a.pdf gives a.pdf, x/y.txt gives y.txt, and report.doc stays
        /// report.doc.
        /// </summary>
        private static string AttachmentFileName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return name;
            // LastIndexOfAny returns -1 when none of the characters occur, which keeps the whole
            // name. A name that ends in a separator, such as dir/, gives an empty string.
            int separator = name.LastIndexOfAny(new char[] { '\\', '/', ':' });
            return separator >= 0 ? name.Substring(separator + 1) : name;
        }
    }
}
