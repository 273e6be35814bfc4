/*
 * The fields are public and laid out in rows by index, so the caller can fill and read them. Only
 * the colour buttons have behaviour of their own here, and nothing in the form writes to the
 * document.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace XConsole
{
	/// <summary>
	/// Setup mode properties of a window: it loads the window's own name, ID and rectangle, and
	/// WndUsr.menuItem0_Click fills the targets and colours and reads everything back on OK.
	/// </summary>
	public class DlgSetupUsrWnd : System.Windows.Forms.Form
	{
		private Sys		sys;
		private Doc		doc;
		private WndUsr	wndUsr;

		private System.Windows.Forms.Label[]	label = new System.Windows.Forms.Label[9];
		public System.Windows.Forms.TextBox		textBoxName;
		public System.Windows.Forms.TextBox		textBoxID;
		public System.Windows.Forms.TextBox		textBoxWnd;
		public System.Windows.Forms.ComboBox	comboBoxDev;
		public System.Windows.Forms.ComboBox	comboBoxOut;
		public System.Windows.Forms.ComboBox	comboBoxCh;
		public System.Windows.Forms.ComboBox	comboBoxAux;
		public System.Windows.Forms.Button		buttonTop;
		public System.Windows.Forms.Button		buttonBottom;
		private System.Windows.Forms.Button		buttonOK;
		private System.Windows.Forms.Button		buttonCancel;

		public DlgSetupUsrWnd(WndUsr _wndUsr, Doc _doc, Sys _sys)
		{
			wndUsr	= _wndUsr;
			doc		= _doc;
			sys		= _sys;
			InitializeComponent();

			textBoxName.Text	= doc.wnd[wndUsr.nWndID].GetParamStr("Str_Name");
			textBoxID.Text		= doc.wnd[wndUsr.nWndID].GetParamStr("Str_ID");
			// The rectangle is shown as its raw stored text, not parsed, so the box holds whatever
			// format the document stores.
			textBoxWnd.Text		= doc.wnd[wndUsr.nWndID].GetParamRaw("Rect_Window");
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Row i puts its label at y=15+i*26 and its field at 12+i*26, with tab index i. The last
		/// row (i=8) lands at 220, so OK and Cancel at 252 sit below it with tab indexes 9 and 10.
		/// </summary>
		private void InitializeComponent()
		{
			string[] strLabel = {"Name", "ID", "Rectangle", "Device", "IO", "Channel", "Aux", "Top Colour", "Bottom Colour"};
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.textBoxID = new System.Windows.Forms.TextBox();
			this.textBoxWnd = new System.Windows.Forms.TextBox();
			this.comboBoxDev = new System.Windows.Forms.ComboBox();
			this.comboBoxOut = new System.Windows.Forms.ComboBox();
			this.comboBoxCh = new System.Windows.Forms.ComboBox();
			this.comboBoxAux = new System.Windows.Forms.ComboBox();
			this.buttonTop = new System.Windows.Forms.Button();
			this.buttonBottom = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// fields, one row each with its label
			// 
			Control[] ctlRow = {this.textBoxName, this.textBoxID, this.textBoxWnd, this.comboBoxDev, this.comboBoxOut,
				this.comboBoxCh, this.comboBoxAux, this.buttonTop, this.buttonBottom};
			for (int i=0; i<ctlRow.Length; i++)
			{
				this.label[i] = new System.Windows.Forms.Label();
				this.label[i].Location = new System.Drawing.Point(12, 15 + i*26);
				this.label[i].Size = new System.Drawing.Size(100, 20);
				this.label[i].Text = strLabel[i];
				ctlRow[i].Location = new System.Drawing.Point(118, 12 + i*26);
				ctlRow[i].Size = new System.Drawing.Size(160, 21);
				ctlRow[i].TabIndex = i;
				this.Controls.Add(this.label[i]);
				this.Controls.Add(ctlRow[i]);
			}
			this.comboBoxDev.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxOut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCh.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxAux.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.buttonTop.Click += new System.EventHandler(this.OnColor);
			this.buttonBottom.Click += new System.EventHandler(this.OnColor);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(118, 252);
			this.buttonOK.Size = new System.Drawing.Size(75, 26);
			this.buttonOK.TabIndex = 9;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(203, 252);
			this.buttonCancel.Size = new System.Drawing.Size(75, 26);
			this.buttonCancel.TabIndex = 10;
			this.buttonCancel.Text = "Cancel";
			// 
			// DlgSetupUsrWnd
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(292, 290);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgSetupUsrWnd";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Window Setup";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Each colour button shows its colour as its background; a click picks a new one.
		/// </summary>
		private void OnColor(object sender, System.EventArgs e)
		{
			Button button = (Button)sender;
			// The button's current colour goes to sys.SetColor, and the result becomes the new
			// background, so the picked colour is held only in the button.
			button.BackColor = sys.SetColor(button.BackColor);
		}
	}
}
