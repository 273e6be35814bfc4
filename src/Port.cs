using System;

namespace XConsole
{
	//****************************************** Port(Device Communication)
	public class Port
	{
		private WndFrame wndFrame;
		private Doc doc;
		private Sys sys;
		private int nDev;
		public bool bConnect, bCommError;
		public int nTimerStatus;

		public Port(WndFrame _wndFrame, Doc _doc, Sys _sys, int _nDev)
		{
			wndFrame = _wndFrame; doc = _doc; sys = _sys; nDev = _nDev;
		}

		public void OpenPort(String strCom, int nBaud) { }
		public void OpenPort(byte[] ip, int nTcpPort) { }
		public void ClosePort() { }
		public void TxAdd(byte[] nFrame, int nLen) { }
		public void UpSync(bool bForce) { }
		public void DownSync(bool bOn) { }
		public void Download(String strFile) { }
		public void Upload(String strFile) { }
		public void Upgrade(String strFile) { }
	}
}
