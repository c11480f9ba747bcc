/*
 * Exports each mailbox file listed in srcMboxFiles into a folder tree under the path in
 * txtDestination, in one of four output modes. Every method follows the same per-file path: check
 * m_bStop, ask CheckMboxFile whether to abort (-1) or treat the file as a mail subfolder (1),
 * rebuild the file's path relative to strSourceDirectory as directories under the destination, and
 * pass that directory to ReadFolderStructure. The only value that differs among the four
 * ReadFolderStructure calls is the second argument: 5, 6, 7 or 20. After the loop each method
 * calls UpdateUIValues, shows a summary box and opens Explorer on the destination. The two Word
 * methods also open a SautinSoft.UseOffice Word session in the useOffice field before the loop and
 * close it afterwards.
 */
using System;
using System.Windows.Forms;
using MBOXConverterWizard.Properties;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using Aspose.Email.Mapi;
using System.Diagnostics.CodeAnalysis;


namespace MBOXConverterWizard
{
	public partial class MainWindow : Form
	{
		/// <summary>
		/// Passes 5 as the second argument to ReadFolderStructure. An error in one file is shown in
		/// a message box and the loop moves on to the next file. An error outside the loop ends the
		/// method with a single message box.
		/// </summary>
		private void ConvertToPdf()
		{
			try
			{
				// Cached so that each file's path relative to the source folder can be cut out
				// with Substring(length + 1), where the + 1 also skips the separating backslash.
				int strSourceDirectoryLength = strSourceDirectory.Length;
				string msg, folder;
				for (int i = 0; i < this.srcMboxFiles.Count; i++)
				{
					try
					{
						// Cancellation is checked only here, between files, so a stop request
						// takes effect when the next file would start.
						if (m_bStop == true)
						{
							break;
						}
						bool isMailSubFolder = false;
						// A result of -1 ends the whole run at once, and the summary box and
						// Explorer steps below are skipped. A result of 1 marks the file as a mail
						// subfolder, so its own name becomes one more output directory level in
						// the loop below. Any other value leaves the file's parent directory as
						// the target.
						int mboxFileCheck = CheckMboxFile(srcMboxFiles[i].ToString());
						if (mboxFileCheck == -1)
						{
							UpdateUIValues();
							return;
						}
						else if (mboxFileCheck == 1)
						{
							isMailSubFolder = true;
						}
						string persoanlFolderNameStr = string.Empty;
						// Stores the file name after the last backslash, extension included, in
						// strCurrentSourceName; persoanlFolderNameStr then keeps the name without
						// its last extension.
						int pffPathIndex = srcMboxFiles[i].ToString().LastIndexOf('\\');
						if (pffPathIndex != -1)
						{
							persoanlFolderNameStr = srcMboxFiles[i].ToString().Substring(pffPathIndex + 1);
							strCurrentSourceName = persoanlFolderNameStr;
							pffPathIndex = persoanlFolderNameStr.ToString().LastIndexOf('.');
							if (pffPathIndex != -1)
								persoanlFolderNameStr = persoanlFolderNameStr.ToString().Substring(0, pffPathIndex);
						}
						string txtDestinationDirectoryText = string.Empty;
						string strSourceDirectoryName = string.Empty;
						// The output root is txtDestination.Text plus the last segment of
						// strSourceDirectory with a trailing .pff removed. For example,
						// C:\Mail\Export.pff becomes <destination>\Export. A failure to create
						// this root is swallowed, and work on the file continues.
						pffPathIndex = strSourceDirectory.ToString().LastIndexOf('\\');
						if (pffPathIndex != -1)
						{
							strSourceDirectoryName = strSourceDirectory.ToString().Substring(pffPathIndex + 1);
							if (strSourceDirectoryName.Length > 4)
							{
								string str = strSourceDirectoryName.Substring(strSourceDirectoryName.Length - 4, 4);
								if (str == ".pff")
									strSourceDirectoryName = strSourceDirectoryName.Replace(".pff", "");
							}
							txtDestinationDirectoryText = strSourceDirectoryName;
							try
							{
								txtDestinationDirectoryText = txtDestination.Text + "\\" + txtDestinationDirectoryText;
								if (!Directory.Exists(txtDestinationDirectoryText))
								{
									DirectoryInfo outputFolder = Directory.CreateDirectory(txtDestinationDirectoryText);
								}
							}
							catch
							{

							}
						}
						else
						{
							// When strSourceDirectory has no backslash, the destination text is
							// used as the root with no extra level added.
							txtDestinationDirectoryText = txtDestination.Text;
						}

						// Relative path of the file under strSourceDirectory. For source
						// C:\Mail\Export.pff and file C:\Mail\Export.pff\Inbox\Work.mbox, this is
						// Inbox\Work.mbox. Substring throws if the file path is not longer than
						// the source folder plus one character, and the per-file catch turns that
						// into a message box.
						string persoanlFolderNameStr1 = srcMboxFiles[i].ToString().Substring(strSourceDirectoryLength + 1);
						// Names of four characters or fewer skip the suffix checks, which keeps
						// the fixed-length Substring calls in range.
						if (persoanlFolderNameStr1.Length > 4)
						{
							if (persoanlFolderNameStr1.Length > 13)
							{
								string str = persoanlFolderNameStr1.Substring(persoanlFolderNameStr1.Length - 13, 13);
								if (str.ToLower() == ".trialversion.pst")
									persoanlFolderNameStr1 = persoanlFolderNameStr1.Substring(0, persoanlFolderNameStr1.Length - 13);
							}
							string str1 = persoanlFolderNameStr1.Substring(persoanlFolderNameStr1.Length - 4, 4);
							if (str1 == ".pff")
								persoanlFolderNameStr1 = persoanlFolderNameStr1.Replace(".pff", "");
						}

						// Gate for the loop: it runs only when the source folder path or the file
						// path contains a backslash. The loop then overwrites this value with its
						// own search.
						pffPathIndex = strSourceDirectory.ToString().LastIndexOf('\\');
						if (pffPathIndex == -1)
							pffPathIndex = srcMboxFiles[i].ToString().LastIndexOf('\\');
						if (pffPathIndex != -1)
						{
							while (pffPathIndex != -1)
							{
								// Each pass removes the leading directory segment from the
								// relative path, appends it to the target and creates that
								// directory when it is missing. For Inbox\Work.mbox, the first
								// pass adds \Inbox and leaves Work.mbox. The next pass finds no
								// backslash and reaches the final branch.
								pffPathIndex = persoanlFolderNameStr1.IndexOf('\\');
								if (pffPathIndex != -1)
								{

									string FolderNameToBeCreated = persoanlFolderNameStr1.Substring(0, pffPathIndex);
									if (!Directory.Exists(txtDestinationDirectoryText + "\\" + FolderNameToBeCreated))
									{
										txtDestinationDirectoryText = txtDestinationDirectoryText + "\\" + FolderNameToBeCreated;
										DirectoryInfo outputFolder = Directory.CreateDirectory(txtDestinationDirectoryText);
									}
									else
										txtDestinationDirectoryText = txtDestinationDirectoryText + "\\" + FolderNameToBeCreated;
									persoanlFolderNameStr1 = persoanlFolderNameStr1.Remove(0, pffPathIndex + 1);
								}
								else
								{
									// The last segment is the file name itself. It becomes a
									// directory level only when CheckMboxFile returned 1, giving
									// for example <root>\Export\Inbox\Work.mbox; otherwise the
									// target stays <root>\Export\Inbox.
									string FolderNameToBeCreated = persoanlFolderNameStr1;
									if (isMailSubFolder)
									{
										if (!Directory.Exists(txtDestinationDirectoryText + "\\" + FolderNameToBeCreated))
										{
											txtDestinationDirectoryText = txtDestinationDirectoryText + "\\" + FolderNameToBeCreated;
											DirectoryInfo outputFolder = Directory.CreateDirectory(txtDestinationDirectoryText);
										}
										else if (isMailSubFolder)
										{
											txtDestinationDirectoryText = txtDestinationDirectoryText + "\\" + FolderNameToBeCreated;
										}
									}
									// Ends the loop after the last segment; pffPathIndex is
									// already -1 here.
									break;
								}
							}
						}
						// Receives the computed directory, the file index and the full source
						// path.
						ReadFolderStructure(i, 5, null, txtDestinationDirectoryText, srcMboxFiles[i].ToString(), "", null, null, null);
					}
					catch (Exception ex)
					{
						// Errors from directory creation or ReadFolderStructure for this file are
						// reported here, and the remaining files are still processed.
						MessageBox.Show(ex.Message);
					}
				}
				// Cancelled if m_bStop is set. Otherwise the success text is shown even if some
				// files raised errors, because those were reported only in their own message
				// boxes.
				if (m_bStop == true)
					msg = "The operation has been cancelled by the user.";
				else
					msg = "Conversion(s) and MAPI objects injection completed successfully";

				// The summary shows the trimmed destination root, while Explorer below is opened
				// on the untrimmed text.
				msg = msg + "\nStored at: " + txtDestination.Text.Trim();
				folder = txtDestination.Text;


				// UpdateUIValues runs before the summary box, as it also does on the -1 abort
				// path.
				UpdateUIValues();
				DialogResult result = TopMostMessageBox.Show(msg, m_MesgBoxCaption);

				// The follow-up question appears only when bShowFollowUpPrompt is true.
				if (bShowFollowUpPrompt)
				{
					msg = "Do you want to start another conversion ?";
					DialogResult resultCC = TopMostMessageBox.Show(msg, m_MesgBoxCaption);

				}
				// Explorer is launched only if the destination folder exists, so an empty or
				// nonexistent path just skips this step.
				if (Directory.Exists(folder))
				{
					Process process = System.Diagnostics.Process.Start("explorer.exe", folder);
				}

			}
			catch (Exception e1)
			{
				// Catches errors outside the per-file loop, such as a null strSourceDirectory or a
				// failure in the summary or Explorer steps.
				DialogResult resultEE = MessageBox.Show(e1.Message);
			}
		}

