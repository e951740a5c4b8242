/*
 * Checks that the avalaunch settings class survives a trip through its XML file. One test fills
 * every public field by reflection, writes the file, reads it back and compares each field.
 * Another saves blank defaults twice, and a third edits the written text to hold unknown values
 * and checks what they read back as. Each test instance gets its own temporary file, which Dispose
 * deletes.
 */
using System;
using System.IO;
using System.Reflection;
using Avalaunch;
using Xunit;

namespace XConfigurator.Tests
{
	/// <summary>
	/// The settings file's rules that Open and Save rest on.
	/// </summary>
	public class AvalaunchTests : IDisposable
	{
		readonly string file = Path.Combine(Path.GetTempPath(), "avalaunch-" + Guid.NewGuid().ToString("N") + ".xml");

		public void Dispose()
		{
			File.Delete(file);
		}

		[Fact]
		public void EveryFieldComesBackFromTheFile()
		{
			avalaunch conf = new avalaunch();
			int number = 1;
			foreach (FieldInfo field in typeof(avalaunch).GetFields())
			{
				if (field.FieldType == typeof(string) && !field.Name.StartsWith("user_menu_") || field.Name.EndsWith("_path"))
				{
					field.SetValue(conf, "E:\\" + field.Name);
				}
				else if (field.FieldType == typeof(int))
				{
					// The ints get 1, 2, 3… in field order, so a value read into the wrong int
					// field fails the comparison.
					field.SetValue(conf, number++);
				}
				else if (field.FieldType == typeof(bool))
				{
					field.SetValue(conf, true);
				}
			}
			// The loop leaves enum fields at their defaults (green and xToolBox, per 211–212), so
			// they are set to other values to show that they are read back too.
			conf.user_menu_font_name = "Arial";
			conf.user_preferences_keyboardType = keyboardType.xbFtp;
			conf.user_preferences_led_idle = led.orange;
			conf.user_preferences_led_busy = led.off;
			conf.write(file);

			avalaunch read = new avalaunch(file);
			foreach (FieldInfo field in typeof(avalaunch).GetFields())
			{
				// object.Equals compares boxed values and strings by value, and the message names
				// the field and what was read.
				Assert.True(Equals(field.GetValue(conf), field.GetValue(read)), field.Name + ": " + field.GetValue(read));
			}
		}

		[Fact]
		public void BlankDefaultsReadBackEmptyAndOffAndSaveAgain()
		{
			new avalaunch().write(file);
			// Reading the blank file and writing it again checks that the empty values survive a
			// second save.
			new avalaunch(file).write(file);

			avalaunch read = new avalaunch(file);
			Assert.Equal("", read.language);
			Assert.Equal("", read.user_menu_games_path2_path);
			Assert.Equal("", read.user_name);
			Assert.Equal("0.0.0.0", read.network_dns2);
			Assert.Equal("XBox Media Player", read.user_menu_mediaPlayer_name);
			Assert.Equal(led.green, read.user_preferences_led_idle);
			Assert.Equal(keyboardType.xToolBox, read.user_preferences_keyboardType);
			Assert.False(read.user_menu_fileManager_enabled || read.user_menu_irc_enabled || read.user_menu_telnet_enabled
				|| read.user_menu_settings_enabled || read.user_menu_restart_enabled || read.user_menu_shutdown_enabled);
		}

		[Fact]
		public void UnknownValuesReadAsTheirFallbacks()
		{
			new avalaunch().write(file);
			// Puts an unknown colour name, an unknown keyboard number and a flag of 2 into the
			// text. The asserts expect off, xToolBox and true back.
			File.WriteAllText(file, File.ReadAllText(file)
				.Replace("idle=\"green\"", "idle=\"Purple\"")
				.Replace("keyboard type=\"2\"", "keyboard type=\"7\"")
				.Replace("sntp enabled=\"0\"", "sntp enabled=\"2\""));

			avalaunch read = new avalaunch(file);
			Assert.Equal(led.off, read.user_preferences_led_idle);
			Assert.Equal(keyboardType.xToolBox, read.user_preferences_keyboardType);
			Assert.True(read.clock_sntp_enabled);
		}
	}
}
