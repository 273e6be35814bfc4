/*
 * Checks WndFrame's ports against Stand, which runs on a loopback port and records each value,
 * preset and upgrade it receives. The frame parser is checked against a raw TcpListener socket.
 * Port work runs asynchronously, so the tests use Pump to wait, up to a time limit, for a
 * condition on Doc or Stand before asserting. Head, Add and Frame build raw frames byte by byte,
 * summing every byte into a checksum that goes before the closing byte.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using XConsole;
using Xunit;

/// <summary>
/// The program's ports against the device stand-in (stubs/DeviceStub, started here on a free
/// loopback port), and the frame parser against a raw socket.
/// </summary>
public class PortTests
{
	static byte[] ipLoop = { 127, 0, 0, 1 };

	/// <summary>
	/// Returns whether cond became true within ms milliseconds, 3000 by default.
	/// </summary>
	static bool Pump(Func<bool> cond, int ms = 3000) { return Stand.Pump(cond, ms); }

	static void Close(WndFrame frame) { Stand.Close(frame); }

	static string DevListText(WndFrame frame, int nDev)
	{
		// Refreshes the Device List before reading a node, so its text shows the current
		// connection state.
		frame.WndDatUpdateAll();
		return TestApp.Field<TreeNode[]>(frame.wndDevList, "treeNode")[nDev].Text;
	}

	[Fact]
	public void ConnectSyncsWhatTheDeviceHolds()
	{
		// Stand starts with 4 inputs, version 9.05 and two values set, all of which the sync must
		// read back.
		using (Stand stub = new Stand("--in 4 --version 9.05 --set 0,LVL0,0,0,0=150 --set 0,EQF0,1,2,3=700"))
		{
			WndFrame frame = stub.Connect();
			Doc doc = frame.doc;
			Assert.True(frame.port[0].bConnect);
			Assert.True(doc.bUpsyncPass[0]);
			Assert.Equal(4, doc.nDevChInCount[0]);
			Assert.Equal("9.05", doc.strDevVer);
			Assert.True(frame.bVersionOK[0]);
			Assert.Equal("XD", doc.strProduct[0]);
			Assert.Equal(150, doc.DatGet("Int_LVL0", 0, 0, 0, 0));
			Assert.Equal(700, doc.DatGet("Int_EQF0", 0, 1, 2, 3));
			// A blank master password and device name read as empty, so Master level is granted.
			Assert.Equal("", doc.strDevMasterPassword);
			Assert.Equal("", doc.strDevName[0]);
			Assert.Equal(2, doc.nSecurityLevel);
			Assert.EndsWith("Device 1 (Connected)", DevListText(frame, 0));
			Close(frame);
		}
	}

	[Fact]
	public void WrittenValueReachesDeviceAndIsReadAfterRestart()
	{
		using (Stand stub = new Stand(""))
		{
			WndFrame frame = stub.Connect();
			// The two true flags send the value to the device, so Stand records the write.
			frame.doc.DatSet("Int_LVL0", 0, 0, 1, 0, 170, true, true);
			Assert.True(Pump(delegate { return stub.Has("dev 0: LVL0 io 0 ch 1 aux 0 = 170"); }));
			Close(frame);
			// A second connection reads the value back from the device, not from the first frame.
			WndFrame frame2 = stub.Connect();
			Assert.Equal(170, frame2.doc.DatGet("Int_LVL0", 0, 0, 1, 0));
			Close(frame2);
		}
	}

	[Fact]
	public void MeterReadShowsDeviceLevel()
	{
		using (Stand stub = new Stand(""))
		{
			// The port reads the meters of the device window a user opened; a read the device
			// leaves unanswered (it holds no level yet) does not stop the reading.
			WndFrame frame = new WndFrame();
			TestApp.Answer(DialogResult.Cancel, delegate { frame.Show(); Application.DoEvents(); });
			// The connection is set up by hand, so the device window can be opened before the
			// meters are polled.
			frame.doc.bPortConnect = true;
			frame.port[0].OpenPort(ipLoop, stub.nPort);
			frame.UpSync(0, true);
			frame.WndDevOpen(0, false);
			// Waits until the port has a meter read outstanding, which shows that polling has
			// started.
			Assert.True(Pump(delegate { return TestApp.Field<bool>(frame.port[0], "bMeterWait"); }));
			frame.doc.DatSet("Int_LVL0", 0, 1, 3, 0, 150, true, true);
			// Setting the level to 150 on io 1 channel 3 makes the device report meter 40.
			Assert.True(Pump(delegate { return frame.doc.DatGet("Int_MTR0", 0, 1, 3, 0) == 40; })); // -20 dB
			Close(frame);
		}
	}

	[Fact]
	public void SynchronizeMenuRereadsDevice()
	{
		using (Stand stub = new Stand("--set 0,MUT0,1,0,0=1"))
		{
			WndFrame frame = stub.Connect();
			// Clears the local mute, so only OnMenuSync can bring back the device's 1.
			frame.doc.dat[0, 1, 0].SetParamInt("Int_MUT0", 0, 0);
			TestApp.Call(frame, "OnMenuSync", null, EventArgs.Empty);
			Assert.Equal(1, frame.doc.DatGet("Int_MUT0", 0, 1, 0, 0));
			Close(frame);
		}
	}

	[Fact]
	public void StoppedDeviceShowsNotConnectedWithoutHanging()
	{
		Stand stub = new Stand("");
		WndFrame frame;
		// Disposing Stand right after connecting stops the device, so the port must notice a comm
		// error.
		try { frame = stub.Connect(); }
		finally { stub.Dispose(); }
		Assert.True(Pump(delegate { return frame.port[0].bCommError; }, 4000));
		DateTime t = DateTime.Now;
		frame.UpSync(0, true);
		frame.port[1].OpenPort(ipLoop, stub.nPort);
		// Both a resync and a new connection to the stopped port must fail within 3 seconds.
		Assert.True((DateTime.Now - t).TotalSeconds < 3);
		Assert.False(frame.port[1].bConnect);
		Assert.EndsWith("(Not Connected)", DevListText(frame, 0));
		Assert.EndsWith("(Not Connected)", DevListText(frame, 1));
		Close(frame);
	}

	[Fact]
	public void UploadPacksPresetsAndDownloadStoresThemInFreshDevice()
	{
		string dir = Path.Combine(Path.GetTempPath(), "xpdt" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		string file = dir + "/all.xpdt";
		Sys sys = new Sys();
		List<string> seen;
		using (Stand stub = new Stand(""))
		{
			WndFrame frame = stub.Connect();
			for (int n = 0; n < 2; n++)
			{
				frame.doc.DatSet("Int_LVL0", 0, 0, 0, 0, 100 + n, true, true);
				string strName = n == 0 ? "Quiet" : "Loud";
				// Names are 12 characters, padded with spaces and each passed through CharEncode;
				// "Quiet" fills positions 0 to 4.
				for (int i = 0; i < 12; i++)
					frame.ProgName(0, i, sys.CharEncode(i < strName.Length ? strName[i] : ' '));
				// Stores program n with level 100 + n, so program 0 holds 100 and program 1 holds
				// 101.
				frame.ProgStore(0, n);
			}
			seen = TestApp.Answer(DialogResult.OK, delegate { frame.port[0].Upload(file); });
			Assert.Empty(seen);
			string xml = File.ReadAllText(file);
			Assert.Contains("<Preset01_Quiet>", xml);
			Assert.Contains("<Preset02_Loud>", xml);
			// Stand counts presets from 1, so preset 1 is program 0.
			Assert.True(stub.Has("dev 0: preset 1 recalled"));
			// A bare file name packs the presets of the current folder.
			string strCwd = Environment.CurrentDirectory;
			Environment.CurrentDirectory = dir;
			try { frame.port[0].Upload("bare.xpdt"); }
			finally { Environment.CurrentDirectory = strCwd; }
			Assert.Contains("<Preset02_Loud>", File.ReadAllText(Path.Combine(dir, "bare.xpdt")));
			Close(frame);
		}
		using (Stand stub = new Stand(""))
		{
			WndFrame frame = stub.Connect();
			seen = TestApp.Answer(DialogResult.OK, delegate { frame.port[0].Download(file); });
			Assert.Empty(seen);
			Assert.True(stub.Has("dev 0: preset 2 stored"));
			Assert.True(stub.Has("dev 0: preset 1 recalled"));
			// After the download program 0 is recalled, so its level of 100 is current.
			Assert.Equal(100, frame.doc.DatGet("Int_LVL0", 0, 0, 0, 0));
			Assert.Equal("Loud", frame.doc.strDevProgName[0, 1]);
			Assert.Equal(0, frame.doc.nProgNum[0]);
			Close(frame);
		}
		Directory.Delete(dir, true);
	}

	[Fact]
	public void UpgradeSendsImageAndDeviceCountsBytes()
	{
		string file = Path.GetTempFileName();
		// 1000 zero bytes, the count Stand must report receiving.
		File.WriteAllBytes(file, new byte[1000]);
		using (Stand stub = new Stand(""))
		{
			WndFrame frame = stub.Connect();
			frame.port[0].Upgrade(file);
			Assert.True(Pump(delegate { return frame.doc.strStatus[0].StartsWith("Upgrade Complete"); }, 10000));
			Assert.True(stub.Has("upgrade: 1000 bytes received"));
			Close(frame);
		}
		File.Delete(file);
	}

	// One command: module (null keeps the last one), channel and value.
	static void Add(List<byte> f, string strMod, int nCh, int nDat)
	{
		Sys sys = new Sys();
		// A null module writes nothing, so the parser must reuse the module of the previous
		// command.
		if (strMod != null)
		{
			f.Add(3);
			foreach (char c in strMod) f.Add((byte)c);
		}
		f.AddRange(new byte[] { 9, sys.ConvNumToAsc(0), 10, sys.ConvNumToAsc(nCh), 11, sys.ConvNumToAsc(0) });
		string s = sys.ConvNumToAscStr(nDat);
		// The length byte is 16 plus the value text's length less one, so 3 characters give 18.
		f.Add((byte)(16 + s.Length - 1));
		foreach (char c in s) f.Add((byte)c);
		f.Add(31);
	}

	static byte[] Frame(List<byte> f)
	{
		byte nSum = 0;
		// The byte sum wraps modulo 256 before conversion.
		foreach (byte b in f) nSum += b;
		f.Add(new Sys().ConvNumToAsc(nSum));
		// Byte 2 closes every frame and comes after the checksum.
		f.Add(2);
		return f.ToArray();
	}

	static List<byte> Head()
	{
		return new List<byte> { 1, (byte)'W', 127 };
	}

	[Fact]
	public void ParserTakesSeveralCommandsDropsBadChecksumAndJoinsSplitFrames()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		WndFrame frame = TestApp.Load();
		Doc doc = frame.doc;
		doc.bPortConnect = true;
		frame.port[0].OpenPort(ipLoop, ((IPEndPoint)l.LocalEndpoint).Port);
		Socket dev = l.AcceptSocket();
		l.Stop();

		// Several commands in one frame; the second keeps the module of the first.
		List<byte> f = Head();
		Add(f, "LVL0", 0, 111);
		Add(f, null, 1, 112);
		Add(f, "MUT0", 2, 1);
		dev.Send(Frame(f));
		Assert.True(Pump(delegate { return doc.DatGet("Int_MUT0", 0, 0, 2, 0) == 1; }));
		Assert.Equal(111, doc.DatGet("Int_LVL0", 0, 0, 0, 0));
		Assert.Equal(112, doc.DatGet("Int_LVL0", 0, 0, 1, 0));

		// A frame whose checksum fails is dropped; the good frame after it is taken.
		f = Head();
		Add(f, "LVL0", 0, 50);
		byte[] bad = Frame(f);
		// The second-to-last byte is the checksum, so raising it spoils the frame while leaving
		// the closing byte in place.
		bad[bad.Length - 2]++;
		f = Head();
		Add(f, "LVL0", 2, 60);
		dev.Send(bad);
		dev.Send(Frame(f));
		Assert.True(Pump(delegate { return doc.DatGet("Int_LVL0", 0, 0, 2, 0) == 60; }));
		Assert.Equal(111, doc.DatGet("Int_LVL0", 0, 0, 0, 0));

		// A frame split over two reads is put together.
		f = Head();
		Add(f, "LVL0", 3, 77);
		byte[] split = Frame(f);
		// The first 6 bytes alone must not apply a value; after a 200 ms wait the level still
		// differs from 77.
		dev.Send(split, 6, SocketFlags.None);
		Pump(delegate { return false; }, 200);
		Assert.NotEqual(77, doc.DatGet("Int_LVL0", 0, 0, 3, 0));
		dev.Send(split, 6, split.Length - 6, SocketFlags.None);
		Assert.True(Pump(delegate { return doc.DatGet("Int_LVL0", 0, 0, 3, 0) == 77; }));

		dev.Close();
		Close(frame);
	}
}
