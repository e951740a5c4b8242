using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Net.NetworkInformation;

namespace XConfigurator
{
	public partial class mainForm : System.Windows.Forms.Form
	{
		#region Local Variables
		/// <summary>
		/// Starts null, since nothing in the constructor sets it. Code that reads it before the
		/// first assignment must handle null.
		/// </summary>
		string fileName;
		Avalaunch.avalaunch avaConf;
		/// <summary>
		/// Also starts null. Test it with == or string.IsNullOrEmpty rather than calling instance
		/// methods on it.
		/// </summary>
		string afterSave;
		#endregion
		#region Windows Forms Components
		/// <summary>
		/// Read FileName only after ShowDialog returns DialogResult.OK. A cancelled dialog leaves
		/// FileName unchanged, so it may still hold an earlier path or an empty string.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tpClock;
		private System.Windows.Forms.TabPage tpQuickStart;
		private System.Windows.Forms.TabPage tpUser;
		private System.Windows.Forms.GroupBox gbSntp;
		private System.Windows.Forms.GroupBox gbRightTrigger;
		private System.Windows.Forms.GroupBox gbBButton;
		private System.Windows.Forms.GroupBox gbAButton;
		private System.Windows.Forms.GroupBox gbXButton;
		private System.Windows.Forms.GroupBox gbYButton;
		private System.Windows.Forms.GroupBox gbSkin;
		private System.Windows.Forms.GroupBox gbPreferences;
		private System.Windows.Forms.Label lblSntpPortTitle;
		private System.Windows.Forms.Label lblSntpServerTitle;
		private System.Windows.Forms.Label lblSntpEnabledTitle;
		private System.Windows.Forms.Label lblQuickStartEnableLastRunTitle;
		private System.Windows.Forms.Label lblQuickStartRightTriggerEnabledTitle;
		private System.Windows.Forms.Label lblQuickStartRightTriggerPathTitle;
		private System.Windows.Forms.Label lblQuickStartRightTriggerFileNameTitle;
		private System.Windows.Forms.Label lblQuickStartBButtonEnabledTitle;
		private System.Windows.Forms.Label lblQuickStartBButtonPathTitle;
		private System.Windows.Forms.Label lblQuickStartBButtonFileNameTitle;
		private System.Windows.Forms.Label lblQuickStartAButtonEnabledTitle;
		private System.Windows.Forms.Label lblQuickStartAButtonPathTitle;
		private System.Windows.Forms.Label lblQuickStartAButtonFileNameTitle;
		private System.Windows.Forms.Label lblQuickStartXButtonEnabledTitle;
		private System.Windows.Forms.Label lblQuickStartXButtonPathTitle;
		private System.Windows.Forms.Label lblQuickStartXButtonFileNameTitle;
		private System.Windows.Forms.Label lblQuickStartYButtonEnabledTitle;
		private System.Windows.Forms.Label lblQuickStartYButtonPathTitle;
		private System.Windows.Forms.Label lblQuickStartYButtonFileNameTitle;
		private System.Windows.Forms.Label lblUserNameTitle;
		private System.Windows.Forms.Label lblUserPasswordTitle;
		private System.Windows.Forms.Label lblUserSkinNameTitle;
		private System.Windows.Forms.Label lblUserSkinPathTitle;
		private System.Windows.Forms.Label lblUserSkinFileNameTitle;
		private System.Windows.Forms.Label lblUserPreferencesKeyboardTypeTitle;
		private System.Windows.Forms.Label lblUserPreferencesIRRemoteSensitivityTitle;
		private System.Windows.Forms.Label lblUserPreferencesWindowTransparencyTitle;
		private System.Windows.Forms.Label lblUserPreferencesLedIdleTitle;
		private System.Windows.Forms.Label lblUserPreferencesLedBusyTitle;
		private System.Windows.Forms.Label lblUserPreferencesScreenSaverEnabledTitle;
		private System.Windows.Forms.Label lblUserPreferencesScreenSaverDelayTitle;
		private System.Windows.Forms.Label lblUserPreferencesAPODEnabledTitle;
		private System.Windows.Forms.TextBox tbSntpServer;
		/// <summary>
		/// A TextBox accepts any text, so the port can arrive empty, non-numeric or outside 0 to
		/// 65535. Code converting it to a number has to handle each case, for example by using
		/// int.TryParse and then a range check.
		/// </summary>
		private System.Windows.Forms.TextBox tbSntpPort;
		private System.Windows.Forms.TextBox tbQuickStartYButtonPath;
		private System.Windows.Forms.TextBox tbQuickStartYButtonFileName;
		private System.Windows.Forms.TextBox tbQuickStartXButtonPath;
		private System.Windows.Forms.TextBox tbQuickStartXButtonFileName;
		private System.Windows.Forms.TextBox tbQuickStartAButtonPath;
		private System.Windows.Forms.TextBox tbQuickStartAButtonFileName;
		private System.Windows.Forms.TextBox tbQuickStartBButtonPath;
		private System.Windows.Forms.TextBox tbQuickStartBButtonFileName;
		private System.Windows.Forms.TextBox tbQuickStartRightTriggerPath;
		private System.Windows.Forms.TextBox tbQuickStartRightTriggerFileName;
		/// <summary>
		/// The screen saver delay, IR remote sensitivity and window transparency boxes all take
		/// free text. Any numeric meaning is applied by whoever parses them, and empty text parses
		/// to no value.
		/// </summary>
		private System.Windows.Forms.TextBox tbUserPreferencesScreenSaverDelay;
		private System.Windows.Forms.TextBox tbUserPreferencesIRRemoteSensitivity;
		private System.Windows.Forms.TextBox tbUserPreferencesWindowTransparency;
		private System.Windows.Forms.TextBox tbUserPassword;
		private System.Windows.Forms.TextBox tbUserName;
		private System.Windows.Forms.TextBox tbUserSkinPath;
		private System.Windows.Forms.TextBox tbUserSkinFileName;
		private System.Windows.Forms.TextBox tbUserSkinName;
		private System.Windows.Forms.GroupBox gbIrc;
		private System.Windows.Forms.Label lblUserIrcAltNickTitle;
		private System.Windows.Forms.TextBox tbUserIrcAltNick;
		private System.Windows.Forms.Label lblUserIrcNickTitle;
		private System.Windows.Forms.TextBox tbUserIrcNick;
		/// <summary>
		/// Font size is stored as text. Converting it with float.Parse or int.Parse throws on empty
		/// or non-numeric input, while TryParse reports the failure instead.
		/// </summary>
		private System.Windows.Forms.TextBox tbUserIrcFontSize;
		private System.Windows.Forms.Label lblUserIrcFontNameTitle;
		private System.Windows.Forms.Label lblUserIrcFontSizeTitle;
		private System.Windows.Forms.TextBox tbUserIrcServer;
		private System.Windows.Forms.Label lblUserIrcServerTitle;
		private System.Windows.Forms.TextBox tbUserIrcFontName;
		private System.Windows.Forms.GroupBox gbUser;
		private System.Windows.Forms.GroupBox gbTelnet;
		private System.Windows.Forms.TextBox tbUserTelnetFontSize;
		private System.Windows.Forms.Label lblUserTelnetFontNameTitle;
		private System.Windows.Forms.Label lblUserTelnetFontSizeTitle;
		private System.Windows.Forms.TextBox tbUserTelnetServer;
		private System.Windows.Forms.Label lblUserTelnetServerTitle;
		private System.Windows.Forms.TextBox tbUserTelnetFontName;
		private System.Windows.Forms.TabPage tpMenu;
		private System.Windows.Forms.GroupBox gbQuickStart;
		private System.Windows.Forms.StatusBarPanel statusBarPanelLeft;
		private System.Windows.Forms.StatusBarPanel statusBarPanelRight;
		private System.Windows.Forms.GroupBox gbProxy;
		/// <summary>
		/// Same rule as the SNTP port: free text that needs parsing and a 0 to 65535 range check
		/// before it is used as a port.
		/// </summary>
		private System.Windows.Forms.TextBox tbNetworkProxyPort;
		private System.Windows.Forms.Label lblNetworkProxyPortTitle;
		private System.Windows.Forms.TextBox tbNetworkProxyServer;
		private System.Windows.Forms.Label lblNetworkProxyServerTitle;
		private System.Windows.Forms.Label lblNetworkProxyEnabledTitle;
		private System.Windows.Forms.GroupBox gbNetwork;
		private System.Windows.Forms.TextBox tbNetworkDns1;
		private System.Windows.Forms.Label lblNetworkDns1Title;
		private System.Windows.Forms.Label lblNetworkSubnetTitle;
		private System.Windows.Forms.TextBox tbNetworkGateway;
		private System.Windows.Forms.TextBox tbNetworkSubnet;
		private System.Windows.Forms.Label lblNetworkSetupTitle;
		private System.Windows.Forms.TextBox tbNetworkIp;
		private System.Windows.Forms.Label lblNetworkTypeTitle;
		private System.Windows.Forms.Label lblNetworkGatewayTitle;
		private System.Windows.Forms.Label lblNetworkIpTitle;
		private System.Windows.Forms.Label lblNetworkDns2Title;
		private System.Windows.Forms.TextBox tbNetworkDns2;
		private System.Windows.Forms.GroupBox gbFtp;
		/// <summary>
		/// Free text as well. A value such as "-1" or "abc" reaches whoever parses it, so the
		/// parser decides what counts as a valid user limit.
		/// </summary>
		private System.Windows.Forms.TextBox tbFtpMaxUsers;
		/// <summary>
		/// Same rule as the other port boxes: the text may be empty or not a number.
		/// </summary>
		private System.Windows.Forms.TextBox tbFtpPort;
		private System.Windows.Forms.Label lblFtpMaxUsersTitle;
		private System.Windows.Forms.Label lblFtpPortTitle;
		private System.Windows.Forms.Label lblFtpShowRootFreeSpaceTitle;
		private System.Windows.Forms.Label lblFtpEnabledTitle;
		private System.Windows.Forms.GroupBox gbMenuFont;
		private System.Windows.Forms.TextBox tbUserMenuFontSize;
		private System.Windows.Forms.Label lblUserMenuFontNameTitle;
		private System.Windows.Forms.Label lblUserMenuFontSizeTitle;
		private System.Windows.Forms.TextBox tbUserMenuFontName;
		private System.Windows.Forms.GroupBox gbMenuMediaPlayer;
		private System.Windows.Forms.TextBox tbUserMenuMediaPlayerPath;
		private System.Windows.Forms.Label lblUserMenuMediaPlayerNameTitle;
		private System.Windows.Forms.Label lblUserMenuMediaPlayerPathTitle;
		private System.Windows.Forms.TextBox tbUserMenuMediaPlayerName;
		private System.Windows.Forms.GroupBox gbMenuGames;
		/// <summary>
		/// Like every scan-level box in the menu groups, this holds text, not a number. Each one
		/// needs parsing and a check before use, and an empty box yields no number at all.
		/// </summary>
		private System.Windows.Forms.TextBox tbUserMenuGamesPath1ScanLevel;
		private System.Windows.Forms.Label lblUserMenuGamesNameTitle;
		private System.Windows.Forms.Label lblUserMenuGamesPath1ScanLevelTitle;
		private System.Windows.Forms.TextBox tbUserMenuGamesName;
		private System.Windows.Forms.Label lblUserMenuGamesPath1Title;
		private System.Windows.Forms.TextBox tbUserMenuGamesPath1;
		private System.Windows.Forms.Label lblUserMenuGamesPath2Title;
		private System.Windows.Forms.TextBox tbUserMenuGamesPath2;
		private System.Windows.Forms.TextBox tbUserMenuGamesPath2ScanLevel;
		private System.Windows.Forms.Label lblUserMenuGamesPath2ScanLevelTitle;
		private System.Windows.Forms.GroupBox gbMenuApps;
		private System.Windows.Forms.GroupBox gbMenuEmuls;
		private System.Windows.Forms.Label lblUserMenuAppsPath2Title;
		private System.Windows.Forms.TextBox tbUserMenuAppsPath2;
		private System.Windows.Forms.TextBox tbUserMenuAppsPath2ScanLevel;
		private System.Windows.Forms.Label lblUserMenuAppsPath2ScanLevelTitle;
		private System.Windows.Forms.Label lblUserMenuAppsPath1Title;
		private System.Windows.Forms.TextBox tbUserMenuAppsPath1;
		private System.Windows.Forms.Label lblUserMenuAppsNameTitle;
		private System.Windows.Forms.Label lblUserMenuAppsPath1ScanLevelTitle;
		private System.Windows.Forms.TextBox tbUserMenuAppsName;
		private System.Windows.Forms.Label lblUserMenuEmulsPath2Title;
		private System.Windows.Forms.TextBox tbUserMenuEmulsPath2;
		private System.Windows.Forms.TextBox tbUserMenuEmulsPath2ScanLevel;
		private System.Windows.Forms.Label lblUserMenuEmulsPath2ScanLevelTitle;
		private System.Windows.Forms.Label lblUserMenuEmulsPath1Title;
		private System.Windows.Forms.TextBox tbUserMenuEmulsPath1;
		private System.Windows.Forms.TextBox tbUserMenuEmulsPath1ScanLevel;
		private System.Windows.Forms.Label lblUserMenuEmulsNameTitle;
		private System.Windows.Forms.Label lblUserMenuEmulsPath1ScanLevelTitle;
		private System.Windows.Forms.TextBox tbUserMenuEmulsName;
		private System.Windows.Forms.TextBox tbUserMenuAppsPath1ScanLevel;
		private System.Windows.Forms.GroupBox gbMenuMisc;
		private System.Windows.Forms.Label lblUserMenuSettingsEnabledTitle;
		private System.Windows.Forms.Label lblUserMenuTelnetEnabledTitle;
		private System.Windows.Forms.Label lblUserMenuFileManagerEnabledTitle;
		private System.Windows.Forms.Label lblUserMenuIrcEnabledTitle;
		private System.Windows.Forms.Label lblUserMenuRestartEnabledTitle;
		private System.Windows.Forms.Label lblUserMenuShutdownEnabledTitle;
		private System.Windows.Forms.CheckBox chkbUserMenuFileManagerEnabled;
		private System.Windows.Forms.CheckBox chkbUserMenuIrcEnabled;
		private System.Windows.Forms.CheckBox chkbUserMenuTelnetEnabled;
		private System.Windows.Forms.CheckBox chkbUserMenuSettingsEnabled;
		private System.Windows.Forms.CheckBox chkbUserMenuRestartEnabled;
		private System.Windows.Forms.CheckBox chkbUserMenuShutdownEnabled;
		/// <summary>
		/// A CheckBox gives a plain bool through Checked. Unless ThreeState is enabled,
		/// CheckState.Indeterminate never appears, so these flags map to two states only.
		/// </summary>
		private System.Windows.Forms.CheckBox chkbQuickStartEnableLastRun;
		private System.Windows.Forms.CheckBox chkbQuickStartRightTriggerEnabled;
		private System.Windows.Forms.CheckBox chkbQuickStartAButtonEnabled;
		private System.Windows.Forms.CheckBox chkbQuickStartXButtonEnabled;
		private System.Windows.Forms.CheckBox chkbQuickStartBButtonEnabled;
		private System.Windows.Forms.CheckBox chkbQuickStartYButtonEnabled;
		private System.Windows.Forms.CheckBox chkbUserPreferencesScreenSaverEnabled;
		private System.Windows.Forms.CheckBox chkbUserPreferencesAPODEnabled;
		private System.Windows.Forms.CheckBox chkbSntpEnabled;
		private System.Windows.Forms.CheckBox chkbNetworkProxyEnabled;
		private System.Windows.Forms.CheckBox chkbNetworkSetup;
		private System.Windows.Forms.CheckBox chkbFtpEnabled;
		private System.Windows.Forms.CheckBox chkbFtpShowRootFreeSpace;
		/// <summary>
		/// SelectedIndex is -1 and SelectedItem is null until an item is picked. The same holds for
		/// the keyboard and LED combo boxes below, so readers of these values must handle the
		/// no-selection case.
		/// </summary>
		private System.Windows.Forms.ComboBox cbNetworkType;
		private System.Windows.Forms.ComboBox cbUserPreferencesKeyboardType;
		private System.Windows.Forms.ComboBox cbUserPreferencesLedIdle;
		private System.Windows.Forms.ComboBox cbUserPreferencesLedBusy;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.ToolBar toolBar;
		private System.Windows.Forms.ToolBarButton toolBarButtonNew;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.ToolBarButton toolBarButtonOpen;
		private System.Windows.Forms.ToolBarButton toolBarButtonSave;
		private System.Windows.Forms.ToolBarButton toolBarButtonOpenFTP;
		private System.Windows.Forms.ToolBarButton toolBarButtonSaveFTP;
		private System.Windows.Forms.ToolBarButton toolBarButtonNewFromTemplate;
		private System.Windows.Forms.ToolBarButton toolBarButtonSaveAsTemplate;
		private System.Windows.Forms.ToolBarButton toolBarButtonAbout;
		private System.Windows.Forms.TabPage tpXbox;
		private System.Windows.Forms.RadioButton rbNothing;
		private System.Windows.Forms.RadioButton rbShutdown;
		private System.Windows.Forms.RadioButton rbReboot;
		private System.Windows.Forms.Button btFtpShutdown;
		private System.Windows.Forms.TextBox tbXboxFileName;
		private System.Windows.Forms.Label lblXboxFileName;
		private System.Windows.Forms.TextBox tbXboxPath;
		private System.Windows.Forms.Label lblXboxPath;
		private System.Windows.Forms.TextBox tbXboxPassword;
		private System.Windows.Forms.Label lblXboxPassword;
		private System.Windows.Forms.TextBox tbXboxUserName;
		private System.Windows.Forms.Label lblXboxUserName;
		private System.Windows.Forms.TextBox tbXboxIP;
		private System.Windows.Forms.Label lblXboxIp;
		private System.Windows.Forms.Button btFtpReboot;
		private System.Windows.Forms.GroupBox gbImmediate;
		private System.Windows.Forms.GroupBox gbAfterSave;
		private System.Windows.Forms.GroupBox gbXbox;
		private System.Windows.Forms.GroupBox gbXml;
		private System.Windows.Forms.GroupBox gbTest;
		private System.Windows.Forms.Button btTestConnect;
		private System.Windows.Forms.TextBox tbTest;
		private System.Windows.Forms.GroupBox gbSave;
		private System.Windows.Forms.Button btSave;
		private System.Windows.Forms.Button btReload;
		#endregion
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.Label lblJalmeTro;
		private System.Windows.Forms.LinkLabel llblJalmetroEmail;
		private System.Windows.Forms.LinkLabel llblJalmetroUrl;
		private System.Windows.Forms.GroupBox gbContact;
		private System.Windows.Forms.Button btTestFile;
		private System.Windows.Forms.Button btTestDir;
		private System.Windows.Forms.TabPage tpUser2;
		private System.Windows.Forms.GroupBox gbSound;
		private System.Windows.Forms.CheckBox chkbUserSoundBackgroundMusicEnabled;
		private System.Windows.Forms.TextBox tbUserSoundPath;
		private System.Windows.Forms.Label lblUserSoundBackgroundMusicEnabledTitle;
		private System.Windows.Forms.Label lblUserSoundPathTitle;
		private System.Windows.Forms.CheckBox chkbUserSoundBackgroundMusicCDDA;
		private System.Windows.Forms.Label lblUserSoundBackgroundMusicCDDATitle;
		private System.Windows.Forms.CheckBox chkbUserSoundBackgroundMusicCDMP3;
		private System.Windows.Forms.Label lblUserSoundBackgroundMusicCDMP3Title;
		private System.Windows.Forms.GroupBox gbLauncher;
		private System.Windows.Forms.CheckBox chkbUserLauncherMoviePlayerEnabled;
		private System.Windows.Forms.CheckBox chkbUserLauncherAudioPlayerEnabled;
		private System.Windows.Forms.CheckBox chkbUserLauncherIconOverride;
		private System.Windows.Forms.CheckBox chkbUserLauncherIconRotate;
		private System.Windows.Forms.CheckBox chkbUserLauncherIconDisplay;
		private System.Windows.Forms.Label lblUserLauncherMoviePlayerPathTitle;
		private System.Windows.Forms.TextBox tbUserLauncherMoviePlayerPath;
		private System.Windows.Forms.Label lblUserLauncherMoviePlayerEnabledTitle;
		private System.Windows.Forms.Label lblUserLauncherAudioPlayerPathTitle;
		private System.Windows.Forms.TextBox tbUserLauncherAudioPlayerPath;
		private System.Windows.Forms.Label lblUserLauncherAudioPlayerEnabledTitle;
		private System.Windows.Forms.Label lblUserLauncherIconDisplayTitle;
		private System.Windows.Forms.Label lblUserLauncherIconRotateTitle;
		private System.Windows.Forms.Label lblUserLauncherIconOverrideTitle;
		private System.Windows.Forms.CheckBox chkbUserLauncherVideoMode;
		private System.Windows.Forms.Label lblUserLauncherVideoModeTitle;
		private System.Windows.Forms.GroupBox gbNewsfeed;
		private System.Windows.Forms.CheckBox chkbUserNewsfeedEnabled;
		private System.Windows.Forms.Label lblUserNewsfeedEnabledTitle;
		private System.Windows.Forms.Label lblUserNewsfeedURL1Title;
		private System.Windows.Forms.TextBox tbUserNewsfeedURL1;
		private System.Windows.Forms.Label lblUserNewsfeedURL2Title;
		private System.Windows.Forms.TextBox tbUserNewsfeedURL2;
		private System.Windows.Forms.Label lblUserNewsfeedURL3Title;
		private System.Windows.Forms.TextBox tbUserNewsfeedURL3;
		/// <summary>
		/// Holds non-visual components so they are disposed together with the form in
		/// Dispose(bool). It is null until assigned.
		/// </summary>
		private System.ComponentModel.IContainer components;
		public mainForm()
		{
			// Must stay the first statement. Every control field above is null until this call
			// assigns it, so any code that touches a control, if moved before this line, would
			// throw NullReferenceException.
			InitializeComponent();

			// Assigned only after InitializeComponent returns, so any event handler that fires
			// while the controls are being built still sees avaConf as null. Once the constructor
			// finishes it holds a fresh Avalaunch.avalaunch instance, so code run from later user
			// actions can read it without a null check, unless something sets it back to null.
			avaConf = new Avalaunch.avalaunch();
		}
		#region Dispose()
		/// <summary>
		/// Overrides the Dispose(bool) pattern of the Form base class, which passes true from
		/// Dispose() and false from its finalizer.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is false when the call comes from the finalizer. Other managed objects may
			// already be finalized by then, so the container is disposed only on the explicit
			// Dispose path.
			if( disposing )
			{
				// components stays null unless it was assigned. This check keeps disposal from
				// throwing on a form whose container was never created.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Runs on both paths and only after the container is released, so the Form base class
			// frees its window handle and child controls last. Without this call the native window
			// would not be released.
			base.Dispose( disposing );
		}
		#endregion
	}
}
