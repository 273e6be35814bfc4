#pragma warning disable
using System;
using System.Windows.Forms;

namespace XConsole
{
	//****************************************** DlgSetupCh
	public class DlgSetupCh : Form
	{
		public int nCh;

		public DlgSetupCh(Doc doc, int nDev, int nIO, int _nCh)
		{
		}
	}
}
