/*
 * Drives the batch migration of the selected mailbox files, either into a folder tree on disk or
 * into folders on an IMAP server. Both migration methods walk srcMboxFiles in order and ask
 * CheckMboxFile for each entry's kind. They turn the entry's path below strSourceDirectory into a
 * destination path and hand it to ReadFolderStructure, which does the per-file work. They share
 * form state: m_bStop ends the loop early, strCurrentSourceName carries the current file name, and
 * UpdateUIValues refreshes the form when a run finishes or a bad file aborts it. CommaSplit
 * rebuilds comma-separated fields whose quoted values contain commas.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Aspose.Email;
using Aspose.Email.Storage.Mbox;
using System.Collections.Generic;
using System.Text;

using Aspose.Email.Clients;
using Aspose.Email.Clients.Imap;

// Domino API
using Domino;

namespace MBOXConverterWizard
{
	public partial class MainWindow : System.Windows.Forms.Form
	{
		/// <summary>
		/// Migrates to disk: for each source file it rebuilds the file's relative folder path under
		/// the destination folder, creating missing directories, then calls ReadFolderStructure
		/// with mode 22. An exception for one file is shown and the loop goes on with the next
		/// file; after the last file an exception log is written and the EXCEPTS folder is removed.
		/// </summary>
		private void DoMigration()
		{
			string msg;
			try
			{
				// Substring(rootPathLen + 1) below skips the root and its separator, so each entry
				// is expected to lie below strSourceDirectory.
				int rootPathLen =	this.strSourceDirectory.Length;
				int strTreeCount = srcMboxFiles.Count;

				for (int jCount = 0; jCount	< strTreeCount; jCount++)
				{
					try
					{
						// m_bStop may be set by the user or by CheckMboxFile when a file cannot be
						// opened; either way the remaining files are skipped and the closing
						// message reports termination.
						if (this.m_bStop)
						{
							break;
						}
						
						bool blnDirectory = false;

						// -1 means the file could not be opened, which ends the whole run; 1 makes
						// the entry's own name the last folder level below.
						int fileTypeRes = this.CheckMboxFile(srcMboxFiles[jCount].ToString());
						if (fileTypeRes == -1)
						{
							UpdateUIValues();
							return;
						}
						else if (fileTypeRes == 1)
						{
							blnDirectory = true;
						}

						string strFileName = string.Empty;
						int intSlash = srcMboxFiles[jCount].ToString().LastIndexOf('\\');
						if (intSlash != -1)	
						{
							strFileName = srcMboxFiles[jCount].ToString().Substring(intSlash + 1);
							strCurrentSourceName	= strFileName;
							intSlash = strFileName.ToString().LastIndexOf('.');
							if (intSlash!= -1) strFileName = strFileName.ToString().Substring(0,intSlash);
						}

						string strNewDir = string.Empty;
						string	strSourceDir = string.Empty;
						// The destination gets a top folder named after the last segment of the
						// source root, with a .pst ending dropped; e.g. root C:\in\box.pst and
						// destination D:\out give D:\out\box. A failure to create it is ignored.
						intSlash = this.strSourceDirectory.ToString().LastIndexOf('\\');
						if (intSlash != -1)	
						{
							strSourceDir = this.strSourceDirectory.ToString().Substring(intSlash + 1);
							if (strSourceDir.Length > 4)
							{
								string strExtension = strSourceDir.Substring(strSourceDir.Length - 4,4);
								if (strExtension == ".pst") strSourceDir = strSourceDir.Replace(".pst","");
							}

							strNewDir = strSourceDir;

							try
							{
								strNewDir = txtDestination.Text + "\\" + strNewDir;
								if (!Directory.Exists(strNewDir))
								{
									DirectoryInfo	diNewDir = Directory.CreateDirectory(strNewDir);
								}
							}
							catch{}
						}
						else
						{
							strNewDir = txtDestination.Text;
						}
					
						// Relative path of the entry below the root. A trailing 13-character
						// marker, compared case-insensitively, is cut off, and a .pst ending
						// causes every .pst in the path to be removed before the path is split
						// into folder names.
						string strMid = srcMboxFiles[jCount].ToString().Substring(rootPathLen + 1);
						
						if (strMid.Length > 4)
						{						
							if (strMid.Length > 13)
							{
								string strPaSt = strMid.Substring(strMid.Length - 13,13);
								if (strPaSt.ToLower() == "&patturlezza&") strMid = strMid.Substring(0,strMid.Length - 13);
							}
							string strSt = strMid.Substring(strMid.Length - 4,4);
							if (strSt == ".pst") strMid = strMid.Replace(".pst","");
						}

						intSlash = this.strSourceDirectory.ToString().LastIndexOf('\\');
						if (intSlash == -1) intSlash = srcMboxFiles[jCount].ToString().LastIndexOf('\\');

						if (intSlash != -1)	
						{
							// Walks the relative path one backslash-separated segment at a time,
							// appending each to strNewDir and creating it when missing. Example:
							// root C:\in, entry C:\in\Work\Inbox and destination D:\out give
							// D:\out\in\Work, and only when CheckMboxFile returned 1 is the last
							// segment added, giving D:\out\in\Work\Inbox.
							while(intSlash	!= -1)
							{
								intSlash = strMid.IndexOf('\\');
								if (intSlash != -1)
								{
									string st = strMid.Substring(0,intSlash);
									if (!Directory.Exists(strNewDir + "\\" + st))
									{
										strNewDir = strNewDir + "\\" + st;
										DirectoryInfo diTarget	= Directory.CreateDirectory(strNewDir);
									}
									else
										strNewDir = strNewDir + "\\" + st;
									strMid = strMid.Remove(0,intSlash + 1);
								}
								else
								{
									string	strSt = strMid;
									if (blnDirectory) 
									{
										if (!Directory.Exists(strNewDir + "\\"	+ strSt))
										{
											strNewDir = strNewDir +	"\\" + strSt;
											DirectoryInfo diTarget = Directory.CreateDirectory(strNewDir);
										}
										else if (blnDirectory)
										{
											strNewDir =	strNewDir + "\\" + strSt;
										}
									}
									break;
								}
							}
						}
					
						// The disk migration passes the entry index, mode 22 and the prepared
						// target directory, with no IMAP client.
						ReadFolderStructure(jCount,22,null,strNewDir,srcMboxFiles[jCount].ToString(),"",null,null, null);
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message);
					}

					// After the last entry the exception log is written under the destination,
					// with a name joining EXCEPTS, tab characters and the current date in y-M-d
					// form. GenExceptWriter(-2) is then called and the EXCEPTS folder is deleted
					// recursively; errors in either step are ignored.
					if (jCount ==	srcMboxFiles.Count - 1)
					{
						try
						{
							string	strMbName = strCurrentSourceName;
							int	indexOf	= strMbName.LastIndexOf(".pst");
							if (indexOf	!= -1)
							{
								strMbName =	strMbName.Remove(indexOf, strMbName.Length - indexOf);
							}
							string exceptDate = DateTime.Now.ToString("y-M-d");
							string exceptDescription = "EXCEPTS			" + exceptDate + "			";
							string exceptFile =	txtDestination.Text.ToString() + "\\" +	exceptDescription;
							GenerateErrLog("" +	txtDestination.Text.ToString() + "",exceptFile);
						}
						catch
						{}

						try
						{
							string purgePath = txtDestination.Text.ToString() + "\\" + "EXCEPTS";
							
							GenExceptWriter(-2);
							
							Directory.Delete(purgePath, true);
						}
						catch{}
					}
				}

				// The closing message depends on whether the loop was stopped; Explorer is then
				// opened on the destination when that folder exists.
				string	noMessage;
				if (this.m_bStop) noMessage = "Terminated by user.";
				else noMessage = "Process	completed \n";
				noMessage = noMessage +	"Check item at " + txtDestination.Text.Trim();
				string fPath = txtDestination.Text;
				
				UpdateUIValues();
				TopMostMessageBox.Show(noMessage, m_MesgBoxCaption);
				if (this.blnAccessDenied)
				{
					msg = "The Domino Server may not have granting access permission to the Domino Administrator.\n\nDo you want to try to grant access permission to the Domino Server?";
					DialogResult result	= TopMostMessageBox.Show(msg,	m_MesgBoxCaption);
				}
				if (Directory.Exists(fPath))
					System.Diagnostics.Process.Start("explorer.exe", @fPath);
			}
			catch (System.Exception ex)
			{	
				DialogResult res = MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Migrates to an IMAP server, through the Chilkat client when chkUseChilkatImap is checked
		/// and through Aspose's ImapClient otherwise. A connection failure shows a message chosen
		/// by indexSaveToFormat (13 or 24, 14, 25) and returns. Each source file is then mapped to
		/// a slash-separated folder below the destination name and passed to ReadFolderStructure
		/// with mode 21. Unlike the disk migration, an exception for any file closes the connection
		/// and ends the whole run.
		/// </summary>
		private void DoMigrationIMAP()
		{
			try
			{
                Chilkat.Imap imap = null;
                ImapClient Exchang = null;
                bool success = true;
                if (chkUseChilkatImap.Checked)
                {
                    try
                    {
                        imap = new Chilkat.Imap();

                        // Only an exception while creating or unlocking the component ends the run
                        // here, with an error message.
                        bool blnchilkatConnect = imap.UnlockComponent("CHILKAT_UNLOCK_CODE_PLACEHOLDER");
                    }
                    catch
                    {
                        MessageBoxButtons buttons = MessageBoxButtons.OK;
                        MessageBox.Show("Chilkat library cannot be initiliazed.", m_MesgBoxCaption, buttons, MessageBoxIcon.Error);
                        return;
                    }

                    // SSL is forced on, with port and host taken from form fields. Login is tried
                    // only after a successful Connect, so success stays true when Connect fails
                    // and blnconnIMAP alone reports that case.
                    imap.Ssl = true;

                    imap.Port = iTargetPort;
                    bool blnconnIMAP = imap.Connect(sTargetHost);
                    if (blnconnIMAP)
                    {
                        success = imap.Login(sUsername, sPassword);
                    }

                    if ((!blnconnIMAP) || (!success))
                    {
                        MessageBoxButtons buttons = MessageBoxButtons.OK;
                        // For code 14 the default browser is also opened on a help page after the
                        // warning.
                        if (indexSaveToFormat == 13 || indexSaveToFormat == 24)
                        {
                            DialogResult result = MessageBox.Show("Not able to connect to the Domino server, \nMigration aborted!", m_MesgBoxCaption, buttons, MessageBoxIcon.Warning);
                        }
                        else if (indexSaveToFormat == 14)
                        {
                            DialogResult result = MessageBox.Show("Not able to connect to the Google account, \n Migration aborted!", m_MesgBoxCaption, buttons, MessageBoxIcon.Warning);

                            string policyLink = "https://devsupport.aspose.com/email/how-to-enable-less-secure-apps-access-in-the-google-account-that-is-used-as-the-source-account";
                            System.Diagnostics.Process prc = System.Diagnostics.Process.Start(policyLink);
                        }
                        else if (indexSaveToFormat == 25)
                        {
                            DialogResult result = MessageBox.Show("Not able to connect to the Office 365 account, \n Migration aborted!", m_MesgBoxCaption, buttons, MessageBoxIcon.Warning);
                        }
                        UpdateUIValues();
                        return;
                    }
                    try
                    {
                        // Create folder as per the name entered
                        string mailbox = txtDestination.Text.ToString();
                        // The destination text becomes the root mailbox. If the server refuses it,
                        // the same name is retried under INBOX/, and on success the account name
                        // is updated and blnRootFolderPrefixed is set. An exception here leaves
                        // success at the Login result, so the run continues.
                        success = imap.CreateMailbox(mailbox);
                        if (!success)
                        {
                            mailbox = "INBOX/" + txtDestination.Text.ToString();
                            success = imap.CreateMailbox(mailbox);
                            if (success)
                            {
                                UpdateAccountName(mailbox);
                                this.blnRootFolderPrefixed = true;
                            }
                        }
                    }
                    catch
                    {}
                    if (!success)
                    {
                        MessageBoxButtons buttons = MessageBoxButtons.OK;
                        if (indexSaveToFormat == 13 || indexSaveToFormat == 24)
                            MessageBox.Show("Not able to connect to the Domino server, \nMigration aborted!", m_MesgBoxCaption, buttons, MessageBoxIcon.Warning);
                        else if (indexSaveToFormat == 14)
                        {
                            MessageBox.Show("Not able to connect to the Google account, \n Migration aborted!", m_MesgBoxCaption, buttons, MessageBoxIcon.Warning);
                            string policyLink = "https://devsupport.aspose.com/email/how-to-enable-less-secure-apps-access-in-the-google-account-that-is-used-as-the-source-account";
                            System.Diagnostics.Process prc = System.Diagnostics.Process.Start(policyLink);
                        }
                        else if (indexSaveToFormat == 25)
                        {
                            DialogResult result = MessageBox.Show("Not able to connect to the Office 365 account, \n Migration aborted!", m_MesgBoxCaption, buttons, MessageBoxIcon.Warning);
                        }
                        UpdateUIValues();
                        return;
                    }
                }
                else
                {
                    try
                    {
                        // The constructor takes host, port and credentials, and a failure to
                        // construct it is reported like a failed connection. Timeout is in
                        // milliseconds, so 400000 is 400 seconds.
                        Exchang = new ImapClient(sTargetHost, iTargetPort, sUsername, sPassword);
                        Exchang.Timeout = 400000;
                    }
                    catch
                    {
                        MessageBoxButtons buttons = MessageBoxButtons.OK;
                        if (indexSaveToFormat == 13 || indexSaveToFormat == 24)
                        {
                            //Display the message box to user.
                            DialogResult result = MessageBox.Show("Not able to connect to the Domino server, \nMigration aborted!", m_MesgBoxCaption, buttons, MessageBoxIcon.Warning);
                        }
                        else if (indexSaveToFormat == 14)
                        {
                            //Display the message box to user.
                            DialogResult result = MessageBox.Show("Not able to connect to the Google account, \n Migration aborted!", m_MesgBoxCaption, buttons, MessageBoxIcon.Warning);
                            string policyLink = "https://devsupport.aspose.com/email/how-to-enable-less-secure-apps-access-in-the-google-account-that-is-used-as-the-source-account";
                            System.Diagnostics.Process prc = System.Diagnostics.Process.Start(policyLink);
                        }
                        else if (indexSaveToFormat == 25)
                        {
                            //Display the message box to user.
                            DialogResult result = MessageBox.Show("Not able to connect to the Office 365 account, \n Migration aborted!", m_MesgBoxCaption, buttons, MessageBoxIcon.Warning);
                        }
                        UpdateUIValues();
                        return;
                    }
                }
				int rootPathLen =	this.strSourceDirectory.Length;
				int strTreeCount = srcMboxFiles.Count;
				
				for (int jCount = 0; jCount	< strTreeCount; jCount++)
				{
					try
					{
						if (this.m_bStop)
						{
							break;
						}
				
						bool blnDirectory = false;

						int fileTypeRes = this.CheckMboxFile(srcMboxFiles[jCount].ToString());
						// An unopenable file ends the run, so the open IMAP connection is closed
						// first.
						if (fileTypeRes == -1)
						{
							if (imap != null) imap.Disconnect();
							if (Exchang != null) Exchang.Dispose();
							UpdateUIValues();
							return;
						}
						else if (fileTypeRes == 1)
						{
							blnDirectory = true;
						}

						if (chkUseChilkatImap.Checked)
						{
							string newDir2 = string.Empty;;
						
							// Same relative-path cleanup as in DoMigration: a trailing
							// 13-character marker is cut off and a .pst ending removes every .pst
							// in the path.
							string	pathAfterSource = srcMboxFiles[jCount].ToString().Substring(rootPathLen + 1);
							
							if (pathAfterSource.Length > 4)
							{
								if (pathAfterSource.Length > 13)
								{
									string strPaSt = pathAfterSource.Substring(pathAfterSource.Length - 13,13);
									if (strPaSt.ToLower() == "&patturlezza&") pathAfterSource = pathAfterSource.Substring(0,pathAfterSource.Length - 13);
								}
								string strSt = pathAfterSource.Substring(pathAfterSource.Length - 4,4);
								if (strSt == ".pst") pathAfterSource = pathAfterSource.Replace(".pst","");
							}
							int intSlash = this.strSourceDirectory.ToString().LastIndexOf('\\');
							if (intSlash == -1) intSlash = srcMboxFiles[jCount].ToString().LastIndexOf('\\');

							if (intSlash != -1)	
							{
								int intMb = srcMboxFiles[jCount].ToString().LastIndexOf('\\');
								if (intMb != -1)
								{
									// File names over 40 characters keep only their last 40 and
									// get a pt_ prefix; e.g. a 45-character name loses its first 5
									// characters and becomes 43 characters long.
									string strMbName = srcMboxFiles[jCount].ToString().Substring(intMb+1);

									string strName = strMbName;
									if (strName.Length > 40)
									{
										strName = strName.Remove(0,strName.Length - 40);
										strName = "pt_" + strName;
									}									

									strCurrentSourceName = strName;
								}
								
								// &DOT& is turned into a backslash before splitting, so it adds a
								// nesting level to the IMAP folder path.
								pathAfterSource = pathAfterSource.Replace("&DOT&","\\");
							
								// Builds the IMAP folder path from backslash segments joined with
								// /. Example: destination Archive and relative path
								// Work&DOT&Projects\Inbox give Work/Projects/. Inbox is appended
								// only when CheckMboxFile returned 1; otherwise the trailing slash
								// is trimmed, giving Archive/Work/Projects.
								while(intSlash	!= -1)
								{
									intSlash = pathAfterSource.IndexOf('\\');
									if (intSlash != -1)
									{
										string st = pathAfterSource.Substring(0,intSlash);
										newDir2 = newDir2 + st + @"/";
										pathAfterSource = pathAfterSource.Remove(0,intSlash + 1);
									}
									else
									{
										if (blnDirectory) newDir2 += pathAfterSource;
										break;
									}
								}
							}
						
							// Removes the trailing slash left when the last segment was not
							// appended.
							if (newDir2.EndsWith(@"/"))
							{
								newDir2 = newDir2.Remove(newDir2.Length - 1);
							}					

							string newDirName =	txtDestination.Text.ToString() + @"/" + newDir2;
							if (success)
							{
								selectedMbox = srcMboxFiles[jCount].ToString();
								// The Chilkat client goes in the eighth argument, while the Aspose
								// branch passes its client in the seventh; the other arguments
								// match.
								ReadFolderStructure(jCount,21,null,newDirName,srcMboxFiles[jCount].ToString(),"",null,imap, null);
							}
							else
							{
								MessageBoxButtons buttons = MessageBoxButtons.OK;
								if (indexSaveToFormat == 13 || indexSaveToFormat == 24)
								{
									DialogResult result = MessageBox.Show("Not able to connect to the Domino server, \nMigration aborted!", m_MesgBoxCaption, buttons, MessageBoxIcon.Warning);
								}
								else if (indexSaveToFormat == 14)
								{
									DialogResult result = MessageBox.Show("Not able to connect to the Google account, \n Migration aborted!", m_MesgBoxCaption, buttons, MessageBoxIcon.Warning);
									string policyLink = "https://devsupport.aspose.com/email/how-to-enable-less-secure-apps-access-in-the-google-account-that-is-used-as-the-source-account";
									System.Diagnostics.Process prc = System.Diagnostics.Process.Start(policyLink);
								}
								else if (indexSaveToFormat == 25)
								{
									DialogResult result = MessageBox.Show("Not able to connect to the Office 365 account, \n Migration aborted!", m_MesgBoxCaption, buttons, MessageBoxIcon.Warning);
								}
								UpdateUIValues();
								return;
							}
						}
						else
						{
							// Same path mapping as the Chilkat branch; only the client passed to
							// ReadFolderStructure differs.
							string newDir2 = string.Empty;;
						
							string	pathAfterSource = srcMboxFiles[jCount].ToString().Substring(rootPathLen + 1);
							
							if (pathAfterSource.Length > 4)
							{
								if (pathAfterSource.Length > 13)
								{
									string strPaSt = pathAfterSource.Substring(pathAfterSource.Length - 13,13);
									if (strPaSt.ToLower() == "&patturlezza&") pathAfterSource = pathAfterSource.Substring(0,pathAfterSource.Length - 13);
								}
								string strSt = pathAfterSource.Substring(pathAfterSource.Length - 4,4);
								if (strSt == ".pst") pathAfterSource = pathAfterSource.Replace(".pst","");
							}
							int intSlash = this.strSourceDirectory.ToString().LastIndexOf('\\');
							if (intSlash == -1) intSlash = srcMboxFiles[jCount].ToString().LastIndexOf('\\');

							if (intSlash != -1)	
							{
								int intMb = srcMboxFiles[jCount].ToString().LastIndexOf('\\');
								if (intMb != -1)
								{
									string strMbName = srcMboxFiles[jCount].ToString().Substring(intMb+1);

									string strName = strMbName;
									if (strName.Length > 40)
									{
										strName = strName.Remove(0,strName.Length - 40);
										strName = "pt_" + strName;
									}									

									strCurrentSourceName = strName;
								}
								
								pathAfterSource = pathAfterSource.Replace("&DOT&","\\");
							
								while(intSlash	!= -1)
								{
									intSlash = pathAfterSource.IndexOf('\\');
									if (intSlash != -1)
									{
										string st = pathAfterSource.Substring(0,intSlash);
										newDir2 = newDir2 + st + @"/";
										pathAfterSource = pathAfterSource.Remove(0,intSlash + 1);
									}
									else
									{
										if (blnDirectory) newDir2 += pathAfterSource;
										break;
									}
								}
							}
						
							if (newDir2.EndsWith(@"/"))
							{
								newDir2 = newDir2.Remove(newDir2.Length - 1);
							}					

							string newDirName =	txtDestination.Text.ToString() + @"/" + newDir2;
							selectedMbox = srcMboxFiles[jCount].ToString();
							ReadFolderStructure(jCount,21,null,newDirName,srcMboxFiles[jCount].ToString(),"",Exchang,null, null);
						}
					}
					catch (System.Exception ex)
					{
						// Any failure for a single file stops the whole run after closing the
						// connection, unlike DoMigration, which goes on with the next file.
						DialogResult result = MessageBox.Show(ex.Message);
						if (imap != null) imap.Disconnect();
						if (Exchang != null) Exchang.Dispose();
						UpdateUIValues();
						return;
					}
				}
							
				// Errors while closing the connection are ignored so the summary is still shown.
				if (chkUseChilkatImap.Checked)
				{
					try
					{
						bool offsuccess = imap.Disconnect();
					}
					catch{}
				}
				else
				{
					try
					{
						Exchang.Dispose();
					}
					catch{}
				}

				string message;
				if (m_bStop) message = "Terminated by user.";
				else message = "Process	completed \n";
				string path = txtDestination.Text.Trim();
				message = message +	"Check item at " + path;
				UpdateUIValues();
				TopMostMessageBox.Show(message, m_MesgBoxCaption);
				if (this.blnAccessDenied)
				{
					message = "The Domino Server may not have granting access permission to the Domino Administrator.\n\nDo you want to try to grant access permission to the Domino Server?";
					DialogResult result = TopMostMessageBox.Show(message, m_MesgBoxCaption);
				}
			}
			catch (System.Exception ex)
			{	
				DialogResult result = MessageBox.Show(ex.Message);
				UpdateUIValues();
			}
		}

		/// <summary>
		/// Classifies a source entry: returns 0 for a .msg path, -1 when a non-.msg path cannot be
		/// opened as an mbox stream, and 1 otherwise. An opening failure also sets m_bStop and
		/// shows the error, so callers abort. Any later error is swallowed and the value found so
		/// far is returned.
		/// </summary>
		public int CheckMboxFile(string strTreePath)
		{
			int	retValue = 1;

			try
			{	
				if (strTreePath.ToLower().EndsWith(".msg"))
				{
					retValue = 0;
				}
				else
				{
					if (strTreePath.ToLower().EndsWith(".ost") || strTreePath.ToLower().EndsWith(".pst") ||	strTreePath.ToLower().EndsWith(".mbx") || strTreePath.ToLower().StartsWith(".ost"))
					{
						retValue = 1;
					}
				}
							
				FileStream fStream = null;
				MboxrdStorageReader reader = null;
				MailMessage	mimMessage = null;

				if (retValue == 1)
				{
					// Load options for MBOXRD format
					MboxLoadOptions options = new MboxLoadOptions();
					try
					{
						// Create a Reader instance
						fStream	= new FileStream(strTreePath,System.IO.FileMode.Open,System.IO.FileAccess.Read);
						reader = new MboxrdStorageReader(fStream, options);
					}
					catch (System.Exception ex)
					{
						this.m_bStop = true;
						DialogResult result = TopMostMessageBox.Show(ex.Message, m_MesgBoxCaption);
						return -1;
					}
					
					int messageCount = 0;
					// For paths not ending in .pst up to two messages are read; read errors are
					// ignored and leave the count where it stopped.
					if (!strTreePath.ToLower().EndsWith(".pst"))
					{
						try
						{
							mimMessage = reader.ReadNextMessage();
							if (mimMessage != null)
							{
								messageCount = messageCount + 1;
								mimMessage = reader.ReadNextMessage();
								if (mimMessage != null)
								{
									messageCount = messageCount + 1;
								}
							}
						}
						catch
						{}
					}

					// With fewer than two messages read, which is every .pst path, the reader is
					// closed and the first line of the file is checked for a From separator line
					// that starts mbox messages. An empty file reads as an empty line.
					if ((messageCount <= 1)	|| mimMessage == null)
					{
						try
						{
							reader.Dispose();
							fStream.Close();
						}
						catch{}
						StreamReader streamR = new StreamReader(strTreePath);
						if (streamR	!= null)
						{
							// first line only
							string line	= streamR.ReadLine() ?? "";
							if ((line.IndexOf("From -")	== 0) || (line.IndexOf("From	")	== 0))
							{
								retValue = 1;
							}
							streamR.Close();	
						}
					}
					else
					{
						// Two messages were read, so the reader and stream are closed without
						// reading the first line.
						reader.Dispose();
						fStream.Close();
					}
				}
			}
			catch
			{}

			try
			{
				// GenExceptLog is called after every check, with errors ignored.
				GenExceptLog("", true);
			}
			catch{}
			
			return retValue;
		}

		/// <summary>
		/// Splits a CSV line into at most iParameterCount fields, rejoining pieces of a quoted
		/// field that contained commas, then strips quotes via UnquoteCsvFields. If a plain split
		/// already yields exactly iParameterCount pieces, they are used as they are.
		/// </summary>
		private static string[] CommaSplit(string	line, int iParameterCount)
		{
			string[] strout = line.Split(new char[]{','});
			if	(strout.Length == iParameterCount)
			{
				return UnquoteCsvFields(strout);
			}
			else
			{
				List<string> lstOutput = new List<string>();
				int	iCounter = 0;
				int	iTemp	= 0;

				bool isQuotepaired = false;
				for	(int i = 0; i < strout.Length; i++)
				{
					// An exception while handling a piece skips it, and parsing moves on to the
					// next piece.
					try
					{
						// A piece opens a quoted run when it contains a quote and either starts
						// with one or a run was opened earlier in the line. isQuotepaired is never
						// reset, so after the first run a quote anywhere in a piece is enough.
						if ((strout[i].IndexOf('"') != -1) &&	((isQuotepaired) || (strout[i][0] == '"')))
						{
		
							iCounter = 0;
							string strChar = strout[i];
							for (int k = 0;	k	<	strChar.Length; k++)
							{
								if	(strChar[k] == '"')
								{
									iCounter = iCounter	+	1;
								}
							}
							// An odd quote count means the field continues into the following
							// pieces. They are scanned until one ends with a quote and brings the
							// running count to even, and pieces iTemp to i are joined back with
							// commas. Example: a,"b,c",d with 3 expected splits into 4 pieces; "b
							// has one quote, c" brings the count to two, giving a, "b,c" and d.
							if (iCounter % 2 != 0)
							{
								isQuotepaired = true;
								iTemp =	i;
								i++;
				
								// If no closing piece is found, this loop runs to the end of the
								// line, nothing is added for the run and the outer loop ends too.
								for	(i = iTemp + 1; i	< strout.Length;	i++)
								{
									string strCharEx = strout[i];
									for (int k = 0; k < strCharEx.Length; k++)
									{
										if	(strCharEx[k]	==	'"')
										{
											iCounter = iCounter	+	1;
										}
									}
									if ((strout[i].Length > 0) && (strout[i][strout[i].Length	-	1]	==	'"') && (iCounter	%	2 == 0))
									{
										StringBuilder builder = new	StringBuilder();
										while (iTemp <= i)
										{
											builder.Append(strout[iTemp]);
											if (iTemp != i)
											{
												builder.Append(',');
											}
											iTemp =	iTemp	+	1;
										}
						
										// Fields beyond iParameterCount are dropped.
										if (lstOutput.Count < iParameterCount)
										{
											lstOutput.Add(builder.ToString());
										}
										break;
									}
								}
							}
							else
							{
								if (lstOutput.Count < iParameterCount)
								{
									lstOutput.Add(strout[i]);
								}
							}
						}
						else
						{
							if (lstOutput.Count < iParameterCount) lstOutput.Add(strout[i]);
						}
					}
					catch{}
				}
				return UnquoteCsvFields(lstOutput.ToArray());
			}
		}
    }
}
