/*
 * Lists one row per channel, using the device's input or output count, with each channel's stored
 * name. It preselects the given channel and keeps nCh in step with the selection for the caller to
 * read after ShowDialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace XConsole
{
	/// <summary>
	/// Picks the channel a device window shows: every input (nIO 0) or output of the device, with
	/// its name; nCh holds the choice.
	/// </summary>
	public class DlgSetupCh : System.Windows.Forms.Form
	{
		Doc doc;
		int nDev;
		int nIO;
		public int nCh;

		private System.Windows.Forms.ListBox listBoxCh;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public DlgSetupCh(Doc _doc, int _nDev, int _nIO, int _nCh)
		{
			doc = _doc;
			nDev = _nDev;
			nIO = _nIO;
			nCh = _nCh;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.listBoxCh = new System.Windows.Forms.ListBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listBoxCh
			// 
			this.listBoxCh.Location = new System.Drawing.Point(12, 12);
			this.listBoxCh.Name = "listBoxCh";
			this.listBoxCh.Size = new System.Drawing.Size(200, 134);
			this.listBoxCh.TabIndex = 0;
			this.listBoxCh.SelectedIndexChanged += new System.EventHandler(this.OnSelect);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(12, 156);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(95, 30);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(117, 156);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(95, 30);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			// 
			// DlgSetupCh
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(224, 198);
			this.Controls.Add(this.listBoxCh);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgSetupCh";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Change Channel";
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);
		}

		private void OnLoad(object sender, System.EventArgs e)
		{
			// Any nonzero nIO lists outputs.
			int nCount = (nIO == 0) ? doc.nDevChInCount[nDev] : doc.nDevChOutCount[nDev];
			for (int n = 0; n < nCount; n++)
			{
				string str = ((nIO == 0) ? "In " : "Out ") + (n + 1);
				string strName = doc.DatGetStr("Int_NCH0", nDev, nIO, n, 0, false);
				if (strName != "") { str += ": " + strName; }
				listBoxCh.Items.Add(str);
			}
			// A starting channel outside the list leaves nothing selected and nCh unchanged.
			if (nCh >= 0 && nCh < nCount) { listBoxCh.SelectedIndex = nCh; }
		}

		private void OnSelect(object sender, System.EventArgs e)
		{
			// nCh follows every selection, so after Cancel it may no longer equal the value passed
			// in; the caller must check the dialog result.
			if (listBoxCh.SelectedIndex >= 0) { nCh = listBoxCh.SelectedIndex; }
		}
	}
}
