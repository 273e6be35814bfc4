#pragma warning disable
using System;
using System.Windows.Forms;

namespace XConsole
{
	//****************************************** DlgSetupFactory
	public class DlgSetupFactory : Form
	{


		public DlgSetupFactory(Sys sys)
		{
		}
	}
}
