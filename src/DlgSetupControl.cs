/*
 * Lays out 17 labelled rows whose public fields the caller fills before ShowDialog and reads
 * afterwards. The dialog itself only sets its title from strType and lets each colour button pick
 * a colour.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace XConsole
{
	/// <summary>
	/// Setup mode properties of one control; WndUsr.MenuCtlClick fills the fields, and reads them
	/// back when the dialog answers OK.
	/// </summary>
	public class DlgSetupControl : System.Windows.Forms.Form
	{
		private Sys		sys;
		/// <summary>
		/// Must be set before the dialog is shown, because OnLoad turns it into the title: "X"
		/// gives "X Setup".
		/// </summary>
		public string	strType = "";

		/// <summary>
		/// One label per row; the last row, checkBox1, has an empty caption because the box carries
		/// its own text.
		/// </summary>
		private System.Windows.Forms.Label[]	label = new System.Windows.Forms.Label[17];
		public System.Windows.Forms.TextBox		textBoxWnd;
		public System.Windows.Forms.ComboBox	comboBoxMod;
		public System.Windows.Forms.ComboBox	comboBoxDev;
		public System.Windows.Forms.ComboBox	comboBoxIO;
		public System.Windows.Forms.ComboBox	comboBoxCh;
		public System.Windows.Forms.ComboBox	comboBoxAux;
		public System.Windows.Forms.Button		buttonColor1;
		public System.Windows.Forms.Button		buttonColor2;
		public System.Windows.Forms.Button		buttonColor3;
		public System.Windows.Forms.Button		buttonColor4;
		public System.Windows.Forms.TextBox		textBox1;
		public System.Windows.Forms.TextBox		textBox2;
		public System.Windows.Forms.TextBox		textBox3;
		public System.Windows.Forms.TextBox		textBox4;
		public System.Windows.Forms.TextBox		textBox5;
		public System.Windows.Forms.TextBox		textBox6;
		public System.Windows.Forms.CheckBox	checkBox1;
		private System.Windows.Forms.Button		buttonOK;
		private System.Windows.Forms.Button		buttonCancel;

		public DlgSetupControl(Sys _sys)
		{
			sys = _sys;
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			string[] strLabel = {"Rectangle", "Module", "Device", "IO", "Channel", "Aux", "Off", "On", "Text Off", "Text On",
				"Name", "Child Window ID", "Process", "Text Length", "Count", "Focus", ""};
			this.textBoxWnd = new System.Windows.Forms.TextBox();
			this.comboBoxMod = new System.Windows.Forms.ComboBox();
			this.comboBoxDev = new System.Windows.Forms.ComboBox();
			this.comboBoxIO = new System.Windows.Forms.ComboBox();
			this.comboBoxCh = new System.Windows.Forms.ComboBox();
			this.comboBoxAux = new System.Windows.Forms.ComboBox();
			this.buttonColor1 = new System.Windows.Forms.Button();
			this.buttonColor2 = new System.Windows.Forms.Button();
			this.buttonColor3 = new System.Windows.Forms.Button();
			this.buttonColor4 = new System.Windows.Forms.Button();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.textBox3 = new System.Windows.Forms.TextBox();
			this.textBox4 = new System.Windows.Forms.TextBox();
			this.textBox5 = new System.Windows.Forms.TextBox();
			this.textBox6 = new System.Windows.Forms.TextBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// fields, one row each with its label
			// 
			Control[] ctlRow = {this.textBoxWnd, this.comboBoxMod, this.comboBoxDev, this.comboBoxIO, this.comboBoxCh, this.comboBoxAux,
				this.buttonColor1, this.buttonColor2, this.buttonColor3, this.buttonColor4,
				this.textBox1, this.textBox2, this.textBox3, this.textBox4, this.textBox5, this.textBox6, this.checkBox1};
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
			this.comboBoxMod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDev.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxIO.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCh.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxAux.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.buttonColor1.Click += new System.EventHandler(this.OnColor);
			this.buttonColor2.Click += new System.EventHandler(this.OnColor);
			this.buttonColor3.Click += new System.EventHandler(this.OnColor);
			this.buttonColor4.Click += new System.EventHandler(this.OnColor);
			this.checkBox1.Text = "Vertical";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(118, 460);
			this.buttonOK.Size = new System.Drawing.Size(75, 26);
			this.buttonOK.TabIndex = 17;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(203, 460);
			this.buttonCancel.Size = new System.Drawing.Size(75, 26);
			this.buttonCancel.TabIndex = 18;
			this.buttonCancel.Text = "Cancel";
			// 
			// DlgSetupControl
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(292, 498);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgSetupControl";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Control Setup";
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);
		}
		#endregion

		private void OnLoad(object sender, System.EventArgs e)
		{
			this.Text = strType + " Setup";
		}

		/// <summary>
		/// Each colour button shows its colour as its background; a click picks a new one.
		/// </summary>
		private void OnColor(object sender, System.EventArgs e)
		{
			Button button = (Button)sender;
			// sys.SetColor starts from the current background, and its result becomes the new
			// background that the caller reads back.
			button.BackColor = sys.SetColor(button.BackColor);
		}
	}
}
