/*
 * Opens each main window dialog through its WndFrame menu handler, fills it with Fill, and then
 * checks the config, Doc fields, title text and menu visibility. Menu gathers the text of every
 * box shown while the handler runs. Restart saves the config and builds a new frame from it, for
 * settings that only apply after reopening. The device password test runs against Stand; the
 * others set bPortConnect or the master password by hand.
 */
using System;
using System.IO;
using System.Windows.Forms;
using XConsole;
using Xunit;

/// <summary>
/// The main window's dialogs, each opened through WndFrame's own menu handler.
/// </summary>
public class MainDialogTests
{
	/// <summary>Fills a T dialog and clicks its OK button (Cancel when OK is disabled); other boxes get OK.</summary>
	static Func<Form, DialogResult> Fill<T>(Action<T> fill) where T : Form
	{
		// Boxes of any other type, such as message boxes, get OK so the handler runs on.
		return delegate (Form f)
		{
			if (!(f is T))
				return DialogResult.OK;
			fill((T)f);
			((Button)f.AcceptButton).PerformClick();
			// Reports Cancel when clicking the accept button did not leave the dialog with OK, for
			// example when the button was disabled.
			return f.DialogResult == DialogResult.OK ? DialogResult.OK : DialogResult.Cancel;
		};
	}

	static string Menu(WndFrame frame, string strHandler, Func<Form, DialogResult> handle)
	{
		// Joins every text seen with newlines, so a test can search all the messages at once.
		return string.Join("\n", TestApp.Answer(handle, delegate { TestApp.Call(frame, strHandler, null, EventArgs.Empty); }));
	}

	/// <summary>Saves the config as closing does, starts a new main window from it, then puts the file back.</summary>
	static WndFrame Restart(WndFrame frame)
	{
		string strFile = Path.Combine(Application.StartupPath, "XStartup.xcfg");
		// Kept as bytes so the file comes back exactly; the finally runs only after Load has read
		// the saved file, so the new frame sees the changed config.
		byte[] nOld = File.ReadAllBytes(strFile);
		try
		{
			frame.doc.XmlConfigSave(true);
			return TestApp.Load();
		}
		finally { File.WriteAllBytes(strFile, nOld); }
	}

	[Fact]
	public void LogOnWrongPasswordStaysUserAndMasterPasswordGivesMaster()
	{
		WndFrame frame = TestApp.Load();
		// bPortConnect and the master password are set by hand, so logging on is checked against
		// strDevMasterPassword without a device.
		frame.doc.bPortConnect = true;
		frame.doc.strDevMasterPassword = "ab12";
		string seen = Menu(frame, "OnMenuLogOn", Fill<DlgSetupLogon>(d => d.textBoxPassword.Text = "zz99"));
		Assert.Contains("Password entered is different from the device", seen);
		Assert.Contains("[User]", frame.Text);
		Assert.False(TestApp.Field<MenuItem>(frame, "menuSecurity").Visible);

		Menu(frame, "OnMenuLogOn", Fill<DlgSetupLogon>(d => d.textBoxPassword.Text = "ab12"));
		Assert.Contains("[Master]", frame.Text);
		Assert.True(TestApp.Field<MenuItem>(frame, "menuSecurity").Visible);
		Assert.True(TestApp.Field<MenuItem>(frame, "menuUpgrade").Visible);
	}

	[Fact]
	public void PortConnectionChangesDevice2IPAcrossRestart()
	{
		WndFrame frame = TestApp.Load();
		// Row 1 of numericIP is the second device and column 3 is its fourth address part, read
		// back as Int_CommIP4 at index 1.
		string seen = Menu(frame, "OnMenuConnect", Fill<DlgSetupConnect>(d => TestApp.Field<NumericUpDown[,]>(d, "numericIP")[1, 3].Value = 42));
		Assert.Contains("Please close and reopen", seen);
		Assert.Equal(42, Restart(frame).doc.config.GetParamInt("Int_CommIP4", 1));
	}

	[Fact]
	public void DeviceListOfThreeShowsThreeDevicesAfterRestart()
	{
		WndFrame frame = TestApp.Load();
		// List position 2 means three devices, as the node count after Restart shows.
		string seen = Menu(frame, "OnMenuDevice", Fill<DlgSetupDeviceList>(d => d.comboBoxDevMax.SelectedIndex = 2));
		Assert.Contains("Please close and reopen", seen);
		frame = Restart(frame);
		Assert.Equal(3, TestApp.Field<TreeView>(frame.wndDevList, "treeViewDevList").Nodes.Count);
	}

