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
	static T F<T>(object o, string strField) { return TestApp.Field<T>(o, strField); }

	/// <summary>The stand-in that PortTests starts on a free loopback port.</summary>
	static IDisposable Stub(string args)
	{
		return (IDisposable)Activator.CreateInstance(typeof(PortTests).GetNestedType("Stub", BindingFlags.NonPublic), args);
	}

	/// <summary>Connects the first nDevs devices to the stand-in and syncs them, as PortConnect and OnShown do.</summary>
	static WndFrame Connect(IDisposable stub, int nDevs)
	{
		WndFrame frame = TestApp.Load();
		frame.doc.bPortConnect = true;
		for (int i=0; i<nDevs; i++)
		{
			frame.port[i].OpenPort(new byte[] { 127, 0, 0, 1 }, F<int>(stub, "nPort"));
			frame.UpSync(i, true);
		}
		return frame;
	}

	/// <summary>Lines the stand-in printed that contain str, waiting up to 3 s for nWant of them.</summary>
	static string[] Lines(IDisposable stub, string str, int nWant = 1)
	{
		List<string> lines = F<List<string>>(stub, "lines");
		string[] found;
		DateTime t = DateTime.Now;
		while (true)
		{
			lock (lines) { found = lines.Where(l => l.Contains(str)).ToArray(); }
			if (found.Length >= nWant || (DateTime.Now - t).TotalSeconds > 3) { return found; }
			Application.DoEvents();
			Thread.Sleep(5);
		}
	}

	static void Close(WndFrame frame)
	{
		foreach (Port port in frame.port) { port.ClosePort(); }
	}

	[Fact]
	public void CopyInputGainEqMuteToOtherDevice()
	{
		using (IDisposable stub = Stub("--set 0,LVL0,0,0,0=150 --set 0,MUT0,0,0,0=1 --set 0,EQL0,0,0,3=90 --set 0,POL0,0,0,0=1"))
		{
			WndFrame frame = Connect(stub, 2);
			Doc doc = frame.doc;
			int nPol = doc.DatGet("Int_POL0", 1, 0, 2, 0);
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

			foreach (string strTitle in new string[] { "Int_LVL0", "Int_MUT0", "Int_EQT0", "Int_EQL0", "Int_EQF0", "Int_EQB0", "Int_EQb0" })
				for (int i=0; i<doc.DatGetCount(strTitle, 0, 0, 0); i++)
					Assert.Equal(doc.DatGet(strTitle, 0, 0, 0, i), doc.DatGet(strTitle, 1, 0, 2, i));
			Assert.Equal(nPol, doc.DatGet("Int_POL0", 1, 0, 2, 0));
			Assert.NotEmpty(Lines(stub, "dev 1: LVL0 io 0 ch 2 aux 0 = 150"));
			Assert.NotEmpty(Lines(stub, "dev 1: MUT0 io 0 ch 2 aux 0 = 1"));
			Assert.NotEmpty(Lines(stub, "dev 1: EQL0 io 0 ch 2 aux 3 = 90"));
			Assert.Empty(Lines(stub, "dev 1: POL0", 0));
			Close(frame);
		}
	}

	/// <summary>Fills link 1 through Setup > Link: inputs, the given family, members dev 1 ch 1 and ch 2.</summary>
	static void SetLink1(WndFrame frame, bool bEnable, string strFamily)
	{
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

	/// <summary>Adds a level fader on input 1 of device 1 to window 0 and moves it to nDat.</summary>
	static void MoveFader(WndFrame frame, int nDat)
	{
		WndUsr wnd = frame.wndUsr[0];
		wnd.ModCtlNew("Fader");
		int nSlot = frame.doc.WndCtlCount(0) - 1;
		frame.doc.ctl[wnd.modCtl[nSlot].nCtlID].SetParamStr("Str_Module", "LVL0");
		wnd.ModCtlLoad();
		wnd.ModCtlSignal(nSlot, nDat);
	}

	[Fact]
	public void LinkedGainMovesOtherMemberAndSurvivesConfigSaveOpen()
	{
		using (IDisposable stub = Stub(""))
		{
			WndFrame frame = Connect(stub, 1);
			Doc doc = frame.doc;
			SetLink1(frame, true, "checkBoxGain");
			MoveFader(frame, 77);
			Assert.Equal(77, doc.DatGet("Int_LVL0", 0, 0, 0, 0));
			Assert.Equal(77, doc.DatGet("Int_LVL0", 0, 0, 1, 0));
			Assert.NotEqual(77, doc.DatGet("Int_LVL0", 0, 0, 2, 0));
			Assert.NotEmpty(Lines(stub, "dev 0: LVL0 io 0 ch 0 aux 0 = 77"));
			Assert.NotEmpty(Lines(stub, "dev 0: LVL0 io 0 ch 1 aux 0 = 77"));
			Close(frame);

			string path = Path.Combine(Path.GetTempPath(), "LinkTest.xcfg");
			File.Delete(path);
			TestApp.Answer(f => CadTests.FileAnswer(f, path), delegate { TestApp.Call(frame, "OnMenuConfigSave", null, EventArgs.Empty); });
			doc.config.Init();
			TestApp.Answer(f => CadTests.FileAnswer(f, path), delegate { TestApp.Call(frame, "OnMenuConfigOpen", null, EventArgs.Empty); });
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
			SetLink1(frame, bEnable, bEnable ? "checkBoxMute" : "checkBoxGain");
			int nDat = frame.doc.DatGet("Int_LVL0", 0, 0, 1, 0);
			MoveFader(frame, 77);
			Assert.Equal(77, frame.doc.DatGet("Int_LVL0", 0, 0, 0, 0));
			Assert.Equal(nDat, frame.doc.DatGet("Int_LVL0", 0, 0, 1, 0));
		}
	}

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
		using (IDisposable stub = Stub("--password ab12"))
		{
			WndFrame frame = Connect(stub, 1);
			Doc doc = frame.doc;
			LogOn(frame, "ab12");
			Assert.Equal(2, doc.nSecurityLevel);
			TestApp.Answer(delegate (Form f) {
				F<CheckBox>(f, "checkBoxInEQ").Checked = true;
				F<CheckBox>(f, "checkBoxMute").Checked = true;
				F<Button>(f, "buttonOK").PerformClick();
				return DialogResult.OK;
			}, delegate { TestApp.Call(frame, "OnMenuLockDev", null, EventArgs.Empty); });
			string[] keys = Lines(stub, "dev 0: %LK0", 18);
			Assert.Equal(18, keys.Length);
			for (int j=0; j<18; j++)
				Assert.Single(keys, l => l.EndsWith(" aux " + j + " = " + (j == 2 || j == 17 ? 1 : 0)));

			WndUsr wnd = frame.wndUsr[0];
			foreach (string strMod in new string[] { "EQL0", "MUT0", "LVL0" })
			{
				wnd.ModCtlNew("Fader");
				doc.ctl[(int)doc.wnd[0].nChildCtlID[doc.WndCtlCount(0) - 1]].SetParamStr("Str_Module", strMod);
			}
			int n = doc.WndCtlCount(0);
			foreach (string strPass in new string[] { "wrong", "ab12" })
			{
				LogOn(frame, strPass);
				frame.WndDevOpen(0, false);
				wnd = frame.wndUsr[0];
				Control[] shown = wnd.Controls.Cast<Control>().ToArray();
				Assert.Equal(strPass == "ab12", shown.Contains(wnd.modCtl[n - 3]));
				Assert.Equal(strPass == "ab12", shown.Contains(wnd.modCtl[n - 2]));
				Assert.Contains(wnd.modCtl[n - 1], shown);
			}
			Close(frame);
		}
	}

	[Fact]
	public void GraphOptionSavesRangeAndColoursToConfig()
	{
		WndFrame frame = TestApp.Load();
		Doc doc = frame.doc;
		Sys sys = F<Sys>(frame, "sys");
		WndUsr wnd = frame.wndUsr[0];
		wnd.ModCtlNew("Graph");
		wnd.ModCtlNew("Button");
		int nSlot = doc.WndCtlCount(0) - 1;
		doc.ctl[(int)doc.wnd[0].nChildCtlID[nSlot]].SetParamStr("Str_Process", "%P_GRAPHOPTION");
		wnd.ModCtlLoad();
		TestApp.Answer(delegate (Form f) {
			DlgSetupSysWnd dlg = (DlgSetupSysWnd)f;
			dlg.comboBoxdBMin.SelectedIndex = 5;
			dlg.comboBoxdBMax.SelectedIndex = 7;
			TestApp.Answer(delegate (Form c) { sys.dlgColor.Color = System.Drawing.Color.FromArgb(1, 2, 3); return DialogResult.OK; }, delegate { dlg.buttonColorMag2.PerformClick(); });
			F<Button>(f, "buttonOK").PerformClick();
			return DialogResult.OK;
		}, delegate { wnd.ModCtlSignal(nSlot, 1); });
		Assert.Equal(-30, doc.config.GetParamInt("Int_GraphPlotMin"));
		Assert.Equal(40, doc.config.GetParamInt("Int_GraphPlotMax"));
		Assert.Equal(System.Drawing.Color.FromArgb(1, 2, 3), doc.config.GetParamColor("Color_GraphMag2"));
	}
}
