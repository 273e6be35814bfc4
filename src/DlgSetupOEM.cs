/*
 * Shows one check box taken from the all-devices row of doc.nDevLock. On OK it records and sends
 * the same System lock value to device indexes 0 up to Int_DevMax - 1. Cancel sends nothing.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace XConsole
{
	/// <summary>
	/// Sets the System lock key (Sys.nLockDevSystem) of every device, as DlgSetupLockDev does for
	/// the device menu keys: doc.nDevLock records it and %LK0 sends it.
	/// </summary>
	public class DlgSetupOEM : System.Windows.Forms.Form
	{
		Doc doc;
		WndFrame parent;

		private System.Windows.Forms.CheckBox checkBoxSystem;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public DlgSetupOEM(Doc _doc, WndFrame _parent)
		{
			doc = _doc;
			parent = _parent;

			InitializeComponent();

			// Row 0 stands for all devices, as in DlgSetupLockDev
			checkBoxSystem.Checked = (doc.nDevLock[0, Sys.nLockDevSystem] != 0);
		}

		private void OnOK(object sender, System.EventArgs e)
		{
			int nLock = checkBoxSystem.Checked ? 1 : 0;
			for(int i=0; i<doc.config.GetParamInt("Int_DevMax"); i++)
			{
				// The send list is cleared and refilled for each device, so each Send carries only
				// this one lock entry.
				parent.SendClear();
				parent.SendAdd(Sys.strPortLockKey, -1, -1, Sys.nLockDevSystem, -1, nLock);
				doc.nDevLock[i, Sys.nLockDevSystem] = nLock;
				parent.Send(i, true);
			}
		}

		private void InitializeComponent()
		{
			this.checkBoxSystem = new System.Windows.Forms.CheckBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// checkBoxSystem
			// 
			this.checkBoxSystem.Location = new System.Drawing.Point(20, 16);
			this.checkBoxSystem.Name = "checkBoxSystem";
			this.checkBoxSystem.Size = new System.Drawing.Size(200, 20);
			this.checkBoxSystem.TabIndex = 0;
			this.checkBoxSystem.Text = "Lock System menu on devices";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(28, 52);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(90, 28);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.OnOK);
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
			// DlgSetupOEM
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(246, 92);
			this.Controls.Add(this.checkBoxSystem);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgSetupOEM";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "System Lock";
			this.ResumeLayout(false);
		}
	}
}
