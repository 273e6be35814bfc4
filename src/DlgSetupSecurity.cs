#pragma warning disable
using System;
using System.Windows.Forms;

namespace XConsole
{
	//****************************************** DlgSetupSecurity
	public class DlgSetupSecurity : Form
	{
		public TextBox textBoxMasterPassword = new TextBox();

		public DlgSetupSecurity(Doc doc, Sys sys)
		{
		}
	}
}
