/*
 * Drives the CAD editor through the program's own menu and dialog handlers. TestApp.Call invokes
 * handlers by name, and TestApp.Answer fills in each modal dialog that the given action opens.
 * Each test starts from LoadCad or a fresh WndFrame, changes the layout held in Doc and then
 * checks Doc's tables. A control is reached through doc.wnd[w].nChildCtlID[j], which gives the
 * index into doc.ctl of slot j in window w.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using XConsole;
using Xunit;

public class CadTests
{
	/// <summary>Loads the program, enters CAD mode and shows all windows through its own menu handlers.</summary>
	static WndFrame LoadCad()
	{
		WndFrame frame = TestApp.Load();
		// OK answers the dialog that entering CAD opens, and bSetup then confirms that setup mode
		// is on.
		TestApp.Answer(DialogResult.OK, delegate { TestApp.Call(frame, "OnMenuCAD", null, EventArgs.Empty); });
		Assert.True(frame.doc.bSetup);
		TestApp.Call(frame, "OnMenuWndShowAll", null, EventArgs.Empty);
		return frame;
	}

	[Fact]
	public void AddFaderSetupSurvivesFileSaveAndOpen()
	{
		WndFrame frame = LoadCad();
		Doc doc = frame.doc;
		Sys sys = TestApp.Field<Sys>(frame, "sys");
		WndUsr wnd = frame.wndUsr[0];
		int nCount = doc.WndCtlCount(0);
		TestApp.Call(wnd, "menuItem3_Click", null, EventArgs.Empty);	// Control : Add Fader
		Assert.Equal(nCount + 1, doc.WndCtlCount(0));
		// The new fader is appended, so its slot in window 0 is the old count, and nChildCtlID at
		// that slot gives its index into doc.ctl.
		int nCtl = (int)doc.wnd[0].nChildCtlID[nCount];
		Assert.Equal("Fader", doc.ctl[nCtl].strType);

		// The outer answer fills the fader's setup dialog. The nested Answer handles the colour
		// dialog that the button opens while the setup dialog is still up, and its red becomes
		// Color_Off.
		TestApp.Answer(delegate (Form f) {
			DlgSetupControl dlg = (DlgSetupControl)f;
			dlg.comboBoxMod.SelectedItem = "LVL0";
			dlg.textBox1.Text = "Level";
			// The colour button opens the colour dialog, answered with red.
			TestApp.Answer(delegate (Form c) { sys.dlgColor.Color = Color.Red; return DialogResult.OK; }, delegate { dlg.buttonColor1.PerformClick(); });
			return DialogResult.OK;
		}, delegate { wnd.MenuCtlClick("Fader", nCount, 0); });
		Assert.Equal("LVL0", doc.ctl[nCtl].GetParamStr("Str_Module"));
		Assert.Equal(Color.FromArgb(255, 0, 0), doc.ctl[nCtl].GetParamColor("Color_Off"));

		string path = Path.Combine(Path.GetTempPath(), "CadTest.xcad");
		File.Delete(path);
		TestApp.Answer(f => TestApp.FileAnswer(f, path), delegate { TestApp.Call(frame, "menuSetupFileSave_Click", null, EventArgs.Empty); });
		// Blanking the name in memory after saving makes the Level assert after opening prove that
		// the name came from the file.
		doc.ctl[nCtl].SetParamStr("Str_Name", "");
		TestApp.Answer(f => TestApp.FileAnswer(f, path), delegate { TestApp.Call(frame, "menuSetupFileOpen_Click", null, EventArgs.Empty); });
		// The control index is read again from the window rather than reused, so the checks follow
		// whatever table the open builds.
		nCtl = (int)doc.wnd[0].nChildCtlID[nCount];
		Assert.Equal("Fader", doc.ctl[nCtl].strType);
		Assert.Equal("LVL0", doc.ctl[nCtl].GetParamStr("Str_Module"));
		Assert.Equal("Level", doc.ctl[nCtl].GetParamStr("Str_Name"));
	}

	[Fact]
	public void CopyWindowThenWindowPasteMakesWindowWithSameControls()
	{
		WndFrame frame = LoadCad();
		Doc doc = frame.doc;
		WndUsr wnd = frame.wndUsr[0];
		TestApp.Call(wnd, "menuItem3_Click", null, EventArgs.Empty);	// Add Fader
		TestApp.Call(wnd, "menuItem2_Click", null, EventArgs.Empty);	// Add Button
		// Giving the first control a module makes its parameters differ from a fresh control's, so
		// the comparison below would catch a paste that only made default controls.
		doc.ctl[(int)doc.wnd[0].nChildCtlID[0]].SetParamStr("Str_Module", "MUT0");
		int nWnd = doc.nWndCount, nCount = doc.WndCtlCount(0);

		TestApp.Call(wnd, "menuItem10_Click", null, EventArgs.Empty);	// Edit : Copy Window
		var seen = TestApp.Answer(DialogResult.OK, delegate { TestApp.Call(frame, "OnMenuSetupWndPaste", null, EventArgs.Empty); });
		// An empty record means the paste opened no dialog of its own.
		Assert.Empty(seen);
		Assert.Equal(nWnd + 1, doc.nWndCount);
		Assert.Equal(nCount, doc.WndCtlCount(nWnd));
		for (int i=0; i<nCount; i++)
		{
			// Controls are compared slot by slot, so the paste must keep their order as well as
			// their types and parameters.
			Ctl src = doc.ctl[(int)doc.wnd[0].nChildCtlID[i]], trg = doc.ctl[(int)doc.wnd[nWnd].nChildCtlID[i]];
			Assert.Equal(src.strType, trg.strType);
			Assert.Equal(src.strParam.ToArray(), trg.strParam.ToArray());
		}
		Assert.Equal(nWnd, frame.wndUsr[nWnd].nWndID);
	}

	[Fact]
	public void NewWindowHasNoControlsAndClosesOnEscape()
	{
		WndFrame frame = new WndFrame();
		// Cancel answers the dialog that showing the frame opens, instead of the TestApp.Load used
		// by LoadCad.
		TestApp.Answer(DialogResult.Cancel, delegate { frame.Show(); Application.DoEvents(); });
		TestApp.Answer(DialogResult.OK, delegate { TestApp.Call(frame, "OnMenuCAD", null, EventArgs.Empty); });
		int nWnd = frame.doc.nWndCount;
		TestApp.Call(frame, "OnMenuSetupWndNew", null, EventArgs.Empty);
		WndUsr wnd = frame.wndUsr[nWnd];
		Assert.True(wnd.Visible);
		Assert.Equal(0, frame.doc.WndCtlCount(nWnd));
		// Right arrow on a window with no controls must pass without error before Escape hides the
		// window.
		TestApp.Call(wnd, "OnKeyDown", null, new KeyEventArgs(Keys.Right));
		TestApp.Call(wnd, "OnKeyDown", null, new KeyEventArgs(Keys.Escape));
		Assert.False(wnd.Visible);
	}

	[Fact]
	public void WindowDetailsRenamesWindow()
	{
		WndFrame frame = LoadCad();
		Doc doc = frame.doc;
		string strID = doc.wnd[0].GetParamStr("Str_ID");
		TestApp.Answer(delegate (Form f) {
			DlgSetupUsrWnd dlg = (DlgSetupUsrWnd)f;
			Assert.Equal(strID, dlg.textBoxID.Text);
			// The details dialog shows the window's ID and raw rectangle; only the name is
			// changed, and the ID must stay the same.
			Assert.Equal(doc.wnd[0].GetParamRaw("Rect_Window"), dlg.textBoxWnd.Text);
			dlg.textBoxName.Text = "Renamed";
			return DialogResult.OK;
		}, delegate { TestApp.Call(frame.wndUsr[0], "menuItem0_Click", null, EventArgs.Empty); });	// Window : Details
		Assert.Equal("Renamed", doc.wnd[0].GetParamStr("Str_Name"));
		Assert.Equal(strID, doc.wnd[0].GetParamStr("Str_ID"));
	}
}
