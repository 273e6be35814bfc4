/*
 * Drives the controls of the XStartup.xcad windows offline by calling ModCtl's own mouse, key and
 * paint handlers through TestApp.Call. Each test then checks the control text, its nDat and the
 * data stored in Doc. Every test starts with OpenDevice, which shows a fresh WndFrame, declines
 * the connect question, clicks the first Device List node and sets the frame and doc fields the
 * helpers use. Find locates a control by type, module, name and io, channel and aux indexes. The
 * graph tests also call the static Biquad and Response to compute the EQ curve in dB.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using XConsole;
using Xunit;

/// <summary>
/// The windows of XStartup.xcad driven through ModCtl's own mouse and key handlers, offline.
/// </summary>
public class ModCtlTests
{
	/// <summary>
	/// Set by OpenDevice, so each test works on its own frame.
	/// </summary>
	WndFrame frame;
	Doc doc;

	// Starts the program offline as a user does and clicks Device 1 in the Device List.
	WndUsr OpenDevice()
	{
		frame = new WndFrame();
		// Show raises the connect question; Cancel keeps the program offline, and DoEvents lets
		// the shown handlers run.
		TestApp.Answer(DialogResult.Cancel, delegate { frame.Show(); Application.DoEvents(); });
		doc = frame.doc;
		TreeView tree = TestApp.Field<TreeView>(frame.wndDevList, "treeViewDevList");
		// Clicking node 0 opens device 1 the way the Device List does.
		TestApp.Call(frame.wndDevList, "OnNodeClick", null, new TreeNodeMouseClickEventArgs(tree.Nodes[0], MouseButtons.Left, 1, 0, 0));
		return Wnd("%WndDev");
	}

	WndUsr Wnd(string strID) { return TestApp.Wnd(frame, strID); }

	ModCtl Find(WndUsr w, string strType, string strMod, string strName, int nIO, int nCh, int nAux) { return TestApp.Find(frame, w, strType, strMod, strName, nIO, nCh, nAux); }

	static void Mouse(ModCtl m, string strEvent, int x, int y, MouseButtons button = MouseButtons.Left)
	{
		TestApp.Call(m, strEvent, new MouseEventArgs(button, 1, x, y, 0));
	}

	static void Click(ModCtl m, int x = 5, int y = 5)
	{
		// Down and up at the same point, so no drag takes place.
		Mouse(m, "OnMouseDown", x, y);
		Mouse(m, "OnMouseUp", x, y);
	}

	/// <summary>
	/// The control takes arrow keys and Enter through ProcessDialogKey.
	/// </summary>
	static void Key(ModCtl m, Keys key) { TestApp.Call(m, "ProcessDialogKey", key); }

	[Fact]
	public void DeviceListOpensTheDeviceWindowWithStartupData()
	{
		WndUsr w = OpenDevice();
		Assert.True(w.Visible);
		Assert.Equal("In 1: IN1", Find(w, "Label", "NCH0", "%V_CH", 0, 0, 0).strName);
		Assert.Equal("Out 8: OUT8", Find(w, "Label", "NCH0", "%V_CH", 1, 7, 0).strName);
		ModCtl fader = Find(w, "Fader", "LVL0", "", 0, 0, 0);
		// Step 190 reads as 0.0dB, and steps are 0.5 dB apart, as 184 reading -3.0dB shows.
		Assert.Equal(190, fader.nDat);
		Assert.Equal("0.0dB", fader.strName);
		Assert.Equal("Off", Find(w, "Button", "MUT0", "", 1, 0, 0).strName);
		Assert.Equal("Offline Mode", Find(w, "Label", "", "%V_STATUS", 0, 0, 0).strName);
		// Meters follow Int_MTR0 when WndUsr.UpdateMeters runs.
		doc.dat[0, 0, 2].SetParamInt("Int_MTR0", 45, 0);
		w.UpdateMeters();
		Assert.Equal(45, Find(w, "Meter", "MTR0", "", 0, 2, 0).nDat);
	}

	[Fact]
	public void FaderDragsAndStepsItsValueAndArrowsAcrossMoveTheFocus()
	{
		WndUsr w = OpenDevice();
		ModCtl fader = Find(w, "Fader", "LVL0", "", 0, 0, 0);
		// 100 pixels high: 74 pixels of travel for 220 steps, so 2 pixels down is 6 steps, -3 dB.
		Mouse(fader, "OnMouseDown", 20, 40);
		Mouse(fader, "OnMouseMove", 20, 42);
		Mouse(fader, "OnMouseUp", 20, 42);
		// 190 less 6 steps is 184, which is 0.0dB less 3 dB.
		Assert.Equal(184, doc.DatGet("Int_LVL0", 0, 0, 0, 0));
		Assert.Equal("-3.0dB", fader.strName);
		// Up adds one step: 185 reads -2.5dB.
		Key(fader, Keys.Up);
		Assert.Equal("-2.5dB", doc.DatGetStr("Int_LVL0", 0, 0, 0, 0, true));
		Assert.Equal(185, fader.nDat);
		// Right moves the highlight to the same fader on the next channel.
		Key(fader, Keys.Right);
		Assert.True(Find(w, "Fader", "LVL0", "", 0, 1, 0).bHighlight);
		Assert.False(fader.bHighlight);
	}

	[Fact]
	public void MuteButtonTogglesUnlessTheDeviceIsBlocked()
	{
		WndUsr w = OpenDevice();
		ModCtl mute = Find(w, "Button", "MUT0", "", 0, 3, 0);
		// A blocked device ignores the click, so mute stays 0.
		frame.Block(0, true);
		Click(mute);
		Assert.Equal(0, doc.DatGet("Int_MUT0", 0, 0, 3, 0));
		frame.Block(0, false);
		Click(mute);
		Assert.Equal(1, doc.DatGet("Int_MUT0", 0, 0, 3, 0));
		Assert.Equal("On", mute.strName);
		// KeyEnter toggles the button like a click, back to 0 and "Off".
		mute.KeyEnter();
		Assert.Equal(0, doc.DatGet("Int_MUT0", 0, 0, 3, 0));
		Assert.Equal("Off", mute.strName);
	}

	[Fact]
	public void ShuttleStepsTheSelectedParameterByItsScale()
	{
		WndUsr w = OpenDevice();
		// Clicking the channel 1 fader makes it the shuttle's target.
		Click(Find(w, "Fader", "LVL0", "", 0, 1, 0), 20, 40);
		ModCtl shuttle = Find(w, "Shuttle", "", "", 0, 0, 0);
		int nHalf = shuttle.Width / 2;
		// Second position right of the centre: Int_DataScale item 2 (2 steps) up.
		Click(shuttle, nHalf + nHalf * 3 / 8, 5);
		Assert.Equal(192, doc.DatGet("Int_LVL0", 0, 0, 1, 0));
		Assert.Equal("1.0dB", Find(w, "Fader", "LVL0", "", 0, 1, 0).strName);
		// A click just left of the centre steps down by one, from 192 to 191.
		Click(shuttle, nHalf - 2, 5);
		Assert.Equal(191, doc.DatGet("Int_LVL0", 0, 0, 1, 0));
	}

	[Fact]
	public void EditingAChannelNameLabelRenamesTheChannel()
	{
		WndUsr w = OpenDevice();
		ModCtl label = Find(w, "Label", "NCH0", "%V_CH", 0, 0, 0);
		// The first click only highlights the label; the second opens its text box.
		Click(label);
		Assert.True(label.bHighlight);
		Assert.False(label.bTextClicked);
		Click(label);
		Assert.True(label.bTextClicked);
		label.textBox.Text = "Kick";
		// KeyEnter commits the text, hides the box and stores the name.
		label.KeyEnter();
		Assert.False(label.textBox.Visible);
		Assert.Equal("Kick", doc.DatGetStr("Int_NCH0", 0, 0, 0, 0, false));
		Assert.Equal("In 1: Kick", label.strName);
		// Opening the Inputs window shows the new name in its channel label too.
		Click(Find(w, "Button", "", "Inputs", 0, 0, 0));
		Assert.Equal("Ch:Kick", Find(Wnd("WndGain"), "Label", "", "Ch%Ch", 0, 0, 0).strName);
	}

	[Fact]
	public void ChildButtonOpensAndClosesItsWindow()
	{
		WndUsr w = OpenDevice();
		ModCtl eq1 = Find(w, "Button", "EQL0", "EQ", 0, 0, 0), eq2 = Find(w, "Button", "EQL0", "EQ", 0, 1, 0);
		Click(eq1);
		WndUsr peq = Wnd(Sys.strWndGraphPEQ);
		Assert.True(peq.Visible);
		Assert.Equal(0, peq.nCh);
		// nDat 1 marks the button whose channel owns the PEQ window.
		Assert.Equal(1, eq1.nDat);
		// Another channel's button takes the window over and releases the first.
		Click(eq2);
		Assert.Equal(1, Wnd(Sys.strWndGraphPEQ).nCh);
		Assert.Equal(0, eq1.nDat);
		// Clicking the owning button again closes the window and clears that button.
		Click(eq2);
		Assert.False(new Sys().IsExist(Wnd(Sys.strWndGraphPEQ)));
		Assert.Equal(0, eq2.nDat);
	}

	[Fact]
	public void PEQResetAsksThenResetsTheBands()
	{
		WndUsr w = OpenDevice();
		Click(Find(w, "Button", "EQL0", "EQ", 0, 0, 0));
		WndUsr peq = Wnd(Sys.strWndGraphPEQ);
		ModCtl reset = Find(peq, "Button", "", "PEQ Reset", 0, 0, 0);
		// Values are written without sending, so only the reset can change them.
		doc.DatSet("Int_EQL0", 0, 0, 0, 2, 150, false, false);
		doc.DatSet("Int_EQF0", 0, 0, 0, 5, 400, false, false);
		// Cancel on the question leaves the bands as they are.
		var seen = TestApp.Answer(DialogResult.Cancel, delegate { Click(reset); });
		Assert.Contains("Are you sure to reset all PEQ bands?", seen[0]);
		Assert.Equal(150, doc.DatGet("Int_EQL0", 0, 0, 0, 2));
		TestApp.Answer(DialogResult.OK, delegate { Click(reset); });
		// OK sets the band 2 level to 120 and the band 5 frequency to 980, and the reset button
		// returns to 0.
		Assert.Equal(120, doc.DatGet("Int_EQL0", 0, 0, 0, 2));
		Assert.Equal(980, doc.DatGet("Int_EQF0", 0, 0, 0, 5));
		Assert.Equal(0, reset.nDat);
	}

	[Fact]
	public void GraphIsFlatThenBumpsWhereABandIsRaised()
	{
		WndUsr w = OpenDevice();
		Click(Find(w, "Button", "EQL0", "EQ", 0, 0, 0));
		WndUsr peq = Wnd(Sys.strWndGraphPEQ);
		ModCtl graph = Find(peq, "Graph", "EQL0", "", 0, 0, 0);
		double fPhase;
		// Response gives the summed dB at 1000 Hz for a 96000 Hz rate; 0 to six decimals means the
		// channel's sections are flat at the start.
		Assert.Equal(0, ModCtl.Response((ArrayList)TestApp.Call(graph, "ChSections", 0), 1000, 96000, out fPhase), 6);
		// Band 1 fader (1000 Hz) up to its top, +6 dB.
		ModCtl band = Find(peq, "Fader", "EQL0", "", 0, 0, 0);
		// Dragging from 60 up to 20 takes the band 1 fader to its top.
		Mouse(band, "OnMouseDown", 20, 60);
		Mouse(band, "OnMouseMove", 20, 20);
		Mouse(band, "OnMouseUp", 20, 20);
		Assert.Equal("6.0dB", band.strName);
		ArrayList sect = (ArrayList)TestApp.Call(graph, "ChSections", 0);
		Assert.Equal(6, ModCtl.Response(sect, 1000, 96000, out fPhase), 6);
		// Far below the band, at 50 Hz, the curve is back near 0 dB.
		Assert.Equal(0, ModCtl.Response(sect, 50, 96000, out fPhase), 1);
		Assert.Equal("1 PEQ\n", Find(peq, "Label", "EQL0", "%V_FILTER", 0, 0, 0).strName);
		// Bypassing the band flattens the curve again.
		Click(Find(peq, "Button", "EQb0", "", 0, 0, 0));
		Assert.Equal(0, ModCtl.Response((ArrayList)TestApp.Call(graph, "ChSections", 0), 1000, 96000, out fPhase), 6);
	}

	[Fact]
	public void TargetButtonsPickTheBandAndFilterTheGraphMarks()
	{
		WndUsr w = OpenDevice();
		Click(Find(w, "Button", "EQL0", "EQ", 1, 0, 0));
		WndUsr peq = Wnd(Sys.strWndGraphPEQ);
		Click(Find(peq, "Button", "", "Band 3", 1, 0, 2));
		Assert.Equal(2, Find(peq, "Graph", "EQL0", "", 1, 0, 0).nEQCtlNum);
		Click(Find(w, "Button", "XRT0", "X-Over", 1, 0, 0));
		WndUsr x = Wnd(Sys.strWndGraphXControls);
		Click(Find(x, "Button", "", "Low Pass", 1, 0, 1));
		Assert.Equal(1, Find(x, "Graph", "XRT0", "", 1, 0, 0).nXCtlNum);
	}

	[Fact]
	public void GraphMenuTogglesPhaseAndBypassesTheMarkedBand()
	{
		WndUsr w = OpenDevice();
		Click(Find(w, "Button", "EQL0", "EQ", 0, 0, 0));
		ModCtl graph = Find(Wnd(Sys.strWndGraphPEQ), "Graph", "EQL0", "", 0, 0, 0);
		// Marks band 4, so the third menu item bypasses that band.
		graph.nEQCtlNum = 4;
		// Only the item passed as sender matters, since OnGraphMenu picks its action from it.
		ContextMenu menu = new ContextMenu(new MenuItem[] { new MenuItem("a"), new MenuItem("b"), new MenuItem("c") });
		TestApp.Call(graph, "OnGraphMenu", menu.MenuItems[0], EventArgs.Empty);
		Assert.True(doc.bGraphPlotPhase);
		TestApp.Call(graph, "OnGraphMenu", menu.MenuItems[2], EventArgs.Empty);
		Assert.Equal(1, doc.DatGet("Int_EQb0", 0, 0, 0, 4));
		Assert.Equal("On", Find(Wnd(Sys.strWndGraphPEQ), "Button", "EQb0", "", 0, 0, 4).strName);
	}

	[Fact]
	public void GraphOptionsChooseWhatIsPlottedForTheDevicesChannels()
	{
		WndUsr w = OpenDevice();
		// Four inputs means the options dialog hides row 5, whatever channel opened it.
		doc.nDevChInCount[0] = 4;
		Click(Find(w, "Button", "EQL0", "EQ", 0, 2, 0));
		WndUsr peq = Wnd(Sys.strWndGraphPEQ);
		// This raised band 0 level would bump the curve if PEQ were still plotted.
		doc.DatSet("Int_EQL0", 0, 0, 2, 0, 180, false, false);
		bool bRow5 = true;
		TestApp.Answer(delegate (Form f) { DlgSetupSysWnd dlg = (DlgSetupSysWnd)f; bRow5 = dlg.checkBoxPlot5.Visible; dlg.checkBoxPEQ.Checked = false; return DialogResult.OK; },
			delegate { Click(Find(peq, "Button", "", "Options", 0, 2, 0)); });
		// The rows follow the device's 4 inputs, not the channel number.
		Assert.False(bRow5);
		Assert.False(doc.bGraphPlotPEQ);
		double fPhase;
		// With PEQ plotting off, the sections for channel 2 give a flat curve despite the raised
		// band.
		Assert.Equal(0, ModCtl.Response((ArrayList)TestApp.Call(Find(peq, "Graph", "EQL0", "", 0, 2, 0), "ChSections", 2), 1000, 96000, out fPhase), 6);
	}

	[Fact]
	public void SetupModeDragMovesTheControl()
	{
		WndUsr w = OpenDevice();
		// In setup mode a drag moves the control instead of toggling it.
		doc.bSetup = true;
		ModCtl mute = Find(w, "Button", "MUT0", "", 0, 0, 0);
		Point pt = mute.Location;
		Mouse(mute, "OnMouseDown", 5, 5);
		Mouse(mute, "OnMouseMove", 15, 8);
		Mouse(mute, "OnMouseUp", 15, 8);
		Assert.True(mute.bSelect);
		// The stored rectangle moves by the mouse delta, 15-5 across and 8-5 down, which is (10,
		// 3).
		Assert.Equal(pt + new Size(10, 3), doc.ctl[mute.nCtlID].GetParamRect("Rect_Window").Location);
		Assert.Equal(0, doc.DatGet("Int_MUT0", 0, 0, 0, 0));
	}

	[Fact]
	public void ResponseMathOfTheBiquads()
	{
		double fPhase;
		// Biquad takes type, frequency, gain in dB, Q and sample rate; a parametric band with 0 dB
		// gain is flat at every frequency checked.
		ArrayList flat = new ArrayList { ModCtl.Biquad(Sys.nEQTypeParam, 1000, 0, 1, 96000) };
		foreach (double f in new double[] { 20, 1000, 20000 })
			Assert.Equal(0, ModCtl.Response(flat, f, 96000, out fPhase), 9);
		// A +6 dB peak reaches 6 dB with phase 0 at its centre, and is under 0.1 dB a decade
		// below.
		ArrayList peak = new ArrayList { ModCtl.Biquad(Sys.nEQTypeParam, 1000, 6, 1, 48000) };
		Assert.Equal(6, ModCtl.Response(peak, 1000, 48000, out fPhase), 9);
		Assert.Equal(0, fPhase, 6);
		Assert.InRange(ModCtl.Response(peak, 100, 48000, out fPhase), 0, 0.1);
		// A -6 dB low shelf holds -6 dB far below its corner and 0 dB far above it.
		ArrayList shelf = new ArrayList { ModCtl.Biquad(Sys.nEQTypeLo, 1000, -6, 1, 96000) };
		Assert.Equal(-6, ModCtl.Response(shelf, 20, 96000, out fPhase), 1);
		Assert.Equal(0, ModCtl.Response(shelf, 20000, 96000, out fPhase), 1);
		// Second order Butterworth low pass: -3 dB at its corner; an all pass keeps 0 dB.
		ArrayList lp = new ArrayList { ModCtl.Biquad(5, 1000, 0, Math.Sqrt(0.5), 96000) };
		Assert.Equal(-3.01, ModCtl.Response(lp, 1000, 96000, out fPhase), 2);
		Assert.Equal(-90, fPhase, 6);
		ArrayList ap = new ArrayList { ModCtl.Biquad(Sys.nEQTypeAP2, 1000, 0, 1, 96000) };
		Assert.Equal(0, ModCtl.Response(ap, 3000, 96000, out fPhase), 9);
	}
}
