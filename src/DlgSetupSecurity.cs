/*
 * A modal form that takes a new password twice, both boxes masked and capped at Sys.nPasswordLen
 * characters, and leaves the first entry in a public box for the caller to read once the form
 * closes with OK.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace XConsole
{
	/// <summary>
	/// New master password, entered twice; OK is enabled only while both entries match.
	/// WndFrame.OnMenuSecurity sends textBoxMasterPassword to the devices after OK.
	/// </summary>
	public class DlgSetupSecurity : System.Windows.Forms.Form
	{
		Doc doc;
		Sys sys;

		private System.Windows.Forms.Label labelMasterPassword;
		public System.Windows.Forms.TextBox textBoxMasterPassword;
		private System.Windows.Forms.Label labelConfirm;
		private System.Windows.Forms.TextBox textBoxConfirm;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public DlgSetupSecurity(Doc _doc, Sys _sys)
		{
			doc = _doc;
			sys = _sys;

			InitializeComponent();
		}

		private void OnTextChanged(object sender, System.EventArgs e)
		{
			// Runs on each keystroke in either box; string == is ordinal and case sensitive, so
			// "Abc" against "abc" disables OK.
			buttonOK.Enabled = (textBoxMasterPassword.Text == textBoxConfirm.Text);
		}

		private void InitializeComponent()
		{
			this.labelMasterPassword = new System.Windows.Forms.Label();
			this.textBoxMasterPassword = new System.Windows.Forms.TextBox();
			this.labelConfirm = new System.Windows.Forms.Label();
			this.textBoxConfirm = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelMasterPassword
			// 
			this.labelMasterPassword.Location = new System.Drawing.Point(12, 18);
			this.labelMasterPassword.Name = "labelMasterPassword";
			this.labelMasterPassword.Size = new System.Drawing.Size(120, 16);
			this.labelMasterPassword.Text = "New password";
			// 
			// textBoxMasterPassword
			// 
			this.textBoxMasterPassword.Location = new System.Drawing.Point(138, 15);
			this.textBoxMasterPassword.MaxLength = Sys.nPasswordLen;
			this.textBoxMasterPassword.Name = "textBoxMasterPassword";
			this.textBoxMasterPassword.PasswordChar = '*';
			this.textBoxMasterPassword.Size = new System.Drawing.Size(100, 20);
			this.textBoxMasterPassword.TabIndex = 0;
			this.textBoxMasterPassword.TextChanged += new System.EventHandler(this.OnTextChanged);
			// 
			// labelConfirm
			// 
			this.labelConfirm.Location = new System.Drawing.Point(12, 48);
			this.labelConfirm.Name = "labelConfirm";
			this.labelConfirm.Size = new System.Drawing.Size(120, 16);
			this.labelConfirm.Text = "Enter it again";
			// 
			// textBoxConfirm
			// 
			this.textBoxConfirm.Location = new System.Drawing.Point(138, 45);
			this.textBoxConfirm.MaxLength = Sys.nPasswordLen;
			this.textBoxConfirm.Name = "textBoxConfirm";
			this.textBoxConfirm.PasswordChar = '*';
			this.textBoxConfirm.Size = new System.Drawing.Size(100, 20);
			this.textBoxConfirm.TabIndex = 1;
			this.textBoxConfirm.TextChanged += new System.EventHandler(this.OnTextChanged);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(38, 82);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(90, 28);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(138, 82);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(90, 28);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			// 
			// DlgSetupSecurity
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(256, 122);
			this.Controls.Add(this.labelMasterPassword);
			this.Controls.Add(this.textBoxMasterPassword);
			this.Controls.Add(this.labelConfirm);
			this.Controls.Add(this.textBoxConfirm);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgSetupSecurity";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Master Password";
			this.ResumeLayout(false);
		}
	}
}
