/*
 * Runs the main MDI window of the console: it loads configuration, module, per-device data and CAD
 * window layouts at startup, creates one user window per layout and one port per device, then asks
 * whether to connect. Menu handlers open setup dialogs, switch between operation and CAD design
 * mode, and save or open files through doc. Outgoing device commands are queued in six parallel
 * lists through SendClear and SendAdd. The main Send overload then turns the queue into one
 * framed, checksummed byte packet for a device's Port. MenuUpdate recomputes menu visibility and
 * the title from doc.bPortConnect and doc.nSecurityLevel, and WndDatUpdateAll calls it after each
 * window refresh.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Drawing;
using System.Drawing.Text;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;
using System.Drawing.Printing;

namespace XConsole
{
	/// <summary>
	/// Also acts as the entry point, the owner of the shared doc and sys objects, and the single
	/// path through which user windows and dialogs send data to devices.
	/// </summary>
	public class WndFrame : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.HelpProvider helpProvider;
		private System.Drawing.Printing.PrintDocument printDoc;
		private System.Windows.Forms.MenuItem menuCADWndShowAll;
		private System.Windows.Forms.MenuItem menuMode;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuModeCAD;
		private System.Windows.Forms.MenuItem menuModeOperation;
		private System.Windows.Forms.MenuItem menuCAD;
		private System.Windows.Forms.MenuItem menuCADFileNew;
		private System.Windows.Forms.MenuItem menuCADFileOpen;
		private System.Windows.Forms.MenuItem menuCADFileSave;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuCADWndCloseAll;
		private System.Windows.Forms.MenuItem menuCADWndNew;
		private System.Windows.Forms.MenuItem menuSetup;
		private System.Windows.Forms.MenuItem menuStartLogOn;
		private System.Windows.Forms.MenuItem menuSetupConnect;
		private System.Windows.Forms.MenuItem menuSetupLink;
		private System.Windows.Forms.MenuItem menuHelpAbout;
		private System.Windows.Forms.MenuItem menuSetupSecurity;
		private System.Windows.Forms.MenuItem menuHelp;
		private System.Windows.Forms.MenuItem menuStart;
		private System.Windows.Forms.MenuItem menuSetupCopy;
		private System.Windows.Forms.MenuItem menuSetupDelay;
		private System.Windows.Forms.MenuItem menuSetupDevice;
		private System.Windows.Forms.MenuItem menuUpgrade;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuHelpHelp;
		private System.Windows.Forms.MenuItem menuSetupFactory;
		private System.Windows.Forms.MenuItem menuXPanel;
		private System.Windows.Forms.MenuItem menuXPanelSetup;
		private System.Windows.Forms.MenuItem menuSetupLockDev;
		private System.Windows.Forms.MenuItem menuSetupOEM;
		private System.Windows.Forms.MenuItem menuSecurity;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuCADWndPaste;

		/// <summary>
		/// Helper object shared by reference with doc, every user window, the device list and every
		/// port.
		/// </summary>
		Sys sys = new Sys();

		/// <summary>
		/// Shared state for all windows: configuration, module definitions, per-device data, CAD
		/// window and control entries, connection flag and security level.
		/// </summary>
		public Doc doc;
		public WndDevList wndDevList;

		DatInfo datInfo = new DatInfo();	
		CtlInfo ctlInfo = new CtlInfo();
		/// <summary>
		/// Indexed by window index in step with doc.wnd. Only the first doc.nWndCount slots are
		/// used, and a slot whose form was closed is recreated on demand by WndShow.
		/// </summary>
		public WndUsr[] wndUsr = new WndUsr[Sys.nWndMax];
		/// <summary>
		/// One port per device, filled in OnLoad. Methods that touch port[nDev] must not run before
		/// OnLoad has run.
		/// </summary>
		public Port[] port = new Port[Sys.nDevMax];

		/// <summary>
		/// The constructor sets every entry to true. FirmwareVersionCheck refuses to open a device
		/// window for an entry that is false.
		/// </summary>
		public bool[] bVersionOK = new bool[Sys.nDevMax];

		/// <summary>
		/// Pending command queue. Entries line up by position, except that SendAdd skips empty
		/// commands, so strPortCmd can be shorter than the others. The main Send overload consumes
		/// each list from the front independently, so the lists need not have equal lengths.
		/// </summary>
		System.Collections.ArrayList strPortCmd	= new System.Collections.ArrayList();
		System.Collections.ArrayList nPortIO			= new System.Collections.ArrayList();
		System.Collections.ArrayList nPortCh			= new System.Collections.ArrayList();
		System.Collections.ArrayList nPortAux			= new System.Collections.ArrayList();
		System.Collections.ArrayList nPortCol			= new System.Collections.ArrayList();
		System.Collections.ArrayList nPortDat			= new System.Collections.ArrayList();


		/// <summary>
		/// doc is created before anything else because it needs this form and sys. Ports, windows
		/// and the device list wait for OnLoad, after the data files are read.
		/// </summary>
		public WndFrame()
		{
			InitializeComponent();

			doc = new Doc(this, sys);

			this.SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.UserMouse | ControlStyles.AllPaintingInWmPaint|ControlStyles.DoubleBuffer  , true);
		
			
			// The CAD menu stays disabled until CAD design mode is confirmed in OnMenuCAD.
			menuCAD.Enabled = false;

			// Starts every device as version-compatible, so FirmwareVersionCheck passes unless an
			// entry is later cleared.
			for(int i=0; i<Sys.nDevMax; i++)
				bVersionOK[i] = true;
	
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
		/// Builds the menu tree and wires each item to its handler. It also makes the form an MDI
		/// container and hooks Load, Shown and FormClosing, which drive startup and shutdown.
		/// </summary>
		private void InitializeComponent() 
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WndFrame));
			this.printDoc = new System.Drawing.Printing.PrintDocument();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
			this.menuStart = new System.Windows.Forms.MenuItem();
			this.menuStartLogOn = new System.Windows.Forms.MenuItem();
			this.menuSetup = new System.Windows.Forms.MenuItem();
			this.menuSetupConnect = new System.Windows.Forms.MenuItem();
			this.menuSetupDevice = new System.Windows.Forms.MenuItem();
			this.menuSetupCopy = new System.Windows.Forms.MenuItem();
			this.menuSetupLink = new System.Windows.Forms.MenuItem();
			this.menuSetupDelay = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuSecurity = new System.Windows.Forms.MenuItem();
			this.menuSetupSecurity = new System.Windows.Forms.MenuItem();
			this.menuSetupLockDev = new System.Windows.Forms.MenuItem();
			this.menuSetupOEM = new System.Windows.Forms.MenuItem();
			this.menuSetupFactory = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuUpgrade = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuXPanel = new System.Windows.Forms.MenuItem();
			this.menuXPanelSetup = new System.Windows.Forms.MenuItem();
			this.menuMode = new System.Windows.Forms.MenuItem();
			this.menuModeOperation = new System.Windows.Forms.MenuItem();
			this.menuModeCAD = new System.Windows.Forms.MenuItem();
			this.menuCAD = new System.Windows.Forms.MenuItem();
			this.menuCADFileNew = new System.Windows.Forms.MenuItem();
			this.menuCADFileOpen = new System.Windows.Forms.MenuItem();
			this.menuCADFileSave = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuCADWndNew = new System.Windows.Forms.MenuItem();
			this.menuCADWndPaste = new System.Windows.Forms.MenuItem();
			this.menuCADWndShowAll = new System.Windows.Forms.MenuItem();
			this.menuCADWndCloseAll = new System.Windows.Forms.MenuItem();
			this.menuHelp = new System.Windows.Forms.MenuItem();
			this.menuHelpHelp = new System.Windows.Forms.MenuItem();
			this.menuHelpAbout = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// printDoc
			// 
			this.printDoc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.XConsolePrintPage);
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuStart,
            this.menuSetup,
            this.menuItem1,
            this.menuSecurity,
            this.menuItem6,
            this.menuUpgrade,
            this.menuXPanel,
            this.menuMode,
            this.menuCAD,
            this.menuHelp});
			// 
			// menuStart
			// 
			this.menuStart.Index = 0;
			this.menuStart.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuStartLogOn});
			this.menuStart.Text = "&Start";
			// 
			// menuStartLogOn
			// 
			this.menuStartLogOn.Index = 0;
			this.menuStartLogOn.Text = "Log&On";
			this.menuStartLogOn.Click += new System.EventHandler(this.OnMenuLogOn);
			// 
			// menuSetup
			// 
			this.menuSetup.Index = 1;
			this.menuSetup.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuSetupConnect,
            this.menuSetupDevice,
            this.menuSetupCopy,
            this.menuSetupLink,
            this.menuSetupDelay,
            this.menuSetupFactory});
			this.menuSetup.Text = "S&etup";
			// 
			// menuSetupConnect
			// 
			this.menuSetupConnect.Index = 0;
			this.menuSetupConnect.Text = "&Port Connection";
			this.menuSetupConnect.Click += new System.EventHandler(this.OnMenuConnect);
			// 
			// menuSetupDevice
			// 
			this.menuSetupDevice.Index = 1;
			this.menuSetupDevice.Text = "&Device List";
			this.menuSetupDevice.Click += new System.EventHandler(this.OnMenuDevice);
			// 
			// menuSetupCopy
			// 
			this.menuSetupCopy.Index = 2;
			this.menuSetupCopy.Text = "C&opy";
			this.menuSetupCopy.Click += new System.EventHandler(this.OnMenuCopy);
			// 
			// menuSetupLink
			// 
			this.menuSetupLink.Index = 3;
			this.menuSetupLink.Text = "&Link";
			this.menuSetupLink.Click += new System.EventHandler(this.OnMenuLink);
			// 
			// menuSetupDelay
			// 
			this.menuSetupDelay.Index = 4;
			this.menuSetupDelay.Text = "&Delay";
			this.menuSetupDelay.Click += new System.EventHandler(this.OnMenuTemp);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 2;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem3});
			this.menuItem1.Text = "&Tools";
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 0;
			this.menuItem3.Text = "&Synchronize";
			this.menuItem3.Click += new System.EventHandler(this.OnMenuSync);
			// 
			// menuSecurity
			// 
			this.menuSecurity.Index = 3;
			this.menuSecurity.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuSetupSecurity,
            this.menuSetupLockDev,
            this.menuSetupOEM});
			this.menuSecurity.Text = "Se&curity";
			// 
			// menuSetupSecurity
			// 
			this.menuSetupSecurity.Index = 0;
			this.menuSetupSecurity.Text = "&Password";
			this.menuSetupSecurity.Click += new System.EventHandler(this.OnMenuSecurity);
			// 
			// menuSetupLockDev
			// 
			this.menuSetupLockDev.Index = 1;
			this.menuSetupLockDev.Text = "&Lock Controls";
			this.menuSetupLockDev.Click += new System.EventHandler(this.OnMenuLockDev);
			// 
			// menuSetupOEM
			// 
			this.menuSetupOEM.Index = 2;
			this.menuSetupOEM.Text = "S&ystem";
			this.menuSetupOEM.Click += new System.EventHandler(this.OnMenuOEMLock);
			// 
			// menuSetupFactory
			// 
			this.menuSetupFactory.Index = 5;
			this.menuSetupFactory.Text = "&Factory";
			this.menuSetupFactory.Click += new System.EventHandler(this.OnMenuFactory);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 4;
			this.menuItem6.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem7,
            this.menuItem4});
			this.menuItem6.Text = "&Configuration";
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 0;
			this.menuItem7.Text = "&Save";
			this.menuItem7.Click += new System.EventHandler(this.OnMenuConfigSave);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 1;
			this.menuItem4.Text = "&Open";
			this.menuItem4.Click += new System.EventHandler(this.OnMenuConfigOpen);
			// 
			// menuUpgrade
			// 
			this.menuUpgrade.Index = 5;
			this.menuUpgrade.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem5});
			this.menuUpgrade.Text = "&Upgrade";
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 0;
			this.menuItem5.Text = "&Firmware";
			this.menuItem5.Click += new System.EventHandler(this.OnMenuUpgradeFirmware);
			// 
			// menuXPanel
			// 
			this.menuXPanel.Index = 6;
			this.menuXPanel.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuXPanelSetup});
			this.menuXPanel.Text = "&XPanel";
			// 
			// menuXPanelSetup
			// 
			this.menuXPanelSetup.Index = 0;
			this.menuXPanelSetup.Text = "&Setup";
			this.menuXPanelSetup.Click += new System.EventHandler(this.OnMenuXPanel);
			// 
			// menuMode
			// 
			this.menuMode.Index = 7;
			this.menuMode.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuModeOperation,
            this.menuModeCAD});
			this.menuMode.Text = "&Mode";
			// 
			// menuModeOperation
			// 
			this.menuModeOperation.Index = 0;
			this.menuModeOperation.Text = "&Operation";
			this.menuModeOperation.Click += new System.EventHandler(this.OnMenuOperation);
			// 
			// menuModeCAD
			// 
			this.menuModeCAD.Index = 1;
			this.menuModeCAD.Text = "&CAD Design";
			this.menuModeCAD.Click += new System.EventHandler(this.OnMenuCAD);
			// 
			// menuCAD
			// 
			this.menuCAD.Index = 8;
			this.menuCAD.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuCADFileNew,
            this.menuCADFileOpen,
            this.menuCADFileSave,
            this.menuItem2,
            this.menuCADWndNew,
            this.menuCADWndPaste,
            this.menuCADWndShowAll,
            this.menuCADWndCloseAll});
			this.menuCAD.Text = "&CAD";
			// 
			// menuCADFileNew
			// 
			this.menuCADFileNew.Index = 0;
			this.menuCADFileNew.Text = "File &New";
			this.menuCADFileNew.Click += new System.EventHandler(this.menuSetupFileNew_Click);
			// 
			// menuCADFileOpen
			// 
			this.menuCADFileOpen.Index = 1;
			this.menuCADFileOpen.Text = "File &Open";
			this.menuCADFileOpen.Click += new System.EventHandler(this.menuSetupFileOpen_Click);
			// 
			// menuCADFileSave
			// 
			this.menuCADFileSave.Index = 2;
			this.menuCADFileSave.Text = "File &Save";
			this.menuCADFileSave.Click += new System.EventHandler(this.menuSetupFileSave_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 3;
			this.menuItem2.Text = "-";
			// 
			// menuCADWndNew
			// 
			this.menuCADWndNew.Index = 4;
			this.menuCADWndNew.Text = "&Window New";
			this.menuCADWndNew.Click += new System.EventHandler(this.OnMenuSetupWndNew);
			// 
			// menuCADWndPaste
			// 
			this.menuCADWndPaste.Index = 5;
			this.menuCADWndPaste.Text = "Window &Paste";
			this.menuCADWndPaste.Click += new System.EventHandler(this.OnMenuSetupWndPaste);
			// 
			// menuCADWndShowAll
			// 
			this.menuCADWndShowAll.Index = 6;
			this.menuCADWndShowAll.Text = "&Show All";
			this.menuCADWndShowAll.Click += new System.EventHandler(this.OnMenuWndShowAll);
			// 
			// menuCADWndCloseAll
			// 
			this.menuCADWndCloseAll.Index = 7;
			this.menuCADWndCloseAll.Text = "&Close All";
			this.menuCADWndCloseAll.Click += new System.EventHandler(this.OnSetupMenuCloseAll);
			// 
			// menuHelp
			// 
			this.menuHelp.Index = 9;
			this.menuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuHelpHelp,
            this.menuHelpAbout});
			this.menuHelp.Text = "&Help";
			// 
			// menuHelpHelp
			// 
			this.menuHelpHelp.Index = 0;
			this.menuHelpHelp.Text = " &Help";
			this.menuHelpHelp.Click += new System.EventHandler(this.OnMenuHelp);
			// 
			// menuHelpAbout
			// 
			this.menuHelpAbout.Index = 1;
			this.menuHelpAbout.Text = "&About";
			this.menuHelpAbout.Click += new System.EventHandler(this.OnMenuAbout);
			// 
			// WndFrame
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.ClientSize = new System.Drawing.Size(1012, 576);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.Menu = this.mainMenu;
			this.Name = "WndFrame";
			this.helpProvider.SetShowHelp(this, true);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "XConsole";
			this.Load += new System.EventHandler(this.OnLoad);
			this.Shown += new System.EventHandler(this.OnShown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnClosing);
			this.ResumeLayout(false);

		}

		private void ShowHelpTopics()
		{

		}

		/// <summary>
		/// Any exception from printing is shown in a message box instead of propagating.
		/// </summary>
		private void Print() 
		{
			try
			{
				printDoc.Print();
			}
			catch(Exception ev)
			{
				MessageBox.Show(ev.ToString());
			}
		}

		private void XConsolePrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs ev)
		{
		
		}


		private void PrintPreview()
		{
			
		}

		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread, and so does the
		/// clipboard used by the paste handler.
		/// </summary>
		[STAThread]
		public static void Main(string[] args) 
		{
			Application.Run(new WndFrame());
		}

		/// <summary>
		/// Stores the status text for device nDev, refreshes every window and the menus, and resets
		/// that port's status timer. Needs port[nDev] to exist.
		/// </summary>
		public void WndStatus(int nDev, string str)
		{
			doc.strStatus[nDev] = str;
			WndDatUpdateAll();
			port[nDev].nTimerStatus = 0;
		}

		/// <summary>
		/// Reloads controls on every window slot up to doc.nWndCount, without the existence check
		/// that UpdateMeters and WndDatUpdateAll make.
		/// </summary>
		public void WndLoadCtlAll()
		{
			for(int wndidx=0; wndidx<doc.nWndCount; wndidx++)
			{
				wndUsr[wndidx].ModCtlLoad();
			}
		}

		public void UpdateMeters()
		{
			for(int wndidx=0; wndidx<doc.nWndCount; wndidx++)
			{
				if(sys.IsExist(wndUsr[wndidx]))
				{
					wndUsr[wndidx].UpdateMeters();
				}
			}
		}

		/// <summary>
		/// Skips closed windows. It ends with MenuUpdate, so any data refresh also brings menu
		/// visibility and the title up to date.
		/// </summary>
		public void WndDatUpdateAll()
		{
			for(int wndidx=0; wndidx<doc.nWndCount; wndidx++)
			{
				if(sys.IsExist(wndUsr[wndidx]))
				{
					wndUsr[wndidx].ModCtlDatUpdate();
				}
			}
			MenuUpdate();
		}

		public void WndShowAll()
		{
			for(int wndidx=0; wndidx<doc.nWndCount; wndidx++)
			{
				WndShow(wndidx);
			}
		}

		public void WndCloseAll()
		{
			for(int wndidx=0; wndidx<doc.nWndCount; wndidx++)
			{
				wndUsr[wndidx].Close();
			}
		}

		/// <summary>
		/// Closes every window whose layout Str_ID equals strWnd. The layout is looked up through
		/// the window's nWndID, so all matching windows are closed, not just the first.
		/// </summary>
		public void WndClose(string strWnd)
		{
			for(int i=0; i<doc.nWndCount; i++)
				if(doc.wnd[wndUsr[i].nWndID].GetParamStr("Str_ID")==strWnd)
				{
					wndUsr[i].Close();
				}
		}

		/// <summary>
		/// Scans every window slot, recreating closed ones, and initialises and shows each one
		/// whose layout Str_ID matches strWnd. In offline mode a match is always shown. Online, the
		/// device window gets two checks unless bForce is set. A device marked offline in the
		/// config only triggers a warning and is still shown. The not-connected case instead resets
		/// child controls, opens the connection dialog and returns before the final refresh.
		/// Example: nDev 1 with Int_CommOnline 0 and bForce false gives the warning and then the
		/// window.
		/// </summary>
		public void WndShow(string strWnd, int nDev, int nIO, int nCh, int nAux, bool bForce)
		{
			for(int wndidx=0; wndidx<doc.nWndCount; wndidx++)
			{
				bool bShowPass = false;

				// Window has been deleted, CAD file will call create new handle
				if(!sys.IsExist(wndUsr[wndidx]))
				{
					wndUsr[wndidx] = new WndUsr(this, doc, sys, wndidx);
				}

				if(doc.wnd[wndUsr[wndidx].nWndID].GetParamStr("Str_ID")==strWnd)
				{
					if(doc.bPortConnect)
					{
						bShowPass = true;
						if(!bForce && strWnd=="%WndDev")
						{
							if(doc.config.GetParamInt("Int_CommOnline", nDev)==0) // check offline
							{
								DlgMsgBox cDlg = new DlgMsgBox("Device is Offline", "Warning", Color.Red, DlgMsgBox.BTN_OK);
								cDlg.ShowDialog();
							}	
							else if(doc.strDevMasterPassword=="\x2") // check not connected
							{
								DlgMsgBox cDlg = new DlgMsgBox("Device not connected", "Warning", Color.Red, DlgMsgBox.BTN_OK);
								cDlg.ShowDialog();
								WndClosed("%WndDev");
								MenuConnect();
								return;
							}
						}
					}
					else
					{
						bShowPass = true;
					}

					if(bForce || bShowPass)
					{
						// Init runs before Show so the window opens already targeting the
						// requested device, IO, channel and aux.
						wndUsr[wndidx].Init(nDev, nIO, nCh, nAux);
						wndUsr[wndidx].Show();
						wndUsr[wndidx].BringToFront();
						wndUsr[wndidx].Focus();
					}						
				}
			}

			WndDatUpdateAll();
		}

		/// <summary>
		/// Show comes before ModCtlLoad, so controls are loaded into a window whose handle exists.
		/// A slot whose form was closed is first replaced with a new WndUsr for the same index.
		/// </summary>
		public void WndShow(int nWnd)
		{
			// Window has been deleted, CAD file will call create new handle
			if(!sys.IsExist(wndUsr[nWnd]))
			{
				wndUsr[nWnd] = new WndUsr(this, doc, sys, nWnd);
			}	

			wndUsr[nWnd].Show();
			wndUsr[nWnd].ModCtlLoad();
		}

		/// <summary>
		/// Resets to 0 every control, in any window, whose Str_ChildID names strID. The control
		/// index is used both for the layout's nChildCtlID list and for the window's modCtl array,
		/// so the two must stay in the same order.
		/// </summary>
		public void WndClosed(string strID)
		{
			for(int wndidx=0; wndidx<doc.nWndCount; wndidx++)
			{
				for(int ctlidx=0; ctlidx<doc.wnd[wndidx].nChildCtlID.Count; ctlidx++)
				{
					if(strID==doc.ctl[(int)doc.wnd[wndidx].nChildCtlID[ctlidx]].GetParamStr("Str_ChildID"))
					{
						if(wndUsr[wndidx].modCtl[ctlidx]!=null)
						{
							wndUsr[wndidx].modCtl[ctlidx].SetDat(0);
						}
					}
				}
			}
		}


		/// <summary>
		/// UpSync runs first so that any version information is fetched before the check. It may
		/// also raise the security level. All windows are closed so the device window opens alone.
		/// </summary>
		public void WndDevOpen(int _nDev, bool bForce)
		{
			UpSync(_nDev, false);
			if(bForce || FirmwareVersionCheck(_nDev))
			{
				WndCloseAll();
				WndShow("%WndDev", _nDev, 0, 0, 0, bForce);
			}
		}

		public void Block(int nDev, bool bOn)
		{
			for(int i=0; i<doc.nWndCount; i++)
				wndUsr[i].Block(nDev, bOn);
		}

		/// <summary>
		/// Called after every data refresh, so each call rebuilds visibility from scratch. The Mode
		/// and CAD menus are hidden on every call. wndDevList.UpdateList runs without a null check,
		/// so this needs OnLoad to have created the device list.
		/// </summary>
		public void MenuUpdate()
		{
			// ***************************** //
			// Normal Setup
			// ***************************** //
			menuMode.Visible = false;
			menuCAD.Visible = false;

			// Set list
			wndDevList.UpdateList();

			// ***************************** //
			// Security
			// ***************************** //
			if(doc.nSecurityLevel == 3) // Factory
				menuSetupFactory.Visible = true;
			else
				menuSetupFactory.Visible = false;

			// Online, level 0 hides the setup items, level 1 shows them, and level 2 or higher
			// also shows Upgrade and Security. Offline, the setup items are shown and the Security
			// and Upgrade menus are hidden.
			if(doc.bPortConnect)
			{

					if(doc.nSecurityLevel>0) // User
					{
						menuSetupCopy.Visible = true;
						menuSetupLink.Visible = true;
						menuSetupDevice.Visible = true;
						menuSetupDelay.Visible = true;
						menuSetupLockDev.Visible = true;
						menuSetupOEM.Visible = false;
						
						if(doc.nSecurityLevel>1) // Master
						{
							menuUpgrade.Visible = true;
							menuSecurity.Visible = true;
						}
						else
						{
							menuUpgrade.Visible = false;
							menuSecurity.Visible = false;
						}
					}	
					else
					{
						menuSetupCopy.Visible = false;
						menuSetupLink.Visible = false;
						menuSetupDevice.Visible = false;
						menuSetupDelay.Visible = false;
						menuSecurity.Visible = false;				
						menuUpgrade.Visible = false;
					}
			}
			else
			{
				menuSetupCopy.Visible = true;
				menuSetupLink.Visible = true;
				menuSetupDevice.Visible = true;
				menuSetupDelay.Visible = true;
				menuSecurity.Visible = false;				
				menuUpgrade.Visible = false;
			}

			// ***************************** //
			// Title
			// ***************************** //
			string strConnect;
			if(doc.bPortConnect)
				strConnect = "[Online]";
			else
				strConnect = "[Offline]";

			// Levels 1 to 3 get their own tag. Level 0 and any other value fall back to the User
			// tag.
			string strSecurity = "";
			if(doc.nSecurityLevel==1)
				strSecurity = "[User]";
			else if(doc.nSecurityLevel==2)
				strSecurity = "[Master]";
			else if(doc.nSecurityLevel==3)
				strSecurity = "[Factory]";
			else
				strSecurity = "[User]";


			this.Text = "VALNORO CONTROL [Software v9.05] " + strConnect + " " + strSecurity;
		}
	    
		public void RestartMsgBox()
		{
			DlgMsgBox cDlg = new DlgMsgBox("Please close and reopen VALNORO CONTROL for the feature to take effect", "Message", Color.Blue, DlgMsgBox.BTN_OK);
			cDlg.ShowDialog();
		}

		public void OfflineMsgBox()
		{
			DlgMsgBox cDlg = new DlgMsgBox("The Function selected is not available in Offline Mode", "Message", Color.Blue, DlgMsgBox.BTN_OK);
			cDlg.ShowDialog();
		}

		/// <summary>
		/// Shows an error and returns false when the device's version flag is cleared, which stops
		/// WndDevOpen unless forced.
		/// </summary>
		public bool FirmwareVersionCheck(int nDev)
		{
			if(!bVersionOK[nDev])
			{
				DlgMsgBox cDlg = new DlgMsgBox("The firmware version is older than v9.xx. Please upgrade the firmware to version 9.xx to ensure compatibility", "Error", Color.Red, DlgMsgBox.BTN_OK);
				cDlg.ShowDialog();
				return false;
			}

			return true;
		}

		/// <summary>
		/// Port indices are zero-based: index nPort is compared against the name built from "COM"
		/// and nPort+1, so index 0 is checked as COM1.
		/// </summary>
		bool PortCheck(int nPort)
		{
			string[] ports = SerialPort.GetPortNames();

			foreach(string port in ports)
			{
				if(port=="COM"+sys.NumToStr(nPort+1))
				{
					return true;
				}
			}	

			return false;
		}

		/// <summary>
		/// Sets the connected flag before opening anything, whether or not the opens succeed. Each
		/// device flagged online in the config is closed and reopened. A comm type of 0 opens the
		/// configured serial port. Any other type opens a network connection whose address comes
		/// from four config values, each cast to a byte, so a value of 256 would become 0.
		/// </summary>
		void PortConnect() // Attempt port connection at startup, 
		{
			doc.bPortConnect = true;

			int i;
			for(i=0; i<Sys.nDevMax; i++)
			{
				if(doc.config.GetParamInt("Int_CommOnline", i)==1)
				{
					port[i].ClosePort();
					if(doc.config.GetParamInt("Int_CommType")==0)
					{
						port[i].OpenPort("COM"+sys.NumToStr(doc.config.GetParamInt("Int_CommPort", i)+1), 115200);	
					}
					else
					{
						byte[] ip = {
							(byte)doc.config.GetParamInt("Int_CommIP1", i),
							(byte)doc.config.GetParamInt("Int_CommIP2", i),
							(byte)doc.config.GetParamInt("Int_CommIP3", i),
							(byte)doc.config.GetParamInt("Int_CommIP4", i)
							};	
						port[i].OpenPort(ip, 10001);
					}
				}
			}
		}

		/// <summary>
		/// Passing -1 for IO, channel, aux and column leaves those target fields out of the packet.
		/// Only the device and the program number as data are sent.
		/// </summary>
		public void ProgRecall(int nDev, int nProg)
		{
			WndStatus(nDev, "Preset Recall in Progress");
			Send(true, "%PR0", nDev, -1, -1, -1, -1, nProg);
		}

		public void ProgName(int nDev, int nAux, int nCharEncode)
		{
			Send(true, "%PN0", nDev, 0, 0, nAux, 0 , nCharEncode);
		}
		public void ProgStore(int nDev, int nProg)
		{	
			WndStatus(nDev, "Preset Store in Progress");
			Send(true, "%PS0", nDev, 0, 0, 0, 0, nProg);
		}

		/// <summary>
		/// Builds the queue directly instead of through SendAdd: one meter command with aux and
		/// column 0, then one IO and channel pair per input and output channel. Example: 2 inputs
		/// and 4 outputs give pairs (0,0), (0,1), (1,0) through (1,3). Send turns each pair into
		/// its own segment under the one command. nPortDat stays empty, so no data bytes are
		/// written.
		/// </summary>
		public void ReadMeter(int nDev)
		{
			if(!doc.bPortConnect) // Skip if offline
				return;

			SendClear();

			// Header
			strPortCmd.Add(datInfo.GetModFromTitle("Int_MTR0"));
			nPortAux.Add(0);
			nPortCol.Add(0);
	
			// Read
			for(int i=0; i<doc.nDevChInCount[nDev]+doc.nDevChOutCount[nDev]; i++)
			{
				int nIO, nCh;
				if(i<doc.nDevChInCount[nDev])
				{
					nIO = 0;
					nCh = i;
				}
				else
				{
					nIO = 1;
					nCh = i-doc.nDevChInCount[nDev];
				}
		
				nPortIO.Add(nIO);
				nPortCh.Add(nCh);
			}

			Send(nDev, true);
		}

		/// <summary>
		/// Offline, only the status text changes. In either case an empty master password raises
		/// the session to level 2.
		/// </summary>
		public void UpSync(int nDev, bool bForce)
		{
			if(!doc.bPortConnect) // Skip if offline
			{
				WndStatus(nDev, "Offline Mode");
			}
			else
			{
				port[nDev].UpSync(bForce);
			}

			if(doc.strDevMasterPassword=="")
				doc.nSecurityLevel = 2;					
		}

		/// <summary>
		/// Writes every parameter of every input and output channel to device nDev, bracketed by
		/// DownSync(true) and DownSync(false) when requested. Data entries are -1, so Send takes
		/// each current value from doc. Single-valued parameters come first for a channel. Only the
		/// first carries IO, channel and aux 0, and later ones reuse that target. Then each
		/// multi-valued parameter is sent once per element with aux set to the element index.
		/// Example: single A and B plus 3-valued C give A(io,ch,0), B(-,-,-), C(io,ch,0),
		/// ""(-,-,1), ""(-,-,2).
		/// </summary>
		public void SendAll(int nDev, bool bDownSync)
		{
			if(!doc.bPortConnect) // Skip if offline
				return;

			if(bDownSync) 
				port[nDev].DownSync(true);

			int nIO;
			int nCh;
			int nCounter = 0;

			for(int i=0; i<doc.nDevChInCount[nDev]+doc.nDevChOutCount[nDev]; i++)
			{
				if(i<doc.nDevChInCount[nDev])
				{
					nIO = 0;
					nCh = i;
				}
				else
				{
					nIO = 1;
					nCh = i-doc.nDevChInCount[nDev];
				}

				string strTitle;
				bool bDeviceFirstWrite = true;
				for(int j=0; j<doc.dat[nDev, nIO, nCh].strParam.Count; j++)
				{
					strTitle = doc.dat[nDev, nIO, nCh].GetParamTitle(j);
					if(doc.dat[nDev, nIO, nCh].GetParamCount(strTitle)==1)
					{
						strPortCmd.Add(datInfo.GetModFromTitle(strTitle));
						
						if(bDeviceFirstWrite)
						{
							bDeviceFirstWrite = false;
							nPortIO.Add(nIO);
							nPortCh.Add(nCh);
							nPortAux.Add(0);
						}
						else
						{
							nPortIO.Add(-1);
							nPortCh.Add(-1);
							nPortAux.Add(-1);
						}
						nPortCol.Add(-1); // default values to be stored
						nPortDat.Add(-1);
					}
				}

				for(int j=0; j<doc.dat[nDev, nIO, nCh].strParam.Count; j++)
				{
					strTitle = doc.dat[nDev, nIO, nCh].GetParamTitle(j);	
						
					if(doc.dat[nDev, nIO, nCh].GetParamCount(strTitle)>1)
					{
						// Write every parameter + framework
						for(int k=0; k<doc.dat[nDev, nIO, nCh].GetParamCount(strTitle); k++)
						{
							if(k==0)
							{
								strPortCmd.Add(datInfo.GetModFromTitle(strTitle));
								nPortIO.Add(nIO);
								nPortCh.Add(nCh);
							}
							else
							{
								strPortCmd.Add("");
								nPortIO.Add(-1);
								nPortCh.Add(-1);
							}

							nPortAux.Add(k);
							nPortCol.Add(-1); // default values to be stored
							nPortDat.Add(-1);
						}

						// Only multi-valued parameters count toward a flush. Single-valued ones
						// queued before a flush go out with it, and whatever remains is sent by
						// the final Send after the loop.
						if(++nCounter>=8) // sends 8 commands at a time to allow fast refresh rate
						{	
							Send(nDev, true);
							nCounter = 0;
						}
					}
				}
			}

			Send(nDev, true);	

			if(bDownSync) 
				port[nDev].DownSync(false);
		}

		public void SendClear()
		{
			strPortCmd.Clear();
			nPortIO.Clear();
			nPortCh.Clear();
			nPortAux.Clear();
			nPortCol.Clear();
			nPortDat.Clear();
		}

		/// <summary>
		/// Does nothing offline. An empty command is not queued, but its target and data values
		/// are, so that entry continues the previous command's segment.
		/// </summary>
		public void SendAdd(string strCmd, int nIO, int nCh, int nAux, int nCol, int nDat)
		{
			if(!doc.bPortConnect) // Skip if offline
				return;

			if(strCmd != "")
				strPortCmd.Add(strCmd);

			nPortIO.Add(nIO);
			nPortCh.Add(nCh);
			nPortAux.Add(nAux);
			nPortCol.Add(nCol);
			nPortDat.Add(nDat);
		}

		/// <summary>
		/// Hands the member lists to the main overload, which empties them as it builds the packet.
		/// SendClear then drops whatever is left, such as data entries on a read or a queue
		/// rejected during validation.
		/// </summary>
		public void Send(int nDev, bool bWrite)
		{
			if(!doc.bPortConnect) // Skip if offline
				return;

			Send(bWrite, strPortCmd, nDev, nPortIO, nPortCh, nPortAux, nPortCol, nPortDat);
			SendClear();
		}

		/// <summary>
		/// Clears the queue first, so anything already pending is discarded. For the XTP0 command,
		/// odd channels are dropped and even ones become one TP0 command with aux set to half the
		/// channel. Example: nCh 4 sends TP0 with aux 2, and nCh 3 sends nothing.
		/// </summary>
		public void Send(bool bWrite, string strCmd, int nDev, int nIO, int nCh, int nAux, int nCol, int nDat)
		{
			if(!doc.bPortConnect) // Skip if offline
				return;

			SendClear();

			if(strCmd==datInfo.GetModFromTitle("Int_XTP0")) 
			{
				if(nCh%2 != 0) // odd inputs dont get processed
					return;

				strCmd = "%TP0"; // converts to TP0 to sends 2 commands at once
				nAux = nCh/2;
			}

			SendAdd(strCmd, nIO, nCh, nAux, nCol, nDat);
			
			Send(nDev, bWrite);
		}

		/// <summary>
		/// Encodes the string before the offline check. Each encoded character then becomes its own
		/// entry, with aux equal to its position and data equal to its character code minus one.
		/// Example: an encoded character of code 66 at position 0 becomes aux 0, data 65.
		/// </summary>
		public void Send(bool bWrite, string strCmd, int nDev, int nIO, int nCh, int nAux, int nCol, string strDat, int nLen)
		{
			string str = sys.StrEncode(strDat, nLen);
			
			if(!doc.bPortConnect) // Skip if offline
				return;

			SendClear();

			for(int i=0; i<str.Length; i++)
				SendAdd(strCmd, nIO, nCh, i, nCol, str[i]-1); // Adds a +1 to the num to avoid being stopped by control char

			Send(nDev, bWrite);
		}

		/// <summary>
		/// First validates every queued command. Names starting with % or # always pass. Any other
		/// name must be a known module, must not be "None", and must have Int_CommControl of at
		/// least 1. A single failure clears the member queue and sends nothing.
		/// </summary>
		public void Send(bool bWrite, System.Collections.ArrayList strTargetCmd, int nDev, System.Collections.ArrayList nTargetIO, System.Collections.ArrayList nTargetCh, System.Collections.ArrayList nTargetAux, System.Collections.ArrayList nTargetCol, System.Collections.ArrayList nTargetDat)
		{
			if(!doc.bPortConnect) // Skip if offline
				return;

			// Packet buffer of 1024 bytes. nPtr is the next write position and ends up as the
			// packet length.
			byte[] strCmd = new byte[1024];
			int nPtr = 0;

			int i;
			int nMod;
			byte nChksum;
			bool bProceed;
			string strMod = "";

			int nIO = 0;
			int nCh = 0;
			int nAux = 0;
			int nCol = 0;

			bool bDevOnce = true; // Dev ID sends once

			for(i=0; i<strTargetCmd.Count; i++)
			{
				bProceed = true;
				if((string)strTargetCmd[i] != "")
				{
					if(((string)strTargetCmd[i])[0]!='%' && ((string)strTargetCmd[i])[0]!='#')
						if((nMod = doc.ModIdx((string)strTargetCmd[i]))<0)
							bProceed = false;
						else
						{
							if((string)strTargetCmd[i]=="None")
								bProceed = false;

							int nCtrl = doc.mod[nMod].GetParamInt("Int_CommControl");
							if(nCtrl<1)
								bProceed = false;
						}
				}

				if(bProceed==false)
				{
					SendClear();
					return;
				}
			}

			// An empty command list sends nothing and leaves the other lists for the caller to
			// clear.
			if(strTargetCmd.Count<=0)
				return;

			nPtr = 0;
			// Every packet opens with the start header, then the write or read marker, then a
			// fixed byte.
			if(bWrite) // Tx Write
			{
				strCmd[nPtr++] = Sys.nPortStartHeader;
				strCmd[nPtr++] = Sys.nPortWr;
				strCmd[nPtr++] = 127;
			}
			else // Tx Read
			{
				strCmd[nPtr++] = Sys.nPortStartHeader;
				strCmd[nPtr++] = Sys.nPortRd;
				strCmd[nPtr++] = 127;
			}

			// Repeat with each variable
			while(strTargetCmd.Count>0 || nTargetIO.Count>0 || nTargetCh.Count>0 || nTargetAux.Count>0 || nTargetCol.Count>0)
			{
				if(strTargetCmd.Count>0)
				{
					if((string)strTargetCmd[0] != "") // Module Param
					{
						strMod = (string)strTargetCmd[0];
						// A command shorter than four characters writes no command bytes, but its
						// targets and data still go out in this segment.
						if(strMod.Length>=4)
						{
							strCmd[nPtr++] = Sys.nPortCmdHeader;
							for(i=0; i<4; i++)
								strCmd[nPtr++] = (byte)strMod[i];
						}
					}
					strTargetCmd.RemoveAt(0);
				}

				// Without TgtCmd
				if(bDevOnce)
				{
					bDevOnce = false;
					strCmd[nPtr++] = Sys.nPortTargetDevHeader;
					strCmd[nPtr++] = sys.ConvNumToAsc(nDev);
				}
				if(nTargetIO.Count>0)
				{
					if((int)nTargetIO[0] >= 0)
					{
						strCmd[nPtr++] = Sys.nPortTargetIOHeader;
						nIO = (int)nTargetIO[0];
						strCmd[nPtr++] = sys.ConvNumToAsc(nIO);
					}
					nTargetIO.RemoveAt(0);
				}

				if(nTargetCh.Count>0)
				{
					if((int)nTargetCh[0] >= 0)
					{
						strCmd[nPtr++] = Sys.nPortTargetChHeader;
						nCh = (int)nTargetCh[0];
						strCmd[nPtr++] = sys.ConvNumToAsc(nCh);
					}
					nTargetCh.RemoveAt(0);
				}

				if(nTargetAux.Count>0)
				{
					if((int)nTargetAux[0] >= 0)
					{
						strCmd[nPtr++] = Sys.nPortTargetAuxHeader;
						nAux = (int)nTargetAux[0];
						strCmd[nPtr++] = sys.ConvNumToAsc(nAux);
					}
					nTargetAux.RemoveAt(0);
				}

				if(nTargetCol.Count>0)
				{
					if((int)nTargetCol[0] >= 0)
					{
						strCmd[nPtr++] = Sys.nPortTargetColHeader;
						nCol = (int)nTargetCol[0];
						strCmd[nPtr++] = sys.ConvNumToAsc(nCol);
					}
					nTargetCol.RemoveAt(0);
				}

				
				// Data is written only for write packets, so read packets leave nTargetDat
				// untouched. A value of 0 or more is sent as text, with the header offset by its
				// length minus one: a 3-character text uses header plus 2. A negative value makes
				// Send fetch the stored value from doc for the current module, device, IO, channel
				// and aux. A stored negative value writes no data at all.
				if(bWrite && nTargetDat.Count>0)
				{
					if((int)nTargetDat[0] >= 0)
					{
						string strTemp = sys.ConvNumToAscStr((int)nTargetDat[0]);
				
						strCmd[nPtr++] = (byte)(Sys.nPortDatHeader + strTemp.Length-1);
						for(i=0; i<strTemp.Length; i++)
							strCmd[nPtr++] = (byte)strTemp[i];
					}
					else if((nMod = doc.ModIdx(strMod))>=0)
					{
						int nDat = doc.DatGet(datInfo.GetTitleFromMod(strMod), nDev, nIO, nCh, nAux);
						
						if(nDat >= 0)
						{
							string strTemp = sys.ConvNumToAscStr(nDat);
					
							strCmd[nPtr++] = (byte)(Sys.nPortDatHeader + strTemp.Length-1);
							for(i=0; i<strTemp.Length; i++)
								strCmd[nPtr++] = (byte)strTemp[i];
						}
					}

					nTargetDat.RemoveAt(0);
				}
				
				strCmd[nPtr++] = Sys.nPortProcHeader; // Break
			}

			// The checksum is the sum of every byte so far, from the start header to the last
			// process header, wrapping in a byte. Example: bytes summing to 300 give 44, which is
			// then converted by ConvNumToAsc.
			nChksum = 0;
			for(i=0; i<nPtr; i++)
				nChksum += strCmd[i];

			strCmd[nPtr++] = sys.ConvNumToAsc(nChksum); // Checksum
			strCmd[nPtr++] = Sys.nPortEndHeader;
			port[nDev].TxAdd(strCmd, nPtr);
			return;
		}

		/// <summary>
		/// The order matters. Config comes before modules and per-device data, and the CAD file
		/// must be read before windows are created because it sets doc.nWndCount. The device list
		/// and ports must exist before MenuUpdate, which calls wndDevList.UpdateList.
		/// </summary>
		private void OnLoad(object sender, System.EventArgs e)
		{
			int i;

			menuXPanel.Visible = false;

			// Check for ICON file
			try
			{
				// Uses a system.ico next to the executable when present. Any failure to load it
				// leaves the form without an icon.
				this.Icon = new System.Drawing.Icon(Application.StartupPath + "\\system.ico");
			}
			catch
			{
				this.Icon = null;
			}

			menuModeOperation.Checked = true;

			doc.XmlConfigOpen(true); // SW's use this to also initialize everything at start
			doc.XmlModulesOpen();
			
			for(i=0; i<Sys.nDevMax; i++)
				doc.XmlDatOpen(i, true, "");

			doc.XmlCADOpen(true);

			for(i=0; i<doc.nWndCount; i++)
				wndUsr[i] = new WndUsr(this, doc, sys, i);

			wndDevList = new WndDevList(this, doc, sys);

			for(i=0; i<Sys.nDevMax; i++)
				port[i] = new Port(this, doc, sys, i);

			this.MenuUpdate();
			
			Application.EnableVisualStyles();
		}

		/// <summary>
		/// Restores the saved window rectangle only if none of its edges is negative. Otherwise a
		/// default position and size are used.
		/// </summary>
		private void OnShown(object sender, System.EventArgs e)
		{
			if(doc.config.GetParamRect("Rect_App").Left<0 || doc.config.GetParamRect("Rect_App").Right<0 || doc.config.GetParamRect("Rect_App").Top<0 || doc.config.GetParamRect("Rect_App").Bottom<0)
			{
				this.Location = new Point(10,10);
				this.Size = new Size(1000, 650);
			}
			else
			{
				this.Location = doc.config.GetParamRect("Rect_App").Location;
				this.Size = doc.config.GetParamRect("Rect_App").Size;
			}

			// Attempt to connect or go into offline mode
			int nMode;
			DlgMsgBox cDlg = new DlgMsgBox("Do you want to connect to the device?", "Message", Color.Blue, DlgMsgBox.BTN_OKCANCEL);

			// On OK, ports are opened, a delay dialog runs, and each configured device is synced
			// before the welcome dialog. The mode number passed to the welcome dialog differs
			// between the connected and offline paths.
			if(cDlg.ShowDialog() == DialogResult.OK)
			{
				PortConnect();
				DlgDelay dlgDelay = new DlgDelay(this, 2);
				dlgDelay.ShowDialog();

				for(int i=0; i<doc.config.GetParamInt("Int_DevMax"); i++)
					this.UpSync(i, true);

				nMode = 6;
			}
			else
			{
				nMode = 1;
			}
			DlgWelcome dlgWelcome = new DlgWelcome(this, nMode);
			dlgWelcome.ShowDialog();

			// Initialize
			wndDevList.Show();

			// Security			
			if(doc.strDevMasterPassword=="")
				doc.nSecurityLevel = 2;
			MenuUpdate();
		}

		private void OnMenuWndShowAll(object sender, System.EventArgs e)
		{
			this.WndShowAll();
		}	

		private void OnSetupMenuCloseAll(object sender, System.EventArgs e)
		{
			this.WndCloseAll();
		}

		/// <summary>
		/// Always creates a new window first. The clipboard list is a control type followed by as
		/// many parameter strings as the new control has parameters. With no list on the clipboard,
		/// strClip is null, reading Count throws into the catch, and the new window remains.
		/// Example: [type, p1, p2] for a two-parameter control leaves j at 2, so i advances by 3 to
		/// the end.
		/// </summary>
		private void OnMenuSetupWndPaste(object sender, System.EventArgs e)
		{
			IDataObject iData = Clipboard.GetDataObject();
			int i;
			int j;
			ArrayList strClip;
			strClip = (ArrayList)iData.GetData("LM CONTROL");
			doc.WndNew();

			try // Only creates controls if clipboard not empty. clipboard is a combination of CTL type and parameters
			{
				for(i=0; i<strClip.Count; ) // Search for CTL type pattern to copy
				{
					if(ctlInfo.StrTypeValid((string)strClip[i]))
					{
						// When the control cannot be created, only the type entry is skipped, and
						// the scan resumes on the next string.
						if(doc.CtlNew(doc.nWndCount-1, (string)strClip[i]))
						{
							for(j=0; j<doc.ctl[doc.CtlCount()-1].strParam.Count; j++) // Copy over all parameters
								doc.ctl[doc.CtlCount()-1].strParam[j] = (string)strClip[i+j+1];	
	
							i += j+1; // shift index ahead of parameters
						}
						else
							i++;
					}
					else
					{
						DlgMsgBox cDlg = new DlgMsgBox("Clipboard Paste Error", "Error", Color.Red, DlgMsgBox.BTN_OKCANCEL);
						cDlg.ShowDialog();
						break;
					}
				}
				// Re-creates windows whether or not a parameter exists
				this.WndShow(doc.nWndCount-1);
			}
			catch(Exception)
			{
				DlgMsgBox cDlg = new DlgMsgBox("Clipboard Paste Error!", "Error", Color.Red, DlgMsgBox.BTN_OKCANCEL);
				cDlg.ShowDialog();
			}

		}

		/// <summary>
		/// Only after the backup warning is accepted does it enter CAD design mode, close all
		/// windows, enable the CAD menu and disable the operation item.
		/// </summary>
		private void OnMenuCAD(object sender, System.EventArgs e)
		{
			DlgMsgBox cDlg = new DlgMsgBox("Make sure to backup CAD file before proceeding. Proceed?", "Warning", Color.Red, DlgMsgBox.BTN_OKCANCEL);

			if(cDlg.ShowDialog()==DialogResult.OK)
			{
				doc.bSetup =  true;
				menuModeCAD.Checked = true;
				menuModeOperation.Checked = false;
				menuCAD.Enabled = true;
				this.WndCloseAll();
				menuCAD.Enabled = true;
				menuModeOperation.Enabled = false;

				this.Invalidate(true);
			}
		}

		/// <summary>
		/// Leaves CAD mode and gives every window a fixed dialog border so layouts can no longer be
		/// resized.
		/// </summary>
		private void OnMenuOperation(object sender, System.EventArgs e)
		{
			doc.bSetup =  false;
			menuModeCAD.Checked = false;
			menuModeOperation.Checked = true;	
			menuCAD.Enabled = false;

			for(int i=0; i<doc.nWndCount; i++)
				wndUsr[i].FormBorderStyle = FormBorderStyle.FixedDialog;

			menuCAD.Enabled = false;
			this.Invalidate(true);
		}

		/// <summary>
		/// Closes all windows and sets the window count to zero. Layout entries already held in doc
		/// are not removed here.
		/// </summary>
		private void menuSetupFileNew_Click(object sender, System.EventArgs e)
		{
			DlgMsgBox cDlg = new DlgMsgBox("All CAD data will be lost. Please backup file first. Proceed?", "Warning", Color.Red, DlgMsgBox.BTN_OKCANCEL);

			if(cDlg.ShowDialog()==DialogResult.OK)
			{
				this.WndCloseAll();
				doc.nWndCount = 0;
			}
		}

		/// <summary>
		/// Windows are closed before the CAD file is read so no open form refers to layouts being
		/// replaced.
		/// </summary>
		private void menuSetupFileOpen_Click(object sender, System.EventArgs e)
		{		
			WndCloseAll();
			doc.XmlCADOpen(false);
		}

		private void menuSetupFileSave_Click(object sender, System.EventArgs e)
		{
			doc.XmlCADSave(false);
		}

		private void OnMenuSetupWndNew(object sender, System.EventArgs e)
		{
			if(doc.WndNew())
				WndShow(doc.nWndCount-1);
		}

		/// <summary>
		/// The factory password gives level 3, the device master password gives level 2, and
		/// anything else drops to level 0 with an error. After any entered password, every
		/// configured device is sent Lb0 with data 0 at level 2 or higher, else 1. Cancelling the
		/// dialog leaves the level unchanged but still refreshes the menus.
		/// </summary>
		public bool MenuLogOn()
		{
			int i;
			bool bReturn = false;
			
			string strPass;
			DlgSetupLogon dlgLogon = new DlgSetupLogon();

			if(dlgLogon.ShowDialog() == DialogResult.OK)
			{
				strPass = dlgLogon.textBoxPassword.Text;
				if(strPass == "<FACTORY_PASSWORD>") // Factory
				{
					doc.nSecurityLevel = 3;
					bReturn = true;
				}
				else if(strPass == doc.strDevMasterPassword) // correct master password
				{
					doc.nSecurityLevel = 2;
					bReturn = true;
				}
				else // wrong password, revert to user access
				{
					doc.nSecurityLevel = 0;
					DlgMsgBox cDlg = new DlgMsgBox("Password entered is different from the device", "Error", Color.Red, DlgMsgBox.BTN_OK);
					cDlg.ShowDialog();
				}

				int nPass = 0;
				// Pass Master Password to Device over USB
				if(doc.nSecurityLevel<2) // disable the pass by sending 1 for every device
					nPass = 1;
				
				for(i=0; i<doc.config.GetParamInt("Int_DevMax"); i++)
					Send(true, "%Lb0", i, -1, -1, -1, -1, nPass);

			}

			this.MenuUpdate();
			this.Invalidate(true);
			return bReturn;
		}

		private void OnMenuLogOn(object sender, System.EventArgs e)
		{
			this.MenuLogOn();
		}

		/// <summary>
		/// Copies the comm settings of every device into the dialog and marks which COM indices are
		/// present. On OK it writes them back to the config and asks for a restart, since ports are
		/// opened only by PortConnect during OnShown.
		/// </summary>
		private void MenuConnect()
		{
			int i;
			DlgSetupConnect dlgConnect = new DlgSetupConnect();
				
			// Init status variables
			dlgConnect.nType = doc.config.GetParamInt("Int_CommType");
			for(i=0; i<Sys.nDevMax; i++)
			{
				if(doc.config.GetParamInt("Int_CommOnline", i)==1)
					dlgConnect.bOnline[i] = true;
				else
					dlgConnect.bOnline[i] = false;
				dlgConnect.nPort[i] = doc.config.GetParamInt("Int_CommPort", i);
				dlgConnect.nIP[i, 0] = doc.config.GetParamInt("Int_CommIP1", i);
				dlgConnect.nIP[i, 1] = doc.config.GetParamInt("Int_CommIP2", i);
				dlgConnect.nIP[i, 2] = doc.config.GetParamInt("Int_CommIP3", i);
				dlgConnect.nIP[i, 3] = doc.config.GetParamInt("Int_CommIP4", i);
			}

			SerialPort.GetPortNames();
			for(i=0; i<Sys.nCommPortMax; i++)
			{
				dlgConnect.bComPortAvailable[i] = PortCheck(i);
			}

			if(dlgConnect.ShowDialog() == DialogResult.OK)
			{
				// Write changes
				doc.config.SetParamInt("Int_CommType", dlgConnect.nType);
				for(i=0; i<Sys.nDevMax; i++)
				{
					if(dlgConnect.bOnline[i])
						doc.config.SetParamInt("Int_CommOnline", 1, i);
					else
						doc.config.SetParamInt("Int_CommOnline", 0, i);
					doc.config.SetParamInt("Int_CommPort", dlgConnect.nPort[i], i);
					doc.config.SetParamInt("Int_CommIP1", dlgConnect.nIP[i, 0], i);
					doc.config.SetParamInt("Int_CommIP2", dlgConnect.nIP[i, 1], i);
					doc.config.SetParamInt("Int_CommIP3", dlgConnect.nIP[i, 2], i);
					doc.config.SetParamInt("Int_CommIP4", dlgConnect.nIP[i, 3], i);
	
				}
				RestartMsgBox();
			}
		}

		private void OnMenuConnect(object sender, System.EventArgs e)
		{
			this.MenuConnect();
		}

		private void OnMenuCopy(object sender, System.EventArgs e)
		{
			DlgSetupCopy dlgCopy = new DlgSetupCopy(doc, sys, this);
			dlgCopy.ShowDialog();
		}

		private void OnMenuLink(object sender, System.EventArgs e)
		{
			DlgSetupLink dlgLink = new DlgSetupLink(doc, sys);
			dlgLink.ShowDialog();
		}

		/// <summary>
		/// After two confirmations, the new password is expanded to four characters. It is sent to
		/// each configured device as LP0 string data, and then each device is synced.
		/// </summary>
		private void OnMenuSecurity(object sender, System.EventArgs e)
		{
			DlgMsgBox cDlg = new DlgMsgBox("Please keep record of the password. Are you sure to proceed?", "Warning", Color.Red, DlgMsgBox.BTN_OKCANCEL);

			if(cDlg.ShowDialog()==DialogResult.OK)
			{
				// Get input from user
				DlgSetupSecurity dlgPass = new DlgSetupSecurity(doc, sys);
				if(dlgPass.ShowDialog() == DialogResult.OK)
				{			
					// Pass Master Password to Devs Over USB and Downsync
					string strPass = sys.StrExpand(dlgPass.textBoxMasterPassword.Text, 4);
					for(int i=0; i<doc.config.GetParamInt("Int_DevMax"); i++)
					{
						Send(true, "%LP0", i, -1, -1, -1, -1, strPass, 4);
						UpSync(i, true);
					}
				}
			}
		}

		private void OnMenuLockDev(object sender, System.EventArgs e)
		{
			DlgSetupLockDev dlgLocker = new DlgSetupLockDev(doc, sys, this);
			dlgLocker.ShowDialog();
		}

		private void OnMenuLockSoft(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Windows are refreshed only when the dialog is accepted.
		/// </summary>
		private void OnMenuTemp(object sender, System.EventArgs e)
		{
			DlgSetupTemp dlgDelay = new DlgSetupTemp(doc, sys);
			if(dlgDelay.ShowDialog()==DialogResult.OK)
			{
				this.WndDatUpdateAll();
			}
		}

		private void OnMenuAbout(object sender, System.EventArgs e)
		{
			DlgAbout dlgAbout = new DlgAbout(doc, sys);
			dlgAbout.ShowDialog();
		}
		/// <summary>
		/// In CAD mode, answering Cancel to the save prompt skips saving without stopping the
		/// close. Otherwise the window rectangle is stored for OnShown, and the config and CAD
		/// files are saved.
		/// </summary>
		private void OnClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if(doc.bSetup)
			{
				DlgMsgBox cDlg = new DlgMsgBox("Do you want to save the CAD and config files?", "Confirm", Color.Blue, DlgMsgBox.BTN_OKCANCEL);

				if(cDlg.ShowDialog() == DialogResult.Cancel)
				{
					return;
				}
			}
			doc.config.SetParamRect("Rect_App", new System.Drawing.Rectangle(this.Location, this.Size));
			doc.XmlConfigSave(true);
			doc.XmlCADSave(true);
		}

		private void OnMenuDevice(object sender, System.EventArgs e)
		{
			DlgSetupDeviceList dlgDeviceSetup = new DlgSetupDeviceList(doc, sys);
			
			if(dlgDeviceSetup.ShowDialog() == DialogResult.OK)
			{
				// The combo index is zero-based, so index 3 stores a device count of 4. The change
				// applies after a restart.
				doc.config.SetParamInt("Int_DevMax", dlgDeviceSetup.comboBoxDevMax.SelectedIndex+1);				
			
				this.RestartMsgBox();
			}

		}
		
		/// <summary>
		/// Only device 0's port is used. The second warning appears only when the first is
		/// accepted, because &amp;&amp; stops at the first failure.
		/// </summary>
		private void OnMenuUpgradeFirmware(object sender, System.EventArgs e)
		{	
			DlgMsgBox cDlg;
			if(port[0].bConnect)
			{
				cDlg = new DlgMsgBox("Make sure to backup all data before proceeding. Are you sure to Continue?", "Warning", Color.Red, DlgMsgBox.BTN_OKCANCEL);
				DlgMsgBox cDlg2 = new DlgMsgBox("Do not turn off device while upgrading. Use RS232 when USB cannot perform the Upgrade. Continue?", "Warning", Color.Red, DlgMsgBox.BTN_OKCANCEL);
				if(cDlg.ShowDialog()==DialogResult.OK && cDlg2.ShowDialog()==DialogResult.OK)
				{
					OpenFileDialog of = new OpenFileDialog();
					of.Filter = "Firmware upgrade files (*.img)|*.img";
					if(of.ShowDialog()==DialogResult.OK)
						port[0].Upgrade(of.FileName);	
				}
			}
			else
			{
				cDlg = new DlgMsgBox("Function not available in Offline Mode", "Messsage", Color.Blue, DlgMsgBox.BTN_OK);
				cDlg.ShowDialog();
			}
		}

		private void OnMenuFactory(object sender, System.EventArgs e)
		{
			DlgSetupFactory cDlg = new DlgSetupFactory(sys);
			cDlg.ShowDialog();
		}

		/// <summary>
		/// Opens Help.pdf from the startup folder. Any failure to start it is ignored.
		/// </summary>
		private void OnMenuHelp(object sender, System.EventArgs e)
		{
			try
			{
				System.Diagnostics.Process cProcess = new System.Diagnostics.Process();
				cProcess.StartInfo.FileName = Application.StartupPath + "\\Help.pdf"; 
				cProcess.StartInfo.CreateNoWindow = true;
				cProcess.Start();
			}
			catch
			{}
		}

		/// <summary>
		/// Syncs every configured device, from index 0 to Int_DevMax minus one.
		/// </summary>
		private void OnMenuSync(object sender, System.EventArgs e)
		{
			for(int i=0; i<doc.config.GetParamInt("Int_DevMax"); i++)
				UpSync(i, true);
		}

		/// <summary>
		/// The dialog opens only while connected. Offline the menu item does nothing.
		/// </summary>
		private void OnMenuOEMLock(object sender, System.EventArgs e)
		{
			if(doc.bPortConnect) 
			{
				DlgSetupOEM dlgLocker = new DlgSetupOEM(doc, this);
				dlgLocker.ShowDialog();
			}
		}

		private void OnMenuConfigSave(object sender, System.EventArgs e)
		{
			doc.XmlConfigSave(false);
		}

		private void OnMenuConfigOpen(object sender, System.EventArgs e)
		{
			doc.XmlConfigOpen(false);
		}

		private void OnMenuXPanel(object sender, System.EventArgs e)
		{
			DlgSetupXPanel cDlg = new DlgSetupXPanel(sys, doc);
			cDlg.ShowDialog();
		}

	}
}
