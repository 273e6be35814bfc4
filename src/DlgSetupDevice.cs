#pragma warning disable
using System;
using System.Windows.Forms;

namespace XConsole
{
	//****************************************** DlgSetupDevice
	public class DlgSetupDevice : Form
	{
		public TextBox textBoxName = new TextBox();
		public ComboBox comboBoxDevNum = new ComboBox();
		public TextBox textBoxIP1 = new TextBox();
		public TextBox textBoxIP2 = new TextBox();
		public TextBox textBoxIP3 = new TextBox();
		public TextBox textBoxIP4 = new TextBox();
		public TextBox textBoxGateway1 = new TextBox();
		public TextBox textBoxGateway2 = new TextBox();
		public TextBox textBoxGateway3 = new TextBox();
		public TextBox textBoxGateway4 = new TextBox();
		public TextBox textBoxSubnet1 = new TextBox();
		public TextBox textBoxSubnet2 = new TextBox();
		public TextBox textBoxSubnet3 = new TextBox();
		public TextBox textBoxSubnet4 = new TextBox();
		public TextBox textBoxNetworkID = new TextBox();
		public ComboBox comboBoxPresets = new ComboBox();

		public DlgSetupDevice(Doc doc, Sys sys, int nDev)
		{
		}
	}
}
