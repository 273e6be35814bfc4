/*
 * Six radio buttons set the public nOption, which the caller reads with comboBoxNum and
 * textBoxName. OnLoad fills the numbered preset list and selects the current preset. It disables
 * the device group when there is no connection and checks the option given in nOption.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace XConsole
{
	/// <summary>
	/// Chooses what to do with a device's data: nOption 0 open a data file, 1 download a packed
	/// file to the device, 2 save a data file, 3 upload a packed file from the device, 4 recall
	/// the preset in comboBoxNum, 5 store it under the name in textBoxName. The device options
	/// need a connection.
	/// </summary>
	public class DlgSetupProg : System.Windows.Forms.Form
	{
		Doc doc;
		Sys sys;
		int nDev;
		bool bConnect;
		public int nOption;

		private System.Windows.Forms.RadioButton[] radioButton = new RadioButton[6];
		private System.Windows.Forms.GroupBox groupBoxFile;
		private System.Windows.Forms.GroupBox groupBoxDevice;
		private System.Windows.Forms.Label labelNum;
		private System.Windows.Forms.Label labelName;
		public System.Windows.Forms.ComboBox comboBoxNum;
		public System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public DlgSetupProg(Doc _doc, Sys _sys, int _nDev, bool _bConnect)
		{
			doc = _doc;
			sys = _sys;
			nDev = _nDev;
			bConnect = _bConnect;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			string[] strOption = { "Open data file", "Download packed file to device", "Save data file", "Upload packed file from device", "Recall preset", "Store preset" };
			int[] nRow = { 0, 0, 1, 1, 2, 3 };
			this.groupBoxFile = new System.Windows.Forms.GroupBox();
			this.groupBoxDevice = new System.Windows.Forms.GroupBox();
			this.labelNum = new System.Windows.Forms.Label();
			this.labelName = new System.Windows.Forms.Label();
			this.comboBoxNum = new System.Windows.Forms.ComboBox();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxFile.SuspendLayout();
			this.groupBoxDevice.SuspendLayout();
			this.SuspendLayout();
			// 
			// radioButton0..5: the file options go in groupBoxFile, the device options in
			// groupBoxDevice, one row each in option order.
			// 
			for (int i = 0; i < 6; i++)
			{
				this.radioButton[i] = new System.Windows.Forms.RadioButton();
				this.radioButton[i].Location = new System.Drawing.Point(12, 20 + 24 * nRow[i]);
				this.radioButton[i].Name = "radioButton" + i;
				this.radioButton[i].Size = new System.Drawing.Size(260, 22);
				this.radioButton[i].TabIndex = i;
				this.radioButton[i].Text = strOption[i];
				this.radioButton[i].CheckedChanged += new System.EventHandler(this.OnOption);
				if (i == 0 || i == 2) { this.groupBoxFile.Controls.Add(this.radioButton[i]); } else { this.groupBoxDevice.Controls.Add(this.radioButton[i]); }
			}
			// 
			// groupBoxFile
			// 
			this.groupBoxFile.Location = new System.Drawing.Point(12, 8);
			this.groupBoxFile.Name = "groupBoxFile";
			this.groupBoxFile.Size = new System.Drawing.Size(290, 72);
			this.groupBoxFile.TabIndex = 0;
			this.groupBoxFile.TabStop = false;
			this.groupBoxFile.Text = "File";
			// 
			// groupBoxDevice
			// 
			this.groupBoxDevice.Controls.Add(this.labelNum);
			this.groupBoxDevice.Controls.Add(this.comboBoxNum);
			this.groupBoxDevice.Controls.Add(this.labelName);
			this.groupBoxDevice.Controls.Add(this.textBoxName);
			this.groupBoxDevice.Location = new System.Drawing.Point(12, 88);
			this.groupBoxDevice.Name = "groupBoxDevice";
			this.groupBoxDevice.Size = new System.Drawing.Size(290, 184);
			this.groupBoxDevice.TabIndex = 1;
			this.groupBoxDevice.TabStop = false;
			this.groupBoxDevice.Text = "Device";
			// 
			// labelNum
			// 
			this.labelNum.Location = new System.Drawing.Point(12, 122);
			this.labelNum.Name = "labelNum";
			this.labelNum.Size = new System.Drawing.Size(60, 20);
			this.labelNum.Text = "Preset";
			// 
			// comboBoxNum
			// 
			this.comboBoxNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxNum.Location = new System.Drawing.Point(76, 119);
			this.comboBoxNum.Name = "comboBoxNum";
			this.comboBoxNum.Size = new System.Drawing.Size(200, 21);
			this.comboBoxNum.TabIndex = 6;
			this.comboBoxNum.SelectedIndexChanged += new System.EventHandler(this.OnNum);
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(12, 152);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(60, 20);
			this.labelName.Text = "Name";
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(76, 149);
			this.textBoxName.MaxLength = Sys.nProgNameLen;
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(200, 20);
			this.textBoxName.TabIndex = 7;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(52, 284);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(100, 30);
			this.buttonOK.TabIndex = 8;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(162, 284);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(100, 30);
			this.buttonCancel.TabIndex = 9;
			this.buttonCancel.Text = "Cancel";
			// 
			// DlgSetupProg
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(314, 326);
			this.Controls.Add(this.groupBoxFile);
			this.Controls.Add(this.groupBoxDevice);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgSetupProg";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Presets";
			this.Load += new System.EventHandler(this.OnLoad);
			this.groupBoxFile.ResumeLayout(false);
			this.groupBoxDevice.ResumeLayout(false);
			this.groupBoxDevice.PerformLayout();
			this.ResumeLayout(false);
		}

		private void OnLoad(object sender, System.EventArgs e)
		{
			for (int n = 0; n < Sys.nProgMax; n++)
			{
				// Item n is preset n+1, so the list index is the preset index used by OnNum and
				// doc.nProgNum.
				comboBoxNum.Items.Add(sys.NumToStr(n + 1, 2, 0) + "  " + doc.strDevProgName[nDev, n]);
			}
			// Offers the preset the device is on, else the first one.
			comboBoxNum.SelectedIndex = (doc.bProg[nDev] && doc.nProgNum[nDev] >= 0 && doc.nProgNum[nDev] < Sys.nProgMax) ? doc.nProgNum[nDev] : 0;
			groupBoxDevice.Enabled = bConnect;
			// nOption must be 0 to 5 here. Checking the button fires OnOption, which sets nOption
			// to the same value.
			radioButton[nOption].Checked = true;
		}

		private void OnOption(object sender, System.EventArgs e)
		{
			for (int i = 0; i < 6; i++) { if (radioButton[i].Checked) { nOption = i; } }
		}

		/// <summary>
		/// The chosen preset's name is offered as the name to store.
		/// </summary>
		private void OnNum(object sender, System.EventArgs e)
		{
			if (comboBoxNum.SelectedIndex >= 0) { textBoxName.Text = doc.strDevProgName[nDev, comboBoxNum.SelectedIndex]; }
		}
	}
}
