using System;
using System.Drawing;
using System.Windows.Forms;

namespace XConsole
{
	/// <summary>
	/// FIR tap count of each output channel pair, kept in Int_XTP0 of the pair's first channel
	/// (WndFrame.Send sends it as %TP0 with aux = pair). The pairs share Sys.nFIRTapsMax taps; OK
	/// writes them with DatSet, or refuses a larger total and stays open.
	/// </summary>
	public class DlgSetupFIR : System.Windows.Forms.Form
	{
		Doc doc;
		Sys sys;
		int nDev;

		private System.Windows.Forms.Label[] labelPair = new Label[4];
		private System.Windows.Forms.NumericUpDown[] numericTaps = new NumericUpDown[4];
		private System.Windows.Forms.Label labelTotal;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public DlgSetupFIR(Doc _doc, Sys _sys, int _nDev)
		{
			doc = _doc;
			sys = _sys;
			nDev = _nDev;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.labelTotal = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelPair0..3, numericTaps0..3: one row per output pair
			// 
			for (int i = 0; i < 4; i++)
			{
				this.labelPair[i] = new System.Windows.Forms.Label();
				this.labelPair[i].Location = new System.Drawing.Point(12, 15 + 30 * i);
				this.labelPair[i].Name = "labelPair" + i;
				this.labelPair[i].Size = new System.Drawing.Size(90, 20);
				this.labelPair[i].Text = "Out " + (2 * i + 1) + "-" + (2 * i + 2);
				this.numericTaps[i] = new System.Windows.Forms.NumericUpDown();
				this.numericTaps[i].Location = new System.Drawing.Point(110, 12 + 30 * i);
				this.numericTaps[i].Maximum = Sys.nFIRTapsMax;
				this.numericTaps[i].Name = "numericTaps" + i;
				this.numericTaps[i].Size = new System.Drawing.Size(90, 20);
				this.numericTaps[i].TabIndex = i;
				this.numericTaps[i].ValueChanged += new System.EventHandler(this.OnTaps);
				this.Controls.Add(this.labelPair[i]);
				this.Controls.Add(this.numericTaps[i]);
			}
			// 
			// labelTotal
			// 
			this.labelTotal.Location = new System.Drawing.Point(12, 135);
			this.labelTotal.Name = "labelTotal";
			this.labelTotal.Size = new System.Drawing.Size(200, 20);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(12, 164);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(90, 30);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.OnOK);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(110, 164);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(90, 30);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			// 
			// DlgSetupFIR
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(214, 206);
			this.Controls.Add(this.labelTotal);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgSetupFIR";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FIR Setup";
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);
		}

		private void OnLoad(object sender, System.EventArgs e)
		{
			for (int i = 0; i < 4; i++)
			{
				// Pairs past the device's outputs are hidden and keep 0 taps.
				labelPair[i].Visible = numericTaps[i].Visible = (2 * i < doc.nDevChOutCount[nDev]);
				int nTaps = doc.DatGet("Int_XTP0", nDev, 1, 2 * i, 0);
				if (2 * i < doc.nDevChOutCount[nDev] && nTaps > 0) { numericTaps[i].Value = Math.Min(nTaps, Sys.nFIRTapsMax); }
			}
			OnTaps(null, null);
		}

		private int Total()
		{
			int nTotal = 0;
			for (int i = 0; i < 4; i++) { nTotal += (int)numericTaps[i].Value; }
			return nTotal;
		}

		private void OnTaps(object sender, System.EventArgs e)
		{
			labelTotal.Text = "Total: " + sys.NumToStr(Total()) + " / " + sys.NumToStr(Sys.nFIRTapsMax) + " taps";
			labelTotal.ForeColor = (Total() > Sys.nFIRTapsMax) ? Color.Red : SystemColors.ControlText;
		}

		private void OnOK(object sender, System.EventArgs e)
		{
			if (Total() > Sys.nFIRTapsMax)
			{
				DlgMsgBox dlg = new DlgMsgBox("The FIR taps of all pairs must not exceed " + sys.NumToStr(Sys.nFIRTapsMax) + " in total.", "Error", Color.Red, DlgMsgBox.BTN_OK);
				dlg.ShowDialog();
				DialogResult = DialogResult.None;
				return;
			}
			for (int i = 0; i < 4; i++)
			{
				if (2 * i < doc.nDevChOutCount[nDev]) { doc.DatSet("Int_XTP0", nDev, 1, 2 * i, 0, (int)numericTaps[i].Value, true, true); }
			}
		}
	}
}
