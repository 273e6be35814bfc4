#pragma warning disable
using System;
using System.Windows.Forms;

namespace XConsole
{
	//****************************************** DlgSetupControl
	public class DlgSetupControl : Form
	{
		public String strType;
		public TextBox textBoxWnd = new TextBox();
		public ComboBox comboBoxMod = new ComboBox();
		public ComboBox comboBoxDev = new ComboBox();
		public ComboBox comboBoxIO = new ComboBox();
		public ComboBox comboBoxCh = new ComboBox();
		public ComboBox comboBoxAux = new ComboBox();
		public Button buttonColor1 = new Button();
		public Button buttonColor2 = new Button();
		public Button buttonColor3 = new Button();
		public Button buttonColor4 = new Button();
		public TextBox textBox1 = new TextBox();
		public TextBox textBox2 = new TextBox();
		public TextBox textBox3 = new TextBox();
		public TextBox textBox4 = new TextBox();
		public TextBox textBox5 = new TextBox();
		public TextBox textBox6 = new TextBox();
		public CheckBox checkBox1 = new CheckBox();

		public DlgSetupControl(Sys sys)
		{
		}
	}
}
