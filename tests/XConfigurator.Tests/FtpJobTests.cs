using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Avalaunch;
using Xunit;

namespace XConfigurator.Tests
{
	/// <summary>
	/// The console's stand-in FTP server (stubs/xbox-ftp) on 127.0.0.1:21, serving a fresh folder.
	/// </summary>
	public sealed class XboxConsole : IDisposable
	{
		public readonly string Drive = Path.Combine(Path.GetTempPath(), "xbox-" + Guid.NewGuid().ToString("N"));
		readonly Process server;
		readonly List<string> lines = new List<string>();

		public XboxConsole()
		{
			// E/Dash exists so the path /E/Dash can be entered, and ServedFile points inside it.
			Directory.CreateDirectory(Path.Combine(Drive, "E", "Dash"));
			// Climbs five levels up from the test executable's folder to reach the script.
			string script = Path.GetFullPath(Path.Combine(Driver.AppDir, "../../../../../stubs/xbox-ftp/xbox_ftp.py"));
			// The arguments are the folder to serve, then the user name and password the server
			// accepts.
			server = Process.Start(new ProcessStartInfo("/usr/bin/python3", "\"" + script + "\" \"" + Drive + "\" xbox xpass")
			{
				UseShellExecute = false,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
			});
			// OutputDataReceived runs on another thread, hence the lock. Its last call carries
			// null, which Saw skips.
			server.OutputDataReceived += (s, e) => { lock (lines) { lines.Add(e.Data); } };
			server.BeginOutputReadLine();
			// Standard error is read and dropped, so a full pipe cannot stall the child.
			server.BeginErrorReadLine();
			// Waits for the "serving" line before any test tries to connect.
			Assert.True(Saw("serving"), "the stand-in did not start");
		}

		public string ServedFile
		{
			get { return Path.Combine(Drive, "E", "Dash", "avalaunch.xml"); }
		}

		/// <summary>
		/// Waits up to two seconds for a line the stand-in prints, such as "SITE REBOOT", and takes it.
		/// </summary>
		public bool Saw(string start)
		{
			// 20 tries of 100 ms make the two-second limit.
			for (int i = 0; i < 20; i++)
			{
				lock (lines)
				{
					int at = lines.FindIndex(l => l != null && l.StartsWith(start));
					if (at >= 0)
					{
						// Taking the line means a later Saw needs a new one, so one round's reboot
						// is not counted again in the next.
						lines.RemoveAt(at);
						return true;
					}
				}
				Thread.Sleep(100);
			}
			return false;
		}

		public void Dispose()
		{
			server.Kill();
			// Waits for the process to end before deleting the folder it serves.
			server.WaitForExit();
			Directory.Delete(Drive, true);
		}
	}

	/// <summary>
	/// The Xbox Connect Settings tab and toolbar buttons 3 and 5 against the console's stand-in.
	/// </summary>
	public class FtpJobTests : IClassFixture<XboxConsole>, IDisposable
	{
		readonly XboxConsole console;
		readonly Driver d = new Driver();

		public FtpJobTests(XboxConsole console)
		{
			this.console = console;
			Connect("xpass");
		}

		public void Dispose()
		{
			d.Dispose();
		}

		void Connect(string password)
		{
			d.Box("tbXboxIP").Text = "127.0.0.1";
			d.Box("tbXboxUserName").Text = "xbox";
			d.Box("tbXboxPassword").Text = password;
			d.Box("tbXboxPath").Text = "/E/Dash";
		}

		string Test(string button)
		{
			// Clearing tbTest first means the returned text is only this click's output.
			d.Box("tbTest").Text = "";
			d.Click(button);
			return d.Box("tbTest").Text;
		}

