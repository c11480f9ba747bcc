using System;
using Aspose.Email;
using System.IO;
using System.Text;
using Aspose.Email.Storage.Pst;
using Aspose.Email.Storage.Mbox;
using Aspose.Email.Mapi;
using System.Diagnostics;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO.Compression;
using System.Windows.Forms.VisualStyles;
using System.Security.Permissions;

namespace MBOXConverterWizard
{
	public partial class MainWindow : System.Windows.Forms.Form
	{
		private void ConvertToPst()
		{
			try
			{
				string MESSAGE_CLASS = string.Empty;
				string strFolderName = string.Empty;
				// first open the PST file
				pstObject = null;
				pstObject = PersonalStorage.Create(txtDestination.Text.Trim(),FileFormatVersion.Unicode);
				pstObject.Store.ChangeDisplayName(sfdBrowse.FileName);

				// we will now copy the messages from all mbox files one by one
				int intStriplen = strSourceDirectory.Length;
				for  (int intMBOXMainCounter = 0;
					intMBOXMainCounter<srcMboxFiles.Count;
					intMBOXMainCounter++)
				{
					try
					{
						if  (m_bStop)
						{
							break;
						}
						bool bEnableThreading = false;
						// check if message is attached with parent mbox file
						int attchedStatus = CheckMboxFile(srcMboxFiles[intMBOXMainCounter].ToString());
						if (attchedStatus == -1)	{
							// file is not accessible
							UpdateUIValues();
							return;

						}else if (attchedStatus == 1)	{
							// file is attached to a parent mbox file, this message may be base64 encoded or inline
							bEnableThreading = true;
						}
						// add a folder in PST corresponding to the file name
						FolderInfo objMailFolder = null;
						string strFilePath = string.Empty;
						int intPos = strSourceDirectory.ToString().LastIndexOf('\\');
						if  (intPos!=-1)
						{
							strFilePath = strSourceDirectory.ToString().Substring(intPos+1);
							if (strFilePath.Length>4)
							{
								string strExtension = strFilePath.Substring(strFilePath.Length-4,4);
								if (strExtension.ToLower() == ".zip") {
									strFilePath = strFilePath.Replace(".zip","");
								}
							}


							try
							{
								objMailFolder = pstObject.CreatePredefinedFolder(strFilePath,
									StandardIpmFolder.Inbox);
							}
							catch
							{
								objMailFolder = pstObject.GetPredefinedFolder(StandardIpmFolder.Inbox);
							}
						}
						else
						{
							try
							{
								objMailFolder = pstObject.CreatePredefinedFolder("Mails from MBOX File",
									StandardIpmFolder.Inbox);
							}
							catch
							{
								objMailFolder = pstObject.GetPredefinedFolder(StandardIpmFolder.Inbox);
							}
						}

						string strMBOXFilePath = srcMboxFiles[intMBOXMainCounter].ToString().Substring(intStriplen+1);
						if (strMBOXFilePath.Length>4)
						{
							strMBOXFilePath = strMBOXFilePath.Replace(".zip","");
							strMBOXFilePath = strMBOXFilePath.Replace(".mbox","");
							if (strMBOXFilePath.Length>7)
							{
								string strSubExtension = strMBOXFilePath.Substring(strMBOXFilePath.Length-7,7);
								if (strSubExtension.ToLower() == ".tar.gz") strMBOXFilePath = strMBOXFilePath.Substring(0,strMBOXFilePath.Length-7);
							}
							strMBOXFilePath = strMBOXFilePath.Replace(".tar","");
							if (strMBOXFilePath.Length>=4)
							{
								string strMboxExtension = strMBOXFilePath.Substring(strMBOXFilePath.Length-4,4);
								if (strMboxExtension==".zip") strMBOXFilePath = strMBOXFilePath.Replace(".zip","");
							}
						}
						bool bAttachedFolder = false;
						bool bInLineFolder = false;
						if  (srcMboxFiles[intMBOXMainCounter].ToString().ToLower().EndsWith(".evt"))
						{
							bAttachedFolder = true;

							// if this is base64 encoded or inline message file and we need to remove the "_sbd" subfolder so that messages
							// would be added to inbox folder unlike "_sbd"'s subfiles
							int intLastEVT = strMBOXFilePath.LastIndexOf('\\');
							if  (intLastEVT!=-1)
							{
								strMBOXFilePath = strMBOXFilePath.Substring(0,intLastEVT);

							}
						}
						else if (srcMboxFiles[intMBOXMainCounter].ToString().ToLower().EndsWith(".inline"))
						{
							bInLineFolder = true;
							// if this is base64 encoded or inline message file and we need to remove the "Inline" subfolder so that messages
							// would be added to inbox folder unlike "Inline"'s subfolders
							int intLastEVT = strMBOXFilePath.LastIndexOf('\\');
							if  (intLastEVT!=-1)
							{
								strMBOXFilePath = strMBOXFilePath.Substring(0,intLastEVT);

							}
						}

						intPos = strSourceDirectory.ToString().LastIndexOf('\\');

						// if only a single mbox file is being selected, then use the mbox filename
						if (intPos == -1)
							intPos = srcMboxFiles[intMBOXMainCounter].ToString().LastIndexOf('\\');

						if  (intPos!=-1)
						{
							int intMBOXPos = srcMboxFiles[intMBOXMainCounter].ToString().LastIndexOf('\\');
							if  (intMBOXPos!=-1)
							{
								string strMBOXName = srcMboxFiles[intMBOXMainCounter].ToString().Substring(intMBOXPos+1);
								string strFolderDisplayName = strMBOXName;
								if  (strFolderDisplayName.Length>40)
								{
									strFolderDisplayName = strFolderDisplayName.Remove(0,strFolderDisplayName.Length-40);
									strFolderDisplayName = "..." + strFolderDisplayName;
								}
								// update the display caption of right side PST top folder display
								strCurrentSourceName = strFolderDisplayName;
							}

							strMBOXFilePath = strMBOXFilePath.Replace("_sbd","\\");
							while  (intPos!=-1)
							{

								intPos = strMBOXFilePath.IndexOf('\\');
								if (intPos!=-1)
								{
									// add folder to the PST file
									string strSubFolderName = strMBOXFilePath.Substring(0,intPos);
                                    Aspose.Email.Storage.Pst.FolderInfo objSubFolder = objMailFolder.GetSubFolder(strSubFolderName);

                                    if (objSubFolder == null)
                                        objMailFolder = objMailFolder.AddSubFolder(strSubFolderName);
                                    else
                                        objMailFolder = objSubFolder;

									//replace name
									strMBOXFilePath = strMBOXFilePath.Remove(0,intPos+1);
								}
								else
								{
                                    //this is a file, Add messages to a subfolder
                                    if (bEnableThreading)
                                    {
                                        Aspose.Email.Storage.Pst.FolderInfo objSubFolder = objMailFolder.GetSubFolder(strMBOXFilePath);
                                        if (objSubFolder == null)
                                            objMailFolder = objMailFolder.AddSubFolder(strMBOXFilePath);
                                        else
                                            objMailFolder = objSubFolder;
                                    }
                                    else if (bAttachedFolder)
                                    {
                                        Aspose.Email.Storage.Pst.FolderInfo objSubFolder = objMailFolder.GetSubFolder(strMBOXFilePath);
                                        if (objSubFolder == null)
                                            objMailFolder = objMailFolder.AddSubFolder(strMBOXFilePath, "IPF.Note.Base64");
                                        else
                                            objMailFolder = objSubFolder;
                                    }
                                    else if (bInLineFolder)
                                    {
                                        Aspose.Email.Storage.Pst.FolderInfo objSubFolder = objMailFolder.GetSubFolder(strMBOXFilePath);
                                        if (objSubFolder == null)
                                            objMailFolder = objMailFolder.AddSubFolder(strMBOXFilePath, "IPF.Note.Inline");
                                        else
                                            objMailFolder = objSubFolder;
                                    }
									break;
								}
							}
						}

						ReadFolderStructure(intMBOXMainCounter, 0, objMailFolder, MESSAGE_CLASS, 
							srcMboxFiles[intMBOXMainCounter].ToString(), "", null, null, null);



					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
				}
				if (pstObject != null) pstObject.Dispose();

				string strMessage;
				if  (m_bStop==true)
					strMessage = "User has abourted the operation, in-complete PST file has been created.";
				else
					strMessage = "The operation has been successfully completed.";

				strMessage += Environment.NewLine + " Destination File: " + txtDestination.Text.Trim();
				string strParentPath = string.Empty;

				int intLastSlash =txtDestination.Text.LastIndexOf('\\');
				if (intLastSlash != -1)
				{
					strParentPath = txtDestination.Text.Substring(0);
					strParentPath = strParentPath.Remove(intLastSlash + 1);
				}

				UpdateUIValues();
				DialogResult dr = TopMostMessageBox.Show(strMessage, m_MesgBoxCaption);

				if  (bShowFollowUpPrompt)
				{
					strMessage = "Do you wish to view log";
					DialogResult dr2 = TopMostMessageBox.Show(strMessage, m_MesgBoxCaption);
				}

				if (Directory.Exists(strParentPath))
					System.Diagnostics.Process.Start("explorer", strParentPath);
			}
			catch (Exception exp)
			{
				DialogResult dr = MessageBox.Show(exp.Message);
				UpdateUIValues();

			}

		}

		private string GetCsvRow(MapiMessage objCurrMessage)
		{
			// formulate comma separated values for importing mbox file into Excel
			string strMessageInfo = string.Empty;
			string disposition = "\"";
			try
			{
				char chrQuotes = '\x0022';				
				char chrDelimiter = ',';				

				// retrieve delivery time
				try 
				{
                    DateTime dtMessageInfo = objCurrMessage.DeliveryTime;
					strMessageInfo += chrQuotes + dtMessageInfo.ToString() + chrQuotes + chrDelimiter;				
				}
				catch
				{
					strMessageInfo += chrQuotes.ToString() + chrQuotes  + chrDelimiter;				
				}

				// retrieve subject
				try
				{
					strMessageInfo += chrQuotes + objCurrMessage.Subject.Replace( "\"","-" ) + chrQuotes + chrDelimiter;				
				}
				catch
				{
					strMessageInfo += chrQuotes.ToString() + chrQuotes  + chrDelimiter;				
				}

				// retrieve Mail Body
				try
				{
					String strBody = objCurrMessage.Body;
					strBody = strBody.Replace("\x0010","");
					strBody = strBody.Replace( "\"","-" );
					if (strBody.Length>32500)
					{
						strBody = strBody.Remove(32500);
					}
					strMessageInfo += chrQuotes + strBody + chrQuotes + chrDelimiter;	
				}
				catch
				{
					strMessageInfo += chrQuotes.ToString() + chrQuotes  + chrDelimiter;				
				}

				// retrieve sender name
				try
				{
					string sender = objCurrMessage.SenderEmailAddress;
					sender = sender.Replace("\x0010","");
					sender = sender.Replace( "\"","-" );
					strMessageInfo += chrQuotes + sender + chrQuotes + chrDelimiter;				
				}
				catch
				{
					strMessageInfo += chrQuotes.ToString() + chrQuotes  + chrDelimiter;				
				}


				// retrieve to address
				try
				{
					String to = objCurrMessage.DisplayTo;
					to = to.Replace("\x0010","");
					to = to.Replace( "\"","-" );
					strMessageInfo += chrQuotes + to + chrQuotes + chrDelimiter;				
				}
				catch
				{
					strMessageInfo += chrQuotes.ToString() + chrQuotes  + chrDelimiter;				
				}

				// retrieve cc
				try
				{
					string cc = objCurrMessage.DisplayCc;
					cc = cc.Replace("\x0010","");
					cc = cc.Replace( "\"","-" );
					strMessageInfo +=  chrQuotes + cc + chrQuotes + chrDelimiter;				
				}
				catch
				{
					strMessageInfo += chrQuotes.ToString() + chrQuotes  + chrDelimiter;				
				}
			}
			catch
			{
			}
			return strMessageInfo;
		}


		
		private void CreateZipMapiMessages(string folderName, string zipFilepath)
		{
			FileStream s = null;
			try
			{

				List<long> LocalHeadersPosition = new List<long>();
				//Compute crc when generate zip file with local header data next.
				var names = Directory.GetFileSystemEntries(folderName, "*", SearchOption.AllDirectories);

				s = File.Create( zipFilepath);

				byte[] utilityCreateZip = new byte[] { 0x50,0x4B,0x03, 0x04, 0x2D,0x00,0x00,
                                                           0x08,0x00,0x00 
                                                       };
				int entryCount = 0;
				
				foreach (var name in names)
				{
					try
					{

						FileInfo fi = new FileInfo(name);
						string entryName = string.Empty;
						entryName = name.Remove(0, (folderName.Length + 1));
						//rename pstfolder name because compatibility exist between pst and zip since it's file name
						entryName = entryName.Replace("\\", ":_dotGigBlob2_:");

						//If it's a Directory end with "\" not allow by ZipArchive.CreateEntry()
						if ((fi.Attributes & FileAttributes.Directory) == FileAttributes.Directory) entryName += ":_dotGigBlob2_:";

						entryCount++;
						long curpos = s.Position;

						//save the hdr local position of current entry
						LocalHeadersPosition.Add(curpos);

						s.Write(utilityCreateZip, 0, 10);

						//writing  Last Modified file time in MS-DOS format 
						try
						{
							byte LASTMODIFIEDFILEDATE = 0x23;
							byte LASTMODIFIEDFILETIME = 0x3E;
							byte DATE = 0xA7;
							byte TIME = 0x4C;
							byte[] lastModifiedFileTime = new byte[] { LASTMODIFIEDFILEDATE, LASTMODIFIEDFILETIME, DATE, TIME };
							s.Write(lastModifiedFileTime, 0, 4);
						}
						catch (Exception exp)
						{
							DialogResult dr = MessageBox.Show(exp.Message);
						}

						string fname = string.Empty;
						int entryLength = 0;
						try
						{
							if ((fi.Attributes & FileAttributes.Directory) != FileAttributes.Directory)
							{
								String filename = name;

								byte[] bytes = File.ReadAllBytes(filename);
								uint crc32 = CRC32.ComputeChecksum(bytes);
								byte[] crc32Bytes = new byte[4];
								crc32Bytes[3] = (byte)(crc32 >> 24);
								crc32Bytes[2] = (byte)(crc32 >> 16);
								crc32Bytes[1] = (byte)(crc32 >> 8);
								crc32Bytes[0] = (byte)(crc32 & 0xff);

								s.Write(crc32Bytes, 0, 4);

								entryLength = bytes.Length;
								fname = Encoding.UTF8.GetString(bytes);
							}
							else
							{
								byte[] emptyBytes = new byte[4];
								s.Write(emptyBytes, 0, 4);
							}
						}
						catch
						{
							s.Write(new byte[4], 0, 4);
						}

						byte[] compressedSizeHdr = new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };
						s.Write(compressedSizeHdr, 0, 8);

						//writing file name length
						string fileNameField = entryName;
						short strLength = (short) Encoding.UTF8.GetByteCount(fileNameField);
						byte LowByte = (byte)strLength;
						byte HighByte = (byte)(strLength >> 8);
						s.WriteByte(LowByte);
						s.WriteByte(HighByte);

						//Extra field length
						byte[] extra = new byte[] { 0x14, 0x00 };

						//writing Extra Field  Length
						s.Write(extra, 0, 2);

						//writing filename
						byte[] fileName = Encoding.UTF8.GetBytes(fileNameField);

						s.Write(fileName, 0, fileName.Length);

						//writing Zip64 extended information tag
						byte[] extendedTimestampTag = new byte[] { 0x01, 0x00, 0x10, 0x00 };

						s.Write(extendedTimestampTag, 0, 4);

						//uncompressed size, low four bytes
						byte[] timestamp = new byte[]
						{
                            (byte)((entryLength & 0xff)),
                            (byte)(entryLength>>8 & 0xff),
                            (byte)(entryLength>>16 & 0xff),
                            (byte)(entryLength>>24 & 0xff)
                        };

						s.Write(timestamp, 0, 4);

						//high four bytes of the size
						byte[] creationCountetms = new byte[4];
						s.Write(creationCountetms, 0, 4);

						//compressed size
						s.Write(timestamp, 0, 4);
						s.Write(creationCountetms, 0, 4);

						//write file content
						if ((fi.Attributes & FileAttributes.Directory) != FileAttributes.Directory)
						{
							String filename = name;
							byte[] fileContent = File.ReadAllBytes(filename);
							s.Write(fileContent, 0, fileContent.Length);
						}

					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
				}

				//After the last central directory record we have the ZIP64 end of central directory record,
				//the ZIP64 end of central directory locator, and the normal end of central directory record
				long offsetOfCentralDir = s.Position;
				//central directory entries 
				byte[] cenDirSignatureHdr= new byte[]{0x50,0x4B,0x01, 0x02, 0x2D,0x00,0x0A,0x00,0x00,
                                           0x08,0x00,0x00 };
				int cenDirCnt = 0;
				int localHeaderIndex = 0;

				foreach (var name in names)
				{
					try
					{
						FileInfo fi = new FileInfo(name);
						string entryName = string.Empty;
						entryName = name.Remove(0, (folderName.Length + 1));
						//rename pstfolder name because compatibility exist between pst and zip since it's file name
						entryName = entryName.Replace("\\", ":_dotGigBlob2_:");

						//If it's a Directory  end with "/"  not allow by ZipArchive.CreateEntry()
						if ((fi.Attributes & FileAttributes.Directory) == FileAttributes.Directory) entryName += ":_dotGigBlob2_:";

						cenDirCnt++;
						s.Write(cenDirSignatureHdr, 0, 12);

						//writing  Last Modified file time in MS-DOS format 
						try
						{
							byte LASTMODIFIEDFILEDATE = 0x23;
							byte LASTMODIFIEDFILETIME = 0x3E;
							byte DATE = 0xA7;
							byte TIME = 0x4C;
							byte[] lastModifiedFileTime = new byte[] { LASTMODIFIEDFILEDATE, LASTMODIFIEDFILETIME, DATE, TIME };
							s.Write(lastModifiedFileTime, 0, 4);
						}
						catch (Exception exp)
						{
							DialogResult dr = MessageBox.Show(exp.Message);
						}

						string fname = string.Empty;
						int entryLength = 0;


						try
						{
							if ((fi.Attributes & FileAttributes.Directory) != FileAttributes.Directory)
							{
								String filename = name;
								byte[] bytes = File.ReadAllBytes(filename);
								uint crc32 = CRC32.ComputeChecksum(bytes);
								byte[] crc32Bytes = new byte[4];
								crc32Bytes[3] = (byte)(crc32 >> 24);
								crc32Bytes[2] = (byte)(crc32 >> 16);
								crc32Bytes[1] = (byte)(crc32 >> 8);
								crc32Bytes[0] = (byte)(crc32 & 0xff);

								s.Write(crc32Bytes, 0, 4);

								entryLength = bytes.Length;
								fname = Encoding.UTF8.GetString(bytes);
							}
							else
							{
								byte[] emptyBytes = new byte[4];
								s.Write(emptyBytes, 0, 4);
							}
						}
						catch
						{
							s.Write(new byte[4], 0, 4);
						}

						byte[] compressedSizeHdr = new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };
						s.Write(compressedSizeHdr, 0, 8);

						//writing file name length
						short strLength = (short) Encoding.UTF8.GetByteCount(entryName);
						byte LowByte = (byte)strLength;
						s.WriteByte(LowByte);
						byte HighByte = (byte)(strLength >> 8);
						s.WriteByte(HighByte);

						//writing Extra Field  Length
						byte[] extra = new byte[] { 0x1C, 0x00 };
						s.Write(extra, 0, 2);

						//comment length, disk number start, internal attributes and low bytes of external attributes
						byte[] placeHolderHdr = new byte[8];

						s.Write(placeHolderHdr, 0, 8);

						byte[] unknownHdr= new byte[] { 0xED, 0x41, 0xFF, 0xFF,0xFF,0xFF };

						s.Write(unknownHdr, 0, 6);

						//writing filename
						byte[] fileName = Encoding.UTF8.GetBytes(entryName);

						s.Write(fileName, 0, fileName.Length);

						//writing Zip64 extended information tag
						byte[] extendedTimestampTag = new byte[] { 0x01, 0x00, 0x18, 0x00 };

						s.Write(extendedTimestampTag, 0, 4);

						//uncompressed size, low four bytes
						byte[] timestamp = new byte[]{
                                                      (byte)((entryLength & 0xff)),
                                                      (byte)(entryLength>>8 & 0xff),
                                                      (byte)(entryLength>>16 & 0xff),
                                                      (byte)(entryLength>>24 & 0xff)
                                                    };

						s.Write(timestamp, 0, 4);
						//high four bytes of the size
						byte[] creationCountetms = new byte[4];

						s.Write(creationCountetms, 0, 4);

						//compressed size
						s.Write(timestamp, 0, 4);

						s.Write(creationCountetms, 0, 4);

						//offset of the local header
						byte[] localHeaderOffsetBytes = new byte[8];

						localHeaderOffsetBytes[7] = (byte)(LocalHeadersPosition[localHeaderIndex] >> 56 & 0xff);
						localHeaderOffsetBytes[6] = (byte)(LocalHeadersPosition[localHeaderIndex] >> 48 & 0xff);
						localHeaderOffsetBytes[5] = (byte)(LocalHeadersPosition[localHeaderIndex] >> 40 & 0xff);
						localHeaderOffsetBytes[4] = (byte)(LocalHeadersPosition[localHeaderIndex] >> 32 & 0xff);
						localHeaderOffsetBytes[3] = (byte)(LocalHeadersPosition[localHeaderIndex] >> 24 & 0xff);
						localHeaderOffsetBytes[2] = (byte)(LocalHeadersPosition[localHeaderIndex] >> 16 & 0xff);
						localHeaderOffsetBytes[1] = (byte)(LocalHeadersPosition[localHeaderIndex] >> 8 & 0xff);
						localHeaderOffsetBytes[0] = (byte)(LocalHeadersPosition[localHeaderIndex] & 0xff);

						s.Write(localHeaderOffsetBytes, 0, 8);
						localHeaderIndex++;
					}
					catch { }
				}

				long endOfCentralDirPos = s.Position;
				//zip64 end of the central directory record
                byte[] zip64EndOfCentDirRec = new byte[]{0x50,0x4B,0x06, 0x06,0x2C,0x00,0x00,0x00,0x00,0x00, 0x00,
                                                             0x00,0x2D,0x00,0x0A,0x00 };
				try
				{
					s.Write(zip64EndOfCentDirRec, 0, zip64EndOfCentDirRec.Length);
				}
				catch { }

				//number of this disk and of the disk with the central directory
				byte[] Utility8Bytes =new byte[]{0, 0, 0, 0, 0, 0, 0, 0};
				s.Write(Utility8Bytes, 0, 8);
                //total number of entries in the central directory on this disk
                byte[] totalNumHdrBytes = new byte[4]{(byte)( LocalHeadersPosition.Count & 0xff),
                                                      (byte)( LocalHeadersPosition.Count>>8 &  0xff),
                                                      (byte)( LocalHeadersPosition.Count>>16 &  0xff),
                                                      (byte)( LocalHeadersPosition.Count>>24 &  0xff)
                };
                s.Write(totalNumHdrBytes, 0, 4);
				s.Write(Utility8Bytes, 0, 4);

				//total number of entries in the central directory
				s.Write(totalNumHdrBytes, 0, 4);
				s.Write(Utility8Bytes, 0, 4);

				//size of the central directory
				byte[] centralDirBytes = new byte[8]{(byte)((endOfCentralDirPos-offsetOfCentralDir) & 0xff),
                                             (byte)((endOfCentralDirPos-offsetOfCentralDir)>>8 & 0xff),
                                             (byte)((endOfCentralDirPos-offsetOfCentralDir)>>16 & 0xff),
                                             (byte)((endOfCentralDirPos-offsetOfCentralDir)>>24 & 0xff),
                                             (byte)((endOfCentralDirPos-offsetOfCentralDir)>>32 & 0xff),
                                             (byte)((endOfCentralDirPos-offsetOfCentralDir)>>40 & 0xff),
                                             (byte)((endOfCentralDirPos-offsetOfCentralDir)>>48 & 0xff),
                                             (byte)((endOfCentralDirPos - offsetOfCentralDir) >> 56  & 0xff)
                                             };

				s.Write(centralDirBytes, 0, 8);

				//offset of the start of the central directory
				byte[] offsetBytes = new byte[8]{(byte)((offsetOfCentralDir)&0xff),
                                             (byte)((offsetOfCentralDir>>8)&0xff),
                                             (byte)((offsetOfCentralDir>>16)&0xff),
                                             (byte)((offsetOfCentralDir>>24)&0xff),
                                             (byte)((offsetOfCentralDir>>32)&0xff),
                                             (byte)((offsetOfCentralDir>>40)&0xff),
                                             (byte)((offsetOfCentralDir>>48)&0xff),
                                             (byte)(offsetOfCentralDir >> 56  & 0xff)
                                             };

				s.Write(offsetBytes, 0, 8);

				//zip64 end of central directory locator
				byte[] zip64EndOfCentDirLoc = new byte[4]{0x50, 0x4B ,0x06 ,0x07 };
				try
				{
					s.Write(zip64EndOfCentDirLoc, 0, zip64EndOfCentDirLoc.Length);
				}
				catch { }

				//number of the disk with the zip64 end of central directory record
				s.Write(Utility8Bytes, 0, 4);

				//offset of the zip64 end of central directory record
				byte[] endOfPosBytes = new byte[8]{(byte)((endOfCentralDirPos)& 0xff),
                                               (byte)((endOfCentralDirPos)>>8 & 0xff),
                                               (byte)((endOfCentralDirPos)>>16 & 0xff),
                                               (byte)((endOfCentralDirPos)>>24 & 0xff),
                                               (byte)((endOfCentralDirPos)>>32 & 0xff),
                                               (byte)((endOfCentralDirPos)>>40 & 0xff),
                                               (byte)((endOfCentralDirPos)>>48 & 0xff),
                                               (byte)((endOfCentralDirPos)>>56 & 0xff)
                                             };

				s.Write(endOfPosBytes, 0, 8);

				//Total number of disks
                byte[] totalNumOfDisks = new byte[] { 0x01, 0x00, 0x00, 0x00 };

				s.Write(totalNumOfDisks, 0, totalNumOfDisks.Length);

				//End of the central directory record
                byte[] endCenDirRec = new byte[]{ 0x50, 0x4B, 0x05, 0x06 };
				try
				{
					s.Write(endCenDirRec, 0, endCenDirRec.Length);
				}
				catch { }

				//number of this disk and of the disk with the start of the central directory
				byte[] deskBytes = new byte[]{0xFF,
                                      0xFF,
                                      0xFF,
                                      0xFF
                                      };

				s.Write(deskBytes, 0, 4);

				//number of entries on this disk and in total
				s.Write(deskBytes, 0, 4);

				//size of the central directory
				byte[] cenDirNumBytes = new byte[]{0xFF,0xFF};

				s.Write(cenDirNumBytes, 0, 2);

				s.Write(cenDirNumBytes, 0, 2);

				//offset of the central directory
				s.Write(deskBytes, 0, 4);

				//write Zip Comment length
				byte[] commentLength = new byte[] { 0x00, 0x00 };

				s.Write(commentLength, 0, 2);

				s.Close();

			}
			catch (Exception ex)
			{
				if (s != null) s.Close();
				MessageBox.Show(ex.Message);
			}
		}
	}
}
