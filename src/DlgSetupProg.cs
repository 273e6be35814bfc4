#pragma warning disable
using System;
using System.Windows.Forms;

namespace XConsole
{
	//****************************************** DlgSetupProg
	public class DlgSetupProg : Form
	{
		public int nOption;
		public ComboBox comboBoxNum = new ComboBox();
		public TextBox textBoxName = new TextBox();

		public DlgSetupProg(Doc doc, Sys sys, int nDev, bool bConnect)
		{
		}
	}
}