		[Fact]
		public void SaveTheSettingsThenReloadThem()
		{
			d.Get<RadioButton>("rbNothing").Checked = true;
			d.Click("btSave");
			// Different values are entered after saving, so only the reload can bring xpass and
			// rbNothing back.
			Connect("changed");
			d.Get<RadioButton>("rbReboot").Checked = true;

			d.Click("btReload");

			Assert.Equal("127.0.0.1", d.Box("tbXboxIP").Text);
			Assert.Equal("xpass", d.Box("tbXboxPassword").Text);
			Assert.Equal("/E/Dash", d.Box("tbXboxPath").Text);
			Assert.True(d.Get<RadioButton>("rbNothing").Checked);
		}

		[Fact]
		public void TestButtonsShowTheServersReplies()
		{
			new avalaunch().write(console.ServedFile);
			string local = Path.Combine(Driver.AppDir, "avalaunch.xml");
			// With the local copy gone, the comparison at 707 proves the file test downloaded it.
			File.Delete(local);

			string connection = Test("btTestConnect");
			string directory = Test("btTestDir");
			string file = Test("btTestFile");

			Assert.EndsWith("\r\n221 Goodbye.\r\nStatus: Connection successfully tested", connection);
			Assert.Contains("\r\n250 \"/E/Dash\" is the current directory.", directory);
			Assert.EndsWith("\r\nDirectory successfully tested", directory);
			Assert.Contains("\r\n226 Transfer complete.", file);
			Assert.EndsWith("\r\nFile successfully tested", file);
			Assert.Equal(File.ReadAllText(console.ServedFile), File.ReadAllText(local));
		}

		[Fact]
		public void AWrongPasswordEndsTheTestWithTheServersReply()
		{
			Connect("wrong");
			// With a wrong password, the status line carries the server's 530 reply.
			Assert.EndsWith("\r\nStatus: Error 530 Authentication failed.", Test("btTestConnect"));
		}

		[Fact]
		public void RebootAndShutdownReachTheConsole()
		{
			d.Click("btFtpReboot");
			Assert.True(console.Saw("SITE REBOOT"));
			d.Click("btFtpShutdown");
			Assert.True(console.Saw("SITE SHUTDOWN"));
		}

		[Fact]
		public void OpenFromFtpShowsTheServedFileAndAWrongPathGivesTheMessage()
		{
			avalaunch served = new avalaunch();
			served.user_irc_server = "irc.example.net";
			served.write(console.ServedFile);
			// Started from another folder, the download still has to land where the form reads it.
			File.Delete(Path.Combine(Driver.AppDir, "avalaunch.xml"));
			// FtpClient.Download writes beside the entry assembly, not into the current directory,
			// so the form still finds the file.
			Directory.SetCurrentDirectory(Path.GetTempPath());

			d.Toolbar(3);
			Assert.Equal("irc.example.net", d.Box("tbUserIrcServer").Text);
			Assert.True(d.Get<GroupBox>("gbIrc").Enabled);

			d.Box("tbXboxPath").Text = "/E/Nowhere";
			// A path that does not exist on the server gives the single error message.
			d.Toolbar(3);
			Assert.Equal(new[] { "Error, please check your parameters on the 'Xbox Connect Settings' sheet, test them and try again." }, d.Messages);
		}

		[Fact]
		public void SaveToFtpUploadsTheEditThenRunsTheAfterSaveChoice()
		{
			d.Toolbar(0);
			foreach (string choice in new[] { "rbReboot", "rbShutdown", "rbNothing" })
			{
				d.Get<RadioButton>(choice).Checked = true;
				d.Box("tbUserTelnetServer").Text = "telnet-" + choice;

				d.Toolbar(5);

				Assert.Equal("telnet-" + choice, new avalaunch(console.ServedFile).user_telnet_server);
				// Saw waits the full two seconds and returns false when the choice sent no
				// command, so the rbNothing round and the unchosen command are both checked.
				Assert.Equal(choice == "rbReboot", console.Saw("SITE REBOOT"));
				Assert.Equal(choice == "rbShutdown", console.Saw("SITE SHUTDOWN"));
			}
			Assert.Empty(d.Messages);
		}
	}
}
