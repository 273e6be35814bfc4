/*
 * An invisible form (opacity zero, no control box, not in the taskbar) closes itself after the
 * number of seconds passed to the constructor. Loading the form starts its timer, and each tick
 * counts toward that limit.
 */
#pragma warning disable
#region Using

using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

#endregion

namespace XConsole
{
    public class DlgDelay : Form
    {
        #region Variables

		private Timer timer;
		private WndFrame parent		= null;
		private int		nTimer		= 0;
	    private int     nSec        = 0;

		#endregion

		#region Private

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgDelay));
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			this.timer.Tick += new System.EventHandler(this.OnTimer);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(77, 26);
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgDelay";
			this.Opacity = 0D;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);
		}
		#endregion

		#region Constructor

		public DlgDelay(WndFrame _parent, int _nSec)
		{
			parent	= _parent;
            nSec    = _nSec;

			InitializeComponent();
		}

		#endregion

		#region Private

		/// <summary>
		/// On Load
		/// </summary>
		private void OnLoad(object sender, EventArgs e)
		{
			timer.Start();
		}

		/// <summary>
		/// Timer
		/// </summary>
		private void OnTimer(object sender, EventArgs e)
		{
			// The timer keeps the Windows Forms default interval of 100 ms, so nSec*10 ticks is
			// about nSec seconds. For nSec = 3 the 30th tick closes the form, and nSec = 0 closes
			// it on the first tick.
			if(++nTimer>=nSec*10)
			{
				timer.Stop();

				// Close
				Close();
			}
		}

		#endregion
	}
}
