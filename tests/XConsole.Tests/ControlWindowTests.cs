using System;
using System.Windows.Forms;
using XConsole;
using Xunit;

/// <summary>
/// The parameter windows that a graph's "Parameters" menu item opens, offline.
/// </summary>
public class ControlWindowTests
{
	[Fact]
	public void CompressorGraphMenuOpensItsParameterWindowOnTheChannel()
	{
		WndFrame frame = new WndFrame();
		TestApp.Answer(DialogResult.Cancel, delegate { frame.Show(); Application.DoEvents(); });
		Doc doc = frame.doc;
		frame.WndDevOpen(0, false);
		WndUsr dev = TestApp.Wnd(frame, "%WndDev");
		foreach (ModCtl m in dev.modCtl)
			if (m != null && doc.ctl[m.nCtlID].GetParamStr("Str_Name") == "Comp" && m.nCh == 2) { dev.ModCtlSignal(m.nID, 1); }
		ModCtl graph = null;
		foreach (Control c in TestApp.Wnd(frame, Sys.strWndComp).Controls)
			if (((ModCtl)c).StrType() == "Graph") { graph = (ModCtl)c; }
		doc.DatSet("Int_CMT0", 0, 0, 2, 0, 100, false, false);
		// The menu as the graph shows it: "Plot Phase", then "Compressor Parameters".
		ContextMenu menu = new ContextMenu(new MenuItem[] { new MenuItem("Plot Phase"), new MenuItem("Compressor Parameters") });
		TestApp.Call(graph, "OnGraphMenu", menu.MenuItems[1], EventArgs.Empty);
		WndUsr comp = TestApp.Wnd(frame, Sys.strWndCompControls);
		Assert.True(comp.Visible);
		Assert.Equal(2, comp.nCh);
		ModCtl fader = null;
		foreach (Control c in comp.Controls)
			if (((ModCtl)c).StrType() == "Fader" && doc.ctl[((ModCtl)c).nCtlID].GetParamStr("Str_Module") == "CMT0") { fader = (ModCtl)c; }
		Assert.Equal(100, fader.nDat);
		Assert.Equal("10.0dB", fader.strName);
		// Name, value and fader of threshold, attack, release and ratio, and the shuttle.
		Assert.Equal(13, comp.Controls.Count);
	}
}
