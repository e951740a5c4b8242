/*
 * Runs an editor form for an avalaunch.xml settings file. On load it fills four lookup combo boxes
 * and reads connection settings from a config.xml next to the executable. Opening a file picks it
 * through getFileName, reads it into avaConf, copies each setting into a control with
 * populateLabels, and then enables the group boxes and three toolbar buttons. populateAvaConf
 * copies the controls back into avaConf. Cancel and bad file names travel as exceptions whose
 * message text the handlers compare. Validating handlers keep focus in numeric and address boxes
 * until the text parses as an int or a dotted IPv4 address.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace XConfigurator
{
    public partial class mainForm : System.Windows.Forms.Form
    {
		/// <summary>
		/// Entry point. WinForms needs a single-threaded apartment for its COM-based parts, such as
		/// the common file dialogs that getFileName and setFileName show. Application.Run shows the
		/// form and returns when the form closes or when exit_Click calls Application.Exit.
		/// </summary>
		[STAThread]
        static void Main() 
		{
			Application.Run(new mainForm());
		}

		#region mainForm methods

		/// <summary>
		/// The combos get their data sources first, so their value lists exist before
		/// populateLabels later assigns SelectedValue. After that, the five connection boxes and
		/// afterSave are filled from config.xml.
		/// </summary>
		private void mainForm_Load(object sender, System.EventArgs e)
		{
			populateNetworkTypeCombo();
			populateKeyboardTypeCombo();
			populateIdleLedCombo();
			populateBusyLedCombo();

			// config.xml is read from the folder holding the executable, not the working
			// directory. The path is cut at the last directory separator.
			string appPath = Application.ExecutablePath.Substring(0, Application.ExecutablePath.LastIndexOf(Path.DirectorySeparatorChar));
			// Worked path: for an executable at C:\Tools\XConfigurator.exe, appPath is C:\Tools
			// and each call reads C:\Tools\config.xml. A fixed backslash is appended here, while
			// the path was cut at DirectorySeparatorChar. readXml is called once per key with the
			// same path.
			tbXboxIP.Text			= readXml(appPath + "\\config.xml", "/config/xboxip");
			tbXboxUserName.Text		= readXml(appPath + "\\config.xml", "/config/xboxuser");
			tbXboxPassword.Text		= readXml(appPath + "\\config.xml", "/config/xboxpass");
			tbXboxPath.Text			= readXml(appPath + "\\config.xml",	"/config/xboxpath");
			tbXboxFileName.Text		= readXml(appPath + "\\config.xml",	"/config/xboxfile");
			// afterSave keeps the raw string, and the switch below uses it to choose a radio
			// button.
			afterSave				= readXml(appPath + "\\config.xml", "/config/aftersave");

			// Each case sets all three radio buttons, so exactly one is checked whatever was
			// checked before. Matching is case-sensitive, so "Reboot" falls to default. Any other
			// value, including an empty one, leaves the buttons as the designer set them.
			switch(afterSave)
			{
				case "reboot":
					rbReboot.Checked	= true;
					rbShutdown.Checked	= false;
					rbNothing.Checked	= false;
					break;
				case "shutdown":
					rbReboot.Checked	= false;
					rbShutdown.Checked	= true;
					rbNothing.Checked	= false;
					break;
				case "nothing":
					rbReboot.Checked	= false;
					rbShutdown.Checked	= false;
					rbNothing.Checked	= true;
					break;
				default:
					break;

			}

		}

		/// <summary>
		/// Builds a two-row table with a display column "name" and a stored column "value".
		/// cbNetworkType shows "DHCP" or "Static IP", while its SelectedValue is "dhcp" or
		/// "static". Those are the strings that populateLabels and populateAvaConf exchange with
		/// avaConf.network_type.
		/// </summary>
		private void populateNetworkTypeCombo()
		{
			object[]	arrSource   = new object[2];
			// The DataSet and its table are local, and the combo keeps them reachable through its
			// DataSource.
			DataSet		dsSource	= new DataSet();
		
			dsSource.Tables.Add("table");
			dsSource.Tables["table"].Columns.Add("name");
			dsSource.Tables["table"].Columns.Add("value");
		
			arrSource[0] = "DHCP";
			arrSource[1] = "dhcp";

			// Rows.Add puts the array's current values into a new row, so the same two-element
			// array can be refilled for the next row.
			dsSource.Tables["table"].Rows.Add(arrSource);

			arrSource[0] = "Static IP";
			arrSource[1] = "static";

			dsSource.Tables["table"].Rows.Add(arrSource); 

			// DataSource is set before DisplayMember and ValueMember. ToString on a DataColumn
			// gives its ColumnName, so the two members become "name" and "value".
			cbNetworkType.DataSource = dsSource.Tables["table"].DefaultView;
			cbNetworkType.DisplayMember = dsSource.Tables["table"].Columns["name"].ToString();
			cbNetworkType.ValueMember = dsSource.Tables["table"].Columns["value"].ToString();
		}

		/// <summary>
		/// Uses the same table layout as the network combo. The value column holds keyboardType
		/// member names, which populateAvaConf turns back into the enum with Enum.Parse.
		/// </summary>
		private void populateKeyboardTypeCombo()
		{
			object[]	arrSource   = new object[2];
			DataSet		dsSource	= new DataSet();
		
			dsSource.Tables.Add("table");
			dsSource.Tables["table"].Columns.Add("name");
			dsSource.Tables["table"].Columns.Add("value");
		
			arrSource[0] = "xb-ftp Style";
			// The untyped column stores the member's name, such as "xbFtp", so populateLabels
			// assigns that name for SelectedValue to match.
			arrSource[1] = Avalaunch.keyboardType.xbFtp;

			dsSource.Tables["table"].Rows.Add(arrSource);

			arrSource[0] = "xToolBox Style";
			arrSource[1] = Avalaunch.keyboardType.xToolBox;

			dsSource.Tables["table"].Rows.Add(arrSource); 

			cbUserPreferencesKeyboardType.DataSource = dsSource.Tables["table"].DefaultView;
			cbUserPreferencesKeyboardType.DisplayMember = dsSource.Tables["table"].Columns["name"].ToString();
			cbUserPreferencesKeyboardType.ValueMember = dsSource.Tables["table"].Columns["value"].ToString();
		}

		/// <summary>
		/// Adds four rows, Off, Red, Green and Orange, each paired with an Avalaunch.led member
		/// that the untyped value column stores by name.
		/// </summary>
		private void populateIdleLedCombo()
		{
			object[]	arrSource   = new object[2];
			DataSet		dsSource	= new DataSet();
		
			dsSource.Tables.Add("table");
			dsSource.Tables["table"].Columns.Add("name");
			dsSource.Tables["table"].Columns.Add("value");
		
			arrSource[0] = "Off";
			arrSource[1] = Avalaunch.led.off;
			dsSource.Tables["table"].Rows.Add(arrSource);

			arrSource[0] = "Red";
			arrSource[1] = Avalaunch.led.red;
			dsSource.Tables["table"].Rows.Add(arrSource);

			arrSource[0] = "Green";
			arrSource[1] = Avalaunch.led.green;
			dsSource.Tables["table"].Rows.Add(arrSource);

			arrSource[0] = "Orange";
			arrSource[1] = Avalaunch.led.orange;
			dsSource.Tables["table"].Rows.Add(arrSource);

			cbUserPreferencesLedIdle.DataSource = dsSource.Tables["table"].DefaultView;
			cbUserPreferencesLedIdle.DisplayMember = dsSource.Tables["table"].Columns["name"].ToString();
			cbUserPreferencesLedIdle.ValueMember = dsSource.Tables["table"].Columns["value"].ToString();
		}

		/// <summary>
		/// The busy combo gets its own table. Two combos bound to one data source in the same
		/// BindingContext share a position, so choosing a colour in one would move the other.
		/// </summary>
		private void populateBusyLedCombo()
		{
			object[]	arrSource   = new object[2];
			DataSet		dsSource	= new DataSet();
		
			dsSource.Tables.Add("table");
			dsSource.Tables["table"].Columns.Add("name");
			dsSource.Tables["table"].Columns.Add("value");
		
			arrSource[0] = "Off";
			arrSource[1] = Avalaunch.led.off;
			dsSource.Tables["table"].Rows.Add(arrSource);

			arrSource[0] = "Red";
			arrSource[1] = Avalaunch.led.red;
			dsSource.Tables["table"].Rows.Add(arrSource);

			arrSource[0] = "Green";
			arrSource[1] = Avalaunch.led.green;
			dsSource.Tables["table"].Rows.Add(arrSource); 

			arrSource[0] = "Orange";
			arrSource[1] = Avalaunch.led.orange;
			dsSource.Tables["table"].Rows.Add(arrSource);

			cbUserPreferencesLedBusy.DataSource = dsSource.Tables["table"].DefaultView;
			cbUserPreferencesLedBusy.DisplayMember = dsSource.Tables["table"].Columns["name"].ToString();
			cbUserPreferencesLedBusy.ValueMember = dsSource.Tables["table"].Columns["value"].ToString();

		}
		/// <summary>
		/// Shows the open dialog and returns the full chosen path only when the file name is
		/// avalaunch.xml in any letter case. Dismissing the dialog throws an Exception with the
		/// message "Cancel Pressed", which open_Click recognises by its text and hides. A wrong
		/// name throws with the invalid-name message, which is shown.
		/// </summary>
		private string getFileName()
		{
			if(openFileDialog.ShowDialog() == DialogResult.OK)
			{
				string tmp = openFileDialog.FileName;

				try
				{
					// Only the 13 characters after the last directory separator are compared, the length of
					// "avalaunch.xml". A shorter name makes Substring throw, and the catch below
					// reports it as an invalid name. Case is ignored by the ToUpper check that
					// follows.
					tmp = tmp.Substring(tmp.LastIndexOf(Path.DirectorySeparatorChar)+1,13);
				}
				catch
				{
					// Worked case: for C:\x\a.xml the start index points at "a.xml", which is five
					// characters long, so asking for 13 throws ArgumentOutOfRangeException and
					// control ends here. With no separator in the path, LastIndexOf gives -1 and
					// the substring starts at index 0.
					throw new Exception("Invalid File Name, only avalaunch.xml can be loaded");
				}

				// For D:\conf\Avalaunch.XML, tmp is "Avalaunch.XML", which becomes "AVALAUNCH.XML"
				// in upper case and passes.
				if(tmp.ToUpper() != "AVALAUNCH.XML")
				{
					throw new Exception("Invalid File Name, only avalaunch.xml can be loaded");
				}

				// The dialog's full path is returned, not the 13-character tail held in tmp.
				return openFileDialog.FileName;
			}
			else
			{
				throw new Exception("Cancel Pressed");
			}
		}

		/// <summary>
		/// Save-side twin of getFileName. It applies the same 13-character, case-insensitive name
		/// test to the save dialog's choice and throws the same "Cancel Pressed" exception when the
		/// dialog is dismissed. It returns the full path, and its error messages use the same
		/// wording as the open side.
		/// </summary>
		private string setFileName()
		{
			if(saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				string tmp = saveFileDialog.FileName;

				try
				{
					tmp = tmp.Substring(tmp.LastIndexOf(Path.DirectorySeparatorChar)+1,13);
				}
				catch
				{
					throw new Exception("Invalid File Name, only avalaunch.xml can be loaded");
				}

				if(tmp.ToUpper() != "AVALAUNCH.XML")
				{
					throw new Exception("Invalid File Name, only avalaunch.xml can be loaded");
				}

				return saveFileDialog.FileName;
			}
			else
			{
				throw new Exception("Cancel Pressed");
			}
		}


		#endregion

		#region Event handlers

		/// <summary>
		/// Ends the message loop that Application.Run started in Main.
		/// </summary>
		private void exit_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		/// <summary>
		/// The order of steps matters here. getFileName throws before fileName or avaConf change,
		/// so a cancel or a bad name leaves the current state in place. avaConf.Read must finish
		/// before populateLabels copies its values. The group boxes are enabled last, so a failure
		/// while reading or filling leaves them as they were.
		/// </summary>
		private void open_Click(object sender, System.EventArgs e)
		{
			try
			{
				// fileName is assigned only when getFileName returns, and populateLabels then
				// shows it in the status bar.
				fileName = getFileName();
		
				avaConf.Read(fileName);

				populateLabels();
				gbSntp.Enabled						= true;
				gbProxy.Enabled						= true;
				gbNetwork.Enabled					= true;
				gbFtp.Enabled						= true;
				gbQuickStart.Enabled				= true;
				gbRightTrigger.Enabled				= true;
				gbAButton.Enabled					= true;
				gbBButton.Enabled					= true;
				gbXButton.Enabled					= true;
				gbYButton.Enabled					= true;
				gbSkin.Enabled						= true;
				gbIrc.Enabled						= true;
				gbUser.Enabled						= true;
				gbPreferences.Enabled				= true;
				gbSound.Enabled						= true;
				gbLauncher.Enabled					= true;
				gbTelnet.Enabled					= true;
				gbMenuFont.Enabled					= true;
				gbMenuMediaPlayer.Enabled			= true;
				gbMenuEmuls.Enabled					= true;
				gbMenuGames.Enabled					= true;
				gbMenuApps.Enabled					= true;
				gbMenuMisc.Enabled					= true;

				// These positions depend on the order of toolBar.Buttons, so inserting a button
				// below index 7 changes which buttons get enabled.
				toolBar.Buttons[4].Enabled = true;
				toolBar.Buttons[5].Enabled = true;
				toolBar.Buttons[6].Enabled = true;
				
			}
			catch(Exception ex)
			{
				// Cancel is recognised only by exact message text. If the "Cancel Pressed" string
				// in getFileName changes without this check changing too, every cancel shows a
				// message box.
				if(ex.Message != "Cancel Pressed")
				{
					MessageBox.Show(ex.Message);
				}
			}
		}

		/// <summary>
		/// Fills the controls from avaConf as it stands, without a dialog and without reading a
		/// file or changing fileName. It then enables the same group boxes and toolbar buttons as
		/// open_Click. Since no cancel can occur, every exception is shown.
		/// </summary>
		private void newMenuItem_Click(object sender, System.EventArgs e)
		{
			try
			{
				populateLabels();
				gbSntp.Enabled						= true;
				gbProxy.Enabled						= true;
				gbNetwork.Enabled					= true;
				gbFtp.Enabled						= true;
				gbQuickStart.Enabled				= true;
				gbRightTrigger.Enabled				= true;
				gbAButton.Enabled					= true;
				gbBButton.Enabled					= true;
				gbXButton.Enabled					= true;
				gbYButton.Enabled					= true;
				gbSkin.Enabled						= true;
				gbIrc.Enabled						= true;
				gbUser.Enabled						= true;
				gbPreferences.Enabled				= true;
				gbSound.Enabled						= true;
				gbLauncher.Enabled					= true;
				gbTelnet.Enabled					= true;
				gbMenuFont.Enabled					= true;
				gbMenuMediaPlayer.Enabled			= true;
				gbMenuEmuls.Enabled					= true;
				gbMenuGames.Enabled					= true;
				gbMenuApps.Enabled					= true;
				gbMenuMisc.Enabled					= true;

				toolBar.Buttons[4].Enabled = true;
				toolBar.Buttons[5].Enabled = true;
				toolBar.Buttons[6].Enabled = true;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Copies avaConf into the controls, one setting per control, and populateAvaConf performs
		/// the reverse, so a new setting needs a line in both. Numbers are shown through ToString,
		/// and combo choices are made through SelectedValue.
		/// </summary>
		private void populateLabels()
		{
			// fileName is shown as it stands; after newMenuItem_Click it still holds whatever the
			// last successful open set, or nothing.
			statusBar.Panels[0].Text = "Opened File: " + fileName;
			statusBar.Panels[1].Text = "Avalaunch Language: " + avaConf.language;

			chkbSntpEnabled.Checked = avaConf.clock_sntp_enabled;
			tbSntpServer.Text		= avaConf.clock_sntp_server;
			tbSntpPort.Text			= avaConf.clock_sntp_port.ToString();

			chkbNetworkSetup.Checked	= avaConf.network_setup;
			// Selects the row whose value column equals avaConf.network_type, so "static" selects
			// "Static IP". A value with no matching row leaves no row selected.
			cbNetworkType.SelectedValue = avaConf.network_type;
			tbNetworkIp.Text			= avaConf.network_ip;
			tbNetworkSubnet.Text		= avaConf.network_subnet;
			tbNetworkGateway.Text		= avaConf.network_gateway;
			tbNetworkDns1.Text			= avaConf.network_dns1;
			tbNetworkDns2.Text			= avaConf.network_dns2;
			
			chkbNetworkProxyEnabled.Checked = avaConf.network_proxy_enabled;
			tbNetworkProxyServer.Text		= avaConf.network_proxy_server;
			tbNetworkProxyPort.Text			= avaConf.network_proxy_port.ToString();

			chkbFtpEnabled.Checked					= avaConf.ftpServer_enabled;
			chkbFtpShowRootFreeSpace.Checked		= avaConf.ftpServer_showRootFreeSpace;
			tbFtpPort.Text							= avaConf.ftpServer_port.ToString();
			tbFtpMaxUsers.Text						= avaConf.ftpServer_maxusers.ToString();

			chkbQuickStartEnableLastRun.Checked		= avaConf.quickstart_enableLastRun;

			chkbQuickStartRightTriggerEnabled.Checked	= avaConf.quickstart_rightTrigger_enabled;
			tbQuickStartRightTriggerPath.Text			= avaConf.quickstart_rightTrigger_path;
			tbQuickStartRightTriggerFileName.Text		= avaConf.quickstart_rightTrigger_fileName;

			chkbQuickStartAButtonEnabled.Checked		= avaConf.quickstart_aButton_enabled;
			tbQuickStartAButtonPath.Text				= avaConf.quickstart_aButton_path;
			tbQuickStartAButtonFileName.Text			= avaConf.quickstart_aButton_fileName;

			chkbQuickStartBButtonEnabled.Checked		= avaConf.quickstart_bButton_enabled;
			tbQuickStartBButtonPath.Text				= avaConf.quickstart_bButton_path;
			tbQuickStartBButtonFileName.Text			= avaConf.quickstart_bButton_fileName;

			chkbQuickStartXButtonEnabled.Checked		= avaConf.quickstart_xButton_enabled;
			tbQuickStartXButtonPath.Text				= avaConf.quickstart_xButton_path;
			tbQuickStartXButtonFileName.Text			= avaConf.quickstart_xButton_fileName;

			chkbQuickStartYButtonEnabled.Checked		= avaConf.quickstart_yButton_enabled;
			tbQuickStartYButtonPath.Text				= avaConf.quickstart_yButton_path;
			tbQuickStartYButtonFileName.Text			= avaConf.quickstart_yButton_fileName;

			tbUserName.Text								= avaConf.user_name;
			tbUserPassword.Text							= avaConf.user_password;
			tbUserSkinName.Text							= avaConf.user_skin_name;
			tbUserSkinPath.Text							= avaConf.user_skin_path;
			tbUserSkinFileName.Text						= avaConf.user_skin_fileName;

			// ToString turns the enum into its member name, such as "xbFtp", which is what the
			// combo's string value column holds. The enum value itself would not equal that
			// string.
			cbUserPreferencesKeyboardType.SelectedValue = avaConf.user_preferences_keyboardType.ToString();
			tbUserPreferencesIRRemoteSensitivity.Text	= avaConf.user_preferences_irRemoteSensitivity.ToString();
			tbUserPreferencesWindowTransparency.Text	= avaConf.user_preferences_windowTransparency.ToString();
			// This assignment matches against the Avalaunch.led names put in the idle combo by
			// populateIdleLedCombo.
			cbUserPreferencesLedIdle.SelectedValue		= avaConf.user_preferences_led_idle.ToString();
			// Uses the same name matching as the idle combo, but against the busy combo's own
			// table.
			cbUserPreferencesLedBusy.SelectedValue		= avaConf.user_preferences_led_busy.ToString();
			chkbUserPreferencesScreenSaverEnabled.Checked = avaConf.user_preferences_screenSaver_enabled;
			tbUserPreferencesScreenSaverDelay.Text		= avaConf.user_preferences_screenSaver_delay.ToString();
			chkbUserPreferencesAPODEnabled.Checked		= avaConf.user_preferences_APODEnabled;
			chkbUserLauncherIconDisplay.Checked			= avaConf.user_launcher_icons_display;
			chkbUserLauncherIconRotate.Checked			= avaConf.user_launcher_icons_rotate;
			chkbUserLauncherIconOverride.Checked		= avaConf.user_launcher_icons_overRide;
			chkbUserLauncherAudioPlayerEnabled.Checked	= avaConf.user_launcher_audioPlayer_enabled;
			tbUserLauncherAudioPlayerPath.Text			= avaConf.user_launcher_audioPlayer_path;
			chkbUserLauncherMoviePlayerEnabled.Checked	= avaConf.user_launcher_moviePlayer_enabled;
			tbUserLauncherMoviePlayerPath.Text			= avaConf.user_launcher_moviePlayer_path;

			tbUserIrcFontName.Text						= avaConf.user_irc_font_name;
			tbUserIrcFontSize.Text						= avaConf.user_irc_font_size.ToString();
			tbUserIrcServer.Text						= avaConf.user_irc_server;
			tbUserIrcNick.Text							= avaConf.user_irc_nick;
			tbUserIrcAltNick.Text						= avaConf.user_irc_altNick;


			tbUserTelnetFontName.Text					= avaConf.user_telnet_font_name;
			tbUserTelnetFontSize.Text					= avaConf.user_telnet_font_size.ToString();
			tbUserTelnetServer.Text						= avaConf.user_telnet_server;

			chkbUserSoundBackgroundMusicEnabled.Checked = avaConf.user_sound_backGroundMusic_enabled;
			tbUserSoundPath.Text						= avaConf.user_sound_backGroundMusic_path;
		
			tbUserMenuFontName.Text							= avaConf.user_menu_font_name;
			tbUserMenuFontSize.Text							= avaConf.user_menu_font_size.ToString();

			tbUserMenuMediaPlayerName.Text					= avaConf.user_menu_mediaPlayer_name;
			tbUserMenuMediaPlayerPath.Text					= avaConf.user_menu_mediaPlayer_path;

			tbUserMenuGamesName.Text						= avaConf.user_menu_games_name;
			tbUserMenuGamesPath1ScanLevel.Text				= avaConf.user_menu_games_path1_scanLevel.ToString();
			tbUserMenuGamesPath1.Text						= avaConf.user_menu_games_path1_path;
			tbUserMenuGamesPath2ScanLevel.Text				= avaConf.user_menu_games_path2_scanLevel.ToString();
			tbUserMenuGamesPath2.Text						= avaConf.user_menu_games_path2_path;

			tbUserMenuAppsName.Text							= avaConf.user_menu_apps_name;
			tbUserMenuAppsPath1ScanLevel.Text				= avaConf.user_menu_apps_path1_scanLevel.ToString();
			tbUserMenuAppsPath1.Text						= avaConf.user_menu_apps_path1_path;
			tbUserMenuAppsPath2ScanLevel.Text				= avaConf.user_menu_apps_path2_scanLevel.ToString();
			tbUserMenuAppsPath2.Text						= avaConf.user_menu_apps_path2_path;

			tbUserMenuEmulsName.Text						= avaConf.user_menu_emuls_name;
			tbUserMenuEmulsPath1ScanLevel.Text				= avaConf.user_menu_emuls_path1_scanLevel.ToString();
			tbUserMenuEmulsPath1.Text						= avaConf.user_menu_emuls_path1_path;
			tbUserMenuEmulsPath2ScanLevel.Text				= avaConf.user_menu_emuls_path2_scanLevel.ToString();
			tbUserMenuEmulsPath2.Text						= avaConf.user_menu_emuls_path2_path;


			chkbUserMenuSettingsEnabled.Checked				= avaConf.user_menu_settings_enabled;
			chkbUserMenuTelnetEnabled.Checked				= avaConf.user_menu_telnet_enabled;
			chkbUserMenuIrcEnabled.Checked					= avaConf.user_menu_irc_enabled;
			chkbUserMenuFileManagerEnabled.Checked			= avaConf.user_menu_fileManager_enabled;
			chkbUserMenuRestartEnabled.Checked				= avaConf.user_menu_restart_enabled;
			chkbUserMenuShutdownEnabled.Checked				= avaConf.user_menu_shutdown_enabled;

			chkbUserSoundBackgroundMusicCDDA.Checked		= avaConf.user_sound_backGroundMusic_cdda;
			chkbUserSoundBackgroundMusicCDMP3.Checked		= avaConf.user_sound_backGroundMusic_cdmp3;

			chkbUserNewsfeedEnabled.Checked					= avaConf.user_newsfeed_enabled;
			tbUserNewsfeedURL1.Text							= avaConf.user_newsfeed_source1;
			tbUserNewsfeedURL2.Text							= avaConf.user_newsfeed_source2;
			tbUserNewsfeedURL3.Text							= avaConf.user_newsfeed_source3;

			// This is the last setting copied. Keep new settings in the same relative place here
			// and in populateAvaConf so the two lists stay easy to compare.
			chkbUserLauncherVideoMode.Checked				= avaConf.user_launcher_videoMode_autoRegion;

		}

		/// <summary>
		/// The mirror of populateLabels: every control goes back into its avaConf setting before a
		/// write. Numbers have passed their Validating handlers, so they parse.
		/// </summary>
		private void populateAvaConf()
		{
			avaConf.clock_sntp_enabled	= chkbSntpEnabled.Checked;
			avaConf.clock_sntp_server	= tbSntpServer.Text;
			// Convert.ToInt32 throws FormatException for text that is not an integer, such as an
			// empty box, and OverflowException beyond the int range, so the port box must hold
			// valid text before this runs.
			avaConf.clock_sntp_port		= Convert.ToInt32(tbSntpPort.Text);

			avaConf.network_setup	= chkbNetworkSetup.Checked;
			// SelectedValue is the object from the value column, either "dhcp" or "static";
			// ToString gives back the plain string that avaConf.network_type holds.
			avaConf.network_type	= cbNetworkType.SelectedValue.ToString();
			avaConf.network_ip		= tbNetworkIp.Text;
			avaConf.network_subnet	= tbNetworkSubnet.Text;
			avaConf.network_gateway	= tbNetworkGateway.Text;
			avaConf.network_dns1	= tbNetworkDns1.Text;
			avaConf.network_dns2	= tbNetworkDns2.Text;

			avaConf.network_proxy_enabled	= chkbNetworkProxyEnabled.Checked;
			avaConf.network_proxy_server	= tbNetworkProxyServer.Text;
			avaConf.network_proxy_port		= Convert.ToInt32(tbNetworkProxyPort.Text);

			avaConf.ftpServer_enabled			= chkbFtpEnabled.Checked;
			avaConf.ftpServer_showRootFreeSpace	= chkbFtpShowRootFreeSpace.Checked;
			avaConf.ftpServer_port				= Convert.ToInt32(tbFtpPort.Text);
			avaConf.ftpServer_maxusers			= Convert.ToInt32(tbFtpMaxUsers.Text);

			avaConf.quickstart_enableLastRun	= chkbQuickStartEnableLastRun.Checked;

			avaConf.quickstart_rightTrigger_enabled		= chkbQuickStartRightTriggerEnabled.Checked;
			avaConf.quickstart_rightTrigger_path		= tbQuickStartRightTriggerPath.Text;
			avaConf.quickstart_rightTrigger_fileName	= tbQuickStartRightTriggerFileName.Text;

			avaConf.quickstart_aButton_enabled	= chkbQuickStartAButtonEnabled.Checked;
			avaConf.quickstart_aButton_path		= tbQuickStartAButtonPath.Text;
			avaConf.quickstart_aButton_fileName	= tbQuickStartAButtonFileName.Text;

			avaConf.quickstart_bButton_enabled	= chkbQuickStartBButtonEnabled.Checked;
			avaConf.quickstart_bButton_path		= tbQuickStartBButtonPath.Text;
			avaConf.quickstart_bButton_fileName	= tbQuickStartBButtonFileName.Text;

			avaConf.quickstart_xButton_enabled	= chkbQuickStartXButtonEnabled.Checked;
			avaConf.quickstart_xButton_path		= tbQuickStartXButtonPath.Text;
			avaConf.quickstart_xButton_fileName	= tbQuickStartXButtonFileName.Text;

			avaConf.quickstart_yButton_enabled	= chkbQuickStartYButtonEnabled.Checked;
			avaConf.quickstart_yButton_path		= tbQuickStartYButtonPath.Text;
			avaConf.quickstart_yButton_fileName	= tbQuickStartYButtonFileName.Text;

			avaConf.user_name			= tbUserName.Text;
			avaConf.user_password		= tbUserPassword.Text;
			avaConf.user_skin_name		= tbUserSkinName.Text;
			avaConf.user_skin_path		= tbUserSkinPath.Text;
			avaConf.user_skin_fileName	= tbUserSkinFileName.Text;

			// Enum.Parse turns the stored member name back into the enum, so "xToolBox" becomes
			// Avalaunch.keyboardType.xToolBox. This overload is case-sensitive and throws
			// ArgumentException for a name that is not a member.
			avaConf.user_preferences_keyboardType			= (Avalaunch.keyboardType)Enum.Parse(typeof(Avalaunch.keyboardType), cbUserPreferencesKeyboardType.SelectedValue.ToString());
			avaConf.user_preferences_irRemoteSensitivity	= Convert.ToInt32(tbUserPreferencesIRRemoteSensitivity.Text);
			avaConf.user_preferences_windowTransparency		= Convert.ToInt32(tbUserPreferencesWindowTransparency.Text);
			// The LED names round-trip the same way: the string stored for Avalaunch.led.orange
			// parses back to Avalaunch.led.orange.
			avaConf.user_preferences_led_idle				= (Avalaunch.led)Enum.Parse(typeof(Avalaunch.led), cbUserPreferencesLedIdle.SelectedValue.ToString());
			avaConf.user_preferences_led_busy				= (Avalaunch.led)Enum.Parse(typeof(Avalaunch.led), cbUserPreferencesLedBusy.SelectedValue.ToString());
			avaConf.user_preferences_screenSaver_enabled	= chkbUserPreferencesScreenSaverEnabled.Checked;
			avaConf.user_preferences_screenSaver_delay		= Convert.ToInt32(tbUserPreferencesScreenSaverDelay.Text);
			avaConf.user_preferences_APODEnabled			= chkbUserPreferencesAPODEnabled.Checked;
			avaConf.user_launcher_icons_display				= chkbUserLauncherIconDisplay.Checked;
			avaConf.user_launcher_icons_rotate				= chkbUserLauncherIconRotate.Checked;
			avaConf.user_launcher_icons_overRide			= chkbUserLauncherIconOverride.Checked;
			avaConf.user_launcher_audioPlayer_enabled		= chkbUserLauncherAudioPlayerEnabled.Checked;
			avaConf.user_launcher_audioPlayer_path			= tbUserLauncherAudioPlayerPath.Text;
			avaConf.user_launcher_moviePlayer_enabled		= chkbUserLauncherMoviePlayerEnabled.Checked;
			avaConf.user_launcher_moviePlayer_path			= tbUserLauncherMoviePlayerPath.Text;

			avaConf.user_irc_font_name	= tbUserIrcFontName.Text;
			avaConf.user_irc_font_size	= Convert.ToInt32(tbUserIrcFontSize.Text);
			avaConf.user_irc_server		= tbUserIrcServer.Text;
			avaConf.user_irc_nick		= tbUserIrcNick.Text;
			avaConf.user_irc_altNick	= tbUserIrcAltNick.Text;

			avaConf.user_telnet_font_name	= tbUserTelnetFontName.Text;
			avaConf.user_telnet_font_size	= Convert.ToInt32(tbUserTelnetFontSize.Text);
			avaConf.user_telnet_server		= tbUserTelnetServer.Text;

			avaConf.user_sound_backGroundMusic_enabled	= chkbUserSoundBackgroundMusicEnabled.Checked;
			avaConf.user_sound_backGroundMusic_path		= tbUserSoundPath.Text;

			avaConf.user_menu_font_name	= tbUserMenuFontName.Text;
			avaConf.user_menu_font_size	= Convert.ToInt32(tbUserMenuFontSize.Text);

			avaConf.user_menu_mediaPlayer_name	= tbUserMenuMediaPlayerName.Text;
			avaConf.user_menu_mediaPlayer_path	= tbUserMenuMediaPlayerPath.Text;

			avaConf.user_menu_games_name			= tbUserMenuGamesName.Text;
			// Scan levels go through the same Convert.ToInt32 as the other numeric boxes, so each
			// scan-level box must hold integer text when this runs.
			avaConf.user_menu_games_path1_scanLevel	= Convert.ToInt32(tbUserMenuGamesPath1ScanLevel.Text);
			avaConf.user_menu_games_path1_path		= tbUserMenuGamesPath1.Text;
			avaConf.user_menu_games_path2_scanLevel	= Convert.ToInt32(tbUserMenuGamesPath2ScanLevel.Text);
			avaConf.user_menu_games_path2_path		= tbUserMenuGamesPath2.Text;

			avaConf.user_menu_apps_name				= tbUserMenuAppsName.Text;
			avaConf.user_menu_apps_path1_scanLevel	= Convert.ToInt32(tbUserMenuAppsPath1ScanLevel.Text);
			avaConf.user_menu_apps_path1_path		= tbUserMenuAppsPath1.Text;
			avaConf.user_menu_apps_path2_scanLevel	= Convert.ToInt32(tbUserMenuAppsPath2ScanLevel.Text);
			avaConf.user_menu_apps_path2_path		= tbUserMenuAppsPath2.Text;

			avaConf.user_menu_emuls_name			= tbUserMenuEmulsName.Text;
			avaConf.user_menu_emuls_path1_scanLevel	= Convert.ToInt32(tbUserMenuEmulsPath1ScanLevel.Text);
			avaConf.user_menu_emuls_path1_path		= tbUserMenuEmulsPath1.Text;
			avaConf.user_menu_emuls_path2_scanLevel	= Convert.ToInt32(tbUserMenuEmulsPath2ScanLevel.Text);
			avaConf.user_menu_emuls_path2_path		= tbUserMenuEmulsPath2.Text;

			avaConf.user_menu_settings_enabled		= chkbUserMenuSettingsEnabled.Checked;
			avaConf.user_menu_telnet_enabled		= chkbUserMenuTelnetEnabled.Checked;
			avaConf.user_menu_irc_enabled			= chkbUserMenuIrcEnabled.Checked;
			avaConf.user_menu_fileManager_enabled	= chkbUserMenuFileManagerEnabled.Checked;
			avaConf.user_menu_restart_enabled		= chkbUserMenuRestartEnabled.Checked;
			avaConf.user_menu_shutdown_enabled		= chkbUserMenuShutdownEnabled.Checked;

			avaConf.user_sound_backGroundMusic_cdda		= chkbUserSoundBackgroundMusicCDDA.Checked;
			avaConf.user_sound_backGroundMusic_cdmp3	= chkbUserSoundBackgroundMusicCDMP3.Checked;

			avaConf.user_newsfeed_enabled	= chkbUserNewsfeedEnabled.Checked;
			avaConf.user_newsfeed_source1	= tbUserNewsfeedURL1.Text;
			avaConf.user_newsfeed_source2	= tbUserNewsfeedURL2.Text;
			avaConf.user_newsfeed_source3	= tbUserNewsfeedURL3.Text;

			avaConf.user_launcher_videoMode_autoRegion	= chkbUserLauncherVideoMode.Checked;
		}

		/// <summary>
		/// Returns true when Convert.ToInt32 accepts the text and false on any exception. "21"
		/// gives true, "" gives false through FormatException, and "3000000000" gives false through
		/// OverflowException. Negative numbers such as "-5" pass, surrounding spaces are accepted,
		/// and a null string converts to 0 and passes.
		/// </summary>
		private bool validateInt(string toValidate)
		{
			try
			{
				Convert.ToInt32(toValidate);
				return true;
			}
			catch
			{
				return false;
			}

		}

		private bool validateIP (string toValidate)
		{
			try
			{
				string [] test = toValidate.Split('.');

				if(test.Length == 4)
				{
					// Each part is converted once for each bound. A non-number throws on the first
					// conversion and jumps to the catch, while a negative part such as "-1" parses
					// and fails the lower bound.
					if((Convert.ToInt32(test[0]) < 0 )||(Convert.ToInt32(test[0]) > 255))
					{
						return false;
					}
					if((Convert.ToInt32(test[1]) < 0 )||(Convert.ToInt32(test[1]) > 255))
					{
						return false;
					}
					if((Convert.ToInt32(test[2]) < 0 )||(Convert.ToInt32(test[2]) > 255))
					{
						return false;
					}
					if((Convert.ToInt32(test[3]) < 0 )||(Convert.ToInt32(test[3]) > 255))
					{
						return false;
					}
					return true;
				}
				return false;
			}
			catch
			{
				return false;
			}

		}

		/// <summary>
		/// Every handler below follows this pattern. Setting e.Cancel keeps focus in the box, so
		/// the user cannot leave it until the text is valid, and selecting the whole text lets the
		/// next keystroke replace it. Valid text leaves e.Cancel untouched.
		/// </summary>
		private void tbSntpPort_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(validateInt(tbSntpPort.Text) == false)
			{
				e.Cancel = true;
				tbSntpPort.Select(0, tbSntpPort.Text.Length);
			}
		}

		private void tbNetworkProxyPort_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(validateInt(tbNetworkProxyPort.Text) == false)
			{
				e.Cancel = true;
				tbNetworkProxyPort.Select(0, tbNetworkProxyPort.Text.Length);
			}	
		}

		/// <summary>
		/// validateInt sets no bounds, so "70000" passes here as a port.
		/// </summary>
		private void tbFtpPort_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(validateInt(tbFtpPort.Text) == false)
			{
				e.Cancel = true;
				tbFtpPort.Select(0, tbFtpPort.Text.Length);
			}	
		}

		/// <summary>
		/// Zero and negative counts pass, since only the int conversion is tested.
		/// </summary>
		private void tbFtpMaxUsers_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(validateInt(tbFtpMaxUsers.Text) == false)
			{
				e.Cancel = true;
				tbFtpMaxUsers.Select(0, tbFtpMaxUsers.Text.Length);
			}	
		}

		/// <summary>
		/// The SNTP server must be a dotted IPv4 address under validateIP, so typing a host name
		/// keeps focus in this box.
		/// </summary>
		private void tbSntpServer_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(validateIP(tbSntpServer.Text) == false)
			{
				e.Cancel = true;
				tbSntpServer.Select(0, tbSntpServer.Text.Length);
			}		
		}

		private void tbNetworkProxyServer_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(validateIP(tbNetworkProxyServer.Text) == false)
			{
				e.Cancel = true;
				tbNetworkProxyServer.Select(0, tbNetworkProxyServer.Text.Length);
			}	
		}

		private void tbNetworkIp_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(validateIP(tbNetworkIp.Text) == false)
			{
				e.Cancel = true;
				tbNetworkIp.Select(0, tbNetworkIp.Text.Length);
			}	
		}

		/// <summary>
		/// validateIP checks only the range of each octet, so any four values from 0 to 255 are
		/// accepted as a subnet.
		/// </summary>
		private void tbNetworkSubnet_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(validateIP(tbNetworkSubnet.Text) == false)
			{
				e.Cancel = true;
				tbNetworkSubnet.Select(0, tbNetworkSubnet.Text.Length);
			}	
		}

		private void tbNetworkGateway_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(validateIP(tbNetworkGateway.Text) == false)
			{
				e.Cancel = true;
				tbNetworkGateway.Select(0, tbNetworkGateway.Text.Length);
			}	
		}

		private void tbNetworkDns1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(validateIP(tbNetworkDns1.Text) == false)
			{
				e.Cancel = true;
				tbNetworkDns1.Select(0, tbNetworkDns1.Text.Length);
			}	
		}

		/// <summary>
		/// A blank second DNS box fails validateIP, because empty text splits into one part, so an
		/// address must be typed before focus can leave it.
		/// </summary>
		private void tbNetworkDns2_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(validateIP(tbNetworkDns2.Text) == false)
			{
				e.Cancel = true;
				tbNetworkDns2.Select(0, tbNetworkDns2.Text.Length);
			}	
		}

		/// <summary>
		/// Font sizes only need to be integers, so "0" and "-3" both pass.
		/// </summary>
		private void tbUserIrcFontSize_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(validateInt(tbUserIrcFontSize.Text) == false)
			{
				e.Cancel = true;
				tbUserIrcFontSize.Select(0, tbUserIrcFontSize.Text.Length);
			}	
		}

		private void tbUserPreferencesIRRemoteSensitivity_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(validateInt(tbUserPreferencesIRRemoteSensitivity.Text) == false)
			{
				e.Cancel = true;
				tbUserPreferencesIRRemoteSensitivity.Select(0, tbUserPreferencesIRRemoteSensitivity.Text.Length);
			}	
		}

		/// <summary>
		/// No range applies, so both "500" and "-1" pass the integer test.
		/// </summary>
		private void tbUserPreferencesWindowTransparency_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(validateInt(tbUserPreferencesWindowTransparency.Text) == false)
			{
				e.Cancel = true;
				tbUserPreferencesWindowTransparency.Select(0, tbUserPreferencesWindowTransparency.Text.Length);
			}	
		}

		private void tbUserPreferencesScreenSaverDelay_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(validateInt(tbUserPreferencesScreenSaverDelay.Text) == false)
			{
				e.Cancel = true;
				tbUserPreferencesScreenSaverDelay.Select(0, tbUserPreferencesScreenSaverDelay.Text.Length);
			}	
		}

		private void tbUserTelnetFontSize_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(validateInt(tbUserTelnetFontSize.Text) == false)
			{
				e.Cancel = true;
				tbUserTelnetFontSize.Select(0, tbUserTelnetFontSize.Text.Length);
			}	
		}

		private void tbUserMenuFontSize_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(validateInt(tbUserMenuFontSize.Text) == false)
			{
				e.Cancel = true;
				tbUserMenuFontSize.Select(0, tbUserMenuFontSize.Text.Length);
			}	
		}

		/// <summary>
		/// The path 1 emulator scan level follows the same integer rule as the other numeric boxes,
		/// so any int, including a negative one, lets focus leave.
		/// </summary>
		private void tbUserMenuEmulsPath1ScanLevel_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(validateInt(tbUserMenuEmulsPath1ScanLevel.Text) == false)
			{
				e.Cancel = true;
				tbUserMenuEmulsPath1ScanLevel.Select(0, tbUserMenuEmulsPath1ScanLevel.Text.Length);
			}	
		}

		#endregion

    }
}
