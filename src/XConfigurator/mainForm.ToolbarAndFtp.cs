/*
 * Connects the configuration window's toolbar, field checks and file transfers. Toolbar clicks are
 * routed by button position to the new, open, save and FTP actions. Loads go through avaConf.Read
 * and then populateLabels, and saves go through populateAvaConf and then avaConf.write, so the
 * form and avaConf stay in step in that order. Each FTP action builds a fresh FtpClient from the
 * Xbox connection text boxes, and the test buttons log every step to tbTest. Connection settings
 * live in config.xml beside the executable; btSave_Click writes them and btReload_Click reads them
 * back one node at a time through readXml.
 */
namespace XConfigurator
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Diagnostics;
	using System.IO;
	using Avalaunch;
	using FtpClient;

	public partial class mainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Cancelling the Validating event keeps focus in the box, and selecting the whole text
		/// lets the user retype it at once; validateInt decides what counts as valid. The four
		/// handlers below follow the same pattern for their own boxes.
		/// </summary>
		private void tbUserMenuEmulsPath2ScanLevel_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(!validateInt(this.tbUserMenuEmulsPath2ScanLevel.Text))			
			{
				e.Cancel = true;
				this.tbUserMenuEmulsPath2ScanLevel.Select(0, this.tbUserMenuEmulsPath2ScanLevel.Text.Length);
			}
		}

		private void tbUserMenuGamesPath1ScanLevel_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(!validateInt(this.tbUserMenuGamesPath1ScanLevel.Text))			
			{
				e.Cancel = true;
				this.tbUserMenuGamesPath1ScanLevel.Select(0, this.tbUserMenuGamesPath1ScanLevel.Text.Length);
			}
		}

		private void tbUserMenuGamesPath2ScanLevel_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(!validateInt(this.tbUserMenuGamesPath2ScanLevel.Text))			
			{
				e.Cancel = true;
				this.tbUserMenuGamesPath2ScanLevel.Select(0, this.tbUserMenuGamesPath2ScanLevel.Text.Length);
			}		
		}

		private void tbUserMenuAppsPath1ScanLevel_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(!validateInt(this.tbUserMenuAppsPath1ScanLevel.Text))			
			{
				e.Cancel = true;
				this.tbUserMenuAppsPath1ScanLevel.Select(0, this.tbUserMenuAppsPath1ScanLevel.Text.Length);
			}		
		}

		private void tbUserMenuAppsPath2ScanLevel_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(!validateInt(this.tbUserMenuAppsPath2ScanLevel.Text))			
			{
				e.Cancel = true;
				this.tbUserMenuAppsPath2ScanLevel.Select(0, this.tbUserMenuAppsPath2ScanLevel.Text.Length);
			}		
		}

		/// <summary>
		/// setFileName picks the target first, populateAvaConf copies the form into avaConf before
		/// write, and populateLabels refreshes the form afterwards; a step that throws skips all
		/// later steps.
		/// </summary>
		private void save_Click(object sender, System.EventArgs e)
		{
			try
			{
				fileName = setFileName();
				populateAvaConf();
				avaConf.write(fileName);
				populateLabels();     
			}
			catch(Exception ex)
			{
				// An exception whose message is exactly "Cancel Pressed" ends the save without a
				// message box; any other message is shown to the user.
				if(ex.Message != "Cancel Pressed")
				{
					MessageBox.Show(ex.Message);
				}
			}
		}

		private void about_Click(object sender, System.EventArgs e)
		{
		 aboutForm aboutDialog = new aboutForm();
		 aboutDialog.ShowDialog();
		}
	
		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Buttons are matched by their position in toolBar.Buttons, so inserting or reordering
			// buttons changes which action runs. Positions 4 to 6 are the three save actions that
			// openFromFtp and openFromTemplate enable. An index outside 0 to 7 does nothing.
			switch (toolBar.Buttons.IndexOf(e.Button))
			{
				case 0:
					newMenuItem_Click(sender, e);
					break;
				case 1:
					openFromTemplate();
					break;
				case 2:
					open_Click(sender, e);
					break;
				case 3:
					openFromFtp();
					break;
				case 4:
					save_Click(sender, e);
					break;
				case 5:
					saveToFtp();
					break;
				case 6:
					saveToTemplate();
					break;
				case 7:
					about_Click(sender, e);
					break;
			}		
		}

		#region FTP


		private void btFtpReboot_Click(object sender, System.EventArgs e)
		{
			reboot();
		}

		/// <summary>
		/// Logs in with the connection text boxes and sends the raw SITE REBOOT command. Nothing
		/// here catches exceptions, so a failure reaches the caller: saveToFtp catches it, but
		/// btFtpReboot_Click does not.
		/// </summary>
		private void reboot()
		{
			//reboot
			FtpClient ftpc = new FtpClient();
			ftpc.Server = this.tbXboxIP.Text;
			ftpc.Username = tbXboxUserName.Text;
			ftpc.Password = tbXboxPassword.Text;
			ftpc.Login();
			ftpc.RawCommand("SITE REBOOT");
			ftpc.Close();

		}

		private void btFtpShutdown_Click(object sender, System.EventArgs e)
		{
			shutdown();
		}

		/// <summary>
		/// Same sequence as reboot but sends SITE SHUTDOWN, and exceptions also reach the caller.
		/// </summary>
		private void shutdown()
		{
			//shutdown
			FtpClient ftpc = new FtpClient();
			ftpc.Server = this.tbXboxIP.Text;
			ftpc.Username = tbXboxUserName.Text;
			ftpc.Password = tbXboxPassword.Text;
			ftpc.Login();
			ftpc.RawCommand("SITE SHUTDOWN");
			ftpc.Close();
		}

		private void btTestConnect_Click(object sender, System.EventArgs e)
		{

			// Each step appends a line to tbTest and calls Application.DoEvents, so the log
			// repaints while the blocking FTP calls run on the UI thread.
			tbTest.Text = tbTest.Text + "\r\nTesting Connection... Please wait...";
			Application.DoEvents();
			try
			{
				FtpClient ftpc = new FtpClient();
				ftpc.Server = this.tbXboxIP.Text;
				ftpc.Username = tbXboxUserName.Text;
				ftpc.Password = tbXboxPassword.Text;
				tbTest.Text = tbTest.Text + "\r\nLogging In";
				Application.DoEvents();	
				ftpc.Login();
				// After each FTP call, the client's ftpmessage text is appended to the log.
				tbTest.Text = tbTest.Text + "\r\n" + ftpc.ftpmessage;
				Application.DoEvents();	
				tbTest.Text = tbTest.Text + "\r\nExecuting test PWD";
				Application.DoEvents();	
				ftpc.PWD();
				tbTest.Text = tbTest.Text + "\r\n" + ftpc.ftpmessage;
				Application.DoEvents();	
				tbTest.Text = tbTest.Text + "\r\nClosing Connection";
				Application.DoEvents();	
				ftpc.Close();
				tbTest.Text = tbTest.Text + "\r\n" + ftpc.ftpmessage;
				Application.DoEvents();	
				tbTest.Text = tbTest.Text + "\r\nStatus: Connection successfully tested";
				Application.DoEvents();	
			}
			catch (Exception ex)
			{
				// The first exception ends the sequence, so the log shows how far the test got
				// before the error.
				this.tbTest.Text = this.tbTest.Text + "\r\nStatus: Error "+ex.Message;
			}

			
		}

		private void btTestDir_Click(object sender, System.EventArgs e)
		{
			tbTest.Text = tbTest.Text + "\r\nTesting directory... Please wait...";
			Application.DoEvents();
			try
			{
				FtpClient ftpc = new FtpClient();
				ftpc.Server = this.tbXboxIP.Text;
				ftpc.Username = tbXboxUserName.Text;
				ftpc.Password = tbXboxPassword.Text;
				tbTest.Text = tbTest.Text + "\r\nLogging In";
				Application.DoEvents();	
				ftpc.Login();
				tbTest.Text = tbTest.Text + "\r\n" + ftpc.ftpmessage;
				Application.DoEvents();	
				tbTest.Text = tbTest.Text + "\r\nChanging to directory";
				Application.DoEvents();	
				// Unlike the connection test, this checks that tbXboxPath can be entered; PWD then
				// reports the directory the server is in.
				ftpc.ChangeDir(tbXboxPath.Text);
				ftpc.PWD();
				tbTest.Text = tbTest.Text + "\r\n" + ftpc.ftpmessage;
				Application.DoEvents();	
				tbTest.Text = tbTest.Text + "\r\nClosing Connection";
				Application.DoEvents();	
				ftpc.Close();
				tbTest.Text = tbTest.Text + "\r\n" + ftpc.ftpmessage;
				Application.DoEvents();	
				tbTest.Text = tbTest.Text + "\r\nDirectory successfully tested";
				Application.DoEvents();	
			}
			catch (Exception ex)
			{
				this.tbTest.Text = this.tbTest.Text + "\r\nError "+ex.Message;
			}
		}

		private void btTestFile_Click(object sender, System.EventArgs e)
		{
			tbTest.Text = tbTest.Text + "\r\nTesting file... Please wait...";
			Application.DoEvents();
			try
			{
				FtpClient ftpc = new FtpClient();
				// Only this test turns on VerboseDebugging for the client.
				ftpc.VerboseDebugging = true; 
				ftpc.Server = this.tbXboxIP.Text;
				ftpc.Username = tbXboxUserName.Text;
				ftpc.Password = tbXboxPassword.Text;
				tbTest.Text = tbTest.Text + "\r\nLogging In";
				Application.DoEvents();	
				ftpc.Login();
				tbTest.Text = tbTest.Text + "\r\n" + ftpc.ftpmessage;
				Application.DoEvents();	
				tbTest.Text = tbTest.Text + "\r\nChanging to directory";
				Application.DoEvents();	
				ftpc.ChangeDir(tbXboxPath.Text);
				ftpc.PWD();
				tbTest.Text = tbTest.Text + "\r\n" + ftpc.ftpmessage;
				Application.DoEvents();	
				tbTest.Text = tbTest.Text + "\r\nTrying to get the file";
				Application.DoEvents();	
				// Fetches tbXboxFileName from the directory just entered, the same name that
				// openFromFtp downloads and then reads.
				ftpc.Download(tbXboxFileName.Text, false);
				tbTest.Text = tbTest.Text + "\r\n" + ftpc.ftpmessage;
				Application.DoEvents();	
				tbTest.Text = tbTest.Text + "\r\nClosing Connection";
				Application.DoEvents();	
				ftpc.Close();
				tbTest.Text = tbTest.Text + "\r\n" + ftpc.ftpmessage;
				Application.DoEvents();	
				tbTest.Text = tbTest.Text + "\r\nFile successfully tested";
				Application.DoEvents();	
			}
			catch (Exception ex)
			{
				this.tbTest.Text = this.tbTest.Text + "\r\nError "+ex.Message;
			}


		}

		private void openFromFtp()
		{
			try
			{
				FtpClient ftpc = new FtpClient();
				ftpc.Server = this.tbXboxIP.Text;
				ftpc.Username = tbXboxUserName.Text;
				ftpc.Password = tbXboxPassword.Text;
				ftpc.ChangeDir(this.tbXboxPath.Text);
				ftpc.Download(this.tbXboxFileName.Text,false);
				ftpc.Close();
				// The download lands beside the executable under the name tbXboxFileName holds, and
				// that file is read next.
				string currDir = Application.ExecutablePath.Substring(0, Application.ExecutablePath.LastIndexOf(Path.DirectorySeparatorChar));
				avaConf.Read(currDir + "\\" + this.tbXboxFileName.Text);
				populateLabels(); 
				
				// The settings groups and the three save buttons are enabled only after a
				// configuration has been read. If anything above throws, they keep their previous
				// state.
				this.gbSntp.Enabled = true;
				this.gbProxy.Enabled = true;
				this.gbNetwork.Enabled = true;
				this.gbFtp.Enabled = true;
				this.gbQuickStart.Enabled = true;
				this.gbRightTrigger.Enabled = true;
				this.gbAButton.Enabled = true;
				this.gbBButton.Enabled = true;
				this.gbXButton.Enabled = true;
				this.gbYButton.Enabled = true;
				this.gbSkin.Enabled = true;
				this.gbIrc.Enabled = true;
				this.gbUser.Enabled = true;
				this.gbPreferences.Enabled = true;
				this.gbSound.Enabled = true;
				this.gbLauncher.Enabled = true;
				this.gbTelnet.Enabled = true;
				this.gbMenuFont.Enabled = true;
				this.gbMenuMediaPlayer.Enabled = true;
				this.gbMenuEmuls.Enabled = true;
				this.gbMenuGames.Enabled = true;
				this.gbMenuApps.Enabled = true;
				this.gbMenuMisc.Enabled = true;
				this.toolBar.Buttons[4].Enabled = true;
				this.toolBar.Buttons[5].Enabled = true;
				this.toolBar.Buttons[6].Enabled = true;
			}
			catch (Exception)
			{
				// Every failure gives this one message, whatever its cause, and the exception text
				// is not shown.
				MessageBox.Show("Error, please check your parameters on the 'Xbox Connect Settings' sheet, test them and try again.");
			}
		}

		private void saveToFtp()
		{
			try
			{
				// The local copy is written first and then uploaded under the same path, so a
				// failed upload still leaves the file named in tbXboxFileName beside the executable
				// overwritten.
				string currDir = Application.ExecutablePath.Substring(0, Application.ExecutablePath.LastIndexOf(Path.DirectorySeparatorChar));
				populateAvaConf();
				avaConf.write(currDir+"\\"+this.tbXboxFileName.Text);
				FtpClient ftpc = new FtpClient();
				ftpc.Server = this.tbXboxIP.Text;
				ftpc.Username = tbXboxUserName.Text;
				ftpc.Password = tbXboxPassword.Text;
				// BinaryMode is set to false before the transfer, and ChangeDir runs before Upload
				// so the file goes into tbXboxPath.
				ftpc.BinaryMode = false;
				ftpc.ChangeDir(this.tbXboxPath.Text);
				ftpc.Upload(currDir+"\\"+this.tbXboxFileName.Text, false);
				ftpc.Close();
				// Reboot or shutdown runs only after the upload connection is closed, and each
				// opens its own connection. An error there is reported with the same message as an
				// upload error.
				if(rbReboot.Checked)
				{
					reboot();
				}
				if(rbShutdown.Checked)
				{
					shutdown();
				}
			}
			catch (Exception)
			{
				MessageBox.Show("Error, please check your parameters on the 'Xbox Connect Settings' sheet, test them and try again.");
			}
		}
		#endregion

		private void btReload_Click(object sender, System.EventArgs e)
		{
			// Example: an executable path of C:\Tools\app.exe gives C:\Tools, so the settings file
			// read below is C:\Tools\config.xml.
			string currDir = Application.ExecutablePath.Substring(0, Application.ExecutablePath.LastIndexOf(Path.DirectorySeparatorChar));
			// Each field reopens and parses config.xml; a missing file throws out of this handler,
			// a missing node gives an empty string.
			tbXboxIP.Text = readXml(currDir + "\\config.xml","/config/xboxip");
			tbXboxUserName.Text = readXml(currDir + "\\config.xml","/config/xboxuser");
			tbXboxPassword.Text = readXml(currDir + "\\config.xml","/config/xboxpass");
			tbXboxPath.Text = readXml(currDir + "\\config.xml","/config/xboxpath");
			tbXboxFileName.Text = readXml(currDir + "\\config.xml","/config/xboxfile");
			afterSave = readXml(currDir + "\\config.xml","/config/aftersave");
			// A value other than reboot, shutdown or nothing, including the empty string from a
			// missing node, matches no case and leaves the radio buttons as they were.
			switch (afterSave)	
			{
				case "reboot":	
					{
						rbReboot.Checked = true;
						rbShutdown.Checked = false;
						rbNothing.Checked = false;
						break;
					}

				case "shutdown":	
					{
						rbReboot.Checked = false;
						rbShutdown.Checked = true;
						rbNothing.Checked = false;
						break;
					}

				case "nothing":	
					{
						rbReboot.Checked = false;
						rbShutdown.Checked = false;
						rbNothing.Checked = true;
						break;
					}

			}
		}

		/// <summary>
		/// Opens fileName, evaluates node as an XPath expression and returns the string value of
		/// the first match. DTDs are skipped and no resolver is set, so external references in the
		/// file are not fetched. The reader is disposed when the using block ends.
		/// </summary>
		private string readXml(string fileName, string node)
		{
			// Example: a node value of "\n  reboot\t" comes back as "reboot". Only tab, CR, LF and
			// space are trimmed, and only at the two ends.
			string trimChars = "\t\r\n ";
			System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
			settings.DtdProcessing = System.Xml.DtdProcessing.Ignore;
			settings.XmlResolver = null;
			using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(fileName, settings))
			{
				System.Xml.XPath.XPathDocument xpathdoc = new System.Xml.XPath.XPathDocument(reader);
				System.Xml.XPath.XPathNavigator nav = xpathdoc.CreateNavigator();
				System.Xml.XPath.XPathNodeIterator ite = nav.Select(node);
				// If nothing matches, MoveNext returns false and Current does not point at a
				// match, so an empty string is returned.
				return ite.MoveNext() ? ite.Current.Value.Trim(trimChars.ToCharArray()) : "";
			}
		}


		private void btSave_Click(object sender, System.EventArgs e)
		{
			string currDir = Application.ExecutablePath.Substring(0, Application.ExecutablePath.LastIndexOf(Path.DirectorySeparatorChar));
			// Overwrites config.xml beside the executable. No WriteStartDocument call is made, so
			// no XML declaration is written. The element names must match the XPath paths that
			// btReload_Click reads.
			System.Xml.XmlTextWriter myXmlTextWriter = new System.Xml.XmlTextWriter (currDir+"\\config.xml",null);
			myXmlTextWriter.Formatting = System.Xml.Formatting.Indented;
			myXmlTextWriter.WriteStartElement("config");
			myXmlTextWriter.WriteStartElement("xboxip");
			myXmlTextWriter.WriteString(this.tbXboxIP.Text);
			myXmlTextWriter.WriteEndElement();
			myXmlTextWriter.WriteStartElement("xboxuser");
			myXmlTextWriter.WriteString(this.tbXboxUserName.Text);
			myXmlTextWriter.WriteEndElement();
			myXmlTextWriter.WriteStartElement("xboxpass");
			myXmlTextWriter.WriteString(this.tbXboxPassword.Text);
			myXmlTextWriter.WriteEndElement();
			myXmlTextWriter.WriteStartElement("xboxpath");
			myXmlTextWriter.WriteString(this.tbXboxPath.Text);
			myXmlTextWriter.WriteEndElement();
			myXmlTextWriter.WriteStartElement("xboxfile");
			myXmlTextWriter.WriteString(this.tbXboxFileName.Text);
			myXmlTextWriter.WriteEndElement();
			myXmlTextWriter.WriteStartElement("aftersave");
			// If no radio button is checked, aftersave is written empty, and btReload_Click then
			// leaves the radio buttons unchanged on reload.
			if (rbReboot.Checked)
			{				
				myXmlTextWriter.WriteString("reboot");
			}
			if (rbShutdown.Checked)
			{
				myXmlTextWriter.WriteString("shutdown");
			}
			if (rbNothing.Checked)
			{	
				myXmlTextWriter.WriteString("nothing");
			}
			myXmlTextWriter.WriteEndElement();
			myXmlTextWriter.WriteEndElement();
			myXmlTextWriter.Flush();
			myXmlTextWriter.Close();
		}


		/// <summary>
		/// Reads template.xml beside the executable into avaConf and stores that path in fileName.
		/// It then enables the settings groups and save buttons the same way openFromFtp does.
		/// </summary>
		private void openFromTemplate()
		{
			try
			{
				string currDir = Application.ExecutablePath.Substring(0, Application.ExecutablePath.LastIndexOf(Path.DirectorySeparatorChar));
				fileName = currDir + "\\template.xml";
				avaConf.Read(fileName);
				populateLabels();
				
				this.gbSntp.Enabled = true;
				this.gbProxy.Enabled = true;
				this.gbNetwork.Enabled = true;
				this.gbFtp.Enabled = true;
				this.gbQuickStart.Enabled = true;
				this.gbRightTrigger.Enabled = true;
				this.gbAButton.Enabled = true;
				this.gbBButton.Enabled = true;
				this.gbXButton.Enabled = true;
				this.gbYButton.Enabled = true;
				this.gbSkin.Enabled = true;
				this.gbIrc.Enabled = true;
				this.gbUser.Enabled = true;
				this.gbPreferences.Enabled = true;
				this.gbSound.Enabled = true;
				this.gbLauncher.Enabled = true;
				this.gbTelnet.Enabled = true;
				this.gbMenuFont.Enabled = true;
				this.gbMenuMediaPlayer.Enabled = true;
				this.gbMenuEmuls.Enabled = true;
				this.gbMenuGames.Enabled = true;
				this.gbMenuApps.Enabled = true;
				this.gbMenuMisc.Enabled = true;
				this.toolBar.Buttons[4].Enabled = true;
				this.toolBar.Buttons[5].Enabled = true;
				this.toolBar.Buttons[6].Enabled = true;
			}
			catch (Exception ex)
			{
				// Applies the same "Cancel Pressed" rule as save_Click.
				if(ex.Message!="Cancel Pressed")
				{
					MessageBox.Show(ex.Message);
				}
			}
		}

		/// <summary>
		/// Writes the current form to template.xml beside the executable, the file openFromTemplate
		/// reads, and sets fileName to that path. There is no try block here, so a write error
		/// propagates out of the toolbar handler.
		/// </summary>
		private void saveToTemplate()
		{
			string currDir = Application.ExecutablePath.Substring(0, Application.ExecutablePath.LastIndexOf(Path.DirectorySeparatorChar));
			fileName = currDir + "\\template.xml";
			populateAvaConf();
			avaConf.write(fileName);
			
		}

		private void llblJalmetroEmail_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Prefixing the label text with mailto: makes the shell hand it to the default mail
			// handler.
			Process.Start("mailto:" + llblJalmetroEmail.Text);
		}

		private void llblJalmetroUrl_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// The label text is passed unchanged to the shell, which opens it with its default
			// handler.
			Process.Start(llblJalmetroUrl.Text);
		}	
	}
}
