/*
 * Builds eight rows of type, gain and phantom controls. On load it fills every gain list with the
 * same labels, computed from the MIC0 module range, and sets each row from the document. The
 * numbered public fields let the caller read the controls. The private arrays hold the same
 * controls so loops can index them. Hidden rows are still filled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace XConsole
{
	/// <summary>
	/// Input type (index 0 line, 1 mic), mic gain (the Int_MIC0 steps) and phantom power of each
	/// input; rows past the device's input count are hidden. WndUsr reads the boxes after OK.
	/// </summary>
	public class DlgSetupMic : System.Windows.Forms.Form
	{
		Doc doc;
		/// <summary>
		/// Creates its own Sys rather than taking one; it is used here only for number formatting.
		/// </summary>
		Sys sys = new Sys();
		int nDev;

		public System.Windows.Forms.ComboBox comboBoxType1, comboBoxType2, comboBoxType3, comboBoxType4, comboBoxType5, comboBoxType6, comboBoxType7, comboBoxType8;
		public System.Windows.Forms.ComboBox comboBoxGain1, comboBoxGain2, comboBoxGain3, comboBoxGain4, comboBoxGain5, comboBoxGain6, comboBoxGain7, comboBoxGain8;
		public System.Windows.Forms.CheckBox checkBoxPhantom1, checkBoxPhantom2, checkBoxPhantom3, checkBoxPhantom4, checkBoxPhantom5, checkBoxPhantom6, checkBoxPhantom7, checkBoxPhantom8;
		private System.Windows.Forms.ComboBox[] comboBoxType;
		private System.Windows.Forms.ComboBox[] comboBoxGain;
		private System.Windows.Forms.CheckBox[] checkBoxPhantom;
		/// <summary>
		/// The row loop indexes the eight-element control arrays up to Sys.nChMax, so Sys.nChMax
		/// must not exceed eight.
		/// </summary>
		private System.Windows.Forms.Label[] labelCh = new Label[Sys.nChMax];
		private System.Windows.Forms.Label labelType;
		private System.Windows.Forms.Label labelGain;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		public DlgSetupMic(Doc _doc, int _nDev)
		{
			doc = _doc;
			nDev = _nDev;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			comboBoxType = new ComboBox[] { comboBoxType1 = new ComboBox(), comboBoxType2 = new ComboBox(), comboBoxType3 = new ComboBox(), comboBoxType4 = new ComboBox(), comboBoxType5 = new ComboBox(), comboBoxType6 = new ComboBox(), comboBoxType7 = new ComboBox(), comboBoxType8 = new ComboBox() };
			comboBoxGain = new ComboBox[] { comboBoxGain1 = new ComboBox(), comboBoxGain2 = new ComboBox(), comboBoxGain3 = new ComboBox(), comboBoxGain4 = new ComboBox(), comboBoxGain5 = new ComboBox(), comboBoxGain6 = new ComboBox(), comboBoxGain7 = new ComboBox(), comboBoxGain8 = new ComboBox() };
			checkBoxPhantom = new CheckBox[] { checkBoxPhantom1 = new CheckBox(), checkBoxPhantom2 = new CheckBox(), checkBoxPhantom3 = new CheckBox(), checkBoxPhantom4 = new CheckBox(), checkBoxPhantom5 = new CheckBox(), checkBoxPhantom6 = new CheckBox(), checkBoxPhantom7 = new CheckBox(), checkBoxPhantom8 = new CheckBox() };
			this.labelType = new System.Windows.Forms.Label();
			this.labelGain = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelCh, comboBoxType, comboBoxGain, checkBoxPhantom 1..8: one row per input
			// 
			for (int i = 0; i < Sys.nChMax; i++)
			{
				int y = 32 + 28 * i;
				this.labelCh[i] = new System.Windows.Forms.Label();
				this.labelCh[i].Location = new System.Drawing.Point(12, y + 3);
				this.labelCh[i].Name = "labelCh" + (i + 1);
				this.labelCh[i].Size = new System.Drawing.Size(110, 20);
				this.comboBoxType[i].DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.comboBoxType[i].Items.AddRange(new object[] { "Line", "Mic" });
				this.comboBoxType[i].Location = new System.Drawing.Point(126, y);
				this.comboBoxType[i].Name = "comboBoxType" + (i + 1);
				this.comboBoxType[i].Size = new System.Drawing.Size(70, 21);
				this.comboBoxType[i].TabIndex = 3 * i;
				this.comboBoxGain[i].DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.comboBoxGain[i].Location = new System.Drawing.Point(204, y);
				this.comboBoxGain[i].Name = "comboBoxGain" + (i + 1);
				this.comboBoxGain[i].Size = new System.Drawing.Size(80, 21);
				this.comboBoxGain[i].TabIndex = 3 * i + 1;
				this.checkBoxPhantom[i].Location = new System.Drawing.Point(294, y);
				this.checkBoxPhantom[i].Name = "checkBoxPhantom" + (i + 1);
				this.checkBoxPhantom[i].Size = new System.Drawing.Size(70, 22);
				this.checkBoxPhantom[i].TabIndex = 3 * i + 2;
				this.checkBoxPhantom[i].Text = "+48V";
				this.Controls.Add(this.labelCh[i]);
				this.Controls.Add(this.comboBoxType[i]);
				this.Controls.Add(this.comboBoxGain[i]);
				this.Controls.Add(this.checkBoxPhantom[i]);
			}
			// 
			// labelType
			// 
			this.labelType.Location = new System.Drawing.Point(126, 10);
			this.labelType.Name = "labelType";
			this.labelType.Size = new System.Drawing.Size(70, 18);
			this.labelType.Text = "Type";
			// 
			// labelGain
			// 
			this.labelGain.Location = new System.Drawing.Point(204, 10);
			this.labelGain.Name = "labelGain";
			this.labelGain.Size = new System.Drawing.Size(80, 18);
			this.labelGain.Text = "Mic Gain";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(80, 264);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(100, 30);
			this.buttonOK.TabIndex = 24;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(192, 264);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(100, 30);
			this.buttonCancel.TabIndex = 25;
			this.buttonCancel.Text = "Cancel";
			// 
			// DlgSetupMic
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(372, 306);
			this.Controls.Add(this.labelType);
			this.Controls.Add(this.labelGain);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgSetupMic";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Mic Setup";
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);
		}

		private void OnLoad(object sender, System.EventArgs e)
		{
			// Gain texts follow the module's single range: step n is Min1 + (Max1 - Min1) * n / (Steps1 - 1).
			int nMod = doc.ModIdx("MIC0");
			int nSteps = doc.ModDatMax(nDev, "MIC0");
			for (int n = 0; n < nSteps; n++)
			{
				string str = "";
				// If the module is missing or has one step, items are empty strings, so gain
				// indexes stay valid. Example: min -10, max 50 and 4 steps give -10, 10, 30, 50.
				if (nMod >= 0 && nSteps > 1)
				{
					double fMin = doc.mod[nMod].GetParamDbl("Dbl_DataMin1", 0);
					double fDat = fMin + (doc.mod[nMod].GetParamDbl("Dbl_DataMax1", 0) - fMin) * n / (nSteps - 1);
					// A negative Int_Decimal is treated as 0 decimals.
					str = sys.NumToStr(fDat, Math.Max(doc.mod[nMod].GetParamInt("Int_Decimal"), 0)) + doc.mod[nMod].GetParamStr("Str_Unit");
				}
				for (int i = 0; i < Sys.nChMax; i++) { comboBoxGain[i].Items.Add(str); }
			}
			for (int i = 0; i < Sys.nChMax; i++)
			{
				string strName = doc.DatGetStr("Int_NCH0", nDev, 0, i, 0, false);
				labelCh[i].Text = "In " + (i + 1) + ((strName != "") ? ": " + strName : "");
				comboBoxType[i].SelectedIndex = doc.bDevMicEnable[nDev, i] ? 1 : 0;
				checkBoxPhantom[i].Checked = doc.bDevMicPhantom[nDev, i];
				int nGain = doc.DatGet("Int_MIC0", nDev, 0, i, 0);
				// A stored gain outside the list leaves the box with no selection.
				if (nGain >= 0 && nGain < comboBoxGain[i].Items.Count) { comboBoxGain[i].SelectedIndex = nGain; }
				labelCh[i].Visible = comboBoxType[i].Visible = comboBoxGain[i].Visible = checkBoxPhantom[i].Visible = (i < doc.nDevChInCount[nDev]);
			}
		}
	}
}
