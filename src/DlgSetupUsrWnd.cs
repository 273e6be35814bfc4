#pragma warning disable
using System;
using System.Windows.Forms;

namespace XConsole
{
	//****************************************** DlgSetupUsrWnd
	public class DlgSetupUsrWnd : Form
	{
		public ComboBox comboBoxDev = new ComboBox();
		public ComboBox comboBoxOut = new ComboBox();
		public ComboBox comboBoxCh = new ComboBox();
		public ComboBox comboBoxAux = new ComboBox();
		public Button buttonTop = new Button();
		public Button buttonBottom = new Button();
		public TextBox textBoxName = new TextBox();
		public TextBox textBoxID = new TextBox();
		public TextBox textBoxWnd = new TextBox();

		public DlgSetupUsrWnd(WndUsr wndUsr, Doc doc, Sys sys)
		{
		}
	}
}
