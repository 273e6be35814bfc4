/*
 * Loads two config values into a temperature spinner and a unit list when constructed, and writes
 * them back only from the OK click handler, so Cancel leaves doc.config as it was.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace XConsole
{
	/// <summary>
	/// Air temperature (Int_DelayTemp, degrees C) and unit (Str_DelayUnit) of the %V_DELAY texts in
	/// WndUsr; an empty unit keeps the delay module's own unit. OK writes both to doc.config.
	/// </summary>
	public class DlgSetupTemp : System.Windows.Forms.Form
	{
		Doc doc;
		Sys sys;
		// Str_DelayUnit value of each comboBoxUnit item
		string[] strUnit = {"", "m", "ft"};

		private System.Windows.Forms.Label labelTemp;
		private System.Windows.Forms.NumericUpDown numericTemp;
		private System.Windows.Forms.Label labelUnit;
		private System.Windows.Forms.ComboBox comboBoxUnit;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public DlgSetupTemp(Doc _doc, Sys _sys)
		{
			doc = _doc;
			sys = _sys;

			InitializeComponent();

			int nTemp = doc.config.GetParamInt("Int_DelayTemp");
			// The spinner runs from -30 to 50, and assigning a Value outside that range would
			// throw, so a stored value outside it is pulled to the nearest end; a stored 70 shows
			// as 50.
			numericTemp.Value = Math.Max(numericTemp.Minimum, Math.Min(numericTemp.Maximum, nTemp));
			// An unknown stored unit gives IndexOf -1, which becomes item 0, the module unit.
			comboBoxUnit.SelectedIndex = Math.Max(0, Array.IndexOf(strUnit, doc.config.GetParamStr("Str_DelayUnit")));
		}

		private void OnOK(object sender, System.EventArgs e)
		{
			doc.config.SetParamInt("Int_DelayTemp", (int)numericTemp.Value);
			doc.config.SetParamStr("Str_DelayUnit", strUnit[comboBoxUnit.SelectedIndex]);
		}

		private void InitializeComponent()
		{
			this.labelTemp = new System.Windows.Forms.Label();
			this.numericTemp = new System.Windows.Forms.NumericUpDown();
			this.labelUnit = new System.Windows.Forms.Label();
			this.comboBoxUnit = new System.Windows.Forms.ComboBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericTemp)).BeginInit();
			this.SuspendLayout();
			// 
			// labelTemp
			// 
			this.labelTemp.Location = new System.Drawing.Point(12, 18);
			this.labelTemp.Name = "labelTemp";
			this.labelTemp.Size = new System.Drawing.Size(130, 16);
			this.labelTemp.Text = "Air temperature (C)";
			// 
			// numericTemp
			// 
			this.numericTemp.Location = new System.Drawing.Point(148, 15);
			this.numericTemp.Maximum = new decimal(new int[] {50, 0, 0, 0});
			this.numericTemp.Minimum = new decimal(new int[] {30, 0, 0, -2147483648});
			this.numericTemp.Name = "numericTemp";
			this.numericTemp.Size = new System.Drawing.Size(90, 20);
			this.numericTemp.TabIndex = 0;
			// 
			// labelUnit
			// 
			this.labelUnit.Location = new System.Drawing.Point(12, 48);
			this.labelUnit.Name = "labelUnit";
			this.labelUnit.Size = new System.Drawing.Size(130, 16);
			this.labelUnit.Text = "Delay shown in";
			// 
			// comboBoxUnit
			// 
			this.comboBoxUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxUnit.Items.AddRange(new object[] {"Module unit", "Metres (m)", "Feet (ft)"});
			this.comboBoxUnit.Location = new System.Drawing.Point(148, 45);
			this.comboBoxUnit.Name = "comboBoxUnit";
			this.comboBoxUnit.Size = new System.Drawing.Size(120, 21);
			this.comboBoxUnit.TabIndex = 1;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(42, 82);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(90, 28);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.OnOK);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(148, 82);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(90, 28);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			// 
			// DlgSetupTemp
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(284, 122);
			this.Controls.Add(this.labelTemp);
			this.Controls.Add(this.numericTemp);
			this.Controls.Add(this.labelUnit);
			this.Controls.Add(this.comboBoxUnit);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgSetupTemp";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Delay";
			((System.ComponentModel.ISupportInitialize)(this.numericTemp)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
