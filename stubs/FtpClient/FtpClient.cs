// Replacement for the outside FTP client library that XConfigurator was written against, which no
// registry serves: only the members mainForm.ToolbarAndFtp.cs calls, each handing the FTP work on to FluentFTP.
using System;
using System.IO;
using System.Reflection;
using FluentFTP;
using FluentFTP.Exceptions;

namespace FtpClient
{
	public class FtpClient
	{
		private FluentFTP.FtpClient client;

		public string Server { get; set; }
		public string Username { get; set; }
		public string Password { get; set; }
		/// <summary>
		/// False makes the transfers ASCII, true binary.
		/// </summary>
		public bool BinaryMode { get; set; } = true;
		/// <summary>
		/// True writes the command and reply exchange to the console.
		/// </summary>
		public bool VerboseDebugging { get; set; }
		/// <summary>
		/// The text of the server's last reply.
		/// </summary>
		public string ftpmessage { get; private set; }

		/// <summary>
		/// Connects on port 21 and logs in; a refused connection or a failed login throws.
		/// </summary>
		public void Login()
		{
			client = new FluentFTP.FtpClient(Server, Username, Password, 21);
			client.Config.LogToConsole = VerboseDebugging;
			Run(() => client.Connect());
		}

		public void ChangeDir(string dir)
		{
			Run(() => client.SetWorkingDirectory(dir));
		}

		public void PWD()
		{
			Run(() => client.GetWorkingDirectory());
		}

		/// <summary>
		/// Fetches remoteFile from the current remote directory into a file of the same name beside
		/// the running executable, where the form reads it.
		/// </summary>
		public void Download(string remoteFile, bool resume)
		{
			Run(() =>
			{
				client.Config.DownloadDataType = BinaryMode ? FtpDataType.Binary : FtpDataType.ASCII;
				FtpStatus status = client.DownloadFile(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), remoteFile), remoteFile, resume ? FtpLocalExists.Resume : FtpLocalExists.Overwrite);
				if (status == FtpStatus.Failed)
				{
					throw new FtpException("Download of " + remoteFile + " failed");
				}
			});
		}

		/// <summary>
		/// Sends localFile into the current remote directory under its own name.
		/// </summary>
		public void Upload(string localFile, bool resume)
		{
			string remoteFile = localFile.Substring(localFile.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
			Run(() =>
			{
				client.Config.UploadDataType = BinaryMode ? FtpDataType.Binary : FtpDataType.ASCII;
				FtpStatus status = client.UploadFile(localFile, remoteFile, resume ? FtpRemoteExists.Resume : FtpRemoteExists.Overwrite);
				if (status == FtpStatus.Failed)
				{
					throw new FtpException("Upload of " + localFile + " failed");
				}
			});
		}

		/// <summary>
		/// Sends the command as it is, such as "SITE REBOOT".
		/// </summary>
		public void RawCommand(string command)
		{
			Run(() =>
			{
				FtpReply reply = client.Execute(command);
				if (!reply.Success)
				{
					throw new FtpCommandException(reply);
				}
			});
		}

		/// <summary>
		/// Quits and disconnects.
		/// </summary>
		public void Close()
		{
			if (client != null)
			{
				Run(() => client.Disconnect());
				client.Dispose();
				client = null;
			}
		}

		/// <summary>
		/// Logs in first when not yet logged in, runs the step, then keeps the server's last reply.
		/// A failed step throws with that reply as its message when the server gave one.
		/// </summary>
		private void Run(Action step)
		{
			if (client == null)
			{
				Login();
			}
			try
			{
				step();
			}
			catch (Exception ex)
			{
				FtpReply failed = client.LastReply;
				throw new Exception(failed.Code != null && !failed.Success ? Text(failed) : ex.Message, ex);
			}
			finally
			{
				ftpmessage = Text(client.LastReply);
			}
		}

		private static string Text(FtpReply reply)
		{
			return reply.Code + " " + reply.Message;
		}
	}
}
