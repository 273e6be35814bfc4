/*
 * A splash form without a control box that shows the application name, version and company
 * centred. It starts counting when it loads and closes itself after the requested number of
 * seconds.
 */
#pragma warning disable
using System;
using System.Windows.Forms;
using System.Drawing;

namespace XConsole
{
	//****************************************** DlgWelcome(Welcome Splash)
	public class DlgWelcome : Form
	{
		private System.ComponentModel.IContainer components = null;
		private Timer timer;
		private Label labelApp;
		private WndFrame parent = null;
		/// <summary>
		/// Ticks seen since load. With nSec 3 the form closes on tick 30; with nSec 0 or less it
		/// closes on the first tick.
		/// </summary>
		private int nTimer = 0;
		private int nSec = 0;

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.timer = new System.Windows.Forms.Timer(this.components);
			this.labelApp = new System.Windows.Forms.Label();
			this.SuspendLayout();
			this.timer.Tick += new System.EventHandler(this.OnTimer);
			this.labelApp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelApp.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			this.labelApp.Name = "labelApp";
			this.labelApp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ClientSize = new System.Drawing.Size(360, 140);
			this.Controls.Add(this.labelApp);
			this.ControlBox = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "DlgWelcome";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);
		}

		public DlgWelcome(WndFrame _parent, int _nSec)
		{
			parent = _parent;
			nSec = _nSec;
			InitializeComponent();
			labelApp.Text = Sys.strApp + "\nVersion " + Sys.strAppVersion + "\n" + Sys.strCompany;
		}

		private void OnLoad(object sender, EventArgs e)
		{
			timer.Start();
		}

		private void OnTimer(object sender, EventArgs e)
		{
			// 100 ms ticks: closes after nSec seconds.
			if(++nTimer >= nSec * 10)
			{
				timer.Stop();
				Close();
			}
		}
	}
}
