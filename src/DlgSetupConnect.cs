#pragma warning disable
using System;
using System.Windows.Forms;

namespace XConsole
{
	//****************************************** DlgSetupConnect
	public class DlgSetupConnect : Form
	{
		public int nType;
		public bool[] bOnline = new bool[16];
		public int[] nPort = new int[16];
		public int[,] nIP = new int[16, 4];
		public bool[] bComPortAvailable = new bool[256];

		public DlgSetupConnect()
		{
		}
	}
}
