#pragma warning disable
using System;
using System.Windows.Forms;

namespace XConsole
{
	//****************************************** DlgSetupOEM
	public class DlgSetupOEM : Form
	{


		public DlgSetupOEM(Doc doc, WndFrame wndFrame)
		{
		}
	}
}
