/*
 * A dialog where the user chooses which input and output channels and which processing modules to
 * include when saving current data to a PC file. It works on the shared doc object in three steps.
 * OnLoad hides channel boxes the device selected by nDev lacks, copies the doc's bSave flags into
 * the boxes, and turns "Save all" on. While the dialog is open, the "Save all" box enables or
 * disables both selection groups through Redraw. OnOK copies the channel and module boxes back
 * into doc; Cancel writes nothing, because only OnOK assigns to doc.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace XConsole
{
	public class DlgSetupPartialSave : Form
	{
		#region private fields

		private Sys sys;
		private Doc doc;
		/// <summary>
		/// Index into doc.nDevChInCount and doc.nDevChOutCount that picks which device's channel
		/// counts limit the visible boxes.
		/// </summary>
		private int nDev;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBoxMod;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.GroupBox groupBoxCh;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.CheckBox checkBoxDelay;
		public System.Windows.Forms.CheckBox checkBoxLimit;
		public System.Windows.Forms.CheckBox checkBoxComp;
		public System.Windows.Forms.CheckBox checkBoxXOver;
		public System.Windows.Forms.CheckBox checkBoxGEQ;
		public System.Windows.Forms.CheckBox checkBoxEQ;
		public System.Windows.Forms.CheckBox checkBoxPol;
		public System.Windows.Forms.CheckBox checkBoxGain;
		public System.Windows.Forms.CheckBox checkBoxMute;
		public System.Windows.Forms.CheckBox checkBoxMix;
		public System.Windows.Forms.CheckBox checkBoxIn4;
		public System.Windows.Forms.CheckBox checkBoxIn1;
		public System.Windows.Forms.CheckBox checkBoxIn2;
		public System.Windows.Forms.CheckBox checkBoxIn8;
		public System.Windows.Forms.CheckBox checkBoxIn3;
		public System.Windows.Forms.CheckBox checkBoxIn7;
		public System.Windows.Forms.CheckBox checkBoxIn5;
		public System.Windows.Forms.CheckBox checkBoxIn6;
		public System.Windows.Forms.CheckBox checkBoxOut4;
		public System.Windows.Forms.CheckBox checkBoxOut1;
		public System.Windows.Forms.CheckBox checkBoxOut2;
		public System.Windows.Forms.CheckBox checkBoxOut8;
		public System.Windows.Forms.CheckBox checkBoxOut3;
		public System.Windows.Forms.CheckBox checkBoxOut7;
		public System.Windows.Forms.CheckBox checkBoxOut5;
		public System.Windows.Forms.CheckBox checkBoxOut6;
		private System.Windows.Forms.GroupBox groupBox3;
		public System.Windows.Forms.CheckBox checkBoxAll;

		#endregion //private fields

		// ***
		public DlgSetupPartialSave(Doc _doc, Sys _sys, int _nDev)
		{
			// Controls must exist before anything else touches them; doc and nDev are first read
			// in OnLoad, which runs later when the form is shown.
			InitializeComponent();
			sys = _sys;
			doc = _doc;
			nDev = _nDev;
		}

		// ***
		private void Redraw()
		{
			// Disabling a group box also disables the check boxes inside it, but their Checked
			// values are kept, so unchecking "Save all" brings back the earlier choices.
			if (checkBoxAll.Checked)
			{
				groupBoxCh.Enabled = false;
				groupBoxMod.Enabled = false;
			}
			else
			{
				groupBoxCh.Enabled = true;
				groupBoxMod.Enabled = true;
			}
		}

		// ***
		private void OnLoad( object sender, EventArgs e )
		{
			// Hide nonexistent inputs and outputs
			if (doc.nDevChInCount[nDev] < 3)
			{
				// Channels 1 and 2 always stay visible; each later box is hidden when the count is
				// below its number, e.g. an input count of 4 hides In5 to In8.
				checkBoxIn3.Visible = false;
			}
			if (doc.nDevChInCount[nDev] < 4)
			{
				checkBoxIn4.Visible = false;
			}
			if (doc.nDevChInCount[nDev] < 5)
			{
				checkBoxIn5.Visible = false;
			}
			if (doc.nDevChInCount[nDev] < 6)
			{
				checkBoxIn6.Visible = false;
			}
			if (doc.nDevChInCount[nDev] < 7)
			{
				checkBoxIn7.Visible = false;
			}
			if (doc.nDevChInCount[nDev] < 8)
			{
				checkBoxIn8.Visible = false;
			}
			if (doc.nDevChOutCount[nDev] < 3)
			{
				checkBoxOut3.Visible = false;
			}
			if (doc.nDevChOutCount[nDev] < 4)
			{
				checkBoxOut4.Visible = false;
			}
			if (doc.nDevChOutCount[nDev] < 5)
			{
				checkBoxOut5.Visible = false;
			}
			if (doc.nDevChOutCount[nDev] < 6)
			{
				checkBoxOut6.Visible = false;
			}
			if (doc.nDevChOutCount[nDev] < 7)
			{
				checkBoxOut7.Visible = false;
			}
			if (doc.nDevChOutCount[nDev] < 8)
			{
				checkBoxOut8.Visible = false;
			}

			// Set current choices for partial save
			if (doc.bSaveIn[0])
			{
				// Flags only ever set boxes here and never clear them, since the designer creates
				// every box unchecked; array index 0 to 7 maps to box 1 to 8, and hidden channels
				// still receive their stored flag.
				checkBoxIn1.Checked = true;
			}
			if (doc.bSaveIn[1])
			{
				checkBoxIn2.Checked = true;
			}
			if (doc.bSaveIn[2])
			{
				checkBoxIn3.Checked = true;
			}
			if (doc.bSaveIn[3])
			{
				checkBoxIn4.Checked = true;
			}
			if (doc.bSaveIn[4])
			{
				checkBoxIn5.Checked = true;
			}
			if (doc.bSaveIn[5])
			{
				checkBoxIn6.Checked = true;
			}
			if (doc.bSaveIn[6])
			{
				checkBoxIn7.Checked = true;
			}
			if (doc.bSaveIn[7])
			{
				checkBoxIn8.Checked = true;
			}

			if (doc.bSaveOut[0])
			{
				checkBoxOut1.Checked = true;
			}
			if (doc.bSaveOut[1])
			{
				checkBoxOut2.Checked = true;
			}
			if (doc.bSaveOut[2])
			{
				checkBoxOut3.Checked = true;
			}
			if (doc.bSaveOut[3])
			{
				checkBoxOut4.Checked = true;
			}
			if (doc.bSaveOut[4])
			{
				checkBoxOut5.Checked = true;
			}
			if (doc.bSaveOut[5])
			{
				checkBoxOut6.Checked = true;
			}
			if (doc.bSaveOut[6])
			{
				checkBoxOut7.Checked = true;
			}
			if (doc.bSaveOut[7])
			{
				checkBoxOut8.Checked = true;
			}

			if (doc.bSaveMute)
			{
				checkBoxMute.Checked = true;
			}
			if (doc.bSaveGain)
			{
				checkBoxGain.Checked = true;
			}
			if (doc.bSavePol)
			{
				checkBoxPol.Checked = true;
			}
			if (doc.bSaveDelay)
			{
				checkBoxDelay.Checked = true;
			}
			if (doc.bSaveEQ)
			{
				checkBoxEQ.Checked = true;
			}
			if (doc.bSaveGEQ)
			{
				checkBoxGEQ.Checked = true;
			}
			if (doc.bSaveXOver)
			{
				checkBoxXOver.Checked = true;
			}
			if (doc.bSaveComp)
			{
				checkBoxComp.Checked = true;
			}
			if (doc.bSaveLimit)
			{
				checkBoxLimit.Checked = true;
			}
			if (doc.bSaveMix)
			{
				checkBoxMix.Checked = true;
			}

			// "Save all" starts unchecked from the designer, so setting it here raises
			// CheckedChanged, which already calls Redraw. The explicit call repeats the same
			// enable state and does no harm.
			checkBoxAll.Checked = true;
			Redraw();
		}

		// ***
		private void OnOK( object sender, EventArgs e )
		{
			// Get and save current choices for partial save
			doc.bSaveIn[0] = checkBoxIn1.Checked;
			// Every flag is overwritten from its box, including boxes hidden in OnLoad, so a
			// hidden channel keeps whatever flag it was loaded with. This handler runs on the OK
			// click, before the button's DialogResult closes the form.
			doc.bSaveIn[1] = checkBoxIn2.Checked;
			doc.bSaveIn[2] = checkBoxIn3.Checked;
			doc.bSaveIn[3] = checkBoxIn4.Checked;
			doc.bSaveIn[4] = checkBoxIn5.Checked;
			doc.bSaveIn[5] = checkBoxIn6.Checked;
			doc.bSaveIn[6] = checkBoxIn7.Checked;
			doc.bSaveIn[7] = checkBoxIn8.Checked;

			doc.bSaveOut[0] = checkBoxOut1.Checked;
			doc.bSaveOut[1] = checkBoxOut2.Checked;
			doc.bSaveOut[2] = checkBoxOut3.Checked;
			doc.bSaveOut[3] = checkBoxOut4.Checked;
			doc.bSaveOut[4] = checkBoxOut5.Checked;
			doc.bSaveOut[5] = checkBoxOut6.Checked;
			doc.bSaveOut[6] = checkBoxOut7.Checked;
			doc.bSaveOut[7] = checkBoxOut8.Checked;

			// Module flags are read even while groupBoxMod is disabled, so they keep the values
			// loaded in OnLoad unless the user changed them.
			doc.bSaveMute = checkBoxMute.Checked;
			doc.bSaveGain = checkBoxGain.Checked;
			doc.bSavePol = checkBoxPol.Checked;
			doc.bSaveDelay = checkBoxDelay.Checked;
			doc.bSaveEQ = checkBoxEQ.Checked;
			doc.bSaveGEQ = checkBoxGEQ.Checked;
			doc.bSaveXOver = checkBoxXOver.Checked;
			doc.bSaveComp = checkBoxComp.Checked;
			doc.bSaveLimit = checkBoxLimit.Checked;
			doc.bSaveMix = checkBoxMix.Checked;
		}

		// ***
		private void OnCheckBoxAllChanged(object sender, EventArgs e)
		{
			// Keeps the enable state of both groups in step with "Save all", including the change
			// made from code in OnLoad.
			Redraw();
		}

		// ***
		#region Windows Forms Designer
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer-managed components are disposed only on an explicit dispose, not during
			// finalization.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds the layout and wires OK to OnOK, "Save all" to OnCheckBoxAllChanged and Load to
		/// OnLoad; AcceptButton and CancelButton map Enter and Esc to the two buttons.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSetupPartialSave));
			this.checkBoxDelay = new System.Windows.Forms.CheckBox();
			this.checkBoxLimit = new System.Windows.Forms.CheckBox();
			this.checkBoxComp = new System.Windows.Forms.CheckBox();
			this.checkBoxXOver = new System.Windows.Forms.CheckBox();
			this.checkBoxGEQ = new System.Windows.Forms.CheckBox();
			this.checkBoxEQ = new System.Windows.Forms.CheckBox();
			this.checkBoxPol = new System.Windows.Forms.CheckBox();
			this.checkBoxGain = new System.Windows.Forms.CheckBox();
			this.checkBoxMute = new System.Windows.Forms.CheckBox();
			this.groupBoxMod = new System.Windows.Forms.GroupBox();
			this.checkBoxMix = new System.Windows.Forms.CheckBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.groupBoxCh = new System.Windows.Forms.GroupBox();
			this.checkBoxOut4 = new System.Windows.Forms.CheckBox();
			this.checkBoxOut1 = new System.Windows.Forms.CheckBox();
			this.checkBoxOut2 = new System.Windows.Forms.CheckBox();
			this.checkBoxOut8 = new System.Windows.Forms.CheckBox();
			this.checkBoxOut3 = new System.Windows.Forms.CheckBox();
			this.checkBoxOut7 = new System.Windows.Forms.CheckBox();
			this.checkBoxOut5 = new System.Windows.Forms.CheckBox();
			this.checkBoxOut6 = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.checkBoxIn4 = new System.Windows.Forms.CheckBox();
			this.checkBoxIn1 = new System.Windows.Forms.CheckBox();
			this.checkBoxIn2 = new System.Windows.Forms.CheckBox();
			this.checkBoxIn8 = new System.Windows.Forms.CheckBox();
			this.checkBoxIn3 = new System.Windows.Forms.CheckBox();
			this.checkBoxIn7 = new System.Windows.Forms.CheckBox();
			this.checkBoxIn5 = new System.Windows.Forms.CheckBox();
			this.checkBoxIn6 = new System.Windows.Forms.CheckBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.checkBoxAll = new System.Windows.Forms.CheckBox();
			this.groupBoxMod.SuspendLayout();
			this.groupBoxCh.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// checkBoxDelay
			// 
			this.checkBoxDelay.AutoSize = true;
			this.checkBoxDelay.Location = new System.Drawing.Point(36, 84);
			this.checkBoxDelay.Name = "checkBoxDelay";
			this.checkBoxDelay.Size = new System.Drawing.Size(53, 17);
			this.checkBoxDelay.TabIndex = 48;
			this.checkBoxDelay.Text = "Delay";
			this.checkBoxDelay.UseVisualStyleBackColor = true;
			// 
			// checkBoxLimit
			// 
			this.checkBoxLimit.AutoSize = true;
			this.checkBoxLimit.Location = new System.Drawing.Point(36, 184);
			this.checkBoxLimit.Name = "checkBoxLimit";
			this.checkBoxLimit.Size = new System.Drawing.Size(56, 17);
			this.checkBoxLimit.TabIndex = 47;
			this.checkBoxLimit.Text = "Limiter";
			this.checkBoxLimit.UseVisualStyleBackColor = true;
			// 
			// checkBoxComp
			// 
			this.checkBoxComp.AutoSize = true;
			this.checkBoxComp.Location = new System.Drawing.Point(36, 164);
			this.checkBoxComp.Name = "checkBoxComp";
			this.checkBoxComp.Size = new System.Drawing.Size(81, 17);
			this.checkBoxComp.TabIndex = 46;
			this.checkBoxComp.Text = "Compressor";
			this.checkBoxComp.UseVisualStyleBackColor = true;
			// 
			// checkBoxXOver
			// 
			this.checkBoxXOver.AutoSize = true;
			this.checkBoxXOver.Location = new System.Drawing.Point(36, 144);
			this.checkBoxXOver.Name = "checkBoxXOver";
			this.checkBoxXOver.Size = new System.Drawing.Size(73, 17);
			this.checkBoxXOver.TabIndex = 45;
			this.checkBoxXOver.Text = "Crossover";
			this.checkBoxXOver.UseVisualStyleBackColor = true;
			// 
			// checkBoxGEQ
			// 
			this.checkBoxGEQ.AutoSize = true;
			this.checkBoxGEQ.Location = new System.Drawing.Point(36, 124);
			this.checkBoxGEQ.Name = "checkBoxGEQ";
			this.checkBoxGEQ.Size = new System.Drawing.Size(49, 17);
			this.checkBoxGEQ.TabIndex = 44;
			this.checkBoxGEQ.Text = "GEQ";
			this.checkBoxGEQ.UseVisualStyleBackColor = true;
			// 
			// checkBoxEQ
			// 
			this.checkBoxEQ.AutoSize = true;
			this.checkBoxEQ.Location = new System.Drawing.Point(36, 104);
			this.checkBoxEQ.Name = "checkBoxEQ";
			this.checkBoxEQ.Size = new System.Drawing.Size(41, 17);
			this.checkBoxEQ.TabIndex = 43;
			this.checkBoxEQ.Text = "EQ";
			this.checkBoxEQ.UseVisualStyleBackColor = true;
			// 
			// checkBoxPol
			// 
			this.checkBoxPol.AutoSize = true;
			this.checkBoxPol.Location = new System.Drawing.Point(36, 64);
			this.checkBoxPol.Name = "checkBoxPol";
			this.checkBoxPol.Size = new System.Drawing.Size(60, 17);
			this.checkBoxPol.TabIndex = 42;
			this.checkBoxPol.Text = "Polarity";
			this.checkBoxPol.UseVisualStyleBackColor = true;
			// 
			// checkBoxGain
			// 
			this.checkBoxGain.AutoSize = true;
			this.checkBoxGain.Location = new System.Drawing.Point(36, 44);
			this.checkBoxGain.Name = "checkBoxGain";
			this.checkBoxGain.Size = new System.Drawing.Size(48, 17);
			this.checkBoxGain.TabIndex = 41;
			this.checkBoxGain.Text = "Gain";
			this.checkBoxGain.UseVisualStyleBackColor = true;
			// 
			// checkBoxMute
			// 
			this.checkBoxMute.AutoSize = true;
			this.checkBoxMute.Location = new System.Drawing.Point(36, 24);
			this.checkBoxMute.Name = "checkBoxMute";
			this.checkBoxMute.Size = new System.Drawing.Size(50, 17);
			this.checkBoxMute.TabIndex = 40;
			this.checkBoxMute.Text = "Mute";
			this.checkBoxMute.UseVisualStyleBackColor = true;
			// 
			// groupBoxMod
			// 
			this.groupBoxMod.BackColor = System.Drawing.Color.Transparent;
			this.groupBoxMod.Controls.Add(this.checkBoxMix);
			this.groupBoxMod.Controls.Add(this.checkBoxDelay);
			this.groupBoxMod.Controls.Add(this.checkBoxMute);
			this.groupBoxMod.Controls.Add(this.checkBoxLimit);
			this.groupBoxMod.Controls.Add(this.checkBoxGain);
			this.groupBoxMod.Controls.Add(this.checkBoxComp);
			this.groupBoxMod.Controls.Add(this.checkBoxPol);
			this.groupBoxMod.Controls.Add(this.checkBoxXOver);
			this.groupBoxMod.Controls.Add(this.checkBoxEQ);
			this.groupBoxMod.Controls.Add(this.checkBoxGEQ);
			this.groupBoxMod.Location = new System.Drawing.Point(184, 56);
			this.groupBoxMod.Name = "groupBoxMod";
			this.groupBoxMod.Size = new System.Drawing.Size(140, 232);
			this.groupBoxMod.TabIndex = 49;
			this.groupBoxMod.TabStop = false;
			this.groupBoxMod.Text = "Select modules to save";
			// 
			// checkBoxMix
			// 
			this.checkBoxMix.AutoSize = true;
			this.checkBoxMix.Location = new System.Drawing.Point(36, 204);
			this.checkBoxMix.Name = "checkBoxMix";
			this.checkBoxMix.Size = new System.Drawing.Size(51, 17);
			this.checkBoxMix.TabIndex = 49;
			this.checkBoxMix.Text = "Mixer";
			this.checkBoxMix.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.BackColor = System.Drawing.SystemColors.Control;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(176, 300);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(100, 30);
			this.buttonCancel.TabIndex = 51;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonOK
			// 
			this.buttonOK.BackColor = System.Drawing.SystemColors.Control;
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonOK.Location = new System.Drawing.Point(56, 300);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(100, 30);
			this.buttonOK.TabIndex = 50;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.OnOK);
			// 
			// groupBoxCh
			// 
			this.groupBoxCh.BackColor = System.Drawing.Color.Transparent;
			this.groupBoxCh.Controls.Add(this.checkBoxOut4);
			this.groupBoxCh.Controls.Add(this.checkBoxOut1);
			this.groupBoxCh.Controls.Add(this.checkBoxOut2);
			this.groupBoxCh.Controls.Add(this.checkBoxOut8);
			this.groupBoxCh.Controls.Add(this.checkBoxOut3);
			this.groupBoxCh.Controls.Add(this.checkBoxOut7);
			this.groupBoxCh.Controls.Add(this.checkBoxOut5);
			this.groupBoxCh.Controls.Add(this.checkBoxOut6);
			this.groupBoxCh.Controls.Add(this.label2);
			this.groupBoxCh.Controls.Add(this.label1);
			this.groupBoxCh.Controls.Add(this.checkBoxIn4);
			this.groupBoxCh.Controls.Add(this.checkBoxIn1);
			this.groupBoxCh.Controls.Add(this.checkBoxIn2);
			this.groupBoxCh.Controls.Add(this.checkBoxIn8);
			this.groupBoxCh.Controls.Add(this.checkBoxIn3);
			this.groupBoxCh.Controls.Add(this.checkBoxIn7);
			this.groupBoxCh.Controls.Add(this.checkBoxIn5);
			this.groupBoxCh.Controls.Add(this.checkBoxIn6);
			this.groupBoxCh.Location = new System.Drawing.Point(4, 56);
			this.groupBoxCh.Name = "groupBoxCh";
			this.groupBoxCh.Size = new System.Drawing.Size(172, 232);
			this.groupBoxCh.TabIndex = 52;
			this.groupBoxCh.TabStop = false;
			this.groupBoxCh.Text = "Select channel(s) to save";
			// 
			// checkBoxOut4
			// 
			this.checkBoxOut4.AutoSize = true;
			this.checkBoxOut4.Location = new System.Drawing.Point(108, 112);
			this.checkBoxOut4.Name = "checkBoxOut4";
			this.checkBoxOut4.Size = new System.Drawing.Size(32, 17);
			this.checkBoxOut4.TabIndex = 58;
			this.checkBoxOut4.Text = "4";
			this.checkBoxOut4.UseVisualStyleBackColor = true;
			// 
			// checkBoxOut1
			// 
			this.checkBoxOut1.AutoSize = true;
			this.checkBoxOut1.Location = new System.Drawing.Point(108, 52);
			this.checkBoxOut1.Name = "checkBoxOut1";
			this.checkBoxOut1.Size = new System.Drawing.Size(32, 17);
			this.checkBoxOut1.TabIndex = 51;
			this.checkBoxOut1.Text = "1";
			this.checkBoxOut1.UseVisualStyleBackColor = true;
			// 
			// checkBoxOut2
			// 
			this.checkBoxOut2.AutoSize = true;
			this.checkBoxOut2.Location = new System.Drawing.Point(108, 72);
			this.checkBoxOut2.Name = "checkBoxOut2";
			this.checkBoxOut2.Size = new System.Drawing.Size(32, 17);
			this.checkBoxOut2.TabIndex = 52;
			this.checkBoxOut2.Text = "2";
			this.checkBoxOut2.UseVisualStyleBackColor = true;
			// 
			// checkBoxOut8
			// 
			this.checkBoxOut8.AutoSize = true;
			this.checkBoxOut8.Location = new System.Drawing.Point(108, 192);
			this.checkBoxOut8.Name = "checkBoxOut8";
			this.checkBoxOut8.Size = new System.Drawing.Size(32, 17);
			this.checkBoxOut8.TabIndex = 57;
			this.checkBoxOut8.Text = "8";
			this.checkBoxOut8.UseVisualStyleBackColor = true;
			// 
			// checkBoxOut3
			// 
			this.checkBoxOut3.AutoSize = true;
			this.checkBoxOut3.Location = new System.Drawing.Point(108, 92);
			this.checkBoxOut3.Name = "checkBoxOut3";
			this.checkBoxOut3.Size = new System.Drawing.Size(32, 17);
			this.checkBoxOut3.TabIndex = 53;
			this.checkBoxOut3.Text = "3";
			this.checkBoxOut3.UseVisualStyleBackColor = true;
			// 
			// checkBoxOut7
			// 
			this.checkBoxOut7.AutoSize = true;
			this.checkBoxOut7.Location = new System.Drawing.Point(108, 172);
			this.checkBoxOut7.Name = "checkBoxOut7";
			this.checkBoxOut7.Size = new System.Drawing.Size(32, 17);
			this.checkBoxOut7.TabIndex = 56;
			this.checkBoxOut7.Text = "7";
			this.checkBoxOut7.UseVisualStyleBackColor = true;
			// 
			// checkBoxOut5
			// 
			this.checkBoxOut5.AutoSize = true;
			this.checkBoxOut5.Location = new System.Drawing.Point(108, 132);
			this.checkBoxOut5.Name = "checkBoxOut5";
			this.checkBoxOut5.Size = new System.Drawing.Size(32, 17);
			this.checkBoxOut5.TabIndex = 54;
			this.checkBoxOut5.Text = "5";
			this.checkBoxOut5.UseVisualStyleBackColor = true;
			// 
			// checkBoxOut6
			// 
			this.checkBoxOut6.AutoSize = true;
			this.checkBoxOut6.Location = new System.Drawing.Point(108, 152);
			this.checkBoxOut6.Name = "checkBoxOut6";
			this.checkBoxOut6.Size = new System.Drawing.Size(32, 17);
			this.checkBoxOut6.TabIndex = 55;
			this.checkBoxOut6.Text = "6";
			this.checkBoxOut6.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(100, 28);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(44, 13);
			this.label2.TabIndex = 50;
			this.label2.Text = "Outputs";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(32, 28);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(36, 13);
			this.label1.TabIndex = 49;
			this.label1.Text = "Inputs";
			// 
			// checkBoxIn4
			// 
			this.checkBoxIn4.AutoSize = true;
			this.checkBoxIn4.Location = new System.Drawing.Point(36, 112);
			this.checkBoxIn4.Name = "checkBoxIn4";
			this.checkBoxIn4.Size = new System.Drawing.Size(32, 17);
			this.checkBoxIn4.TabIndex = 48;
			this.checkBoxIn4.Text = "4";
			this.checkBoxIn4.UseVisualStyleBackColor = true;
			// 
			// checkBoxIn1
			// 
			this.checkBoxIn1.AutoSize = true;
			this.checkBoxIn1.Location = new System.Drawing.Point(36, 52);
			this.checkBoxIn1.Name = "checkBoxIn1";
			this.checkBoxIn1.Size = new System.Drawing.Size(32, 17);
			this.checkBoxIn1.TabIndex = 40;
			this.checkBoxIn1.Text = "1";
			this.checkBoxIn1.UseVisualStyleBackColor = true;
			// 
			// checkBoxIn2
			// 
			this.checkBoxIn2.AutoSize = true;
			this.checkBoxIn2.Location = new System.Drawing.Point(36, 72);
			this.checkBoxIn2.Name = "checkBoxIn2";
			this.checkBoxIn2.Size = new System.Drawing.Size(32, 17);
			this.checkBoxIn2.TabIndex = 41;
			this.checkBoxIn2.Text = "2";
			this.checkBoxIn2.UseVisualStyleBackColor = true;
			// 
			// checkBoxIn8
			// 
			this.checkBoxIn8.AutoSize = true;
			this.checkBoxIn8.Location = new System.Drawing.Point(36, 192);
			this.checkBoxIn8.Name = "checkBoxIn8";
			this.checkBoxIn8.Size = new System.Drawing.Size(32, 17);
			this.checkBoxIn8.TabIndex = 46;
			this.checkBoxIn8.Text = "8";
			this.checkBoxIn8.UseVisualStyleBackColor = true;
			// 
			// checkBoxIn3
			// 
			this.checkBoxIn3.AutoSize = true;
			this.checkBoxIn3.Location = new System.Drawing.Point(36, 92);
			this.checkBoxIn3.Name = "checkBoxIn3";
			this.checkBoxIn3.Size = new System.Drawing.Size(32, 17);
			this.checkBoxIn3.TabIndex = 42;
			this.checkBoxIn3.Text = "3";
			this.checkBoxIn3.UseVisualStyleBackColor = true;
			// 
			// checkBoxIn7
			// 
			this.checkBoxIn7.AutoSize = true;
			this.checkBoxIn7.Location = new System.Drawing.Point(36, 172);
			this.checkBoxIn7.Name = "checkBoxIn7";
			this.checkBoxIn7.Size = new System.Drawing.Size(32, 17);
			this.checkBoxIn7.TabIndex = 45;
			this.checkBoxIn7.Text = "7";
			this.checkBoxIn7.UseVisualStyleBackColor = true;
			// 
			// checkBoxIn5
			// 
			this.checkBoxIn5.AutoSize = true;
			this.checkBoxIn5.Location = new System.Drawing.Point(36, 132);
			this.checkBoxIn5.Name = "checkBoxIn5";
			this.checkBoxIn5.Size = new System.Drawing.Size(32, 17);
			this.checkBoxIn5.TabIndex = 43;
			this.checkBoxIn5.Text = "5";
			this.checkBoxIn5.UseVisualStyleBackColor = true;
			// 
			// checkBoxIn6
			// 
			this.checkBoxIn6.AutoSize = true;
			this.checkBoxIn6.Location = new System.Drawing.Point(36, 152);
			this.checkBoxIn6.Name = "checkBoxIn6";
			this.checkBoxIn6.Size = new System.Drawing.Size(32, 17);
			this.checkBoxIn6.TabIndex = 44;
			this.checkBoxIn6.Text = "6";
			this.checkBoxIn6.UseVisualStyleBackColor = true;
			// 
			// groupBox3
			// 
			this.groupBox3.BackColor = System.Drawing.Color.Transparent;
			this.groupBox3.Controls.Add(this.checkBoxAll);
			this.groupBox3.Location = new System.Drawing.Point(4, 4);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(320, 48);
			this.groupBox3.TabIndex = 53;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Save all channels and parameters";
			// 
			// checkBoxAll
			// 
			this.checkBoxAll.AutoSize = true;
			this.checkBoxAll.Location = new System.Drawing.Point(36, 24);
			this.checkBoxAll.Name = "checkBoxAll";
			this.checkBoxAll.Size = new System.Drawing.Size(64, 17);
			this.checkBoxAll.TabIndex = 41;
			this.checkBoxAll.Text = "Save all";
			this.checkBoxAll.UseVisualStyleBackColor = true;
			this.checkBoxAll.CheckedChanged += new System.EventHandler(this.OnCheckBoxAllChanged);
			// 
			// DlgSetupPartialSave
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(330, 338);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBoxCh);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupBoxMod);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgSetupPartialSave";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Save current data to PC file";
			this.Load += new System.EventHandler(this.OnLoad);
			this.groupBoxMod.ResumeLayout(false);
			this.groupBoxMod.PerformLayout();
			this.groupBoxCh.ResumeLayout(false);
			this.groupBoxCh.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
