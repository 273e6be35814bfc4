/*
 * Shows one device's settings from doc and the static Port.nDevNet table, and writes the edited
 * network numbers back to that table only when the dialog closes with OK. Port.nDevNet holds 13
 * values per device: IP in 0-3, gateway in 4-7, subnet in 8-11 and network ID in 12. The name,
 * device number and preset boxes are only filled here; reading them is left to the caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace XConsole
{
	/// <summary>
	/// Device settings: name (16 characters), device number, network address, gateway, subnet and
	/// network ID, and the OEM preset (security level 3 only). WndUsr reads the boxes after OK.
	/// </summary>
	public class DlgSetupDevice : System.Windows.Forms.Form
	{
		Doc doc;
		Sys sys;
		int nDev;

		public System.Windows.Forms.TextBox textBoxName;
		public System.Windows.Forms.ComboBox comboBoxDevNum;
		public System.Windows.Forms.TextBox textBoxIP1, textBoxIP2, textBoxIP3, textBoxIP4;
		public System.Windows.Forms.TextBox textBoxGateway1, textBoxGateway2, textBoxGateway3, textBoxGateway4;
		public System.Windows.Forms.TextBox textBoxSubnet1, textBoxSubnet2, textBoxSubnet3, textBoxSubnet4;
		public System.Windows.Forms.TextBox textBoxNetworkID;
		public System.Windows.Forms.ComboBox comboBoxPresets;
		/// <summary>
		/// The rows are IP, gateway and subnet; each cell is the same TextBox as the matching
		/// public field.
		/// </summary>
		private System.Windows.Forms.TextBox[,] textBoxNet;
		private System.Windows.Forms.Label[] label = new Label[7];
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public DlgSetupDevice(Doc _doc, Sys _sys, int _nDev)
		{
			doc = _doc;
			sys = _sys;
			nDev = _nDev;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			string[] strLabel = { "Name", "Device Number", "IP Address", "Gateway", "Subnet Mask", "Network ID", "OEM Preset" };
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.comboBoxDevNum = new System.Windows.Forms.ComboBox();
			this.textBoxNet = new TextBox[,] {
				{ textBoxIP1 = new TextBox(), textBoxIP2 = new TextBox(), textBoxIP3 = new TextBox(), textBoxIP4 = new TextBox() },
				{ textBoxGateway1 = new TextBox(), textBoxGateway2 = new TextBox(), textBoxGateway3 = new TextBox(), textBoxGateway4 = new TextBox() },
				{ textBoxSubnet1 = new TextBox(), textBoxSubnet2 = new TextBox(), textBoxSubnet3 = new TextBox(), textBoxSubnet4 = new TextBox() } };
			this.textBoxNetworkID = new System.Windows.Forms.TextBox();
			this.comboBoxPresets = new System.Windows.Forms.ComboBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label0..6: one caption per row
			// 
			for (int i = 0; i < 7; i++)
			{
				this.label[i] = new System.Windows.Forms.Label();
				this.label[i].Location = new System.Drawing.Point(12, 15 + 30 * i);
				this.label[i].Name = "label" + i;
				this.label[i].Size = new System.Drawing.Size(100, 20);
				this.label[i].Text = strLabel[i];
				this.Controls.Add(this.label[i]);
			}
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(120, 12);
			this.textBoxName.MaxLength = 16;
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(168, 20);
			this.textBoxName.TabIndex = 0;
			// 
			// comboBoxDevNum
			// 
			this.comboBoxDevNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDevNum.Location = new System.Drawing.Point(120, 42);
			this.comboBoxDevNum.Name = "comboBoxDevNum";
			this.comboBoxDevNum.Size = new System.Drawing.Size(60, 21);
			this.comboBoxDevNum.TabIndex = 1;
			// 
			// textBoxIP1..4, textBoxGateway1..4, textBoxSubnet1..4
			// 
			for (int j = 0; j < 3; j++)
			{
				for (int i = 0; i < 4; i++)
				{
					this.textBoxNet[j, i].Location = new System.Drawing.Point(120 + 42 * i, 72 + 30 * j);
					this.textBoxNet[j, i].MaxLength = 3;
					this.textBoxNet[j, i].Name = new string[] { "textBoxIP", "textBoxGateway", "textBoxSubnet" }[j] + (i + 1);
					this.textBoxNet[j, i].Size = new System.Drawing.Size(36, 20);
					this.textBoxNet[j, i].TabIndex = 2 + 4 * j + i;
					this.Controls.Add(this.textBoxNet[j, i]);
				}
			}
			// 
			// textBoxNetworkID
			// 
			this.textBoxNetworkID.Location = new System.Drawing.Point(120, 162);
			this.textBoxNetworkID.MaxLength = 3;
			this.textBoxNetworkID.Name = "textBoxNetworkID";
			this.textBoxNetworkID.Size = new System.Drawing.Size(36, 20);
			this.textBoxNetworkID.TabIndex = 14;
			// 
			// comboBoxPresets
			// 
			this.comboBoxPresets.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPresets.Location = new System.Drawing.Point(120, 192);
			this.comboBoxPresets.Name = "comboBoxPresets";
			this.comboBoxPresets.Size = new System.Drawing.Size(168, 21);
			this.comboBoxPresets.TabIndex = 15;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(42, 228);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(100, 30);
			this.buttonOK.TabIndex = 16;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(158, 228);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(100, 30);
			this.buttonCancel.TabIndex = 17;
			this.buttonCancel.Text = "Cancel";
			// 
			// DlgSetupDevice
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(300, 270);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.comboBoxDevNum);
			this.Controls.Add(this.textBoxNetworkID);
			this.Controls.Add(this.comboBoxPresets);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgSetupDevice";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Device Setup";
			this.Load += new System.EventHandler(this.OnLoad);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnClosed);
			this.ResumeLayout(false);
		}

		private void OnLoad(object sender, System.EventArgs e)
		{
			textBoxName.Text = doc.strDevName[nDev];
			for (int n = 0; n < Sys.nDevMax; n++) { comboBoxDevNum.Items.Add(sys.NumToStr(n + 1)); }
			// nDev must be below Sys.nDevMax, or setting SelectedIndex throws.
			comboBoxDevNum.SelectedIndex = nDev;
			// i/4 picks the row and i%4 the column: i = 5 fills textBoxGateway2 from nDevNet[nDev,
			// 5].
			for (int i = 0; i < 12; i++) { textBoxNet[i / 4, i % 4].Text = sys.NumToStr(Port.nDevNet[nDev, i]); }
			textBoxNetworkID.Text = sys.NumToStr(Port.nDevNet[nDev, 12]);
			for (int n = 0; n < Sys.nProgMax; n++) { comboBoxPresets.Items.Add(sys.NumToStr(n + 1, 2, 0) + "  " + doc.strDevProgName[nDev, n]); }
			// An OEM preset number outside the list leaves no preset selected.
			if (doc.nDevOemProgNum[nDev] >= 0 && doc.nDevOemProgNum[nDev] < Sys.nProgMax) { comboBoxPresets.SelectedIndex = doc.nDevOemProgNum[nDev]; }
			comboBoxPresets.Enabled = (doc.nSecurityLevel == 3);
		}

		/// <summary>
		/// WndUsr sends the network settings shown to this device after OK; they are what it holds.
		/// </summary>
		private void OnClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			if (DialogResult != DialogResult.OK) { return; }
			for (int i = 0; i < 12; i++) { Port.nDevNet[nDev, i] = sys.StrToInt32(textBoxNet[i / 4, i % 4].Text); }
			Port.nDevNet[nDev, 12] = sys.StrToInt32(textBoxNetworkID.Text);
		}
	}
}
