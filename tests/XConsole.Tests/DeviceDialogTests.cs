/*
 * Presses the process buttons of the startup layout's windows through WndUsr.ModCtlSignal and
 * answers every dialog they open. The results are then checked in Doc, in window titles and,
 * online, in the lines DeviceDialogTests' Stand reports from DeviceStub. Button finds the control
 * with a given Str_Process and shows its window for a device, I/O and channel. Title repaints a
 * window so its caption is current. A Stand takes DeviceStub's command-line options and keeps
 * state per device number, so a second Connect reads back what the first session wrote. Pump
 * waits, up to a timeout, for a condition such as a logged line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using XConsole;
using Xunit;

/// <summary>
/// The device window's process buttons (%P_...) run through WndUsr.ModCtlSignal as a click does,
/// with every dialog they open answered from here; the online jobs against the device stand-in.
/// </summary>
public class DeviceDialogTests
{
	/// <summary>The device stand-in on a free loopback port; Has looks through what it printed.</summary>
	static bool Pump(Func<bool> cond, int ms = 3000) { return Stand.Pump(cond, ms); }

	static void Close(WndFrame frame) { Stand.Close(frame); }

	static string Title(WndUsr wnd)
	{
		// OnPaint is run on a small bitmap before Text is read, so whatever the paint step puts
		// into the caption is included.
		using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(8, 8))
			TestApp.Call(wnd, "OnPaint", null, new PaintEventArgs(System.Drawing.Graphics.FromImage(bmp), System.Drawing.Rectangle.Empty));
		return wnd.Text;
	}

	/// <summary>
	/// Opens the startup layout's window holding the button that runs strProc on nDev/nIO/nCh,
	/// as the device list or a child button does, and returns the button's slot.
	/// </summary>
	static int Button(WndFrame frame, string strProc, int nDev, int nIO, int nCh, out WndUsr wnd)
	{
		Doc doc = frame.doc;
		// Windows are searched in order and the first matching control wins. The returned j is the
		// control's slot in its window, which ModCtlSignal takes as the ID, and frame.wndUsr[w] is
		// taken as the window shown for doc.wnd[w].
		for (int w = 0; w < doc.nWndCount; w++)
			for (int j = 0; j < doc.WndCtlCount(w); j++)
				if (doc.ctl[(int)doc.wnd[w].nChildCtlID[j]].GetParamStr("Str_Process") == strProc)
				{
					frame.WndShow(doc.wnd[w].GetParamStr("Str_ID"), nDev, nIO, nCh, 0, true);
					wnd = frame.wndUsr[w];
					return j;
				}
		// A process with no button in the layout throws, naming the process.
		throw new ArgumentException(strProc);
	}

	static void Check(Form f, string strBox, bool bOn) { TestApp.Field<CheckBox>(f, strBox).Checked = bOn; }

	[Fact]
	public void ChangeChMovesTheWindowToTheChosenChannel()
	{
		WndFrame frame = TestApp.Load();
		WndUsr wnd;
		// Device 1, io 1, channel 0 opens the PEQ graph window. Choosing list entry 2 moves the
		// window to channel 2 on the same device and io.
		int nID = Button(frame, "%P_CHANGECH", 1, 1, 0, out wnd);
		Assert.Equal("%WndGraphPEQ", frame.doc.wnd[wnd.nWndID].GetParamStr("Str_ID"));
		var seen = TestApp.Answer(f => { TestApp.Field<ListBox>(f, "listBoxCh").SelectedIndex = 2; return DialogResult.OK; }, () => wnd.ModCtlSignal(nID, 1));
		Assert.StartsWith("Change Channel|Out 1", seen[0]);
		Assert.Equal(new[] { 1, 1, 2 }, new[] { wnd.nDev, wnd.nIO, wnd.nCh });
	}

	[Fact]
	public void PartialDataFileSavedFromOneDeviceOpensIntoAnother()
	{
		WndFrame frame = TestApp.Load();
		Doc doc = frame.doc;
		// A fresh GUID in the name keeps runs from reading each other's files.
		string strFile = Path.Combine(Path.GetTempPath(), "partial" + Guid.NewGuid().ToString("N") + ".xdat");
		// Device 0 gets level 150 on channels 0 and 1 and a mute on channel 0. The partial save
		// keeps only the In1 section and the gain values, so channel 1 and the mute must be absent
		// from the file.
		doc.DatSet("Int_LVL0", 0, 0, 0, 0, 150, false, false);
		doc.DatSet("Int_LVL0", 0, 0, 1, 0, 150, false, false);
		doc.DatSet("Int_MUT0", 0, 0, 0, 0, 1, false, false);
		WndUsr wnd;
		int nID = Button(frame, "%P_PRESETS", 0, 0, 0, out wnd);
		TestApp.Answer(f =>
		{
			// Option 2 of the preset dialog is chosen, after which the partial save dialog is
			// answered. Every check box is cleared except In1 and Gain, and OnOK is called
			// directly.
			if (f is DlgSetupProg) { TestApp.Field<RadioButton[]>(f, "radioButton")[2].Checked = true; }
			if (f is DlgSetupPartialSave)
			{
				foreach (FieldInfo box in typeof(DlgSetupPartialSave).GetFields())
					if (box.FieldType == typeof(CheckBox)) { Check(f, box.Name, box.Name == "checkBoxIn1" || box.Name == "checkBoxGain"); }
				TestApp.Call(f, "OnOK", null, EventArgs.Empty);
			}
			// Every other form, the file dialog included, is answered with the file path.
			return TestApp.FileAnswer(f, strFile);
		}, () => wnd.ModCtlSignal(nID, 1));
		string strSaved = File.ReadAllText(strFile);
		Assert.Contains("<In1>", strSaved);
		Assert.Contains("<Int_LVL0>150</Int_LVL0>", strSaved);
		Assert.DoesNotContain("<In2>", strSaved);
		Assert.DoesNotContain("MUT0", strSaved);

		// Opening the file from device 1's window applies it there. Channel 0 takes the saved 150,
		// while channel 1 and the mute, left out of the file, keep device 1's own values of 190
		// and 0.
		nID = Button(frame, "%P_PRESETS", 1, 0, 0, out wnd);
		TestApp.Answer(f => TestApp.FileAnswer(f, strFile), () => wnd.ModCtlSignal(nID, 1));
		Assert.Equal(150, doc.DatGet("Int_LVL0", 1, 0, 0, 0));
		Assert.Equal(190, doc.DatGet("Int_LVL0", 1, 0, 1, 0));
		Assert.Equal(0, doc.DatGet("Int_MUT0", 1, 0, 0, 0));
		Assert.Contains("File: " + Path.GetFileName(strFile), Title(wnd));
		File.Delete(strFile);
	}

	[Fact]
	public void FIRTapsReachTheDeviceAndATotalAbove1600IsRefused()
	{
		using (Stand stand = new Stand(""))
		{
			WndFrame frame = stand.Connect();
			Doc doc = frame.doc;
			WndUsr wnd;
			int nID = Button(frame, "%P_FIRSETUP", 0, 0, 0, out wnd);
			var seen = new List<string>();
			// Sets the four pairs and presses OK; a refused OK leaves the dialog open, so it is then cancelled.
			Func<decimal[], Func<Form, DialogResult>> taps = n => f =>
			{
				for (int i = 0; i < 4; i++) { TestApp.Field<NumericUpDown[]>(f, "numericTaps")[i].Value = n[i]; }
				// Message boxes raised by OnOK are answered with OK and recorded in seen.
				seen.AddRange(TestApp.Answer(DialogResult.OK, () => TestApp.Call(f, "OnOK", null, EventArgs.Empty)));
				return f.DialogResult == DialogResult.OK ? DialogResult.OK : DialogResult.Cancel;
			};
			// 512+512+256+0 = 1280 is within 1600, so OK closes the dialog with no message. The
			// values land in XTP0 on channels 0, 2, 4 and 6 of io 1, and DeviceStub logs them as
			// %TP0, which its Key keeps per channel.
			TestApp.Answer(taps(new decimal[] { 512, 512, 256, 0 }), () => wnd.ModCtlSignal(nID, 1));
			Assert.Empty(seen);
			Assert.Equal(new[] { 512, 512, 256, 0 }, new[] { doc.DatGet("Int_XTP0", 0, 1, 0, 0), doc.DatGet("Int_XTP0", 0, 1, 2, 0), doc.DatGet("Int_XTP0", 0, 1, 4, 0), doc.DatGet("Int_XTP0", 0, 1, 6, 0) });
			Assert.True(Pump(() => stand.Has("dev 0: %TP0 io 1 ch 2 aux 1 = 512") && stand.Has("dev 0: %TP0 io 1 ch 4 aux 2 = 256")));

			// 800+800+1 = 1601 exceeds the limit, so the refusal is the first message seen, and
			// the stored tap keeps the earlier 512.
			TestApp.Answer(taps(new decimal[] { 800, 800, 1, 0 }), () => wnd.ModCtlSignal(nID, 1));
			Assert.Contains("must not exceed 1600", seen[0]);
			Assert.Equal(512, doc.DatGet("Int_XTP0", 0, 1, 2, 0));
			Close(frame);
		}
	}

	[Fact]
	public void MicSetupTurnsInput1IntoAMicWithPhantomAndGainThatTheDeviceHolds()
	{
		// With --mic DeviceStub reports a mic input, and --in 4 gives four inputs, so the dialog's
		// fifth row is hidden.
		using (Stand stand = new Stand("--mic --in 4"))
		{
			WndFrame frame = stand.Connect();
			WndUsr wnd;
			int nID = Button(frame, "%P_MICSETUP", 0, 0, 0, out wnd);
			bool bRow5 = true;
			TestApp.Answer(f =>
			{
				DlgSetupMic dlg = (DlgSetupMic)f;
				bRow5 = dlg.comboBoxType5.Visible;
				// Row 1 gets type index 1, phantom on and gain index 4, which DeviceStub logs as
				// MIC0 = 4.
				dlg.comboBoxType1.SelectedIndex = 1;
				dlg.checkBoxPhantom1.Checked = true;
				dlg.comboBoxGain1.SelectedIndex = 4;
				return DialogResult.OK;
			}, () => wnd.ModCtlSignal(nID, 1));
			Assert.False(bRow5);
			Assert.True(Pump(() => stand.Has("dev 0: MIC0 io 0 ch 0 aux 0 = 4")));
			Close(frame);

			// A new connection reads the mic state back from DeviceStub, so Doc must show it
			// without anything being set here.
			frame = stand.Connect();
			Doc doc = frame.doc;
			Assert.True(doc.bDevMicEnable[0, 0] && doc.bDevMicPhantom[0, 0] && !doc.bDevMicEnable[0, 1] && !doc.bDevMicPhantom[0, 1]);
			Assert.Equal("40dB", doc.DatGetStr("Int_MIC0", 0, 0, 0, 0, true));
			nID = Button(frame, "%P_MICSETUP", 0, 0, 0, out wnd);
			string strRow1 = "";
			// The reopened dialog must show the same row 1: Mic, phantom on, 40dB.
			TestApp.Answer(f => { DlgSetupMic dlg = (DlgSetupMic)f; strRow1 = dlg.comboBoxType1.Text + dlg.checkBoxPhantom1.Checked + dlg.comboBoxGain1.Text; return DialogResult.Cancel; }, () => wnd.ModCtlSignal(nID, 1));
			Assert.Equal("MicTrue40dB", strRow1);
			Close(frame);
		}
	}

	[Fact]
	public void PresetStoredAsLIVEComesBackAfterRecallingAnother()
	{
		using (Stand stand = new Stand(""))
		{
			WndFrame frame = stand.Connect();
			Doc doc = frame.doc;
			WndUsr wnd;
			int nID = Button(frame, "%P_PRESETS", 0, 0, 0, out wnd);
			string strList = "";
			// Each prog call answers one preset dialog, and DeviceStub's log shows option 5
			// storing and option 4 recalling. nNum is the preset slot, logged as nNum+1. Each call
			// also grabs the list text of slot 2.
			Action<int, int, string> prog = (nOption, nNum, strName) => TestApp.Answer(f =>
			{
				DlgSetupProg dlg = (DlgSetupProg)f;
				TestApp.Field<RadioButton[]>(f, "radioButton")[nOption].Checked = true;
				dlg.comboBoxNum.SelectedIndex = nNum;
				if (strName != null) { dlg.textBoxName.Text = strName; }
				strList = (string)dlg.comboBoxNum.Items[2];
				return DialogResult.OK;
			}, () => wnd.ModCtlSignal(nID, 1));
			// Level 100 is stored as preset 1 named BASE, and level 150 as preset 3 named LIVE.
			doc.DatSet("Int_LVL0", 0, 0, 0, 0, 100, true, true);
			prog(5, 0, "BASE");
			doc.DatSet("Int_LVL0", 0, 0, 0, 0, 150, true, true);
			prog(5, 2, "LIVE");
			Assert.True(Pump(() => stand.Has("dev 0: preset 3 stored")));

			// On a recall DeviceStub sends the preset's stored module values back, so Doc's level
			// returns to 100. Recalling preset 3 then brings back 150 and the name LIVE.
			prog(4, 0, null);
			Assert.True(Pump(() => stand.Has("dev 0: preset 1 recalled")));
			Assert.True(Pump(() => doc.DatGet("Int_LVL0", 0, 0, 0, 0) == 100));
			prog(4, 2, null);
			Assert.True(Pump(() => stand.Has("dev 0: preset 3 recalled")));
			Assert.True(Pump(() => doc.DatGet("Int_LVL0", 0, 0, 0, 0) == 150));
			Assert.Equal("LIVE", doc.strDevProgName[0, 2]);
			// strList comes from the last dialog shown, so it holds slot 2's number and name as
			// listed after LIVE was stored.
			Assert.Equal("03  LIVE", strList);
			Assert.Contains("Preset 3", Title(wnd));
			Close(frame);
		}
	}

	[Fact]
	public void DeviceSetupRenamesTheDeviceAndSetsItsAddress()
	{
		using (Stand stand = new Stand(""))
		{
			WndFrame frame = stand.Connect();
			WndUsr wnd;
			int nID = Button(frame, "%P_DEVICE", 0, 0, 0, out wnd);
			string strShown = "";
			TestApp.Answer(f =>
			{
				DlgSetupDevice dlg = (DlgSetupDevice)f;
				strShown = dlg.textBoxIP1.Text + "." + dlg.textBoxIP4.Text + " " + dlg.comboBoxDevNum.Text + " " + dlg.comboBoxPresets.Enabled;
				dlg.textBoxName.Text = "Stage Left";
				dlg.textBoxIP1.Text = "192"; dlg.textBoxIP2.Text = "168"; dlg.textBoxIP3.Text = "1"; dlg.textBoxIP4.Text = "50";
				return DialogResult.OK;
			}, () => wnd.ModCtlSignal(nID, 1));
			Assert.Equal("127.1 1 False", strShown);
			Assert.Contains("Device 1 - Stage Left", TestApp.Field<TreeNode[]>(frame.wndDevList, "treeNode")[0].Text);
			Assert.Contains(" - Stage Left", Title(wnd));
			// DeviceStub logs each address octet under %EN0 with the octet's index as aux, so aux
			// 3 = 50 is the last octet.
			Assert.True(Pump(() => stand.Has("dev 0: %EN0 io 0 ch 0 aux 3 = 50")));
			Close(frame);

			// A new connection must read the name and address back into strDevName and
			// Port.nDevNet.
			frame = stand.Connect();
			Assert.Equal("Stage Left", frame.doc.strDevName[0]);
			Assert.Equal(new[] { 192, 168, 1, 50 }, new[] { Port.nDevNet[0, 0], Port.nDevNet[0, 1], Port.nDevNet[0, 2], Port.nDevNet[0, 3] });
			Close(frame);
		}
	}

	[Fact]
	public void DeviceSetupShowsAndSetsEachDevicesOwnNetwork()
	{
		// Each --set is DEV,MOD,IO,CH,AUX=VALUE. Device 0 gets last octet 51, and device 1 gets 52
		// and network ID 9, so each dialog must show its own device's values.
		using (Stand stand = new Stand("--set 0,%EN0,0,0,3=51 --set 1,%EN0,0,0,3=52 --set 1,%nN0,0,0,0=9"))
		{
			WndFrame frame = stand.Connect(2);
			Func<int, string, string> setup = (nDev, strIP4) =>
			{
				WndUsr wnd;
				int nID = Button(frame, "%P_DEVICE", nDev, 0, 0, out wnd);
				string strShown = "";
				TestApp.Answer(f =>
				{
					DlgSetupDevice dlg = (DlgSetupDevice)f;
					strShown = dlg.textBoxIP1.Text + "." + dlg.textBoxIP4.Text + " " + dlg.textBoxNetworkID.Text;
					// A null octet means look only, so the dialog is cancelled without writing.
					if (strIP4 == null) { return DialogResult.Cancel; }
					dlg.textBoxIP4.Text = strIP4;
					return DialogResult.OK;
				}, () => wnd.ModCtlSignal(nID, 1));
				return strShown;
			};
			Assert.Equal("127.51 0", setup(0, null));
			Assert.Equal("127.52 9", setup(1, null));
			setup(0, "60");
			Assert.True(Pump(() => stand.Has("dev 0: %EN0 io 0 ch 0 aux 3 = 60")));
			// The change made on device 0 must not be written to device 1.
			Assert.False(stand.Has("dev 1: %EN0"));
			Assert.Equal("127.60 0", setup(0, null));
			// After frame.UpSync(1, true), device 0 must still show 60 and device 1 its own
			// values.
			frame.UpSync(1, true);
			Assert.Equal("127.60 0", setup(0, null));
			Assert.Equal("127.52 9", setup(1, null));
			Close(frame);
		}
	}
}
