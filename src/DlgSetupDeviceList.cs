/*
 * Fills a drop-down with the counts 1 to Sys.nDevMax and preselects the stored Int_DevMax, so the
 * item index is always the count minus one.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace XConsole
{
	/// <summary>
	/// Picks how many devices the console works with; WndFrame.OnMenuDevice stores
	/// comboBoxDevMax's index+1 as Int_DevMax after OK.
	/// </summary>
	public class DlgSetupDeviceList : System.Windows.Forms.Form
	{
		Doc doc;
		Sys sys;

		private System.Windows.Forms.Label labelDevMax;
		public System.Windows.Forms.ComboBox comboBoxDevMax;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public DlgSetupDeviceList(Doc _doc, Sys _sys)
		{
			doc = _doc;
			sys = _sys;

			InitializeComponent();

			for(int i=0; i<Sys.nDevMax; i++)
				comboBoxDevMax.Items.Add(sys.NumToStr(i+1));
			int nDevMax = doc.config.GetParamInt("Int_DevMax");
			// A stored count outside 1..Sys.nDevMax, such as 0, falls back to index 0, which shows
			// "1".
			if(nDevMax>=1 && nDevMax<=Sys.nDevMax)
				comboBoxDevMax.SelectedIndex = nDevMax-1;
			else
				comboBoxDevMax.SelectedIndex = 0;
		}

		private void InitializeComponent()
		{
			this.labelDevMax = new System.Windows.Forms.Label();
			this.comboBoxDevMax = new System.Windows.Forms.ComboBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelDevMax
			// 
			this.labelDevMax.Location = new System.Drawing.Point(12, 18);
			this.labelDevMax.Name = "labelDevMax";
			this.labelDevMax.Size = new System.Drawing.Size(110, 16);
			this.labelDevMax.Text = "Number of devices";
			// 
			// comboBoxDevMax
			// 
			this.comboBoxDevMax.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDevMax.Location = new System.Drawing.Point(128, 15);
			this.comboBoxDevMax.MaxDropDownItems = 16;
			this.comboBoxDevMax.Name = "comboBoxDevMax";
			this.comboBoxDevMax.Size = new System.Drawing.Size(90, 21);
			this.comboBoxDevMax.TabIndex = 0;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(28, 52);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(90, 28);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(128, 52);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(90, 28);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			// 
			// DlgSetupDeviceList
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(246, 92);
			this.Controls.Add(this.labelDevMax);
			this.Controls.Add(this.comboBoxDevMax);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgSetupDeviceList";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Device List";
			this.ResumeLayout(false);
		}
	}
}
