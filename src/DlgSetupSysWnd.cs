/*
 * Edits graph display settings kept in doc.config: the dB range of the plot and a magnitude and
 * phase colour for each of eight channels. OnLoad fills the two scale drop-downs with fixed 5 dB
 * steps, selects the entries that match the stored limits, and copies the sixteen stored colours
 * into the colour buttons' backgrounds. It then hides the channel rows the device lacks and hides
 * the GEQ box unless doc.ProductHigh(nDev) is true. Colour buttons change only their own
 * BackColor, and OnOK writes the scale and all sixteen colours back to doc.config.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace XConsole
{
	public class DlgSetupSysWnd : System.Windows.Forms.Form
	{
		/// <summary>
		/// Source and sink of the settings: doc.config holds the stored values, and the device
		/// channel counts and ProductHigh come from it too.
		/// </summary>
		public Doc doc;
		public Sys sys;
		/// <summary>
		/// Only parent.nIO is read here, and it picks the input or the output channel count in
		/// OnLoad.
		/// </summary>
		public WndUsr parent;
		/// <summary>
		/// Index into doc.nDevChInCount or doc.nDevChOutCount, also passed to doc.ProductHigh.
		/// </summary>
		public int nDev;
		public string strType;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.ComboBox comboBoxdBMax;
		public System.Windows.Forms.ComboBox comboBoxdBMin;
		public System.Windows.Forms.CheckBox checkBoxPlot8;
		public System.Windows.Forms.CheckBox checkBoxPlot7;
		public System.Windows.Forms.CheckBox checkBoxPlot6;
		public System.Windows.Forms.CheckBox checkBoxPlot5;
		public System.Windows.Forms.CheckBox checkBoxPlot4;
		public System.Windows.Forms.CheckBox checkBoxPlot3;
		public System.Windows.Forms.CheckBox checkBoxPlot2;
		public System.Windows.Forms.CheckBox checkBoxPlot1;
		public System.Windows.Forms.Button buttonColorMag8;
		public System.Windows.Forms.Button buttonColorMag7;
		public System.Windows.Forms.Button buttonColorMag6;
		public System.Windows.Forms.Button buttonColorMag5;
		public System.Windows.Forms.Button buttonColorMag4;
		public System.Windows.Forms.Button buttonColorMag3;
		public System.Windows.Forms.Button buttonColorMag2;
		public System.Windows.Forms.CheckBox checkBoxPhase;
		public System.Windows.Forms.CheckBox checkBoxMag;
		public System.Windows.Forms.Button buttonColorMag1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		public System.Windows.Forms.Button buttonColorPhase7;
		public System.Windows.Forms.Button buttonColorPhase8;
		public System.Windows.Forms.Button buttonColorPhase6;
		public System.Windows.Forms.Button buttonColorPhase1;
		public System.Windows.Forms.Button buttonColorPhase5;
		public System.Windows.Forms.Button buttonColorPhase2;
		public System.Windows.Forms.Button buttonColorPhase4;
		public System.Windows.Forms.Button buttonColorPhase3;
		public System.Windows.Forms.CheckBox checkBoxPEQ;
		public System.Windows.Forms.CheckBox checkBoxGEQ;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Controls are built before the references are stored, and OnLoad reads doc, sys and
		/// parent only once the form is shown.
		/// </summary>
		public DlgSetupSysWnd(WndUsr _parent, Doc _doc, Sys _sys, int _nDev)
		{
			InitializeComponent();
			doc = _doc;
			sys = _sys;
			parent = _parent;
			nDev = _nDev;
		}

		protected override void Dispose( bool disposing )
		{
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
		/// The OK button carries DialogResult.OK, so OnOK runs and then the dialog closes; Cancel
		/// closes it without touching doc.config. The colour buttons start black until OnLoad loads
		/// the stored colours.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSetupSysWnd));
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxdBMax = new System.Windows.Forms.ComboBox();
			this.comboBoxdBMin = new System.Windows.Forms.ComboBox();
			this.checkBoxPlot8 = new System.Windows.Forms.CheckBox();
			this.checkBoxPlot7 = new System.Windows.Forms.CheckBox();
			this.checkBoxPlot6 = new System.Windows.Forms.CheckBox();
			this.checkBoxPlot5 = new System.Windows.Forms.CheckBox();
			this.checkBoxPlot4 = new System.Windows.Forms.CheckBox();
			this.checkBoxPlot3 = new System.Windows.Forms.CheckBox();
			this.checkBoxPlot2 = new System.Windows.Forms.CheckBox();
			this.checkBoxPlot1 = new System.Windows.Forms.CheckBox();
			this.buttonColorMag8 = new System.Windows.Forms.Button();
			this.buttonColorMag7 = new System.Windows.Forms.Button();
			this.buttonColorMag6 = new System.Windows.Forms.Button();
			this.buttonColorMag5 = new System.Windows.Forms.Button();
			this.buttonColorMag4 = new System.Windows.Forms.Button();
			this.buttonColorMag3 = new System.Windows.Forms.Button();
			this.buttonColorMag2 = new System.Windows.Forms.Button();
			this.checkBoxPhase = new System.Windows.Forms.CheckBox();
			this.checkBoxMag = new System.Windows.Forms.CheckBox();
			this.buttonColorMag1 = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.checkBoxPEQ = new System.Windows.Forms.CheckBox();
			this.checkBoxGEQ = new System.Windows.Forms.CheckBox();
			this.buttonColorPhase7 = new System.Windows.Forms.Button();
			this.buttonColorPhase8 = new System.Windows.Forms.Button();
			this.buttonColorPhase6 = new System.Windows.Forms.Button();
			this.buttonColorPhase1 = new System.Windows.Forms.Button();
			this.buttonColorPhase5 = new System.Windows.Forms.Button();
			this.buttonColorPhase2 = new System.Windows.Forms.Button();
			this.buttonColorPhase4 = new System.Windows.Forms.Button();
			this.buttonColorPhase3 = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(44, 420);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(100, 30);
			this.buttonOK.TabIndex = 62;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.OnOK);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(168, 420);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(100, 30);
			this.buttonCancel.TabIndex = 63;
			this.buttonCancel.Text = "Cancel";
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Location = new System.Drawing.Point(32, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(60, 24);
			this.label2.TabIndex = 4;
			this.label2.Text = "dB Max";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(32, 52);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(60, 24);
			this.label1.TabIndex = 2;
			this.label1.Text = "dB Min";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxdBMax
			// 
			this.comboBoxdBMax.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxdBMax.Location = new System.Drawing.Point(96, 24);
			this.comboBoxdBMax.Name = "comboBoxdBMax";
			this.comboBoxdBMax.Size = new System.Drawing.Size(99, 21);
			this.comboBoxdBMax.TabIndex = 5;
			// 
			// comboBoxdBMin
			// 
			this.comboBoxdBMin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxdBMin.Location = new System.Drawing.Point(96, 52);
			this.comboBoxdBMin.Name = "comboBoxdBMin";
			this.comboBoxdBMin.Size = new System.Drawing.Size(99, 21);
			this.comboBoxdBMin.TabIndex = 3;
			// 
			// checkBoxPlot8
			// 
			this.checkBoxPlot8.AutoSize = true;
			this.checkBoxPlot8.Location = new System.Drawing.Point(32, 260);
			this.checkBoxPlot8.Name = "checkBoxPlot8";
			this.checkBoxPlot8.Size = new System.Drawing.Size(48, 17);
			this.checkBoxPlot8.TabIndex = 61;
			this.checkBoxPlot8.Text = "Ch 8";
			this.checkBoxPlot8.UseVisualStyleBackColor = true;
			// 
			// checkBoxPlot7
			// 
			this.checkBoxPlot7.AutoSize = true;
			this.checkBoxPlot7.Location = new System.Drawing.Point(32, 236);
			this.checkBoxPlot7.Name = "checkBoxPlot7";
			this.checkBoxPlot7.Size = new System.Drawing.Size(48, 17);
			this.checkBoxPlot7.TabIndex = 60;
			this.checkBoxPlot7.Text = "Ch 7";
			this.checkBoxPlot7.UseVisualStyleBackColor = true;
			// 
			// checkBoxPlot6
			// 
			this.checkBoxPlot6.AutoSize = true;
			this.checkBoxPlot6.Location = new System.Drawing.Point(32, 212);
			this.checkBoxPlot6.Name = "checkBoxPlot6";
			this.checkBoxPlot6.Size = new System.Drawing.Size(48, 17);
			this.checkBoxPlot6.TabIndex = 59;
			this.checkBoxPlot6.Text = "Ch 6";
			this.checkBoxPlot6.UseVisualStyleBackColor = true;
			// 
			// checkBoxPlot5
			// 
			this.checkBoxPlot5.AutoSize = true;
			this.checkBoxPlot5.Location = new System.Drawing.Point(32, 188);
			this.checkBoxPlot5.Name = "checkBoxPlot5";
			this.checkBoxPlot5.Size = new System.Drawing.Size(48, 17);
			this.checkBoxPlot5.TabIndex = 58;
			this.checkBoxPlot5.Text = "Ch 5";
			this.checkBoxPlot5.UseVisualStyleBackColor = true;
			// 
			// checkBoxPlot4
			// 
			this.checkBoxPlot4.AutoSize = true;
			this.checkBoxPlot4.Location = new System.Drawing.Point(32, 164);
			this.checkBoxPlot4.Name = "checkBoxPlot4";
			this.checkBoxPlot4.Size = new System.Drawing.Size(48, 17);
			this.checkBoxPlot4.TabIndex = 57;
			this.checkBoxPlot4.Text = "Ch 4";
			this.checkBoxPlot4.UseVisualStyleBackColor = true;
			// 
			// checkBoxPlot3
			// 
			this.checkBoxPlot3.AutoSize = true;
			this.checkBoxPlot3.Location = new System.Drawing.Point(32, 140);
			this.checkBoxPlot3.Name = "checkBoxPlot3";
			this.checkBoxPlot3.Size = new System.Drawing.Size(48, 17);
			this.checkBoxPlot3.TabIndex = 56;
			this.checkBoxPlot3.Text = "Ch 3";
			this.checkBoxPlot3.UseVisualStyleBackColor = true;
			// 
			// checkBoxPlot2
			// 
			this.checkBoxPlot2.AutoSize = true;
			this.checkBoxPlot2.Location = new System.Drawing.Point(32, 116);
			this.checkBoxPlot2.Name = "checkBoxPlot2";
			this.checkBoxPlot2.Size = new System.Drawing.Size(48, 17);
			this.checkBoxPlot2.TabIndex = 55;
			this.checkBoxPlot2.Text = "Ch 2";
			this.checkBoxPlot2.UseVisualStyleBackColor = true;
			// 
			// checkBoxPlot1
			// 
			this.checkBoxPlot1.AutoSize = true;
			this.checkBoxPlot1.Location = new System.Drawing.Point(32, 92);
			this.checkBoxPlot1.Name = "checkBoxPlot1";
			this.checkBoxPlot1.Size = new System.Drawing.Size(48, 17);
			this.checkBoxPlot1.TabIndex = 54;
			this.checkBoxPlot1.Text = "Ch 1";
			this.checkBoxPlot1.UseVisualStyleBackColor = true;
			// 
			// buttonColorMag8
			// 
			this.buttonColorMag8.BackColor = System.Drawing.Color.Black;
			this.buttonColorMag8.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.buttonColorMag8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonColorMag8.Location = new System.Drawing.Point(96, 260);
			this.buttonColorMag8.Name = "buttonColorMag8";
			this.buttonColorMag8.Size = new System.Drawing.Size(76, 17);
			this.buttonColorMag8.TabIndex = 53;
			this.buttonColorMag8.UseVisualStyleBackColor = false;
			this.buttonColorMag8.Click += new System.EventHandler(this.OnColorMag8);
			// 
			// buttonColorMag7
			// 
			this.buttonColorMag7.BackColor = System.Drawing.Color.Black;
			this.buttonColorMag7.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.buttonColorMag7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonColorMag7.Location = new System.Drawing.Point(96, 236);
			this.buttonColorMag7.Name = "buttonColorMag7";
			this.buttonColorMag7.Size = new System.Drawing.Size(76, 17);
			this.buttonColorMag7.TabIndex = 52;
			this.buttonColorMag7.UseVisualStyleBackColor = false;
			this.buttonColorMag7.Click += new System.EventHandler(this.OnColorMag7);
			// 
			// buttonColorMag6
			// 
			this.buttonColorMag6.BackColor = System.Drawing.Color.Black;
			this.buttonColorMag6.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.buttonColorMag6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonColorMag6.Location = new System.Drawing.Point(96, 212);
			this.buttonColorMag6.Name = "buttonColorMag6";
			this.buttonColorMag6.Size = new System.Drawing.Size(76, 17);
			this.buttonColorMag6.TabIndex = 51;
			this.buttonColorMag6.UseVisualStyleBackColor = false;
			this.buttonColorMag6.Click += new System.EventHandler(this.OnColorMag6);
			// 
			// buttonColorMag5
			// 
			this.buttonColorMag5.BackColor = System.Drawing.Color.Black;
			this.buttonColorMag5.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.buttonColorMag5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonColorMag5.Location = new System.Drawing.Point(96, 188);
			this.buttonColorMag5.Name = "buttonColorMag5";
			this.buttonColorMag5.Size = new System.Drawing.Size(76, 17);
			this.buttonColorMag5.TabIndex = 50;
			this.buttonColorMag5.UseVisualStyleBackColor = false;
			this.buttonColorMag5.Click += new System.EventHandler(this.OnColorMag5);
			// 
			// buttonColorMag4
			// 
			this.buttonColorMag4.BackColor = System.Drawing.Color.Black;
			this.buttonColorMag4.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.buttonColorMag4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonColorMag4.Location = new System.Drawing.Point(96, 164);
			this.buttonColorMag4.Name = "buttonColorMag4";
			this.buttonColorMag4.Size = new System.Drawing.Size(76, 17);
			this.buttonColorMag4.TabIndex = 49;
			this.buttonColorMag4.UseVisualStyleBackColor = false;
			this.buttonColorMag4.Click += new System.EventHandler(this.OnColorMag4);
			// 
			// buttonColorMag3
			// 
			this.buttonColorMag3.BackColor = System.Drawing.Color.Black;
			this.buttonColorMag3.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.buttonColorMag3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonColorMag3.Location = new System.Drawing.Point(96, 140);
			this.buttonColorMag3.Name = "buttonColorMag3";
			this.buttonColorMag3.Size = new System.Drawing.Size(76, 17);
			this.buttonColorMag3.TabIndex = 48;
			this.buttonColorMag3.UseVisualStyleBackColor = false;
			this.buttonColorMag3.Click += new System.EventHandler(this.OnColorMag3);
			// 
			// buttonColorMag2
			// 
			this.buttonColorMag2.BackColor = System.Drawing.Color.Black;
			this.buttonColorMag2.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.buttonColorMag2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonColorMag2.Location = new System.Drawing.Point(96, 116);
			this.buttonColorMag2.Name = "buttonColorMag2";
			this.buttonColorMag2.Size = new System.Drawing.Size(76, 17);
			this.buttonColorMag2.TabIndex = 47;
			this.buttonColorMag2.UseVisualStyleBackColor = false;
			this.buttonColorMag2.Click += new System.EventHandler(this.OnColorMag2);
			// 
			// checkBoxPhase
			// 
			this.checkBoxPhase.AutoSize = true;
			this.checkBoxPhase.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxPhase.Location = new System.Drawing.Point(184, 68);
			this.checkBoxPhase.Name = "checkBoxPhase";
			this.checkBoxPhase.Size = new System.Drawing.Size(56, 17);
			this.checkBoxPhase.TabIndex = 8;
			this.checkBoxPhase.Text = "Phase";
			this.checkBoxPhase.UseVisualStyleBackColor = false;
			// 
			// checkBoxMag
			// 
			this.checkBoxMag.AutoSize = true;
			this.checkBoxMag.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxMag.Location = new System.Drawing.Point(96, 68);
			this.checkBoxMag.Name = "checkBoxMag";
			this.checkBoxMag.Size = new System.Drawing.Size(76, 17);
			this.checkBoxMag.TabIndex = 7;
			this.checkBoxMag.Text = "Magnitude";
			this.checkBoxMag.UseVisualStyleBackColor = false;
			// 
			// buttonColorMag1
			// 
			this.buttonColorMag1.BackColor = System.Drawing.Color.Black;
			this.buttonColorMag1.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.buttonColorMag1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonColorMag1.Location = new System.Drawing.Point(96, 92);
			this.buttonColorMag1.Name = "buttonColorMag1";
			this.buttonColorMag1.Size = new System.Drawing.Size(76, 17);
			this.buttonColorMag1.TabIndex = 46;
			this.buttonColorMag1.UseVisualStyleBackColor = false;
			this.buttonColorMag1.Click += new System.EventHandler(this.OnColorMag1);
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.Color.Transparent;
			this.groupBox1.Controls.Add(this.checkBoxPEQ);
			this.groupBox1.Controls.Add(this.checkBoxGEQ);
			this.groupBox1.Controls.Add(this.buttonColorPhase7);
			this.groupBox1.Controls.Add(this.buttonColorPhase8);
			this.groupBox1.Controls.Add(this.buttonColorPhase6);
			this.groupBox1.Controls.Add(this.buttonColorPhase1);
			this.groupBox1.Controls.Add(this.buttonColorPhase5);
			this.groupBox1.Controls.Add(this.buttonColorPhase2);
			this.groupBox1.Controls.Add(this.buttonColorPhase4);
			this.groupBox1.Controls.Add(this.buttonColorPhase3);
			this.groupBox1.Controls.Add(this.checkBoxPlot8);
			this.groupBox1.Controls.Add(this.checkBoxPlot7);
			this.groupBox1.Controls.Add(this.checkBoxPlot6);
			this.groupBox1.Controls.Add(this.checkBoxMag);
			this.groupBox1.Controls.Add(this.checkBoxPlot5);
			this.groupBox1.Controls.Add(this.checkBoxPhase);
			this.groupBox1.Controls.Add(this.buttonColorMag7);
			this.groupBox1.Controls.Add(this.checkBoxPlot4);
			this.groupBox1.Controls.Add(this.buttonColorMag8);
			this.groupBox1.Controls.Add(this.checkBoxPlot3);
			this.groupBox1.Controls.Add(this.buttonColorMag6);
			this.groupBox1.Controls.Add(this.checkBoxPlot2);
			this.groupBox1.Controls.Add(this.buttonColorMag1);
			this.groupBox1.Controls.Add(this.checkBoxPlot1);
			this.groupBox1.Controls.Add(this.buttonColorMag5);
			this.groupBox1.Controls.Add(this.buttonColorMag2);
			this.groupBox1.Controls.Add(this.buttonColorMag4);
			this.groupBox1.Controls.Add(this.buttonColorMag3);
			this.groupBox1.Location = new System.Drawing.Point(12, 5);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(286, 303);
			this.groupBox1.TabIndex = 64;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Plot";
			// 
			// checkBoxPEQ
			// 
			this.checkBoxPEQ.AutoSize = true;
			this.checkBoxPEQ.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxPEQ.Location = new System.Drawing.Point(96, 24);
			this.checkBoxPEQ.Name = "checkBoxPEQ";
			this.checkBoxPEQ.Size = new System.Drawing.Size(48, 17);
			this.checkBoxPEQ.TabIndex = 70;
			this.checkBoxPEQ.Text = "PEQ";
			this.checkBoxPEQ.UseVisualStyleBackColor = false;
			// 
			// checkBoxGEQ
			// 
			this.checkBoxGEQ.AutoSize = true;
			this.checkBoxGEQ.BackColor = System.Drawing.Color.Transparent;
			this.checkBoxGEQ.Location = new System.Drawing.Point(184, 24);
			this.checkBoxGEQ.Name = "checkBoxGEQ";
			this.checkBoxGEQ.Size = new System.Drawing.Size(49, 17);
			this.checkBoxGEQ.TabIndex = 71;
			this.checkBoxGEQ.Text = "GEQ";
			this.checkBoxGEQ.UseVisualStyleBackColor = false;
			// 
			// buttonColorPhase7
			// 
			this.buttonColorPhase7.BackColor = System.Drawing.Color.Black;
			this.buttonColorPhase7.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.buttonColorPhase7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonColorPhase7.Location = new System.Drawing.Point(184, 236);
			this.buttonColorPhase7.Name = "buttonColorPhase7";
			this.buttonColorPhase7.Size = new System.Drawing.Size(76, 17);
			this.buttonColorPhase7.TabIndex = 68;
			this.buttonColorPhase7.UseVisualStyleBackColor = false;
			this.buttonColorPhase7.Click += new System.EventHandler(this.OnColorPhase7);
			// 
			// buttonColorPhase8
			// 
			this.buttonColorPhase8.BackColor = System.Drawing.Color.Black;
			this.buttonColorPhase8.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.buttonColorPhase8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonColorPhase8.Location = new System.Drawing.Point(184, 260);
			this.buttonColorPhase8.Name = "buttonColorPhase8";
			this.buttonColorPhase8.Size = new System.Drawing.Size(76, 17);
			this.buttonColorPhase8.TabIndex = 69;
			this.buttonColorPhase8.UseVisualStyleBackColor = false;
			this.buttonColorPhase8.Click += new System.EventHandler(this.OnColorPhase8);
			// 
			// buttonColorPhase6
			// 
			this.buttonColorPhase6.BackColor = System.Drawing.Color.Black;
			this.buttonColorPhase6.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.buttonColorPhase6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonColorPhase6.Location = new System.Drawing.Point(184, 212);
			this.buttonColorPhase6.Name = "buttonColorPhase6";
			this.buttonColorPhase6.Size = new System.Drawing.Size(76, 17);
			this.buttonColorPhase6.TabIndex = 67;
			this.buttonColorPhase6.UseVisualStyleBackColor = false;
			this.buttonColorPhase6.Click += new System.EventHandler(this.OnColorPhase6);
			// 
			// buttonColorPhase1
			// 
			this.buttonColorPhase1.BackColor = System.Drawing.Color.Black;
			this.buttonColorPhase1.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.buttonColorPhase1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonColorPhase1.Location = new System.Drawing.Point(184, 92);
			this.buttonColorPhase1.Name = "buttonColorPhase1";
			this.buttonColorPhase1.Size = new System.Drawing.Size(76, 17);
			this.buttonColorPhase1.TabIndex = 62;
			this.buttonColorPhase1.UseVisualStyleBackColor = false;
			this.buttonColorPhase1.Click += new System.EventHandler(this.OnColorPhase1);
			// 
			// buttonColorPhase5
			// 
			this.buttonColorPhase5.BackColor = System.Drawing.Color.Black;
			this.buttonColorPhase5.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.buttonColorPhase5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonColorPhase5.Location = new System.Drawing.Point(184, 188);
			this.buttonColorPhase5.Name = "buttonColorPhase5";
			this.buttonColorPhase5.Size = new System.Drawing.Size(76, 17);
			this.buttonColorPhase5.TabIndex = 66;
			this.buttonColorPhase5.UseVisualStyleBackColor = false;
			this.buttonColorPhase5.Click += new System.EventHandler(this.OnColorPhase5);
			// 
			// buttonColorPhase2
			// 
			this.buttonColorPhase2.BackColor = System.Drawing.Color.Black;
			this.buttonColorPhase2.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.buttonColorPhase2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonColorPhase2.Location = new System.Drawing.Point(184, 116);
			this.buttonColorPhase2.Name = "buttonColorPhase2";
			this.buttonColorPhase2.Size = new System.Drawing.Size(76, 17);
			this.buttonColorPhase2.TabIndex = 63;
			this.buttonColorPhase2.UseVisualStyleBackColor = false;
			this.buttonColorPhase2.Click += new System.EventHandler(this.OnColorPhase2);
			// 
			// buttonColorPhase4
			// 
			this.buttonColorPhase4.BackColor = System.Drawing.Color.Black;
			this.buttonColorPhase4.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.buttonColorPhase4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonColorPhase4.Location = new System.Drawing.Point(184, 164);
			this.buttonColorPhase4.Name = "buttonColorPhase4";
			this.buttonColorPhase4.Size = new System.Drawing.Size(76, 17);
			this.buttonColorPhase4.TabIndex = 65;
			this.buttonColorPhase4.UseVisualStyleBackColor = false;
			this.buttonColorPhase4.Click += new System.EventHandler(this.OnColorPhase4);
			// 
			// buttonColorPhase3
			// 
			this.buttonColorPhase3.BackColor = System.Drawing.Color.Black;
			this.buttonColorPhase3.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.buttonColorPhase3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonColorPhase3.Location = new System.Drawing.Point(184, 140);
			this.buttonColorPhase3.Name = "buttonColorPhase3";
			this.buttonColorPhase3.Size = new System.Drawing.Size(76, 17);
			this.buttonColorPhase3.TabIndex = 64;
			this.buttonColorPhase3.UseVisualStyleBackColor = false;
			this.buttonColorPhase3.Click += new System.EventHandler(this.OnColorPhase3);
			// 
			// groupBox2
			// 
			this.groupBox2.BackColor = System.Drawing.Color.Transparent;
			this.groupBox2.Controls.Add(this.comboBoxdBMin);
			this.groupBox2.Controls.Add(this.comboBoxdBMax);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Location = new System.Drawing.Point(12, 316);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(286, 88);
			this.groupBox2.TabIndex = 65;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Scale";
			// 
			// DlgSetupSysWnd
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(310, 458);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "DlgSetupSysWnd";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Graph Window Setup";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.OnLoad);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		
		private void OnLoad(object sender, System.EventArgs e)
		{
			int i;
			// Item i of the min list is -(5i+5) dB, giving -5 to -100; item i of the max list is
			// 5i+5 dB, giving 5 to 40. OnOK relies on this mapping to turn an index back into a
			// value.
			for (i = 0; i < 20; i++) comboBoxdBMin.Items.Add(sys.NumToStr(i * -5 - 5)+"dB");
			for (i = 0; i < 8; i++) comboBoxdBMax.Items.Add(sys.NumToStr(i * 5 + 5)+"dB");

			// Inverse of the list mapping: a stored -30 gives 30/-5... i.e. -30/-5 = 6, minus 1 =
			// index 5, the "-30dB" item. Integer division floors odd values toward zero, so -32
			// also selects -30. A value below -100 gives an index of 20 or more and leaves nothing
			// selected.
			i = (doc.config.GetParamInt("Int_GraphPlotMin") / -5) - 1;
			if (i < 20) comboBoxdBMin.SelectedIndex = i;
			// A stored 20 gives 20/5 - 1 = 3, the "20dB" item; anything above 40 leaves the list
			// unselected.
			i = (doc.config.GetParamInt("Int_GraphPlotMax") / 5) - 1;
			if (i < 8) comboBoxdBMax.SelectedIndex = i;

			buttonColorMag1.BackColor = doc.config.GetParamColor("Color_GraphMag1");
			buttonColorMag2.BackColor = doc.config.GetParamColor("Color_GraphMag2");
			buttonColorMag3.BackColor = doc.config.GetParamColor("Color_GraphMag3");
			buttonColorMag4.BackColor = doc.config.GetParamColor("Color_GraphMag4");
			buttonColorMag5.BackColor = doc.config.GetParamColor("Color_GraphMag5");
			buttonColorMag6.BackColor = doc.config.GetParamColor("Color_GraphMag6");
			buttonColorMag7.BackColor = doc.config.GetParamColor("Color_GraphMag7");
			buttonColorMag8.BackColor = doc.config.GetParamColor("Color_GraphMag8");
			buttonColorPhase1.BackColor = doc.config.GetParamColor("Color_GraphPhase1");
			buttonColorPhase2.BackColor = doc.config.GetParamColor("Color_GraphPhase2");
			buttonColorPhase3.BackColor = doc.config.GetParamColor("Color_GraphPhase3");
			buttonColorPhase4.BackColor = doc.config.GetParamColor("Color_GraphPhase4");
			buttonColorPhase5.BackColor = doc.config.GetParamColor("Color_GraphPhase5");
			buttonColorPhase6.BackColor = doc.config.GetParamColor("Color_GraphPhase6");
			buttonColorPhase7.BackColor = doc.config.GetParamColor("Color_GraphPhase7");
			buttonColorPhase8.BackColor = doc.config.GetParamColor("Color_GraphPhase8");

			// nIO of 0 uses the device's input count, any other value its output count.
			int ChCount;
			if (parent.nIO == 0)
			{
				ChCount = doc.nDevChInCount[nDev];
			}
			else
			{
				ChCount = doc.nDevChOutCount[nDev];
			}

			// The checks fall through, so the hidden rows add up: 4 channels hide rows 5 to 8, 3
			// hide rows 4 to 8, 2 or fewer hide rows 3 to 8. Rows 1 and 2 are never hidden, and
			// with 5 channels row 6 still shows. Hidden rows keep their colours and OnOK still
			// writes them.
			if (ChCount <= 6)
			{
				checkBoxPlot7.Visible = false;
				buttonColorMag7.Visible = false;
				buttonColorPhase7.Visible = false;
				checkBoxPlot8.Visible = false;
				buttonColorMag8.Visible = false;
				buttonColorPhase8.Visible = false;
			}
			if (ChCount <= 4)
			{
				checkBoxPlot5.Visible = false;
				buttonColorMag5.Visible = false;
				buttonColorPhase5.Visible = false;
				checkBoxPlot6.Visible = false;
				buttonColorMag6.Visible = false;
				buttonColorPhase6.Visible = false;
			}
			if (ChCount <= 3)
			{
				checkBoxPlot4.Visible = false;
				buttonColorMag4.Visible = false;
				buttonColorPhase4.Visible = false;
			}
			if (ChCount <= 2)
			{
				checkBoxPlot3.Visible = false;
				buttonColorMag3.Visible = false;
				buttonColorPhase3.Visible = false;
			}
			// The GEQ box stays visible only when ProductHigh returns true for this device.
			if (doc.ProductHigh(nDev) == false) checkBoxGEQ.Visible = false;
		}

		/// <summary>
		/// Each colour handler passes the button's current colour to sys.SetColor and shows
		/// whatever colour comes back; doc.config is not changed until OnOK.
		/// </summary>
		private void OnColorMag1(object sender, System.EventArgs e)
		{
			buttonColorMag1.BackColor = sys.SetColor(buttonColorMag1.BackColor);
		}
		private void OnColorMag2(object sender, System.EventArgs e)
		{
			buttonColorMag2.BackColor = sys.SetColor(buttonColorMag2.BackColor);
		}
		private void OnColorMag3(object sender, System.EventArgs e)
		{
			buttonColorMag3.BackColor = sys.SetColor(buttonColorMag3.BackColor);
		}
		private void OnColorMag4(object sender, System.EventArgs e)
		{
			buttonColorMag4.BackColor = sys.SetColor(buttonColorMag4.BackColor);
		}
		private void OnColorMag5(object sender, System.EventArgs e)
		{
			buttonColorMag5.BackColor = sys.SetColor(buttonColorMag5.BackColor);
		}
		private void OnColorMag6(object sender, System.EventArgs e)
		{
			buttonColorMag6.BackColor = sys.SetColor(buttonColorMag6.BackColor);
		}
		private void OnColorMag7(object sender, System.EventArgs e)
		{
			buttonColorMag7.BackColor = sys.SetColor(buttonColorMag7.BackColor);
		}
		private void OnColorMag8(object sender, System.EventArgs e)
		{
			buttonColorMag8.BackColor = sys.SetColor(buttonColorMag8.BackColor);
		}
		private void OnColorPhase1(object sender, System.EventArgs e)
		{
			buttonColorPhase1.BackColor = sys.SetColor(buttonColorPhase1.BackColor);
		}
		private void OnColorPhase2(object sender, System.EventArgs e)
		{
			buttonColorPhase2.BackColor = sys.SetColor(buttonColorPhase2.BackColor);
		}
		private void OnColorPhase3(object sender, System.EventArgs e)
		{
			buttonColorPhase3.BackColor = sys.SetColor(buttonColorPhase3.BackColor);
		}
		private void OnColorPhase4(object sender, System.EventArgs e)
		{
			buttonColorPhase4.BackColor = sys.SetColor(buttonColorPhase4.BackColor);
		}
		private void OnColorPhase5(object sender, System.EventArgs e)
		{
			buttonColorPhase5.BackColor = sys.SetColor(buttonColorPhase5.BackColor);
		}
		private void OnColorPhase6(object sender, System.EventArgs e)
		{
			buttonColorPhase6.BackColor = sys.SetColor(buttonColorPhase6.BackColor);
		}
		private void OnColorPhase7(object sender, System.EventArgs e)
		{
			buttonColorPhase7.BackColor = sys.SetColor(buttonColorPhase7.BackColor);
		}
		private void OnColorPhase8(object sender, System.EventArgs e)
		{
			buttonColorPhase8.BackColor = sys.SetColor(buttonColorPhase8.BackColor);
		}


		/// <summary>
		/// Writes the inverse of the OnLoad mapping: min index 5 stores -30, max index 3 stores 20.
		/// With no item selected SelectedIndex is -1, so both limits are stored as 0.
		/// </summary>
		private void OnOK(object sender, System.EventArgs e)
		{
			doc.config.SetParamInt("Int_GraphPlotMin", comboBoxdBMin.SelectedIndex * -5 - 5);
			doc.config.SetParamInt("Int_GraphPlotMax", comboBoxdBMax.SelectedIndex * 5 + 5);
			
			// All sixteen colours are written back, including those of hidden channel rows, which
			// keep the values loaded in OnLoad.
			doc.config.SetParamColor("Color_GraphMag1", buttonColorMag1.BackColor);
			doc.config.SetParamColor("Color_GraphMag2", buttonColorMag2.BackColor);
			doc.config.SetParamColor("Color_GraphMag3", buttonColorMag3.BackColor);
			doc.config.SetParamColor("Color_GraphMag4", buttonColorMag4.BackColor);
			doc.config.SetParamColor("Color_GraphMag5", buttonColorMag5.BackColor);
			doc.config.SetParamColor("Color_GraphMag6", buttonColorMag6.BackColor);
			doc.config.SetParamColor("Color_GraphMag7", buttonColorMag7.BackColor);
			doc.config.SetParamColor("Color_GraphMag8", buttonColorMag8.BackColor);
			doc.config.SetParamColor("Color_GraphPhase1", buttonColorPhase1.BackColor);
			doc.config.SetParamColor("Color_GraphPhase2", buttonColorPhase2.BackColor);
			doc.config.SetParamColor("Color_GraphPhase3", buttonColorPhase3.BackColor);
			doc.config.SetParamColor("Color_GraphPhase4", buttonColorPhase4.BackColor);
			doc.config.SetParamColor("Color_GraphPhase5", buttonColorPhase5.BackColor);
			doc.config.SetParamColor("Color_GraphPhase6", buttonColorPhase6.BackColor);
			doc.config.SetParamColor("Color_GraphPhase7", buttonColorPhase7.BackColor);
			doc.config.SetParamColor("Color_GraphPhase8", buttonColorPhase8.BackColor);


		}
	}
}