	[Fact]
	public void DelayAt20CInMetresShowsDelayLabelInMetres()
	{
		WndFrame frame = TestApp.Load();
		// The delay is stored without sending, and WndGain is opened before the temperature
		// change, so its label must refresh in place.
		frame.doc.DatSet("Int_DLY0", 0, 0, 0, 0, 960, false, false);
		frame.WndShow("WndGain", 0, 0, 0, 0, true);
		Menu(frame, "OnMenuTemp", Fill<DlgSetupTemp>(d =>
		{
			TestApp.Field<NumericUpDown>(d, "numericTemp").Value = 20;
			TestApp.Field<ComboBox>(d, "comboBoxUnit").SelectedIndex = 1;
		}));
		Assert.Equal(20, frame.doc.config.GetParamInt("Int_DelayTemp"));
		Assert.Equal("m", frame.doc.config.GetParamStr("Str_DelayUnit"));
		string strLabel = null;
		// Searches the open WndGain window for the %V_DELAY control of channel 0 and takes its
		// shown text.
		for (int i = 0; i < frame.doc.nWndCount; i++)
			if (frame.doc.wnd[i].GetParamStr("Str_ID") == "WndGain")
				foreach (ModCtl ctl in frame.wndUsr[i].modCtl)
					if (ctl != null && ctl.nCh == 0 && frame.doc.ctl[ctl.nCtlID].GetParamStr("Str_Name") == "%V_DELAY")
						strLabel = ctl.strName;
		Assert.Matches(@"^3\.4[23] m$", strLabel); // about 3.43 m; NumToStr cuts the decimals
	}

	[Fact]
	public void PasswordSetOnDeviceIsNeededToLogOn()
	{
		using (Stand stand = new Stand(""))
		{
			WndFrame frame = stand.Connect();
			frame.doc.config.SetParamInt("Int_DevMax", 1);
			Assert.Equal("", frame.doc.strDevMasterPassword);
			bool bOKOnMismatch = true;
			Menu(frame, "OnMenuSecurity", Fill<DlgSetupSecurity>(d =>
			{
				d.textBoxMasterPassword.Text = "ab12";
				TextBox textBoxConfirm = TestApp.Field<TextBox>(d, "textBoxConfirm");
				textBoxConfirm.Text = "ab13";
				// Captured while the confirmation differs, before the text is made to match so the
				// dialog can close with OK.
				bOKOnMismatch = d.AcceptButton is Button && ((Button)d.AcceptButton).Enabled;
				textBoxConfirm.Text = "ab12";
			}));
			Assert.False(bOKOnMismatch);
			// OnMenuSecurity syncs again, so the password comes back from the device
			Assert.True(Stand.Pump(() => frame.doc.strDevMasterPassword == "ab12"));
			// An empty password no longer matches once the device holds ab12, so the level stays
			// at user.
			Assert.Contains("different", Menu(frame, "OnMenuLogOn", Fill<DlgSetupLogon>(d => d.textBoxPassword.Text = "")));
			Assert.Contains("[User]", frame.Text);
			Menu(frame, "OnMenuLogOn", Fill<DlgSetupLogon>(d => d.textBoxPassword.Text = "ab12"));
			Assert.Contains("[Master]", frame.Text);
			Stand.Close(frame);
		}
	}

	[Fact]
	public void AboutShowsVersion()
	{
		Assert.Contains("Software v" + Sys.strAppVersion, Menu(TestApp.Load(), "OnMenuAbout", f => DialogResult.OK));
	}

	[Fact]
	public void FactoryOpensAtLevel3()
	{
		WndFrame frame = TestApp.Load();
		frame.doc.nSecurityLevel = 3;
		// MenuUpdate is called so the menus reflect level 3 before their visibility is read.
		frame.MenuUpdate();
		Assert.True(TestApp.Field<MenuItem>(frame, "menuSetupFactory").Visible);
		Assert.StartsWith("Factory", Menu(frame, "OnMenuFactory", f => DialogResult.OK));
	}

	[Fact]
	public void SystemLockMarksEveryDevice()
	{
		WndFrame frame = TestApp.Load();
		frame.doc.bPortConnect = true;
		frame.doc.config.SetParamInt("Int_DevMax", 2);
		Menu(frame, "OnMenuOEMLock", Fill<DlgSetupOEM>(d => TestApp.Field<CheckBox>(d, "checkBoxSystem").Checked = true));
		// Index 1 is the second device, so the system lock also reaches a device other than the
		// first.
		Assert.Equal(1, frame.doc.nDevLock[1, Sys.nLockDevSystem]);
	}

	[Fact]
	public void XPanelEditsItsIP()
	{
		WndFrame frame = TestApp.Load();
		Menu(frame, "OnMenuXPanel", Fill<DlgSetupXPanel>(d => TestApp.Field<NumericUpDown[]>(d, "numericIP")[3].Value = 77));
		Assert.Equal(77, frame.doc.nXPanelIP[3]);
	}
}
