#pragma warning disable
using System;
using System.Windows.Forms;

namespace XConsole
{
	//****************************************** DlgSetupLogon
	public class DlgSetupLogon : Form
	{
		public TextBox textBoxPassword = new TextBox();

		public DlgSetupLogon()
		{
		}
	}
}
