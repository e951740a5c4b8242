using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// One window at a time: the forms share Mono's message loop and the files beside the executable.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace XConfigurator.Tests
{
	/// <summary>
	/// Starts the main window as the program does, from its own folder, shown so that Load runs;
	/// calls its handlers and answers the modal dialogs they open.
	/// </summary>
	sealed class Driver : IDisposable
	{
		/// <summary>
		/// The folder of Application.ExecutablePath (the test executable's).
		/// </summary>
		public static readonly string AppDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
		const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

		public readonly mainForm Form;
		/// <summary>
		/// The texts of the message boxes shown, and the type names of the other dialogs closed.
		/// </summary>
		public readonly List<string> Messages = new List<string>();
		/// <summary>
		/// Set, it answers the modal dialogs other than file dialogs and message boxes, which are
		/// otherwise closed by the driver.
		/// </summary>
		public Action<Form> AnswerOther;
		readonly Timer timer = new Timer { Interval = 100 };
		bool acceptFile;

		public Driver()
		{
			Directory.SetCurrentDirectory(AppDir);
			Form = new mainForm();
			Form.Show();
			Application.DoEvents();
			timer.Tick += AnswerDialogs;
			timer.Start();
		}

		public T Get<T>(string field)
		{
			return Get<T>(Form, field);
		}

		public static T Get<T>(Form form, string field)
		{
			return (T)form.GetType().GetField(field, Private).GetValue(form);
		}

		public TextBox Box(string field)
		{
			return Get<TextBox>(field);
		}

		public void Call(string method, params object[] args)
		{
			typeof(mainForm).GetMethod(method, Private).Invoke(Form, args);
		}

		public void Click(string button)
		{
			Get<Button>(button).PerformClick();
		}

		public void Toolbar(int index)
		{
			ToolBar bar = Get<ToolBar>("toolBar");
			Call("toolBar_ButtonClick", bar, new ToolBarButtonClickEventArgs(bar.Buttons[index]));
		}

		/// <summary>
		/// The next file dialog picks this path; null cancels it.
		/// </summary>
		public void PickFile(string path)
		{
			acceptFile = path != null;
			Get<OpenFileDialog>("openFileDialog").FileName = path ?? "";
			Get<SaveFileDialog>("saveFileDialog").FileName = path ?? "avalaunch";
		}

		void AnswerDialogs(object sender, EventArgs e)
		{
			List<Form> open = new List<Form>();
			foreach (Form f in Application.OpenForms)
			{
				open.Add(f);
			}
			foreach (Form f in open)
			{
				if (!f.Modal)
				{
					continue;
				}
				if (f.GetType().DeclaringType == typeof(CommonDialog))
				{
					if (acceptFile)
					{
						((Button)f.AcceptButton).PerformClick();
					}
					else
					{
						f.DialogResult = DialogResult.Cancel;
					}
					continue;
				}
				FieldInfo text = f.GetType().GetField("msgbox_text", Private);
				if (text == null && AnswerOther != null)
				{
					AnswerOther(f);
					continue;
				}
				Messages.Add(text != null ? (string)text.GetValue(f) : f.GetType().FullName);
				f.Close();
			}
		}

		public void Dispose()
		{
			timer.Dispose();
			Form.Close();
			Form.Dispose();
			Application.DoEvents();
		}
	}
}
