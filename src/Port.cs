using System;
using System.Collections;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace XConsole
{
	//****************************************** Port(Device Communication)
	/// <summary>
	/// The link to one device, over a serial port or TCP. Frames built by WndFrame.Send are queued
	/// by TxAdd and written by a timer on the UI thread, which also reads what the device sends,
	/// polls the connection and the meters, and clears the status text. UpSync, Download and Upload
	/// wait for the device's answers in place.
	/// </summary>
	public class Port
	{
		private WndFrame wndFrame;
		private Doc doc;
		private Sys sys;
		private int nDev;
		public bool bConnect, bCommError;
		public int nTimerStatus;

		private const string strPortUpgrade = "%UG0"; // firmware image: aux 0 starts, aux n carries n bytes
		private const int nTimerInterval = 20;

		private DatInfo datInfo = new DatInfo();
		private SerialPort serialPort;
		private Socket socket;
		private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
		private Queue txQueue = new Queue();
		private byte[] nRxBuf = new byte[Sys.nPortBufferCount];
		private int nRxLen;
		private int nTick, nReadCount;
		private bool bPollWait, bMeterWait, bSyncEnd, bDatChanged, bMeterChanged;
		private int nUpgradeSize, nUpgradeTotal, nUpgradeLeft;

		// Names arrive one encoded character (code+1, as Sys.StrDecode reads) per aux index.
		private char[] strName = new char[16];
		private char[] strProduct = new char[16];
		private char[] strPassword = new char[Sys.nPasswordLen];
		private char[,] strProgName = new char[Sys.nProgMax, Sys.nProgNameLen];
		private bool[] bProgHeld = new bool[Sys.nProgMax];

		/// <summary>
		/// Network settings of each device, as read from it or as DlgSetupDevice last sent to it:
		/// IP (0..3), gateway (4..7), subnet (8..11) and network ID (12). Doc holds one set only.
		/// </summary>
		public static int[,] nDevNet = new int[Sys.nDevMax, 13];

		public Port(WndFrame _wndFrame, Doc _doc, Sys _sys, int _nDev)
		{
			wndFrame = _wndFrame; doc = _doc; sys = _sys; nDev = _nDev;
			timer.Interval = nTimerInterval;
			timer.Tick += new EventHandler(OnTimer);
			for(int i=0; i<strName.Length; i++)
				strName[i] = strProduct[i] = '\u0001';
			for(int i=0; i<strPassword.Length; i++)
				strPassword[i] = '\u0001';
			for(int n=0; n<Sys.nProgMax; n++)
				for(int i=0; i<Sys.nProgNameLen; i++)
					strProgName[n, i] = '\u0001';
		}

		//********************************************** Open / Close
		public void OpenPort(String strCom, int nBaud)
		{
			try
			{
				serialPort = new SerialPort(strCom, nBaud, Parity.None, 8, StopBits.One);
				serialPort.WriteTimeout = 1000;
				serialPort.Open();
				PortOpened();
			}
			catch(Exception)
			{
				PortFailed(strCom + " not Available");
			}
		}

		public void OpenPort(byte[] ip, int nTcpPort)
		{
			try
			{
				socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
				IAsyncResult result = socket.BeginConnect(new IPAddress(ip), nTcpPort, null, null);
				if(!result.AsyncWaitHandle.WaitOne(2000))
					throw new TimeoutException();
				socket.EndConnect(result);
				socket.NoDelay = true;
				PortOpened();
			}
			catch(Exception)
			{
				PortFailed("Not Connected");
			}
		}

		public void ClosePort()
		{
			timer.Stop();
			try
			{
				if(socket != null)
					socket.Close();
				if(serialPort != null)
					serialPort.Close();
			}
			catch(Exception)
			{}
			socket = null;
			serialPort = null;
			bConnect = false;
		}

		private void PortOpened()
		{
			bConnect = true;
			bCommError = false;
			bPollWait = false;
			bMeterWait = false;
			nRxLen = 0;
			txQueue.Clear();
			timer.Start();
		}

		private void PortFailed(string strStatus)
		{
			ClosePort();
			bCommError = true;
			doc.bUpsyncPass[nDev] = false;
			wndFrame.WndStatus(nDev, strStatus);
		}

		//********************************************** Transmit
		public void TxAdd(byte[] nFrame, int nLen)
		{
			if(!bConnect)
				return;
			byte[] nCopy = new byte[nLen];
			Array.Copy(nFrame, nCopy, nLen);
			txQueue.Enqueue(nCopy);
		}

		private void Transmit(int nMax)
		{
			while(bConnect && txQueue.Count>0 && nMax-->0)
			{
				byte[] nFrame = (byte[])txQueue.Dequeue();
				try
				{
					if(socket != null)
						socket.Send(nFrame);
					else
						serialPort.Write(nFrame, 0, nFrame.Length);
				}
				catch(Exception)
				{
					PortFailed("Connection Lost");
					return;
				}

				if(nUpgradeLeft>0)
				{
					nUpgradeLeft--;
					int nPercent = (nUpgradeTotal-nUpgradeLeft)*100/nUpgradeTotal;
					if(nPercent/10 != (nUpgradeTotal-nUpgradeLeft-1)*100/nUpgradeTotal/10)
						wndFrame.WndStatus(nDev, "Upgrade in Progress " + sys.NumToStr(nPercent) + "%");
				}
			}
		}

		//********************************************** Receive
		/// <summary>
		/// Reads what has arrived and handles every whole frame in the buffer; a frame cut short
		/// stays for the next read. Returns true when bytes arrived.
		/// </summary>
		private bool Receive()
		{
			int n = 0;
			try
			{
				if(socket != null)
				{
					if(socket.Poll(0, SelectMode.SelectRead))
					{
						n = socket.Receive(nRxBuf, nRxLen, nRxBuf.Length-nRxLen, SocketFlags.None);
						if(n == 0)
						{
							PortFailed("Connection Lost");
							return false;
						}
					}
				}
				else if(serialPort != null && serialPort.BytesToRead>0)
					n = serialPort.Read(nRxBuf, nRxLen, nRxBuf.Length-nRxLen);
			}
			catch(Exception)
			{
				PortFailed("Connection Lost");
				return false;
			}
			if(n <= 0)
				return false;

			nRxLen += n;
			int nStart = 0;
			while(true)
			{
				int s = Array.IndexOf(nRxBuf, (byte)Sys.nPortStartHeader, nStart, nRxLen-nStart);
				if(s < 0)
				{
					nStart = nRxLen;
					break;
				}
				int e = Array.IndexOf(nRxBuf, (byte)Sys.nPortEndHeader, s, nRxLen-s);
				if(e < 0)
				{
					nStart = s;
					break;
				}
				RxFrame(s, e);
				nStart = e+1;
			}
			Array.Copy(nRxBuf, nStart, nRxBuf, 0, nRxLen-nStart);
			nRxLen -= nStart;
			if(nRxLen >= nRxBuf.Length) // no end in a full buffer: drop it
				nRxLen = 0;
			return true;
		}

		/// <summary>
		/// One frame from nRxBuf[s] (start header) to nRxBuf[e] (end header). The byte before the
		/// end is the checksum WndFrame.Send computes; a frame that fails it is dropped. Fields left
		/// out of a command keep their last value in the frame.
		/// </summary>
		private void RxFrame(int s, int e)
		{
			if(e-s < 4)
				return;
			byte nChksum = 0;
			for(int i=s; i<e-1; i++)
				nChksum += nRxBuf[i];
			if(sys.ConvNumToAsc(nChksum) != nRxBuf[e-1])
				return;

			bPollWait = false;
			if(bCommError)
			{
				bCommError = false;
				wndFrame.WndStatus(nDev, "Connected");
			}

			string strCmd = "";
			int nIO = 0, nCh = 0, nAux = 0, nDat = 0;
			bool bDat = false;
			for(int i=s+3; i<e-1; )
			{
				byte b = nRxBuf[i];
				if(b == Sys.nPortCmdHeader && i+4 < e-1)
				{
					strCmd = System.Text.Encoding.ASCII.GetString(nRxBuf, i+1, 4);
					i += 5;
				}
				else if(b >= Sys.nPortTargetDevHeader && b <= Sys.nPortTargetColHeader && i+1 < e-1)
				{
					int n = sys.ConvAscToNum(nRxBuf, i+1, 1);
					if(b == Sys.nPortTargetIOHeader)
						nIO = n;
					else if(b == Sys.nPortTargetChHeader)
						nCh = n;
					else if(b == Sys.nPortTargetAuxHeader)
						nAux = n;
					i += 2;
				}
				else if(b >= Sys.nPortDatHeader && b < Sys.nPortDatHeader+4 && i+b-Sys.nPortDatHeader+1 < e-1)
				{
					nDat = sys.ConvAscToNum(nRxBuf, i+1, b-Sys.nPortDatHeader+1);
					bDat = true;
					i += b-Sys.nPortDatHeader+2;
				}
				else if(b == Sys.nPortProcHeader)
				{
					if(bDat && strCmd.Length == 4)
						RxCmd(strCmd, nIO, nCh, nAux, nDat);
					bDat = false;
					i++;
				}
				else
					i++;
			}
		}

		/// <summary>
		/// One value from the device: a module value goes into doc.dat without being sent back, a
		/// device command into the Doc field it names.
		/// </summary>
		private void RxCmd(string strCmd, int nIO, int nCh, int nAux, int nDat)
		{
			if(strCmd[0] != '%' && strCmd[0] != '#')
			{
				string strTitle = datInfo.GetTitleFromMod(strCmd);
				if(nIO<2 && nCh<Sys.nChMax && nAux<doc.dat[nDev, nIO, nCh].GetParamCount(strTitle))
				{
					doc.dat[nDev, nIO, nCh].SetParamInt(strTitle, nDat, nAux);
					if(strCmd == "MTR0")
					{
						bMeterWait = false;
						bMeterChanged = true;
					}
					else
						bDatChanged = true;
				}
				return;
			}

			bDatChanged = true;
			switch(strCmd)
			{
				case Sys.strPortSyncUp:			bSyncEnd = true; break;
				case Sys.strPortChInNum:		doc.nDevChInCount[nDev] = Math.Min(nDat, Sys.nChMax); break;
				case Sys.strPortChOutNum:		doc.nDevChOutCount[nDev] = Math.Min(nDat, Sys.nChMax); break;
				case Sys.strPortVersion:
					doc.strDevVer = sys.NumToStr(nDat/100) + "." + sys.NumToStr(nDat%100/10) + sys.NumToStr(nDat%10);
					wndFrame.bVersionOK[nDev] = nDat/100 >= 9;
					break;
				case Sys.strPortProductName:
					if(nAux < strProduct.Length)
					{
						strProduct[nAux] = (char)(nDat+1);
						doc.strDevProductName[nDev] = sys.StrDecode(new string(strProduct));
						doc.strProduct[nDev] = sys.SubString(doc.strDevProductName[nDev], 0, 2);
					}
					break;
				case Sys.strPortDevName:
					if(nAux < strName.Length)
					{
						strName[nAux] = (char)(nDat+1);
						doc.strDevName[nDev] = sys.StrDecode(new string(strName));
					}
					break;
				case Sys.strPortLockPassword:
					if(nAux < strPassword.Length)
					{
						strPassword[nAux] = (char)(nDat+1);
						doc.strDevMasterPassword = sys.StrDecode(new string(strPassword));
					}
					break;
				case Sys.strPortProgName:
					if(nCh < Sys.nProgMax && nAux < Sys.nProgNameLen)
					{
						strProgName[nCh, nAux] = (char)(nDat+1);
						bProgHeld[nCh] = true;
						string str = "";
						for(int i=0; i<Sys.nProgNameLen; i++)
							str += strProgName[nCh, i];
						doc.strDevProgName[nDev, nCh] = sys.StrDecode(str);
					}
					break;
				case Sys.strPortSampling:		doc.nDevSampling[nDev] = nDat; break;
				case Sys.strPortProgNum:		doc.nProgNum[nDev] = nDat; doc.bProg[nDev] = true; break;
				case Sys.strPortProgModified:	doc.bProgModified[nDev] = nDat != 0; break;
				case Sys.strPortLockKey:		if(nAux < Sys.nLockDevMax) doc.nDevLock[nDev, nAux] = nDat; break;
				case Sys.strPortMicExist:		doc.bDevMicExist[nDev] = nDat != 0; break;
				case Sys.strPortMicEnable:		if(nAux < Sys.nChMax) doc.bDevMicEnable[nDev, nAux] = nDat != 0; break;
				case Sys.strPortMicPhantom:		if(nAux < Sys.nChMax) doc.bDevMicPhantom[nDev, nAux] = nDat != 0; break;
				case Sys.strPortDevIP:			if(nAux < 12) nDevNet[nDev, nAux] = nDat; break;
				case Sys.strPortDevNetworkID:	nDevNet[nDev, 12] = nDat; break;
				case Sys.strPortOemProgNum:		doc.nDevOemProgNum[nDev] = nDat; break;
				case Sys.strPortFIRTaps:		// taps of a channel pair, kept on its first channel (WndFrame.Send)
					if(nIO<2 && nCh<Sys.nChMax && doc.dat[nDev, nIO, nCh].GetParamCount("Int_XTP0")>0)
						doc.dat[nDev, nIO, nCh].SetParamInt("Int_XTP0", nDat, 0);
					break;
				case strPortUpgrade:
					if(nDat == nUpgradeSize)
						wndFrame.WndStatus(nDev, "Upgrade Complete, " + sys.NumToStr(nDat) + " bytes sent");
					else
						wndFrame.WndStatus(nDev, "Upgrade Failed, " + sys.NumToStr(nDat) + " of " + sys.NumToStr(nUpgradeSize) + " bytes received");
					break;
			}
		}

		//********************************************** Timer
		private void OnTimer(object sender, EventArgs e)
		{
			Transmit(16);
			Receive();
			if(bDatChanged)
			{
				bDatChanged = false;
				wndFrame.WndDatUpdateAll();
			}
			if(bMeterChanged)
			{
				bMeterChanged = false;
				wndFrame.UpdateMeters();
			}
			if(!bConnect)
				return;

			nTick++;
			// The status text is cleared 3 seconds after WndFrame.WndStatus set it.
			if(++nTimerStatus == 3000/nTimerInterval && doc.strStatus[nDev] != null && doc.strStatus[nDev] != "")
				wndFrame.WndStatus(nDev, "");

			// Connection poll once a second; an unanswered poll marks the device as not answering.
			if(nTick%(1000/nTimerInterval) == 0 && txQueue.Count == 0 && nUpgradeLeft == 0)
			{
				if(bPollWait && !bCommError)
				{
					bCommError = true;
					wndFrame.WndStatus(nDev, "Not Connected");
				}
				bPollWait = true;
				wndFrame.Send(false, Sys.strPortSyncPoll, nDev, 0, 0, 0, 0, 0);
			}

			// Meters are read while a window of this device holding a meter is open; an unanswered
			// read is retried once a second, half a second away from the poll that fills the queue.
			if(nTick%(100/nTimerInterval) == 0 && (!bMeterWait || nTick%(1000/nTimerInterval) == 500/nTimerInterval) && txQueue.Count == 0 && MeterOpen())
			{
				bMeterWait = true;
				wndFrame.ReadMeter(nDev);
			}
		}

		private bool MeterOpen()
		{
			for(int i=0; i<doc.nWndCount; i++)
			{
				WndUsr wnd = wndFrame.wndUsr[i];
				if(sys.IsExist(wnd) && wnd.Visible && wnd.nDev == nDev)
				{
					foreach(object nCtlID in doc.wnd[wnd.nWndID].nChildCtlID)
						if(doc.ctl[(int)nCtlID].strType == CtlInfo.strTypeMeter)
							return true;
				}
			}
			return false;
		}

		//********************************************** Sync
		/// <summary>
		/// Reads the device's whole state: first what it is (channel counts, names, version, locks,
		/// presets), then every value of its channels. Each part ends with a read of %SU0, which
		/// the device answers after the reads before it.
		/// </summary>
		public void UpSync(bool bForce)
		{
			if(!bConnect)
			{
				bCommError = true;
				wndFrame.WndStatus(nDev, "Not Connected");
				return;
			}
			if(doc.bUpsyncPass[nDev] && !bForce)
				return;

			int i, n;
			wndFrame.Block(nDev, true);
			wndFrame.Send(true, Sys.strPortSyncUp, nDev, -1, -1, -1, -1, 1);

			wndFrame.SendClear();
			nReadCount = 0;
			ReadAdd(Sys.strPortChInNum, 0, 0, 0);
			ReadAdd(Sys.strPortChOutNum, 0, 0, 0);
			ReadAdd(Sys.strPortVersion, 0, 0, 0);
			ReadAdd(Sys.strPortSampling, 0, 0, 0);
			ReadAdd(Sys.strPortProgNum, 0, 0, 0);
			ReadAdd(Sys.strPortProgModified, 0, 0, 0);
			ReadAdd(Sys.strPortMicExist, 0, 0, 0);
			ReadAdd(Sys.strPortDevNetworkID, 0, 0, 0);
			ReadAdd(Sys.strPortOemProgNum, 0, 0, 0);
			for(i=0; i<strProduct.Length; i++)
				ReadAdd(Sys.strPortProductName, 0, 0, i);
			for(i=0; i<strName.Length; i++)
				ReadAdd(Sys.strPortDevName, 0, 0, i);
			for(i=0; i<strPassword.Length; i++)
				ReadAdd(Sys.strPortLockPassword, 0, 0, i);
			for(i=0; i<Sys.nLockDevMax; i++)
				ReadAdd(Sys.strPortLockKey, 0, 0, i);
			for(i=0; i<Sys.nChMax; i++)
			{
				ReadAdd(Sys.strPortMicEnable, 0, 0, i);
				ReadAdd(Sys.strPortMicPhantom, 0, 0, i);
			}
			for(i=0; i<12; i++)
				ReadAdd(Sys.strPortDevIP, 0, 0, i);
			for(n=0; n<Sys.nProgMax; n++)
			{
				bProgHeld[n] = false;
				for(i=0; i<Sys.nProgNameLen; i++)
					ReadAdd(Sys.strPortProgName, 0, n, i);
			}
			bool bPass = SyncWait();
			for(n=0; n<Sys.nProgMax; n++)
				if(!bProgHeld[n])
					doc.strDevProgName[nDev, n] = "";

			if(bPass)
			{
				for(int nIO=0; nIO<2; nIO++)
				{
					int nChCount = (nIO==0) ? doc.nDevChInCount[nDev] : doc.nDevChOutCount[nDev];
					for(int nCh=0; nCh<nChCount && nCh<Sys.nChMax; nCh++)
					{
						Dat dat = doc.dat[nDev, nIO, nCh];
						for(int j=0; j<dat.strParam.Count; j++)
						{
							string strMod = datInfo.GetModFromTitle(dat.GetParamTitle(j));
							int nMod = doc.ModIdx(strMod);
							if(nMod<0 || doc.mod[nMod].GetParamInt("Int_CommControl")<1 || strMod=="MTR0")
								continue;
							if(strMod == "XTP0")
							{
								if(nCh%2 == 0)
									ReadAdd(Sys.strPortFIRTaps, nIO, nCh, nCh/2);
								continue;
							}
							for(i=0; i<dat.GetParamCount(dat.GetParamTitle(j)); i++)
								ReadAdd(strMod, nIO, nCh, i);
						}
					}
				}
				bPass = SyncWait();
			}

			wndFrame.Send(true, Sys.strPortSyncUp, nDev, -1, -1, -1, -1, 0);
			Transmit(txQueue.Count);
			doc.bUpsyncPass[nDev] = bPass;
			wndFrame.Block(nDev, false);
			wndFrame.WndLoadCtlAll();
			if(bPass)
				wndFrame.WndStatus(nDev, "Synchronized");
			else
			{
				bCommError = true;
				wndFrame.WndStatus(nDev, "Not Connected");
			}
		}

		private void ReadAdd(string strCmd, int nIO, int nCh, int nAux)
		{
			wndFrame.SendAdd(strCmd, nIO, nCh, nAux, 0, 0);
			if(++nReadCount >= 60) // 60 reads keep a frame below WndFrame.Send's 1024 bytes
			{
				wndFrame.Send(nDev, false);
				nReadCount = 0;
			}
		}

		/// <summary>
		/// Sends the reads queued so far and a read of %SU0, then handles the answers until that
		/// one arrives; two seconds without any answer fail the sync.
		/// </summary>
		private bool SyncWait()
		{
			ReadAdd(Sys.strPortSyncUp, 0, 0, 0);
			wndFrame.Send(nDev, false);
			nReadCount = 0;
			bSyncEnd = false;
			DateTime tLast = DateTime.Now;
			while(!bSyncEnd && bConnect)
			{
				Transmit(txQueue.Count);
				if(Receive())
					tLast = DateTime.Now;
				else if((DateTime.Now-tLast).TotalMilliseconds > 2000)
					return false;
				else
					System.Threading.Thread.Sleep(2);
			}
			return bSyncEnd;
		}

		public void DownSync(bool bOn)
		{
			wndFrame.Send(true, Sys.strPortSyncDown, nDev, -1, -1, -1, -1, bOn ? 1 : 0);
		}

		//********************************************** Presets
		/// <summary>
		/// Stores every preset the packed file holds into the device, with its name, then recalls
		/// preset 1.
		/// </summary>
		public void Download(String strFile)
		{
			for(int n=0; n<Sys.nProgMax; n++)
			{
				if(doc.XmlPackedDataOpen(nDev, strFile, n) == 2)
				{
					wndFrame.SendAll(nDev, true);
					string str = doc.strDownloadPresetFileName;
					for(int i=0; i<Sys.nProgNameLen; i++)
						wndFrame.ProgName(nDev, i, sys.CharEncode(i<str.Length ? str[i] : ' '));
					wndFrame.ProgStore(nDev, n);
				}
			}
			wndFrame.ProgRecall(nDev, 0);
			UpSync(true);
			wndFrame.WndStatus(nDev, "Download Complete");
		}

		/// <summary>
		/// Reads every preset the device holds into PresetNN_name.xdat beside strFile and packs
		/// them into strFile, then recalls preset 1.
		/// </summary>
		public void Upload(String strFile)
		{
			string strPath = strFile.Substring(0, Math.Max(strFile.LastIndexOf('\\'), strFile.LastIndexOf('/'))+1);
			UpSync(true);
			bool[] bHeld = (bool[])bProgHeld.Clone();
			for(int n=0; n<Sys.nProgMax && bConnect; n++)
			{
				if(bHeld[n])
				{
					wndFrame.ProgRecall(nDev, n);
					UpSync(true);
					doc.XmlDatSave(nDev, strPath + "Preset" + sys.NumToStr(n+1, 2, 0) + "_" + doc.strDevProgName[nDev, n] + ".xdat", true);
				}
			}
			doc.XmlPackedDataSave(nDev, strFile);
			wndFrame.ProgRecall(nDev, 0);
			UpSync(true);
			wndFrame.WndStatus(nDev, "Upload Complete");
		}

		//********************************************** Upgrade
		/// <summary>
		/// Sends the firmware image in frames of up to 70 values of three bytes each; the timer
		/// writes them and shows the progress, and the device's byte count ends it.
		/// </summary>
		public void Upgrade(String strFile)
		{
			byte[] nImg;
			try
			{
				nImg = File.ReadAllBytes(strFile);
			}
			catch(Exception)
			{
				wndFrame.WndStatus(nDev, "Upgrade File Error");
				return;
			}

			wndFrame.Send(true, strPortUpgrade, nDev, -1, -1, 0, -1, 0);
			int nCount = 0;
			wndFrame.SendClear();
			for(int i=0; i<nImg.Length; i+=3)
			{
				int nBytes = Math.Min(3, nImg.Length-i);
				int nDat = 0;
				for(int k=0; k<3; k++)
					nDat = nDat*256 + (k<nBytes ? nImg[i+k] : 0);
				wndFrame.SendAdd(strPortUpgrade, -1, -1, nBytes, -1, nDat);
				if(++nCount >= 70 || i+3 >= nImg.Length)
				{
					wndFrame.Send(nDev, true);
					nCount = 0;
				}
			}
			nUpgradeSize = nImg.Length;
			nUpgradeTotal = nUpgradeLeft = txQueue.Count;
			wndFrame.Send(false, strPortUpgrade, nDev, -1, -1, 0, -1, 0);
			wndFrame.WndStatus(nDev, "Upgrade in Progress 0%");
		}
	}
}