		/// <summary>
		/// Runs the same steps as ConvertToPdf, except that it passes 6 to ReadFolderStructure.
		/// </summary>
		private void PrintToPdf()
		{
			
			try
			{
				int strSourceDirectoryLength = strSourceDirectory.Length;
				string msg, folder;
				for (int i = 0; i < this.srcMboxFiles.Count; i++)
				{
					try
					{
						if (m_bStop == true)
						{
							
							break;
						}
						bool isMailSubFolder = false;
						// A result of -1 ends the run here as well, without the summary or
						// Explorer; a result of 1 adds the file name as the final directory level.
						int mboxFileCheck = CheckMboxFile(srcMboxFiles[i].ToString());
						if (mboxFileCheck == -1)
						{
							UpdateUIValues();
							return;
						}
						else if (mboxFileCheck == 1)
						{
							isMailSubFolder = true;
						}
						string persoanlFolderNameStr = string.Empty;
						int pffPathIndex = srcMboxFiles[i].ToString().LastIndexOf('\\');
						if (pffPathIndex != -1)
						{
							persoanlFolderNameStr = srcMboxFiles[i].ToString().Substring(pffPathIndex + 1);
							strCurrentSourceName = persoanlFolderNameStr;
							pffPathIndex = persoanlFolderNameStr.ToString().LastIndexOf('.');
							if (pffPathIndex != -1)
								persoanlFolderNameStr = persoanlFolderNameStr.ToString().Substring(0, pffPathIndex);
						}
						string txtDestinationDirectoryText = string.Empty;
						string strSourceDirectoryName = string.Empty;
						pffPathIndex = strSourceDirectory.ToString().LastIndexOf('\\');
						if (pffPathIndex != -1)
						{
							strSourceDirectoryName = strSourceDirectory.ToString().Substring(pffPathIndex + 1);
							if (strSourceDirectoryName.Length > 4)
							{
								string str = strSourceDirectoryName.Substring(strSourceDirectoryName.Length - 4, 4);
								if (str == ".pff")
									strSourceDirectoryName = strSourceDirectoryName.Replace(".pff", "");
							}
							txtDestinationDirectoryText = strSourceDirectoryName;
							try
							{
								txtDestinationDirectoryText = txtDestination.Text + "\\" + txtDestinationDirectoryText;
								if (!Directory.Exists(txtDestinationDirectoryText))
								{
									DirectoryInfo outputFolder = Directory.CreateDirectory(txtDestinationDirectoryText);
								}
							}
							catch
							{

							}
						}
						else
						{
							txtDestinationDirectoryText = txtDestination.Text;
						}

						// Relative path under strSourceDirectory, trimmed in the same way as in
						// ConvertToPdf.
						string persoanlFolderNameStr1 = srcMboxFiles[i].ToString().Substring(strSourceDirectoryLength + 1);
						if (persoanlFolderNameStr1.Length > 4)
						{
							if (persoanlFolderNameStr1.Length > 13)
							{
								string str = persoanlFolderNameStr1.Substring(persoanlFolderNameStr1.Length - 13, 13);
								if (str.ToLower() == ".trialversion.pst")
									persoanlFolderNameStr1 = persoanlFolderNameStr1.Substring(0, persoanlFolderNameStr1.Length - 13);
							}
							string str1 = persoanlFolderNameStr1.Substring(persoanlFolderNameStr1.Length - 4, 4);
							if (str1 == ".pff")
								persoanlFolderNameStr1 = persoanlFolderNameStr1.Replace(".pff", "");
						}

						pffPathIndex = strSourceDirectory.ToString().LastIndexOf('\\');
						if (pffPathIndex == -1)
							pffPathIndex = srcMboxFiles[i].ToString().LastIndexOf('\\');
						if (pffPathIndex != -1)
						{
							while (pffPathIndex != -1)
							{
								pffPathIndex = persoanlFolderNameStr1.IndexOf('\\');
								if (pffPathIndex != -1)
								{

									string FolderNameToBeCreated = persoanlFolderNameStr1.Substring(0, pffPathIndex);
									if (!Directory.Exists(txtDestinationDirectoryText + "\\" + FolderNameToBeCreated))
									{
										txtDestinationDirectoryText = txtDestinationDirectoryText + "\\" + FolderNameToBeCreated;
										DirectoryInfo outputFolder = Directory.CreateDirectory(txtDestinationDirectoryText);
									}
									else
										txtDestinationDirectoryText = txtDestinationDirectoryText + "\\" + FolderNameToBeCreated;
									persoanlFolderNameStr1 = persoanlFolderNameStr1.Remove(0, pffPathIndex + 1);
								}
								else
								{
									string FolderNameToBeCreated = persoanlFolderNameStr1;
									if (isMailSubFolder)
									{
										if (!Directory.Exists(txtDestinationDirectoryText + "\\" + FolderNameToBeCreated))
										{
											txtDestinationDirectoryText = txtDestinationDirectoryText + "\\" + FolderNameToBeCreated;
											DirectoryInfo outputFolder = Directory.CreateDirectory(txtDestinationDirectoryText);
										}
										else if (isMailSubFolder)
										{
											txtDestinationDirectoryText = txtDestinationDirectoryText + "\\" + FolderNameToBeCreated;
										}
									}
									break;
								}
							}
						}
						// 6 is the only argument that differs from the call in ConvertToPdf.
						ReadFolderStructure(i, 6, null, txtDestinationDirectoryText, srcMboxFiles[i].ToString(), "", null, null, null);
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
				}
				if (m_bStop == true)
					msg = "The operation has been cancelled by the user.";
				else
					msg = "Conversion(s) and MAPI objects injection completed successfully";

				msg = msg + "\nStored at: " + txtDestination.Text.Trim();
				folder = txtDestination.Text;


				UpdateUIValues();
				// Shown after UpdateUIValues, with the cancelled or success text chosen from
				// m_bStop.
				DialogResult result = TopMostMessageBox.Show(msg, m_MesgBoxCaption);

				if (bShowFollowUpPrompt)
				{
					msg = "Do you want to start another conversion ?";
					DialogResult resultCC = TopMostMessageBox.Show(msg, m_MesgBoxCaption);

				}
				if (Directory.Exists(folder))
				{
					Process process = System.Diagnostics.Process.Start("explorer.exe", folder);
				}

			}
			catch (Exception e1)
			{
				MessageBox.Show(e1.Message);
			}
		}


		/// <summary>
		/// Wraps the shared per-file loop in a Word session: it creates useOffice, calls InitWord,
		/// then calls CloseWord after the loop, and passes 7 to ReadFolderStructure.
		/// </summary>
		private void ConvertToDoc()
		{
			try
			{
				try
				{
					// If construction throws, the error is ignored and the useOffice field keeps
					// its previous value.
					useOffice = new SautinSoft.UseOffice();
					useOffice.Serial = "YOUR-SERIAL-KEY";
				}
				catch
				{
				}

				try
				{
					// A return value of 4 stops before any file is processed and asks the user to
					// install Word. Other return values, and exceptions from InitWord, let the run
					// continue.
					int nRet = useOffice.InitWord();
					if (nRet == 4)
					{
						
						string msg1 = "Please install Microsoft Word";
						DialogResult resultWord = TopMostMessageBox.Show(msg1, m_MesgBoxCaption);
						
						return;
					}
				}
				catch
				{

				}

				int strSourceDirectoryLength = strSourceDirectory.Length;
				string msg, folder;
				for (int i = 0; i < this.srcMboxFiles.Count; i++)
				{
					try
					{
						if (m_bStop == true)
						{
							
							break;
						}
						
						bool isMailSubFolder = false;
						int mboxFileCheck = CheckMboxFile(srcMboxFiles[i].ToString());
						if (mboxFileCheck == -1)
						{
							UpdateUIValues();
							// Returning here also skips CloseWord below, as well as the summary
							// and Explorer steps.
							return;
						}
						else if (mboxFileCheck == 1)
						{
							isMailSubFolder = true;
						}
						string persoanlFolderNameStr = string.Empty;
						int pffPathIndex = srcMboxFiles[i].ToString().LastIndexOf('\\');
						if (pffPathIndex != -1)
						{
							persoanlFolderNameStr = srcMboxFiles[i].ToString().Substring(pffPathIndex + 1);
							strCurrentSourceName = persoanlFolderNameStr;
							pffPathIndex = persoanlFolderNameStr.ToString().LastIndexOf('.');
							if (pffPathIndex != -1)
								persoanlFolderNameStr = persoanlFolderNameStr.ToString().Substring(0, pffPathIndex);
						}
						string txtDestinationDirectoryText = string.Empty;
						string strSourceDirectoryName = string.Empty;
						pffPathIndex = strSourceDirectory.ToString().LastIndexOf('\\');
						if (pffPathIndex != -1)
						{
							strSourceDirectoryName = strSourceDirectory.ToString().Substring(pffPathIndex + 1);
							if (strSourceDirectoryName.Length > 4)
							{
								string str = strSourceDirectoryName.Substring(strSourceDirectoryName.Length - 4, 4);
								if (str == ".pff")
									strSourceDirectoryName = strSourceDirectoryName.Replace(".pff", "");
							}
							txtDestinationDirectoryText = strSourceDirectoryName;
							try
							{
								txtDestinationDirectoryText = txtDestination.Text + "\\" + txtDestinationDirectoryText;
								if (!Directory.Exists(txtDestinationDirectoryText))
								{
									DirectoryInfo outputFolder = Directory.CreateDirectory(txtDestinationDirectoryText);
								}
							}
							catch
							{

							}
						}
						else
						{
							txtDestinationDirectoryText = txtDestination.Text;
						}

						// For source C:\Mail\Export.pff and file
						// C:\Mail\Export.pff\Inbox\Work.mbox, this gives Inbox\Work.mbox, whose
						// segments the loop below turns into directories.
						string persoanlFolderNameStr1 = srcMboxFiles[i].ToString().Substring(strSourceDirectoryLength + 1);
						if (persoanlFolderNameStr1.Length > 4)
						{
							if (persoanlFolderNameStr1.Length > 13)
							{
								string str = persoanlFolderNameStr1.Substring(persoanlFolderNameStr1.Length - 13, 13);
								if (str.ToLower() == ".trialversion.pst")
									persoanlFolderNameStr1 = persoanlFolderNameStr1.Substring(0, persoanlFolderNameStr1.Length - 13);
							}
							string str1 = persoanlFolderNameStr1.Substring(persoanlFolderNameStr1.Length - 4, 4);
							if (str1 == ".pff")
								persoanlFolderNameStr1 = persoanlFolderNameStr1.Replace(".pff", "");
						}

						pffPathIndex = strSourceDirectory.ToString().LastIndexOf('\\');
						if (pffPathIndex == -1)
							pffPathIndex = srcMboxFiles[i].ToString().LastIndexOf('\\');
						if (pffPathIndex != -1)
						{
							while (pffPathIndex != -1)
							{
								pffPathIndex = persoanlFolderNameStr1.IndexOf('\\');
								if (pffPathIndex != -1)
								{

									string FolderNameToBeCreated = persoanlFolderNameStr1.Substring(0, pffPathIndex);
									if (!Directory.Exists(txtDestinationDirectoryText + "\\" + FolderNameToBeCreated))
									{
										txtDestinationDirectoryText = txtDestinationDirectoryText + "\\" + FolderNameToBeCreated;
										DirectoryInfo outputFolder = Directory.CreateDirectory(txtDestinationDirectoryText);
									}
									else
										txtDestinationDirectoryText = txtDestinationDirectoryText + "\\" + FolderNameToBeCreated;
									persoanlFolderNameStr1 = persoanlFolderNameStr1.Remove(0, pffPathIndex + 1);
								}
								else
								{
									string FolderNameToBeCreated = persoanlFolderNameStr1;
									if (isMailSubFolder)
									{
										if (!Directory.Exists(txtDestinationDirectoryText + "\\" + FolderNameToBeCreated))
										{
											txtDestinationDirectoryText = txtDestinationDirectoryText + "\\" + FolderNameToBeCreated;
											DirectoryInfo outputFolder = Directory.CreateDirectory(txtDestinationDirectoryText);
										}
										else if (isMailSubFolder)
										{
											txtDestinationDirectoryText = txtDestinationDirectoryText + "\\" + FolderNameToBeCreated;
										}
									}
									break;
								}
							}
						}
						// 7 is the only argument that differs from the PDF methods' calls.
						ReadFolderStructure(i, 7, null, txtDestinationDirectoryText, srcMboxFiles[i].ToString(), "", null, null, null);
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
				}

				try
				{
					// Closes the Word session after all files or a cancel. Its errors are ignored
					// so that the summary still appears.
					useOffice.CloseWord();
				}
				catch { }

				if (m_bStop == true)
					msg = "The operation has been cancelled by the user.";
				else
					msg = "Conversion(s) and MAPI objects injection completed successfully";

				msg = msg + "\nStored at: " + txtDestination.Text.Trim();
				folder = txtDestination.Text;


				UpdateUIValues();
				// Shown after UpdateUIValues, with the cancelled or success text chosen from
				// m_bStop.
				TopMostMessageBox.Show(msg, m_MesgBoxCaption);

				if (bShowFollowUpPrompt)
				{
					msg = "Do you want to start another conversion ?";
					DialogResult resultCC = TopMostMessageBox.Show(msg, m_MesgBoxCaption);

				}
				if (Directory.Exists(folder))
				{
					Process process = System.Diagnostics.Process.Start("explorer.exe", folder);
				}
			}
			catch (Exception e1)
			{
				DialogResult resultEE = MessageBox.Show(e1.Message);
			}
		}


		/// <summary>
		/// Runs the same steps as ConvertToDoc, including the Word session, except that it passes
		/// 20 to ReadFolderStructure.
		/// </summary>
		private void ConvertToDocx()
		{
			
			try
			{
				try
				{
					useOffice = new SautinSoft.UseOffice();
					useOffice.Serial = "YOUR-SERIAL-KEY";
				}
				catch
				{
				}

				try
				{
					// A return value of 4 ends the method before any file is processed; exceptions
					// from InitWord are ignored.
					int nRet = useOffice.InitWord();
					if (nRet == 4)
					{
						
						string msg1 = "Please install Microsoft Word";
						DialogResult resultWord = TopMostMessageBox.Show(msg1, m_MesgBoxCaption);
						
						return;
					}
				}
				catch
				{

				}

				int strSourceDirectoryLength = strSourceDirectory.Length;
				string msg, folder;
				for (int i = 0; i < this.srcMboxFiles.Count; i++)
				{
					try
					{
						if (m_bStop == true)
						{
							
							break;
						}
						
						bool isMailSubFolder = false;
						int mboxFileCheck = CheckMboxFile(srcMboxFiles[i].ToString());
						if (mboxFileCheck == -1)
						{
							UpdateUIValues();
							// This return also skips CloseWord, the summary and Explorer.
							return;
						}
						else if (mboxFileCheck == 1)
						{
							isMailSubFolder = true;
						}
						string persoanlFolderNameStr = string.Empty;
						int pffPathIndex = srcMboxFiles[i].ToString().LastIndexOf('\\');
						if (pffPathIndex != -1)
						{
							persoanlFolderNameStr = srcMboxFiles[i].ToString().Substring(pffPathIndex + 1);
							strCurrentSourceName = persoanlFolderNameStr;
							pffPathIndex = persoanlFolderNameStr.ToString().LastIndexOf('.');
							if (pffPathIndex != -1)
								persoanlFolderNameStr = persoanlFolderNameStr.ToString().Substring(0, pffPathIndex);
						}
						string txtDestinationDirectoryText = string.Empty;
						string strSourceDirectoryName = string.Empty;
						pffPathIndex = strSourceDirectory.ToString().LastIndexOf('\\');
						if (pffPathIndex != -1)
						{
							strSourceDirectoryName = strSourceDirectory.ToString().Substring(pffPathIndex + 1);
							if (strSourceDirectoryName.Length > 4)
							{
								string str = strSourceDirectoryName.Substring(strSourceDirectoryName.Length - 4, 4);
								if (str == ".pff")
									strSourceDirectoryName = strSourceDirectoryName.Replace(".pff", "");
							}
							txtDestinationDirectoryText = strSourceDirectoryName;
							try
							{
								txtDestinationDirectoryText = txtDestination.Text + "\\" + txtDestinationDirectoryText;
								if (!Directory.Exists(txtDestinationDirectoryText))
								{
									DirectoryInfo outputFolder = Directory.CreateDirectory(txtDestinationDirectoryText);
								}
							}
							catch
							{

							}
						}
						else
						{
							txtDestinationDirectoryText = txtDestination.Text;
						}

						string persoanlFolderNameStr1 = srcMboxFiles[i].ToString().Substring(strSourceDirectoryLength + 1);
						if (persoanlFolderNameStr1.Length > 4)
						{
							if (persoanlFolderNameStr1.Length > 13)
							{
								string str = persoanlFolderNameStr1.Substring(persoanlFolderNameStr1.Length - 13, 13);
								if (str.ToLower() == ".trialversion.pst")
									persoanlFolderNameStr1 = persoanlFolderNameStr1.Substring(0, persoanlFolderNameStr1.Length - 13);
							}
							string str1 = persoanlFolderNameStr1.Substring(persoanlFolderNameStr1.Length - 4, 4);
							if (str1 == ".pff")
								persoanlFolderNameStr1 = persoanlFolderNameStr1.Replace(".pff", "");
						}

						pffPathIndex = strSourceDirectory.ToString().LastIndexOf('\\');
						if (pffPathIndex == -1)
							pffPathIndex = srcMboxFiles[i].ToString().LastIndexOf('\\');
						if (pffPathIndex != -1)
						{
							while (pffPathIndex != -1)
							{
								pffPathIndex = persoanlFolderNameStr1.IndexOf('\\');
								if (pffPathIndex != -1)
								{

									string FolderNameToBeCreated = persoanlFolderNameStr1.Substring(0, pffPathIndex);
									if (!Directory.Exists(txtDestinationDirectoryText + "\\" + FolderNameToBeCreated))
									{
										txtDestinationDirectoryText = txtDestinationDirectoryText + "\\" + FolderNameToBeCreated;
										DirectoryInfo outputFolder = Directory.CreateDirectory(txtDestinationDirectoryText);
									}
									else
										txtDestinationDirectoryText = txtDestinationDirectoryText + "\\" + FolderNameToBeCreated;
									persoanlFolderNameStr1 = persoanlFolderNameStr1.Remove(0, pffPathIndex + 1);
								}
								else
								{
									string FolderNameToBeCreated = persoanlFolderNameStr1;
									if (isMailSubFolder)
									{
										if (!Directory.Exists(txtDestinationDirectoryText + "\\" + FolderNameToBeCreated))
										{
											txtDestinationDirectoryText = txtDestinationDirectoryText + "\\" + FolderNameToBeCreated;
											DirectoryInfo outputFolder = Directory.CreateDirectory(txtDestinationDirectoryText);
										}
										else if (isMailSubFolder)
										{
											txtDestinationDirectoryText = txtDestinationDirectoryText + "\\" + FolderNameToBeCreated;
										}
									}
									break;
								}
							}
						}
						// 20 is the only argument that differs from the ConvertToDoc call.
						ReadFolderStructure(i, 20, null, txtDestinationDirectoryText, srcMboxFiles[i].ToString(), "", null, null, null);
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
				}

				try
				{
					// Runs after the loop, whether it finished or was cancelled. Any error is
					// ignored so that the summary box is still shown.
					useOffice.CloseWord();
				}
				catch { }

				if (m_bStop == true)
					msg = "The operation has been cancelled by the user.";
				else
					msg = "Conversion(s) and MAPI objects injection completed successfully";

				msg = msg + "\nStored at: " + txtDestination.Text.Trim();
				folder = txtDestination.Text;


				UpdateUIValues();
				DialogResult result = TopMostMessageBox.Show(msg, m_MesgBoxCaption);

				if (bShowFollowUpPrompt)
				{
					msg = "Do you want to start another conversion ?";
					DialogResult resultCC = TopMostMessageBox.Show(msg, m_MesgBoxCaption);

				}
				if (Directory.Exists(folder))
				{
					// Opens Explorer on the destination root, not on the per-file subdirectory
					// built in the loop.
					Process process = System.Diagnostics.Process.Start("explorer.exe", folder);
				}
			}
			catch (Exception e1)
			{
				DialogResult resultEE = MessageBox.Show(e1.Message);
			}
		}
		
		
	}
}
