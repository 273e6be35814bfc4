/*
 * Exercises Doc and WndFrame after TestApp.Load, offline: the startup prompt and window title, XML
 * saving of device data and config, the config and layout written on closing, and conversion of
 * stored steps to and from text. Tests that write XStartup.xcfg or XStartup.xcad next to the
 * program read the files first and write them back in a finally block, so later loads still see
 * the startup contents.
 */
using System;
using System.IO;
using System.Windows.Forms;
using XConsole;
using Xunit;

public class DocTests
{
	/// <summary>
	/// Builds the path of XStartup.&lt;strExt&gt; in Application.StartupPath; "xcfg" gives the
	/// config file and "xcad" the layout file that the tests restore.
	/// </summary>
	static string Startup(string strExt) { return Path.Combine(Application.StartupPath, "XStartup." + strExt); }

	[Fact]
	public void StartsOfflineAsUserWithTheDeviceList()
	{
		WndFrame frame = TestApp.Load();
		// Answering Cancel to the connect question keeps the program offline; seen holds the
		// message texts in the order they were shown.
		var seen = TestApp.Answer(DialogResult.Cancel, delegate { TestApp.Call(frame, "OnShown", null, EventArgs.Empty); });
		Assert.Contains("Do you want to connect to the device?", seen[0]);
		Assert.EndsWith("[Offline] [User]", frame.Text);
		TreeView tree = TestApp.Field<TreeView>(frame.wndDevList, "treeViewDevList");
		// Two nodes, because the startup config holds Int_DevMax 2, which the config test also
		// reads back.
		Assert.Equal(2, tree.Nodes.Count);
		Assert.Equal("Device 2 (Offline)", tree.Nodes[1].Text);
	}

	[Fact]
	public void DeviceNineSavesItsInputsAndOutputs()
	{
		Doc doc = TestApp.Load().doc;
		string strFile = Path.Combine(Path.GetTempPath(), "Device9.xdat");
		// Device index 8 is the ninth device.
		doc.XmlDatSave(8, strFile, true);
		string str = File.ReadAllText(strFile);
		Assert.Contains("<In8>", str);
		Assert.Contains("<Out8>", str);
	}

	[Fact]
	public void ConfigSavedIsReadBackAndUnknownKeysAreDropped()
	{
		string strSaved = File.ReadAllText(Startup("xcfg"));
		try
		{
			WndFrame frame = TestApp.Load();
			frame.doc.config.SetParamInt("Int_DelayTemp", 31);
			frame.doc.config.SetParamRaw("Int_NotAKey", "1");
			// Saving and then opening through a second Doc shows the value made the round trip
			// through the file rather than staying in memory.
			frame.doc.XmlConfigSave(true);
			Doc doc = new Doc(frame, new Sys());
			Assert.True(doc.XmlConfigOpen(true));
			Assert.Equal(31, doc.config.GetParamInt("Int_DelayTemp"));
			Assert.Equal(2, doc.config.GetParamInt("Int_DevMax"));
			// A negative index means the unknown key written with SetParamRaw was not kept when
			// the file was read.
			Assert.True(doc.config.GetParamIdx("Int_NotAKey") < 0);
		}
		finally { File.WriteAllText(Startup("xcfg"), strSaved); }
	}

	[Fact]
	public void ClosingWritesConfigAndLayout()
	{
		string strCfg = File.ReadAllText(Startup("xcfg")), strCad = File.ReadAllText(Startup("xcad"));
		try
		{
			WndFrame frame = TestApp.Load();
			// Both files are deleted first, so whatever they hold after OnClosing can only come
			// from the closing handler.
			File.Delete(Startup("xcfg"));
			File.Delete(Startup("xcad"));
			TestApp.Call(frame, "OnClosing", null, new FormClosingEventArgs(CloseReason.UserClosing, false));
			Assert.Contains("<Int_DevMax>2</Int_DevMax>", File.ReadAllText(Startup("xcfg")));
			Assert.Contains("%WndDev", File.ReadAllText(Startup("xcad")));
		}
		finally { File.WriteAllText(Startup("xcfg"), strCfg); File.WriteAllText(Startup("xcad"), strCad); }
	}

	[Fact]
	public void StartupDataReadsAsModuleTextAndUnit()
	{
		Doc doc = TestApp.Load().doc;
		// The last argument adds the unit: true gives "0.0dB" and "1000Hz", false gives the bare
		// name "IN1".
		Assert.Equal("0.0dB", doc.DatGetStr("Int_LVL0", 0, 0, 0, 0, true));
		Assert.Equal("1000Hz", doc.DatGetStr("Int_EQF0", 0, 1, 2, 3, true));
		Assert.Equal("IN1", doc.DatGetStr("Int_NCH0", 0, 0, 0, 0, false));
		Assert.Equal("Off", doc.DatGetStr("Int_LVL0", 0, 0, 0, 9, true));
	}

	[Fact]
	public void TypedValueMapsToTheStepReadBack()
	{
		Doc doc = TestApp.Load().doc;
		// DatSet takes the typed text and stores the matching step, and DatGetUsr converts it
		// back, so "-3.0" reads as -3.0 and shows as "-3.0dB".
		doc.DatSet("Int_LVL0", 1, 0, 2, 0, "-3.0");
		Assert.Equal(-3.0, doc.DatGetUsr("Int_LVL0", 1, 0, 2, 0));
		Assert.Equal("-3.0dB", doc.DatGetStr("Int_LVL0", 1, 0, 2, 0, true));
		doc.DatSet("Int_EQF0", 1, 0, 2, 4, "10000");
		Assert.Equal("10000Hz", doc.DatGetStr("Int_EQF0", 1, 0, 2, 4, true));
		doc.DatSet("Int_NCH0", 1, 0, 2, 0, "Kick");
		Assert.Equal("Kick", doc.DatGetStr("Int_NCH0", 1, 0, 2, 0, false));
	}
}
