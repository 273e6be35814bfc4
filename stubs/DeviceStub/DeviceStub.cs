// Stand-in for the audio processor that XConsole controls (the hardware is not rebuilt).
// It plays the device's side of the frame protocol over TCP on 127.0.0.1 so the program can be
// run and tested without the device. Each connection the program opens is one device; the state
// is kept per device number carried in the frames (0x08 field), so it survives a restart of the
// program while the stand-in keeps running.
//
// Frame: 0x01, 'W' or 'R', 127, then per command [0x03 + 4 chars] [0x08 dev] [0x09 io]
// [0x0A ch] [0x0B aux] [0x0C col] [0x10+len-1 + base-96 digits] 0x1F; checksum; 0x02.
// A field left out keeps its last value in the frame. Writes are stored; reads (and writes
// without a value) are answered with a 'W' frame holding the stored (or computed) value, or
// nothing when nothing is held.
// Device commands: %SU0/%SD0/%SP0 sync up/down/poll, %PS0/%PR0 store/recall a preset of all
// module values (reporting back the stored name, or the recalled values, and the preset number),
// %PN0 name of the next stored preset (read: ch = preset), %Pn0/%Pb0 current
// preset and modified flag, %nI0/%nO0 channel counts, %NP0 product name, %NV0 version (905 =
// 9.05), %UG0 firmware upgrade (aux 0 starts, aux n adds n bytes; read gives the byte count),
// MTR0 meters (the LVL0 level in dB on a -60..0 dB scale, 0 when MUT0 is on); any other
// command is kept as written.
//
// Usage: mono DeviceStub.exe [--port 10001] [--in 8] [--out 8] [--product XD] [--version 9.05]
//        [--password TEXT] [--mic] [--set DEV,MOD,IO,CH,AUX=VALUE ...]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DeviceStub
{
	public class Program
	{
		const string strCharCode = " ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789abcdefghijklmnopqrstuvwxyz";
		static int nTcpPort = 10001, nChIn = 8, nChOut = 8, nVersion = 905;
		static string strProduct = "XD", strPassword = "";
		static bool bMic;
		static List<string> strSet = new List<string>();
		static Dictionary<int, Dev> devs = new Dictionary<int, Dev>();
		static object lockDevs = new object();

		class Dev
		{
			public Dictionary<string, int> val = new Dictionary<string, int>();
			public Dictionary<string, int>[] preset = new Dictionary<string, int>[30];
			public int[,] nPresetName = new int[30, 12];
			public int[] nNameBuf = new int[12];
			public int nProg = -1, nModified, nFrames, nUpgrade;
		}

		public static void Main(string[] args)
		{
			for (int i = 0; i < args.Length; i++)
			{
				string a = args[i];
				if (a == "--mic") { bMic = true; continue; }
				if (i + 1 >= args.Length) { break; }
				string v = args[++i];
				if (a == "--port") { nTcpPort = int.Parse(v); }
				else if (a == "--in") { nChIn = int.Parse(v); }
				else if (a == "--out") { nChOut = int.Parse(v); }
				else if (a == "--product") { strProduct = v; }
				else if (a == "--password") { strPassword = v; }
				else if (a == "--set") { strSet.Add(v); }
				else if (a == "--version") { string[] s = v.Split('.'); nVersion = int.Parse(s[0]) * 100 + (s.Length > 1 ? int.Parse(s[1]) : 0); }
			}
			TcpListener listener = new TcpListener(IPAddress.Loopback, nTcpPort);
			listener.Start();
			Console.WriteLine("Device stand-in on 127.0.0.1:" + nTcpPort + ": " + strProduct + " v" + nVersion / 100 + "." + (nVersion % 100).ToString("00") + ", " + nChIn + " in / " + nChOut + " out");
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				Console.WriteLine("connection accepted");
				Thread t = new Thread(() => Serve(client));
				t.IsBackground = true;
				t.Start();
			}
		}

		static string Key(string cmd, int io, int ch, int aux)
		{
			// Device commands are not per channel, except the FIR taps of a channel pair.
			if (cmd[0] == '%' && cmd != "%TP0") { io = 0; ch = 0; }
			return cmd + "," + io + "," + ch + "," + aux;
		}

		static int Code(char c)
		{
			int n = strCharCode.IndexOf(c);
			return n < 0 ? 0 : n;
		}

		static Dev GetDev(int nDev)
		{
			Dev d;
			if (devs.TryGetValue(nDev, out d)) { return d; }
			d = new Dev();
			devs[nDev] = d;
			// Starting state of a device as it leaves the factory (or as given on the command line).
			for (int i = 0; i < 4; i++) { d.val[Key("%LP0", 0, 0, i)] = i < strPassword.Length ? Code(strPassword[i]) : 0; }
			for (int i = 0; i < 16; i++) { d.val[Key("%ND0", 0, 0, i)] = 0; }
			for (int i = 0; i < 18; i++) { d.val[Key("%LK0", 0, 0, i)] = 0; }
			for (int i = 0; i < 8; i++) { d.val[Key("%MP0", 0, 0, i)] = 0; d.val[Key("%PH0", 0, 0, i)] = 0; }
			int[] nNet = { 127, 0, 0, 1, 0, 0, 0, 0, 255, 0, 0, 0 };
			for (int i = 0; i < 12; i++) { d.val[Key("%EN0", 0, 0, i)] = nNet[i]; }
			d.val[Key("%nS0", 0, 0, 0)] = 1;
			d.val[Key("%nN0", 0, 0, 0)] = 0;
			d.val[Key("%PO0", 0, 0, 0)] = 0;
			foreach (string s in strSet)
			{
				string[] p = s.Split('=', ',');
				if (p.Length == 6 && int.Parse(p[0]) == nDev) { d.val[Key(p[1], int.Parse(p[2]), int.Parse(p[3]), int.Parse(p[4]))] = int.Parse(p[5]); }
			}
			return d;
		}

		static byte Asc(int n) { return (byte)(n % 96 + 32); }

		static string AscStr(int n)
		{
			string s = "";
			for (int p = 96 * 96 * 96; p >= 1; p /= 96) { s += (char)(n / p % 96 + 32); }
			s = s.TrimStart(' ');
			return s == "" ? " " : s;
		}

		static void Serve(TcpClient client)
		{
			byte[] buf = new byte[30000];
			byte[] rx = new byte[4096];
			int nLen = 0, n;
			try
			{
				NetworkStream ns = client.GetStream();
				while ((n = ns.Read(rx, 0, rx.Length)) > 0)
				{
					if (nLen + n > buf.Length) { nLen = 0; }
					Array.Copy(rx, 0, buf, nLen, n);
					nLen += n;
					while (true)
					{
						int nStart = Array.IndexOf(buf, (byte)1, 0, nLen);
						if (nStart < 0) { nLen = 0; break; }
						int nEnd = Array.IndexOf(buf, (byte)2, nStart, nLen - nStart);
						if (nEnd < 0) { Array.Copy(buf, nStart, buf, 0, nLen - nStart); nLen -= nStart; break; }
						byte[] reply = Frame(buf, nStart, nEnd);
						if (reply.Length > 0) { ns.Write(reply, 0, reply.Length); }
						Array.Copy(buf, nEnd + 1, buf, 0, nLen - nEnd - 1);
						nLen -= nEnd + 1;
					}
				}
			}
			catch (IOException) { }
			client.Close();
			Console.WriteLine("connection closed");
		}

		static byte[] Frame(byte[] buf, int s, int e)
		{
			List<byte> reply = new List<byte>();
			if (e - s < 4) { return reply.ToArray(); }
			byte nSum = 0;
			for (int i = s; i < e - 1; i++) { nSum += buf[i]; }
			if (Asc(nSum) != buf[e - 1]) { Console.WriteLine("checksum error, frame dropped"); return reply.ToArray(); }
			bool bWrite = buf[s + 1] == 'W';
			string cmd = "";
			int dev = 0, io = 0, ch = 0, aux = 0, col = 0, dat = 0;
			bool bDat = false;
			List<byte> frame = null;
			Action<string, int, int, int, int> Add = (c, nIO, nCh, nAux, nVal) =>
			{
				if (frame == null || frame.Count > 900) { Close(frame, reply); frame = new List<byte> { 1, (byte)'W', 127 }; frame.Add(3); frame.AddRange(Encoding.ASCII.GetBytes(c)); frame.Add(8); frame.Add(Asc(dev)); }
				else { frame.Add(3); frame.AddRange(Encoding.ASCII.GetBytes(c)); }
				string str = AscStr(nVal);
				frame.AddRange(new byte[] { 9, Asc(nIO), 10, Asc(nCh), 11, Asc(nAux), 12, Asc(col), (byte)(0x10 + str.Length - 1) });
				frame.AddRange(Encoding.ASCII.GetBytes(str));
				frame.Add(0x1F);
			};
			for (int i = s + 3; i < e - 1; )
			{
				byte b = buf[i];
				if (b == 3 && i + 4 < e) { cmd = Encoding.ASCII.GetString(buf, i + 1, 4); i += 5; }
				else if (b >= 8 && b <= 12 && i + 1 < e)
				{
					int v = buf[i + 1] - 32;
					if (b == 8) { dev = v; } else if (b == 9) { io = v; } else if (b == 10) { ch = v; } else if (b == 11) { aux = v; } else { col = v; }
					i += 2;
				}
				else if (b >= 0x10 && b <= 0x13)
				{
					dat = 0;
					for (int k = 0; k < b - 0x0F; k++) { dat = dat * 96 + buf[i + 1 + k] - 32; }
					bDat = true;
					i += b - 0x0E;
				}
				else if (b == 0x1F)
				{
					if (cmd.Length == 4)
					{
						lock (lockDevs)
						{
							Dev d = GetDev(dev);
							if (bWrite && bDat)
							{
								Write(d, dev, cmd, io, ch, aux, dat);
								// A store or recall reports the device's new state: the preset's name, or its values.
								if ((cmd == "%PS0" || cmd == "%PR0") && dat < 30 && d.preset[dat] != null)
								{
									if (cmd == "%PS0") { for (int k = 0; k < 12; k++) { Add("%PN0", 0, dat, k, d.nPresetName[dat, k]); } }
									else
									{
										foreach (KeyValuePair<string, int> kv in d.preset[dat])
										{
											string[] k = kv.Key.Split(',');
											Add(k[0], int.Parse(k[1]), int.Parse(k[2]), int.Parse(k[3]), kv.Value);
										}
									}
									Add("%Pn0", 0, 0, 0, dat);
									Add("%Pb0", 0, 0, 0, 0);
								}
							}
							else // a read, or a write without a value (the meter request is one)
							{
								int? nVal = Read(d, cmd, io, ch, aux);
								if (nVal.HasValue) { Add(cmd, io, ch, aux, nVal.Value); }
							}
						}
					}
					bDat = false;
					i++;
				}
				else { i++; }
			}
			lock (lockDevs) { GetDev(dev).nFrames++; }
			Close(frame, reply);
			return reply.ToArray();
		}

		static void Close(List<byte> frame, List<byte> reply)
		{
			if (frame == null) { return; }
			byte nSum = 0;
			foreach (byte b in frame) { nSum += b; }
			frame.Add(Asc(nSum));
			frame.Add(2);
			reply.AddRange(frame);
		}

		static bool IsModule(string key) { return key[0] != '%' && key[0] != '#'; }

		static void Write(Dev d, int dev, string cmd, int io, int ch, int aux, int dat)
		{
			if (cmd == "%PN0") { d.nNameBuf[aux % 12] = dat; return; }
			if (cmd == "%UG0")
			{
				if (aux == 0) { d.nUpgrade = 0; Console.WriteLine("dev " + dev + ": upgrade started"); }
				else { d.nUpgrade += aux; }
				return;
			}
			if ((cmd == "%PS0" || cmd == "%PR0") && dat < 30)
			{
				if (cmd == "%PS0")
				{
					d.preset[dat] = new Dictionary<string, int>();
					foreach (KeyValuePair<string, int> kv in d.val) { if (IsModule(kv.Key)) { d.preset[dat][kv.Key] = kv.Value; } }
					for (int i = 0; i < 12; i++) { d.nPresetName[dat, i] = d.nNameBuf[i]; }
				}
				else if (d.preset[dat] == null) { Console.WriteLine("dev " + dev + ": preset " + (dat + 1) + " is empty"); return; }
				else
				{
					foreach (string k in new List<string>(d.val.Keys)) { if (IsModule(k)) { d.val.Remove(k); } }
					foreach (KeyValuePair<string, int> kv in d.preset[dat]) { d.val[kv.Key] = kv.Value; }
				}
				d.nProg = dat;
				d.nModified = 0;
				Console.WriteLine("dev " + dev + ": preset " + (dat + 1) + (cmd == "%PS0" ? " stored" : " recalled"));
				return;
			}
			d.val[Key(cmd, io, ch, aux)] = dat;
			if (IsModule(cmd)) { d.nModified = 1; }
			Console.WriteLine("dev " + dev + ": " + cmd + " io " + io + " ch " + ch + " aux " + aux + " = " + dat);
		}

		static int? Read(Dev d, string cmd, int io, int ch, int aux)
		{
			int n;
			switch (cmd)
			{
				case "%nI0": return nChIn;
				case "%nO0": return nChOut;
				case "%NV0": return nVersion;
				case "%NP0": return aux < strProduct.Length ? Code(strProduct[aux]) : 0;
				case "%bM0": return bMic ? 1 : 0;
				case "%SP0": return d.nFrames % 9000;
				case "%Pb0": return d.nModified;
				case "%Pn0": if (d.nProg >= 0) { return d.nProg; } return null;
				case "%PN0": if (ch < 30 && aux < 12 && d.preset[ch] != null) { return d.nPresetName[ch, aux]; } return null;
				case "%UG0": Console.WriteLine("upgrade: " + d.nUpgrade + " bytes received"); return d.nUpgrade;
				case "MTR0":
					if (d.val.TryGetValue(Key("MUT0", io, ch, 0), out n) && n != 0) { return 0; }
					// Level step n is -94.5 dB + (n-1)/2 dB; the meter shows -60..0 dB in 61 steps.
					if (d.val.TryGetValue(Key("LVL0", io, ch, 0), out n)) { return Math.Max(0, Math.Min(60, (int)Math.Round(-94.5 + (n - 1) * 0.5) + 60)); }
					return null;
			}
			if (d.val.TryGetValue(Key(cmd, io, ch, aux), out n)) { return n; }
			return null;
		}
	}
}
