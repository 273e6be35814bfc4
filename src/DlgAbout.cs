/*
 * Shows fixed application text and one line per device up to the configured Int_DevMax. A device
 * is marked online only while doc.bPortConnect is set and its Int_CommOnline item is 1. Every
 * online row shows the same doc.strDevVer. The single button closes the dialog on both Enter and
 * Escape.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace XConsole
{
	/// <summary>
	/// Application name, version and company from Sys, and the firmware version of each online
	/// device.
	/// </summary>
	public class DlgAbout : System.Windows.Forms.Form
	{
		Doc doc;
		Sys sys;

		private System.Windows.Forms.Label labelApp;
		private System.Windows.Forms.Label labelVersion;
		private System.Windows.Forms.Label labelCompany;
		private System.Windows.Forms.ListBox listBoxDev;
		private System.Windows.Forms.Button buttonOK;

		public DlgAbout(Doc _doc, Sys _sys)
		{
			doc = _doc;
			sys = _sys;

			InitializeComponent();

			labelApp.Text = Sys.strApp;
			labelVersion.Text = "Software v" + Sys.strAppVersion;
			labelCompany.Text = Sys.strCompany;
			for(int i=0; i<doc.config.GetParamInt("Int_DevMax"); i++)
			{
				if(doc.bPortConnect && doc.config.GetParamInt("Int_CommOnline", i)==1)
					listBoxDev.Items.Add("Device " + sys.NumToStr(i+1) + ": Firmware v" + doc.strDevVer);
				else
					listBoxDev.Items.Add("Device " + sys.NumToStr(i+1) + ": Offline");
			}
		}

		private void InitializeComponent()
		{
			this.labelApp = new System.Windows.Forms.Label();
			this.labelVersion = new System.Windows.Forms.Label();
			this.labelCompany = new System.Windows.Forms.Label();
			this.listBoxDev = new System.Windows.Forms.ListBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelApp
			// 
			this.labelApp.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
			this.labelApp.Location = new System.Drawing.Point(12, 12);
			this.labelApp.Name = "labelApp";
			this.labelApp.Size = new System.Drawing.Size(236, 22);
			// 
			// labelVersion
			// 
			this.labelVersion.Location = new System.Drawing.Point(12, 40);
			this.labelVersion.Name = "labelVersion";
			this.labelVersion.Size = new System.Drawing.Size(236, 16);
			// 
			// labelCompany
			// 
			this.labelCompany.Location = new System.Drawing.Point(12, 60);
			this.labelCompany.Name = "labelCompany";
			this.labelCompany.Size = new System.Drawing.Size(236, 16);
			// 
			// listBoxDev
			// 
			this.listBoxDev.Location = new System.Drawing.Point(12, 84);
			this.listBoxDev.Name = "listBoxDev";
			this.listBoxDev.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.listBoxDev.Size = new System.Drawing.Size(236, 95);
			this.listBoxDev.TabIndex = 1;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(85, 190);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(90, 28);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			// 
			// DlgAbout
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonOK;
			this.ClientSize = new System.Drawing.Size(260, 230);
			this.Controls.Add(this.labelApp);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.labelCompany);
			this.Controls.Add(this.listBoxDev);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgAbout";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About";
			this.ResumeLayout(false);
		}
	}
}
