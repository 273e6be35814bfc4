/*
 * Drives Setup Copy, Setup Link, Lock Controls and the graph options through WndFrame's menu
 * handlers. Each dialog is filled from a TestApp.Answer callback that sets controls by field name
 * and clicks a button. Where a device takes part, Stand records the writes it receives, and the
 * tests search those lines with stand.Lines. Values are checked through Doc.DatGet or the config.
 * SetLink1 and MoveFader are shared steps that fill link 1 and move the input 1 fader.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using XConsole;
using Xunit;

/// <summary>
/// Setup > Copy, Setup > Link, Security > Lock Controls and the graph options, run through the
/// program's menu handlers and dialogs, against the device stand-in where the device takes part.
/// </summary>
public class LinkCopyLockTests
{
	/// <summary>
	/// Shorthand for TestApp.Field, which reads a dialog control by its field name.
	/// </summary>
	static T F<T>(object o, string strField) { return TestApp.Field<T>(o, strField); }

	/// <summary>Modules of the controls a window shows.</summary>
	static string[] Shown(WndFrame frame, WndUsr wnd)
	{
		// Maps each ModCtl on the window to the Str_Module of its record in doc.ctl, so a family
		// left off the window is missing from the array.
		return wnd.Controls.Cast<ModCtl>().Select(m => frame.doc.ctl[m.nCtlID].GetParamStr("Str_Module")).ToArray();
	}

	[Fact]
	public void CopyInputGainEqMuteToOtherDevice()
	{
		using (Stand stand = new Stand("--set 0,LVL0,0,0,0=150 --set 0,MUT0,0,0,0=1 --set 0,EQL0,0,0,3=90 --set 0,POL0,0,0,0=1"))
		{
			WndFrame frame = stand.Connect(2);
			Doc doc = frame.doc;
			// Polarity is read before the copy because POL0 is not ticked, so it must keep this
			// value afterwards.
			int nPol = doc.DatGet("Int_POL0", 1, 0, 2, 0);
			// Copies device 0 input 0 to device 1 input 2 with gain, EQ and mute ticked; the
			// callback returns Cancel to close the dialog after buttonCopy has done the copy.
			TestApp.Answer(delegate (Form f) {
				F<ComboBox>(f, "comboBoxSrcDev").SelectedIndex = 0;
				F<ComboBox>(f, "comboBoxTrgDev").SelectedIndex = 1;
				F<ComboBox>(f, "comboBoxIO").SelectedIndex = 0;
				F<ComboBox>(f, "comboBoxSrcCh").SelectedIndex = 0;
				F<ComboBox>(f, "comboBoxTrgCh").SelectedIndex = 2;
				F<CheckBox>(f, "checkBoxGain").Checked = true;
				F<CheckBox>(f, "checkBoxEQ").Checked = true;
				F<CheckBox>(f, "checkBoxMute").Checked = true;
				F<Button>(f, "buttonCopy").PerformClick();
				return DialogResult.Cancel;
			}, delegate { TestApp.Call(frame, "OnMenuCopy", null, EventArgs.Empty); });

			// Every EQ family listed here is compared at each aux index the source holds; for
			// example, EQL0 aux 3 must equal the 90 set on the command line.
			foreach (string strTitle in new string[] { "Int_LVL0", "Int_MUT0", "Int_EQT0", "Int_EQL0", "Int_EQF0", "Int_EQB0", "Int_EQb0" })
				for (int i=0; i<doc.DatGetCount(strTitle, 0, 0, 0); i++)
					Assert.Equal(doc.DatGet(strTitle, 0, 0, 0, i), doc.DatGet(strTitle, 1, 0, 2, i));
			Assert.Equal(nPol, doc.DatGet("Int_POL0", 1, 0, 2, 0));
			Assert.NotEmpty(stand.Lines("dev 1: LVL0 io 0 ch 2 aux 0 = 150"));
			Assert.NotEmpty(stand.Lines("dev 1: MUT0 io 0 ch 2 aux 0 = 1"));
			Assert.NotEmpty(stand.Lines("dev 1: EQL0 io 0 ch 2 aux 3 = 90"));
			// No POL0 write reaches device 1, because polarity was not ticked.
			Assert.Empty(stand.Lines("dev 1: POL0", 0));
			Stand.Close(frame);
		}
		// A device that reports no inputs leaves both channel lists empty.
		using (Stand stand = new Stand("--in 0"))
		{
			WndFrame frame = stand.Connect(1);
			int[] nCounts = null;
			TestApp.Answer(delegate (Form f) {
				nCounts = new int[] { F<ComboBox>(f, "comboBoxSrcCh").Items.Count, F<ComboBox>(f, "comboBoxTrgCh").Items.Count };
				return DialogResult.Cancel;
			}, delegate { TestApp.Call(frame, "OnMenuCopy", null, EventArgs.Empty); });
			// With --in 0 the dialog fills neither channel list, so both counts are 0.
			Assert.Equal(new int[] { 0, 0 }, nCounts);
			Stand.Close(frame);
		}
	}

	/// <summary>Fills link 1 through Setup > Link: inputs, the given family, members dev 1 ch 1 and ch 2.</summary>
	static void SetLink1(WndFrame frame, bool bEnable, string strFamily)
	{
		// The controls are set before buttonOK is clicked, so the link takes the ticked family and
		// both members.
		TestApp.Answer(delegate (Form f) {
			F<CheckBox>(f, "checkBoxEnable").Checked = bEnable;
			F<ComboBox>(f, "comboBoxIO").SelectedIndex = 0;
			F<CheckBox>(f, strFamily).Checked = true;
			F<ComboBox>(f, "comboBoxDev1").SelectedIndex = 1;
			F<ComboBox>(f, "comboBoxCh1").SelectedIndex = 1;
			F<ComboBox>(f, "comboBoxDev2").SelectedIndex = 1;
			F<ComboBox>(f, "comboBoxCh2").SelectedIndex = 2;
			F<Button>(f, "buttonOK").PerformClick();
			return DialogResult.OK;
		}, delegate { TestApp.Call(frame, "OnMenuLink", null, EventArgs.Empty); });
	}

	/// <summary>Opens device 1 as the Device List does and moves the level fader of input 1 to nDat.</summary>
	static void MoveFader(WndFrame frame, int nDat)
	{
		frame.WndDevOpen(0, false);
		// Finds the device window by its ID and signals the fader as a user move would, which runs
		// the link logic and the port write.
		WndUsr wnd = TestApp.Wnd(frame, "%WndDev");
		wnd.ModCtlSignal(TestApp.Find(frame, wnd, "Fader", "LVL0", "", 0, 0, 0).nID, nDat);
	}

	[Fact]
	public void LinkedGainMovesOtherMemberAndSurvivesConfigSaveOpen()
	{
		using (Stand stand = new Stand(""))
		{
			WndFrame frame = stand.Connect(1);
			Doc doc = frame.doc;
			SetLink1(frame, true, "checkBoxGain");
			// The fader on device 0 input 0 drives input 1 as well, while input 2 keeps its value:
			// the members picked at list positions 1 and 2 are channels 0 and 1.
			MoveFader(frame, 77);
			Assert.Equal(77, doc.DatGet("Int_LVL0", 0, 0, 0, 0));
			Assert.Equal(77, doc.DatGet("Int_LVL0", 0, 0, 1, 0));
			Assert.NotEqual(77, doc.DatGet("Int_LVL0", 0, 0, 2, 0));
			// Both members are written to the device, not only the one that was moved.
			Assert.NotEmpty(stand.Lines("dev 0: LVL0 io 0 ch 0 aux 0 = 77"));
			Assert.NotEmpty(stand.Lines("dev 0: LVL0 io 0 ch 1 aux 0 = 77"));
			Stand.Close(frame);

			string path = Path.Combine(Path.GetTempPath(), "LinkTest.xcfg");
			File.Delete(path);
			// FileAnswer answers the save dialog with path; Init then clears the config, so the
			// values below can only come from reopening the file.
			TestApp.Answer(f => TestApp.FileAnswer(f, path), delegate { TestApp.Call(frame, "OnMenuConfigSave", null, EventArgs.Empty); });
			doc.config.Init();
			TestApp.Answer(f => TestApp.FileAnswer(f, path), delegate { TestApp.Call(frame, "OnMenuConfigOpen", null, EventArgs.Empty); });
			Assert.Equal(1, doc.config.GetParamInt("Int_LinkEnable", 0));
			Assert.Equal(1, doc.config.GetParamInt("Int_LinkModGain", 0));
			Assert.Equal(2, doc.config.GetParamInt("Int_LinkCh2", 0));
		}
	}

	[Fact]
	public void LinkNotEnabledOrOtherFamilyDoesNothing()
	{
		foreach (bool bEnable in new bool[] { false, true })
		{
			WndFrame frame = TestApp.Load();
			// First pass: link disabled with the gain family. Second pass: link enabled but with
			// only the mute family. Neither may move input 1.
			SetLink1(frame, bEnable, bEnable ? "checkBoxMute" : "checkBoxGain");
			int nDat = frame.doc.DatGet("Int_LVL0", 0, 0, 1, 0);
			MoveFader(frame, 77);
			Assert.Equal(77, frame.doc.DatGet("Int_LVL0", 0, 0, 0, 0));
			Assert.Equal(nDat, frame.doc.DatGet("Int_LVL0", 0, 0, 1, 0));
		}
	}

	/// <summary>
	/// Puts strPass into the log on dialog and answers OK to any other box the handler shows, such
	/// as the mismatch message.
	/// </summary>
	static void LogOn(WndFrame frame, string strPass)
	{
		TestApp.Answer(delegate (Form f) {
			if (f is DlgSetupLogon) { ((DlgSetupLogon)f).textBoxPassword.Text = strPass; }
			return DialogResult.OK;
		}, delegate { TestApp.Call(frame, "OnMenuLogOn", null, EventArgs.Empty); });
	}

	[Fact]
	public void LockedEqAndMuteAreSentAndHideBelowMaster()
	{
		using (Stand stand = new Stand("--password ab12"))
		{
			WndFrame frame = stand.Connect(1);
			Doc doc = frame.doc;
			LogOn(frame, "ab12");
			// Level 2 is Master, granted by the device password ab12.
			Assert.Equal(2, doc.nSecurityLevel);
			TestApp.Answer(delegate (Form f) {
				F<CheckBox>(f, "checkBoxInEQ").Checked = true;
				F<CheckBox>(f, "checkBoxMute").Checked = true;
				F<Button>(f, "buttonOK").PerformClick();
				return DialogResult.OK;
			}, delegate { TestApp.Call(frame, "OnMenuLockDev", null, EventArgs.Empty); });
			// Exactly the flags at aux 2 and aux 17 are 1, matching the two boxes ticked, and each
			// of the other 16 of the 18 lock lines is 0.
			string[] keys = stand.Lines("dev 0: %LK0", 18);
			Assert.Equal(18, keys.Length);
			for (int j=0; j<18; j++)
				Assert.Single(keys, l => l.EndsWith(" aux " + j + " = " + (j == 2 || j == 17 ? 1 : 0)));

			// A wrong password drops to user level, where the locked mute and EQ controls leave
			// both windows; the right password brings them back, and the level fader is shown
			// either way.
			foreach (string strPass in new string[] { "wrong", "ab12" })
			{
				LogOn(frame, strPass);
				frame.WndDevOpen(0, false);
				WndUsr wnd = TestApp.Wnd(frame, "%WndDev");
				// Read before the EQ button is signalled, because that signal opens the PEQ window
				// read next.
				string[] strDev = Shown(frame, wnd);
				wnd.ModCtlSignal(TestApp.Find(frame, wnd, "Button", "EQL0", "EQ", 0, 0, 0).nID, 1);
				string[] strPEQ = Shown(frame, TestApp.Wnd(frame, "%WndGraphPEQ"));
				Assert.Equal(strPass == "ab12", strDev.Contains("MUT0") && strDev.Contains("EQL0"));
				Assert.Equal(strPass == "ab12", strPEQ.Contains("EQL0") && strPEQ.Contains("EQF0") && strPEQ.Contains("EQb0"));
				Assert.Contains("LVL0", strDev);
			}
			Stand.Close(frame);
		}
	}

	[Fact]
	public void GraphOptionSavesRangeAndColoursAndGraphRedrawsWithThem()
	{
		WndFrame frame = TestApp.Load();
		Doc doc = frame.doc;
		Sys sys = F<Sys>(frame, "sys");
		System.Drawing.Color color = System.Drawing.Color.FromArgb(10, 200, 30);
		frame.WndDevOpen(0, false);
		WndUsr wnd = TestApp.Wnd(frame, "%WndDev");
		wnd.ModCtlSignal(TestApp.Find(frame, wnd, "Button", "EQL0", "EQ", 0, 0, 0).nID, 1);
		WndUsr peq = TestApp.Wnd(frame, "%WndGraphPEQ");
		int nOptions = TestApp.Find(frame, peq, "Button", "", "Options", 0, 0, 0).nID;
		ModCtl graph = TestApp.Find(frame, peq, "Graph", "EQL0", "", 0, 0, 0);
		// The flat response of input 1 drawn at 0 dB in its magnitude colour.
		Func<int, bool> flat = delegate (int nMax) {
			System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(graph.Width, graph.Height);
			TestApp.Call(graph, "OnPaint", new PaintEventArgs(System.Drawing.Graphics.FromImage(bmp), graph.ClientRectangle));
			// The 0 dB row on a plot running from -30 to nMax, counted from the top. For Height
			// 140 and nMax 40, y = 140*40/70 = 80, and d also checks one pixel above and below.
			int y = graph.Height * nMax / (nMax + 30);
			for (int d=-1; d<=1; d++) { if (bmp.GetPixel(graph.Width / 2, y + d).ToArgb() == color.ToArgb()) { return true; } }
			return false;
		};
		// Before the options change, that row holds no pixel of the chosen colour.
		Assert.False(flat(40));

		TestApp.Answer(delegate (Form f) {
			DlgSetupSysWnd dlg = (DlgSetupSysWnd)f;
			dlg.comboBoxdBMin.SelectedIndex = 5;
			dlg.comboBoxdBMax.SelectedIndex = 7;
			// The nested Answer handles the colour dialog that buttonColorMag1 opens, setting
			// sys.dlgColor before returning OK.
			TestApp.Answer(delegate (Form c) { sys.dlgColor.Color = color; return DialogResult.OK; }, delegate { dlg.buttonColorMag1.PerformClick(); });
			F<Button>(f, "buttonOK").PerformClick();
			return DialogResult.OK;
		}, delegate { peq.ModCtlSignal(nOptions, 1); });
		// List positions 5 and 7 give -30 and 40, the range the flat check assumes.
		Assert.Equal(-30, doc.config.GetParamInt("Int_GraphPlotMin"));
		Assert.Equal(40, doc.config.GetParamInt("Int_GraphPlotMax"));
		Assert.Equal(color, doc.config.GetParamColor("Color_GraphMag1"));
		Assert.True(flat(40));
	}
}
