/*
 * Shows a borderless, centered About dialog with a read-only text block and a contact box holding
 * two clickable links. The Ok button closes it. Each link handler reads its own label's text, so
 * the text shown is also what gets opened.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;

namespace XConfigurator
{
	/// <summary>
	/// Summary description for aboutForm.
	/// </summary>
	public class aboutForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btClose;
		private System.Windows.Forms.TextBox tbAbout;
		private System.Windows.Forms.GroupBox gbContact;
		private System.Windows.Forms.Label lblJalmeTro;
		private System.Windows.Forms.LinkLabel llblJalmetroUrl;
		private System.Windows.Forms.LinkLabel llblJalmetroEmail;
		/// <summary>
		/// Stays null unless designer components are added, which is why Dispose checks it before
		/// use.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public aboutForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on explicit disposal, not during finalization.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(aboutForm));
			this.btClose = new System.Windows.Forms.Button();
			this.tbAbout = new System.Windows.Forms.TextBox();
			this.gbContact = new System.Windows.Forms.GroupBox();
			this.lblJalmeTro = new System.Windows.Forms.Label();
			this.llblJalmetroUrl = new System.Windows.Forms.LinkLabel();
			this.llblJalmetroEmail = new System.Windows.Forms.LinkLabel();
			this.gbContact.SuspendLayout();
			this.SuspendLayout();
			// 
			// btClose
			// 
			this.btClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btClose.ForeColor = System.Drawing.Color.Lime;
			this.btClose.Location = new System.Drawing.Point(327, 480);
			this.btClose.Name = "btClose";
			this.btClose.TabIndex = 1;
			this.btClose.Text = "Ok";
			this.btClose.Click += new System.EventHandler(this.btClose_Click);
			// 
			// tbAbout
			// 
			this.tbAbout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.tbAbout.BackColor = System.Drawing.Color.Black;
			this.tbAbout.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.tbAbout.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbAbout.ForeColor = System.Drawing.Color.Lime;
			this.tbAbout.Location = new System.Drawing.Point(8, 8);
			this.tbAbout.Multiline = true;
			this.tbAbout.Name = "tbAbout";
			this.tbAbout.ReadOnly = true;
			this.tbAbout.Size = new System.Drawing.Size(548, 420);
			this.tbAbout.TabIndex = 2;
			this.tbAbout.TabStop = false;
			this.tbAbout.Text = "XConfigurator v1.0: Supports Avalaunch 0.47.4\r\n\r\nUse this tool to edit all your A" +
				"valaunch settings.\r\n\r\nI have added preliminary FTP support so it can work with " +
				"files or directly from your xbox using FTP, but unfortunately FTP support is buggy unstable and not really usable for the moment.\r\nBe patient, it's coming, but it's hard for me to debug it (since I don't have a direct access to my xbox where I'm developing the tool... ;-)  )\r\n\r\nPlease send in all suggestions, errors, bug reports to: author@xconfig.example" +
				"\r\n\r\nNew version can be found on http://xconfig.example\r\nand of course on xbins a" +
				"nd xbox-scene...\r\n\r\nChangelog:\r\n- Public Release (v1.0)\r\n- Support for 0.47.4 (Auto v" +
				"ideo mode switch, CD mp3, CD da, newsfeed, etc...)\r\n----------------------BUGGY, P" +
				"RELIMINARY FTP SUPPORT--------------------------------\r\n- test connection and test " +
				"file buttons for FTP (v1.0beta)\r\n- Reboot, Shutdown immediately xbox buttons (v1" +
				".0beta)\r\n- Reboot, Shutdown xbox after FTP save (v1.0beta)\r\n- Direct Edit via FTP" +
				", read from FTP, save to FTP (v1.0beta)\r\n----------------------BUGGY, PRELIMIN" +
				"ARY FTP SUPPORT--------------------------------\r\n- Interface changes (v1.0beta)\r\n" +
				"- Templates: Can save to a template and create new file from template (v1.0beta)" +
				"\r\n- First Public Release (v0.9beta)\r\n- Write XML (v0.8)\r\n- Read XML (v0.7)\r\n- F" +
				"ull Avalaunch Config file object support (v0.5)";
			// 
			// gbContact
			// 
			this.gbContact.Controls.Add(this.lblJalmeTro);
			this.gbContact.Controls.Add(this.llblJalmetroUrl);
			this.gbContact.Controls.Add(this.llblJalmetroEmail);
			this.gbContact.Location = new System.Drawing.Point(163, 432);
			this.gbContact.Name = "gbContact";
			this.gbContact.Size = new System.Drawing.Size(144, 112);
			this.gbContact.TabIndex = 51;
			this.gbContact.TabStop = false;
			// 
			// lblJalmeTro
			// 
			this.lblJalmeTro.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblJalmeTro.ForeColor = System.Drawing.Color.Lime;
			this.lblJalmeTro.Location = new System.Drawing.Point(8, 20);
			this.lblJalmeTro.Name = "lblJalmeTro";
			this.lblJalmeTro.Size = new System.Drawing.Size(132, 23);
			this.lblJalmeTro.TabIndex = 47;
			this.lblJalmeTro.Text = "Zarvex";
			this.lblJalmeTro.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// llblJalmetroUrl
			// 
			this.llblJalmetroUrl.LinkColor = System.Drawing.Color.Lime;
			this.llblJalmetroUrl.Location = new System.Drawing.Point(8, 76);
			this.llblJalmetroUrl.Name = "llblJalmetroUrl";
			this.llblJalmetroUrl.Size = new System.Drawing.Size(132, 23);
			this.llblJalmetroUrl.TabIndex = 49;
			this.llblJalmetroUrl.TabStop = true;
			this.llblJalmetroUrl.Text = "http://xconfig.example";
			this.llblJalmetroUrl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.llblJalmetroUrl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblJalmetroUrl_LinkClicked);
			// 
			// llblJalmetroEmail
			// 
			this.llblJalmetroEmail.LinkColor = System.Drawing.Color.Lime;
			this.llblJalmetroEmail.Location = new System.Drawing.Point(8, 48);
			this.llblJalmetroEmail.Name = "llblJalmetroEmail";
			this.llblJalmetroEmail.Size = new System.Drawing.Size(132, 23);
			this.llblJalmetroEmail.TabIndex = 48;
			this.llblJalmetroEmail.TabStop = true;
			this.llblJalmetroEmail.Text = "author@xconfig.example";
			this.llblJalmetroEmail.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.llblJalmetroEmail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblJalmetroEmail_LinkClicked);
			// 
			// aboutForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(564, 552);
			this.ControlBox = false;
			this.Controls.Add(this.gbContact);
			this.Controls.Add(this.tbAbout);
			this.Controls.Add(this.btClose);
			this.ForeColor = System.Drawing.Color.Lime;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "aboutForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "About";
			this.gbContact.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void btClose_Click(object sender, System.EventArgs e)
		{
			// With no border or control box, this button is the on-screen way to close the dialog.
			Close();
		}

		private void llblJalmetroEmail_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Prefixing mailto: makes the shell open the default mail client addressed to the
			// label's text.
			System.Diagnostics.Process.Start("mailto:" + llblJalmetroEmail.Text);
		}

		private void llblJalmetroUrl_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// The label text is passed unchanged, so the shell opens it with whatever handles that
			// address type.
			System.Diagnostics.Process.Start(llblJalmetroUrl.Text);
		}
	}
}
