/*
 * Lists fixed Sys build values in a list box that allows no selection. OK is both the accept and
 * the cancel button, so Enter and Escape both close it with OK.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace XConsole
{
	/// <summary>
	/// Factory view of the build's general settings; it only shows them and sends
	/// nothing.
	/// </summary>
	public class DlgSetupFactory : System.Windows.Forms.Form
	{
		Sys sys;

		private System.Windows.Forms.GroupBox groupBoxGeneral;
		private System.Windows.Forms.ListBox listBoxGeneral;
		private System.Windows.Forms.Button buttonOK;

		public DlgSetupFactory(Sys _sys)
		{
			sys = _sys;

			InitializeComponent();

			listBoxGeneral.Items.Add("Application: " + Sys.strApp);
			listBoxGeneral.Items.Add("Version: " + Sys.strAppVersion);
			listBoxGeneral.Items.Add("Company: " + Sys.strCompany);
			listBoxGeneral.Items.Add("OEM: " + (Sys.bOEM ? Sys.strTrue : Sys.strFalse));
			// Flags show as Sys.strTrue or Sys.strFalse text.
			listBoxGeneral.Items.Add("Restrict: " + (Sys.bRestrict ? Sys.strTrue : Sys.strFalse));
		}

		private void InitializeComponent()
		{
			this.groupBoxGeneral = new System.Windows.Forms.GroupBox();
			this.listBoxGeneral = new System.Windows.Forms.ListBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.groupBoxGeneral.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxGeneral
			// 
			this.groupBoxGeneral.Controls.Add(this.listBoxGeneral);
			this.groupBoxGeneral.Location = new System.Drawing.Point(8, 8);
			this.groupBoxGeneral.Name = "groupBoxGeneral";
			this.groupBoxGeneral.Size = new System.Drawing.Size(264, 110);
			this.groupBoxGeneral.TabStop = false;
			this.groupBoxGeneral.Text = "General";
			// 
			// listBoxGeneral
			// 
			this.listBoxGeneral.Location = new System.Drawing.Point(10, 20);
			this.listBoxGeneral.Name = "listBoxGeneral";
			this.listBoxGeneral.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.listBoxGeneral.Size = new System.Drawing.Size(244, 82);
			this.listBoxGeneral.TabIndex = 1;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(95, 128);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(90, 28);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			// 
			// DlgSetupFactory
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(280, 166);
			this.Controls.Add(this.groupBoxGeneral);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgSetupFactory";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Factory";
			this.groupBoxGeneral.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
