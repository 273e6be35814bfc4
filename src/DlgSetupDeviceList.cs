#pragma warning disable
using System;
using System.Windows.Forms;

namespace XConsole
{
	//****************************************** DlgSetupDeviceList
	public class DlgSetupDeviceList : Form
	{
		public ComboBox comboBoxDevMax = new ComboBox();

		public DlgSetupDeviceList(Doc doc, Sys sys)
		{
		}
	}
}
