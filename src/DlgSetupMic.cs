#pragma warning disable
using System;
using System.Windows.Forms;

namespace XConsole
{
	//****************************************** DlgSetupMic
	public class DlgSetupMic : Form
	{
		public ComboBox comboBoxType1 = new ComboBox();
		public ComboBox comboBoxType2 = new ComboBox();
		public ComboBox comboBoxType3 = new ComboBox();
		public ComboBox comboBoxType4 = new ComboBox();
		public ComboBox comboBoxType5 = new ComboBox();
		public ComboBox comboBoxType6 = new ComboBox();
		public ComboBox comboBoxType7 = new ComboBox();
		public ComboBox comboBoxType8 = new ComboBox();
		public ComboBox comboBoxGain1 = new ComboBox();
		public ComboBox comboBoxGain2 = new ComboBox();
		public ComboBox comboBoxGain3 = new ComboBox();
		public ComboBox comboBoxGain4 = new ComboBox();
		public ComboBox comboBoxGain5 = new ComboBox();
		public ComboBox comboBoxGain6 = new ComboBox();
		public ComboBox comboBoxGain7 = new ComboBox();
		public ComboBox comboBoxGain8 = new ComboBox();
		public CheckBox checkBoxPhantom1 = new CheckBox();
		public CheckBox checkBoxPhantom2 = new CheckBox();
		public CheckBox checkBoxPhantom3 = new CheckBox();
		public CheckBox checkBoxPhantom4 = new CheckBox();
		public CheckBox checkBoxPhantom5 = new CheckBox();
		public CheckBox checkBoxPhantom6 = new CheckBox();
		public CheckBox checkBoxPhantom7 = new CheckBox();
		public CheckBox checkBoxPhantom8 = new CheckBox();

		public DlgSetupMic(Doc doc, int nDev)
		{
		}
	}
}
