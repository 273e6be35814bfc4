/*
 * Copies parameter data for the chosen processing modules from one device channel to another. On
 * load the device lists are filled up to Sys.nDevMax and the Input/Output list with In and Out.
 * Any change to the device or IO selection rebuilds both channel lists through UpdateCh, using the
 * document's per-device input or output channel counts. Pressing Copy walks every module in the
 * document and uses the ticked boxes to decide which data titles are copied. Each chosen title is
 * copied parameter by parameter on the same IO side, and then the parent window refreshes all data
 * windows.
 */
#pragma warning disable
#region Using

using System;
using System.Windows.Forms;
using System.Drawing;

#endregion

namespace XConsole
{
    public class DlgSetupCopy : Form
    {
        #region Variables

		private Sys		sys		= null;
		private Doc		doc		= null;
		private WndFrame	parent	= null;
		/// <summary>
		/// Maps a module's Str_Module string to the data title used by doc.DatGet and doc.DatSet.
		/// </summary>
		private DatInfo	datInfo	= new DatInfo();

		#endregion
		#region Designer

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.ComboBox comboBoxSrcDev;
		private System.Windows.Forms.ComboBox comboBoxSrcCh;
		private System.Windows.Forms.ComboBox comboBoxTrgDev;
		private System.Windows.Forms.ComboBox comboBoxTrgCh;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox comboBoxIO;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.GroupBox groupBoxDetails;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Button buttonCopy;
		private System.Windows.Forms.CheckBox checkBoxAll;
		private System.Windows.Forms.CheckBox checkBoxMix;
		private System.Windows.Forms.CheckBox checkBoxDelay;
		private System.Windows.Forms.CheckBox checkBoxLimit;
		private System.Windows.Forms.CheckBox checkBoxComp;
		private System.Windows.Forms.CheckBox checkBoxXOver;
		private System.Windows.Forms.CheckBox checkBoxGEQ;
		private System.Windows.Forms.CheckBox checkBoxEQ;
		private System.Windows.Forms.CheckBox checkBoxPol;
		private System.Windows.Forms.CheckBox checkBoxGain;
		private System.Windows.Forms.CheckBox checkBoxMute;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox checkBoxMicGain;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSetupCopy));
			this.comboBoxSrcDev = new System.Windows.Forms.ComboBox();
			this.comboBoxSrcCh = new System.Windows.Forms.ComboBox();
			this.comboBoxTrgDev = new System.Windows.Forms.ComboBox();
			this.comboBoxTrgCh = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.comboBoxIO = new System.Windows.Forms.ComboBox();
			this.label12 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.groupBoxDetails = new System.Windows.Forms.GroupBox();
			this.buttonClose = new System.Windows.Forms.Button();
			this.buttonCopy = new System.Windows.Forms.Button();
			this.checkBoxAll = new System.Windows.Forms.CheckBox();
			this.checkBoxMix = new System.Windows.Forms.CheckBox();
			this.checkBoxDelay = new System.Windows.Forms.CheckBox();
			this.checkBoxLimit = new System.Windows.Forms.CheckBox();
			this.checkBoxComp = new System.Windows.Forms.CheckBox();
			this.checkBoxXOver = new System.Windows.Forms.CheckBox();
			this.checkBoxGEQ = new System.Windows.Forms.CheckBox();
			this.checkBoxEQ = new System.Windows.Forms.CheckBox();
			this.checkBoxPol = new System.Windows.Forms.CheckBox();
			this.checkBoxGain = new System.Windows.Forms.CheckBox();
			this.checkBoxMute = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.checkBoxMicGain = new System.Windows.Forms.CheckBox();
			this.groupBoxDetails.SuspendLayout();
			this.SuspendLayout();
			// 
			// comboBoxSrcDev
			// 
			this.comboBoxSrcDev.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSrcDev.FormattingEnabled = true;
			this.comboBoxSrcDev.Location = new System.Drawing.Point(92, 81);
			this.comboBoxSrcDev.Name = "comboBoxSrcDev";
			this.comboBoxSrcDev.Size = new System.Drawing.Size(121, 21);
			this.comboBoxSrcDev.TabIndex = 2;
			this.comboBoxSrcDev.SelectedIndexChanged += new System.EventHandler(this.OnSrcDevChanged);
			// 
			// comboBoxSrcCh
			// 
			this.comboBoxSrcCh.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSrcCh.FormattingEnabled = true;
			this.comboBoxSrcCh.Location = new System.Drawing.Point(219, 81);
			this.comboBoxSrcCh.Name = "comboBoxSrcCh";
			this.comboBoxSrcCh.Size = new System.Drawing.Size(121, 21);
			this.comboBoxSrcCh.TabIndex = 3;
			// 
			// comboBoxTrgDev
			// 
			this.comboBoxTrgDev.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTrgDev.FormattingEnabled = true;
			this.comboBoxTrgDev.Location = new System.Drawing.Point(92, 108);
			this.comboBoxTrgDev.Name = "comboBoxTrgDev";
			this.comboBoxTrgDev.Size = new System.Drawing.Size(121, 21);
			this.comboBoxTrgDev.TabIndex = 4;
			this.comboBoxTrgDev.SelectedIndexChanged += new System.EventHandler(this.OnTrgDevChanged);
			// 
			// comboBoxTrgCh
			// 
			this.comboBoxTrgCh.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTrgCh.FormattingEnabled = true;
			this.comboBoxTrgCh.Location = new System.Drawing.Point(219, 108);
			this.comboBoxTrgCh.Name = "comboBoxTrgCh";
			this.comboBoxTrgCh.Size = new System.Drawing.Size(121, 21);
			this.comboBoxTrgCh.TabIndex = 5;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(17, 84);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(41, 13);
			this.label4.TabIndex = 6;
			this.label4.Text = "Source";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(17, 111);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(38, 13);
			this.label5.TabIndex = 18;
			this.label5.Text = "Target";
			// 
			// comboBoxIO
			// 
			this.comboBoxIO.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxIO.FormattingEnabled = true;
			this.comboBoxIO.Location = new System.Drawing.Point(92, 24);
			this.comboBoxIO.Name = "comboBoxIO";
			this.comboBoxIO.Size = new System.Drawing.Size(121, 21);
			this.comboBoxIO.TabIndex = 2;
			this.comboBoxIO.SelectedIndexChanged += new System.EventHandler(this.OnIOChanged);
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(124, 61);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(41, 13);
			this.label12.TabIndex = 25;
			this.label12.Text = "Device";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(17, 27);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(68, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Input/Output";
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(252, 61);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(46, 13);
			this.label13.TabIndex = 26;
			this.label13.Text = "Channel";
			// 
			// groupBoxDetails
			// 
			this.groupBoxDetails.BackColor = System.Drawing.Color.Transparent;
			this.groupBoxDetails.Controls.Add(this.checkBoxMicGain);
			this.groupBoxDetails.Controls.Add(this.checkBoxAll);
			this.groupBoxDetails.Controls.Add(this.label13);
			this.groupBoxDetails.Controls.Add(this.checkBoxMix);
			this.groupBoxDetails.Controls.Add(this.label2);
			this.groupBoxDetails.Controls.Add(this.checkBoxDelay);
			this.groupBoxDetails.Controls.Add(this.checkBoxLimit);
			this.groupBoxDetails.Controls.Add(this.comboBoxTrgDev);
			this.groupBoxDetails.Controls.Add(this.label12);
			this.groupBoxDetails.Controls.Add(this.comboBoxIO);
			this.groupBoxDetails.Controls.Add(this.comboBoxSrcDev);
			this.groupBoxDetails.Controls.Add(this.checkBoxComp);
			this.groupBoxDetails.Controls.Add(this.comboBoxSrcCh);
			this.groupBoxDetails.Controls.Add(this.checkBoxXOver);
			this.groupBoxDetails.Controls.Add(this.comboBoxTrgCh);
			this.groupBoxDetails.Controls.Add(this.checkBoxGEQ);
			this.groupBoxDetails.Controls.Add(this.label4);
			this.groupBoxDetails.Controls.Add(this.checkBoxEQ);
			this.groupBoxDetails.Controls.Add(this.label5);
			this.groupBoxDetails.Controls.Add(this.checkBoxPol);
			this.groupBoxDetails.Controls.Add(this.checkBoxGain);
			this.groupBoxDetails.Controls.Add(this.checkBoxMute);
			this.groupBoxDetails.Controls.Add(this.label1);
			this.groupBoxDetails.Location = new System.Drawing.Point(4, 4);
			this.groupBoxDetails.Name = "groupBoxDetails";
			this.groupBoxDetails.Size = new System.Drawing.Size(354, 396);
			this.groupBoxDetails.TabIndex = 2;
			this.groupBoxDetails.TabStop = false;
			this.groupBoxDetails.Text = "Details";
			// 
			// buttonClose
			// 
			this.buttonClose.BackColor = System.Drawing.SystemColors.Control;
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose.Location = new System.Drawing.Point(268, 412);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(83, 30);
			this.buttonClose.TabIndex = 5;
			this.buttonClose.Text = "Close";
			this.buttonClose.UseVisualStyleBackColor = true;
			// 
			// buttonCopy
			// 
			this.buttonCopy.BackColor = System.Drawing.SystemColors.Control;
			this.buttonCopy.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonCopy.Location = new System.Drawing.Point(12, 412);
			this.buttonCopy.Name = "buttonCopy";
			this.buttonCopy.Size = new System.Drawing.Size(240, 30);
			this.buttonCopy.TabIndex = 4;
			this.buttonCopy.Text = "Copy";
			this.buttonCopy.UseVisualStyleBackColor = true;
			this.buttonCopy.Click += new System.EventHandler(this.OnCopy);
			// 
			// checkBoxAll
			// 
			this.checkBoxAll.AutoSize = true;
			this.checkBoxAll.Location = new System.Drawing.Point(92, 376);
			this.checkBoxAll.Name = "checkBoxAll";
			this.checkBoxAll.Size = new System.Drawing.Size(70, 17);
			this.checkBoxAll.TabIndex = 52;
			this.checkBoxAll.Text = "Select All";
			this.checkBoxAll.UseVisualStyleBackColor = true;
			// 
			// checkBoxMix
			// 
			this.checkBoxMix.AutoSize = true;
			this.checkBoxMix.Location = new System.Drawing.Point(92, 348);
			this.checkBoxMix.Name = "checkBoxMix";
			this.checkBoxMix.Size = new System.Drawing.Size(51, 17);
			this.checkBoxMix.TabIndex = 51;
			this.checkBoxMix.Text = "Mixer";
			this.checkBoxMix.UseVisualStyleBackColor = true;
			// 
			// checkBoxDelay
			// 
			this.checkBoxDelay.AutoSize = true;
			this.checkBoxDelay.Location = new System.Drawing.Point(92, 228);
			this.checkBoxDelay.Name = "checkBoxDelay";
			this.checkBoxDelay.Size = new System.Drawing.Size(53, 17);
			this.checkBoxDelay.TabIndex = 50;
			this.checkBoxDelay.Text = "Delay";
			this.checkBoxDelay.UseVisualStyleBackColor = true;
			// 
			// checkBoxLimit
			// 
			this.checkBoxLimit.AutoSize = true;
			this.checkBoxLimit.Location = new System.Drawing.Point(92, 328);
			this.checkBoxLimit.Name = "checkBoxLimit";
			this.checkBoxLimit.Size = new System.Drawing.Size(56, 17);
			this.checkBoxLimit.TabIndex = 49;
			this.checkBoxLimit.Text = "Limiter";
			this.checkBoxLimit.UseVisualStyleBackColor = true;
			// 
			// checkBoxComp
			// 
			this.checkBoxComp.AutoSize = true;
			this.checkBoxComp.Location = new System.Drawing.Point(92, 308);
			this.checkBoxComp.Name = "checkBoxComp";
			this.checkBoxComp.Size = new System.Drawing.Size(81, 17);
			this.checkBoxComp.TabIndex = 48;
			this.checkBoxComp.Text = "Compressor";
			this.checkBoxComp.UseVisualStyleBackColor = true;
			// 
			// checkBoxXOver
			// 
			this.checkBoxXOver.AutoSize = true;
			this.checkBoxXOver.Location = new System.Drawing.Point(92, 288);
			this.checkBoxXOver.Name = "checkBoxXOver";
			this.checkBoxXOver.Size = new System.Drawing.Size(73, 17);
			this.checkBoxXOver.TabIndex = 47;
			this.checkBoxXOver.Text = "Crossover";
			this.checkBoxXOver.UseVisualStyleBackColor = true;
			// 
			// checkBoxGEQ
			// 
			this.checkBoxGEQ.AutoSize = true;
			this.checkBoxGEQ.Location = new System.Drawing.Point(92, 268);
			this.checkBoxGEQ.Name = "checkBoxGEQ";
			this.checkBoxGEQ.Size = new System.Drawing.Size(49, 17);
			this.checkBoxGEQ.TabIndex = 46;
			this.checkBoxGEQ.Text = "GEQ";
			this.checkBoxGEQ.UseVisualStyleBackColor = true;
			// 
			// checkBoxEQ
			// 
			this.checkBoxEQ.AutoSize = true;
			this.checkBoxEQ.Location = new System.Drawing.Point(92, 248);
			this.checkBoxEQ.Name = "checkBoxEQ";
			this.checkBoxEQ.Size = new System.Drawing.Size(41, 17);
			this.checkBoxEQ.TabIndex = 45;
			this.checkBoxEQ.Text = "EQ";
			this.checkBoxEQ.UseVisualStyleBackColor = true;
			// 
			// checkBoxPol
			// 
			this.checkBoxPol.AutoSize = true;
			this.checkBoxPol.Location = new System.Drawing.Point(92, 168);
			this.checkBoxPol.Name = "checkBoxPol";
			this.checkBoxPol.Size = new System.Drawing.Size(60, 17);
			this.checkBoxPol.TabIndex = 44;
			this.checkBoxPol.Text = "Polarity";
			this.checkBoxPol.UseVisualStyleBackColor = true;
			// 
			// checkBoxGain
			// 
			this.checkBoxGain.AutoSize = true;
			this.checkBoxGain.Location = new System.Drawing.Point(92, 188);
			this.checkBoxGain.Name = "checkBoxGain";
			this.checkBoxGain.Size = new System.Drawing.Size(48, 17);
			this.checkBoxGain.TabIndex = 43;
			this.checkBoxGain.Text = "Gain";
			this.checkBoxGain.UseVisualStyleBackColor = true;
			// 
			// checkBoxMute
			// 
			this.checkBoxMute.AutoSize = true;
			this.checkBoxMute.Location = new System.Drawing.Point(92, 148);
			this.checkBoxMute.Name = "checkBoxMute";
			this.checkBoxMute.Size = new System.Drawing.Size(50, 17);
			this.checkBoxMute.TabIndex = 42;
			this.checkBoxMute.Text = "Mute";
			this.checkBoxMute.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(20, 148);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(53, 13);
			this.label1.TabIndex = 41;
			this.label1.Text = "Module(s)";
			// 
			// checkBoxMicGain
			// 
			this.checkBoxMicGain.AutoSize = true;
			this.checkBoxMicGain.Location = new System.Drawing.Point(92, 208);
			this.checkBoxMicGain.Name = "checkBoxMicGain";
			this.checkBoxMicGain.Size = new System.Drawing.Size(68, 17);
			this.checkBoxMicGain.TabIndex = 54;
			this.checkBoxMicGain.Text = "Mic Gain";
			this.checkBoxMicGain.UseVisualStyleBackColor = true;
			// 
			// DlgSetupCopy
			// 
			this.AcceptButton = this.buttonCopy;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(363, 452);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.buttonCopy);
			this.Controls.Add(this.groupBoxDetails);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgSetupCopy";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Copy Setup";
			this.Load += new System.EventHandler(this.OnLoad);
			this.groupBoxDetails.ResumeLayout(false);
			this.groupBoxDetails.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
		#region Constructor

		public DlgSetupCopy(Doc _doc, Sys _sys, WndFrame _parent)
		{
			doc		= _doc;
			sys		= _sys;
			parent	= _parent;

			InitializeComponent();
		}

		#endregion
		#region Private Methods
        
		/// <summary>
		/// Update Channel from Device
		/// </summary>
		void UpdateCh()
		{
			int		n,nCh;
			// Selections are saved before the lists are cleared, so the same channel position can
			// be restored after the rebuild.
			int		idxSrcCh	= comboBoxSrcCh.SelectedIndex;
			int		idxTrgCh	= comboBoxTrgCh.SelectedIndex;

			comboBoxSrcCh.Items.Clear();
			comboBoxTrgCh.Items.Clear();

			// Source
			if(comboBoxSrcDev.SelectedIndex>=0)
			{
				// Index 0 of comboBoxIO is In, so input counts are used; any other index,
				// including -1 before the IO list is filled, reads output counts.
				if(comboBoxIO.SelectedIndex==0)
				{
					nCh = doc.nDevChInCount[comboBoxSrcDev.SelectedIndex];
				}
				else
				{
					nCh = doc.nDevChOutCount[comboBoxSrcDev.SelectedIndex];
				}
				for(n=0;n<nCh;n++)
				{
					// Items are channel numbers starting at 1, so an item's index equals the
					// zero-based channel that OnCopy passes on.
					comboBoxSrcCh.Items.Add(n+1);
				}

				// UPDATE
				if(idxSrcCh>=0 && idxSrcCh<comboBoxSrcCh.Items.Count)
				{
					comboBoxSrcCh.SelectedIndex = idxSrcCh;
				}
				else if(comboBoxSrcCh.Items.Count>0)
				{
					// If the old channel no longer exists on the new device, the first channel is
					// chosen; a device with no channels keeps an empty list.
					comboBoxSrcCh.SelectedIndex = 0;
				}
			}

			// Target
			if(comboBoxTrgDev.SelectedIndex>=0)
			{
				if(comboBoxIO.SelectedIndex==0)
				{
					nCh = doc.nDevChInCount[comboBoxTrgDev.SelectedIndex];
				}
				else
				{
					nCh = doc.nDevChOutCount[comboBoxTrgDev.SelectedIndex];
				}
				for(n=0;n<nCh;n++)
				{
					comboBoxTrgCh.Items.Add(n+1);
				}

				// UPDATE
				if(idxTrgCh>=0 && idxTrgCh<comboBoxTrgCh.Items.Count)
				{
					comboBoxTrgCh.SelectedIndex = idxTrgCh;
				}
				else if(comboBoxTrgCh.Items.Count>0)
				{
					comboBoxTrgCh.SelectedIndex = 0;
				}
			}
		}
        
		/// <summary>
		/// On Load Form
		/// </summary>
		private void OnLoad(object sender, EventArgs e)
		{
			int		n;

			// Add Device
			for(n=0;n<Sys.nDevMax;n++)
			{
				comboBoxSrcDev.Items.Add(sys.NumToStr(n+1));
				comboBoxTrgDev.Items.Add(sys.NumToStr(n+1));
			}
			// Setting these indexes raises the device change handlers, which call UpdateCh while
			// comboBoxIO is still empty. Selecting In below raises OnIOChanged, and the explicit
			// call afterwards rebuilds once more with the final state.
			comboBoxSrcDev.SelectedIndex = 0;
			comboBoxTrgDev.SelectedIndex = 0;

			// Add IO
			comboBoxIO.Items.Add("In");
			comboBoxIO.Items.Add("Out");
			comboBoxIO.SelectedIndex = 0;
		    
			// Update Channel
			UpdateCh();
		}
        
		/// <summary>
		/// On Source Device Changed
		/// </summary>
		private void OnSrcDevChanged(object sender, EventArgs e)
		{
			// Update Channel
			UpdateCh();
		}
        
		/// <summary>
		/// On Target Device Changed
		/// </summary>
		private void OnTrgDevChanged(object sender, EventArgs e)
		{
			// Update Channel
			UpdateCh();
		}
        
		/// <summary>
		/// On Copy Button Clicked
		/// </summary>
		private void OnCopy(object sender, EventArgs e)
		{
			int		nModule,nParam;
			bool	bOn;
			string	strModule	= "";

			int		idxSrcDev	= comboBoxSrcDev.SelectedIndex;
			int		idxTrgDev	= comboBoxTrgDev.SelectedIndex;
			int		idxSrcCh	= comboBoxSrcCh.SelectedIndex;
			int		idxTrgCh	= comboBoxTrgCh.SelectedIndex;
			int		idxIO		= comboBoxIO.SelectedIndex;
			
			for(nModule=0;nModule<doc.nModCount;nModule++)
			{
				// bOn starts false for each module, and any matching ticked box sets it; the boxes
				// are not exclusive, so several can select the same module.
				bOn = false;
				strModule = doc.mod[nModule].GetParamStr("Str_Module");
			    
				// Check
				if(checkBoxMute.Checked)
				{
					if(strModule=="MUT0")
					{
						bOn = true;
					}
				}
				if(checkBoxPol.Checked)
				{
					if(strModule=="POL0")
					{
						bOn = true;
					}
				}
				if(checkBoxGain.Checked)
				{
					if(strModule=="LVL0")
					{
						bOn = true;
					}
				}
				if(checkBoxMicGain.Checked)
				{
					if(strModule=="MIC0")
					{
						bOn = true;
					}
				}
				if(checkBoxDelay.Checked)
				{
					// Delay is matched by its three-letter prefix alone, so every module whose
					// string starts with DLY is copied.
					if(sys.SubString(strModule,0,3)=="DLY")
					{
						bOn = true;
					}
				}
				if(checkBoxEQ.Checked)
				{
					// EQ and GEQ share the EQ prefix and are told apart by the character at
					// position 3: 0 selects the EQ box and 1 the GEQ box.
					if(sys.SubString(strModule,0,2)=="EQ" && sys.SubString(strModule,3,1)=="0")
					{
						bOn = true;
					}
				}
				if(checkBoxGEQ.Checked)
				{
					if(sys.SubString(strModule,0,2)=="EQ" && sys.SubString(strModule,3,1)=="1")
					{
						bOn = true;
					}
				}
                
				if(checkBoxXOver.Checked)
				{									 
					if(sys.SubString(strModule,0,2)=="XR")
					{
						bOn = true;
					}
				}
				if(checkBoxComp.Checked)
				{
					if(sys.SubString(strModule,0,2)=="CM")
					{
						bOn = true;
					}
				}
				if(checkBoxLimit.Checked)
				{
					if(sys.SubString(strModule,0,2)=="LM")
					{
						bOn = true;
					}
				}
				if(checkBoxMix.Checked)
				{
					if(strModule=="MIX0")
					{
						bOn = true;
					}
				}
				// Select All copies every module regardless of the other boxes.
				if(checkBoxAll.Checked)
				{
					bOn = true;
				}
                
				// MODULE ON
				if(bOn)
				{
					string	strDatTitle = datInfo.GetTitleFromMod(strModule);

					// ALL
					if(strDatTitle!="Int_MTR0")
					{
						// The parameter count comes from the source channel, and each value is
						// written to the same parameter index on the target device and channel, on
						// the same IO side.
						for(nParam=0;nParam<doc.DatGetCount(strDatTitle,idxSrcDev,idxIO,idxSrcCh);nParam++)
						{
							doc.DatSet(strDatTitle,idxTrgDev,idxIO,idxTrgCh,nParam,doc.DatGet(strDatTitle,idxSrcDev,idxIO,idxSrcCh,nParam),true,false);
						}
					}
				}
			}
			// The refresh runs once after all modules are copied rather than once per parameter.
			parent.WndDatUpdateAll();
		}
        
		/// <summary>
		/// On IO Changed
		/// </summary>
		private void OnIOChanged(object sender, EventArgs e)
		{
			UpdateCh();
		}

		#endregion
        
	}

}
