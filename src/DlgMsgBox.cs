/*
 * Shows a message in a chosen colour and caption with either OK alone or OK and Cancel; the caller
 * reads which button was pressed from ShowDialog's result.
 */
#pragma warning disable
using System;
using System.Windows.Forms;
using System.Drawing;

namespace XConsole
{
	//****************************************** DlgMsgBox(Message Box)
	public class DlgMsgBox : Form
	{
		public const int BTN_OK = 0;
		public const int BTN_OKCANCEL = 1;

		private Label labelText;
		private Button buttonOK;
		private Button buttonCancel;

		private void InitializeComponent()
		{
			this.labelText = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.labelText.Location = new System.Drawing.Point(12, 12);
			this.labelText.Name = "labelText";
			this.labelText.Size = new System.Drawing.Size(320, 60);
			this.labelText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(92, 80);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.Text = "OK";
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(177, 80);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.Text = "Cancel";
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(344, 115);
			this.Controls.Add(this.labelText);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgMsgBox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}

		public DlgMsgBox(String strText, String strCaption, Color color, int nButtons)
		{
			InitializeComponent();
			labelText.Text = strText;
			labelText.ForeColor = color;
			Text = strCaption;
			// Any value other than BTN_OKCANCEL, BTN_OK included, gives the single centred OK
			// button at (344 - 75) / 2 = 134.
			if(nButtons != BTN_OKCANCEL)
			{
				// A single OK button also answers Escape and the close box.
				buttonCancel.Visible = false;
				buttonOK.Left = (ClientSize.Width - buttonOK.Width) / 2;
				CancelButton = buttonOK;
			}
		}
	}
}
