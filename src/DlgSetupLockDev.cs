/*
 * Shows a dialog of checkboxes, one per device menu area, for choosing which areas are locked on
 * the connected devices. On load, the boxes take their state from row 0 of the document's lock
 * table. On OK, each device index up to the configured count gets a fresh batch of lock commands
 * built from the boxes, and the table is rewritten to match. SendFlag maps a lock key to its
 * checkbox, and OnOK runs the clear, add and send sequence through the parent frame.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace XConsole
{
public class DlgSetupLockDev : System.Windows.Forms.Form
    {
        Sys sys;
        /// <summary>
        /// Holds nDevLock, the device-by-key table of 0/1 lock values read on load and rewritten on
        /// OK, and config, which gives the device count.
        /// </summary>
        Doc doc;
        /// <summary>
        /// Queues and sends the lock commands; OnOK calls its SendClear, SendAdd and Send in that
        /// order for each device.
        /// </summary>
        WndFrame parent;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBoxDetails;
        private System.Windows.Forms.CheckBox checkBoxOutName;
        private System.Windows.Forms.CheckBox checkBoxOutLimit;
        private System.Windows.Forms.CheckBox checkBoxInXOver;
        private System.Windows.Forms.CheckBox checkBoxOutXOver;
        private System.Windows.Forms.CheckBox checkBoxOutEQ;
        private System.Windows.Forms.CheckBox checkBoxOutSignal;
        private System.Windows.Forms.CheckBox checkBoxInName;
        private System.Windows.Forms.CheckBox checkBoxInComp;
        private System.Windows.Forms.CheckBox checkBoxInEQ;
        private System.Windows.Forms.CheckBox checkBoxInSignal;
        private System.Windows.Forms.CheckBox checkBoxMute;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.CheckBox checkBoxSystem;
        private System.Windows.Forms.CheckBox checkBoxOutMix;
        private System.Windows.Forms.CheckBox checkBoxInGEQ;
        private System.Windows.Forms.CheckBox checkBoxInMic;
        private System.Windows.Forms.CheckBox checkBoxPresetRecall;
        private System.Windows.Forms.CheckBox checkBoxPresetStore;

        public DlgSetupLockDev(Doc _doc, Sys _sys, WndFrame _parent)
        {
			doc = _doc;
			sys = _sys;
            
            parent = _parent;
            
            InitializeComponent();
        }

        /// <summary>
        /// Returns true when nLockKey matches one of the keys tested below and that key's checkbox
        /// is checked; any other key gives false. The result comes only from the checkboxes, so
        /// OnOK sends the same lock set to every device. For example, with only In-EQ checked,
        /// Sys.nLockDevInEQ gives true and Sys.nLockDevOutEQ gives false.
        /// </summary>
        private bool SendFlag(int nDev, int nLockKey)
        {
            if (nLockKey == Sys.nLockDevInMic && checkBoxInMic.Checked)
            {
                return true;
            }

            if (nLockKey == Sys.nLockDevInSignal && checkBoxInSignal.Checked)
            {
                return true;
            }

            if (nLockKey == Sys.nLockDevInEQ && checkBoxInEQ.Checked)
            {
                return true;
            }

            if (nLockKey == Sys.nLockDevInGEQ && checkBoxInGEQ.Checked)
            {
                return true;
            }

            if (nLockKey == Sys.nLockDevInXOver && checkBoxInXOver.Checked)
            {
                return true;
            }

            if (nLockKey == Sys.nLockDevInComp && checkBoxInComp.Checked)
            {
                return true;
            }

            if (nLockKey == Sys.nLockDevInName && checkBoxInName.Checked)
            {
                return true;
            }

            if (nLockKey == Sys.nLockDevOutSignal && checkBoxOutSignal.Checked)
            {
                return true;
            }

            if (nLockKey == Sys.nLockDevOutEQ && checkBoxOutEQ.Checked)
            {
                return true;
            }

            if (nLockKey == Sys.nLockDevOutXOver && checkBoxOutXOver.Checked)
            {
                return true;
            }

            if (nLockKey == Sys.nLockDevOutFIR && checkBoxOutXOver.Checked)
            {
                return true;
            }

            if (nLockKey == Sys.nLockDevOutLimit && checkBoxOutLimit.Checked)
            {
                return true;
            }

            if (nLockKey == Sys.nLockDevOutMix && checkBoxOutMix.Checked)
            {
                return true;
            }

            if (nLockKey == Sys.nLockDevOutName && checkBoxOutName.Checked)
            {
                return true;
            }

            if (nLockKey == Sys.nLockDevPresetRecall && checkBoxPresetRecall.Checked)
            {
                return true;
            }

            if (nLockKey == Sys.nLockDevPresetStore && checkBoxPresetStore.Checked)
            {
                return true;
            }

            if (nLockKey == Sys.nLockDevSystem && checkBoxSystem.Checked)
            {
                return true;
            }

            if (nLockKey == Sys.nLockDevMute && checkBoxMute.Checked)
            {
                return true;
            }

            return false;
        }

		/// <summary>
		/// Reads only row 0 of the table. A nonzero entry checks its box, and nothing here unchecks
		/// a box, so an entry of 0 leaves the box unchecked as the designer creates it.
		/// </summary>
		private void OnLoad(object sender, System.EventArgs e)
		{
			if (doc.nDevLock[0,Sys.nLockDevInMic] != 0)
            {
                checkBoxInMic.Checked = true;
            }

            if (doc.nDevLock[0,Sys.nLockDevInSignal] != 0)
            {
                checkBoxInSignal.Checked = true;
            }

            if (doc.nDevLock[0,Sys.nLockDevInEQ] != 0)
            {
                checkBoxInEQ.Checked = true;
            }

            if (doc.nDevLock[0,Sys.nLockDevInGEQ] != 0)
            {
                checkBoxInGEQ.Checked = true;
            }

            if (doc.nDevLock[0,Sys.nLockDevInXOver] != 0)
            {
                checkBoxInXOver.Checked = true;
            }

            if (doc.nDevLock[0,Sys.nLockDevInComp] != 0)
            {
                checkBoxInComp.Checked = true;
            }

            if (doc.nDevLock[0,Sys.nLockDevInName] != 0)
            {
                checkBoxInName.Checked = true;
            }

            if (doc.nDevLock[0,Sys.nLockDevOutSignal] != 0)
            {
                checkBoxOutSignal.Checked = true;
            }

            if (doc.nDevLock[0,Sys.nLockDevOutEQ] != 0)
            {
                checkBoxOutEQ.Checked = true;
            }

            if (doc.nDevLock[0,Sys.nLockDevOutXOver] != 0)
            {
                checkBoxOutXOver.Checked = true;
            }

            if (doc.nDevLock[0,Sys.nLockDevOutLimit] != 0)
            {
                checkBoxOutLimit.Checked = true;
            }

            if (doc.nDevLock[0,Sys.nLockDevOutMix] != 0)
            {
                checkBoxOutMix.Checked = true;
            }

            if (doc.nDevLock[0,Sys.nLockDevOutName] != 0)
            {
                checkBoxOutName.Checked = true;
            }

            if (doc.nDevLock[0,Sys.nLockDevPresetRecall] != 0)
            {
                checkBoxPresetRecall.Checked = true;
            }

            if (doc.nDevLock[0,Sys.nLockDevPresetStore] != 0)
            {
                checkBoxPresetStore.Checked = true;
            }

            if (doc.nDevLock[0,Sys.nLockDevSystem] != 0)
            {
                checkBoxSystem.Checked = true;
            }

            if (doc.nDevLock[0,Sys.nLockDevMute] != 0)
            {
                checkBoxMute.Checked = true;
            }
		}

		/// <summary>
		/// Runs before the dialog closes with DialogResult.OK. For each device index from 0 to
		/// Int_DevMax minus one, it adds one %LK0 command per lock key from 0 to Sys.nLockDevMax
		/// minus one, carrying 1 for locked or 0 for unlocked, and then sends the batch. For
		/// example, 2 devices and 18 keys give two sends of 18 commands each. Because both states
		/// are written, a key unchecked since the last save is unlocked on the device and zeroed in
		/// the table.
		/// </summary>
		private void OnOK(object sender, System.EventArgs e)
		{
			for(int i=0;i<doc.config.GetParamInt("Int_DevMax");i++)
			{
                // Clearing first keeps the previous device's commands out of this batch.
                parent.SendClear();

                for (int j = 0; j < Sys.nLockDevMax; j++)
                {
                    if (SendFlag(i, j))
                    {
                        parent.SendAdd("%LK0", -1, -1, j, -1, 1);
                        doc.nDevLock[i, j] = 1;
                    }
                    else
                    {
                        parent.SendAdd("%LK0", -1, -1, j, -1, 0);
                        doc.nDevLock[i, j] = 0;
                    }
                }

                // Called only after every key is added, so one send carries the whole lock set for
                // device i.
                parent.Send(i, true);          
			}
		}

		/// <summary>
		/// Disposes the designer container only when disposing is true, then lets the base form
		/// release its controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Only the OK button gets a Click handler, and Load is wired to OnLoad. Cancel therefore
		/// closes the dialog without sending anything or changing the lock table.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSetupLockDev));
            this.groupBoxDetails = new System.Windows.Forms.GroupBox();
            this.checkBoxPresetRecall = new System.Windows.Forms.CheckBox();
            this.checkBoxPresetStore = new System.Windows.Forms.CheckBox();
            this.checkBoxInMic = new System.Windows.Forms.CheckBox();
            this.checkBoxSystem = new System.Windows.Forms.CheckBox();
            this.checkBoxOutMix = new System.Windows.Forms.CheckBox();
            this.checkBoxInGEQ = new System.Windows.Forms.CheckBox();
            this.checkBoxOutName = new System.Windows.Forms.CheckBox();
            this.checkBoxOutLimit = new System.Windows.Forms.CheckBox();
            this.checkBoxInXOver = new System.Windows.Forms.CheckBox();
            this.checkBoxOutXOver = new System.Windows.Forms.CheckBox();
            this.checkBoxOutEQ = new System.Windows.Forms.CheckBox();
            this.checkBoxOutSignal = new System.Windows.Forms.CheckBox();
            this.checkBoxInName = new System.Windows.Forms.CheckBox();
            this.checkBoxInComp = new System.Windows.Forms.CheckBox();
            this.checkBoxInEQ = new System.Windows.Forms.CheckBox();
            this.checkBoxInSignal = new System.Windows.Forms.CheckBox();
            this.checkBoxMute = new System.Windows.Forms.CheckBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.groupBoxDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxDetails
            // 
            this.groupBoxDetails.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxDetails.Controls.Add(this.checkBoxPresetRecall);
            this.groupBoxDetails.Controls.Add(this.checkBoxPresetStore);
            this.groupBoxDetails.Controls.Add(this.checkBoxInMic);
            this.groupBoxDetails.Controls.Add(this.checkBoxSystem);
            this.groupBoxDetails.Controls.Add(this.checkBoxOutMix);
            this.groupBoxDetails.Controls.Add(this.checkBoxInGEQ);
            this.groupBoxDetails.Controls.Add(this.checkBoxOutName);
            this.groupBoxDetails.Controls.Add(this.checkBoxOutLimit);
            this.groupBoxDetails.Controls.Add(this.checkBoxInXOver);
            this.groupBoxDetails.Controls.Add(this.checkBoxOutXOver);
            this.groupBoxDetails.Controls.Add(this.checkBoxOutEQ);
            this.groupBoxDetails.Controls.Add(this.checkBoxOutSignal);
            this.groupBoxDetails.Controls.Add(this.checkBoxInName);
            this.groupBoxDetails.Controls.Add(this.checkBoxInComp);
            this.groupBoxDetails.Controls.Add(this.checkBoxInEQ);
            this.groupBoxDetails.Controls.Add(this.checkBoxInSignal);
            this.groupBoxDetails.Controls.Add(this.checkBoxMute);
            this.groupBoxDetails.Location = new System.Drawing.Point(8, 8);
            this.groupBoxDetails.Name = "groupBoxDetails";
            this.groupBoxDetails.Size = new System.Drawing.Size(440, 188);
            this.groupBoxDetails.TabIndex = 2;
            this.groupBoxDetails.TabStop = false;
            this.groupBoxDetails.Text = "Device Menu to be locked";
            // 
            // checkBoxPresetRecall
            // 
            this.checkBoxPresetRecall.AutoSize = true;
            this.checkBoxPresetRecall.Location = new System.Drawing.Point(308, 36);
            this.checkBoxPresetRecall.Name = "checkBoxPresetRecall";
            this.checkBoxPresetRecall.Size = new System.Drawing.Size(89, 17);
            this.checkBoxPresetRecall.TabIndex = 16;
            this.checkBoxPresetRecall.Text = "Preset Recall";
            this.checkBoxPresetRecall.UseVisualStyleBackColor = true;
            // 
            // checkBoxPresetStore
            // 
            this.checkBoxPresetStore.AutoSize = true;
            this.checkBoxPresetStore.Location = new System.Drawing.Point(308, 56);
            this.checkBoxPresetStore.Name = "checkBoxPresetStore";
            this.checkBoxPresetStore.Size = new System.Drawing.Size(84, 17);
            this.checkBoxPresetStore.TabIndex = 17;
            this.checkBoxPresetStore.Text = "Preset Store";
            this.checkBoxPresetStore.UseVisualStyleBackColor = true;
            // 
            // checkBoxInMic
            // 
            this.checkBoxInMic.AutoSize = true;
            this.checkBoxInMic.Location = new System.Drawing.Point(52, 36);
            this.checkBoxInMic.Name = "checkBoxInMic";
            this.checkBoxInMic.Size = new System.Drawing.Size(55, 17);
            this.checkBoxInMic.TabIndex = 0;
            this.checkBoxInMic.Text = "In-Mic";
            this.checkBoxInMic.UseVisualStyleBackColor = true;
            // 
            // checkBoxSystem
            // 
            this.checkBoxSystem.AutoSize = true;
            this.checkBoxSystem.Location = new System.Drawing.Point(308, 76);
            this.checkBoxSystem.Name = "checkBoxSystem";
            this.checkBoxSystem.Size = new System.Drawing.Size(60, 17);
            this.checkBoxSystem.TabIndex = 14;
            this.checkBoxSystem.Text = "System";
            this.checkBoxSystem.UseVisualStyleBackColor = true;
            // 
            // checkBoxOutMix
            // 
            this.checkBoxOutMix.AutoSize = true;
            this.checkBoxOutMix.Location = new System.Drawing.Point(176, 116);
            this.checkBoxOutMix.Name = "checkBoxOutMix";
            this.checkBoxOutMix.Size = new System.Drawing.Size(62, 17);
            this.checkBoxOutMix.TabIndex = 12;
            this.checkBoxOutMix.Text = "Out-Mix";
            this.checkBoxOutMix.UseVisualStyleBackColor = true;
            // 
            // checkBoxInGEQ
            // 
            this.checkBoxInGEQ.AutoSize = true;
            this.checkBoxInGEQ.Location = new System.Drawing.Point(52, 96);
            this.checkBoxInGEQ.Name = "checkBoxInGEQ";
            this.checkBoxInGEQ.Size = new System.Drawing.Size(61, 17);
            this.checkBoxInGEQ.TabIndex = 3;
            this.checkBoxInGEQ.Text = "In-GEQ";
            this.checkBoxInGEQ.UseVisualStyleBackColor = true;
            // 
            // checkBoxOutName
            // 
            this.checkBoxOutName.AutoSize = true;
            this.checkBoxOutName.Location = new System.Drawing.Point(176, 136);
            this.checkBoxOutName.Name = "checkBoxOutName";
            this.checkBoxOutName.Size = new System.Drawing.Size(74, 17);
            this.checkBoxOutName.TabIndex = 13;
            this.checkBoxOutName.Text = "Out-Name";
            this.checkBoxOutName.UseVisualStyleBackColor = true;
            // 
            // checkBoxOutLimit
            // 
            this.checkBoxOutLimit.AutoSize = true;
            this.checkBoxOutLimit.Location = new System.Drawing.Point(176, 96);
            this.checkBoxOutLimit.Name = "checkBoxOutLimit";
            this.checkBoxOutLimit.Size = new System.Drawing.Size(67, 17);
            this.checkBoxOutLimit.TabIndex = 11;
            this.checkBoxOutLimit.Text = "Out-Limit";
            this.checkBoxOutLimit.UseVisualStyleBackColor = true;
            // 
            // checkBoxInXOver
            // 
            this.checkBoxInXOver.AutoSize = true;
            this.checkBoxInXOver.Location = new System.Drawing.Point(52, 116);
            this.checkBoxInXOver.Name = "checkBoxInXOver";
            this.checkBoxInXOver.Size = new System.Drawing.Size(68, 17);
            this.checkBoxInXOver.TabIndex = 4;
            this.checkBoxInXOver.Text = "In-XOver";
            this.checkBoxInXOver.UseVisualStyleBackColor = true;
            // 
            // checkBoxOutXOver
            // 
            this.checkBoxOutXOver.AutoSize = true;
            this.checkBoxOutXOver.Location = new System.Drawing.Point(176, 76);
            this.checkBoxOutXOver.Name = "checkBoxOutXOver";
            this.checkBoxOutXOver.Size = new System.Drawing.Size(76, 17);
            this.checkBoxOutXOver.TabIndex = 9;
            this.checkBoxOutXOver.Text = "Out-XOver";
            this.checkBoxOutXOver.UseVisualStyleBackColor = true;
            // 
            // checkBoxOutEQ
            // 
            this.checkBoxOutEQ.AutoSize = true;
            this.checkBoxOutEQ.Location = new System.Drawing.Point(176, 56);
            this.checkBoxOutEQ.Name = "checkBoxOutEQ";
            this.checkBoxOutEQ.Size = new System.Drawing.Size(61, 17);
            this.checkBoxOutEQ.TabIndex = 8;
            this.checkBoxOutEQ.Text = "Out-EQ";
            this.checkBoxOutEQ.UseVisualStyleBackColor = true;
            // 
            // checkBoxOutSignal
            // 
            this.checkBoxOutSignal.AutoSize = true;
            this.checkBoxOutSignal.Location = new System.Drawing.Point(176, 36);
            this.checkBoxOutSignal.Name = "checkBoxOutSignal";
            this.checkBoxOutSignal.Size = new System.Drawing.Size(75, 17);
            this.checkBoxOutSignal.TabIndex = 7;
            this.checkBoxOutSignal.Text = "Out-Signal";
            this.checkBoxOutSignal.UseVisualStyleBackColor = true;
            // 
            // checkBoxInName
            // 
            this.checkBoxInName.AutoSize = true;
            this.checkBoxInName.Location = new System.Drawing.Point(52, 156);
            this.checkBoxInName.Name = "checkBoxInName";
            this.checkBoxInName.Size = new System.Drawing.Size(66, 17);
            this.checkBoxInName.TabIndex = 6;
            this.checkBoxInName.Text = "In-Name";
            this.checkBoxInName.UseVisualStyleBackColor = true;
            // 
            // checkBoxInComp
            // 
            this.checkBoxInComp.AutoSize = true;
            this.checkBoxInComp.Location = new System.Drawing.Point(52, 136);
            this.checkBoxInComp.Name = "checkBoxInComp";
            this.checkBoxInComp.Size = new System.Drawing.Size(65, 17);
            this.checkBoxInComp.TabIndex = 5;
            this.checkBoxInComp.Text = "In-Comp";
            this.checkBoxInComp.UseVisualStyleBackColor = true;
            // 
            // checkBoxInEQ
            // 
            this.checkBoxInEQ.AutoSize = true;
            this.checkBoxInEQ.Location = new System.Drawing.Point(52, 76);
            this.checkBoxInEQ.Name = "checkBoxInEQ";
            this.checkBoxInEQ.Size = new System.Drawing.Size(53, 17);
            this.checkBoxInEQ.TabIndex = 2;
            this.checkBoxInEQ.Text = "In-EQ";
            this.checkBoxInEQ.UseVisualStyleBackColor = true;
            // 
            // checkBoxInSignal
            // 
            this.checkBoxInSignal.AutoSize = true;
            this.checkBoxInSignal.Location = new System.Drawing.Point(52, 56);
            this.checkBoxInSignal.Name = "checkBoxInSignal";
            this.checkBoxInSignal.Size = new System.Drawing.Size(67, 17);
            this.checkBoxInSignal.TabIndex = 1;
            this.checkBoxInSignal.Text = "In-Signal";
            this.checkBoxInSignal.UseVisualStyleBackColor = true;
            // 
            // checkBoxMute
            // 
            this.checkBoxMute.AutoSize = true;
            this.checkBoxMute.Location = new System.Drawing.Point(308, 96);
            this.checkBoxMute.Name = "checkBoxMute";
            this.checkBoxMute.Size = new System.Drawing.Size(50, 17);
            this.checkBoxMute.TabIndex = 15;
            this.checkBoxMute.Text = "Mute";
            this.checkBoxMute.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = System.Drawing.SystemColors.Control;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(240, 216);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(100, 30);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOK.Location = new System.Drawing.Point(116, 216);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(100, 30);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.OnOK);
            // 
            // DlgSetupLockDev
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(457, 257);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxDetails);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgSetupLockDev";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Device Lock";
            this.Load += new System.EventHandler(this.OnLoad);
            this.groupBoxDetails.ResumeLayout(false);
            this.groupBoxDetails.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
