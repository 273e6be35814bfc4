#pragma warning disable
using System;
using System.Windows.Forms;

namespace XConsole
{
	//****************************************** DlgSetupTemp
	public class DlgSetupTemp : Form
	{


		public DlgSetupTemp(Doc doc, Sys sys)
		{
		}
	}
}
