#pragma warning disable
using System;
using System.Windows.Forms;

namespace XConsole
{
	//****************************************** DlgSetupXPanel
	public class DlgSetupXPanel : Form
	{


		public DlgSetupXPanel(Sys sys, Doc doc)
		{
		}
	}
}
