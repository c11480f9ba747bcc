/*
 * Copies an email template from the installation folder over the target file and rewrites it in
 * memory as one UTF-8 string, replacing or inserting one tagged section at a time with data from a
 * parsed message and its MAPI form. Attachments are saved to disk first, and their description
 * block is spliced in before the body section is replaced. Each later section (body, CC, From, To,
 * subject, dates and message subtype) finds its tags by IndexOf and has its own try/catch. A tag
 * missing from the template makes Remove or Insert throw, which skips only that section. The whole
 * string is written back to the same file at the end.
 */
namespace MBOXConverterWizard
{
	using System;
	using System.Collections.Generic;
	using Aspose.Email.Mapi;
	using Aspose.Email.Storage.Pst;
	using System.Windows.Forms;
	using Domino;
	using Aspose.Email;
	using System.Data;

	using System.IO;
	using System.Text;
	using Microsoft.Identity.Client;

	using System.Net.NetworkInformation;

    public partial class MainWindow : Form
    {
		private void FillEmlTemplate(MailMessage simpleMessage, MapiMessage msg, string emlFilePath, string mailId)
		{
			try
			{
				// The template must sit directly in the installation folder; a missing file makes
				// File.Copy throw, and the outer catch then hands the error to the caller.
				string emlTemplatePath = strInstallationPath + @"\" + @"eml.template";
				// The overwrite flag is true, so an earlier output at emlFilePath is replaced by a
				// fresh template before any field is filled.
				System.IO.File.Copy(emlTemplatePath, emlFilePath, true);
				byte[] lastupdatedfile = File.ReadAllBytes(emlFilePath);
				string s = Encoding.UTF8.GetString(lastupdatedfile);

				//addimg for attachments

				try
				{
					string strImagesAppend = string.Empty;
					// The images folder is built from mailId, and every saved attachment goes into
					// it, so attachments from both loops below share one folder.
					string strImagePaths = mailId + @"\" + @"images";
					// The folder and the opening wrapper tag are produced only when either form of
					// the message has attachments; the closing tag at the end is guarded by the
					// same test.
					if (simpleMessage.Attachments.Count > 0 || msg.Attachments.Count > 0)
					{

						if (!Directory.Exists(strImagePaths))
						{
							DirectoryInfo dirThunder = Directory.CreateDirectory(strImagePaths);
						}

						try
						{
							string strTempStartTag = @"<MD_EMAILTEMP";
							string strTempEndTag = @"</MD_EMAILTEMP>";
							strImagesAppend = strTempStartTag + @">";
						}
						catch
						{

						}

						MapiAttachmentCollection attachments = msg.Attachments;
						for (int i = 0; i < attachments.Count; i++)
						{
							MapiAttachment attachment = attachments[i];

							// Only MAPI attachments whose display name appears somewhere in the
							// HTML body are saved here, so inline images are kept while other MAPI
							// attachments (and all of them for a message without an HTML body)
							// are skipped.
							if (msg.BodyHtml != null && attachment.DisplayName != null && msg.BodyHtml.Contains(attachment.DisplayName))
							{
								try
								{
									string contentId = string.Empty;
									try
									{
										// The narrow property is preferred when both forms exist;
										// any failure while reading it leaves contentId empty, and
										// the MD_UNIQUEID element is then left out.
										if (attachment.Properties.ContainsKey(MapiPropertyTag.PR_ATTACH_CONTENT_ID) || attachment.Properties.ContainsKey(MapiPropertyTag.PR_ATTACH_CONTENT_ID_W))
										{
											contentId = attachment.Properties.ContainsKey(MapiPropertyTag.PR_ATTACH_CONTENT_ID) ? attachment.Properties[MapiPropertyTag.PR_ATTACH_CONTENT_ID].GetString() : attachment.Properties[MapiPropertyTag.PR_ATTACH_CONTENT_ID_W].GetString();
										}
									}
									catch
									{

									}
									string attachmentFilePath = string.Empty;

									// The name falls back from long file name to display name to
									// short file name; if all three are null, the name stays
									// empty.
									if (attachment.LongFileName != null)
										attachmentFilePath = attachment.LongFileName;
									else if (attachment.DisplayName != null)
										attachmentFilePath = attachment.DisplayName;
									else if (attachment.FileName != null)
										attachmentFilePath = attachment.FileName;

									// Path.GetFileName drops any folder part of the stored name,
									// so the attachment always lands directly in the images
									// folder.
									string attachmentPath = strImagePaths + @"\" + Path.GetFileName(attachmentFilePath);
									attachment.Save(attachmentPath);

									// An entry is written only if a file really exists after Save,
									// so an attachment that fails to save gets no tag.
									if (System.IO.File.Exists(attachmentPath))
									{
										long size = new System.IO.FileInfo(attachmentPath).Length;
										string strAttachment = @"<MD_ATTACHMENT>";
										string extension = string.Empty;
										if (attachment.Extension != null)
										{
											extension = attachment.Extension;
										}
										else
										{
											// When the attachment has no extension property, the
											// text after the last dot is used, so
											// "report.final.pdf" gives "pdf" and a name with no
											// dot gives an empty type.
											int pos = attachmentFilePath.LastIndexOf('.');
											if (pos != -1)
											{
												extension = attachmentFilePath.Substring(pos + 1);
											}
										}
										strAttachment += @"<MD_FILETYPE>" + extension + @"</MD_FILETYPE>";
										// The trailing comma in the "0," format divides by 1000
										// and rounds, so the size is written in thousands of
										// bytes: 2,600 bytes becomes "3" and 400 bytes becomes
										// "0".
										string strSizeCorrected = size.ToString("0,"); ;
										strAttachment += @"<MD_FILESIZE>" + strSizeCorrected + @"</MD_FILESIZE>";

										if (contentId.Length > 0)
											strAttachment += @"<MD_UNIQUEID>" + contentId + @"</MD_UNIQUEID>";

										strAttachment += @"<MD_SHORTMIMETYPE>" + attachment.MimeTag.ToString() + @"</MD_SHORTMIMETYPE>";

										strAttachment += @"<MD_FILENAME>" + attachmentFilePath + @"</MD_FILENAME>";

										string strControlPathToRemove = string.Empty;
										string strControlPath = attachmentPath;

										// This removes as many leading characters as the Text of
										// txtDestination has, plus one for the
										// separator. For example, with a 10-character Text, the
										// first 11 characters go, and the rest, with slashes
										// flipped, becomes a link prefixed by "../".
										strControlPathToRemove = strControlPath.Remove(0, txtDestination.Text.ToString().Length + 1);
										strControlPathToRemove = strControlPathToRemove.Replace(@"\", "/");
										strAttachment += @"<MD_FILEURL>" + @"../" + strControlPathToRemove + @"</MD_FILEURL>";

										strAttachment += @"</MD_ATTACHMENT>";

										strImagesAppend += strAttachment;
									}
								}
								catch
								{

								}
							}
						}
					}

					// Unlike the MAPI loop, every attachment of the parsed message is saved,
					// whether or not the body mentions it. Its type comes only from the text after
					// the last dot in its name, and its MIME type comes from the content type.
					foreach (Aspose.Email.Attachment attachment in simpleMessage.Attachments)
					{
						try
						{
							// Each attachment has its own try, so a failing save or a missing
							// content type skips just that entry.
							string attachmentPath = strImagePaths + @"\" + Path.GetFileName(attachment.Name);

							attachment.Save(attachmentPath);

							if (System.IO.File.Exists(attachmentPath))
							{
								long size = new System.IO.FileInfo(attachmentPath).Length;
								string strAttachment = @"<MD_ATTACHMENT>";
								string extension = string.Empty;
								int pos = attachment.Name.LastIndexOf('.');
								if (pos != -1)
								{
									extension = attachment.Name.Substring(pos + 1);
								}
								strAttachment += @"<MD_FILETYPE>" + extension + @"</MD_FILETYPE>";
								string strSizeCorrected = size.ToString("0,"); ;
								strAttachment += @"<MD_FILESIZE>" + strSizeCorrected + @"</MD_FILESIZE>";

								strAttachment += @"<MD_SHORTMIMETYPE>" + attachment.ContentType.MediaType.ToString() + @"</MD_SHORTMIMETYPE>";

								strAttachment += @"<MD_FILENAME>" + attachment.Name + @"</MD_FILENAME>";

								string strControlPathToRemove = string.Empty;
								string strControlPath = attachmentPath;

								strControlPathToRemove = strControlPath.Remove(0, txtDestination.Text.ToString().Length + 1);
								strControlPathToRemove = strControlPathToRemove.Replace(@"\", "/");
								strAttachment += @"<MD_FILEURL>" + @"../" + strControlPathToRemove + @"</MD_FILEURL>";

								strAttachment += @"</MD_ATTACHMENT>";

								strImagesAppend += strAttachment;
							}
						}
						catch
						{

						}
					}


					// The closing wrapper tag is added under the same condition that opened it.
					// The whole block is then inserted just before the first <MD_BODYTEXT tag; if
					// that tag is absent, Insert throws and the attachment block is dropped.
					if (simpleMessage.Attachments.Count > 0 || msg.Attachments.Count > 0)
					{
						strImagesAppend += @"</MD_EMAILTEMP>";
						string base64EMLFileName = @"<MD_BODYTEXT";
						int startIdx = s.IndexOf(base64EMLFileName, 0);
						s = s.Insert(startIdx, strImagesAppend);
					}
				}
				catch
				{

				}

				//add body 
				try
				{
					string base64BodyStartTag = string.Empty;
					string base64BodyEndTag = string.Empty;

					// The body is taken from the HTML or the plain text field depending on the
					// MAPI body type, and only the matching template element is replaced.
					if (msg.BodyType == BodyContentType.Html)
					{ 
						// These markers carry no angle brackets. The span removed therefore starts
						// after the template's "<" and ends before its closing ">", and those
						// characters stay around the rebuilt "MD_BODYHTML>…</MD_BODYHTML" text,
						// giving a complete element again.
						base64BodyStartTag = "MD_BODYHTML";
						base64BodyEndTag = "/MD_BODYHTML";
					}
					else
					{ 
						base64BodyStartTag = "MD_BODYTEXT";
						base64BodyEndTag = "/MD_BODYTEXT";
					}

					int startIdx = s.IndexOf(base64BodyStartTag, 0);
					int endIdx = s.IndexOf(base64BodyEndTag, startIdx);
					endIdx += base64BodyEndTag.Length;
					s = s.Remove(startIdx, endIdx - startIdx);

					string strBodyAppend = string.Empty;
					string strBody = string.Empty;

					if (msg.BodyType == BodyContentType.Html)
						strBody = msg.BodyHtml;
					else
						strBody = msg.Body;

					// Non-breaking-space and zero-width-space entities are turned into plain
					// spaces before the body is embedded.
					strBody = strBody.Replace("&nbsp;", " ");
					strBody = strBody.Replace("&#8203;", " ");
					strBodyAppend = base64BodyStartTag + @">" + strBody + @"<" + base64BodyEndTag;
					s = s.Insert(startIdx, strBodyAppend);
				}
				catch
				{
				}				

				try
				{

					string strCCAppend = string.Empty;

					// The CC element is built only when there is at least one CC address. It
					// starts with an empty private-email node and an SMTP address type, then gets
					// one address node per recipient.
					if (simpleMessage.CC.Count > 0)
						strCCAppend = string.Empty +
							@"<MD_EMAILCC>" +
							@"<MD_PRIVEMAIL>" + @"</MD_PRIVEMAIL>" +
							@"<MD_ADDRESSTYPE>" + @"SMTP" + @"</MD_ADDRESSTYPE>"; ;

					for (int iCounter = 0; iCounter < simpleMessage.CC.Count; iCounter++)
					{
						string strCCUserPart = simpleMessage.CC[iCounter].User;
						string strCCEMailPart = simpleMessage.CC[iCounter].Address;

						strCCAppend += @"<MD_ADDRESS>";
						strCCAppend += @"<MD_EMAILNODE>" + @"<MD_EMAILNODEVALUE>" + strCCEMailPart + @"</MD_EMAILNODEVALUE>" + @"</MD_EMAILNODE>";
						strCCAppend += @"<MD_NAMENODE>" + @"<MD_NAMENODEVALUE>" + strCCUserPart + @"</MD_NAMENODEVALUE>" + @"</MD_NAMENODE>";
						strCCAppend += @"<MD_ADDITIONALFIELDS>" + @"</MD_ADDITIONALFIELDS>" + @"</MD_ADDRESS>";
					}

					if (simpleMessage.CC.Count > 0)
						strCCAppend += @"</MD_EMAILCC>";

					// No CC element is removed from the template; the new block is inserted
					// immediately ahead of the first To start tag.
					if (simpleMessage.CC.Count > 0 && strCCAppend.Length > 0)
					{
						string base64CCStartTag = @"<MD_EMAILTO>";
						int startCCIdx = s.IndexOf(base64CCStartTag, 0);
						s = s.Insert(startCCIdx, strCCAppend);
					}

				}
				catch
				{
				}


				try
				{
					// The template's From element is removed whole and rebuilt at the same index.
					// It always holds the SMTP header, and each From address adds its email and
					// name nodes.
					string base64FromTag = @"<MD_EMAILFROM>";
					string base64EMLFromTag = @"</MD_EMAILFROM>";
					int startFromIdx = s.IndexOf(base64FromTag, 0);
					int endFromIdx = s.IndexOf(base64EMLFromTag, startFromIdx);
					endFromIdx += base64EMLFromTag.Length;
					s = s.Remove(startFromIdx, endFromIdx - startFromIdx);

					string strFromAppend = string.Empty +
						@"<MD_EMAILFROM>" +
						@"<MD_PRIVEMAIL>" + @"</MD_PRIVEMAIL>" +
						@"<MD_ADDRESSTYPE>" + @"SMTP" + @"</MD_ADDRESSTYPE>";
					for (int iCounter = 0; iCounter < simpleMessage.From.Count; iCounter++)
					{
						string strFromUserPart = simpleMessage.From[iCounter].User;
						string strFromEMailPart = simpleMessage.From[iCounter].Address;

						strFromAppend += @"<MD_ADDRESS>";
						strFromAppend += @"<MD_EMAILNODE>" + @"<MD_EMAILNODEVALUE>" + strFromEMailPart + @"</MD_EMAILNODEVALUE>" + @"</MD_EMAILNODE>";
						strFromAppend += @"<MD_NAMENODE>" + @"<MD_NAMENODEVALUE>" + strFromUserPart + @"</MD_NAMENODEVALUE>" + @"</MD_NAMENODE>";
						strFromAppend += @"<MD_ADDITIONALFIELDS>" + @"</MD_ADDITIONALFIELDS>" + @"</MD_ADDRESS>";

					}

					strFromAppend += @"</MD_EMAILFROM>";
					s = s.Insert(startFromIdx, strFromAppend);
				}
				catch
				{
				}

				//insert to
				try
				{
					// This works the same way as the From element. Because the CC block was
					// inserted before the To tag and uses a different tag name, this search still
					// finds the template's own To element.
					string base64ToTag = @"<MD_EMAILTO>";
					string base64EMLToTag = @"</MD_EMAILTO>";
					int startToIdx = s.IndexOf(base64ToTag, 0);
					int endtoIdx = s.IndexOf(base64EMLToTag, startToIdx);
					endtoIdx += base64EMLToTag.Length;
					s = s.Remove(startToIdx, endtoIdx - startToIdx);

					string strToAppend = string.Empty +
						@"<MD_EMAILTO>" +
						@"<MD_PRIVEMAIL>" + @"</MD_PRIVEMAIL>" +
						@"<MD_ADDRESSTYPE>" + @"SMTP" + @"</MD_ADDRESSTYPE>";

					for (int iCounter = 0; iCounter < simpleMessage.To.Count; iCounter++)
					{
						string strToUserPart = simpleMessage.To[iCounter].User;
						string strToEMailPart = simpleMessage.To[iCounter].Address;

						strToAppend += @"<MD_ADDRESS>";
						strToAppend += @"<MD_EMAILNODE>" + @"<MD_EMAILNODEVALUE>" + strToEMailPart + @"</MD_EMAILNODEVALUE>" + @"</MD_EMAILNODE>";
						strToAppend += @"<MD_NAMENODE>" + @"<MD_NAMENODEVALUE>" + strToUserPart + @"</MD_NAMENODEVALUE>" + @"</MD_NAMENODE>";
						strToAppend += @"<MD_ADDITIONALFIELDS>" + @"</MD_ADDITIONALFIELDS>" + @"</MD_ADDRESS>";

					}

					strToAppend += @"</MD_EMAILTO>";
					s = s.Insert(startToIdx, strToAppend);
				}
				catch
				{
				}

				//subject
				try
				{
					// The subject comes from the MAPI message, not the parsed one, and replaces
					// the whole template element at its original position.
					string base64SubjectTag = @"<MD_EMAILSUBJECT>";
					string base64EMLSubjectTag = @"</MD_EMAILSUBJECT>";
					int startFromIdx = s.IndexOf(base64SubjectTag, 0);
					int endFromIdx = s.IndexOf(base64EMLSubjectTag, startFromIdx);
					endFromIdx += base64EMLSubjectTag.Length;
					s = s.Remove(startFromIdx, endFromIdx - startFromIdx);

					string strSubjectAppend = string.Empty;
					strSubjectAppend = (base64SubjectTag + msg.Subject + base64EMLSubjectTag);
					s = s.Insert(startFromIdx, strSubjectAppend);
				}
				catch
				{
				}

				try
				{
					string base64MailDateTag = @"<MD_EMAILDATE>";
					string base64EMLMailDateTag = @"</MD_EMAILDATE>";
					int startDateFromIdx = s.IndexOf(base64MailDateTag, 0);
					int endDateFromIdx = s.IndexOf(base64EMLMailDateTag, startDateFromIdx);
					endDateFromIdx += base64EMLMailDateTag.Length;
					s = s.Remove(startDateFromIdx, endDateFromIdx - startDateFromIdx);

					// The delivery time is written as year-month-day hour:minute:second with no
					// zero padding, so month 3 and minute 7 appear as "3" and "7".
					string strDateAppend = msg.DeliveryTime.Year.ToString() + "-" + msg.DeliveryTime.Month.ToString() + "-" + msg.DeliveryTime.Day.ToString() 
						+ " " + msg.DeliveryTime.Hour.ToString() + ":" + msg.DeliveryTime.Minute.ToString() + ":" + msg.DeliveryTime.Second.ToString();
					string strSubjectAppend = string.Empty;
					strSubjectAppend = (base64MailDateTag + strDateAppend + base64EMLMailDateTag);
					s = s.Insert(startDateFromIdx, strSubjectAppend);
				}
				catch
				{
				}

				try
				{
					// The created timestamp is also filled from the delivery time, not from a
					// separate creation property.
					string base64DateTag = @"<MD_CREATED>";
					string base64EMLDateTag = @"</MD_CREATED>";
					int startDateFromIdx = s.IndexOf(base64DateTag, 0);
					int endDateFromIdx = s.IndexOf(base64EMLDateTag, startDateFromIdx);
					endDateFromIdx += base64EMLDateTag.Length;
					s = s.Remove(startDateFromIdx, endDateFromIdx - startDateFromIdx);

					string strDateAppend = msg.DeliveryTime.Year.ToString() + "-" + msg.DeliveryTime.Month.ToString() + "-" + msg.DeliveryTime.Day.ToString() 
						+ " " + msg.DeliveryTime.Hour.ToString() + ":" + msg.DeliveryTime.Minute.ToString() + ":" + msg.DeliveryTime.Second.ToString();
					string strSubjectAppend = string.Empty;
					strSubjectAppend = (base64DateTag + strDateAppend + base64EMLDateTag);
					s = s.Insert(startDateFromIdx, strSubjectAppend);
				}
				catch
				{
				}

				try
				{
					// The modified timestamp likewise repeats the delivery time, so all three date
					// elements carry the same value.
					string base64DateTag = @"<MD_MODIFIED>";
					string base64EMLDateTag = @"</MD_MODIFIED>";
					int startDateFromIdx = s.IndexOf(base64DateTag, 0);
					int endDateFromIdx = s.IndexOf(base64EMLDateTag, startDateFromIdx);
					endDateFromIdx += base64EMLDateTag.Length;
					s = s.Remove(startDateFromIdx, endDateFromIdx - startDateFromIdx);

					string strDateAppend = msg.DeliveryTime.Year.ToString() + "-" + msg.DeliveryTime.Month.ToString() + "-" + msg.DeliveryTime.Day.ToString() 
						+ " " + msg.DeliveryTime.Hour.ToString() + ":" + msg.DeliveryTime.Minute.ToString() + ":" + msg.DeliveryTime.Second.ToString();
					string strSubjectAppend = string.Empty;
					strSubjectAppend = (base64DateTag + strDateAppend + base64EMLDateTag);
					s = s.Insert(startDateFromIdx, strSubjectAppend);
				}
				catch
				{
				}

				// The subtype is set to IPM.Note only for HTML bodies; for other body types, the
				// template's own subtype text stays.
				if (msg.BodyType == BodyContentType.Html)
				{
					try
					{
						string base64IPMTag = @"<MD_SUBMESSAGETYPE>";
						string base64EMLIPMTag = @"</MD_SUBMESSAGETYPE>";
						int startIPMIdx = s.IndexOf(base64IPMTag, 0);
						int endIPMIdx = s.IndexOf(base64EMLIPMTag, startIPMIdx);
						endIPMIdx += base64EMLIPMTag.Length;
						s = s.Remove(startIPMIdx, endIPMIdx - startIPMIdx);

						string strIPMTagAppend = base64IPMTag + @"IPM.Note" + base64EMLIPMTag;						
						s = s.Insert(startIPMIdx, strIPMTagAppend);
					}
					catch
					{
					}
				}

				// The edited string is encoded back to UTF-8 and overwrites the copied template,
				// so every section that succeeded is saved even if others were skipped.
				byte[] updatedlastupdatedfile = System.Text.Encoding.UTF8.GetBytes(s);
				System.IO.File.WriteAllBytes(emlFilePath, updatedlastupdatedfile);
			}
			catch
			{
				throw;
			}
		}
	}
}
