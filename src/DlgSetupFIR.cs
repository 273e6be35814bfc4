#pragma warning disable
using System;
using System.Windows.Forms;

namespace XConsole
{
	//****************************************** DlgSetupFIR
	public class DlgSetupFIR : Form
	{


		public DlgSetupFIR(Doc doc, Sys sys, int nDev)
		{
		}
	}
}
