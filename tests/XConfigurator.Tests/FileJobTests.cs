/*
 * Drives the main window through toolbar buttons by index (0, 1, 2, 4 and 6) and checks the
 * controls it fills, the message boxes it shows and the files it writes. Each test instance gets a
 * new Driver and its own temporary folder, and Dispose removes both. Files are prepared with
 * avalaunch.write and chosen through PickFile. The driver's timer then accepts or cancels the next
 * file dialog.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Avalaunch;
using Xunit;

namespace XConfigurator.Tests
{
	/// <summary>
	/// New, Open, Save, the template pair and the Validating handlers, through the toolbar.
	/// </summary>
	public class FileJobTests : IDisposable
	{
		readonly string dir = Path.Combine(Path.GetTempPath(), "xconf-" + Guid.NewGuid().ToString("N"));
		readonly Driver d = new Driver();

		public FileJobTests()
		{
			Directory.CreateDirectory(dir);
		}

		public void Dispose()
		{
			d.Dispose();
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// Each file gets its own subfolder, so several can share the name avalaunch.xml, which
		/// Open and Save insist on (see the message at 482).
		/// </summary>
		string NewFile(string name)
		{
			string sub = Path.Combine(dir, Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(sub);
			return Path.Combine(sub, name);
		}

		/// <summary>
		/// The combos are compared through SelectedValue, which holds strings such as "dhcp" and
		/// "green".
		/// </summary>
		object Selected(string combo)
		{
			return d.Get<ComboBox>(combo).SelectedValue;
		}

		[Fact]
		public void NewShowsTheDefaultsAndEnablesEditing()
		{
			d.Toolbar(0);
			Assert.Equal("0.0.0.0", d.Box("tbSntpServer").Text);
			Assert.Equal("dhcp", Selected("cbNetworkType"));
			Assert.Equal("xToolBox", Selected("cbUserPreferencesKeyboardType"));
			Assert.Equal("green", Selected("cbUserPreferencesLedIdle"));
			Assert.Equal("Games", d.Box("tbUserMenuGamesName").Text);
			Assert.True(d.Get<GroupBox>("gbMenuMisc").Enabled);
			ToolBar bar = d.Get<ToolBar>("toolBar");
			// Buttons 4, 5 and 6 only become usable once a document is shown, as New does here.
			Assert.True(bar.Buttons[4].Enabled && bar.Buttons[5].Enabled && bar.Buttons[6].Enabled);
		}

		[Fact]
		public void OpenShowsTheFileOnEveryTab()
		{
			avalaunch conf = new avalaunch();
			conf.clock_sntp_server = "10.0.0.5";
			conf.network_type = "static";
			conf.ftpServer_maxusers = 4;
			conf.quickstart_aButton_path = "E:\\Games\\Halo";
			conf.user_name = "player";
			conf.user_preferences_keyboardType = keyboardType.xbFtp;
			conf.user_preferences_led_idle = led.orange;
			conf.user_preferences_led_busy = led.off;
			conf.user_newsfeed_source2 = "http://feed.example/rss";
			conf.user_menu_emuls_path2_scanLevel = 3;
			conf.user_menu_telnet_enabled = true;
			string file = NewFile("avalaunch.xml");
			conf.write(file);

			d.PickFile(file);
			d.Toolbar(2);

			Assert.Empty(d.Messages);
			// The first status bar panel names the opened path.
			Assert.Equal("Opened File: " + file, d.Get<StatusBar>("statusBar").Panels[0].Text);
			Assert.Equal("10.0.0.5", d.Box("tbSntpServer").Text);
			Assert.Equal("static", Selected("cbNetworkType"));
			Assert.Equal("4", d.Box("tbFtpMaxUsers").Text);
			Assert.Equal("E:\\Games\\Halo", d.Box("tbQuickStartAButtonPath").Text);
			Assert.Equal("player", d.Box("tbUserName").Text);
			Assert.Equal("xbFtp", Selected("cbUserPreferencesKeyboardType"));
			Assert.Equal("orange", Selected("cbUserPreferencesLedIdle"));
			Assert.Equal("off", Selected("cbUserPreferencesLedBusy"));
			Assert.Equal("http://feed.example/rss", d.Box("tbUserNewsfeedURL2").Text);
			Assert.Equal("3", d.Box("tbUserMenuEmulsPath2ScanLevel").Text);
			Assert.True(d.Get<CheckBox>("chkbUserMenuTelnetEnabled").Checked);
			// gbSntp is enabled by a successful Open; 485 expects it still disabled after failed
			// ones.
			Assert.True(d.Get<GroupBox>("gbSntp").Enabled);
		}

		[Fact]
		public void OpenRejectsAnotherNameAndABadFileAndIsSilentOnCancel()
		{
			string other = NewFile("other.xml");
			new avalaunch().write(other);
			d.PickFile(other);
			d.Toolbar(2);

			string broken = NewFile("avalaunch.xml");
			new avalaunch().write(broken);
			// Renaming the newsfeed element keeps the XML well formed but unknown, which gives the
			// "Bad XML file format" message.
			File.WriteAllText(broken, File.ReadAllText(broken).Replace("<newsfeed", "<oldsfeed").Replace("</newsfeed", "</oldsfeed"));
			d.PickFile(broken);
			d.Toolbar(2);

			string noLanguage = NewFile("avalaunch.xml");
			new avalaunch().write(noLanguage);
			// Dropping the language element gives a message ending with the missing node's path.
			File.WriteAllText(noLanguage, File.ReadAllText(noLanguage).Replace("<language> </language>", ""));
			d.PickFile(noLanguage);
			d.Toolbar(2);

			// A cancelled dialog shows nothing, which is why only three messages are counted.
			d.PickFile(null);
			d.Toolbar(2);

			Assert.Equal(3, d.Messages.Count);
			Assert.Equal("Invalid File Name, only avalaunch.xml can be loaded", d.Messages[0]);
			Assert.StartsWith("Bad XML file format", d.Messages[1]);
			Assert.EndsWith("Node '/avalaunch/language' does not exist", d.Messages[2]);
			Assert.False(d.Get<GroupBox>("gbSntp").Enabled);
		}

		[Fact]
		public void SaveWritesWhatTheFormShows()
		{
			d.Toolbar(0);
			d.Box("tbUserIrcNick").Text = "nick";
			d.Box("tbFtpPort").Text = "2121";
			d.Get<CheckBox>("chkbFtpEnabled").Checked = true;
			// Setting SelectedValue picks the item by its string value, just as Open does.
			d.Get<ComboBox>("cbNetworkType").SelectedValue = "static";
			d.Get<ComboBox>("cbUserPreferencesKeyboardType").SelectedValue = "xbFtp";
			d.Get<ComboBox>("cbUserPreferencesLedIdle").SelectedValue = "orange";
			d.Get<ComboBox>("cbUserPreferencesLedBusy").SelectedValue = "off";
			string file = NewFile("avalaunch.xml");

			d.PickFile(file);
			d.Toolbar(4);

			Assert.Empty(d.Messages);
			avalaunch saved = new avalaunch(file);
			Assert.Equal("nick", saved.user_irc_nick);
			Assert.Equal(2121, saved.ftpServer_port);
			Assert.True(saved.ftpServer_enabled);
			Assert.Equal("static", saved.network_type);
			Assert.Equal(keyboardType.xbFtp, saved.user_preferences_keyboardType);
			Assert.Equal(led.orange, saved.user_preferences_led_idle);
			Assert.Equal(led.off, saved.user_preferences_led_busy);
		}

		[Fact]
		public void SaveRejectsAnotherNameAndIsSilentOnCancel()
		{
			d.Toolbar(0);
			string other = NewFile("other.xml");
			d.PickFile(other);
			d.Toolbar(4);
			d.PickFile(null);
			d.Toolbar(4);

			Assert.Equal(new[] { "Invalid File Name, only avalaunch.xml can be loaded" }, d.Messages);
			// A rejected name writes nothing.
			Assert.False(File.Exists(other));
		}

		[Fact]
		public void SaveAsTemplateComesBackWithNewFromTemplate()
		{
			// Save as template overwrites template.xml beside the executable. The shipped text is
			// kept and restored in finally, so other tests still see it.
			string template = Path.Combine(Driver.AppDir, "template.xml");
			string shipped = File.ReadAllText(template);
			try
			{
				d.Toolbar(0);
				d.Box("tbUserSkinName").Text = "Template Skin";
				d.Toolbar(6);
				// The box is changed and New is run, so only loading the template can bring
				// "Template Skin" back.
				d.Box("tbUserSkinName").Text = "unsaved";
				d.Toolbar(0);
				d.Toolbar(1);
				Assert.Equal("Template Skin", d.Box("tbUserSkinName").Text);
			}
			finally
			{
				File.WriteAllText(template, shipped);
			}
		}

		[Fact]
		public void ABadValueKeepsTheFocusAndAGoodOneLetsItGo()
		{
			d.Toolbar(0);
			// Selecting the page that holds these boxes and pumping messages makes them visible,
			// since a hidden control cannot take focus.
			d.Get<TabControl>("tabControl").SelectedTab = d.Get<TabPage>("tpClock");
			Application.DoEvents();
			// Each entry gives a box, a value it must reject and a value it must accept.
			foreach (string[] box in new[] { new[] { "tbNetworkIp", "1.2.3", "1.2.3.4" }, new[] { "tbFtpPort", "abc", "21" } })
			{
				TextBox tb = d.Box(box[0]);
				tb.Focus();
				tb.Text = box[1];
				// Moving focus away raises Validating on tb. A rejected value cancels it, so focus
				// stays.
				d.Box("tbNetworkSubnet").Focus();
				Assert.True(tb.Focused, box[0] + " let " + box[1] + " go");
				tb.Text = box[2];
				d.Box("tbNetworkSubnet").Focus();
				Assert.False(tb.Focused, box[0] + " kept " + box[2]);
			}
		}
	}
}
