/*
 * Hosts one user-defined panel as an MDI child form, showing the controls that one window record
 * in the shared document lists and binding each to a device, input/output side, channel and aux
 * index. The constructor sizes the form from the record's stored client rectangle and creates one
 * ModCtl per child control. Init resolves the window's target and calls ModCtlLoad, which adds
 * only the controls whose data exists and that are not locked or unsupported. ModCtlDatUpdate
 * refreshes text and values from the document, and ModCtlSignal turns a control's input into data
 * writes, dialogs or child-window changes. In setup mode, the mouse handlers drive rubber-band
 * selection and group moves, and the context menus edit, copy, paste and delete controls.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace XConsole
{
	/// <summary>
	/// Form for one entry of doc.wnd. Slot j of modCtl always mirrors child j of that entry's
	/// nChildCtlID list, and each slot holds the global index into doc.ctl in nCtlID.
	/// </summary>
	public class WndUsr : System.Windows.Forms.Form
	{
		/// <summary>
		/// Helper passed in by the creator; supplies the menu captions, string and number
		/// conversions, and the limits used below.
		/// </summary>
		private Sys		sys;
		/// <summary>
		/// Shared document; every setting this form reads or writes lives in doc.wnd[nWndID] or in
		/// doc.ctl entries reached through its child list.
		/// </summary>
		private Doc		doc;
		/// <summary>
		/// Frame that also becomes MdiParent; used to open and close other windows, reach sibling
		/// forms, talk to device ports and refresh every window at once.
		/// </summary>
		public  WndFrame parent;
		/// <summary>
		/// Index of this form's record in doc.wnd; also printed before the caption in setup mode.
		/// </summary>
		public  int		nWndID;
		/// <summary>
		/// Caption height, added above the stored client rectangle when converting it to a form
		/// position.
		/// </summary>
		private int		nTopHeight;
		/// <summary>
		/// Frame border width; stays 0 unless doc.bSetup, because only setup mode switches to a
		/// sizable border.
		/// </summary>
		private int		nBorder;

		/// <summary>
		/// Target address resolved by Init and passed to every ModCtl.Init; OnPaint uses it to
		/// expand the caption tokens.
		/// </summary>
		public int		nDev;
		public int		nIO;
		public int		nCh;
		public int		nAux;

		/// <summary>
		/// Window colours read from the record; the properties dialog shows them and saves edits
		/// back to the record.
		/// </summary>
		public Color	colorTop;
		public Color	colorBottom;

		/// <summary>
		/// Set in OnLoad; OnResize writes nothing before that, so the constructor's own Size
		/// assignment does not overwrite the stored rectangle.
		/// </summary>
		private bool	bLoad;
		/// <summary>
		/// True from a left press on the empty form in setup mode until the left button is
		/// released; while it is true, OnPaint draws the band.
		/// </summary>
		private bool	bGroupSelect;
		/// <summary>
		/// Set by Block while the window's device is busy; each control is blocked at the same
		/// time.
		/// </summary>
		public	bool	bBlock;
		
		/// <summary>
		/// Slot of the highlighted control; OnKeyDown acts on this slot. It starts at 0.
		/// </summary>
		private int		nModSelected;
		/// <summary>
		/// Address of the highlighted control's data; ModShuttle reads and writes data at this
		/// address.
		/// </summary>
		private int		nDevSelected;
		private int		nIOSelected;
		private int		nChSelected;
		private int		nAuxSelected;

		/// <summary>
		/// Translates between module names and data titles in both directions.
		/// </summary>
		private DatInfo	datInfo = new DatInfo();

		/// <summary>
		/// Fixed-capacity slot array; a window with more than Sys.nCtlMaxPerWnd controls would
		/// overflow it in the constructor.
		/// </summary>
		public  ModCtl[]			modCtl				= new ModCtl[Sys.nCtlMaxPerWnd];
		/// <summary>
		/// Setup-mode menu for the empty area of the form.
		/// </summary>
		public	ContextMenu			contextMenu			= new System.Windows.Forms.ContextMenu();
		/// <summary>
		/// Twenty items exist so every Click hookup in the constructor has an object, whether or
		/// not the item is ever added to the menu.
		/// </summary>
		public	MenuItem[]			menuItem			= new System.Windows.Forms.MenuItem[20];

		public	Point[,]			ptMixStart			= new Point[8,8];
		public	Point[,]			ptMixEnd			= new Point[8,8];
		
		/// <summary>
		/// Anchor corner of the selection band.
		/// </summary>
		private Point				ptGroupSelect		= new Point(0, 0);
		/// <summary>
		/// Last mouse point during band selection, and the reference point for group moves.
		/// </summary>
		private Point				ptGroupMove			= new Point(0, 0);
		/// <summary>
		/// Band rectangle, always normalised to a non-negative width and height by OnMouseMove.
		/// </summary>
		private Rectangle			rectGroupSelect		= new Rectangle(0, 0, 0, 0);

		/// <summary>
		/// Data title of the highlighted control; empty until a control is selected.
		/// </summary>
		private string				strTitleSelected	= "";
		
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// nID must be a valid index into doc.wnd. Each control slot is created here, but nothing
		/// is added to the form until Init runs ModCtlLoad.
		/// </summary>
		public WndUsr(WndFrame _parent, Doc _doc, Sys _sys, int nID)
		{
			// Must run first: the lines below override the designer's border style, size and back
			// colour.
			InitializeComponent();
			parent	= _parent;
			MdiParent	= _parent;
			nWndID	= nID;
			doc		= _doc;
			sys		= _sys;

			// Creates all twenty items before any captions are assigned, because the hookups below
			// reference every index.
			for (int j=0; j<this.menuItem.Length; j++) {
				menuItem[j] = new System.Windows.Forms.MenuItem();
			}
			// Only as many items as there are captions in sys.strWndUsrMenu go into the menu; more
			// than 20 captions would run past the array.
			for (int j=0; j<sys.strWndUsrMenu.Length; j++) {
				menuItem[j].Text = sys.strWndUsrMenu[j];
				contextMenu.MenuItems.Add(menuItem[j]);
			}
			for (int j=0; j<8; j++) { for (int i=0; i<8; i++) { ptMixStart[j,i] = new Point(0, 0); }}
			for (int j=0; j<8; j++) { for (int i=0; i<8; i++) { ptMixEnd[j,i]   = new Point(0, 0); }}	
			
			this.menuItem[0].Click	+= new EventHandler(this.menuItem0_Click);	// Window Properties
			this.menuItem[1].Click	+= new EventHandler(this.menuItem1_Click);
			this.menuItem[2].Click	+= new EventHandler(this.menuItem2_Click);	// Add Button
			this.menuItem[3].Click	+= new EventHandler(this.menuItem3_Click);	// Add Fader
			this.menuItem[4].Click	+= new EventHandler(this.menuItem4_Click);	// Add Shuttle
			this.menuItem[5].Click	+= new EventHandler(this.menuItem5_Click);	// Add Meter
			this.menuItem[6].Click	+= new EventHandler(this.menuItem6_Click);	// Add Label
			this.menuItem[7].Click	+= new EventHandler(this.menuItem7_Click);	// Add Graph
			this.menuItem[8].Click	+= new EventHandler(this.menuItem8_Click);

			this.menuItem[9].Click	+= new EventHandler(this.menuItem9_Click);	// Paste
			this.menuItem[10].Click	+= new EventHandler(this.menuItem10_Click);	// Copy
			this.menuItem[11].Click	+= new EventHandler(this.menuItem11_Click);	// Remove Window
			this.menuItem[12].Click	+= new EventHandler(this.menuItem12_Click);
			this.menuItem[13].Click	+= new EventHandler(this.menuItem13_Click);
			this.menuItem[14].Click	+= new EventHandler(this.menuItem14_Click);
			this.menuItem[15].Click	+= new EventHandler(this.menuItem15_Click);
			this.menuItem[16].Click	+= new EventHandler(this.menuItem16_Click);
			this.menuItem[17].Click	+= new EventHandler(this.menuItem17_Click);
			this.menuItem[18].Click	+= new EventHandler(this.menuItem18_Click);
			this.menuItem[19].Click	+= new EventHandler(this.menuItem19_Click);

			// Double-buffered user painting keeps the band, which is redrawn on every mouse move,
			// from flickering.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
	
			// Only setup mode gets a sizable frame; outside it nBorder stays 0 and only the
			// caption offset applies.
			if (doc.bSetup) {
				nBorder = SystemInformation.FrameBorderSize.Width;
				FormBorderStyle = FormBorderStyle.Sizable;
			} 
			// The record stores the client area. For a stored rectangle at (100,80), a border of 4
			// and a caption of 23, the form goes to (96,53) and is 8 wider and 31 taller than
			// stored.
			nTopHeight = SystemInformation.CaptionHeight;
			Point p;
			p = doc.wnd[nWndID].GetParamRect("Rect_Window").Location - new Size(nBorder, nTopHeight + nBorder);	
			Size = doc.wnd[nWndID].GetParamRect("Rect_Window").Size + new Size(nBorder*2, nTopHeight + nBorder*2);
			// Clamping keeps a window stored near the top-left corner from opening with its
			// caption outside the parent's client area.
			if (p.X < 0) { p.X = 0; }
			if (p.Y < 0) { p.Y = 0; }
			Location = p;	
			colorTop	= doc.wnd[nWndID].GetParamColor("Color_Top");
			colorBottom	= doc.wnd[nWndID].GetParamColor("Color_Bottom");

			// The document's back colour replaces the designer's LightGray.
			BackColor = doc.colorBack;
			
			// One ModCtl per child control; slot j is later bound to child j by ModCtlLoad.
			for (int j=0; j<this.doc.WndCtlCount(nWndID); j++)
			{						
				modCtl[j] = new ModCtl(this, doc, sys, j);
			}			
		}
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose; the base form then
			// frees the rest.
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Windows Form Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WndUsr));
			this.SuspendLayout();
			// 
			// WndUsr
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoSize = true;
			this.BackColor = System.Drawing.Color.LightGray;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(294, 275);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WndUsr";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.TopMost = true;
			this.Load += new System.EventHandler(this.OnLoad);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
			this.Shown += new System.EventHandler(this.OnShown);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnClosed);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
			this.Move += new System.EventHandler(this.OnMove);
			this.Resize += new System.EventHandler(this.OnResize);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// The window's own target parameters win; a negative (Generic) value falls back to the
		/// caller's argument, and a value still negative becomes 0. Example: Int_TargetCh -1 and
		/// _nCh 3 gives nCh 3, while both -1 gives 0.
		/// </summary>
		public void Init(int _nDev, int _nIO, int _nCh, int _nAux)
		{
			nDev = doc.wnd[nWndID].GetParamInt("Int_TargetDev");
			nIO  = doc.wnd[nWndID].GetParamInt("Int_TargetIO");
			nCh  = doc.wnd[nWndID].GetParamInt("Int_TargetCh");
			nAux = doc.wnd[nWndID].GetParamInt("Int_TargetAux");
			
			if (nDev < 0) { nDev = _nDev; }
			if (nIO  < 0) { nIO = _nIO; }
			if (nCh  < 0) { nCh = _nCh; }
			if (nAux < 0) { nAux = _nAux; }
			
			if (nDev < 0) { nDev = 0; }
			if (nIO < 0) { nIO = 0; }
			if (nCh < 0) { nCh = 0; }
			if (nAux < 0) { nAux = 0; }

			// Seeds the shuttle address with the window's own target so it has one before any
			// control is clicked; nAuxSelected is left as it was.
			nDevSelected = nDev;
			nIOSelected  = nIO;
			nChSelected  = nCh;
			// Controls must be loaded and added before ModCtlTabInit, which only picks controls
			// already created; OnShown calls ModCtlTabInit again once the form itself is up.
			ModCtlLoad();
			ModCtlTabInit();
		}

		/// <summary>
		/// Builds one flat list for the whole window: for each control, its type followed by all
		/// its parameters, with no separators. Two controls of three parameters each give eight
		/// strings.
		/// </summary>
		public void WndCopy()
		{
			ArrayList			str = new ArrayList();

			for (int i=0; i<doc.WndCtlCount(nWndID); i++)
			{			
				int nID = (int)doc.wnd[nWndID].nChildCtlID[i];
				str.Add(doc.ctl[nID].strType);
				for (int j=0; j<doc.ctl[nID].strParam.Count; j++) { str.Add(doc.ctl[nID].strParam[j]); }
			}
			this.ClipboardCopy(str);
		}

		/// <summary>
		/// Every window is closed before the record is removed and reopened afterwards, so no open
		/// form keeps using nWndID while doc.wnd changes.
		/// </summary>
		public void WndDelete()
		{
			parent.WndCloseAll();
			doc.WndDelete(nWndID);
			parent.WndShowAll();
		}

		/// <summary>
		/// GetFormat registers the named clipboard format if it does not exist yet; the list is
		/// then stored under that name.
		/// </summary>
		private void ClipboardCopy(ArrayList str)
		{
			DataFormats.Format	fmt = DataFormats.GetFormat("LM CONTROL");
			DataObject			dat = new DataObject(fmt.Name, str);

			Clipboard.SetDataObject(dat);
		}

		/// <summary>
		/// Acts only when this window targets the given device; windows for other devices are
		/// untouched.
		/// </summary>
		public void Block(int _nDev, bool bOn)
		{
			if (nDev == _nDev)
			{
				bBlock = bOn;
				if (bOn) { this.Cursor = Cursors.WaitCursor; }
				else { this.Cursor = Cursors.Arrow; }	
				for (int i=0; i<doc.WndCtlCount(nWndID); i++)
				{	
					modCtl[i].Block(bOn);
				}
			}
		}

		/// <summary>
		/// Each Meter control receives Int_MTR0 at its own address; other control types are
		/// skipped.
		/// </summary>
		public void UpdateMeters()
		{
			for (int i=0; i<doc.WndCtlCount(nWndID); i++)
			{
				if (modCtl[i].StrType() == "Meter")
				{
					modCtl[i].SetDat(doc.DatGet("Int_MTR0", modCtl[i].nDev, modCtl[i].nIO, modCtl[i].nCh, modCtl[i].nAux));
				}
			}
		}

		/// <summary>
		/// nCtlID is the global doc.ctl index, not a slot number; the layout matches one entry of
		/// the WndCopy list.
		/// </summary>
		public void ModCtlCopy(int nCtlID)
		{
			ArrayList			str = new ArrayList();
			str.Add(doc.ctl[nCtlID].strType);
			for (int j=0; j<doc.ctl[nCtlID].strParam.Count; j++) { str.Add(doc.ctl[nCtlID].strParam[j]); }
			this.ClipboardCopy(str);
		}

		/// <summary>
		/// If the clipboard holds no data in the "LM CONTROL" format, str is null and the first
		/// index throws inside the try, so it ends in the error box, just as a list with more
		/// parameters than the new control does.
		/// </summary>
		public void ModCtlPaste()
		{
			IDataObject dat		= Clipboard.GetDataObject();
			ArrayList	str		= (ArrayList)dat.GetData("LM CONTROL");

			try { 
				// The first string names the control type; ModCtlNew appends a control of that
				// type and loads it.
				if (ModCtlNew((string)str[0]))
				{
					// Assumes the new control is the last entry in doc.ctl; the remaining strings
					// overwrite its parameters by position.
					int nIdx = doc.CtlCount() - 1;
					for (int j=0; j<str.Count-1; j++) { doc.ctl[nIdx].strParam[j] = (string)str[j+1]; }
					// The pasted control is always placed at the top-left corner of the window.
					doc.ctl[nIdx].SetLocation(new Point(0, 0));
					ModCtlLoad();
				}
			} catch (Exception) 
			{ 		
				DlgMsgBox	dlg = new DlgMsgBox("Clipboard Paste Error", "Error", Color.Red, 0);
				dlg.ShowDialog();
			}
		}
		
		/// <summary>
		/// Returns false and changes nothing when doc.CtlNew refuses. Otherwise the new control is
		/// the last child, so a window that had 3 controls fills slot 3.
		/// </summary>
		public bool ModCtlNew(string strCtlType)
		{
			if (doc.CtlNew(nWndID, strCtlType))
			{
				int nCtlID = doc.WndCtlCount(nWndID) - 1;	
				modCtl[nCtlID] = new ModCtl(this, doc, sys, nCtlID);
				ModCtlLoad();
				return true;
			}
			return false;
		}

		/// <summary>
		/// nCtlID is the global doc.ctl index. ModCtlLoad then rebinds slots 0 to count-1 to the
		/// child list as it now stands.
		/// </summary>
		public void ModCtlDelete(int nCtlID)
		{
			doc.CtlDelete(nWndID, nCtlID);
			ModCtlLoad();
		}
		
		/// <summary>
		/// Returns true when the device's lock flags cover module strMod on side nIO; at security
		/// level 2 or above it always returns false. The nIO and nAux parameters hide the fields,
		/// but the device is always the window's nDev.
		/// </summary>
		public bool ModLocked(string strMod, int nIO, int nAux)
		{
			bool bDat = false;
			if (doc.nSecurityLevel < 2)
			{
				// Signal locks cover the level, polarity and every module whose name starts with
				// "DLY".
				if ( (nIO==0 && doc.nDevLock[nDev, Sys.nLockDevInSignal]!=0) || (nIO==1 && doc.nDevLock[nDev, Sys.nLockDevOutSignal]!=0) )
					{ if (strMod=="LVL0" || strMod=="POL0" || sys.SubString(strMod, 0, 3)=="DLY") { bDat = true; } }
				// EQ modules are told apart by the fourth character: "EQL0" (char 3 '0') falls
				// under the EQ lock, and "EQL1" ('1') only under the input GEQ lock below.
				if ( (nIO==0 && doc.nDevLock[nDev, Sys.nLockDevInEQ]!=0) || (nIO==1 && doc.nDevLock[nDev, Sys.nLockDevOutEQ]!=0) )
					{ if (sys.SubString(strMod, 0, 2)=="EQ" && sys.SubString(strMod, 3, 1)=="0") { bDat = true; } }
				if ( nIO==0 && doc.nDevLock[nDev, Sys.nLockDevInGEQ]!=0)
					{ if (sys.SubString(strMod, 0, 2)=="EQ" && sys.SubString(strMod, 3, 1)=="1") { bDat = true; } }
				if ( (nIO==0 && doc.nDevLock[nDev, Sys.nLockDevInXOver]!=0) || (nIO==1 && doc.nDevLock[nDev, Sys.nLockDevOutXOver]!=0) )
					{	if (sys.SubString(strMod, 0, 2)=="XR" || sys.SubString(strMod, 0, 2)=="XF") { bDat = true; } }
				// The compressor lock (input) and the limiter lock (output) also cover the meter
				// with aux 1.
				if ( nIO==0 && doc.nDevLock[nDev, Sys.nLockDevInComp]!=0 )
					{	if (sys.SubString(strMod, 0, 2)=="CM" || (nAux==1 && strMod=="MTR0")) { bDat = true; } }
				if ( nIO==1 && doc.nDevLock[nDev, Sys.nLockDevOutLimit]!=0 )
					{	if (sys.SubString(strMod, 0, 2)=="LM" || (nAux==1 && strMod=="MTR0")) { bDat = true; } }
				if ( nIO==1 && doc.nDevLock[nDev, Sys.nLockDevOutMix]!=0 )	// Mix Output Locked
					{	if (strMod=="MIX0") { bDat = true; } }
				if ( (nIO==0 && doc.nDevLock[nDev, Sys.nLockDevInName]!=0) || (nIO==1 && doc.nDevLock[nDev, Sys.nLockDevOutName]!=0) )
					{	if (strMod=="NCH0") { bDat = true; } }
				if (doc.nDevLock[nDev, Sys.nLockDevMute]!=0) // Mute Locked
					{	if (strMod=="MUT0") { bDat = true; } }
			}
			return bDat;
		}

		/// <summary>
		/// Removes every child control and adds back only the enabled ones. Disabled controls keep
		/// their slot and settings but are not shown until a later reload enables them.
		/// </summary>
		public void ModCtlLoad()
		{
			Controls.Clear();
			for (int j=0; j<doc.WndCtlCount(nWndID); j++)
			{	
				int nCtlID = (int)doc.wnd[nWndID].nChildCtlID[j];
				// Init must run first: the enable checks below use the address that ModCtl.Init
				// resolves for the control.
				modCtl[j].Init(nCtlID, nDev, nIO, nCh, nAux);
				modCtl[j].Location	= doc.ctl[nCtlID].GetParamRect("Rect_Window").Location;
				modCtl[j].Size		= doc.ctl[nCtlID].GetParamRect("Rect_Window").Size;
				modCtl[j].colorOff		= doc.ctl[nCtlID].GetParamColor("Color_Off");
				modCtl[j].colorOn		= doc.ctl[nCtlID].GetParamColor("Color_On");
				modCtl[j].colorTextOff	= doc.ctl[nCtlID].GetParamColor("Color_TextOff");
				modCtl[j].colorTextOn	= doc.ctl[nCtlID].GetParamColor("Color_TextOn");
				modCtl[j].bVertical		= doc.ctl[nCtlID].GetParamBool("Bool_Vertical");
				modCtl[j].nCount		= doc.ctl[nCtlID].GetParamInt("Int_Count");	
				// Stored as the highest allowed value, one less than the count that ModDatMax
				// returns for the module.
				modCtl[j].nDatMax		= doc.ModDatMax(nDev, doc.ctl[nCtlID].GetParamStr("Str_Module")) - 1;
				modCtl[j].SetText(doc.ctl[nCtlID].GetParamStr("Str_Name"));
				modCtl[j].nTextLength	= doc.ctl[nCtlID].GetParamInt("Int_TextLength");		
				// The five Int_Focus entries are the control's own focus id and then its left,
				// right, up and down neighbours, which ModCtlTab follows.
				modCtl[j].nFocusID		= doc.ctl[nCtlID].GetParamInt("Int_Focus", 0);
				modCtl[j].nFocusLeft	= doc.ctl[nCtlID].GetParamInt("Int_Focus", 1);
				modCtl[j].nFocusRight	= doc.ctl[nCtlID].GetParamInt("Int_Focus", 2);
				modCtl[j].nFocusUp		= doc.ctl[nCtlID].GetParamInt("Int_Focus", 3);
				modCtl[j].nFocusDown	= doc.ctl[nCtlID].GetParamInt("Int_Focus", 4);

				bool bEnable	= false;
				string strMod	= ModGetCtlStr(j, "Str_Module");
				string strProc	= ModGetCtlStr(j, "Str_Process");
				string strName	= ModGetCtlStr(j, "Str_Name");
				
				// Setup mode, an empty module, or existing data (DatGet other than Sys.nError)
				// enables the control; setup mode only lifts the data check, and the rules below
				// still apply.
				if (doc.bSetup || strMod=="" || doc.DatGet(datInfo.GetTitleFromMod(strMod), modCtl[j].nDev, modCtl[j].nIO, modCtl[j].nCh, modCtl[j].nAux)!=Sys.nError) { bEnable = true; }
					
				// Disabling Features
				if (strProc == "%P_MICSETUP")
				{
					// The mic setup button needs a connected port and a device that reports mics.
					if (!doc.bPortConnect || !doc.bDevMicExist[nDev]) { bEnable = false; }
				}
				if (doc.strProduct[nDev]!="XD" && strProc == "%P_FIRSETUP") { bEnable = false; }
				if (doc.strProduct[nDev]!="XD" && sys.SubString(strMod, 0, 2)=="XF") { bEnable = false; }
				// Hides controls whose channel lies beyond the device's input count (nIO 0) or
				// output count (any other nIO).
				if ( (modCtl[j].nIO==0 && modCtl[j].nCh>=doc.nDevChInCount[nDev]) || (modCtl[j].nIO!=0 && modCtl[j].nCh>=doc.nDevChOutCount[nDev]) ) { bEnable = false; }
				// A mix control's aux index selects an input, so it must be below the input count.
				if ( strMod=="MIX0" && modCtl[j].nAux>=doc.nDevChInCount[nDev] ) { bEnable = false; }
				// Modules with "EQ" and a fourth character '1' need a device for which ProductHigh
				// is true.
				if (!doc.ProductHigh(nDev) && sys.SubString(strMod, 0, 2)=="EQ" &&  sys.SubString(strMod, 3, 1)=="1") { bEnable = false; }
				if (ModLocked(strMod, modCtl[j].nIO, modCtl[j].nAux)) { bEnable = false; }
				// The mix-number label is hidden along with the output mix lock.
				if (doc.nSecurityLevel < 2 &&  modCtl[j].nIO==1 && doc.nDevLock[nDev, Sys.nLockDevOutMix]!=0 && strName=="%V_MIXNUM") 
				{ bEnable = false; }
					
				if (bEnable == true)
				{
					// BringToFront puts each added control on top, so a later control in the list
					// covers an earlier one that overlaps it.
					Controls.Add(modCtl[j]);
					modCtl[j].BringToFront();
				}
			}

			// Gain and mix windows are 64 pixels per channel plus 8: 4 input channels give a width
			// of 264.
			if (doc.wnd[nWndID].GetParamStr("Str_ID") == "WndGain") 
			{ 
				if (nIO == 0) { Width = doc.nDevChInCount[nDev]*64+8; }
				else		  { Width = doc.nDevChOutCount[nDev]*64+8; }
			}
			if (doc.wnd[nWndID].GetParamStr("Str_ID") == "WndMix") { Width = doc.nDevChInCount[nDev]*64+8; }
		}
		
		/// <summary>
		/// For each slot, builds its text from the control's Str_Name. Names starting with "%" are
		/// computed values, other names are literal with "%Ch" expanded, and an empty name shows
		/// the data string and also pushes the numeric value to the control.
		/// </summary>
		public void ModCtlDatUpdate()
		{
			string strText;
			int nCount;
			string strTitle, title;
			
			for (int j=0; j<doc.WndCtlCount(nWndID); j++)
			{	
				strText = "";
				
				{	
					int nCtlID	= modCtl[j].nCtlID;
					int nDev1	= modCtl[j].nDev;
					int nIO1	= modCtl[j].nIO;
					int nCh1	= modCtl[j].nCh;
					int nAux1	= modCtl[j].nAux;
				
					int nDat;
					string strDat;
					
					strTitle = datInfo.GetTitleFromMod(doc.ctl[nCtlID].GetParamStr("Str_Module"));	
					title = doc.ctl[nCtlID].GetParamStr("Str_Name");

					// Both the raw value and its formatted string are read once and shared by the
					// branches below.
					nDat  = doc.DatGet(strTitle, nDev1, nIO1, nCh1, nAux1);
					strDat = doc.DatGetStr(strTitle, nDev1, nIO1, nCh1, nAux1, true);
					
					// Resets visibility on every update.
					modCtl[j].Visible = true;
				
					if (title != "")
					{
						if (sys.SubString(title, 0, 1) == "%")
						{
							// Builds a channel caption such as "In 3: Kick" from the side, the
							// 1-based channel and the Int_NCH0 text; with no name it is just "In
							// 3".
							if (title =="%V_CH")
							{
								strDat = doc.DatGetStr("Int_NCH0", nDev1, nIO1, nCh1, nAux1, true);
								if (nIO1==0) { strText = "In "; } else { strText = "Out "; }
								strText += sys.NumToStr(nCh1+1);
								if (strDat != "") { strText = strText + ": " + strDat; }
							}
							if (title == "%V_DAT")
							{
								strText = strDat;
							}
							// Builds a filter summary such as "2 PEQ\n1 GEQ\nHP". Sections for
							// locked modules or missing data are left out, and an empty result
							// reads "Bypass".
							if (title == "%V_FILTER")
							{
								strText = "";
								if (!ModLocked("EQL0", nIO1, nAux1))
								{
									nCount = 0;
									for (int i=0; i<Sys.nPEQBandMax; i++)
									{
										// Counts PEQ bands whose Int_EQb0 is 0 and whose Int_EQL0
										// user value is non-zero.
										if (doc.DatGet("Int_EQb0", nDev1, nIO1, nCh1, i)==0 && doc.DatGetUsr("Int_EQL0", nDev1, nIO1, nCh1, i)!=0) { nCount++; }
									}
									if (nCount>0) { strText = sys.NumToStr(nCount) + " PEQ\n";}
								}
								if (!ModLocked("EQL1", nIO1, nAux1) && doc.IsDatExist("Int_EQL1", nDev1, nIO1, nCh1))
								{
									nCount = 0;
									for (int i=0; i<Sys.nGEQBandMax; i++)
									{
										if (doc.DatGet("Int_EQb1", nDev1, nIO1, nCh1, 0)==0 && doc.DatGetUsr("Int_EQL1", nDev1, nIO1, nCh1, i)!=0) { nCount++; }
									}
									if (nCount>0) { strText +=  sys.NumToStr(nCount) + " GEQ\n";}
								}
								if (!ModLocked("XRT0", nIO1, nAux1) && doc.IsDatExist("Int_XRT0", nDev1, nIO1, nCh1))
								{
									nCount = 0;
									for (int i=0; i<2; i++)
									{
										// Aux 0 adds 1 and aux 1 adds 2, so 1 reads "HP", 2 reads
										// "LP" and 3 (both set) reads "BP".
										if (doc.DatGet("Int_XRT0", nDev1, nIO1, nCh1, i)!=0) { if (i==0) { nCount += 1; } else { nCount += 2; }}
									}
									if (nCount>0) { if (nCount==1) { strText += "HP"; } else if (nCount==2) { strText += "LP"; } else if (nCount==3) { strText += "BP"; }}
								}
								if (strText=="") { strText = "Bypass"; }
							}
							else if (title == "%V_MIXNUM")
							{
								// Concatenates the 1-based numbers of the non-zero mix points:
								// inputs 1 and 3 give "13", and none gives "Off".
								nCount = 0;
								strText = "";
								for (int i=0; i<doc.DatGetCount("Int_MIX0", nDev1, nIO1, nCh1); i++)
								{
									if (doc.DatGet("Int_MIX0", nDev1, nIO1, nCh1, i)!=0) { strText += sys.NumToStr(i+1); }
								}
								if (strText=="") { strText = "Off"; }
							}
							else if (title == "%V_DELAY")
							{
								// Temperature factor: at Int_DelayTemp 20 it is
								// sqrt(400.4*293.15), about 342.6. A value of 960 gives
								// 960*342.6/96000 = 3.43 m, or 11.24 ft after the inch conversion.
								double dTempDelay	= System.Math.Pow(400.4 * (273.15+doc.config.GetParamInt("Int_DelayTemp")), 0.5);
								// Any unit other than "m" or "ft" falls back to the module's own
								// formatted string.
								if (doc.config.GetParamStr("Str_DelayUnit") == "m") { strText = sys.NumToStr(nDat*dTempDelay/96000,2) + " m"; }
								else if (doc.config.GetParamStr("Str_DelayUnit") == "ft") { strText = sys.NumToStr(nDat*dTempDelay/(96000)*100/2.54/12, 2) + " ft"; }
								else { strText = strDat; }
							}
							else if (title == "%V_DELAYM" || title == "%V_DELAYFT")
							{
								// These two names force their unit regardless of the configured
								// Str_DelayUnit.
								double dTempDelay	= System.Math.Pow(400.4 * (273.15+doc.config.GetParamInt("Int_DelayTemp")), 0.5);
								if (title == "%V_DELAYM") { strText = sys.NumToStr(nDat*dTempDelay/96000, 2) + " m"; }
								else { strText = sys.NumToStr(nDat*dTempDelay/(96000)*100/2.54/12, 2) + " ft"; }
							}
							else if (title == "%V_EQBWQ")
							{
								// Q = 2^((n+2)/200) / (2^((n+2)/100) - 1); for n = 98 this is
								// 1.414/1, shown as "Q=1.414".
								double dQ = System.Math.Pow(2, (nDat+2d)/200);
								dQ /= (System.Math.Pow(2, (nDat+2d)/100)-1);
								strText = "Q=" + sys.NumToStr(dQ, 3);
							}
						}
						else
						{
							// Inserts ":" and the channel name after "%Ch", then removes "%Ch":
							// "Gain %Ch" with name Kick becomes "Gain :Kick", and with no name
							// just "Gain ".
							int nPos = title.IndexOf("%Ch");
							if (nPos >= 0)
							{
								string strHostCh = doc.DatGetStr("Int_NCH0", nDev1, nIO1, nCh1, 0, false);
								if (strHostCh != "") { title = title.Insert(nPos+3, ":"+strHostCh); }
								title = title.Remove(nPos, 3);
							}
							strText = title;
						}
					}
					else
					{
						// Channel-name data is shown as text only; every other title also sets the
						// control's value.
						if (strTitle!="Int_NCH0") { modCtl[j].SetDat(doc.DatGet(strTitle, nDev1, nIO1, nCh1, nAux1)); }
						strText = strDat;
					}
				}
				
				// Graph controls are redrawn on every update.
				if (modCtl[j].StrType() == "Graph") { modCtl[j].ScreenRedraw(); }

				// Checked after the branches, so the device status overrides whatever text was
				// built above.
				if (title == "%V_STATUS") { strText = doc.strStatus[nDev]; }

				modCtl[j].SetText(strText);
			}	
			// One repaint of the form after all slots are updated.
			this.Invalidate();
		}

		/// <summary>
		/// Entry point when control nID reports input nDat. Buttons open or close child windows,
		/// run "%P" procedures or toggle data; faders write the value; shuttles step the
		/// highlighted data.
		/// </summary>
		public void ModCtlSignal(int nID, int nDat)
		{
			int i,j;
			
			int nCtlID = modCtl[nID].nCtlID;
			// Data title of the control's own module; used for plain button toggles and faders.
			string strTitle = datInfo.GetTitleFromMod(doc.ctl[nCtlID].GetParamStr("Str_Module"));	

			// Button
			if (modCtl[nID].StrType() == "Button")
			{
				string strChildID	= doc.ctl[nCtlID].GetParamStr("Str_ChildID");
				string strProc		= doc.ctl[nCtlID].GetParamStr("Str_Process");
			
				// Buttons with a child window id open or close that window instead of writing
				// data.
				if (strChildID != "")
				{
					// Reset all other buttons
					for (i=0; i<doc.nWndCount; i++) { 
						for (j=0; j<doc.WndCtlCount(i); j++) {
							// Buttons that open the same child window act as a radio group across
							// all windows, but only below security level 2. Only the pressed
							// button itself (slot nID of this window) is skipped.
							if (doc.nSecurityLevel<2 && strChildID == doc.ctl[(int)doc.wnd[i].nChildCtlID[j]].GetParamStr("Str_ChildID") && (i != nWndID || nID != j) && parent.wndUsr[i].modCtl[j]!=null) { parent.wndUsr[i].modCtl[j].SetDat(0); }
						}
					}	
					// A released button (0) closes the child; a pressed one opens it at this
					// control's address.
					if (nDat == 0) 
					{
						parent.WndClose(strChildID);
					}
					else 
					{ 
						// The meter window needs a connection; offline, the button is forced back
						// up instead of opening the window.
						if (!doc.bPortConnect && strChildID=="WndMeter") { parent.OfflineMsgBox(); modCtl[nID].SetDat(0); modCtl[nID].BtnRelease(); }
						else { parent.WndShow(strChildID, modCtl[nID].nDev, modCtl[nID].nIO, modCtl[nID].nCh, modCtl[nID].nAux, false); }	
					}
				}
				else
				{
					// A button with no procedure and no child id does nothing apart from the
					// refresh and release below.
					if (strProc != "")
					{
						if (sys.SubString(strProc, 0, 2) == "%P")
						{
							// Sets every PEQ band to the fixed values shown, after confirmation.
							if (strProc == "%P_PEQRESET") 
							{
								DlgMsgBox dlg = new DlgMsgBox("Are you sure to reset all PEQ bands?", "Confirm", Color.Red, 1);
								if (dlg.ShowDialog() == DialogResult.OK) {
								for (j=0; j<Sys.nPEQBandMax; j++) 
								{ 
									doc.DatSet("Int_EQL0", nDev, nIO, nCh, j, 120, true, true);
									doc.DatSet("Int_EQF0", nDev, nIO, nCh, j, 980, true, true);
									doc.DatSet("Int_EQB0", nDev, nIO, nCh, j, 31, true, true);
									doc.DatSet("Int_EQb0", nDev, nIO, nCh, j,  0, true, true);
								}}
							}
							if (strProc == "%P_GEQRESET") 
							{
								DlgMsgBox dlg = new DlgMsgBox("Are you sure to reset all GEQ bands?", "Confirm", Color.Red, 1);
								if (dlg.ShowDialog() == DialogResult.OK) {
								// Sets every GEQ band level to 120 and Int_EQb1 aux 0 to 0.
								for (j=0; j<Sys.nGEQBandMax; j++) { doc.DatSet("Int_EQL1", nDev, nIO, nCh, j, 120, true, true); }
								doc.DatSet("Int_EQb1", nDev, nIO, nCh, 0, 0, true, true);
								}
							}
							// Reopens this window's layout on the channel picked in the dialog,
							// with aux 1.
							if (strProc == "%P_CHANGECH") 
							{
								DlgSetupCh		dlg = new DlgSetupCh(doc, nDev, nIO, nCh);
								if (dlg.ShowDialog() == DialogResult.OK) {
									string str = doc.wnd[nWndID].GetParamStr("Str_ID");
									parent.WndShow(str, nDev, nIO, dlg.nCh, 1, false);
								}
							}
							else if (strProc == "%P_GRAPHOPTION") 
							{
								// Leaves i at the control count when the window has no Graph, and
								// the dialog is then skipped.
								for (i=0; i<doc.WndCtlCount(nWndID); i++) { if (modCtl[i].StrType()=="Graph") { break; } }
								if (i< doc.WndCtlCount(nWndID))
								{
									DlgSetupSysWnd	dlg = new DlgSetupSysWnd(this, doc, sys, nDev);
									dlg.checkBoxPlot1.Checked		= doc.bGraphPlotCh[0];		
									dlg.checkBoxPlot2.Checked		= doc.bGraphPlotCh[1];		
									dlg.checkBoxPlot3.Checked		= doc.bGraphPlotCh[2];	
									dlg.checkBoxPlot4.Checked		= doc.bGraphPlotCh[3];	
									dlg.checkBoxPlot5.Checked		= doc.bGraphPlotCh[4];		
									dlg.checkBoxPlot6.Checked		= doc.bGraphPlotCh[5];		
									dlg.checkBoxPlot7.Checked		= doc.bGraphPlotCh[6];		
									dlg.checkBoxPlot8.Checked		= doc.bGraphPlotCh[7];	
									dlg.checkBoxPEQ.Checked			= doc.bGraphPlotPEQ;
									dlg.checkBoxGEQ.Checked			= doc.bGraphPlotGEQ;
									dlg.checkBoxMag.Checked			= doc.bGraphPlotMag;
									dlg.checkBoxPhase.Checked		= doc.bGraphPlotPhase;
									// Copies the options back only on OK; Invalidate(true)
									// repaints the children so graphs pick them up.
									if (dlg.ShowDialog() == DialogResult.OK) {
										doc.bGraphPlotCh[0]		= dlg.checkBoxPlot1.Checked;
										doc.bGraphPlotCh[1]		= dlg.checkBoxPlot2.Checked;
										doc.bGraphPlotCh[2]		= dlg.checkBoxPlot3.Checked;
										doc.bGraphPlotCh[3]		= dlg.checkBoxPlot4.Checked;
										doc.bGraphPlotCh[4]		= dlg.checkBoxPlot5.Checked;
										doc.bGraphPlotCh[5]		= dlg.checkBoxPlot6.Checked;
										doc.bGraphPlotCh[6]		= dlg.checkBoxPlot7.Checked;
										doc.bGraphPlotCh[7]		= dlg.checkBoxPlot8.Checked;
										doc.bGraphPlotPEQ		= dlg.checkBoxPEQ.Checked;
										doc.bGraphPlotGEQ		= dlg.checkBoxGEQ.Checked;
										doc.bGraphPlotMag		= dlg.checkBoxMag.Checked;
										doc.bGraphPlotPhase		= dlg.checkBoxPhase.Checked;
										this.Invalidate(true);
									}
									// Clears the pressed state whether or not the dialog was
									// accepted.
									modCtl[nID].bBtnPressed = false;
								}
							}
							else if (strProc == "%P_TARGETEQAUX") 
							{
								// Stores the control's Int_TargetAux on the control itself as its
								// EQ target number.
								modCtl[nID].nEQCtlNum = doc.ctl[nCtlID].GetParamInt("Int_TargetAux");
							}
							else if (strProc == "%P_TARGETXAUX") 
							{
								modCtl[nID].nXCtlNum = doc.ctl[nCtlID].GetParamInt("Int_TargetAux");
							}
							else if (strProc == "%P_RESET") 
							{
								DlgMsgBox		dlg = new DlgMsgBox("Are you sure to reset all data? Make sure to lower system volume before proceeding.", "Warning", Color.Red, 1);
								if (dlg.ShowDialog() == DialogResult.OK) {
									// Reloads the device data through XmlDatOpen and then pushes
									// all of it to the device.
									doc.XmlDatOpen(nDev, true, "");
									parent.SendAll(nDev, true);
								}
							}
							else if (strProc == "%P_PRESETS") 
							{
								DlgSetupProg		dlg = new DlgSetupProg(doc, sys, nDev, parent.port[nDev].bConnect);
								if (dlg.ShowDialog() == DialogResult.OK) 
								{
									if (dlg.nOption == 0) 
									{
										// Sends only when opening the file succeeded.
										if (doc.XmlDatOpen(nDev, false, "")) { parent.SendAll(nDev, true); }
									}
									else if (dlg.nOption == 1) 
									{
										// Confirms, then has the device's port Download the chosen
										// .xpdt file.
										DlgMsgBox dlgMsg = new DlgMsgBox("This action will erase current data in the device. Preset 1 will be recalled after the action. Proceed?", "Confirm", Color.Blue, 1);
										if (dlgMsg.ShowDialog() == DialogResult.OK) {
											OpenFileDialog		dlgOpen = new OpenFileDialog();
											dlgOpen.Filter = "Packed Data files (*.xpdt)|*.xpdt";
											if (dlgOpen.ShowDialog() == DialogResult.OK)
											{
												parent.port[nDev].Download(dlgOpen.FileName);
											}        
										}
									}
									else if (dlg.nOption == 2) 
									{ 
										// Saves either all data or a part, as the checkbox
										// selects.
										DlgSetupPartialSave dlgSave = new DlgSetupPartialSave(doc, sys, nDev);
										if (dlgSave.ShowDialog() == DialogResult.OK)
										{
											if (dlgSave.checkBoxAll.Checked) { doc.XmlDatSave(nDev, "", true); }	
											else { doc.XmlDatSave(nDev, "", false); }	
										}
									}
									else if (dlg.nOption == 3) 
									{
										DlgMsgBox dlgMsg = new DlgMsgBox("Preset 1 will be recalled after the action. Proceed?", "Confirm", Color.Blue, 1);
										if (dlgMsg.ShowDialog() == DialogResult.OK) {
											// Confirms, then has the device's port Upload into the
											// chosen .xpdt file.
											SaveFileDialog		dlgOpen = new SaveFileDialog();
											dlgOpen.Filter = "Packed Data files (*.xpdt)|*.xpdt";
											if (dlgOpen.ShowDialog() == DialogResult.OK)
											{
												parent.port[nDev].Upload(dlgOpen.FileName);
											}
										}
									}
									else if (dlg.nOption == 4) 
									{
										// Recalls the preset at the combo index.
										parent.ProgRecall(nDev, dlg.comboBoxNum.SelectedIndex);
									}
									else
									{													
										// The name is sent padded with spaces to nProgNameLen
										// characters, one character per call, before the store.
										for (i=0; i<Sys.nProgNameLen; i++)
										{	
											char chBuff;
											if (i<dlg.textBoxName.Text.Length) { chBuff = dlg.textBoxName.Text[i]; } else { chBuff = ' '; }
											parent.ProgName(nDev, i, sys.CharEncode(chBuff)); 
										}
										// The store follows the name, using the same preset index.
										parent.ProgStore(nDev, dlg.comboBoxNum.SelectedIndex); 
									}
								}
							}
							else if (strProc == "%P_FIRSETUP") 
							{
								DlgSetupFIR		dlg = new DlgSetupFIR(doc, sys, nDev);
								dlg.ShowDialog();
							}
							else if (strProc == "%P_MICSETUP") 
							{
								// A type index of 0 disables a mic channel. The enable, phantom
								// and gain settings go out as three separate steps, in that order.
								DlgSetupMic dlg = new DlgSetupMic(doc, nDev);
								if (dlg.ShowDialog() == DialogResult.OK)
								{
									if (dlg.comboBoxType1.SelectedIndex == 0) { doc.bDevMicEnable[nDev, 0] = false; } else { doc.bDevMicEnable[nDev, 0] = true; }
									if (dlg.comboBoxType2.SelectedIndex == 0) { doc.bDevMicEnable[nDev, 1] = false; } else { doc.bDevMicEnable[nDev, 1] = true; }
									if (dlg.comboBoxType3.SelectedIndex == 0) { doc.bDevMicEnable[nDev, 2] = false; } else { doc.bDevMicEnable[nDev, 2] = true; }
									if (dlg.comboBoxType4.SelectedIndex == 0) { doc.bDevMicEnable[nDev, 3] = false; } else { doc.bDevMicEnable[nDev, 3] = true; }
									if (dlg.comboBoxType5.SelectedIndex == 0) { doc.bDevMicEnable[nDev, 4] = false; } else { doc.bDevMicEnable[nDev, 4] = true; }
									if (dlg.comboBoxType6.SelectedIndex == 0) { doc.bDevMicEnable[nDev, 5] = false; } else { doc.bDevMicEnable[nDev, 5] = true; }
									if (dlg.comboBoxType7.SelectedIndex == 0) { doc.bDevMicEnable[nDev, 6] = false; } else { doc.bDevMicEnable[nDev, 6] = true; }
									if (dlg.comboBoxType8.SelectedIndex == 0) { doc.bDevMicEnable[nDev, 7] = false; } else { doc.bDevMicEnable[nDev, 7] = true; }
									parent.SendClear();
									// One batch holds a %MP0 entry per existing input, with the
									// channel index as the fourth argument and 1 or 0 as the
									// value.
									for(i=0; i<doc.nDevChInCount[nDev]; i++) { if (doc.bDevMicEnable[nDev, i]) { parent.SendAdd("%MP0", -1, -1, i, -1, 1); } else { parent.SendAdd("%MP0", -1, -1, i, -1, 0); } }
									parent.Send(nDev, true);
									
									if (!dlg.checkBoxPhantom1.Checked) { doc.bDevMicPhantom[nDev, 0] = false; } else { doc.bDevMicPhantom[nDev, 0] = true; }
									if (!dlg.checkBoxPhantom2.Checked) { doc.bDevMicPhantom[nDev, 1] = false; } else { doc.bDevMicPhantom[nDev, 1] = true; }
									if (!dlg.checkBoxPhantom3.Checked) { doc.bDevMicPhantom[nDev, 2] = false; } else { doc.bDevMicPhantom[nDev, 2] = true; }
									if (!dlg.checkBoxPhantom4.Checked) { doc.bDevMicPhantom[nDev, 3] = false; } else { doc.bDevMicPhantom[nDev, 3] = true; }
									if (!dlg.checkBoxPhantom5.Checked) { doc.bDevMicPhantom[nDev, 4] = false; } else { doc.bDevMicPhantom[nDev, 4] = true; }
									if (!dlg.checkBoxPhantom6.Checked) { doc.bDevMicPhantom[nDev, 5] = false; } else { doc.bDevMicPhantom[nDev, 5] = true; }
									if (!dlg.checkBoxPhantom7.Checked) { doc.bDevMicPhantom[nDev, 6] = false; } else { doc.bDevMicPhantom[nDev, 6] = true; }
									if (!dlg.checkBoxPhantom8.Checked) { doc.bDevMicPhantom[nDev, 7] = false; } else { doc.bDevMicPhantom[nDev, 7] = true; }
									parent.SendClear();
									// The phantom batch mirrors the enable batch, using %PH0.
									for(i=0; i<doc.nDevChInCount[nDev]; i++) { if (doc.bDevMicPhantom[nDev, i]) { parent.SendAdd("%PH0", -1, -1, i, -1, 1); } else { parent.SendAdd("%PH0", -1, -1, i, -1, 0); } }
									parent.Send(nDev, true);
		
									// Gains are written only for channels the device has, so the
									// extra combos on a small device are ignored.
									if (doc.nDevChInCount[nDev]>=1) {doc.DatSet("Int_MIC0", nDev, 0, 0, 0, dlg.comboBoxGain1.SelectedIndex, true, true); }
									if (doc.nDevChInCount[nDev]>=2) {doc.DatSet("Int_MIC0", nDev, 0, 1, 0, dlg.comboBoxGain2.SelectedIndex, true, true); }
									if (doc.nDevChInCount[nDev]>=3) {doc.DatSet("Int_MIC0", nDev, 0, 2, 0, dlg.comboBoxGain3.SelectedIndex, true, true); }
									if (doc.nDevChInCount[nDev]>=4) {doc.DatSet("Int_MIC0", nDev, 0, 3, 0, dlg.comboBoxGain4.SelectedIndex, true, true); }
									if (doc.nDevChInCount[nDev]>=5) {doc.DatSet("Int_MIC0", nDev, 0, 4, 0, dlg.comboBoxGain5.SelectedIndex, true, true); }
									if (doc.nDevChInCount[nDev]>=6) {doc.DatSet("Int_MIC0", nDev, 0, 5, 0, dlg.comboBoxGain6.SelectedIndex, true, true); }
									if (doc.nDevChInCount[nDev]>=7) {doc.DatSet("Int_MIC0", nDev, 0, 6, 0, dlg.comboBoxGain7.SelectedIndex, true, true); }
									if (doc.nDevChInCount[nDev]>=8) {doc.DatSet("Int_MIC0", nDev, 0, 7, 0, dlg.comboBoxGain8.SelectedIndex, true, true); }
								}
							}
							else if (strProc == "%P_DEVICE") 
							{
								// Device settings need a connection; offline, only the message is
								// shown.
								if (!doc.bPortConnect) { parent.OfflineMsgBox(); }
								else
								{
									DlgSetupDevice		dlg = new DlgSetupDevice(doc, sys, nDev);
									if (dlg.ShowDialog() == DialogResult.OK)
									{
										doc.strDevName[nDev] = dlg.textBoxName.Text;
										
										// The name goes out as exactly 16 %ND0 messages, one
										// encoded character each, padded with spaces; the
										// character index travels in the fourth argument.
										for (i=0; i<16; i++)
										{	
											char chBuff;
											if (i<dlg.textBoxName.Text.Length) { chBuff = dlg.textBoxName.Text[i]; } else { chBuff = ' '; }
											parent.Send(true,"%ND0", nDev, -1, -1, i, -1, sys.CharEncode(chBuff));
										}
										// A new device number is sent only when it changed, after
										// the notice.
										if (nDev != dlg.comboBoxDevNum.SelectedIndex) { 
											DlgMsgBox dlgMsg = new DlgMsgBox("Changing the device number requires closing and reopening LM CONTROL to take effect", "Message", Color.Blue, 0);
											dlgMsg.ShowDialog();
											parent.Send(true,"%nD0", nDev, -1, -1, 1, -1, dlg.comboBoxDevNum.SelectedIndex);
										}
										
										// Each address octet is parsed from its own box and stored
										// in the document's single set of network fields.
										doc.nDevIP[0]		= sys.StrToInt32(dlg.textBoxIP1.Text);
										doc.nDevIP[1]		= sys.StrToInt32(dlg.textBoxIP2.Text);
										doc.nDevIP[2]		= sys.StrToInt32(dlg.textBoxIP3.Text);
										doc.nDevIP[3]		= sys.StrToInt32(dlg.textBoxIP4.Text);
										doc.nDevGateway[0]	= sys.StrToInt32(dlg.textBoxGateway1.Text);
										doc.nDevGateway[1]	= sys.StrToInt32(dlg.textBoxGateway2.Text);
										doc.nDevGateway[2]	= sys.StrToInt32(dlg.textBoxGateway3.Text);
										doc.nDevGateway[3]	= sys.StrToInt32(dlg.textBoxGateway4.Text);
										doc.nDevSubnet[0]	= sys.StrToInt32(dlg.textBoxSubnet1.Text);
										doc.nDevSubnet[1]	= sys.StrToInt32(dlg.textBoxSubnet2.Text);
										doc.nDevSubnet[2]	= sys.StrToInt32(dlg.textBoxSubnet3.Text);
										doc.nDevSubnet[3]	= sys.StrToInt32(dlg.textBoxSubnet4.Text);
										doc.nDevNetworkID	= sys.StrToInt32(dlg.textBoxNetworkID.Text);
										parent.Send(true, "%nN0", nDev, -1, -1, -1, -1, doc.nDevNetworkID);

										parent.SendClear();
										// One batch of 12 %EN0 values: indexes 0 to 3 are the IP,
										// 4 to 7 the gateway and 8 to 11 the subnet.
										for (i=0; i<4;  i++) { parent.SendAdd("%EN0", -1, -1, i, -1, doc.nDevIP[i]); }
										for (i=4; i<8;  i++) { parent.SendAdd("%EN0", -1, -1, i, -1, doc.nDevGateway[i-4]); }
										for (i=8; i<12; i++) { parent.SendAdd("%EN0", -1, -1, i, -1, doc.nDevSubnet[i-8]); }
										parent.Send(nDev, true);
										
										// Only security level 3 sets and sends the OEM preset
										// number.
										if (doc.nSecurityLevel==3) { doc.nDevOemProgNum[nDev] = dlg.comboBoxPresets.SelectedIndex; parent.Send(true,"%PO0", nDev, -1, -1, -1, -1, doc.nDevOemProgNum[nDev]); }
									}
								}
							}
							// Procedure buttons are momentary: after any "%P" procedure the button
							// is set back to 0.
							modCtl[nID].SetDat(0);
						}
					}
					else
					{
						// A pressed toggle writes the top value, DatMax - 1 (1 when DatMax is 2),
						// and a released one writes 0.
						if (modCtl[nID].nDat != 0)
						{
							doc.DatSet(strTitle, modCtl[nID].nDev, modCtl[nID].nIO, modCtl[nID].nCh, modCtl[nID].nAux, doc.DatMax(nDev, strTitle)-1, true, true);
						}
						else
						{
							doc.DatSet(strTitle, modCtl[nID].nDev, modCtl[nID].nIO, modCtl[nID].nCh, modCtl[nID].nAux, 0, true, true);
						}
					}
				
					// Refreshes every window so views of the same data agree, then releases the
					// button.
					parent.WndDatUpdateAll();
					modCtl[nID].BtnRelease();
					
				}			
			}
			
			// Fader
			if ((modCtl[nID]).StrType() == "Fader")
			{
				// Writes the fader value and shows the stored value's formatted string at once.
				doc.DatSet(strTitle, modCtl[nID].nDev, modCtl[nID].nIO, modCtl[nID].nCh, modCtl[nID].nAux, nDat, true, true);
				modCtl[nID].SetText(doc.DatGetStr(strTitle, modCtl[nID].nDev, modCtl[nID].nIO, modCtl[nID].nCh, modCtl[nID].nAux, true));
			}

			if ((modCtl[nID]).StrType() == "Shuttle")
			{
				// The control is repainted before the step is applied.
				modCtl[nID].Update();
				ModShuttle(nDat);
			}
		}

		/// <summary>
		/// Steps the highlighted data by one entry of the module's Int_DataScale. The size of nDat
		/// picks the entry, 1-based, and its sign sets the direction: nDat -2 subtracts entry 1.
		/// Channel names, locked modules and a ModIdx result not above 0 are ignored.
		/// </summary>
		public void ModShuttle(int nDat)
		{
			string strModSelected = datInfo.GetModFromTitle(strTitleSelected);		
			int nModIdx = doc.ModIdx(strModSelected);
			
			if (nModIdx > 0)
			{					
				if (strTitleSelected != "Int_NCH0" && !ModLocked(strModSelected, nIOSelected, nAuxSelected))
				{
					int nPlus = doc.mod[nModIdx].GetParamInt("Int_DataScale", System.Math.Abs(nDat)-1);
					if (nDat < 0) { nPlus *= -1; }
					int nBuff = doc.DatGet(strTitleSelected, nDevSelected, nIOSelected, nChSelected, nAuxSelected) + nPlus;

					// Stepping input Int_XRT0 to 4 or more returns without writing.
					if (nIOSelected==0 && strTitleSelected == "Int_XRT0" && nBuff >= 4) { return; }	

					doc.DatSet(strTitleSelected, nDevSelected, nIOSelected, nChSelected, nAuxSelected, nBuff, true, true);			
					parent.WndDatUpdateAll();
					// Repaints the form now instead of waiting for the message queue.
					this.Update();
				}
			}
		}

		/// <summary>
		/// The first click highlights the control and makes it the shuttle and keyboard target. A
		/// click on an already highlighted control opens its inline text box, if its Int_TextLength
		/// is 0 or more.
		/// </summary>
		public void TextClicked(int nID)
		{
			// Any pending text edit is committed and all windows refreshed before the selection
			// changes.
			TextUpdate();
			parent.WndDatUpdateAll();
			if (!modCtl[nID].bHighlight)
			{
				for (int i=0; i<doc.WndCtlCount(nWndID); i++) { modCtl[i].bHighlight = false; }
				strTitleSelected	= datInfo.GetTitleFromMod(ModGetCtlStr(nID, "Str_Module"));		
				nModSelected		= nID;
				nDevSelected		= modCtl[nID].nDev;
				nIOSelected			= modCtl[nID].nIO;
				nChSelected			= modCtl[nID].nCh;
				nAuxSelected		= modCtl[nID].nAux;
				modCtl[nID].bHighlight = true;
				this.Invalidate(true);
			}
			else
			{	
				if (ModGetCtlInt(nID, "Int_TextLength") >= 0)
				{
					strTitleSelected = datInfo.GetTitleFromMod(ModGetCtlStr(nID, "Str_Module"));
					modCtl[nID].bTextClicked = true;
					modCtl[nID].textBox.Visible = true;
					modCtl[nID].textBox.Text = modCtl[nID].strName;
					modCtl[nID].textBox.Focus();
					modCtl[nID].textBox.SelectAll();
				}
			}
		}

		/// <summary>
		/// Every slot flagged bTextModified has its text box value written to its data. The control
		/// then shows the stored value as formatted by the document, not the raw typed text.
		/// </summary>
		public void TextUpdate()
		{
			for (int i=0; i<doc.WndCtlCount(nWndID); i++) 
			{ 
				if (modCtl[i].bTextModified) 
				{ 
					string strTitle = datInfo.GetTitleFromMod(doc.ctl[modCtl[i].nCtlID].GetParamStr("Str_Module"));
					doc.DatSet(strTitle, modCtl[i].nDev, modCtl[i].nIO, modCtl[i].nCh, modCtl[i].nAux, modCtl[i].textBox.Text);
					modCtl[i].strName = "";
					modCtl[i].SetText(doc.DatGetStr(strTitle, modCtl[i].nDev, modCtl[i].nIO, modCtl[i].nCh, modCtl[i].nAux, true));
				} 
			}	
		}

		/// <summary>
		/// Copies each slot's current position and size back into its control record.
		/// </summary>
		public void ModCtlSaveWnd()
		{		
			for (int i=0; i<doc.WndCtlCount(nWndID); i++)
			{	
				int nID = (int)doc.wnd[nWndID].nChildCtlID[i];
				Ctl ctl = doc.ctl[nID];
				ctl.SetParamRect("Rect_Window", new Rectangle(modCtl[i].Location, modCtl[i].Size));
			}	
		}

		/// <summary>
		/// These accessors return 0 or "" for an empty slot; nID must still be inside the slot
		/// array.
		/// </summary>
		public int ModGetCtlInt(int nID, string str)
		{
			if (modCtl[nID] != null)
			{
				return doc.ctl[modCtl[nID].nCtlID].GetParamInt(str);
			}
			return 0;
		}
		public int ModGetCtlInt(int nID, string str, int nPos)
		{
			if (modCtl[nID] != null)
			{
				return doc.ctl[modCtl[nID].nCtlID].GetParamInt(str, nPos);
			}
			return 0;
		}
		public string ModGetCtlStr(int nID, string str)
		{
			if (modCtl[nID] != null)
			{
				return doc.ctl[modCtl[nID].nCtlID].GetParamStr(str);
			}
			return "";
		}

		/// <summary>
		/// nMenuItem 0 edits the control, 2 copies it and 3 deletes it; any other value only builds
		/// the unused dialog. j is the global doc.ctl index.
		/// </summary>
		public void MenuCtlClick(string strType, int nID, int nMenuItem)
		{
			int i, j;
			Ctl ctl;
			DlgSetupControl dlg = new DlgSetupControl(sys);					
			j = modCtl[nID].nCtlID;
			ctl = doc.ctl[j];
			if (nMenuItem == 0)
			{
				dlg.strType = strType;	
				dlg.textBoxWnd.Text		= ctl.GetParamRaw("Rect_Window");
				dlg.comboBoxMod.Text	= ctl.GetParamStr("Str_Module");
			
				// Each combo starts with "Generic" at index 0, so a stored target of -1 maps to
				// index 0 and index k to target k-1.
				dlg.comboBoxDev.Items.Add("Generic"); 
				for (i=0; i<Sys.nDevMax; i++) { dlg.comboBoxDev.Items.Add("Dev"+sys.NumToStr(i+1));	}
				dlg.comboBoxIO.Items.Add("Generic");
				dlg.comboBoxIO.Items.Add("In");
				dlg.comboBoxIO.Items.Add("Out");
				dlg.comboBoxCh.Items.Add("Generic"); 
				for (i=0; i<Sys.nChMax; i++) { dlg.comboBoxCh.Items.Add(sys.NumToStr(i+1)); }
				dlg.comboBoxAux.Items.Add("Generic");
				for (i=0; i<31; i++) { dlg.comboBoxAux.Items.Add(sys.NumToStr(i+1)); }
				
				dlg.comboBoxDev.SelectedIndex = ctl.GetParamInt("Int_TargetDev") + 1;
				dlg.comboBoxIO.SelectedIndex  = ctl.GetParamInt("Int_TargetIO") + 1;
				dlg.comboBoxCh.SelectedIndex  = ctl.GetParamInt("Int_TargetCh") + 1;
				dlg.comboBoxAux.SelectedIndex = ctl.GetParamInt("Int_TargetAux") + 1;
				
				dlg.comboBoxMod.Items.Add("");
				for (i=0; i<doc.nModCount; i++) { dlg.comboBoxMod.Items.Add(doc.mod[i].GetParamStr("Str_Module")); }
				// Finds the stored module name among the module list; an unknown name selects the
				// blank entry.
				for (i=0; i<dlg.comboBoxMod.Items.Count; i++) { if ((string)dlg.comboBoxMod.Items[i]==ctl.GetParamStr("Str_Module")) { break; } }
				if (i<dlg.comboBoxMod.Items.Count) { dlg.comboBoxMod.SelectedIndex = i; }
				else { dlg.comboBoxMod.SelectedIndex = 0; }
		
				dlg.buttonColor1.BackColor = ctl.GetParamColor("Color_Off");
				dlg.buttonColor2.BackColor = ctl.GetParamColor("Color_On");
				dlg.buttonColor3.BackColor = ctl.GetParamColor("Color_TextOff");
				dlg.buttonColor4.BackColor = ctl.GetParamColor("Color_TextOn");

				dlg.textBox1.Text = ctl.GetParamStr("Str_Name");	
				dlg.textBox2.Text = ctl.GetParamStr("Str_ChildID");	
				dlg.textBox3.Text = ctl.GetParamStr("Str_Process");	
				dlg.textBox4.Text = Convert.ToString(ctl.GetParamInt("Int_TextLength"));
				dlg.textBox5.Text = Convert.ToString(ctl.GetParamInt("Int_Count"));	

				dlg.textBox6.Text = ctl.GetParamRaw("Int_Focus");	

				dlg.checkBox1.Checked = ctl.GetParamBool("Bool_Vertical");	

				if (dlg.ShowDialog() == DialogResult.OK) 
				{
					ctl.SetParamStr("Str_Module",		dlg.comboBoxMod.Text);
					ctl.SetParamRect("Rect_Window",		dlg.textBoxWnd.Text);
					ctl.SetParamInt("Int_TargetDev",	dlg.comboBoxDev.SelectedIndex - 1);
					ctl.SetParamInt("Int_TargetIO",		dlg.comboBoxIO.SelectedIndex  - 1);
					ctl.SetParamInt("Int_TargetCh",		dlg.comboBoxCh.SelectedIndex  - 1);
					ctl.SetParamInt("Int_TargetAux",	dlg.comboBoxAux.SelectedIndex  - 1);
					ctl.SetParamColor("Color_Off",		dlg.buttonColor1.BackColor);
					ctl.SetParamColor("Color_On",		dlg.buttonColor2.BackColor);
					ctl.SetParamColor("Color_TextOff",	dlg.buttonColor3.BackColor);
					ctl.SetParamColor("Color_TextOn",	dlg.buttonColor4.BackColor);
					ctl.SetParamStr("Str_Name",			dlg.textBox1.Text);
					ctl.SetParamStr("Str_ChildID",		dlg.textBox2.Text);
					ctl.SetParamStr("Str_Process",		dlg.textBox3.Text);
					ctl.SetParamInt("Int_TextLength",	sys.StrToInt32(dlg.textBox4.Text));
					ctl.SetParamInt("Int_Count",		sys.StrToInt32(dlg.textBox5.Text));

					ctl.SetParamRaw("Int_Focus",		dlg.textBox6.Text);

					// A change of orientation swaps width and height, so a 20x100 control becomes
					// 100x20.
					if (dlg.checkBox1.Checked != ctl.GetParamBool("Bool_Vertical"))
					{
						ctl.SetParamBool("Bool_Vertical",	dlg.checkBox1.Checked);
						Size size = ctl.GetParamRect("Rect_Window").Size;
						size = new Size(size.Height, size.Width);	
						ctl.SetSize(size);						
					}
					// Reloads all controls so the new settings take effect.
					ModCtlLoad();
				}	
			}
			else if (nMenuItem == 2)
			{
				ModCtlCopy(j);
			}
			else if (nMenuItem == 3)
			{
				ModCtlDelete(j);
			}	
		}

		public void MouseDownSignal(Point ptMouse)
		{			
			// Setup mode only: records the press point as the reference for a group move.
			if (doc.bSetup) { ptGroupMove = ptMouse; }	
		}
		

		public void MouseMoveSignal(Point ptMouse)
		{
			if (doc.bSetup)
			{
				// Shifts each selected control by the offset from ptGroupMove to ptMouse and
				// stores its new rectangle in the document at once.
				if (ptGroupMove != ptMouse)
				{
					for (int i=0; i<doc.WndCtlCount(nWndID); i++)
					{	
						int nID = (int)doc.wnd[nWndID].nChildCtlID[i];
						if (modCtl[i].bSelect)
						{
							modCtl[i].Location += new Size(ptMouse.X, ptMouse.Y) - new Size(ptGroupMove.X, ptGroupMove.Y);
							doc.ctl[nID].SetParamRect("Rect_Window", new Rectangle(modCtl[i].Location, modCtl[i].Size));
						}
					}	
				}
			}
		}

		public void MouseUpSignal()
		{
			if (doc.bSetup) 
			{ 
				// Ends every control's move state and repaints.
				for (int i=0; i<doc.WndCtlCount(nWndID); i++) { modCtl[i].bMove = false; }						
				this.Invalidate();
			}
		}

		/// <summary>
		/// Makes slot nID the highlighted control and the shuttle target, gives it focus and
		/// repaints at once; it does nothing when the slot is already highlighted.
		/// </summary>
		public void ModCtlTabShow(int nID)
		{
			if (!modCtl[nID].bHighlight)
			{
				for (int i=0; i<doc.WndCtlCount(nWndID); i++) { modCtl[i].bHighlight = false; }
				strTitleSelected	= datInfo.GetTitleFromMod(ModGetCtlStr(nID, "Str_Module"));		
				nModSelected		= nID;
				nDevSelected		= modCtl[nID].nDev;
				nIOSelected			= modCtl[nID].nIO;
				nChSelected			= modCtl[nID].nCh;
				nAuxSelected		= modCtl[nID].nAux;
				modCtl[nID].bHighlight = true;
				modCtl[nID].Focus();
				this.Invalidate(true);
				this.Update();
			}
		}

		/// <summary>
		/// Follows the focus link for the arrow key to the control whose nFocusID matches. Links
		/// below 1 are ignored, and an unfocusable target becomes the new start from which the same
		/// direction is followed again.
		/// </summary>
		public void ModCtlTab(int nID, Keys key)
		{
			int j, nTabID;
			int i= 0;
			while (true)
			{
				if (key == Keys.Left) { nTabID = modCtl[nID].nFocusLeft; }
				else if (key == Keys.Right) { nTabID = modCtl[nID].nFocusRight; }
				else if (key == Keys.Up) { nTabID = modCtl[nID].nFocusUp; }
				else { nTabID = modCtl[nID].nFocusDown; }				
				
				for (j=0; j<doc.WndCtlCount(nWndID); j++) 
				{ 
					if (nTabID >= 1 && modCtl[j].nFocusID == nTabID) 
					{ 
						if (modCtl[j].CanFocus) { ModCtlTabShow(modCtl[j].nID); break; }
						else { nID = modCtl[j].nID; }
					}
				}
				// The counter ends the search after 22 passes, so a cycle of unfocusable controls
				// or a link to no control cannot loop forever.
				if (i++>20) { return; }
				if (j < doc.WndCtlCount(nWndID)) { break; }
			}
		}

		private void ModCtlTabInit()
		{
			for (int j=0; j<doc.WndCtlCount(nWndID); j++)
			{	
				// Picks the first created control with a focus id on the window's own channel.
				if (modCtl[j].Created && modCtl[j].nFocusID >= 1 && modCtl[j].nCh == nCh)
				{
					ModCtlTabShow(j);
					break;
				}
			}
		}

		private void OnLoad(object sender, System.EventArgs e) 
		{ 
			bLoad = true;
		}

		private void OnShown(object sender, System.EventArgs e) 
		{ 
			ModCtlTabInit();
		}

		/// <summary>
		/// Rebuilds the caption on every paint, so it follows changes to the target and to the
		/// device's preset state.
		/// </summary>
		private void OnPaint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			int				i;

			// Title
			string[] strStr;
			string	str	  = doc.wnd[nWndID].GetParamStr("Str_Name");
			// Every piece after a '%' that starts with IO, Ch, Dev or Aux is replaced; other
			// pieces are kept without the '%'. "Gain %IO %Ch" with nIO 0 and nCh 2 gives "Gain In
			// 3", plus ":" and the channel name when one is set.
			strStr = str.Split('%');
			str = "";
			for (i=0; i<strStr.Length; i++)
			{
				string strBuff = "";
				if (i>0 && strStr[i]!="")
				{
					if (strStr[i].Length>=2) 
					{
						if (sys.SubString(strStr[i], 0, 2)=="IO") 
						{ 
							if (nIO==0) { strBuff += "In"+sys.SubString(strStr[i], 2, -1); }
							else if (nIO==1) { strBuff += "Out"+sys.SubString(strStr[i], 2, -1); }
						}
						if (sys.SubString(strStr[i], 0, 2)=="Ch") 
						{ 
							strBuff += sys.NumToStr(nCh+1) + sys.SubString(strStr[i], 2, -1); 
							string strHostCh = doc.DatGetStr("Int_NCH0", nDev, nIO, nCh, 0, false); 
							if (strHostCh != "") { strBuff += ":"+strHostCh; }
						}
					}
					if (strStr[i].Length>=3) 							
					{
						if (sys.SubString(strStr[i], 0, 3)=="Dev") { strBuff += sys.NumToStr(nDev+1) + sys.SubString(strStr[i], 3, -1); }
						if (sys.SubString(strStr[i], 0, 3)=="Aux") { strBuff += sys.NumToStr(nAux+1) + sys.SubString(strStr[i], 3, -1); }
					}
				}
				if (strBuff != "")	{ str += strBuff; } else { str += strStr[i]; }
			}
			// Device windows add the device name, then either the preset number (with "*" when
			// modified) and its name, or the file name, then the firmware version.
			if (nDev >= 0 && doc.wnd[nWndID].GetParamStr("Str_ID") == "%WndDev")
			{
				if (doc.wnd[nWndID].GetParamStr("Str_ID") == "%WndDev") { str += " - " + doc.strDevName[nDev]; }
				
				if (doc.bProg[nDev])	{ str += "  Preset "+ sys.NumToStr(doc.nProgNum[nDev]+1); if(doc.bProgModified[nDev]) { str += "*"; } str += "  " + doc.ProgName(nDev); }
				else { str += "  File: " + doc.strFileName[nDev]; }
				
				str += " [";
				str += "Firmware v" + doc.strDevVer + "]";
			}
			if (doc.bSetup) { this.Text = nWndID.ToString() + " : " + str; } else { this.Text = str; }

			// The band is drawn only while a selection drag is in progress.
			if (doc.bSetup && bGroupSelect)
			{
				e.Graphics.DrawRectangle(Pens.LightGray, rectGroupSelect);
			}
		}

		private void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Text clicked
			if (!doc.bSetup)
			{
				// Outside setup mode, a left click on the empty form commits pending text edits.
				if (e.Button == MouseButtons.Left)
				{
					TextUpdate();
					parent.WndDatUpdateAll();
				}
				return;
			}
			
			// Group Select
			if (doc.bSetup)
			{
				if (e.Button == MouseButtons.Left)
				{		
					// A left press always clears the current selection before starting or
					// continuing a band.
					for (int i=0; i<doc.WndCtlCount(nWndID); i++) { modCtl[i].bSelect = false; }
					if (bGroupSelect)
					{
						ptGroupMove = new Point(e.X, e.Y);
					}
					else
					{
						bGroupSelect	= true;
						ptGroupSelect	= new Point(e.X, e.Y);
						ptGroupMove		= new Point(e.X, e.Y);
					}
				}				
				else if (e.Button == MouseButtons.Right)
				{ 
					contextMenu.Show(this, new Point(e.X, e.Y));
				}
			}
		}

		private void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (doc.bSetup && bGroupSelect && e.Button == MouseButtons.Left)
			{
				// Normalises the band: anchor (50,40) and mouse (20,70) give x 20, y 40, width 30,
				// height 30.
				rectGroupSelect = new Rectangle(System.Math.Min(e.X, ptGroupSelect.X), System.Math.Min(e.Y, ptGroupSelect.Y), System.Math.Abs(ptGroupSelect.X-e.X), System.Math.Abs(ptGroupSelect.Y-e.Y));
				ptGroupMove.X = e.X;
				ptGroupMove.Y = e.Y;
				this.Invalidate();
			}
		}

		private void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (doc.bSetup && e.Button == MouseButtons.Left && bGroupSelect)
			{
				ptGroupMove = new Point(e.X, e.Y);
				bGroupSelect = false;
				for (int i=0; i<doc.WndCtlCount(nWndID); i++)
				{	
					Rectangle r = new Rectangle(modCtl[i].Location, modCtl[i].Size);
					// Every control touched by the band is selected and shown with a 3D border;
					// all others are deselected.
					if (rectGroupSelect.Contains(r) || rectGroupSelect.IntersectsWith(r))
					{
						modCtl[i].bSelect = true;
						modCtl[i].BorderStyle = BorderStyle.Fixed3D;
					}
					else
					{
						modCtl[i].bSelect = false;
						modCtl[i].BorderStyle = BorderStyle.None;	
					}
				}
			}
			// Repaints on any release so the band disappears.
			this.Invalidate();
		}

		private void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			
			// A window with no controls has no slot to act on; Escape still closes it.
			if (modCtl[nModSelected] != null && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right))
			{
				// An open label edit is committed before focus moves away.
				if (modCtl[nModSelected].StrType() == "Label" && modCtl[nModSelected].bTextClicked) 
				{ 
					modCtl[nModSelected].KeyEnter(); 
					TextUpdate();
					parent.WndDatUpdateAll();
				}		
				ModCtlTab(nModSelected, e.KeyCode);
				e.Handled = true;
			}
	
			// Return activates any control, and Space activates only buttons.
			if (modCtl[nModSelected] != null && (e.KeyCode == Keys.Return || (modCtl[nModSelected].StrType() == "Button" && e.KeyCode == Keys.Space))) { modCtl[nModSelected].KeyEnter();	}	

			if (e.KeyCode == Keys.Escape) { Close(); }
		}
		
		private void OnClosed(object sender, FormClosedEventArgs e)
		{	
			// Stores the client position back into the record, the inverse of the constructor's
			// offset.
			Rectangle r = doc.wnd[nWndID].GetParamRect("Rect_Window");
			r.Location = Location + new Size(nBorder, nTopHeight + nBorder);
			doc.wnd[nWndID].SetParamRect("Rect_Window", r);
			parent.WndClosed(doc.wnd[nWndID].GetParamStr("Str_ID"));
			parent.WndDatUpdateAll(); // To deselect mod when closed
		}

		private void OnResize(object sender, System.EventArgs e)
		{
			// Only after load and only in setup mode is the new client rectangle stored; the
			// border and caption are stripped as in the constructor.
			if (bLoad && doc.bSetup) { doc.wnd[nWndID].SetParamRect("Rect_Window", new Rectangle(Location + new Size(nBorder, nTopHeight + nBorder), Size - new Size(nBorder*2, nTopHeight + nBorder*2))); }	
		}

		private void OnMove(object sender, System.EventArgs e)
		{	
			// Every move updates the record's client position, in setup mode or not.
			doc.wnd[nWndID].SetLocation(Location + new Size(nBorder, nTopHeight + nBorder));
		}

		// User Wnd Properties
		private void menuItem0_Click(object sender, System.EventArgs e)
		{
			if (doc.bSetup)
			{
				DlgSetupUsrWnd			wndDlg = new DlgSetupUsrWnd(this, doc, sys);
				// As in the control dialog, index 0 of each combo means Generic and is stored as
				// -1.
				wndDlg.comboBoxDev.Items.Add("Generic"); for (int i=0; i<Sys.nDevMax; i++) { wndDlg.comboBoxDev.Items.Add("Dev"+sys.NumToStr(i+1)); }
				wndDlg.comboBoxOut.Items.Add("Generic");
				wndDlg.comboBoxOut.Items.Add("In");
				wndDlg.comboBoxOut.Items.Add("Out");
				wndDlg.comboBoxCh.Items.Add("Generic"); for (int i=0; i<Sys.nChMax; i++) { wndDlg.comboBoxCh.Items.Add(sys.NumToStr(i+1)); }
				wndDlg.comboBoxAux.Items.Add("Generic"); for (int i=0; i<31; i++) { wndDlg.comboBoxAux.Items.Add(sys.NumToStr(i+1)); }
				wndDlg.comboBoxDev.SelectedIndex	= doc.wnd[nWndID].GetParamInt("Int_TargetDev")+1;
				wndDlg.comboBoxOut.SelectedIndex	= doc.wnd[nWndID].GetParamInt("Int_TargetIO")+1;
				wndDlg.comboBoxCh.SelectedIndex		= doc.wnd[nWndID].GetParamInt("Int_TargetCh")+1;
				wndDlg.comboBoxAux.SelectedIndex	= doc.wnd[nWndID].GetParamInt("Int_TargetAux")+1;
				wndDlg.buttonTop.BackColor			= colorTop;
				wndDlg.buttonBottom.BackColor		= colorBottom;
				
				if (wndDlg.ShowDialog() == DialogResult.OK) 
				{ 
					doc.wnd[nWndID].SetParamStr("Str_Name", wndDlg.textBoxName.Text);
					doc.wnd[nWndID].SetParamStr("Str_ID", wndDlg.textBoxID.Text);
					doc.wnd[nWndID].SetParamColor("Color_Top", wndDlg.buttonTop.BackColor);
					doc.wnd[nWndID].SetParamColor("Color_Bottom", wndDlg.buttonBottom.BackColor);
					doc.wnd[nWndID].SetParamInt("Int_TargetDev", wndDlg.comboBoxDev.SelectedIndex - 1);
					doc.wnd[nWndID].SetParamInt("Int_TargetIO", wndDlg.comboBoxOut.SelectedIndex - 1);
					doc.wnd[nWndID].SetParamInt("Int_TargetCh", wndDlg.comboBoxCh.SelectedIndex - 1);
					doc.wnd[nWndID].SetParamInt("Int_TargetAux", wndDlg.comboBoxAux.SelectedIndex -1);
					doc.wnd[nWndID].SetParamRect("Rect_Window", wndDlg.textBoxWnd.Text);
				}
			}
		}

		// Add Control
		//---------------------------------------------------------------------
		private void menuItem1_Click(object sender, System.EventArgs e)
		{

		}

		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			// Each Add item creates a control of its type only in setup mode.
			if (doc.bSetup) { ModCtlNew("Button");	}
		}

		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			if (doc.bSetup) { ModCtlNew("Fader"); }
		}

		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			if (doc.bSetup) { ModCtlNew("Shuttle"); }
		}

		private void menuItem5_Click(object sender, System.EventArgs e)
		{
			if (doc.bSetup) { ModCtlNew("Meter"); }
		}

		private void menuItem6_Click(object sender, System.EventArgs e)
		{
			if (doc.bSetup) { ModCtlNew("Label"); }
		}

		private void menuItem7_Click(object sender, System.EventArgs e)
		{
			if (doc.bSetup) { ModCtlNew("Graph"); }
		}

		private void menuItem8_Click(object sender, System.EventArgs e)
		{
			
		}

		// Paste Control
		private void menuItem9_Click(object sender, System.EventArgs e)
		{
			// Pastes the clipboard's control into this window in setup mode.
			if (doc.bSetup) 
			{ ModCtlPaste(); }
		}

		// Copy Window
		private void menuItem10_Click(object sender, System.EventArgs e)
		{
			// Copies the whole window's controls in setup mode.
			if (doc.bSetup) 
			{ WndCopy(); }
		}
		
		// Delete Window
		private void menuItem11_Click(object sender, System.EventArgs e)
		{	
			if (doc.bSetup)
			{
				// Deletion needs a Yes answer.
				if (System.Windows.Forms.MessageBox.Show("Are you sure you want to delete this window?", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					WndDelete();
				}
			}
		}

		private void menuItem12_Click(object sender, System.EventArgs e)
		{
			
		}

		private void menuItem13_Click(object sender, System.EventArgs e)
		{
			
		}

		private void menuItem14_Click(object sender, System.EventArgs e)
		{
			
		}

		private void menuItem15_Click(object sender, System.EventArgs e)
		{
			
		}

		private void menuItem16_Click(object sender, System.EventArgs e)
		{
			
		}

		private void menuItem17_Click(object sender, System.EventArgs e)
		{
			
		}

		private void menuItem18_Click(object sender, System.EventArgs e)
		{
			
		}

		private void menuItem19_Click(object sender, System.EventArgs e)
		{
			
		}
	}
}
