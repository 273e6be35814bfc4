/*
 * Edits a copy of the connection settings. The caller sets the public arrays, OnLoad copies them
 * into one row of controls per device, and OnOK copies the controls back only when OK is clicked,
 * so Cancel leaves the arrays as they were. OnType enables the COM port boxes for serial or the IP
 * boxes for TCP.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

namespace XConsole
{
	/// <summary>
	/// Connection type and, per device, online flag, COM port and IP address. WndFrame.MenuConnect
	/// fills the public fields before ShowDialog and reads them back after OK.
	/// </summary>
	public class DlgSetupConnect : System.Windows.Forms.Form
	{
		public int nType;								// 0 serial, 1 TCP
		public bool[] bOnline = new bool[Sys.nDevMax];
		public int[] nPort = new int[Sys.nDevMax];				// zero-based: 0 is COM1
		public int[,] nIP = new int[Sys.nDevMax, 4];
		public bool[] bComPortAvailable = new bool[Sys.nCommPortMax];	// index i stands for COM(i+1)

		// Port number behind each item of comboBoxPort[i]
		ArrayList[] nPortItem = new ArrayList[Sys.nDevMax];

		private System.Windows.Forms.GroupBox groupBoxType;
		private System.Windows.Forms.RadioButton radioButtonSerial;
		private System.Windows.Forms.RadioButton radioButtonTCP;
		private System.Windows.Forms.Label labelPort;
		private System.Windows.Forms.Label labelIP;
		private System.Windows.Forms.CheckBox[] checkBoxOnline = new System.Windows.Forms.CheckBox[Sys.nDevMax];
		private System.Windows.Forms.ComboBox[] comboBoxPort = new System.Windows.Forms.ComboBox[Sys.nDevMax];
		private System.Windows.Forms.NumericUpDown[,] numericIP = new System.Windows.Forms.NumericUpDown[Sys.nDevMax, 4];
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public DlgSetupConnect()
		{
			InitializeComponent();
		}

		private void OnLoad(object sender, System.EventArgs e)
		{
			radioButtonSerial.Checked = (nType == 0);
			radioButtonTCP.Checked = (nType != 0);
			for(int i=0; i<Sys.nDevMax; i++)
			{
				checkBoxOnline[i].Checked = bOnline[i];
				nPortItem[i] = new ArrayList();
				for(int n=0; n<Sys.nCommPortMax; n++)
				{
					// Lists the available ports plus the device's current port, so a saved port
					// still shows when it is not available now.
					if(bComPortAvailable[n] || n == nPort[i])
					{
						nPortItem[i].Add(n);
						comboBoxPort[i].Items.Add("COM" + (n+1));
					}
				}
				// A port outside 0 to nCommPortMax-1 is not listed, so IndexOf gives -1 and the
				// box stays empty.
				comboBoxPort[i].SelectedIndex = nPortItem[i].IndexOf(nPort[i]);
				for(int j=0; j<4; j++)
					numericIP[i, j].Value = Math.Max(0, Math.Min(255, nIP[i, j]));
			}
			OnType(null, null);
		}

		private void OnType(object sender, System.EventArgs e)
		{
			for(int i=0; i<Sys.nDevMax; i++)
			{
				comboBoxPort[i].Enabled = radioButtonSerial.Checked;
				for(int j=0; j<4; j++)
					numericIP[i, j].Enabled = radioButtonTCP.Checked;
			}
		}

		private void OnOK(object sender, System.EventArgs e)
		{
			nType = radioButtonSerial.Checked ? 0 : 1;
			for(int i=0; i<Sys.nDevMax; i++)
			{
				bOnline[i] = checkBoxOnline[i].Checked;
				// With no selection, the device keeps its previous port.
				if(comboBoxPort[i].SelectedIndex >= 0)
					nPort[i] = (int)nPortItem[i][comboBoxPort[i].SelectedIndex];
				for(int j=0; j<4; j++)
					nIP[i, j] = (int)numericIP[i, j].Value;
			}
		}

		private void InitializeComponent()
		{
			this.groupBoxType = new System.Windows.Forms.GroupBox();
			this.radioButtonSerial = new System.Windows.Forms.RadioButton();
			this.radioButtonTCP = new System.Windows.Forms.RadioButton();
			this.labelPort = new System.Windows.Forms.Label();
			this.labelIP = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxType.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxType
			// 
			this.groupBoxType.Controls.Add(this.radioButtonSerial);
			this.groupBoxType.Controls.Add(this.radioButtonTCP);
			this.groupBoxType.Location = new System.Drawing.Point(8, 4);
			this.groupBoxType.Name = "groupBoxType";
			this.groupBoxType.Size = new System.Drawing.Size(400, 42);
			this.groupBoxType.TabStop = false;
			this.groupBoxType.Text = "Connection";
			// 
			// radioButtonSerial
			// 
			this.radioButtonSerial.Location = new System.Drawing.Point(12, 16);
			this.radioButtonSerial.Name = "radioButtonSerial";
			this.radioButtonSerial.Size = new System.Drawing.Size(120, 20);
			this.radioButtonSerial.TabIndex = 0;
			this.radioButtonSerial.Text = "Serial (COM)";
			this.radioButtonSerial.CheckedChanged += new System.EventHandler(this.OnType);
			// 
			// radioButtonTCP
			// 
			this.radioButtonTCP.Location = new System.Drawing.Point(150, 16);
			this.radioButtonTCP.Name = "radioButtonTCP";
			this.radioButtonTCP.Size = new System.Drawing.Size(120, 20);
			this.radioButtonTCP.TabIndex = 1;
			this.radioButtonTCP.Text = "Network (TCP/IP)";
			this.radioButtonTCP.CheckedChanged += new System.EventHandler(this.OnType);
			// 
			// labelPort
			// 
			this.labelPort.Location = new System.Drawing.Point(110, 52);
			this.labelPort.Name = "labelPort";
			this.labelPort.Size = new System.Drawing.Size(90, 16);
			this.labelPort.Text = "COM Port";
			// 
			// labelIP
			// 
			this.labelIP.Location = new System.Drawing.Point(210, 52);
			this.labelIP.Name = "labelIP";
			this.labelIP.Size = new System.Drawing.Size(190, 16);
			this.labelIP.Text = "IP Address";
			// 
			// checkBoxOnline, comboBoxPort, numericIP: one row per device
			// 
			for(int i=0; i<Sys.nDevMax; i++)
			{
				int nY = 72 + i*24;
				this.checkBoxOnline[i] = new System.Windows.Forms.CheckBox();
				this.checkBoxOnline[i].Location = new System.Drawing.Point(12, nY);
				this.checkBoxOnline[i].Name = "checkBoxOnline" + (i+1);
				this.checkBoxOnline[i].Size = new System.Drawing.Size(90, 20);
				this.checkBoxOnline[i].Text = "Device " + (i+1);
				this.comboBoxPort[i] = new System.Windows.Forms.ComboBox();
				this.comboBoxPort[i].DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.comboBoxPort[i].Location = new System.Drawing.Point(110, nY);
				this.comboBoxPort[i].Name = "comboBoxPort" + (i+1);
				this.comboBoxPort[i].Size = new System.Drawing.Size(90, 21);
				this.Controls.Add(this.checkBoxOnline[i]);
				this.Controls.Add(this.comboBoxPort[i]);
				for(int j=0; j<4; j++)
				{
					this.numericIP[i, j] = new System.Windows.Forms.NumericUpDown();
					this.numericIP[i, j].Location = new System.Drawing.Point(210 + j*50, nY);
					this.numericIP[i, j].Maximum = new decimal(new int[] {255, 0, 0, 0});
					this.numericIP[i, j].Name = "numericIP" + (i+1) + "_" + (j+1);
					this.numericIP[i, j].Size = new System.Drawing.Size(46, 20);
					this.Controls.Add(this.numericIP[i, j]);
				}
			}
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(104, 462);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(100, 30);
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.OnOK);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(216, 462);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(100, 30);
			this.buttonCancel.Text = "Cancel";
			// 
			// DlgSetupConnect
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(420, 504);
			this.Controls.Add(this.groupBoxType);
			this.Controls.Add(this.labelPort);
			this.Controls.Add(this.labelIP);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgSetupConnect";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Port Connection";
			this.Load += new System.EventHandler(this.OnLoad);
			this.groupBoxType.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
