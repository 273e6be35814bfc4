/*
 * A user-drawn control whose look and input handling both switch on the document control's type
 * string, which is read again for every paint and input. In run mode, input becomes values sent to
 * the owning WndUsr through ModCtlSignal. Buttons toggle nDat, faders are dragged or stepped
 * within 0..nDatMax, and shuttles send a signed step on press and again on each timer tick while
 * held. In setup mode, mouse events instead select the control and forward points to the parent so
 * it can move the control. Graphs compute biquad cascades from a channel's EQ and crossover data,
 * or draw a compressor transfer curve.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace XConsole
{
	//****************************************** ModCtl(Control)
	/// <summary>
	/// One control of a WndUsr window, drawn as one of the CtlInfo types: Button, Fader, Shuttle,
	/// Meter, Label or Graph. Slot nID in the parent's modCtl array, document control nCtlID.
	/// </summary>
	public class ModCtl : UserControl
	{
		private WndUsr parent;
		private Doc doc;
		private Sys sys;
		/// <summary>
		/// Targets resolved by Init from the control's own parameters or from the window's; graphs
		/// and the graph menu read device data with them.
		/// </summary>
		public int nID, nCtlID, nDev, nIO, nCh, nAux;
		public Color colorOff, colorOn, colorTextOff, colorTextOn;
		/// <summary>
		/// bTextClicked marks an open label edit. bTextModified is true only while
		/// parent.TextUpdate runs from TextCommit. bBtnPressed keeps a button sunken until
		/// BtnRelease. bSelect and bMove track setup selection and dragging. bHighlight adds the
		/// red frame and swaps the label colours.
		/// </summary>
		public bool bVertical, bTextClicked, bTextModified, bHighlight, bSelect, bMove, bBtnPressed;
		/// <summary>
		/// nCount sets the shuttle steps per side (at most 8 are used). nDatMax is the top of the
		/// fader and meter values. nEQCtlNum and nXCtlNum are the band or filter a graph marks.
		/// </summary>
		public int nCount, nDatMax, nDat, nTextLength, nEQCtlNum, nXCtlNum;
		public int nFocusID, nFocusLeft, nFocusRight, nFocusUp, nFocusDown;
		public String strName = "";
		public TextBox textBox = new TextBox();

		/// <summary>
		/// bBlock makes the input handlers ignore the user; bDrag holds a fader drag from mouse
		/// down to mouse up.
		/// </summary>
		private bool bBlock, bDrag;
		/// <summary>
		/// nShuttle is the signed shuttle step held under the mouse, or 0 when released; nDatDrag
		/// is the fader value when the drag began.
		/// </summary>
		private int nShuttle, nDatDrag;
		private Point ptDrag;
		/// <summary>
		/// Resends the shuttle step every 300 ms while the mouse is held on a shuttle.
		/// </summary>
		private Timer timer = new Timer();
		// Fader text strip height and knob thickness in pixels.
		private const int nTextHeight = 16, nKnob = 10;
		// Crossover slopes of Str_Selection 6..48 dB/oct as filter orders.
		private static int[] nXOrder = {1, 2, 3, 4, 6, 8};

		public ModCtl(WndUsr _parent, Doc _doc, Sys _sys, int _nID)
		{
			parent = _parent; doc = _doc; sys = _sys; nID = _nID;
			// All painting is done in OnPaint with double buffering. ResizeRedraw repaints on any
			// size change, because every shape scales with the client size.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			textBox.Visible = false;
			// The hidden box overlays a label while it is being edited; losing focus commits the
			// edit.
			textBox.Leave += new EventHandler(this.OnTextLeave);
			textBox.VisibleChanged += new EventHandler(this.OnTextVisible);
			Controls.Add(textBox);
			timer.Interval = 300;
			timer.Tick += new EventHandler(this.OnTimer);
		}

		/// <summary>
		/// The control's own targets win; a negative one takes the window's value.
		/// </summary>
		public void Init(int _nCtlID, int _nDev, int _nIO, int _nCh, int _nAux)
		{
			// nCtlID is set first because StrType, painting and input all look the control up in
			// doc.ctl by this index.
			nCtlID	= _nCtlID;
			nDev	= doc.ctl[nCtlID].GetParamInt("Int_TargetDev");
			nIO		= doc.ctl[nCtlID].GetParamInt("Int_TargetIO");
			nCh		= doc.ctl[nCtlID].GetParamInt("Int_TargetCh");
			nAux	= doc.ctl[nCtlID].GetParamInt("Int_TargetAux");
			// For example, Int_TargetCh of -1 with _nCh 3 gives nCh 3, while a stored 0 or more is
			// kept.
			if (nDev < 0) { nDev = _nDev; }
			if (nIO < 0)  { nIO = _nIO; }
			if (nCh < 0)  { nCh = _nCh; }
			if (nAux < 0) { nAux = _nAux; }
			// bTextClicked is cleared before the box is hidden, so a Leave raised by hiding it
			// finds no edit to commit.
			bTextClicked = false;
			textBox.Visible = false;
		}

		public String StrType() { return doc.ctl[nCtlID].strType; }

		public void SetDat(int n)
		{
			// Repaints only on a real change, so repeated updates with the same value draw
			// nothing.
			if (n != nDat) { nDat = n; Invalidate(); }
		}

		public void SetText(String s)
		{
			// null is treated as empty text, so a later empty string causes no repaint.
			if (s == null) { s = ""; }
			if (s != strName) { strName = s; Invalidate(); }
		}

		/// <summary>
		/// Return (or Space on a button) from WndUsr: a button is pressed, a label opens or commits
		/// its edit.
		/// </summary>
		public void KeyEnter()
		{
			if (bBlock) { return; }
			if (StrType() == "Button") { BtnClick(); }
			else if (StrType() == "Label")
			{
				// The first Return asks the parent to open the edit box; a second Return commits
				// it.
				if (bTextClicked) { TextCommit(); } else { parent.TextClicked(nID); }
			}
		}

		public void BtnRelease()
		{
			bBtnPressed = false;
			Invalidate();
		}

		public void Block(bool bOn)
		{
			// Blocking also ends a fader drag and resets a held shuttle to 0, so no timer signal
			// fires while blocked; unblocking restarts neither.
			bBlock = bOn;
			if (bOn) { timer.Stop(); bDrag = false; nShuttle = 0; }
		}

		public void ScreenRedraw() { Invalidate(); }

		//********************************************** Input
		private void BtnClick()
		{
			bBtnPressed = true;
			// Refresh paints the pressed look at once, before the parent handles the signal.
			Refresh();
			// Toggles the value: any nonzero value becomes 0 and 0 becomes 1, and the new value is
			// signalled.
			nDat = (nDat != 0) ? 0 : 1;
			parent.ModCtlSignal(nID, nDat);
			// The band or filter a target button picks is shown by the window's graphs.
			string strProc = doc.ctl[nCtlID].GetParamStr("Str_Process");
			if (strProc == Sys.strProcTargetEQAux || strProc == Sys.strProcTargetXAux)
			{
				foreach (Control c in parent.Controls)
				{
					ModCtl m = c as ModCtl;
					if (m == null || m.StrType() != "Graph") { continue; }
					// Copies this button's picked band or filter number into each graph of the
					// window, so the graph's marker follows it.
					if (strProc == Sys.strProcTargetEQAux) { m.nEQCtlNum = nEQCtlNum; } else { m.nXCtlNum = nXCtlNum; }
					m.Invalidate();
				}
			}
			Invalidate();
		}

		private void TextCommit()
		{
			if (!bTextClicked) { return; }
			bTextClicked = false;
			textBox.Visible = false;
			// An edit that leaves the text unchanged sends nothing and updates no window.
			if (textBox.Text != strName)
			{
				// The flag is raised only around TextUpdate, so it reads true only inside that
				// call.
				bTextModified = true;
				parent.TextUpdate();
				bTextModified = false;
				parent.parent.WndDatUpdateAll();
			}
		}

		private void OnTextLeave(object sender, EventArgs e) { TextCommit(); }

		// WndUsr.TextClicked opens the box; typing is held to Int_TextLength characters (0: any).
		private void OnTextVisible(object sender, EventArgs e) { textBox.MaxLength = (nTextLength > 0) ? nTextLength : 32767; }

		private void FaderSet(int n)
		{
			// With nDatMax 100, a drag to 130 gives 100 and one to -5 gives 0; an unchanged result
			// sends no signal.
			n = Math.Max(0, Math.Min(nDatMax, n));
			if (n == nDat) { return; }
			nDat = n;
			parent.ModCtlSignal(nID, nDat);
			// Each graph in the window is repainted after every change, since graphs draw from
			// document data.
			foreach (Control c in parent.Controls)
			{
				ModCtl m = c as ModCtl;
				if (m != null && m.StrType() == "Graph") { m.Invalidate(); }
			}
			Invalidate();
		}

		/// <summary>
		/// Signed shuttle position under the point: 1..nCount from the centre outwards, right or up
		/// positive, 0 at the centre.
		/// </summary>
		private int ShuttlePos(Point pt)
		{
			int nHalf = Math.Max((bVertical ? Height : Width) / 2, 1);
			int d = bVertical ? nHalf - pt.Y : pt.X - nHalf;
			// Rounds up. With width 200 and nCount 4, nHalf is 100: x 130 (d 30) yields
			// (120+99)/100 = 2, x 100 yields 0, and x 0 yields -4. Points past the ends stay
			// capped at min(nCount, 8).
			int n = Math.Min(Math.Min(nCount, 8), (Math.Abs(d) * nCount + nHalf - 1) / nHalf);
			return (d < 0) ? -n : n;
		}

		private void OnTimer(object sender, EventArgs e)
		{
			// Only off-centre steps are resent; the centre sends nothing.
			if (nShuttle != 0) { parent.ModCtlSignal(nID, nShuttle); }
		}

		// Point relative to the control's outer corner, which stays put under the mouse while
		// WndUsr moves the control in setup mode.
		private Point PtCtl(Point pt)
		{
			pt = parent.PointToClient(PointToScreen(pt));
			return new Point(pt.X - Left, pt.Y - Top);
		}

		private void MenuShow(string[] strMenu, EventHandler handler, Point pt)
		{
			ContextMenu menu = new ContextMenu();
			foreach (string str in strMenu) { menu.MenuItems.Add(str, handler); }
			// For a run-mode graph, the first item shows whether phase plotting is on.
			if (StrType() == "Graph" && !doc.bSetup) { menu.MenuItems[0].Checked = doc.bGraphPlotPhase; }
			menu.Show(this, pt);
		}

		private void OnCtlMenu(object sender, EventArgs e)
		{
			parent.MenuCtlClick(StrType(), nID, ((MenuItem)sender).Index);
		}

		/// <summary>
		/// Graph menu: sys.strGraphMenu, then the parameter / bypass items of the graph's module.
		/// </summary>
		private void OnGraphMenu(object sender, EventArgs e)
		{
			int i = ((MenuItem)sender).Index;
			// In the module text, the first two characters give the kind (EQ, XR, CM, LM), and a
			// fourth character of "1" marks a GEQ.
			string strPre = sys.SubString(GraphMod(), 0, 2);
			bool bGEQ = sys.SubString(GraphMod(), 3, 1) == "1";
			if (i == 0) { doc.bGraphPlotPhase = !doc.bGraphPlotPhase; }
			else if (i == 1)
			{
				string strWnd = Sys.strWndGraphPEQControls;
				if (bGEQ) { strWnd = Sys.strWndGraphGEQControls; }
				if (strPre == "XR") { strWnd = Sys.strWndGraphXControls; }
				if (strPre == "CM") { strWnd = Sys.strWndCompControls; }
				if (strPre == "LM") { strWnd = Sys.strWndLimitControls; }
				// The window opens on the picked filter for a crossover and on the picked band
				// otherwise; the return skips the window refresh below.
				parent.parent.WndShow(strWnd, nDev, nIO, nCh, (strPre == "XR") ? nXCtlNum : nEQCtlNum, false);
				return;
			}
			else if (strPre == "XR") { doc.DatSet("Int_XRT0", nDev, nIO, nCh, nXCtlNum, 0, true, true); }
			else if (bGEQ) { doc.DatSet("Int_EQb1", nDev, nIO, nCh, 0, (doc.DatGet("Int_EQb1", nDev, nIO, nCh, 0) == 0) ? 1 : 0, true, true); }
			else { doc.DatSet("Int_EQb0", nDev, nIO, nCh, nEQCtlNum, (doc.DatGet("Int_EQb0", nDev, nIO, nCh, nEQCtlNum) == 0) ? 1 : 0, true, true); }
			// Reached after the phase toggle and after any item from index 2 on. For a crossover,
			// that item sets the picked filter's type to 0, which ChSections leaves undrawn.
			parent.parent.WndDatUpdateAll();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (doc.bSetup)
			{
				// Setup mode: select and drag, right button for the control menu.
				if (e.Button == MouseButtons.Right) { MenuShow(sys.strCtlMenu, new EventHandler(this.OnCtlMenu), e.Location); return; }
				// The first click on an unselected control clears the selection and frame of every
				// other control, so one control at a time is marked.
				if (!bSelect)
				{
					foreach (Control c in parent.Controls)
					{
						ModCtl m = c as ModCtl;
						if (m != null) { m.bSelect = false; m.BorderStyle = BorderStyle.None; }
					}
					bSelect = true;
					BorderStyle = BorderStyle.Fixed3D;
				}
				bMove = true;
				// The parent tracks the move from this press point, measured from the control's
				// outer corner.
				parent.MouseDownSignal(PtCtl(e.Location));
				return;
			}
			// Outside setup mode, a blocked control ignores all mouse buttons, including the
			// right-click menu.
			if (bBlock) { return; }
			string strType = StrType();
			if (e.Button == MouseButtons.Right)
			{
				if (strType == "Graph")
				{
					string strPre = sys.SubString(GraphMod(), 0, 2);
					// The shared graph items come first, so indexes 0 and 1 mean the same thing in
					// OnGraphMenu for every module.
					ArrayList str = new ArrayList(sys.strGraphMenu);
					if (strPre == "EQ") { str.AddRange(sys.strEQMenu); }
					if (strPre == "XR") { str.AddRange(sys.strXMenu); }
					if (strPre == "CM" || strPre == "LM") { str.AddRange(sys.strCompMenu); }
					MenuShow((string[])str.ToArray(typeof(string)), new EventHandler(this.OnGraphMenu), e.Location);
				}
				return;
			}
			if (e.Button != MouseButtons.Left) { return; }
			// Taking focus while this control's edit box is open would raise the box's Leave event
			// and commit the edit.
			if (!bTextClicked) { Focus(); }
			if (strType == "Button") { BtnClick(); }
			else if (strType == "Label") { parent.TextClicked(nID); }
			else if (strType == "Fader")
			{
				// The first click selects the fader for the shuttle; a drag moves it from where
				// it is, so a click alone never changes the value.
				if (!bHighlight) { parent.TextClicked(nID); }
				bDrag = true;
				ptDrag = e.Location;
				// The start value is clamped, so a stored value above nDatMax drags from nDatMax.
				nDatDrag = Math.Max(0, Math.Min(nDatMax, nDat));
			}
			else if (strType == "Shuttle")
			{
				nShuttle = ShuttlePos(e.Location);
				Invalidate();
				if (nShuttle != 0) { parent.ModCtlSignal(nID, nShuttle); }
				// An off-centre press signals at once, and the timer then repeats it.
				timer.Start();
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (doc.bSetup)
			{
				if (bMove && e.Button == MouseButtons.Left) { parent.MouseMoveSignal(PtCtl(e.Location)); }
				return;
			}
			if (bDrag)
			{
				// Travel in pixels: a horizontal fader 110 wide gives 100, and a vertical one 116
				// high gives 116-16-10 = 90. With nDatMax 90 on the vertical one, moving 45 px up
				// adds 45.
				int nLen = Math.Max((bVertical ? Height - nTextHeight : Width) - nKnob, 1);
				int nMove = bVertical ? ptDrag.Y - e.Y : e.X - ptDrag.X;
				FaderSet(nDatDrag + (int)Math.Round((double)nMove * nDatMax / nLen));
			}
			// A move only updates and repaints the held step; the new step is first sent on the
			// next timer tick.
			if (timer.Enabled && ShuttlePos(e.Location) != nShuttle) { nShuttle = ShuttlePos(e.Location); Invalidate(); }
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (doc.bSetup) { bMove = false; parent.MouseUpSignal(); return; }
			// Other windows are refreshed once when a drag ends, not on each move.
			if (bDrag) { bDrag = false; parent.parent.WndDatUpdateAll(); }
			// Release returns the shuttle to the centre without sending a 0.
			if (timer.Enabled) { timer.Stop(); nShuttle = 0; Invalidate(); }
		}

		/// <summary>
		/// Arrow keys: a fader steps along its own axis; every other arrow follows the focus links
		/// through WndUsr.ModCtlTab.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (!doc.bSetup && (keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Left || keyData == Keys.Right))
			{
				if (bBlock) { return true; }
				// A vertical fader steps with Up/Down and a horizontal one with Left/Right, with
				// Up and Right adding 1. Arrows across the fader's axis move focus instead.
				if (StrType() == "Fader" && bVertical == (keyData == Keys.Up || keyData == Keys.Down))
				{
					FaderSet(nDat + ((keyData == Keys.Up || keyData == Keys.Right) ? 1 : -1));
					parent.parent.WndDatUpdateAll();
				}
				else { parent.ModCtlTab(nID, keyData); }
				// Returning true consumes the arrow, so the Windows Forms focus navigation does
				// not also run.
				return true;
			}
			return base.ProcessDialogKey(keyData);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// The edit box spans the full width, centred vertically, and sits at the top when the
			// control is shorter than the box.
			textBox.SetBounds(0, Math.Max((Height - textBox.Height) / 2, 0), Width, textBox.Height);
		}

		//********************************************** Drawing
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle r = ClientRectangle;
			string strType = StrType();
			bool bOn = (nDat != 0);
			// Keeping nMax at 1 or more stops the divisions below from dividing by zero when
			// nDatMax is 0; n is clamped to 0..nMax.
			int nMax = Math.Max(nDatMax, 1), n = Math.Max(0, Math.Min(nMax, nDat));
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;
			Brush brushText = new SolidBrush(colorTextOff);

			if (strType == "Button")
			{
				// A button looks sunken while it is on, or while held between BtnClick and
				// BtnRelease.
				sys.FillRectangle(g, r, bOn ? colorOn : colorOff, (bOn || bBtnPressed) ? Border3DStyle.Sunken : Border3DStyle.Raised);
				brushText = new SolidBrush(bOn ? colorTextOn : colorTextOff);
			}
			else if (strType == "Fader")
			{
				Rectangle rTrack = new Rectangle(0, 0, r.Width, r.Height - nTextHeight);
				sys.FillRectangle(g, r, colorOff, Border3DStyle.Sunken);
				Rectangle rKnob;
				if (bVertical)
				{
					g.FillRectangle(Brushes.Gray, rTrack.Width / 2 - 2, nKnob / 2, 4, rTrack.Height - nKnob);
					// The knob top is at the track top when n equals nMax. A track 100 high
					// (Height 116) with nMax 100 and n 25 gives 90*75/100 = 67.
					rKnob = new Rectangle(2, (rTrack.Height - nKnob) * (nMax - n) / nMax, rTrack.Width - 4, nKnob);
				}
				else
				{
					g.FillRectangle(Brushes.Gray, nKnob / 2, rTrack.Height / 2 - 2, rTrack.Width - nKnob, 4);
					rKnob = new Rectangle((rTrack.Width - nKnob) * n / nMax, 2, nKnob, rTrack.Height - 4);
				}
				sys.FillRectangle(g, rKnob, colorOn, Border3DStyle.Raised);
				// The name is then drawn in the strip below the track instead of over it.
				r = new Rectangle(0, r.Height - nTextHeight, r.Width, nTextHeight);
			}
			else if (strType == "Meter")
			{
				sys.FillRectangle(g, r, colorOff, Border3DStyle.Sunken);
				// The fill grows from the bottom: with height 104 (100 inside) and n 30 of 100,
				// the bar is 30 px tall and starts at y 72.
				if (bVertical) { g.FillRectangle(new SolidBrush(colorOn), 2, r.Height - 2 - (r.Height - 4) * n / nMax, r.Width - 4, (r.Height - 4) * n / nMax); }
				else { g.FillRectangle(new SolidBrush(colorOn), 2, 2, (r.Width - 4) * n / nMax, r.Height - 4); }
			}
			else if (strType == "Label")
			{
				g.FillRectangle(new SolidBrush(bHighlight ? colorOn : colorOff), r);
				brushText = new SolidBrush(bHighlight ? colorTextOn : colorTextOff);
			}
			else if (strType == "Shuttle")
			{
				sys.FillRectangle(g, r, colorOff, Border3DStyle.Sunken);
				int nLen = bVertical ? r.Height : r.Width, nC = Math.Max(Math.Min(nCount, 8), 1);
				for (int i = -nC; i <= nC; i++)
				{
					// Draws 2*nC+1 tick lines, evenly spaced, with a 2 px inset at each end.
					int p = nLen / 2 + i * (nLen / 2 - 2) / nC;
					if (bVertical) { g.DrawLine(Pens.Gray, 2, p, r.Width - 3, p); } else { g.DrawLine(Pens.Gray, p, 2, p, r.Height - 3); }
				}
				// The knob centres midway between ticks |nShuttle|-1 and |nShuttle|. With length
				// 200, nC 4 and nShuttle 2, this gives 100 + 3*98/8 - 5 = 131, so the knob centre
				// is 136, between the ticks at 124 and 149.
				int nPos = nLen / 2 + Math.Sign(nShuttle) * (2 * Math.Abs(nShuttle) - 1) * (nLen / 2 - 2) / (2 * nC) - nKnob / 2;
				if (nShuttle == 0) { nPos = nLen / 2 - nKnob / 2; }
				// Vertical shuttles are mirrored so that positive steps sit above the centre.
				if (bVertical) { nPos = nLen - nPos - nKnob; }
				sys.FillRectangle(g, bVertical ? new Rectangle(2, nPos, r.Width - 4, nKnob) : new Rectangle(nPos, 2, nKnob, r.Height - 4), colorOn, Border3DStyle.Raised);
			}
			else if (strType == "Graph")
			{
				if (sys.SubString(GraphMod(), 0, 2) == "CM" || sys.SubString(GraphMod(), 0, 2) == "LM") { PaintComp(g, r); } else { PaintGraph(g, r); }
			}
			// Meters and graphs draw no name, and a shuttle draws one only when it has one.
			if (strType != "Meter" && strType != "Graph" && (strType != "Shuttle" || strName != "")) { g.DrawString(strName, Font, brushText, r, format); }
			if (bHighlight) { g.DrawRectangle(Pens.Red, 0, 0, Width - 1, Height - 1); }
		}

		private string GraphMod() { return doc.ctl[nCtlID].GetParamStr("Str_Module"); }

		/// <summary>
		/// nDevSampling 1 selects 96 kHz; any other value gives 48 kHz.
		/// </summary>
		private double Sampling() { return (doc.nDevSampling[nDev] == 1) ? 96000 : 48000; }

		/// <summary>
		/// Biquad sections of channel nChPlot: PEQ bands, GEQ bands and crossover filters, as the
		/// graph options choose.
		/// </summary>
		private ArrayList ChSections(int nChPlot)
		{
			int i, k;
			double fs = Sampling();
			ArrayList sect = new ArrayList();
			for (i = 0; i < Sys.nPEQBandMax && doc.bGraphPlotPEQ; i++)
			{
				// A band whose Int_EQb0 is nonzero is left out.
				if (doc.DatGet("Int_EQb0", nDev, nIO, nChPlot, i) != 0) { continue; }
				int nType = doc.DatGet("Int_EQT0", nDev, nIO, nChPlot, i);
				sect.Add(Biquad(nType, doc.DatGetUsr("Int_EQF0", nDev, nIO, nChPlot, i), doc.DatGetUsr("Int_EQL0", nDev, nIO, nChPlot, i),
					doc.DatGetUsr("Int_EQB0", nDev, nIO, nChPlot, i, (nType == 3) ? 1 : 0), fs));
			}
			// Int_EQb1 of band 0 switches the whole graphic EQ; flat bands add no section.
			for (i = 0; i < Sys.nGEQBandMax && doc.bGraphPlotGEQ && doc.DatGet("Int_EQb1", nDev, nIO, nChPlot, 0) == 0; i++)
			{
				double fGain = doc.DatGetUsr("Int_EQL1", nDev, nIO, nChPlot, i);
				// Each boosted or cut band is drawn at its fixed sys.nGEQFreq centre with a
				// one-third octave width.
				if (fGain != 0) { sect.Add(Biquad(Sys.nEQTypeParam, sys.nGEQFreq[i], fGain, 1.0 / 3, fs)); }
			}
			// Filter 0 is the high pass, filter 1 the low pass; types Butterworth, Bessel and
			// Linkwitz-Riley (two Butterworth halves) are drawn, FIR is not.
			for (i = 0; i < 2; i++)
			{
				int nType = doc.DatGet("Int_XRT0", nDev, nIO, nChPlot, i), nSlope = doc.DatGet("Int_XRS0", nDev, nIO, nChPlot, i);
				// Types outside 1..3 and slope indexes outside nXOrder are not drawn.
				if (nType < 1 || nType > 3 || nSlope < 0 || nSlope >= nXOrder.Length) { continue; }
				double fFreq = doc.DatGetUsr("Int_XRF0", nDev, nIO, nChPlot, i);
				int nOrder = nXOrder[nSlope], nRep = 1;
				// Linkwitz-Riley is built as two cascades of half the order, so 24 dB/oct (order
				// 4) becomes two order-2 Butterworth sets; the first-order case stays single.
				if (nType == 3 && nOrder > 1) { nOrder /= 2; nRep = 2; }
				for (; nRep > 0; nRep--)
				{
					for (k = 1; k <= nOrder / 2; k++)
					{
						// Butterworth pole-pair Q: order 4 gives 1/(2cos(pi/8)) = 0.54 and
						// 1/(2cos(3pi/8)) = 1.31. Bessel uses 1/sqrt(3) = 0.58 for every pair.
						double fQ = (nType == 2) ? 1 / Math.Sqrt(3) : 1 / (2 * Math.Cos((2 * k - 1) * Math.PI / (2 * nOrder)));
						sect.Add(Biquad((i == 0) ? 6 : 5, fFreq, 0, fQ, fs));
					}
					// Odd orders add one first-order section; order 3, for example, is one pair
					// with Q 1.0 plus this section.
					if (nOrder % 2 == 1) { sect.Add(Biquad((i == 0) ? 8 : 7, fFreq, 0, 0, fs)); }
				}
			}
			return sect;
		}

		/// <summary>
		/// Coefficients b0,b1,b2,a0,a1,a2 (RBJ audio EQ cookbook) of EQ type nType (Sys.nEQType*:
		/// peaking, low shelf, high shelf, first and second order all pass) at fFreq Hz, fGain dB,
		/// fBW octaves; types 5/6 are second order low/high pass with fBW as Q, 7/8 first order.
		/// </summary>
		public static double[] Biquad(int nType, double fFreq, double fGain, double fBW, double fSampling)
		{
			// A = 10^(dB/40), so +6 dB gives A of about 1.41. K is the bilinear tan(w/2) used by
			// the first-order types.
			double w = 2 * Math.PI * fFreq / fSampling, cs = Math.Cos(w), sn = Math.Sin(w), A = Math.Pow(10, fGain / 40), K = Math.Tan(w / 2);
			// For types 5 and 6, alpha comes from Q; for the others it comes from a bandwidth in
			// octaves.
			double a = (nType == 5 || nType == 6) ? sn / (2 * fBW) : sn * Math.Sinh(Math.Log(2) / 2 * fBW * w / sn), s = 2 * Math.Sqrt(A) * a;
			switch (nType)
			{
				case Sys.nEQTypeLo:  return new double[] {A*((A+1)-(A-1)*cs+s), 2*A*((A-1)-(A+1)*cs), A*((A+1)-(A-1)*cs-s), (A+1)+(A-1)*cs+s, -2*((A-1)+(A+1)*cs), (A+1)+(A-1)*cs-s};
				case Sys.nEQTypeHi:  return new double[] {A*((A+1)+(A-1)*cs+s), -2*A*((A-1)+(A+1)*cs), A*((A+1)+(A-1)*cs-s), (A+1)-(A-1)*cs+s, 2*((A-1)-(A+1)*cs), (A+1)-(A-1)*cs-s};
				case Sys.nEQTypeAP1: return new double[] {K-1, K+1, 0, K+1, K-1, 0};
				case Sys.nEQTypeAP2: return new double[] {1-a, -2*cs, 1+a, 1+a, -2*cs, 1-a};
				case 5: return new double[] {(1-cs)/2, 1-cs, (1-cs)/2, 1+a, -2*cs, 1-a};
				case 6: return new double[] {(1+cs)/2, -(1+cs), (1+cs)/2, 1+a, -2*cs, 1-a};
				case 7: return new double[] {K, K, 0, K+1, K-1, 0};
				case 8: return new double[] {1, -1, 0, K+1, K-1, 0};
			}
			// Any other type gets the peaking form. At 0 dB, A is 1, the numerator equals the
			// denominator, and the section is flat.
			return new double[] {1+a*A, -2*cs, 1-a*A, 1+a/A, -2*cs, 1-a/A};
		}

		/// <summary>
		/// Gain in dB of the cascaded sections at fFreq, and their phase in degrees (-180..180).
		/// </summary>
		public static double Response(ArrayList sect, double fFreq, double fSampling, out double fPhase)
		{
			double w = 2 * Math.PI * fFreq / fSampling, fMag = 0;
			fPhase = 0;
			foreach (double[] c in sect)
			{
				// Numerator and denominator are evaluated at z = e^jw. The a0 coefficient is not
				// normalised away, because only their ratio is used.
				double nr = c[0] + c[1] * Math.Cos(w) + c[2] * Math.Cos(2 * w), ni = -c[1] * Math.Sin(w) - c[2] * Math.Sin(2 * w);
				double dr = c[3] + c[4] * Math.Cos(w) + c[5] * Math.Cos(2 * w), di = -c[4] * Math.Sin(w) - c[5] * Math.Sin(2 * w);
				// Adding dB and phase per section gives the cascade's response; an empty list
				// returns 0 dB and 0 degrees.
				fMag += 10 * Math.Log10((nr * nr + ni * ni) / (dr * dr + di * di));
				fPhase += Math.Atan2(ni, nr) - Math.Atan2(di, dr);
			}
			// Wraps into -180..180; for example, -200 gives (-200+540)%360-180 = 160.
			fPhase = ((fPhase * 180 / Math.PI) % 360 + 540) % 360 - 180;
			return fMag;
		}

		/// <summary>
		/// EQ graph: log frequency axis Sys.nFreqMin..nFreqMax, dB axis config Int_GraphPlotMin..Max,
		/// one curve per plotted channel (its own channel always) in Color_GraphMag/Phase 1..8.
		/// </summary>
		private void PaintGraph(Graphics g, Rectangle r)
		{
			double fMin = doc.config.GetParamInt("Int_GraphPlotMin"), fMax = doc.config.GetParamInt("Int_GraphPlotMax"), fPhase;
			double fLog = Math.Log((double)Sys.nFreqMax / Sys.nFreqMin);
			Brush brushText = new SolidBrush(colorTextOff);
			Pen penGrid = new Pen(Color.FromArgb(96, 96, 96));
			g.FillRectangle(new SolidBrush(colorOff), r);
			foreach (int f in new int[] {50, 100, 200, 500, 1000, 2000, 5000, 10000, 20000})
			{
				// Log scale: x = width*ln(f/nFreqMin)/ln(nFreqMax/nFreqMin).
				int x = (int)(r.Width * Math.Log((double)f / Sys.nFreqMin) / fLog);
				g.DrawLine(penGrid, x, 0, x, r.Height);
				if (f == 100 || f == 1000 || f == 10000) { g.DrawString((f < 1000) ? f + "Hz" : f / 1000 + "kHz", Font, brushText, x + 1, r.Height - 14); }
			}
			// Draws a grid line every 10 dB, starting from the first multiple of 10 at or above
			// the minimum; a minimum of -15 starts at -10.
			for (int d = (int)Math.Ceiling(fMin / 10) * 10; d <= fMax; d += 10)
			{
				int y = (int)(r.Height * (fMax - d) / (fMax - fMin));
				g.DrawLine(penGrid, 0, y, r.Width, y);
				g.DrawString(d + "dB", Font, brushText, 1, y);
			}
			for (int c = 0; c < Sys.nChMax; c++)
			{
				if (c != nCh && !doc.bGraphPlotCh[c]) { continue; }
				ArrayList sect = ChSections(c);
				// Uses at least two points, because DrawLines needs two even on a very narrow
				// graph.
				PointF[] ptMag = new PointF[Math.Max(r.Width, 2)], ptPhase = new PointF[ptMag.Length];
				for (int x = 0; x < ptMag.Length; x++)
				{
					double fMag = Response(sect, Sys.nFreqMin * Math.Exp(fLog * x / r.Width), Sampling(), out fPhase);
					// A band at exactly half the sampling rate has no defined response.
					if (double.IsNaN(fMag)) { fMag = 0; fPhase = 0; }
					// Clamped to one pixel past each edge, so gain outside the range draws along
					// the border.
					ptMag[x] = new PointF(x, (float)Math.Max(-1, Math.Min(r.Height + 1, r.Height * (fMax - fMag) / (fMax - fMin))));
					// +180 degrees maps to the top and -180 to the bottom.
					ptPhase[x] = new PointF(x, (float)(r.Height * (180 - fPhase) / 360));
				}
				// This control's own channel is drawn 2 px wide and the others 1 px.
				if (doc.bGraphPlotMag) { g.DrawLines(new Pen(doc.config.GetParamColor("Color_GraphMag" + (c + 1)), (c == nCh) ? 2 : 1), ptMag); }
				if (doc.bGraphPlotPhase) { g.DrawLines(new Pen(doc.config.GetParamColor("Color_GraphPhase" + (c + 1))), ptPhase); }
			}
			// Marker on the band (PEQ) or filter (crossover) the target buttons picked.
			string strMod = GraphMod();
			// Only a PEQ graph (fourth character "0") marks a band, labelled with its 1-based
			// number.
			if (sys.SubString(strMod, 0, 2) == "EQ" && sys.SubString(strMod, 3, 1) == "0")
			{
				double fFreq = doc.DatGetUsr("Int_EQF0", nDev, nIO, nCh, nEQCtlNum), fGain = doc.DatGetUsr("Int_EQL0", nDev, nIO, nCh, nEQCtlNum);
				int x = (int)(r.Width * Math.Log(fFreq / Sys.nFreqMin) / fLog), y = (int)(r.Height * (fMax - fGain) / (fMax - fMin));
				g.DrawEllipse(Pens.Red, x - 4, y - 4, 8, 8);
				g.DrawString(sys.NumToStr(nEQCtlNum + 1), Font, Brushes.Red, x + 4, y - 16);
			}
			if (sys.SubString(strMod, 0, 2) == "XR")
			{
				int x = (int)(r.Width * Math.Log(doc.DatGetUsr("Int_XRF0", nDev, nIO, nCh, nXCtlNum) / Sys.nFreqMin) / fLog);
				g.DrawLine(Pens.Red, x, 0, x, r.Height);
			}
		}

		/// <summary>
		/// Compressor / limiter graph: output over input level, -60..+20 dB, bending at the
		/// threshold by the ratio (a limiter holds the threshold).
		/// </summary>
		private void PaintComp(Graphics g, Rectangle r)
		{
			string strPre = sys.SubString(GraphMod(), 0, 2);
			double fThr = doc.DatGetUsr("Int_" + strPre + "T0", nDev, nIO, nCh, 0);
			// Any prefix other than CM uses ratio 10000, which makes the curve above the threshold
			// effectively flat.
			double fRatio = (strPre == "CM") ? doc.DatGetUsr("Int_CMX0", nDev, nIO, nCh, 0) : 10000;
			Pen penGrid = new Pen(Color.FromArgb(96, 96, 96));
			g.FillRectangle(new SolidBrush(colorOff), r);
			for (int d = -60; d <= 20; d += 20)
			{
				// Both axes span 80 dB, with input running left to right and output bottom to top,
				// and grid lines at -60, -40, -20, 0 and 20 dB.
				int p = r.Width * (d + 60) / 80, q = r.Height * (20 - d) / 80;
				g.DrawLine(penGrid, p, 0, p, r.Height);
				g.DrawLine(penGrid, 0, q, r.Width, q);
				g.DrawString(d + "dB", Font, new SolidBrush(colorTextOff), p + 1, r.Height - 14);
			}
			PointF[] pt = new PointF[81];
			for (int i = 0; i <= 80; i++)
			{
				// With threshold -20 dB and ratio 4, an input of 0 dB gives -20 + 20/4 = -15 dB;
				// below the threshold, output equals input.
				double fIn = i - 60, fOut = (fIn <= fThr) ? fIn : fThr + (fIn - fThr) / fRatio;
				// 81 points, one per dB of input.
				pt[i] = new PointF((float)(r.Width * i / 80.0), (float)(r.Height * (20 - fOut) / 80));
			}
			g.DrawLines(new Pen(doc.config.GetParamColor("Color_GraphMag" + (nCh + 1)), 2), pt);
		}
	}
}
