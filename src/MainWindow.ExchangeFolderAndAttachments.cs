/*
 * Picks or creates the Exchange folder that a source archive folder maps to, and writes the
 * attachments of a MAPI message to local disk. CreateFolder gets a fresh token silently, disposes
 * the shared Client, builds a new EWS client and mailbox info, then resolves the target folder.
 * The result goes into the caller's ref parameter. SaveAttachments works only on the local file
 * system and shares just the strAttachmentFolder base path and the
 * blnAttachmentSaved flag with the rest of the form. Every failure in both methods
 * is swallowed, so callers learn of problems only through the values left behind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Aspose.Email.Mapi;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Clients.Exchange;
using Microsoft.Identity.Client;
namespace MBOXConverterWizard
{
	public partial class MainWindow : Form
	{
		/// <summary>
		/// Resolves FolderName to an ExchangeFolderInfo and stores it in efiFolder; if any step
		/// throws, efiFolder keeps whatever the caller passed in. Only intOption, strMailbox and
		/// FolderName are read here.
		/// </summary>
		private void CreateFolder(int intOption, string strMailbox, ref ExchangeFolderInfo efiFolder, string FolderName, string FolderId, bool bOption1, bool bOption2, bool bOption3, bool bOption4, bool bOption5, bool bOption6)
		{
			try
			{

                string[] m_scopes = new string[] { "https://outlook.office365.com/EWS.AccessAsUser.All" };
                IEnumerable<IAccount> accounts = publicClientApp.GetAccountsAsync().Result;
                // Forces a refresh through the first cached account so a long run does not
                // continue on an expired token. The .Result calls block the UI thread until MSAL
                // answers.
                AuthenticationResult result = publicClientApp.AcquireTokenSilent(m_scopes, accounts.FirstOrDefault())
                .WithForceRefresh(true)
                .ExecuteAsync().Result;
                string AccessToken = result.AccessToken;

                try
                {
					// Every call rebuilds Client, so the previous instance is released once a
					// new token is in hand; if Client is still null the NullReferenceException
					// is ignored.
					Client.Dispose();
                }
                catch
                {
                }

                // The client below is always built on this OAuth credential, with the text-field
                // credentials as the other branch.
                networkCredential = new Aspose.Email.Clients.OAuthNetworkCredential(AccessToken);

                if (networkCredential != null) {
					Client = EWSClient.GetEWSClient(strEwsServiceUri, networkCredential);
				}
				else
				{
					Client = EWSClient.GetEWSClient(strEwsServiceUri, txtSettingOne.Text, txtSettingTwo.Text);
				}
				// Lets folder paths use '/' between levels, which is why every path below has its
				// backslashes converted first.
				Client.UseSlashAsFolderSeparator = true;
				// Sets the default target to the mailbox named in
				// txtSettingOne; all well-known folder URIs below come from
				// this object.
				destMailboxInfo = Client.GetMailboxInfo(txtSettingOne.Text);
				if (chkUseMapping.Checked)
				{
					// Impersonation happens only for options 11 and 23 and never for the "__root"
					// placeholder mailbox.
					if (intOption == 11 || intOption == 23)
					{
						if (strMailbox != "__root")
						{
							try
							{
								try
								{
									Client.ImpersonateUser(ItemChoice.SmtpAddress, strMailbox);
								}
								catch (Exception)
								{
									return;
								}
								// If impersonation or this lookup fails, no folder is resolved
								// and efiFolder keeps the caller's value.
								ExchangeMailboxInfo exchangeMailboxInfo = Client.GetMailboxInfo(strMailbox);
								destMailboxInfo = exchangeMailboxInfo;
							}
							catch
							{
								return;
							}
						}
					}
				}
				try
				{
					string strFolderName = FolderName;
					if (chkMapStandardFolders.Checked)
					{
						string archiveName = "In-box::";
						string inboxName = "Inbox";
						string outboxName = "Internet Mail\\";
						string draftsName = "Drafts";
						string sentName = "Sent";
						string sentItemsName = "Sent-Items";
						string sentAltName = "Sent::";
						if (chkTranslateFolderNames.Checked)
						{
							// Replaces the default folder names with culture-specific ones, so the
							// prefix tests below match localized source paths.
							GetMappedStandardFolderNames(ref archiveName, ref inboxName, ref outboxName, ref draftsName, ref sentName, ref sentItemsName, ref sentAltName);
						}
						try
						{
							string folderPath = FolderName;
							// Suffix tests run before the marker tests. A path ending in a known
							// name maps straight to that well-known folder. For example,
							// "INBOX!Old\archive" ends with "archive" and resolves to the
							// JournalUri folder, not to a subfolder of Inbox.
							if (folderPath.ToLower().EndsWith("calendarfolder"))
							{
								efiFolder = Client.GetFolderInfo(destMailboxInfo.CalendarUri);
							}
							else if (folderPath.ToLower().EndsWith("to do"))
							{
								efiFolder = Client.GetFolderInfo(destMailboxInfo.TasksUri);
							}
							else if (folderPath.ToLower().EndsWith("inbox"))
							{
								efiFolder = Client.GetFolderInfo(destMailboxInfo.InboxUri);
							}
							else if (folderPath.ToLower().EndsWith("archivestornostar"))
							{
								efiFolder = Client.GetFolderInfo(destMailboxInfo.DeletedItemsUri);
							}
							else if (folderPath.ToLower().EndsWith("drafts"))
							{
								efiFolder = Client.GetFolderInfo(destMailboxInfo.DraftsUri);
							}
							else if (folderPath.ToLower().EndsWith("sent") || folderPath.ToLower().EndsWith("sentfolder"))
							{
								efiFolder = Client.GetFolderInfo(destMailboxInfo.SentItemsUri);
							}
							else if (folderPath.ToLower().EndsWith("outbox"))
							{
								efiFolder = Client.GetFolderInfo(destMailboxInfo.OutboxUri);
							}
							else if (folderPath.ToLower().EndsWith("archive"))
							{
								efiFolder = Client.GetFolderInfo(destMailboxInfo.JournalUri);
							}
							else if (strFolderName.IndexOf("CalendarPath!", StringComparison.OrdinalIgnoreCase) != -1)
							{
								strFolderName = strFolderName.Replace("CalendarPath!!", "");
								string calendarPath = strFolderName.Replace("\\", "/");
								Client.FolderExists(destMailboxInfo.CalendarUri, calendarPath, out efiFolder);
								if (efiFolder == null)
								{
									efiFolder = Client.CreateFolder(destMailboxInfo.CalendarUri, calendarPath);
								}
							}
							else if (strFolderName.IndexOf("ToDo!", StringComparison.OrdinalIgnoreCase) != -1)
							{
								strFolderName = strFolderName.Replace("ToDo!!", "");
								string tasksPath = strFolderName.Replace("\\", "/");
								Client.FolderExists(destMailboxInfo.TasksUri, tasksPath, out efiFolder);
								if (efiFolder == null)
								{
									efiFolder = Client.CreateFolder(destMailboxInfo.TasksUri, tasksPath);
								}
							}
							else if (strFolderName.IndexOf("INBOX!", StringComparison.OrdinalIgnoreCase) != -1 || strFolderName.IndexOf(inboxName + "\\", StringComparison.OrdinalIgnoreCase) != -1)
							{
								// Both forms are stripped. For example, "Inbox\Clients\Acme" with
								// the default inboxName becomes "Clients/Acme", which is found or
								// created under InboxUri.
								if (strFolderName.IndexOf(inboxName + "\\", StringComparison.OrdinalIgnoreCase) != -1)
								{
									strFolderName = RemoveIgnoringCase(strFolderName, inboxName + "\\");
								}
								strFolderName = strFolderName.Replace("INBOX!", "");
								string inboxPath = strFolderName.Replace("\\", "/");
								Client.FolderExists(destMailboxInfo.InboxUri, inboxPath, out efiFolder);
								if (efiFolder == null)
								{
									efiFolder = Client.CreateFolder(destMailboxInfo.InboxUri, inboxPath);
								}
							}
							else if (strFolderName.IndexOf("ARCHIVE!", StringComparison.OrdinalIgnoreCase) != -1 || strFolderName.IndexOf(archiveName + "\\", StringComparison.OrdinalIgnoreCase) != -1)
							{
								// Paths with the ARCHIVE! marker or the archive prefix are placed
								// under DeletedItemsUri, using the same strip, look up and create
								// steps as the Inbox branch.
								if (strFolderName.IndexOf(archiveName + "\\", StringComparison.OrdinalIgnoreCase) != -1)
								{
									strFolderName = RemoveIgnoringCase(strFolderName, archiveName + "\\");
								}
								strFolderName = strFolderName.Replace("ARCHIVE!", "");
								string archivePath = strFolderName.Replace("\\", "/");
								Client.FolderExists(destMailboxInfo.DeletedItemsUri, archivePath, out efiFolder);
								if (efiFolder == null)
								{
									efiFolder = Client.CreateFolder(destMailboxInfo.DeletedItemsUri, archivePath);
								}
							}
							else if (strFolderName.IndexOf("DRAFTS!", StringComparison.OrdinalIgnoreCase) != -1 || strFolderName.IndexOf(draftsName + "\\", StringComparison.OrdinalIgnoreCase) != -1)
							{
								if (strFolderName.IndexOf(draftsName + "\\", StringComparison.OrdinalIgnoreCase) != -1)
								{
									strFolderName = RemoveIgnoringCase(strFolderName, draftsName + "\\");
								}
								strFolderName = strFolderName.Replace("DRAFTS!", "");
								string draftsPath = strFolderName.Replace("\\", "/");
								Client.FolderExists(destMailboxInfo.DraftsUri, draftsPath, out efiFolder);
								if (efiFolder == null)
								{
									efiFolder = Client.CreateFolder(destMailboxInfo.DraftsUri, draftsPath);
								}
							}
							else if (strFolderName.IndexOf("SENT!", StringComparison.OrdinalIgnoreCase) != -1 || strFolderName.IndexOf("SENT-ITEMS!", StringComparison.OrdinalIgnoreCase) != -1 || strFolderName.IndexOf(sentName + "\\", StringComparison.OrdinalIgnoreCase) != -1)
							{
								if (strFolderName.IndexOf(sentName + "\\", StringComparison.OrdinalIgnoreCase) != -1)
								{
									strFolderName = RemoveIgnoringCase(strFolderName, sentName + "\\");
								}
								strFolderName = strFolderName.Replace("SENT!", "").Replace("SENT-ITEMS!", "");
								string sentPath = strFolderName.Replace("\\", "/");
								Client.FolderExists(destMailboxInfo.SentItemsUri, sentPath, out efiFolder);
								if (efiFolder == null)
								{
									efiFolder = Client.CreateFolder(destMailboxInfo.SentItemsUri, sentPath);
								}
							}
							else if (strFolderName.IndexOf("OUTBOX!", StringComparison.OrdinalIgnoreCase) != -1)
							{
								strFolderName = strFolderName.Replace("OUTBOX!", "");
								string outboxPath = strFolderName.Replace("\\", "/");
								Client.FolderExists(destMailboxInfo.OutboxUri, outboxPath, out efiFolder);
								if (efiFolder == null)
								{
									efiFolder = Client.CreateFolder(destMailboxInfo.OutboxUri, outboxPath);
								}
							}
							else if (strFolderName.IndexOf("JOURNAL!", StringComparison.OrdinalIgnoreCase) != -1)
							{
								strFolderName = strFolderName.Replace("JOURNAL!", "");
								string journalPath = strFolderName.Replace("\\", "/");
								Client.FolderExists(destMailboxInfo.JournalUri, journalPath, out efiFolder);
								if (efiFolder == null)
								{
									efiFolder = Client.CreateFolder(destMailboxInfo.JournalUri, journalPath);
								}
							}
							else
							{
								// A path with no recognised marker or suffix is found or created
								// relative to the mailbox root. Its own catch stops a failure here
								// from reaching the outer handlers.
								string rootPath = strFolderName.Replace("\\", "/");
								try
								{
									Client.FolderExists(destMailboxInfo.RootUri, rootPath, out efiFolder);
									if (efiFolder == null)
									{
										efiFolder = Client.CreateFolder(destMailboxInfo.RootUri, rootPath);
									}
								}
								catch
								{
								}
							}
						}
						catch
						{
						}
					}
					else
					{
						// Rebuilds the path one backslash-separated segment at a time, passing
						// each through MapFolderName, then joins the segments with '/'.
						if (chkTranslateFolderNames.Checked)
						{
							int separatorIndex = 0;
							int level = 0;
							string remaining = strFolderName;
							string sanitizedPath = string.Empty;
							while (separatorIndex != -1)
							{
								separatorIndex = remaining.IndexOf('\\');
								if (separatorIndex != -1)
								{
									string segment = remaining.Substring(0, separatorIndex);
									// A segment longer than five characters that ends in "Notes"
									// has every "Notes" removed. For example, "ProjectNotes"
									// becomes "Project"; a bare "Notes" is left unchanged.
									if (segment.Length > 5)
									{
										string suffix = segment.Substring(segment.Length - 5, 5);
										if (suffix == "Notes")
										{
											segment = segment.Replace("Notes", "");
										}
									}
									string sanitizedSegment = string.Empty;
									if (chkTranslateFolderNames.Checked)
									{
										sanitizedSegment = MapFolderName(ref segment);
									}
									// An empty result from MapFolderName means the segment is
									// kept unchanged.
									if (sanitizedSegment.Length > 0)
									{
										segment = sanitizedSegment;
									}
									if (level == 0 && chkMapStandardFolders.Checked)
									{
										segment = string.Empty;
									}
									if (sanitizedPath.Length == 0)
									{
										sanitizedPath += segment;
									}
									else
									{
										sanitizedPath = sanitizedPath + "/" + segment;
									}
									// Drops the consumed segment and its separator. For example,
									// "A\B\C" leaves "B\C", then "C"; "C" has no separator and
									// ends the loop, giving "A/B/C".
									remaining = remaining.Remove(0, separatorIndex + 1);
								}
								else
								{
									string sanitizedLast = string.Empty;
									if (chkTranslateFolderNames.Checked)
									{
										sanitizedLast = MapFolderName(ref remaining);
									}
									if (sanitizedLast.Length > 0)
									{
										remaining = sanitizedLast;
									}
									if (sanitizedPath.Length == 0)
									{
										sanitizedPath += remaining;
									}
									else
									{
										sanitizedPath = sanitizedPath + "/" + remaining;
									}
									break;
								}
								level++;
							}
							strFolderName = sanitizedPath;
						}
						string relativePath = strFolderName.Replace("\\", "/");
						// In this mode the folder is only looked up under
						// destRootFolderName from the root, and nothing is created.
						// If the lookup finds nothing, efiFolder holds what FolderExists returned.
						string fullPath = destRootFolderName + "/" + relativePath;
						Client.FolderExists(destMailboxInfo.RootUri, fullPath, out efiFolder);
					}
				}
				catch
				{
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Saves each attachment of mimeMessage under
		/// strAttachmentFolder/requiredFolderId/requiredFolder. Files already on disk
		/// are skipped, and a failure on one attachment does not stop the others.
		/// </summary>
		private void SaveAttachments(MapiMessage mimeMessage, string requiredFolder, string requiredFolderId)
		{
			try
			{
				try
				{
					if (requiredFolder.Length > 0)
					{
						// Turns the folder name into a single path segment by replacing characters
						// Windows forbids, plus separators, tab and newline. For example,
						// "Inbox/2019: Q1" becomes "Inbox_2019_ Q1".
						requiredFolder = requiredFolder.Replace(':', '_');
						requiredFolder = requiredFolder.Replace('*', '_');
						requiredFolder = requiredFolder.Replace('?', '_');
						requiredFolder = requiredFolder.Replace('>', '_');
						requiredFolder = requiredFolder.Replace('<', '_');
						requiredFolder = requiredFolder.Replace('|', '_');
						requiredFolder = requiredFolder.Replace('"', '_');
						requiredFolder = requiredFolder.Replace('\\', '_');
						requiredFolder = requiredFolder.Replace('/', '_');
						requiredFolder = requiredFolder.Replace('\t', '_');
						requiredFolder = requiredFolder.Replace('\n', '_');
					}
				}
				catch
				{
				}
				foreach (MapiAttachment mapiAttachment in mimeMessage.Attachments)
				{
					try
					{
						string attachmentName = string.Empty;
						// The name comes from LongFileName first, then DisplayName, then FileName;
						// if all are null a fixed name is used.
						if (mapiAttachment.LongFileName != null)
						{

							attachmentName = mapiAttachment.LongFileName;
						}
						else if (mapiAttachment.DisplayName != null)
						{
							attachmentName = mapiAttachment.DisplayName;
						}
						else if (mapiAttachment.FileName != null)
						{
							attachmentName = mapiAttachment.FileName;
						}
						else
						{
							attachmentName = "UnnamedAttachment";
						}
						string folderPath = strAttachmentFolder + "/" + requiredFolderId + "/" + requiredFolder;
						try
						{
							if (!Directory.Exists(folderPath))
							{
								Directory.CreateDirectory(folderPath);
							}
						}
						catch
						{
							// If the sanitized name still cannot be created as a directory, a
							// fixed subfolder name is used instead. A failure here is caught by
							// the per-attachment handler.
							folderPath = strAttachmentFolder + "/" + requiredFolderId + "/" + "SanitizedSubFolderName";
							if (!Directory.Exists(folderPath))
							{
								Directory.CreateDirectory(folderPath);
							}
						}
						string filePath = folderPath + "/" + attachmentName;
						string folderRoot = Path.GetFullPath(folderPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
						// Skips any attachment whose name resolves outside the target folder. For
						// example, a name such as "..\x.txt" resolves one level up and is not
						// saved.
						if (!Path.GetFullPath(filePath).StartsWith(folderRoot, StringComparison.OrdinalIgnoreCase))
						{
							continue;
						}
						// Existing files are never overwritten, so when two attachments share a
						// name only the first is kept.
						if (!File.Exists(filePath))
						{
							mapiAttachment.Save(filePath);
							// Set only after a file is actually written; this method never resets
							// it.
							blnAttachmentSaved = true;
						}
					}
					catch
					{
					}
				}
			}
			catch
			{
			}
		}
    }
}
