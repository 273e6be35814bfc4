using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using XConsole;
using Xunit;

/// <summary>
/// The device stand-in (stubs/DeviceStub) on a free loopback port, with the lines it printed,
/// for the tests that talk to a device.
/// </summary>
public class Stand : IDisposable
{
	public int nPort;
	Process proc;
	List<string> lines = new List<string>();

	public Stand(string strArgs)
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		nPort = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceStub.exe") + "\" --port " + nPort + " " + strArgs);
		psi.UseShellExecute = false;
		psi.RedirectStandardOutput = true;
		proc = Process.Start(psi);
		proc.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
		proc.BeginOutputReadLine();
		Assert.True(Pump(() => Has("Device stand-in on"), 10000));
	}

	public bool Has(string str) { return Lines(str, 0).Length > 0; }

	/// <summary>Lines the stand-in printed that contain str, waiting up to 3 s for nWant of them.</summary>
	public string[] Lines(string str, int nWant = 1)
	{
		string[] found = null;
		Pump(() => { lock (lines) found = lines.Where(l => l.Contains(str)).ToArray(); return found.Length >= nWant; });
		return found;
	}

	/// <summary>A program whose first nDevs devices are connected to the stand-in and synced, as PortConnect and OnShown do.</summary>
	public WndFrame Connect(int nDevs = 1)
	{
		WndFrame frame = TestApp.Load();
		frame.doc.bPortConnect = true;
		for (int i = 0; i < nDevs; i++)
		{
			frame.port[i].OpenPort(new byte[] { 127, 0, 0, 1 }, nPort);
			frame.UpSync(i, true);
		}
		return frame;
	}

	public static void Close(WndFrame frame) { foreach (Port port in frame.port) port.ClosePort(); }

	public static bool Pump(Func<bool> cond, int ms = 3000)
	{
		DateTime t = DateTime.Now;
		while (!cond() && (DateTime.Now - t).TotalMilliseconds < ms) { Application.DoEvents(); Thread.Sleep(5); }
		return cond();
	}

	public void Dispose() { try { proc.Kill(); proc.WaitForExit(2000); } catch (Exception) { } }
}
