/*
 * Two tests that each open their own Driver. The first writes config.xml beside the executable
 * before the window is created and checks the Xbox Connect boxes and after-save choice that Load
 * fills from it. The second opens About from toolbar button 7 and checks that its Ok button closes
 * only that dialog.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace XConfigurator.Tests
{
	public class StartTests
	{
		[Fact]
		public void LoadTakesTheConnectionSettingsOfConfigXml()
		{
			// The file must exist before the Driver is created, since the window reads it while
			// loading.
			File.WriteAllText(Path.Combine(Driver.AppDir, "config.xml"),
				"<config><xboxip>127.0.0.1</xboxip><xboxuser>xbox</xboxuser><xboxpass>secret</xboxpass>" +
				"<xboxpath>/E/Dash</xboxpath><xboxfile>avalaunch.xml</xboxfile><aftersave>shutdown</aftersave></config>");
			using (Driver d = new Driver())
			{
				Assert.Equal("127.0.0.1", d.Box("tbXboxIP").Text);
				Assert.Equal("xbox", d.Box("tbXboxUserName").Text);
				Assert.Equal("secret", d.Box("tbXboxPassword").Text);
				Assert.Equal("/E/Dash", d.Box("tbXboxPath").Text);
				Assert.Equal("avalaunch.xml", d.Box("tbXboxFileName").Text);
				Assert.True(d.Get<RadioButton>("rbShutdown").Checked);
				Assert.False(d.Get<RadioButton>("rbReboot").Checked);
			}
		}

		[Fact]
		public void AboutOpensFromTheToolbarAndItsOkClosesOnlyTheDialog()
		{
			using (Driver d = new Driver())
			{
				List<Form> shown = new List<Form>();
				// A second sighting means Ok left the dialog open; closing it then ends the wait.
				d.AnswerOther = f =>
				{
					shown.Add(f);
					if (shown.Count == 1)
					{
						Driver.Get<Button>(f, "btClose").PerformClick();
					}
					else
					{
						f.Close();
					}
				};
				// Returns once the modal dialog has closed.
				d.Toolbar(7);
				Assert.IsType<aboutForm>(Assert.Single(shown));
				Assert.False(shown[0].Visible);
				Assert.True(d.Form.Visible);
				// The main window must still be open and visible after Ok.
				Assert.Contains(d.Form, Application.OpenForms.Cast<Form>());
			}
		}
	}
}
