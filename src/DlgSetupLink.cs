/*
 * Edits the per-link settings held in doc.config. On load it copies each link's name, enable flag,
 * link-devices flag, input/output choice, module flags and device/channel pairs per group into
 * in-memory arrays, one slot per link, and shows link 1. Changing the link selector calls Redraw,
 * which first saves the controls into the slot of the link shown so far and then loads the newly
 * chosen slot. OK runs Redraw once more to capture the last edits, then writes every slot back to
 * the config. Cancel writes nothing, so the edits are dropped along with the arrays.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace XConsole
{
    public class DlgSetupLink : System.Windows.Forms.Form
    {
        /// <summary>
        /// Edit buffers with one slot per link index, 0 to Sys.nLinkMax - 1. OnLoad fills them from
        /// the config, Redraw swaps them with the controls and OnOK writes them back. Any nonzero
        /// config integer reads as true.
        /// </summary>
        bool[]   bEnable = new bool[Sys.nLinkMax];
        bool[]   bLinkDevices = new bool[Sys.nLinkMax];
        /// <summary>
        /// Selected index in comboBoxIO, where Input is 0 and Output is 1. A stored value outside
        /// 0..1, other than -1, makes the SelectedIndex assignment throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        int[]    nIO = new int[Sys.nLinkMax];
        string[] strName = new string[Sys.nLinkMax];
        /// <summary>
        /// Holds, per link and group, the combo index of the chosen device: 0 is the None entry and
        /// k is device k, so a stored 3 selects the item showing 3. The second dimension must be at
        /// least 8, because Redraw reads and writes groups 0 to 7 for the eight combo pairs.
        /// </summary>
        int[,]   nDev = new int[Sys.nLinkMax, Sys.nLinkGrpMax];
        /// <summary>
        /// Uses the same scheme for channels: 0 is None and k is channel k, up to Sys.nChMax.
        /// </summary>
        int[,]   nCh = new int[Sys.nLinkMax, Sys.nLinkGrpMax];
        /// <summary>
        /// Module flags, one array per module check box, each saved by OnOK as 1 or 0 under the
        /// matching Int_LinkMod key.
        /// </summary>
        bool[]   bModMute = new bool[Sys.nLinkMax];
        bool[]   bModGain = new bool[Sys.nLinkMax];
        bool[]   bModPol = new bool[Sys.nLinkMax];
        bool[]   bModDelay = new bool[Sys.nLinkMax];
        bool[]   bModEQ = new bool[Sys.nLinkMax];
        bool[]   bModGEQ = new bool[Sys.nLinkMax];
        bool[]   bModXOver = new bool[Sys.nLinkMax];
        bool[]   bModComp = new bool[Sys.nLinkMax];
        bool[]   bModLimit = new bool[Sys.nLinkMax];
        bool[]   bModMix = new bool[Sys.nLinkMax];
        /// <summary>
        /// Used here only to build the per-group config key names.
        /// </summary>
        Sys      sys;
        Doc      doc;
        /// <summary>
        /// Index of the link whose values the controls currently display. Redraw saves the controls
        /// into this slot before moving it to the newly selected link.
        /// </summary>
        int      nLink;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBoxLink;
        private System.Windows.Forms.GroupBox groupBoxDetails;
        private System.Windows.Forms.ComboBox comboBoxLink;
        private System.Windows.Forms.ComboBox comboBoxDev4;
        private System.Windows.Forms.ComboBox comboBoxCh3;
        private System.Windows.Forms.ComboBox comboBoxDev3;
        private System.Windows.Forms.ComboBox comboBoxCh2;
        private System.Windows.Forms.ComboBox comboBoxDev2;
        private System.Windows.Forms.ComboBox comboBoxCh1;
        private System.Windows.Forms.ComboBox comboBoxDev1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxIO;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBoxCh8;
        private System.Windows.Forms.ComboBox comboBoxDev8;
        private System.Windows.Forms.ComboBox comboBoxCh7;
        private System.Windows.Forms.ComboBox comboBoxDev7;
        private System.Windows.Forms.ComboBox comboBoxCh6;
        private System.Windows.Forms.ComboBox comboBoxDev6;
        private System.Windows.Forms.ComboBox comboBoxCh5;
        private System.Windows.Forms.ComboBox comboBoxDev5;
        private System.Windows.Forms.ComboBox comboBoxCh4;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.CheckBox checkBoxEnable;
        private System.Windows.Forms.CheckBox checkBoxMute;
        private System.Windows.Forms.CheckBox checkBoxComp;
        private System.Windows.Forms.CheckBox checkBoxXOver;
        private System.Windows.Forms.CheckBox checkBoxGEQ;
        private System.Windows.Forms.CheckBox checkBoxEQ;
        private System.Windows.Forms.CheckBox checkBoxPol;
        private System.Windows.Forms.CheckBox checkBoxGain;
        private System.Windows.Forms.CheckBox checkBoxDelay;
        private System.Windows.Forms.CheckBox checkBoxLimit;
        private System.Windows.Forms.CheckBox checkBoxMix;
        private System.Windows.Forms.CheckBox checkBoxAll;
        private System.Windows.Forms.CheckBox checkBoxLinkDevices;

        /// <summary>
        /// Only stores the references and builds the controls. Reading the config waits for the
        /// Load event, which InitializeComponent wires to OnLoad.
        /// </summary>
        public DlgSetupLink(Doc _doc, Sys _sys)
        {
            doc = _doc;
            sys = _sys;
            InitializeComponent();

        }

        /// <summary>
        /// Swaps the controls from the previously shown link to the one picked in comboBoxLink. The
        /// save half must run before nLink is reassigned. Example: with link 1 (index 0) shown,
        /// editing the name and picking link 3 stores the name in strName[0], sets nLink to 2 and
        /// then shows strName[2]. Reversing the order would write the edit into slot 2 and lose it.
        /// When the selection is unchanged, as when called from OnOK, the save and the load hit the
        /// same slot and the controls keep their values.
        /// </summary>
        private void Redraw()
        {
            strName[nLink] = textBoxName.Text;
            bEnable[nLink] = checkBoxEnable.Checked;
            bLinkDevices[nLink] = checkBoxLinkDevices.Checked;
            nIO[nLink] = comboBoxIO.SelectedIndex;
            bModMute[nLink] = checkBoxMute.Checked;
            bModGain[nLink] = checkBoxGain.Checked;
            bModPol[nLink] = checkBoxPol.Checked;
            bModDelay[nLink] = checkBoxDelay.Checked;
            bModEQ[nLink] = checkBoxEQ.Checked;
            bModGEQ[nLink] = checkBoxGEQ.Checked;
            bModXOver[nLink] = checkBoxXOver.Checked;
            bModComp[nLink] = checkBoxComp.Checked;
            bModLimit[nLink] = checkBoxLimit.Checked;
            bModMix[nLink] = checkBoxMix.Checked;

            nDev[nLink, 0] = comboBoxDev1.SelectedIndex;
            nDev[nLink, 1] = comboBoxDev2.SelectedIndex;
            nDev[nLink, 2] = comboBoxDev3.SelectedIndex;
            nDev[nLink, 3] = comboBoxDev4.SelectedIndex;
            nDev[nLink, 4] = comboBoxDev5.SelectedIndex;
            nDev[nLink, 5] = comboBoxDev6.SelectedIndex;
            nDev[nLink, 6] = comboBoxDev7.SelectedIndex;
            nDev[nLink, 7] = comboBoxDev8.SelectedIndex;

            nCh[nLink, 0] = comboBoxCh1.SelectedIndex;
            nCh[nLink, 1] = comboBoxCh2.SelectedIndex;
            nCh[nLink, 2] = comboBoxCh3.SelectedIndex;
            nCh[nLink, 3] = comboBoxCh4.SelectedIndex;
            nCh[nLink, 4] = comboBoxCh5.SelectedIndex;
            nCh[nLink, 5] = comboBoxCh6.SelectedIndex;
            nCh[nLink, 6] = comboBoxCh7.SelectedIndex;
            nCh[nLink, 7] = comboBoxCh8.SelectedIndex;

            // The loads below index the arrays with this value, so comboBoxLink must have a
            // selection. OnLoad fills its items before selecting index 0.
            nLink = comboBoxLink.SelectedIndex;

            checkBoxEnable.Checked = bEnable[nLink];
            // Setting Checked fires OnLinkDevices only when the value actually changes. That is
            // why the Enabled block at the end repeats that handler's work.
            checkBoxLinkDevices.Checked = bLinkDevices[nLink];
            textBoxName.Text = strName[nLink];
            comboBoxIO.SelectedIndex = nIO[nLink];
            checkBoxMute.Checked = bModMute[nLink];
            checkBoxGain.Checked = bModGain[nLink];
            checkBoxPol.Checked = bModPol[nLink];
            checkBoxDelay.Checked = bModDelay[nLink];
            checkBoxEQ.Checked = bModEQ[nLink];
            checkBoxGEQ.Checked = bModGEQ[nLink];
            checkBoxXOver.Checked = bModXOver[nLink];
            checkBoxComp.Checked = bModComp[nLink];
            checkBoxLimit.Checked = bModLimit[nLink];
            checkBoxMix.Checked = bModMix[nLink];

            comboBoxDev1.SelectedIndex = nDev[nLink, 0];
            comboBoxDev2.SelectedIndex = nDev[nLink, 1];
            comboBoxDev3.SelectedIndex = nDev[nLink, 2];
            comboBoxDev4.SelectedIndex = nDev[nLink, 3];
            comboBoxDev5.SelectedIndex = nDev[nLink, 4];
            comboBoxDev6.SelectedIndex = nDev[nLink, 5];
            comboBoxDev7.SelectedIndex = nDev[nLink, 6];
            comboBoxDev8.SelectedIndex = nDev[nLink, 7];

            comboBoxCh1.SelectedIndex = nCh[nLink, 0];
            comboBoxCh2.SelectedIndex = nCh[nLink, 1];
            comboBoxCh3.SelectedIndex = nCh[nLink, 2];
            comboBoxCh4.SelectedIndex = nCh[nLink, 3];
            comboBoxCh5.SelectedIndex = nCh[nLink, 4];
            comboBoxCh6.SelectedIndex = nCh[nLink, 5];
            comboBoxCh7.SelectedIndex = nCh[nLink, 6];
            comboBoxCh8.SelectedIndex = nCh[nLink, 7];

            // With linked devices only the device combos stay editable. The input/output and
            // channel combos are greyed out but keep their values, and those values are still
            // saved.
            if (checkBoxLinkDevices.Checked == true)
            {
                comboBoxIO.Enabled = false;
                comboBoxCh1.Enabled = false;
                comboBoxCh2.Enabled = false;
                comboBoxCh3.Enabled = false;
                comboBoxCh4.Enabled = false;
                comboBoxCh5.Enabled = false;
                comboBoxCh6.Enabled = false;
                comboBoxCh7.Enabled = false;
                comboBoxCh8.Enabled = false;
            }
            else
            {
                comboBoxIO.Enabled = true;
                comboBoxCh1.Enabled = true;
                comboBoxCh2.Enabled = true;
                comboBoxCh3.Enabled = true;
                comboBoxCh4.Enabled = true;
                comboBoxCh5.Enabled = true;
                comboBoxCh6.Enabled = true;
                comboBoxCh7.Enabled = true;
                comboBoxCh8.Enabled = true;
            }
        }


        /// <summary>
        /// Reads every link from the config before touching any control. It then fills each combo's
        /// item list before assigning its SelectedIndex, because an index at or beyond the item
        /// count throws. The controls are set to link 0 directly, and the final selection in
        /// comboBoxLink triggers Redraw once.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            int i;
            for (i = 0; i < Sys.nLinkMax; i++)
            {
                // Config parameters are addressed by a key name plus the link index i.
                strName[i] = doc.config.GetParamStr("Str_LinkName",i);
                // Any nonzero integer means enabled. The flags below apply the same rule, written
                // as a test for zero.
                if (doc.config.GetParamInt("Int_LinkEnable", i) != 0)
                {
                    bEnable[i] = true;
                }
                else
                {
                    bEnable[i] = false;
                }
                if (doc.config.GetParamInt("Int_LinkDevices", i) != 0)
                {
                    bLinkDevices[i] = true;
                }
                else
                {
                    bLinkDevices[i] = false;
                }
                nIO[i] = doc.config.GetParamInt("Int_LinkIO", i);
                if (doc.config.GetParamInt("Int_LinkModMute", i) == 0)
                {
                    bModMute[i] = false;
                }
                else
                {
                    bModMute[i] = true;
                }
                if (doc.config.GetParamInt("Int_LinkModGain", i) == 0)
                {
                    bModGain[i] = false;
                }
                else
                {
                    bModGain[i] = true;
                }
                if (doc.config.GetParamInt("Int_LinkModPol", i) == 0)
                {
                    bModPol[i] = false;
                }
                else
                {
                    bModPol[i] = true;
                }
                if (doc.config.GetParamInt("Int_LinkModDelay", i) == 0)
                {
                    bModDelay[i] = false;
                }
                else
                {
                    bModDelay[i] = true;
                }
                if (doc.config.GetParamInt("Int_LinkModEQ", i) == 0)
                {
                    bModEQ[i] = false;
                }
                else
                {
                    bModEQ[i] = true;
                }
                if (doc.config.GetParamInt("Int_LinkModGEQ", i) == 0)
                {
                    bModGEQ[i] = false;
                }
                else
                {
                    bModGEQ[i] = true;
                }
                if (doc.config.GetParamInt("Int_LinkModXOver", i) == 0)
                {
                    bModXOver[i] = false;
                }
                else
                {
                    bModXOver[i] = true;
                }
                if (doc.config.GetParamInt("Int_LinkModComp", i) == 0)
                {
                    bModComp[i] = false;
                }
                else
                {
                    bModComp[i] = true;
                }
                if (doc.config.GetParamInt("Int_LinkModLimit", i) == 0)
                {
                    bModLimit[i] = false;
                }
                else
                {
                    bModLimit[i] = true;
                }
                if (doc.config.GetParamInt("Int_LinkModMix", i) == 0)
                {
                    bModMix[i] = false;
                }
                else
                {
                    bModMix[i] = true;
                }
                for (int j = 0; j < Sys.nLinkGrpMax; j++)
                {
                    // The key for group j is the prefix returned by sys.SubString on the literal,
                    // followed by the 1-based group number, so j = 0 gives a key ending in 1. OnOK
                    // builds the keys the same way, so both must change together.
                    string key = sys.SubString("Int_LinkDev1", 0, "Int_LinkDev1".Length - 1) + Convert.ToString(j + 1);
                    nDev[i, j] = doc.config.GetParamInt(key, i);
                    key = sys.SubString("Int_LinkCh1", 0, "Int_LinkCh1".Length - 1) + Convert.ToString(j + 1);
                    nCh[i, j] = doc.config.GetParamInt(key, i);
                }
            }

            checkBoxEnable.Checked = bEnable[0];
            checkBoxLinkDevices.Checked = bLinkDevices[0];
            textBoxName.Text = strName[0];
            // Items are added here in this order so that Input is index 0 and Output is index 1,
            // matching the values nIO stores.
            comboBoxIO.Items.Add("Input");
            comboBoxIO.Items.Add("Output");
            comboBoxIO.SelectedIndex = nIO[0];
            // None is added first so it takes index 0 and device k lands at index k, which is the
            // numbering nDev stores.
            comboBoxDev1.Items.Add("None");
            comboBoxDev2.Items.Add("None");
            comboBoxDev3.Items.Add("None");
            comboBoxDev4.Items.Add("None");
            comboBoxDev5.Items.Add("None");
            comboBoxDev6.Items.Add("None");
            comboBoxDev7.Items.Add("None");
            comboBoxDev8.Items.Add("None");
            // Items are added as integers i + 1, so the list shows 1 to Sys.nDevMax after None.
            for (i = 0; i < Sys.nDevMax; i++)
            {
                comboBoxDev1.Items.Add(i + 1);
                comboBoxDev2.Items.Add(i + 1);
                comboBoxDev3.Items.Add(i + 1);
                comboBoxDev4.Items.Add(i + 1);
                comboBoxDev5.Items.Add(i + 1);
                comboBoxDev6.Items.Add(i + 1);
                comboBoxDev7.Items.Add(i + 1);
                comboBoxDev8.Items.Add(i + 1);
            }
            comboBoxDev1.SelectedIndex = nDev[0, 0];
            comboBoxDev2.SelectedIndex = nDev[0, 1];
            comboBoxDev3.SelectedIndex = nDev[0, 2];
            comboBoxDev4.SelectedIndex = nDev[0, 3];
            comboBoxDev5.SelectedIndex = nDev[0, 4];
            comboBoxDev6.SelectedIndex = nDev[0, 5];
            comboBoxDev7.SelectedIndex = nDev[0, 6];
            comboBoxDev8.SelectedIndex = nDev[0, 7];
            // Channel lists follow the device scheme: None at index 0, then channels 1 to
            // Sys.nChMax.
            comboBoxCh1.Items.Add("None");
            comboBoxCh2.Items.Add("None");
            comboBoxCh3.Items.Add("None");
            comboBoxCh4.Items.Add("None");
            comboBoxCh5.Items.Add("None");
            comboBoxCh6.Items.Add("None");
            comboBoxCh7.Items.Add("None");
            comboBoxCh8.Items.Add("None");
            for (i = 0; i < Sys.nChMax; i++)
            {
                comboBoxCh1.Items.Add(i + 1);
                comboBoxCh2.Items.Add(i + 1);
                comboBoxCh3.Items.Add(i + 1);
                comboBoxCh4.Items.Add(i + 1);
                comboBoxCh5.Items.Add(i + 1);
                comboBoxCh6.Items.Add(i + 1);
                comboBoxCh7.Items.Add(i + 1);
                comboBoxCh8.Items.Add(i + 1);
            }
            comboBoxCh1.SelectedIndex = nCh[0, 0];
            comboBoxCh2.SelectedIndex = nCh[0, 1];
            comboBoxCh3.SelectedIndex = nCh[0, 2];
            comboBoxCh4.SelectedIndex = nCh[0, 3];
            comboBoxCh5.SelectedIndex = nCh[0, 4];
            comboBoxCh6.SelectedIndex = nCh[0, 5];
            comboBoxCh7.SelectedIndex = nCh[0, 6];
            comboBoxCh8.SelectedIndex = nCh[0, 7];

            checkBoxMute.Checked = bModMute[0];
            checkBoxGain.Checked = bModGain[0];
            checkBoxPol.Checked = bModPol[0];
            checkBoxDelay.Checked = bModDelay[0];
            checkBoxEQ.Checked = bModEQ[0];
            checkBoxGEQ.Checked = bModGEQ[0];
            checkBoxXOver.Checked = bModXOver[0];
            checkBoxComp.Checked = bModComp[0];
            checkBoxLimit.Checked = bModLimit[0];
            checkBoxMix.Checked = bModMix[0];

            // Link items show 1-based numbers, while nLink and the arrays use the 0-based index.
            for (i = 0; i < Sys.nLinkMax; i++)
            {
                comboBoxLink.Items.Add(i + 1);
            }
            // nLink must point at slot 0 before the selection below fires OnLinkChanged. Redraw
            // then saves the controls, which already show link 0, back into slot 0, reloads that
            // slot and applies link 0's Enabled state.
            nLink = 0;
            comboBoxLink.SelectedIndex = 0;

        }

        /// <summary>
        /// Fires whenever comboBoxLink's selection changes, including the programmatic selection at
        /// the end of OnLoad.
        /// </summary>
        private void OnLinkChanged(object sender, EventArgs e)
        {
            Redraw();
        }
        /// <summary>
        /// Runs on the OK click, before DialogResult.OK closes the form. Redraw comes first so the
        /// edits on the link still shown reach the arrays; without it those changes would be lost.
        /// Every link slot is then written back, not only the edited ones, with flags stored as 1
        /// or 0.
        /// </summary>
        private void OnOK(object sender, EventArgs e)
        {
            Redraw();
            for (int i = 0; i < Sys.nLinkMax; i++)
            {
                // The setter takes the key, then the value, then the link index, unlike the
                // getters, which take the key and the index.
                doc.config.SetParamStr("Str_LinkName", strName[i],i);
                if (bEnable[i] == true)
                {
                    doc.config.SetParamInt("Int_LinkEnable", 1, i);
                }
                else
                {
                    doc.config.SetParamInt("Int_LinkEnable", 0, i);
                }
                if (bLinkDevices[i] == true)
                {
                    doc.config.SetParamInt("Int_LinkDevices", 1, i);
                }
                else
                {
                    doc.config.SetParamInt("Int_LinkDevices", 0, i);
                }
                doc.config.SetParamInt("Int_LinkIO", nIO[i], i);
                if (bModMute[i] == true)
                {
                    doc.config.SetParamInt("Int_LinkModMute", 1, i);
                }
                else
                {
                    doc.config.SetParamInt("Int_LinkModMute", 0, i);
                }
                if (bModGain[i] == true)
                {
                    doc.config.SetParamInt("Int_LinkModGain", 1, i);
                }
                else
                {
                    doc.config.SetParamInt("Int_LinkModGain", 0, i);
                }
                if (bModPol[i] == true)
                {
                    doc.config.SetParamInt("Int_LinkModPol", 1, i);
                }
                else
                {
                    doc.config.SetParamInt("Int_LinkModPol", 0, i);
                }
                if (bModDelay[i] == true)
                {
                    doc.config.SetParamInt("Int_LinkModDelay", 1, i);
                }
                else
                {
                    doc.config.SetParamInt("Int_LinkModDelay", 0, i);
                }
                if (bModEQ[i] == true)
                {
                    doc.config.SetParamInt("Int_LinkModEQ", 1, i);
                }
                else
                {
                    doc.config.SetParamInt("Int_LinkModEQ", 0, i);
                }
                if (bModGEQ[i] == true)
                {
                    doc.config.SetParamInt("Int_LinkModGEQ", 1, i);
                }
                else
                {
                    doc.config.SetParamInt("Int_LinkModGEQ", 0, i);
                }
                if (bModXOver[i] == true)
                {
                    doc.config.SetParamInt("Int_LinkModXOver", 1, i);
                }
                else
                {
                    doc.config.SetParamInt("Int_LinkModXOver", 0, i);
                }
                if (bModComp[i] == true)
                {
                    doc.config.SetParamInt("Int_LinkModComp", 1, i);
                }
                else
                {
                    doc.config.SetParamInt("Int_LinkModComp", 0, i);
                }
                if (bModLimit[i] == true)
                {
                    doc.config.SetParamInt("Int_LinkModLimit", 1, i);
                }
                else
                {
                    doc.config.SetParamInt("Int_LinkModLimit", 0, i);
                }
                if (bModMix[i] == true)
                {
                    doc.config.SetParamInt("Int_LinkModMix", 1, i);
                }
                else
                {
                    doc.config.SetParamInt("Int_LinkModMix", 0, i);
                }
                // Writes Sys.nLinkGrpMax device/channel pairs per link under the same keys OnLoad
                // read them from.
                for (int j = 0; j < Sys.nLinkGrpMax; j++)
                {
                    string key = sys.SubString("Int_LinkDev1", 0, "Int_LinkDev1".Length - 1) + Convert.ToString(j + 1);
                    doc.config.SetParamInt(key, nDev[i, j], i);
                    key = sys.SubString("Int_LinkCh1", 0, "Int_LinkCh1".Length - 1) + Convert.ToString(j + 1);
                    doc.config.SetParamInt(key, nCh[i, j], i);
                }
            }
        }



        /// <summary>
        /// Only checks the module boxes. Clearing Select All leaves them as they are, and the box's
        /// own state is neither kept per link nor saved.
        /// </summary>
        private void OnCheckBoxSelectAll(object sender, EventArgs e)
        {
            if (checkBoxAll.Checked == true)
            {
                checkBoxMute.Checked = true;
                checkBoxGain.Checked = true;
                checkBoxPol.Checked = true;
                checkBoxDelay.Checked = true;
                checkBoxEQ.Checked = true;
                checkBoxGEQ.Checked = true;
                checkBoxXOver.Checked = true;
                checkBoxComp.Checked = true;
                checkBoxLimit.Checked = true;
                checkBoxMix.Checked = true;
            }
        }

        /// <summary>
        /// Runs on user clicks and also whenever OnLoad or Redraw sets Checked to a different
        /// value. Redraw repeats this Enabled logic for the case where the value does not change.
        /// </summary>
        private void OnLinkDevices(object sender, EventArgs e)
        {
            if (checkBoxLinkDevices.Checked == true)
            {
                comboBoxIO.Enabled = false;
                comboBoxCh1.Enabled = false;
                comboBoxCh2.Enabled = false;
                comboBoxCh3.Enabled = false;
                comboBoxCh4.Enabled = false;
                comboBoxCh5.Enabled = false;
                comboBoxCh6.Enabled = false;
                comboBoxCh7.Enabled = false;
                comboBoxCh8.Enabled = false;
            }
            else
            {
                comboBoxIO.Enabled = true;
                comboBoxCh1.Enabled = true;
                comboBoxCh2.Enabled = true;
                comboBoxCh3.Enabled = true;
                comboBoxCh4.Enabled = true;
                comboBoxCh5.Enabled = true;
                comboBoxCh6.Enabled = true;
                comboBoxCh7.Enabled = true;
                comboBoxCh8.Enabled = true;
            }
        }
        #region Windows Form Designer generated code

        /// <summary>
        /// Releases components only on explicit disposal (disposing true), then lets the base form
        /// release its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls and wires the handlers: Load to OnLoad, the link
        /// selector's SelectedIndexChanged to OnLinkChanged, CheckedChanged of Link Devices and
        /// Select All to OnLinkDevices and OnCheckBoxSelectAll, and OK's Click to OnOK. Every combo
        /// is a DropDownList, so only listed items can be chosen. AcceptButton and CancelButton
        /// make Enter and Escape act as OK and Cancel, and the background image is loaded from the
        /// form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgSetupLink));
            this.groupBoxLink = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxLink = new System.Windows.Forms.ComboBox();
            this.checkBoxEnable = new System.Windows.Forms.CheckBox();
            this.groupBoxDetails = new System.Windows.Forms.GroupBox();
            this.checkBoxLinkDevices = new System.Windows.Forms.CheckBox();
            this.checkBoxAll = new System.Windows.Forms.CheckBox();
            this.checkBoxMix = new System.Windows.Forms.CheckBox();
            this.checkBoxDelay = new System.Windows.Forms.CheckBox();
            this.checkBoxLimit = new System.Windows.Forms.CheckBox();
            this.checkBoxComp = new System.Windows.Forms.CheckBox();
            this.checkBoxXOver = new System.Windows.Forms.CheckBox();
            this.checkBoxGEQ = new System.Windows.Forms.CheckBox();
            this.checkBoxEQ = new System.Windows.Forms.CheckBox();
            this.checkBoxPol = new System.Windows.Forms.CheckBox();
            this.checkBoxGain = new System.Windows.Forms.CheckBox();
            this.checkBoxMute = new System.Windows.Forms.CheckBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.comboBoxIO = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxCh8 = new System.Windows.Forms.ComboBox();
            this.comboBoxDev8 = new System.Windows.Forms.ComboBox();
            this.comboBoxCh7 = new System.Windows.Forms.ComboBox();
            this.comboBoxDev7 = new System.Windows.Forms.ComboBox();
            this.comboBoxCh6 = new System.Windows.Forms.ComboBox();
            this.comboBoxDev6 = new System.Windows.Forms.ComboBox();
            this.comboBoxCh5 = new System.Windows.Forms.ComboBox();
            this.comboBoxDev5 = new System.Windows.Forms.ComboBox();
            this.comboBoxCh4 = new System.Windows.Forms.ComboBox();
            this.comboBoxDev4 = new System.Windows.Forms.ComboBox();
            this.comboBoxCh3 = new System.Windows.Forms.ComboBox();
            this.comboBoxDev3 = new System.Windows.Forms.ComboBox();
            this.comboBoxCh2 = new System.Windows.Forms.ComboBox();
            this.comboBoxDev2 = new System.Windows.Forms.ComboBox();
            this.comboBoxCh1 = new System.Windows.Forms.ComboBox();
            this.comboBoxDev1 = new System.Windows.Forms.ComboBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxLink.SuspendLayout();
            this.groupBoxDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxLink
            // 
            this.groupBoxLink.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxLink.Controls.Add(this.label1);
            this.groupBoxLink.Controls.Add(this.comboBoxLink);
            this.groupBoxLink.Controls.Add(this.checkBoxEnable);
            this.groupBoxLink.Location = new System.Drawing.Point(12, 12);
            this.groupBoxLink.Name = "groupBoxLink";
            this.groupBoxLink.Size = new System.Drawing.Size(596, 56);
            this.groupBoxLink.TabIndex = 0;
            this.groupBoxLink.TabStop = false;
            this.groupBoxLink.Text = "Link Selection";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(47, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Link No.";
            // 
            // comboBoxLink
            // 
            this.comboBoxLink.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLink.FormattingEnabled = true;
            this.comboBoxLink.Location = new System.Drawing.Point(92, 24);
            this.comboBoxLink.Name = "comboBoxLink";
            this.comboBoxLink.Size = new System.Drawing.Size(121, 21);
            this.comboBoxLink.TabIndex = 0;
            this.comboBoxLink.SelectedIndexChanged += new System.EventHandler(this.OnLinkChanged);
            // 
            // checkBoxEnable
            // 
            this.checkBoxEnable.AutoSize = true;
            this.checkBoxEnable.Location = new System.Drawing.Point(344, 28);
            this.checkBoxEnable.Name = "checkBoxEnable";
            this.checkBoxEnable.Size = new System.Drawing.Size(59, 17);
            this.checkBoxEnable.TabIndex = 2;
            this.checkBoxEnable.Text = "Enable";
            this.checkBoxEnable.UseVisualStyleBackColor = true;
            // 
            // groupBoxDetails
            // 
            this.groupBoxDetails.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxDetails.Controls.Add(this.checkBoxLinkDevices);
            this.groupBoxDetails.Controls.Add(this.checkBoxAll);
            this.groupBoxDetails.Controls.Add(this.checkBoxMix);
            this.groupBoxDetails.Controls.Add(this.checkBoxDelay);
            this.groupBoxDetails.Controls.Add(this.checkBoxLimit);
            this.groupBoxDetails.Controls.Add(this.checkBoxComp);
            this.groupBoxDetails.Controls.Add(this.checkBoxXOver);
            this.groupBoxDetails.Controls.Add(this.checkBoxGEQ);
            this.groupBoxDetails.Controls.Add(this.checkBoxEQ);
            this.groupBoxDetails.Controls.Add(this.checkBoxPol);
            this.groupBoxDetails.Controls.Add(this.checkBoxGain);
            this.groupBoxDetails.Controls.Add(this.checkBoxMute);
            this.groupBoxDetails.Controls.Add(this.label14);
            this.groupBoxDetails.Controls.Add(this.label3);
            this.groupBoxDetails.Controls.Add(this.label13);
            this.groupBoxDetails.Controls.Add(this.textBoxName);
            this.groupBoxDetails.Controls.Add(this.label2);
            this.groupBoxDetails.Controls.Add(this.label12);
            this.groupBoxDetails.Controls.Add(this.comboBoxIO);
            this.groupBoxDetails.Controls.Add(this.label11);
            this.groupBoxDetails.Controls.Add(this.label10);
            this.groupBoxDetails.Controls.Add(this.label9);
            this.groupBoxDetails.Controls.Add(this.label8);
            this.groupBoxDetails.Controls.Add(this.label7);
            this.groupBoxDetails.Controls.Add(this.label6);
            this.groupBoxDetails.Controls.Add(this.label5);
            this.groupBoxDetails.Controls.Add(this.label4);
            this.groupBoxDetails.Controls.Add(this.comboBoxCh8);
            this.groupBoxDetails.Controls.Add(this.comboBoxDev8);
            this.groupBoxDetails.Controls.Add(this.comboBoxCh7);
            this.groupBoxDetails.Controls.Add(this.comboBoxDev7);
            this.groupBoxDetails.Controls.Add(this.comboBoxCh6);
            this.groupBoxDetails.Controls.Add(this.comboBoxDev6);
            this.groupBoxDetails.Controls.Add(this.comboBoxCh5);
            this.groupBoxDetails.Controls.Add(this.comboBoxDev5);
            this.groupBoxDetails.Controls.Add(this.comboBoxCh4);
            this.groupBoxDetails.Controls.Add(this.comboBoxDev4);
            this.groupBoxDetails.Controls.Add(this.comboBoxCh3);
            this.groupBoxDetails.Controls.Add(this.comboBoxDev3);
            this.groupBoxDetails.Controls.Add(this.comboBoxCh2);
            this.groupBoxDetails.Controls.Add(this.comboBoxDev2);
            this.groupBoxDetails.Controls.Add(this.comboBoxCh1);
            this.groupBoxDetails.Controls.Add(this.comboBoxDev1);
            this.groupBoxDetails.Location = new System.Drawing.Point(12, 72);
            this.groupBoxDetails.Name = "groupBoxDetails";
            this.groupBoxDetails.Size = new System.Drawing.Size(596, 328);
            this.groupBoxDetails.TabIndex = 1;
            this.groupBoxDetails.TabStop = false;
            this.groupBoxDetails.Text = "Details";
            // 
            // checkBoxLinkDevices
            // 
            this.checkBoxLinkDevices.AutoSize = true;
            this.checkBoxLinkDevices.Location = new System.Drawing.Point(344, 32);
            this.checkBoxLinkDevices.Name = "checkBoxLinkDevices";
            this.checkBoxLinkDevices.Size = new System.Drawing.Size(88, 17);
            this.checkBoxLinkDevices.TabIndex = 41;
            this.checkBoxLinkDevices.Text = "Link Devices";
            this.checkBoxLinkDevices.UseVisualStyleBackColor = true;
            this.checkBoxLinkDevices.CheckedChanged += new System.EventHandler(this.OnLinkDevices);
            // 
            // checkBoxAll
            // 
            this.checkBoxAll.AutoSize = true;
            this.checkBoxAll.Location = new System.Drawing.Point(92, 300);
            this.checkBoxAll.Name = "checkBoxAll";
            this.checkBoxAll.Size = new System.Drawing.Size(70, 17);
            this.checkBoxAll.TabIndex = 40;
            this.checkBoxAll.Text = "Select All";
            this.checkBoxAll.UseVisualStyleBackColor = true;
            this.checkBoxAll.CheckedChanged += new System.EventHandler(this.OnCheckBoxSelectAll);
            // 
            // checkBoxMix
            // 
            this.checkBoxMix.AutoSize = true;
            this.checkBoxMix.Location = new System.Drawing.Point(92, 268);
            this.checkBoxMix.Name = "checkBoxMix";
            this.checkBoxMix.Size = new System.Drawing.Size(51, 17);
            this.checkBoxMix.TabIndex = 39;
            this.checkBoxMix.Text = "Mixer";
            this.checkBoxMix.UseVisualStyleBackColor = true;
            // 
            // checkBoxDelay
            // 
            this.checkBoxDelay.AutoSize = true;
            this.checkBoxDelay.Location = new System.Drawing.Point(92, 148);
            this.checkBoxDelay.Name = "checkBoxDelay";
            this.checkBoxDelay.Size = new System.Drawing.Size(53, 17);
            this.checkBoxDelay.TabIndex = 38;
            this.checkBoxDelay.Text = "Delay";
            this.checkBoxDelay.UseVisualStyleBackColor = true;
            // 
            // checkBoxLimit
            // 
            this.checkBoxLimit.AutoSize = true;
            this.checkBoxLimit.Location = new System.Drawing.Point(92, 248);
            this.checkBoxLimit.Name = "checkBoxLimit";
            this.checkBoxLimit.Size = new System.Drawing.Size(56, 17);
            this.checkBoxLimit.TabIndex = 37;
            this.checkBoxLimit.Text = "Limiter";
            this.checkBoxLimit.UseVisualStyleBackColor = true;
            // 
            // checkBoxComp
            // 
            this.checkBoxComp.AutoSize = true;
            this.checkBoxComp.Location = new System.Drawing.Point(92, 228);
            this.checkBoxComp.Name = "checkBoxComp";
            this.checkBoxComp.Size = new System.Drawing.Size(81, 17);
            this.checkBoxComp.TabIndex = 36;
            this.checkBoxComp.Text = "Compressor";
            this.checkBoxComp.UseVisualStyleBackColor = true;
            // 
            // checkBoxXOver
            // 
            this.checkBoxXOver.AutoSize = true;
            this.checkBoxXOver.Location = new System.Drawing.Point(92, 208);
            this.checkBoxXOver.Name = "checkBoxXOver";
            this.checkBoxXOver.Size = new System.Drawing.Size(73, 17);
            this.checkBoxXOver.TabIndex = 35;
            this.checkBoxXOver.Text = "Crossover";
            this.checkBoxXOver.UseVisualStyleBackColor = true;
            // 
            // checkBoxGEQ
            // 
            this.checkBoxGEQ.AutoSize = true;
            this.checkBoxGEQ.Location = new System.Drawing.Point(92, 188);
            this.checkBoxGEQ.Name = "checkBoxGEQ";
            this.checkBoxGEQ.Size = new System.Drawing.Size(49, 17);
            this.checkBoxGEQ.TabIndex = 34;
            this.checkBoxGEQ.Text = "GEQ";
            this.checkBoxGEQ.UseVisualStyleBackColor = true;
            // 
            // checkBoxEQ
            // 
            this.checkBoxEQ.AutoSize = true;
            this.checkBoxEQ.Location = new System.Drawing.Point(92, 168);
            this.checkBoxEQ.Name = "checkBoxEQ";
            this.checkBoxEQ.Size = new System.Drawing.Size(41, 17);
            this.checkBoxEQ.TabIndex = 33;
            this.checkBoxEQ.Text = "EQ";
            this.checkBoxEQ.UseVisualStyleBackColor = true;
            // 
            // checkBoxPol
            // 
            this.checkBoxPol.AutoSize = true;
            this.checkBoxPol.Location = new System.Drawing.Point(92, 108);
            this.checkBoxPol.Name = "checkBoxPol";
            this.checkBoxPol.Size = new System.Drawing.Size(60, 17);
            this.checkBoxPol.TabIndex = 32;
            this.checkBoxPol.Text = "Polarity";
            this.checkBoxPol.UseVisualStyleBackColor = true;
            // 
            // checkBoxGain
            // 
            this.checkBoxGain.AutoSize = true;
            this.checkBoxGain.Location = new System.Drawing.Point(92, 128);
            this.checkBoxGain.Name = "checkBoxGain";
            this.checkBoxGain.Size = new System.Drawing.Size(48, 17);
            this.checkBoxGain.TabIndex = 31;
            this.checkBoxGain.Text = "Gain";
            this.checkBoxGain.UseVisualStyleBackColor = true;
            // 
            // checkBoxMute
            // 
            this.checkBoxMute.AutoSize = true;
            this.checkBoxMute.Location = new System.Drawing.Point(92, 88);
            this.checkBoxMute.Name = "checkBoxMute";
            this.checkBoxMute.Size = new System.Drawing.Size(50, 17);
            this.checkBoxMute.TabIndex = 30;
            this.checkBoxMute.Text = "Mute";
            this.checkBoxMute.UseVisualStyleBackColor = true;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(20, 90);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(53, 13);
            this.label14.TabIndex = 28;
            this.label14.Text = "Module(s)";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(20, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(58, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Link Name";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(496, 59);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(46, 13);
            this.label13.TabIndex = 26;
            this.label13.Text = "Channel";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(92, 28);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(121, 20);
            this.textBoxName.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(17, 59);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Input/Output";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(368, 59);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(41, 13);
            this.label12.TabIndex = 25;
            this.label12.Text = "Device";
            // 
            // comboBoxIO
            // 
            this.comboBoxIO.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxIO.FormattingEnabled = true;
            this.comboBoxIO.Location = new System.Drawing.Point(92, 56);
            this.comboBoxIO.Name = "comboBoxIO";
            this.comboBoxIO.Size = new System.Drawing.Size(121, 21);
            this.comboBoxIO.TabIndex = 2;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(261, 271);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(45, 13);
            this.label11.TabIndex = 24;
            this.label11.Text = "Group 8";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(261, 244);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(45, 13);
            this.label10.TabIndex = 23;
            this.label10.Text = "Group 7";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(261, 217);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(45, 13);
            this.label9.TabIndex = 22;
            this.label9.Text = "Group 6";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(261, 190);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(45, 13);
            this.label8.TabIndex = 21;
            this.label8.Text = "Group 5";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(261, 163);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(45, 13);
            this.label7.TabIndex = 20;
            this.label7.Text = "Group 4";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(261, 136);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(45, 13);
            this.label6.TabIndex = 19;
            this.label6.Text = "Group 3";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(261, 109);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(45, 13);
            this.label5.TabIndex = 18;
            this.label5.Text = "Group 2";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(261, 82);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(45, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Group 1";
            // 
            // comboBoxCh8
            // 
            this.comboBoxCh8.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCh8.FormattingEnabled = true;
            this.comboBoxCh8.Location = new System.Drawing.Point(463, 268);
            this.comboBoxCh8.Name = "comboBoxCh8";
            this.comboBoxCh8.Size = new System.Drawing.Size(121, 21);
            this.comboBoxCh8.TabIndex = 17;
            // 
            // comboBoxDev8
            // 
            this.comboBoxDev8.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDev8.FormattingEnabled = true;
            this.comboBoxDev8.Location = new System.Drawing.Point(336, 268);
            this.comboBoxDev8.Name = "comboBoxDev8";
            this.comboBoxDev8.Size = new System.Drawing.Size(121, 21);
            this.comboBoxDev8.TabIndex = 16;
            // 
            // comboBoxCh7
            // 
            this.comboBoxCh7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCh7.FormattingEnabled = true;
            this.comboBoxCh7.Location = new System.Drawing.Point(463, 241);
            this.comboBoxCh7.Name = "comboBoxCh7";
            this.comboBoxCh7.Size = new System.Drawing.Size(121, 21);
            this.comboBoxCh7.TabIndex = 15;
            // 
            // comboBoxDev7
            // 
            this.comboBoxDev7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDev7.FormattingEnabled = true;
            this.comboBoxDev7.Location = new System.Drawing.Point(336, 241);
            this.comboBoxDev7.Name = "comboBoxDev7";
            this.comboBoxDev7.Size = new System.Drawing.Size(121, 21);
            this.comboBoxDev7.TabIndex = 14;
            // 
            // comboBoxCh6
            // 
            this.comboBoxCh6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCh6.FormattingEnabled = true;
            this.comboBoxCh6.Location = new System.Drawing.Point(463, 214);
            this.comboBoxCh6.Name = "comboBoxCh6";
            this.comboBoxCh6.Size = new System.Drawing.Size(121, 21);
            this.comboBoxCh6.TabIndex = 13;
            // 
            // comboBoxDev6
            // 
            this.comboBoxDev6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDev6.FormattingEnabled = true;
            this.comboBoxDev6.Location = new System.Drawing.Point(336, 214);
            this.comboBoxDev6.Name = "comboBoxDev6";
            this.comboBoxDev6.Size = new System.Drawing.Size(121, 21);
            this.comboBoxDev6.TabIndex = 12;
            // 
            // comboBoxCh5
            // 
            this.comboBoxCh5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCh5.FormattingEnabled = true;
            this.comboBoxCh5.Location = new System.Drawing.Point(463, 187);
            this.comboBoxCh5.Name = "comboBoxCh5";
            this.comboBoxCh5.Size = new System.Drawing.Size(121, 21);
            this.comboBoxCh5.TabIndex = 11;
            // 
            // comboBoxDev5
            // 
            this.comboBoxDev5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDev5.FormattingEnabled = true;
            this.comboBoxDev5.Location = new System.Drawing.Point(336, 187);
            this.comboBoxDev5.Name = "comboBoxDev5";
            this.comboBoxDev5.Size = new System.Drawing.Size(121, 21);
            this.comboBoxDev5.TabIndex = 10;
            // 
            // comboBoxCh4
            // 
            this.comboBoxCh4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCh4.FormattingEnabled = true;
            this.comboBoxCh4.Location = new System.Drawing.Point(463, 160);
            this.comboBoxCh4.Name = "comboBoxCh4";
            this.comboBoxCh4.Size = new System.Drawing.Size(121, 21);
            this.comboBoxCh4.TabIndex = 9;
            // 
            // comboBoxDev4
            // 
            this.comboBoxDev4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDev4.FormattingEnabled = true;
            this.comboBoxDev4.Location = new System.Drawing.Point(336, 160);
            this.comboBoxDev4.Name = "comboBoxDev4";
            this.comboBoxDev4.Size = new System.Drawing.Size(121, 21);
            this.comboBoxDev4.TabIndex = 8;
            // 
            // comboBoxCh3
            // 
            this.comboBoxCh3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCh3.FormattingEnabled = true;
            this.comboBoxCh3.Location = new System.Drawing.Point(463, 133);
            this.comboBoxCh3.Name = "comboBoxCh3";
            this.comboBoxCh3.Size = new System.Drawing.Size(121, 21);
            this.comboBoxCh3.TabIndex = 7;
            // 
            // comboBoxDev3
            // 
            this.comboBoxDev3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDev3.FormattingEnabled = true;
            this.comboBoxDev3.Location = new System.Drawing.Point(336, 133);
            this.comboBoxDev3.Name = "comboBoxDev3";
            this.comboBoxDev3.Size = new System.Drawing.Size(121, 21);
            this.comboBoxDev3.TabIndex = 6;
            // 
            // comboBoxCh2
            // 
            this.comboBoxCh2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCh2.FormattingEnabled = true;
            this.comboBoxCh2.Location = new System.Drawing.Point(463, 106);
            this.comboBoxCh2.Name = "comboBoxCh2";
            this.comboBoxCh2.Size = new System.Drawing.Size(121, 21);
            this.comboBoxCh2.TabIndex = 5;
            // 
            // comboBoxDev2
            // 
            this.comboBoxDev2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDev2.FormattingEnabled = true;
            this.comboBoxDev2.Location = new System.Drawing.Point(336, 106);
            this.comboBoxDev2.Name = "comboBoxDev2";
            this.comboBoxDev2.Size = new System.Drawing.Size(121, 21);
            this.comboBoxDev2.TabIndex = 4;
            // 
            // comboBoxCh1
            // 
            this.comboBoxCh1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCh1.FormattingEnabled = true;
            this.comboBoxCh1.Location = new System.Drawing.Point(463, 79);
            this.comboBoxCh1.Name = "comboBoxCh1";
            this.comboBoxCh1.Size = new System.Drawing.Size(121, 21);
            this.comboBoxCh1.TabIndex = 3;
            // 
            // comboBoxDev1
            // 
            this.comboBoxDev1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDev1.FormattingEnabled = true;
            this.comboBoxDev1.Location = new System.Drawing.Point(336, 79);
            this.comboBoxDev1.Name = "comboBoxDev1";
            this.comboBoxDev1.Size = new System.Drawing.Size(121, 21);
            this.comboBoxDev1.TabIndex = 2;
            // 
            // buttonOK
            // 
            this.buttonOK.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOK.Location = new System.Drawing.Point(200, 416);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(100, 30);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.OnOK);
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = System.Drawing.SystemColors.Control;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(316, 416);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(100, 30);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // DlgSetupLink
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(616, 457);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxDetails);
            this.Controls.Add(this.groupBoxLink);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgSetupLink";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Link Setup";
            this.Load += new System.EventHandler(this.OnLoad);
            this.groupBoxLink.ResumeLayout(false);
            this.groupBoxLink.PerformLayout();
            this.groupBoxDetails.ResumeLayout(false);
            this.groupBoxDetails.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
} // end of Namespace
