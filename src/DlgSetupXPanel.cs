/*
 * Copies the four address octets from doc.nXPanelIP into four 0..255 spinners, and copies them
 * back only in the OK click handler.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace XConsole
{
	/// <summary>
	/// Shows and edits the X-Panel IP address (doc.nXPanelIP); OK writes it back.
	/// </summary>
	public class DlgSetupXPanel : System.Windows.Forms.Form
	{
		Sys sys;
		Doc doc;

		private System.Windows.Forms.Label labelIP;
		private System.Windows.Forms.NumericUpDown[] numericIP = new System.Windows.Forms.NumericUpDown[4];
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public DlgSetupXPanel(Sys _sys, Doc _doc)
		{
			sys = _sys;
			doc = _doc;

			InitializeComponent();

			// Assigning an out-of-range value to a spinner would throw, so a stored octet such as
			// 300 or -1 is clamped first and shows as 255 or 0.
			for(int i=0; i<4; i++)
				numericIP[i].Value = Math.Max(0, Math.Min(255, doc.nXPanelIP[i]));
		}

		private void OnOK(object sender, System.EventArgs e)
		{
			for(int i=0; i<4; i++)
				doc.nXPanelIP[i] = (int)numericIP[i].Value;
		}

		private void InitializeComponent()
		{
			this.labelIP = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelIP
			// 
			this.labelIP.Location = new System.Drawing.Point(12, 18);
			this.labelIP.Name = "labelIP";
			this.labelIP.Size = new System.Drawing.Size(80, 16);
			this.labelIP.Text = "X-Panel IP";
			// 
			// numericIP
			// 
			for(int i=0; i<4; i++)
			{
				this.numericIP[i] = new System.Windows.Forms.NumericUpDown();
				this.numericIP[i].Location = new System.Drawing.Point(96 + i*52, 15);
				this.numericIP[i].Maximum = new decimal(new int[] {255, 0, 0, 0});
				this.numericIP[i].Name = "numericIP" + (i+1);
				this.numericIP[i].Size = new System.Drawing.Size(48, 20);
				this.numericIP[i].TabIndex = i;
				this.Controls.Add(this.numericIP[i]);
			}
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(62, 52);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(90, 28);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.OnOK);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(162, 52);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(90, 28);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			// 
			// DlgSetupXPanel
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(312, 92);
			this.Controls.Add(this.labelIP);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgSetupXPanel";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "X-Panel Setup";
			this.ResumeLayout(false);
		}
	}
}
