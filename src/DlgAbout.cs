#pragma warning disable
using System;
using System.Windows.Forms;

namespace XConsole
{
	//****************************************** DlgAbout
	public class DlgAbout : Form
	{


		public DlgAbout(Doc doc, Sys sys)
		{
		}
	}
}
