/*
 * Turns an exported CSV into a block-structured import file, appends lines to a log, cuts one
 * mailbox record out to a temporary file while collecting its attachment paths, and rebuilds the
 * Exchange Web Services client. PrepareCSVForImport first reads only the CSV header to fill the
 * dgMapping grid, then rereads the whole file and writes BEGIN/VERSION/field/END lines, taking
 * values through GetColumnData as directed by g_strMappingFields. Both passes store their table in
 * the shared g_dtOleExcelData, which is disposed and replaced before each read. CopytoFile reports
 * the read flag through isMailread and adds to the two attachment lists in step. SetupClient
 * replaces Client and destMailboxInfo using a freshly refreshed OAuth token.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Aspose.Email.Clients.Exchange;

using Microsoft.Identity.Client;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Exceptions;
using Aspose.Email;
using Aspose.Email.Tools.Conversion;

namespace MBOXConverterWizard
{
	public partial class MainWindow : Form
	{
		/// <summary>
		/// Returns false when either pass cannot read the file, when the header pass yields no row,
		/// when any exception escapes, or when the first data row produces no output lines; returns
		/// true only after the new file has been written.
		/// </summary>
		private bool PrepareCSVForImport(string strCSVNSFFilePath, string strNewCSVFile)
		{
			try
			{
				// The shared table may still hold data from an earlier call, so it is released
				// before being overwritten.
				if (g_dtOleExcelData != null)
				{
					g_dtOleExcelData.Dispose();
					g_dtOleExcelData = null;
				}

				UpdateDetails("Action" + Constant.DialogOK, false);

				// Header-only read: ReadCSVFile stores the header line itself as row 0, so this
				// table holds at most one row, and zero rows means the first line was blank.
				g_dtOleExcelData = ReadCSVFile(strCSVNSFFilePath, false, true);
				if (g_dtOleExcelData == null)
				{
					return false;
				}
				if (g_dtOleExcelData.Rows.Count == 0)
				{
					return false;
				}

				if (g_dtOleExcelData.Columns.Count > 0)
				{
					if (g_dtOleExcelData.Columns[0].ColumnName == Constant.CR_HEADER)
					{
						g_strLastProgress = Constant.CheckedFileWithCRinHeader;
						AddProgress();
					}
				}
				//Start adding columns to the mapping datagridview
				
				dgMapping.Rows.Clear();
				// One grid row per CSV column, in column order, holding the raw name, the guessed
				// canonical name (empty when find_value_from_table finds none) and the source-type
				// marker.
				for (int a = 0; a < g_dtOleExcelData.Columns.Count; a++)
				{
					string strOriginalColName = find_value_from_table(g_dtOleExcelData.Columns[a].ColumnName);

					int iIdx = dgMapping.Rows.Add();
					dgMapping.Rows[a].Cells[0].Value = g_dtOleExcelData.Columns[a].ColumnName;
					dgMapping.Rows[a].Cells[1].Value = strOriginalColName;
					dgMapping.Rows[a].Cells[2].Value = Constant.SOURCE_TEXT;

					//Try to better guess which column names should be mapped to specific "SMTP" column names
					if (strOriginalColName == "" && g_dtOleExcelData.Rows.Count > 0 && a > 1)
					{
						try
						{
							DataRow dr = g_dtOleExcelData.Rows[a - 1];
							string strHeaderCol = dr[a - 1].ToString();

							// Checks n from 1 to 9; later assignments win, so if the text matched
							// several constants the last test decides.
							for (int b = 1; b < 10; b++)
							{
								if (g_dtOleExcelData.Columns[a].ColumnName == "Recipient(" + b.ToString() + ")-Name" && g_dtOleExcelData.Columns[a - 1].ColumnName == "Recipient(" + b.ToString() + ")-Attribute")
								{
									if (string.Equals(strHeaderCol, Constant.Msgblbcc, StringComparison.CurrentCultureIgnoreCase))
									{
										dgMapping.Rows[a].Cells[1].Value = Constant.Msgblbcc;
									}
									if (string.Equals(strHeaderCol, Constant.Msgcclist, StringComparison.CurrentCultureIgnoreCase))
									{
										dgMapping.Rows[a].Cells[1].Value = Constant.Msgcc;
									}
									if (string.Equals(strHeaderCol, Constant.tortrified, StringComparison.CurrentCultureIgnoreCase))
									{
										dgMapping.Rows[a].Cells[1].Value = Constant.Msgsendto;
									}
									if (string.Equals(strHeaderCol, Constant.Msgrecipient, StringComparison.CurrentCultureIgnoreCase))
									{
										dgMapping.Rows[a].Cells[1].Value = Constant.Msgrecipient;
									}
									if (string.Equals(strHeaderCol, Constant.Msgsubject, StringComparison.CurrentCultureIgnoreCase))
									{
										dgMapping.Rows[a].Cells[1].Value = Constant.Msgsubject;
									}
								}
							}
							for (int c = 1; c < 10; c++)
							{
								if (g_dtOleExcelData.Columns[a].ColumnName == "Attachment(" + c.ToString() + ")-Name" && g_dtOleExcelData.Columns[a - 1].ColumnName == "Attachment(" + c.ToString() + ")-Attribute")
								{
									if (string.Equals(strHeaderCol, Constant.Msgarchived, StringComparison.CurrentCultureIgnoreCase))
									{
										dgMapping.Rows[a].Cells[1].Value = Constant.FILES_ALLINONE;
									}
									else if (c == 1)
									{
										dgMapping.Rows[a].Cells[1].Value = Constant.FILES;
									}
								}
							}
						}
						catch
						{
						}
					}
				}
			}
			catch
			{
				return false;
			}

			// Second pass: the whole file is read again without the junk check, and row 0 is again
			// the header.
			try
			{
				if (g_dtOleExcelData != null)
				{
					g_dtOleExcelData.Dispose();
					g_dtOleExcelData = null;
				}

				//Start Processing the CSV/NSF before importing

				g_dtOleExcelData = ReadCSVFile(strCSVNSFFilePath, false, false);
				if (g_dtOleExcelData != null)
				{
					List<string> strCSVLine = new List<string>();

					// Starts at 1 so the header row is skipped; with rows 0 to 30 read, rows 1 to
					// 30 are processed, or only rows 1 to 25 in a test migration.
					int iRowCnt = 1;
					while (iRowCnt < g_dtOleExcelData.Rows.Count)
					{
						string strProgress = "Processing csv, row " + Convert.ToString(iRowCnt) + " of " + Convert.ToString(g_dtOleExcelData.Rows.Count) + "...";
						UpdateDetails(strProgress, false);

						if (g_boolTestMigration && iRowCnt > 25)
						{
							break;
						}

						// Every record opens with these two lines; strCSVLine gathers all records
						// and is written out only after the loop.
						strCSVLine.Add(Constant.BEGIN);
						strCSVLine.Add(Constant.VERSION);

						string strEML_FILENAME = string.Empty;
						string strAttachmentList_Path = string.Empty;
						string strAttachmentList_Filename = string.Empty;
						int iMap = 0;
						// Each g_strMappingFields row holds a kind in column 0, a source column
						// name in column 1 and an output prefix in column 2; the rows are read in
						// order because a KEYWORDS row opens a group that the following KEYWORD
						// rows fill.
						while (iMap < g_strMappingFields.GetLength(0))
						{
							// An open keyword group is written out as soon as a non-KEYWORD row
							// arrives, but only if its text is not empty once semicolons are
							// removed; otherwise it is kept and may be discarded when the next
							// KEYWORDS row resets it.
							if ((g_strMappingFields[iMap, 0] != Constant.KEYWORD) && (strEML_FILENAME != string.Empty) && (strAttachmentList_Filename.Replace(";", string.Empty).Trim() != string.Empty))
							{
								strCSVLine.Add(strEML_FILENAME + strAttachmentList_Filename);
								strEML_FILENAME = string.Empty;
								strAttachmentList_Filename = string.Empty;
							}

							if (g_strMappingFields[iMap, 0] == Constant.FIELD && g_strMappingFields[iMap, 2] != string.Empty)
							{
								string dsColumnData = GetColumnData(g_dtOleExcelData.Rows[iRowCnt], g_strMappingFields[iMap, 1]);
								string strColumnCaption = string.Empty;
								if (dsColumnData != string.Empty)
								{
									dsColumnData = dsColumnData.Replace(Constant.NEW_LINE, " ").Trim();
									if (g_strMappingFields[iMap, 1] == Constant.FILES_ALLINONE)
									{
										strAttachmentList_Path = dsColumnData;
									}

									// A yes value in the attachments field and a no value in the
									// attachment-names field are both dropped, so that field
									// produces no line.
									if (g_strMappingFields[iMap, 2] == Constant.ATTACHMENTS && dsColumnData == Constant.YES)
									{
										dsColumnData = string.Empty;
									}

									if (g_strMappingFields[iMap, 2] == Constant.ATTACHMENTNAMES && dsColumnData == Constant.NO)
									{
										dsColumnData = string.Empty;
									}

									if (dsColumnData != string.Empty)
									{
										strCSVLine.Add(g_strMappingFields[iMap, 2] + dsColumnData);
									}
								}
								else if (g_strMappingFields[iMap, 1] == Constant.FILES_ALLINONE)
								{
									// If the all-in-one attachment column is empty, a caption is
									// built from the source columns of mapping rows 2 and 3 plus
									// the recipient column; it is written only when it is not
									// blank, and it also becomes the attachment path.
									dsColumnData = GetColumnData(g_dtOleExcelData.Rows[iRowCnt], g_strMappingFields[2, 1]);
									strColumnCaption = GetColumnData(g_dtOleExcelData.Rows[iRowCnt], g_strMappingFields[3, 1]) + " " + GetColumnData(g_dtOleExcelData.Rows[iRowCnt], Constant.Recipient) + " " + dsColumnData;
									strColumnCaption = strColumnCaption.Trim();
									if (strColumnCaption != string.Empty)
									{
										strColumnCaption = strColumnCaption.Replace(Constant.NEW_LINE, " ").Replace(Constant.RET_FEED, " ").Replace(Constant.RET_FEED, " ").Trim();
										strCSVLine.Add(g_strMappingFields[iMap, 2] + strColumnCaption);
										strAttachmentList_Path = strColumnCaption;
									}
								}
							}
							// A KEYWORDS row with a prefix starts a new group and discards any
							// text collected so far.
							if (g_strMappingFields[iMap, 0] == Constant.KEYWORDS && g_strMappingFields[iMap, 2] != string.Empty)
							{
								strEML_FILENAME = g_strMappingFields[iMap, 2];
								strAttachmentList_Filename = string.Empty;
							}

							// KEYWORD values are joined with NEW_LINE; an empty value still adds a
							// separator once the group already has text.
							if (g_strMappingFields[iMap, 0] == Constant.KEYWORD && strEML_FILENAME != string.Empty)
							{
								string strColumnCaption = GetColumnData(g_dtOleExcelData.Rows[iRowCnt], g_strMappingFields[iMap, 1]);
								if (strAttachmentList_Filename != string.Empty)
								{
									strAttachmentList_Filename += Constant.NEW_LINE;
								}
								strAttachmentList_Filename += strColumnCaption;
							}
							iMap++;
						}

						// Writes a group still open when the mapping rows run out, using the same
						// non-empty test as inside the loop.
						if (strEML_FILENAME != string.Empty && strAttachmentList_Filename.Replace(";", string.Empty).Trim() != string.Empty)
						{
							strCSVLine.Add(strEML_FILENAME + strAttachmentList_Filename);
							strEML_FILENAME = string.Empty;
							strAttachmentList_Filename = string.Empty;
						}
						// If the first data row leaves only BEGIN and VERSION in the list, nothing
						// mapped produced output, and the whole import is refused before any file
						// is written.
						if (iRowCnt != 1 || strCSVLine.Count != 2)
						{
							strCSVLine.Add(Constant.END);
							iRowCnt++;
						}
						else
						{
							return false;
						}
					}
					string strEnd = Constant.PROCESSINGCSVCOMPLETED;
					UpdateDetails(strEnd, false);

					//Export the rows preprocessed before inporting to the domino DB
					Encoding enc = Encoding.Default;

					string filePath2 = strNewCSVFile;
					// The target file is overwritten, not appended to, and uses the system's
					// default ANSI code page, the same encoding ReadCSVFile reads with.
					using (System.IO.StreamWriter file = new System.IO.StreamWriter(filePath2, false, enc))
					{
						foreach (string strLine in strCSVLine)
						{
							file.WriteLine(strLine);
						}
					}
					strCSVLine.Clear();
				}
				else
				{
					return false;
				}
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Appends one line to the log in the working directory, creating the file when it is
		/// missing; any I/O error is swallowed so logging never stops the caller.
		/// </summary>
		private void AddLog(string value)
		{
			try
			{
				System.IO.StreamWriter objStreamWriter;
				System.IO.FileStream objFileStream = null;
				string strFileNamePath = g_strWorkingDirectory + Constant.LogFileName;
				System.IO.FileInfo objFileInfo = new System.IO.FileInfo(strFileNamePath);

				if (!objFileInfo.Exists)
				{
					objFileStream = objFileInfo.Create();
				}
				else
				{
					objFileStream = new System.IO.FileStream(strFileNamePath, System.IO.FileMode.Append);
				}
				// Closing the writer also closes the underlying FileStream.
				objStreamWriter = new System.IO.StreamWriter(objFileStream);
				objStreamWriter.WriteLine(value);
				objStreamWriter.Close();
			}
			catch
			{
			}
		}

        /// <summary>
        /// Copies the bytes from iOffsetFound up to iLastOffsetFound into strTempMboxPath,
        /// rewriting attachment references on the way; returns false only if the outer read or
        /// write throws.
        /// </summary>
        public bool CopytoFile(System.IO.FileStream fsStream, System.IO.BinaryReader fpRead, long iOffsetFound, long iLastOffsetFound, string strTempMboxPath, string strSourcePath, ref List<string> strAttachments, ref List<string> strAttachmentsName, ref bool isMailread)
        {
            try
            {
                // Starts as the full span and shrinks if a padding offset is found below.
                long length = iLastOffsetFound - iOffsetFound;

                // Peeks at the first 50 bytes of the record; the status byte and the start of the
                // content are taken from fixed positions in this block.
                byte[] bytes = new byte[50];
                fsStream.Seek(iOffsetFound, System.IO.SeekOrigin.Begin);
                fpRead.Read(bytes, 0, 50);
                isMailread = true;
                string binString = string.Empty;
                try
                {
                    // Byte 20 is written as 8 binary digits, and index 6 is the second-lowest bit,
                    // mask 0x02; for byte 0x02 the string is 00000010, so the mail is reported as
                    // unread.
                    byte data = bytes[20];
                    binString = Convert.ToString(data, 2);
                    binString = binString.PadLeft(8, '0');
                    char chK = binString[6];

                    if (chK == '1')
                    {
                        isMailread = false;
                    }
                }
                catch (Exception)
                {
                }

                // The content starts at the first non-zero byte among positions 45 to 49; with
                // offsets 1000 and 1500 and byte 47 non-zero, reading starts at 1047 with length
                // 453. If all five bytes are zero, no shift is made.
                for (int i = 45; i < 50; i++)
                {
                    if (bytes[i] != 0)
                    {
                        length = iLastOffsetFound - iOffsetFound - i;
                        iOffsetFound = iOffsetFound + i;
                        break;
                    }
                }

                byte[] data1 = new byte[length];
                fsStream.Seek(iOffsetFound, System.IO.SeekOrigin.Begin);
                int i1 = fpRead.Read(data1, 0, (int)length);
                bool chkFlag = false;
                int tempInt = -1;
                try
                {
                    Encoding latin1 = Encoding.GetEncoding(28591); // one char per byte, so the bytes come back unchanged
                    string tempStr = latin1.GetString(data1);

                    try
                    {
                        // Only the first CID reference is replaced: the text from the marker
                        // through the next double quote, inclusive, is cut out and ATTACHMENTPATH
                        // is inserted in its place.
                        int startIndex = tempStr.IndexOf(Constant.CIDAttachments, 0);
                        if (startIndex != -1)
                        {
                            int endIndex = tempStr.IndexOf(Constant.DQUATES, startIndex);
                            if (endIndex != -1)
                            {
                                endIndex = endIndex + 1;
                                tempStr = tempStr.Remove(startIndex, endIndex - startIndex);
                                tempStr = tempStr.Insert(startIndex, Constant.ATTACHMENTPATH);
                                data1 = latin1.GetBytes(tempStr);
                            }
                        }
                    }
                    catch { }
                    string strChk = tempStr;
                    char chKG = Convert.ToChar(0);
                    char chKC = Convert.ToChar(32);
                    strChk = strChk.Replace(chKG, chKC); //For replacing NULL characters.
                    // NUL bytes are turned into spaces so the string searches below work; the
                    // modified text replaces data1 only when at least one marker is found.
                    if (strChk.IndexOf(Constant.StringFound, 0) != -1)
                    {
                        int offset = 0;
                        while (true)
                        {
                            int foundPos = strChk.IndexOf(Constant.StringFound, offset);
                            if (foundPos == -1)
                            {
                                break;
                            }
                            offset = foundPos + 1;
                            string strFoundMatch = string.Empty;
                            string strMatch = string.Empty;
                            char chK = Convert.ToChar(13);
                            // A match needs a space after the marker and a carriage return after
                            // that space; otherwise scanning stops, and matches already found are
                            // kept.
                            int startIndex = strChk.IndexOf(chKC, foundPos);
                            int endIndex = strChk.IndexOf(chK, startIndex + 1);
                            if (startIndex != -1 && endIndex != -1)
                            {
                                // The path starts 16 characters after the marker and runs up to
                                // the carriage return, then is decoded from its raw bytes as
                                // UTF-8.
                                strFoundMatch = strChk.Substring(foundPos + 16, endIndex - (foundPos + 16));
                                strFoundMatch = Encoding.UTF8.GetString(latin1.GetBytes(strFoundMatch));
                                string strfilename = strFoundMatch;
                                int idx = strfilename.LastIndexOf('\\');
                                strMatch = strFoundMatch;
                                if (idx != -1)
                                {
                                    strMatch = strMatch.Remove(0, idx + 1);
                                }
                                // When the stored path does not exist, an Attachments folder
                                // beside the source is tried instead; if that file is missing too,
                                // the original path is kept.
                                if (!System.IO.File.Exists(strFoundMatch))
                                {
                                    string strPath = strSourcePath;
                                    string strPathNew;

                                    string strRootDir = strSourceDirectory;
                                    if (!bIsSeparatedPerMbox)
                                    {
                                        // Cuts the source path at the first folder below the root;
                                        // with root C:\src and source C:\src\A\b.mbox, this gives
                                        // C:\src\A\Attachments\ followed by the file name.
                                        int iEndofSourceDirectory = strPath.IndexOf('\\', strRootDir.Length + 1);

                                        if (iEndofSourceDirectory == -1)
                                        {
                                            iEndofSourceDirectory = strPath.IndexOf('\\', strRootDir.Length);
                                        }

                                        if (iEndofSourceDirectory != -1)
                                        {
                                            strPath = strPath.Substring(0, iEndofSourceDirectory);
                                            strPathNew = strPath + "\\Attachments\\";
                                            strPathNew = strPathNew + strMatch;
                                            if (System.IO.File.Exists(strPathNew))
                                            {
                                                strFoundMatch = strPathNew;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // With one folder per mailbox, the Attachments folder sits
                                        // next to the source file itself.
                                        int iEndofSourceDirectory = strPath.LastIndexOf('\\');
                                        if (iEndofSourceDirectory != -1)
                                        {
                                            strPath = strPath.Substring(0, iEndofSourceDirectory);
                                            strPathNew = strPath + "\\Attachments\\";
                                            strPathNew = strPathNew + strMatch;
                                            if (System.IO.File.Exists(strPathNew))
                                            {
                                                strFoundMatch = strPathNew;
                                            }
                                        }
                                    }
                                }
                                // Every matched reference is added to both lists at the same
                                // position, whether or not a file was found.
                                chkFlag = true;
                                strAttachments.Add(strFoundMatch);
                                strAttachmentsName.Add(strMatch);
                            }
                            else
                            {
                                break;
                            }
                        }
                        tempStr = strChk;
                        data1 = latin1.GetBytes(tempStr);
                    }

                }
                catch (Exception)
                {
                }

                // Written even when the inner rewriting threw, in which case the last successful
                // form of data1 is used.
                System.IO.File.WriteAllBytes(strTempMboxPath, data1);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Gets a token silently for the first cached account, forcing a refresh; every exception
        /// is swallowed, so a failure can leave Client disposed and destMailboxInfo unchanged.
        /// </summary>
        private void SetupClient()
        {
            try
            {
                string[] SCOPES = { "https://outlook.office365.com/EWS.AccessAsUser.All" };
                // Result blocks the calling thread until the identity call completes.
                IEnumerable<IAccount> accounts = publicClientApp.GetAccountsAsync().Result;
                AuthenticationResult result = publicClientApp.AcquireTokenSilent(SCOPES, accounts.FirstOrDefault()).WithForceRefresh(true).ExecuteAsync().Result;
                string accessToken = result.AccessToken;

                // The old client is released first; errors, such as Client not yet being created,
                // are ignored.
                try
                {
                    Client.Dispose();
                }
                catch
                {
                }

                /*************************************
                 *   Use of Modern Authentication    *  
                 *************************************/

                networkCredential = new OAuthNetworkCredential(accessToken);

                if (networkCredential != null)
                    Client = EWSClient.GetEWSClient(strEwsServiceUri, this.networkCredential);
                else
                    Client = EWSClient.GetEWSClient(strEwsServiceUri, this.txtSettingOne.Text, this.txtSettingTwo.Text);

                // Folder paths given to this client use slashes as separators.
                Client.UseSlashAsFolderSeparator = true;
                destMailboxInfo = Client.GetMailboxInfo(this.txtSettingOne.Text);
            }
            catch
            {
            }
        }
    }
}
