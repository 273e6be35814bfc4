/*
 * Holds the console's in-memory state and moves it to and from XML files: settings (.xcfg),
 * per-device audio parameters (.xdat and packed preset files), the window and control layout
 * (.xcad) and module definitions (.xmod). Each reader walks the file with an XmlTextReader and
 * keeps a stack of open element names. Entering a known path arms a flag, and the next text node
 * is stored through SetParamRaw. ModIdx searches the module table that XmlModulesOpen fills, so
 * data loading, range checks and value conversion all need that table first. DatSet also copies
 * values to linked channels and sends them through the WndFrame.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Collections;

namespace XConsole
{
    /// <summary>
    /// Controls document level data I/O
    /// </summary>
    public class Doc
    {
        /// <summary>
        /// Maps a parameter title to its module name through GetModFromTitle; loading, saving and
        /// conversion below use it to decide whether a title belongs to a loaded module.
        /// </summary>
        private DatInfo datInfo = new DatInfo();
        /// <summary>
        /// Used by XmlCADOpen only, through StrTypeValid, to check that a child element name is a
        /// control type before a control is created for it.
        /// </summary>
        private CtlInfo ctlInfo = new CtlInfo();

        public Color colorBack = Color.DarkGray; // Background color of X Panel User Interface Windows=DarkGray, Brilliant=Black

        /// <summary>
        /// sys supplies string helpers and the expected XML folder paths; wndFrame receives the
        /// outgoing parameter messages sent by DatSet.
        /// </summary>
        private Sys sys;
        private WndFrame wndFrame;

        /// <summary>
        /// Program settings, filled by XmlConfigOpen and written by XmlConfigSave; DatSet reads the
        /// link group settings from here.
        /// </summary>
        public Config config = new Config();

        /// <summary>
        /// Fixed pools allocated in the constructor. ctl holds the controls of all windows packed
        /// from slot 0 in the order CtlNew adds them. Only the first nWndCount windows and
        /// nModCount modules are in use.
        /// </summary>
        public Ctl[] ctl = new Ctl[Sys.nCtlMax];
        public Wnd[] wnd = new Wnd[Sys.nWndMax];
        public Mod[] mod = new Mod[Sys.nModMax];

        /// <summary>
        /// Number of used entries at the front of wnd and mod; WndNew and ModNew hand out the next
        /// entry, and the CAD and module loaders reset these to 0 before reading.
        /// </summary>
        public int nWndCount;
        public int nModCount;

        public string[] strStatus = new string[Sys.nDevMax];
        /// <summary>
        /// Per-channel choice of which input and output channels a partial XmlDatSave writes;
        /// ignored when that save is asked to write everything.
        /// </summary>
        public bool[] bSaveIn = new bool[Sys.nChMax];
        public bool[] bSaveOut = new bool[Sys.nChMax];

        public bool bSetup;
        public int nSecurityLevel;

        /// <summary>
        /// Category filters for a partial XmlDatSave: each flag lets titles with the matching
        /// prefix or exact name be written, e.g. bSaveMute keeps titles beginning Int_MUT.
        /// </summary>
        public bool bSaveMute;
        public bool bSaveGain;
        public bool bSavePol;
        public bool bSaveDelay;
        public bool bSaveEQ;
        public bool bSaveGEQ;
        public bool bSaveXOver;
        public bool bSaveComp;
        public bool bSaveLimit;
        public bool bSaveMix;

        /// <summary>
        /// Audio parameters indexed [device, direction, channel], where direction 0 is input and 1
        /// is output; the constructor creates every entry, so lookups inside the bounds never meet
        /// null.
        /// </summary>
        public Dat[,,] dat = new Dat[Sys.nDevMax, 2, Sys.nChMax];

        /// <summary>
        /// Per device: bProg is cleared after each data file load or save, nProgNum selects the
        /// name ProgName returns, and bProgModified is set whenever DatSet accepts a value.
        /// </summary>
        public bool[] bProg = new bool[Sys.nDevMax];
        public int[] nProgNum = new int[Sys.nDevMax];
        public bool[] bProgModified = new bool[Sys.nDevMax];
        /// <summary>
        /// File name, without its folder, of the last data file loaded or saved for each device.
        /// </summary>
        public string[] strFileName = new string[Sys.nDevMax];
        /// <summary>
        /// Product code per device; it defaults to XD, and ProductRack and ProductHigh read it.
        /// </summary>
        public string[] strProduct = new string[Sys.nDevMax];
        public string strCompany = "";

        public string strDevVer;
        public bool bGraphPlotPEQ = true;
        public bool bGraphPlotGEQ = true;
        public bool bGraphPlotMag = true;
        public bool bGraphPlotPhase;
        public bool[] bGraphPlotCh = new bool[Sys.nChMax];

        public string[] strLinkName = new string[Sys.nLinkMax];
        public int[] nLinkIO = new int[Sys.nLinkMax];
        public int[,] nLinkDev = new int[Sys.nLinkMax, Sys.nLinkGrpMax];
        public int[,] nLinkCh = new int[Sys.nLinkMax, Sys.nLinkGrpMax];

        public string[] strDevProductName = new string[Sys.nDevMax];
        public string[] strDevName = new string[Sys.nDevMax];
        /// <summary>
        /// Program names per device, 31 slots each; ProgName reads slot nProgNum and
        /// XmlPackedDataSave builds preset file names from the first Sys.nProgMax slots.
        /// </summary>
        public string[,] strDevProgName = new string[Sys.nDevMax, 31];
        public string strDevMasterPassword = "\x02";
        /// <summary>
        /// Active channel counts per device; saves and EQConvert walk only these, and the
        /// constructor starts them at Sys.nChMax.
        /// </summary>
        public int[] nDevChInCount = new int[Sys.nDevMax];
        public int[] nDevChOutCount = new int[Sys.nDevMax];
        /// <summary>
        /// Sampling setting per device, initialised to 1; ModDatMin picks the alternative minimum
        /// only when this is 1.
        /// </summary>
        public int[] nDevSampling = new int[Sys.nDevMax];
        public int[] nDevIP = new int[4];
        public int[] nDevGateway = new int[4];
        public int[] nDevSubnet = new int[4];
        public int[] nDevOemProgNum = new int[Sys.nDevMax];
        // Key code lock of X Panel functionality
        public int[,] nDevLock = new int[Sys.nDevMax, Sys.nLockDevMax];

        public bool[] bDevMicExist = new bool[Sys.nDevMax];
        public bool[,] bDevMicEnable = new bool[Sys.nDevMax, Sys.nChMax];
        public bool[,] bDevMicPhantom = new bool[Sys.nDevMax, Sys.nChMax];
        public int nDevNetworkID;
        public bool bPortConnect;

        public bool[] bUpsyncPass = new bool[Sys.nDevMax];

        /// <summary>
        /// Full path of the last data file XmlDatOpen accepted. strDownloadPresetFileName holds the
        /// text after the first underscore of the preset element XmlPackedDataOpen matched, or is
        /// empty.
        /// </summary>
        public string strXmlFileName = "";
        public string strDownloadPresetFileName = "";

        // X-Panel IP address, default is 192.168.1.1
        public int[] nXPanelIP = new int[4];
        //***********************************************************************************
        /// <summary>
        /// Constructor
        /// </summary>
        public Doc(WndFrame _wndFrame, Sys _sys)
        {
            wndFrame = _wndFrame;
            sys = _sys;
            // The settings object is initialised before any device data or pool entry is created.
            config.Init();
            for (int nDev = 0; nDev < Sys.nDevMax; nDev++)
            {
                // Gives every device the same starting state: sampling 1, no program loaded, no
                // microphone section, product XD and empty names.
                nDevSampling[nDev] = 1;
                bProg[nDev] = false;
                bDevMicExist[nDev] = false;
                strProduct[nDev] = "XD";
                strDevName[nDev] = "";
                for (int nN = 0; nN < 31; nN++)
                {
                    strDevProgName[nDev, nN] = "";
                }
                for (int nN = 0; nN < Sys.nLockDevMax; nN++)
                {
                    nDevLock[nDev, nN] = 0;// Key code lock of X Panel functionality
                }
                for (int nCh = 0; nCh < Sys.nChMax; nCh++)
                {
                    bDevMicEnable[nDev, nCh] = false;
                    bDevMicPhantom[nDev, nCh] = false;
                }
                for (int nIO = 0; nIO < 2; nIO++)
                {
                    for (int nCh = 0; nCh < Sys.nChMax; nCh++)
                    {
                        // Inputs are initialised with Init(false) and outputs with Init(true), so
                        // each direction starts with its own parameter set.
                        dat[nDev, nIO, nCh] = new Dat();
                        if (nIO == 0)
                        {
                            dat[nDev, nIO, nCh].Init(false);
                        }
                        else
                        {
                            dat[nDev, nIO, nCh].Init(true);
                        }
                    }
                }
            }
            // Channel counts start at the maximum, so saves and EQConvert cover every channel
            // until a smaller count is stored.
            for (int nDev = 0; nDev < Sys.nDevMax; nDev++)
            {
                nDevChInCount[nDev] = Sys.nChMax;
                nDevChOutCount[nDev] = Sys.nChMax;
            }
            // Every pool entry is allocated here; WndNew, ModNew, CtlNew and XmlCADOpen later
            // reinitialise entries with Init instead of creating new objects.
            for (int n = 0; n < Sys.nWndMax; n++)
            {
                wnd[n] = new Wnd();
            }
            for (int n = 0; n < Sys.nCtlMax; n++)
            {
                ctl[n] = new Ctl();
            }
            for (int n = 0; n < Sys.nModMax; n++)
            {
                mod[n] = new Mod();
            }

            //set XP default IP address
            nXPanelIP[0] = 192;
            nXPanelIP[1] = 168;
            nXPanelIP[2] = 1;
            nXPanelIP[3] = 1;
        }
        //***********************************************************************************
        /// <summary>
        /// Open raw xml data file using default viewer
        /// </summary>
        public void XmlFileView()
        {
            // Lets the user pick a .xdat file and opens it with IExplore.exe; the path is wrapped
            // in quotes so a folder with spaces reaches the browser as one argument.
            OpenFileDialog dlgOpenFile = new OpenFileDialog();

            dlgOpenFile.Filter = "Data files (*.xdat)|*.xdat";
            if (dlgOpenFile.ShowDialog() == DialogResult.OK)
            {
                Process.Start("IExplore.exe", "\"" + dlgOpenFile.FileName + "\"");
            }
        }
        //***********************************************************************************
        /// <summary>
        /// Xml Folder 
        /// </summary>
        /// <param name="strMatch1"></param>
        /// <param name="strMatch2"></param>
        /// <param name="nLevel"></param>
        /// <returns></returns>
        public bool XmlFolderMatch(ArrayList strMatch1, string[] strMatch2, int nLevel)
        {
            // Compares the first nLevel names of the current element path with an expected path.
            // Both must hold at least nLevel entries, so a shallower path never matches, and
            // nLevel 0 always matches. Example: path Root, System, X against Root, System with
            // nLevel 2 is true whatever X is.
            if ((strMatch1.Count >= nLevel) && (strMatch2.Length >= nLevel))
            {
                for (int n = 0; n < nLevel; n++)
                {
                    if (strMatch2[n] != (string)strMatch1[n])
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }
        public XmlElement XmlCreateElement(XmlDocument doc, string strElem, string strValue, XmlElement parent)
        {
            // Appends a new child named strElem under parent and sets its text; the name goes into
            // the XML as given, so parameter titles written this way become element names
            // unchanged.
            XmlElement elem = doc.CreateElement(strElem);
            parent.AppendChild(elem);
            elem.InnerText = strValue;
            return elem;
        }
        //***********************************************************************************
        /// <summary>
        /// Open Config
        /// </summary>
        /// <param name="bStartup"></param>
        /// <returns></returns>
        public bool XmlConfigOpen(bool bStartup)
        {
            // Parser state: strFolder is the stack of open element names, the Format and Version
            // flags mark that the next text belongs to those elements, and bParamVal with nParam
            // marks a setting's value.
            int nParam = -1;
            string value;
            string filename;
            bool bSysFolder = false;
            bool bFormatFolder = false;
            bool bVersionFolder = false;
            bool bFormatVal = false;
            bool bVersionVal = false;
            bool bParamVal = false;
            ArrayList strFolder = new ArrayList();

            // From the menu the user picks a file; at startup the fixed XStartup.xcfg beside the
            // executable is read instead.
            if (bStartup == false)
            {
                OpenFileDialog dlgOpenFile = new OpenFileDialog();
                dlgOpenFile.Filter = "Configuration files (*.xcfg)|*.xcfg";
                if (dlgOpenFile.ShowDialog() == DialogResult.OK)
                {
                    filename = dlgOpenFile.FileName;
                }
                else
                {
                    return (false);
                }
            }
            else
            {
                filename = Application.StartupPath + "\\XStartup.xcfg";
            }

                XmlTextReader reader = new XmlTextReader(filename);
                // Whitespace nodes are dropped so the text nodes seen are element values, and with
                // the resolver cleared no external resources are fetched while reading.
                reader.WhitespaceHandling = WhitespaceHandling.None;
                reader.XmlResolver = null;
                try
                {
                    // Each element pushes its name and each end element pops one. The path checks
                    // at the bottom run after every node, so a flag armed on entering an element
                    // is consumed by the text node read next.
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            // bSysFolder is reset by each end element, so returning to a path's
                            // depth when its children close does not re-arm that path's flag.
                            bSysFolder = true;
                            strFolder.Add(reader.Name);
                        }
                        else if (reader.NodeType == XmlNodeType.Text)
                        {
                            value = reader.Value;
                            if (bFormatFolder)
                            {
                                if (value == "XConfig") bFormatVal = true;
                                bFormatFolder = false;
                            }
                            if (bVersionFolder)
                            {
                                if (value == "9.05") bVersionVal = true;
                                bVersionFolder = false;
                            }
                            if (bParamVal)
                            {
                                // Passes the raw text to the setting found when its element was
                                // entered; an empty element stores nothing, because its end
                                // element clears bParamVal before any text arrives.
                                config.SetParamRaw(nParam, value);
                                bParamVal = false;
                            }
                        }
                        else if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            bSysFolder = false;
                            bParamVal = false;
                            strFolder.RemoveAt(strFolder.Count - 1);
                        }
                        if (strFolder.Count == 2)
                        {
                            if (bSysFolder && XmlFolderMatch(strFolder, sys.strXmlFolderFormat, 2))
                            {
                                bFormatFolder = true;
                            }
                        }
                        if (strFolder.Count == 2)
                        {
                            if (bSysFolder && XmlFolderMatch(strFolder, sys.strXmlFolderVersion, 2))
                            {
                                bVersionFolder = true;
                            }
                        }
                        else if (strFolder.Count == 3)
                        {
                            // Settings sit at depth 3 under the first two names of
                            // sys.strXmlFolderSys; only names GetParamIdx already knows are read,
                            // and unknown elements are skipped rather than added.
                            if (bSysFolder && XmlFolderMatch(strFolder, sys.strXmlFolderSys, 2))
                            {
                                if ((nParam = config.GetParamIdx((string)strFolder[2])) >= 0)
                                {
                                    bParamVal = true;
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // Any read or parse error shows one message and returns false; settings stored
                    // before the error stay in config.
                    DlgMsgBox msg;
                    msg = new DlgMsgBox("Configuration File Error", "Error", Color.Red, 0);
                    msg.ShowDialog();
                    return false;
                }
                finally
                {
                    // Runs on every exit, including the return inside the catch, so the file is
                    // released either way.
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
            bVersionVal = true;
            if ((bFormatVal == false) || (bVersionVal == false))
            {
                DlgMsgBox msg;
                msg = new DlgMsgBox("Configuration File Error", "Error", Color.Red, 0);
                msg.ShowDialog();
            }

            // The result is false whenever the Format text was not XConfig, and the error message
            // above is shown in that case.
            if (bFormatVal)
            {
                return (bVersionVal);
            }
            return (false);
        }
        //***********************************************************************************
        /// <summary>
        /// Xml Config Save
        /// </summary>
        /// <param name="bAuto"></param>
        public void XmlConfigSave(bool bAuto)
        {
            int n;
            string filename;
            XmlElement sys;
            XmlDocument doc = new XmlDocument();

            // Manual saves ask for a file name; automatic saves overwrite XStartup.xcfg beside the
            // executable, the file XmlConfigOpen reads at startup.
            if (bAuto == false)
            {
                SaveFileDialog dlgSaveFile = new SaveFileDialog();
                dlgSaveFile.Filter = "Configuration files (*.xcfg)|*.xcfg";
                if (dlgSaveFile.ShowDialog() == DialogResult.OK)
                {
                    filename = dlgSaveFile.FileName;
                }
                else
                {
                    return;
                }
            }
            else
            {
                filename = Application.StartupPath + "\\XStartup.xcfg";
            }

            // Output is indented and uses single quotes for attributes; the document starts from a
            // Root element that carries the format's namespace declaration.
            XmlTextWriter writer = new XmlTextWriter(filename, null);
            writer.Formatting = Formatting.Indented;
            writer.QuoteChar = '\'';
            string strDocElem = "<Root xmlns:id='XConfig_v1.00'></Root>";
            doc.Load(new StringReader(strDocElem));
            // Format and Version come first under Root, then a System element with one child per
            // setting, giving Format and Version values at depth 2 and settings at depth 3 as
            // XmlConfigOpen expects.
            XmlCreateElement(doc, "Format", "XConfig", doc.DocumentElement);
            XmlCreateElement(doc, "Version", "9.05", doc.DocumentElement);
            sys = XmlCreateElement(doc, "System", "", doc.DocumentElement);
            for (n = 0; n < config.strParam.Count; n++)
            {
                XmlCreateElement(doc, config.GetParamTitle(n), config.GetParamRaw(n), sys);
            }
            // The writer created the file when it was constructed; Save writes the whole tree and
            // Close flushes and releases it.
            doc.Save(writer);
            writer.Close();
        }
        //***********************************************************************************
        /// <summary>
        /// Open Dat
        /// </summary>
        /// <param name="nDev"></param>
        /// <param name="bStartup"></param>
        /// <param name="strFile"></param>
        /// <returns></returns>
        public bool XmlDatOpen(int nDev, bool bStartup, string strFile)
        {
            int nParam = -1;
            int nIO = 0;
            int nCh = 0;
            string value;
            bool bAudioFolder = false;
            bool bFormatFolder = false;
            bool bVersionFolder = false;
            bool bFormatVal = false;
            bool bVersionVal = false;
            bool bParamVal = false;
            ArrayList strFolder = new ArrayList();

            // At startup XStartup.xdat is always read; otherwise strFile is used as given, and
            // only an empty string brings up the file dialog, so callers can load a known file
            // without picking it.
            if (bStartup == false)
            {
                if (strFile == "")
                {
                    OpenFileDialog dlgOpenFile = new OpenFileDialog();
                    dlgOpenFile.Filter = "Data files (*.xdat)|*.xdat";
                    if (dlgOpenFile.ShowDialog() == DialogResult.OK)
                    {
                        strFile = dlgOpenFile.FileName;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                strFile = Application.StartupPath + "\\XStartup.xdat";
            }

                XmlTextReader reader = new XmlTextReader(strFile);
                reader.WhitespaceHandling = WhitespaceHandling.None;
                reader.XmlResolver = null;
                try
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            bAudioFolder = true;
                            strFolder.Add(reader.Name);
                        }
                        else if (reader.NodeType == XmlNodeType.Text)
                        {
                            value = reader.Value;
                            if (bFormatFolder)
                            {
                                // Only the first five characters must read XData, so longer format
                                // strings are accepted too.
                                if (sys.SubString(value, 0, 5) == "XData") bFormatVal = true;
                                bFormatFolder = false;
                            }
                            if (bVersionFolder)
                            {
                                // Only the first character of the version is compared with that of
                                // 9.05, so any 9.x file counts as current; otherwise bVersionVal
                                // stays false and later leads to the older-version warning and
                                // EQConvert.
                                if (sys.SubString(value, 0, 1) == sys.SubString("9.05", 0, 1))
                                {
                                    bVersionVal = true;
                                }
                                else
                                {
                                    bVersionFolder = false;
                                }
                            }
                            if (bParamVal)
                            {
                                // Writes into the channel chosen when the parameter element was
                                // entered; nIO and nCh persist between elements, so each value
                                // goes to the last In or Out channel seen.
                                dat[nDev, nIO, nCh].SetParamRaw(nParam, value);
                                bParamVal = false;
                            }
                        }
                        else if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            bAudioFolder = false;
                            bParamVal = false;
                            strFolder.RemoveAt(strFolder.Count - 1);
                        }
                        if (strFolder.Count == 2)
                        {
                            if (bAudioFolder && XmlFolderMatch(strFolder, sys.strXmlFolderFormat, 2))
                            {
                                bFormatFolder = true;
                            }
                        }
                        if (strFolder.Count == 2)
                        {
                            if (bAudioFolder && XmlFolderMatch(strFolder, sys.strXmlFolderVersion, 2))
                            {
                                bVersionFolder = true;
                            }
                        }
                        else if (strFolder.Count == 4)
                        {
                            // Parameters are read at depth 4: Root, the folder named in
                            // sys.strXmlFolderAudio, a channel element such as In3 or Out12, then
                            // the parameter title, matching the layout XmlDatSave writes.
                            if (bAudioFolder && XmlFolderMatch(strFolder, sys.strXmlFolderAudio, 2))
                            {
                                // The channel number follows In and is 1-based, so In3 gives nCh
                                // 2; the length test keeps a bare In from being parsed. The title
                                // counts only if the first four characters of its module name are
                                // a loaded module.
                                if ((((string)strFolder[2]).Length >= 3) && (sys.SubString((string)strFolder[2], 0, 2) == "In"))
                                {
                                    nIO = 0;
                                    nCh = sys.StrToInt32(sys.SubString((string)strFolder[2], 2, -1)) - 1;
                                    if (ModIdx(sys.SubString(datInfo.GetModFromTitle((string)strFolder[3]), 0, 4)) >= 0)
                                    {
                                        // A title this channel does not hold yet is appended as
                                        // the title followed by a colon, and that new index
                                        // receives the value, so a file can add parameters the
                                        // defaults lack.
                                        if ((nParam = dat[nDev, nIO, nCh].GetParamIdx((string)strFolder[3])) < 0)
                                        {
                                            dat[nDev, nIO, nCh].strParam.Add(strFolder[3] + ":");
                                            nParam = dat[nDev, nIO, nCh].strParam.Count - 1;
                                        }
                                        bParamVal = true;
                                    }
                                }
                                // Outputs are handled the same way: Out7 gives nIO 1 and nCh 6.
                                if ((((string)strFolder[2]).Length >= 4) && (sys.SubString((string)strFolder[2], 0, 3) == "Out"))
                                {
                                    nIO = 1;
                                    nCh = sys.StrToInt32(sys.SubString((string)strFolder[2], 3, -1)) - 1;
                                    if (ModIdx(sys.SubString(datInfo.GetModFromTitle((string)strFolder[3]), 0, 4)) >= 0)
                                    {
                                        if ((nParam = dat[nDev, nIO, nCh].GetParamIdx((string)strFolder[3])) < 0)
                                        {
                                            dat[nDev, nIO, nCh].strParam.Add(strFolder[3] + ":");
                                            nParam = dat[nDev, nIO, nCh].strParam.Count - 1;
                                        }
                                        bParamVal = true;
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // On a parse error the message is shown and false is returned before the file
                    // name and flags below change; values read so far stay in dat.
                    DlgMsgBox msg;
                    msg = new DlgMsgBox("Data File Error", "Error", Color.Red, 0);
                    msg.ShowDialog();
                    return false;
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }

            // The file name after the last backslash or slash is kept for display.
            int nFileName = strFile.LastIndexOfAny(new char[] { '\\', '/' }) + 1;
            if (nFileName < 0)
            {
                nFileName = 0;
            }
            // Example: C:\Data\Show.xdat has its last separator at index 7, so nFileName is 8 and
            // Show.xdat is stored; a path without separators gives -1 + 1 = 0 and is kept whole.
            strFileName[nDev] = sys.SubString(strFile, nFileName, -1);
            // bProg is cleared on every load that parses, even when the format check below then
            // fails.
            bProg[nDev] = false;

            if (bFormatVal == false)
            {
                DlgMsgBox msg;
                msg = new DlgMsgBox("Data File Error", "Error", Color.Red, 0);
                msg.ShowDialog();
            }

            // The format decides success. An older version only warns, and only when the file was
            // not the startup file, after which EQConvert rewrites this device's parametric EQ
            // bandwidths. strXmlFileName changes only on success.
            if (bFormatVal)
            {
                if ((bStartup == false) && (bVersionVal == false))
                {
                    DlgMsgBox msg;
                    msg = new DlgMsgBox("Data file is in an older version. Please save file to achieve Version 9.xx compatibility", "Warning", Color.Red, 0);
                    msg.ShowDialog();
                    EQConvert(nDev);
                }
                strXmlFileName = strFile;
                return (true);
            }
            return (false);
        }
        //***********************************************************************************
        /// <summary>
        /// Save dat
        /// </summary>
        /// <param name="nDev"></param>
        /// <param name="strFile"></param>
        /// <param name="bAll"></param>
        public void XmlDatSave(int nDev, string strFile, bool bAll)
        {
            int nN, nI;
            string value;
            XmlElement aud, aIO, aCH;
            XmlDocument doc = new XmlDocument();

            // An empty strFile asks the user for a name; any other value is written without a
            // dialog.
            if (strFile == "")
            {
                SaveFileDialog dlgSaveFile = new SaveFileDialog();
                dlgSaveFile.Filter = "Data files (*.xdat)|*.xdat";
                if (dlgSaveFile.ShowDialog() == DialogResult.OK)
                {
                    strFile = dlgSaveFile.FileName;
                }
                else
                {
                    return;
                }
            }

            XmlTextWriter writer = new XmlTextWriter(strFile, null);
            writer.Formatting = Formatting.Indented;
            writer.QuoteChar = '\'';
            string strDocElem = "<Root xmlns:id='XData_v1.00'></Root>";
            doc.Load(new StringReader(strDocElem));
            XmlCreateElement(doc, "Format", "XData", doc.DocumentElement);
            XmlCreateElement(doc, "Version", "9.05", doc.DocumentElement);
            aud = XmlCreateElement(doc, "Audio", "", doc.DocumentElement);
            // Only the first nDevChInCount channels are considered. With bAll false a channel is
            // written only if bSaveIn marks it, and its element is created even if the filters
            // below then write nothing into it.
            for (nN = 0; nN < nDevChInCount[nDev]; nN++)
            {
                if (bAll || bSaveIn[nN])
                {
                    aIO = XmlCreateElement(doc, "In" + sys.NumToStr(nN + 1), "", aud);
                    for (nI = 0; nI < dat[nDev, 0, nN].strParam.Count; nI++)
                    {
                        value = dat[nDev, 0, nN].GetParamTitle(nI);
                        // Everything passes when bAll is set. Otherwise a title passes if an
                        // enabled category matches, by prefix for most groups or by exact title
                        // for the EQ and GEQ groups. Example: with only bSaveGEQ set, Int_EQL1 is
                        // written but Int_EQL0 is not.
                        if (bAll || (bSaveMute && (sys.SubString(value, 0, 7) == "Int_MUT")) || (bSaveGain && (sys.SubString(value, 0, 7) == "Int_LVL")) || (bSavePol && (sys.SubString(value, 0, 7) == "Int_POL")) || (bSaveDelay && (sys.SubString(value, 0, 7) == "Int_DLY")) || (bSaveEQ && ((value == "Int_EQT0") || (value == "Int_EQL0") || (value == "Int_EQF0") || (value == "Int_EQB0") || (value == "Int_EQb0"))) || (bSaveGEQ && ((value == "Int_EQL1") || (value == "Int_EQb1"))) || (bSaveXOver && (sys.SubString(value, 0, 5) == "Int_X")) || (bSaveComp && (sys.SubString(value, 0, 6) == "Int_CM")) || (bSaveLimit && (sys.SubString(value, 0, 6) == "Int_LM")) || (bSaveMix && (sys.SubString(value, 0, 7) == "Int_MIX")))
                        {
                            XmlCreateElement(doc, value, dat[nDev, 0, nN].GetParamRaw(nI), aIO);
                        }
                    }
                }
            }
            // Outputs follow with the same filters, using bSaveOut and nDevChOutCount.
            for (nN = 0; nN < nDevChOutCount[nDev]; nN++)
            {
                if (bAll || bSaveOut[nN])
                {
                    aCH = XmlCreateElement(doc, "Out" + sys.NumToStr(nN + 1), "", aud);
                    for (nI = 0; nI < dat[nDev, 1, nN].strParam.Count; nI++)
                    {
                        value = dat[nDev, 1, nN].GetParamTitle(nI);
                        if (bAll || (bSaveMute && (sys.SubString(value, 0, 7) == "Int_MUT")) || (bSaveGain && (sys.SubString(value, 0, 7) == "Int_LVL")) || (bSavePol && (sys.SubString(value, 0, 7) == "Int_POL")) || (bSaveDelay && (sys.SubString(value, 0, 7) == "Int_DLY")) || (bSaveEQ && ((value == "Int_EQT0") || (value == "Int_EQL0") || (value == "Int_EQF0") || (value == "Int_EQB0") || (value == "Int_EQb0"))) || (bSaveGEQ && ((value == "Int_EQL1") || (value == "Int_EQb1"))) || (bSaveXOver && (sys.SubString(value, 0, 5) == "Int_X")) || (bSaveComp && (sys.SubString(value, 0, 6) == "Int_CM")) || (bSaveLimit && (sys.SubString(value, 0, 6) == "Int_LM")) || (bSaveMix && (sys.SubString(value, 0, 7) == "Int_MIX")))
                        {
                            XmlCreateElement(doc, value, dat[nDev, 1, nN].GetParamRaw(nI), aCH);
                        }
                    }
                }
            }
            doc.Save(writer);
            writer.Close();
            // Same name extraction as in XmlDatOpen; after a save the device shows the saved file
            // name and bProg is cleared.
            int nFileName = strFile.LastIndexOfAny(new char[] { '\\', '/' }) + 1;
            if (nFileName < 0)
            {
                nFileName = 0;
            }
            strFileName[nDev] = sys.SubString(strFile, nFileName, -1);
            bProg[nDev] = false;
        }
        //***********************************************************************************
        /// <summary>
        /// Xml Packed Data Open
        /// </summary>
        /// <param name="nDev"></param>
        /// <param name="strFile"></param>
        /// <param name="nProg"></param>
        /// <returns></returns>
        public int XmlPackedDataOpen(int nDev, string strFile, int nProg)
        {
            int nParam = -1;
            int nIO = 0;
            int nCh = 0;
            bool bDownloadPresetExist = false;
            int nRet;
            string value;
            bool bAudioFolder = false;
            bool bFormatFolder = false;
            bool bParamVal = false;
            ArrayList strFolder = new ArrayList();
            int nPresetNum = -1;

            // Result: 0 when no XData format is found, 1 once the Format text reads XData, 2 once
            // the requested preset's element is found; a parse error returns the stage reached so
            // far.
            nRet = 0;

                XmlTextReader reader = new XmlTextReader(strFile);
                reader.WhitespaceHandling = WhitespaceHandling.None;
                reader.XmlResolver = null;
                try
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            bAudioFolder = true;
                            strFolder.Add(reader.Name);
                        }
                        else if (reader.NodeType == XmlNodeType.Text)
                        {
                            value = reader.Value;
                            if (bFormatFolder)
                            {
                                if (value == "XData")
                                {
                                    bDownloadPresetExist = true;
                                    nRet = 1;
                                }
                                bFormatFolder = false;
                            }
                            if (bParamVal)
                            {
                                dat[nDev, nIO, nCh].SetParamRaw(nParam, value);
                                bParamVal = false;
                            }
                        }
                        else if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            bAudioFolder = false;
                            bParamVal = false;
                            strFolder.RemoveAt(strFolder.Count - 1);
                        }
                        if (strFolder.Count == 2)
                        {
                            if (bAudioFolder && XmlFolderMatch(strFolder, sys.strXmlFolderFormat, 2))
                            {
                                bFormatFolder = true;
                            }
                        }
                        if (strFolder.Count == 2)
                        {
                            if (bAudioFolder && XmlFolderMatch(strFolder, sys.strXmlFolderVersion, 2))
                            {
                            }
                        }
                        if (strFolder.Count == 2)
                        {
                            // Preset elements sit directly under Root and are considered only
                            // after the Format value has been read, so Format must come before the
                            // presets in the file.
                            if (bDownloadPresetExist)
                            {
                                if (bAudioFolder && XmlFolderMatch(strFolder, sys.strXmlFolderRoot, 1))
                                {
                                    //'This will be "Preset01_WHLEPREAMP"
                                    if (((string)strFolder[1]).Length >= 6)
                                    {
                                        // Check only "Preset01" is checked, not "_".  This means, since 
                                        // of Preset X name is appended to Preset## number. the file save and download will succeed
                                        // even if XD Preset ## name is changed.
                                        if (sys.SubString((string)strFolder[1], 0, 6) == "Preset")
                                        {
                                            nPresetNum = -1;
                                            // The expected prefix is built from nProg + 1 with two
                                            // digits and compared with the first eight characters
                                            // of the element name; nPresetNum is reset at every
                                            // preset element, so only the requested preset's
                                            // values are read.
                                            value = "Preset" + sys.NumToStr(nProg + 1, 2, 0);
                                            if (bAudioFolder && (sys.SubString((string)strFolder[1], 0, 8) == value))
                                            {
                                                nPresetNum = nProg;

                                                // Get the downloaded preset file name
                                                Int32 nInSymbolIdx = ((string)strFolder[1]).IndexOf('_');
                                                if (nInSymbolIdx >= 0)
                                                {
                                                    // Everything after the first underscore is kept as
                                                    // the downloaded preset's file name; a name without
                                                    // an underscore gives an empty string.
                                                    strDownloadPresetFileName = sys.SubString((string)strFolder[1], nInSymbolIdx + 1, -1);
                                                }
                                                else
                                                {
                                                    strDownloadPresetFileName = "";
                                                }
                                                nRet = 2;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Inside the requested preset the depth-4 path is Root, preset, channel,
                        // parameter. Channels and new titles are handled as in XmlDatOpen, except
                        // that the whole module name must be a loaded module, not just its first
                        // four characters.
                        if ((strFolder.Count == 4) && (nPresetNum >= 0))
                        {
                            if ((((string)strFolder[2]).Length >= 3) && (sys.SubString((string)strFolder[2], 0, 2) == "In"))
                            {
                                nIO = 0;
                                nCh = sys.StrToInt32(sys.SubString((string)strFolder[2], 2, -1)) - 1;
                                if (ModIdx(datInfo.GetModFromTitle((string)strFolder[3])) >= 0)
                                {
                                    if ((nParam = dat[nDev, nIO, nCh].GetParamIdx((string)strFolder[3])) < 0)
                                    {
                                        dat[nDev, nIO, nCh].strParam.Add(strFolder[3] + ":");
                                        nParam = dat[nDev, nIO, nCh].strParam.Count - 1;
                                    }
                                    bParamVal = true;
                                }
                            }
                            if ((((string)strFolder[2]).Length >= 4) && (sys.SubString((string)strFolder[2], 0, 3) == "Out"))
                            {
                                nIO = 1;
                                nCh = sys.StrToInt32(sys.SubString((string)strFolder[2], 3, -1)) - 1;
                                if (ModIdx(datInfo.GetModFromTitle((string)strFolder[3])) >= 0)
                                {
                                    if ((nParam = dat[nDev, nIO, nCh].GetParamIdx((string)strFolder[3])) < 0)
                                    {
                                        dat[nDev, nIO, nCh].strParam.Add(strFolder[3] + ":");
                                        nParam = dat[nDev, nIO, nCh].strParam.Count - 1;
                                    }
                                    bParamVal = true;
                                }
                            }
                        }
                    }
                }
                catch
                {
                    DlgMsgBox msg;
                    msg = new DlgMsgBox("Data File Error", "Error", Color.Red, 0);
                    msg.ShowDialog();
                    return (nRet);
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
            return (nRet);
        }
        //***********************************************************************************
        /// <summary>
        /// Xml Packed Data Save
        /// </summary>
        /// <param name="nDev"></param>
        /// <param name="strFile"></param>
        public void XmlPackedDataSave(int nDev, string strFile)
        {
            int nN, nI;
            string value;
            XmlElement preset, aIO, aCH;
            XmlDocument doc = new XmlDocument();

            // The folder part of strFile, with its trailing separator, is where the single preset
            // files are looked up; with no separator strPath is empty and the current folder is
            // searched.
            int nIdx = Math.Max(strFile.LastIndexOf('\\'), strFile.LastIndexOf('/'));
            string strPath = "";
            if (nIdx >= 0)
            {
                strPath = strFile.Substring(0, nIdx + 1);
            }

            XmlTextWriter writer = new XmlTextWriter(strFile, null);
            writer.Formatting = Formatting.Indented;
            writer.QuoteChar = '\'';
            string strDocElem = "<Root xmlns:id='XData_v1.00'></Root>";
            doc.Load(new StringReader(strDocElem));
            XmlCreateElement(doc, "Format", "XData", doc.DocumentElement);
            XmlCreateElement(doc, "Version", "9.05", doc.DocumentElement);
            for (int nPresetNumber = 0; nPresetNumber < Sys.nProgMax; nPresetNumber++) //always look for all 30 presets per device
            {
                // strPath + "." names the folder itself, or the current folder when strPath is empty.
                DirectoryInfo di = new DirectoryInfo(strPath + ".");
                // The folder is listed again for each preset number.
                FileInfo[] rgFiles = di.GetFiles();

                // Check if any files exist. set flag to make sure
                // N'th preset exist. If not, the ## preset will not be made.

                // Assume the preset doesn't exist.  Then find the file in the for loop.
                bool bPresetExist = false;

                value = "Preset" + sys.NumToStr(nPresetNumber + 1, 2, 0) + "_" + strDevProgName[nDev, nPresetNumber]; // the PreXX_ will be used to find the Preset file

                foreach (FileInfo fi in rgFiles)
                {
                    strFile = fi.Name;
                    // Matching is by exact file name, so a preset is packed only when a file named
                    // from its slot number and its current program name exists; renaming a program
                    // without renaming its file leaves that preset out.
                    if (strFile == (value + ".xdat"))
                    {
                        bPresetExist = true;
                        break;  // If find the file, leave the loop
                    }
                }

                if (bPresetExist)  // if Nth preset exist, make the preset xml file
                {
                    // Create Preset of value's name
                    // Temporarily load the xdat file for reading and writing,
                    // then write it into the big, packaged xdat

                    XmlDatOpen(nDev, false, strPath + value + ".xdat");

                    // XmlDatOpen above loads the file into dat[nDev] and also updates strFileName,
                    // bProg and strXmlFileName, and may show the older-version warning; after the
                    // loop dat[nDev] holds the last packed preset, not what was loaded before.
                    preset = XmlCreateElement(doc, value, "", doc.DocumentElement);
                    // Every parameter of every active channel is copied under the preset element,
                    // with no category filter, in the In and Out layout XmlPackedDataOpen reads at
                    // depth 4.
                    for (nN = 0; nN < nDevChInCount[nDev]; nN++)
                    {
                        // Careful with the format of premade xml preset file format!!!
                        aIO = XmlCreateElement(doc, "In" + sys.NumToStr(nN + 1), "", preset);
                        for (nI = 0; nI < dat[nDev, 0, nN].strParam.Count; nI++)
                        {
                            XmlCreateElement(doc, dat[nDev, 0, nN].GetParamTitle(nI), dat[nDev, 0, nN].GetParamRaw(nI), aIO);
                        }
                    }
                    for (nN = 0; nN < nDevChOutCount[nDev]; nN++)
                    {
                        aCH = XmlCreateElement(doc, "Out" + sys.NumToStr(nN + 1), "", preset);
                        for (nI = 0; nI < dat[nDev, 1, nN].strParam.Count; nI++)
                        {
                            XmlCreateElement(doc, dat[nDev, 1, nN].GetParamTitle(nI), dat[nDev, 1, nN].GetParamRaw(nI), aCH);
                        }
                    }
                }
            }
            // The writer created the package file before the folder scan, so it already exists in
            // the folder while the presets are searched.
            doc.Save(writer);
            writer.Close();
        }
        //***********************************************************************************
        /// <summary>
        /// Open CAD
        /// </summary>
        /// <param name="bStartup"></param>
        /// <returns></returns>
        public bool XmlCADOpen(bool bStartup)
        {
            int nParam = -1;
            string value;
            string filename;
            bool bFolder = false;
            bool bFormatFolder = false;
            bool bVersionFolder = false;
            bool bFormatVal = false;
            bool bVersionVal = false;
            bool bAttrOwn = false;
            bool bAttrChild = false;
            ArrayList strFolder = new ArrayList();
            // Loading replaces the layout: the window count is reset here and every window entry
            // is reinitialised before parsing.
            nWndCount = 0;

            if (bStartup == false)
            {
                OpenFileDialog dlgOpenFile = new OpenFileDialog();
                dlgOpenFile.Filter = "CAD Design files (*.xcad)|*.xcad";
                if (dlgOpenFile.ShowDialog() == DialogResult.OK)
                {
                    filename = dlgOpenFile.FileName;
                }
                else
                {
                    return (false);
                }
            }
            else
            {
                filename = Application.StartupPath + "\\XStartup.xcad";
            }
            for (Int32 i = 0; i < Sys.nWndMax; i++)
            {
                wnd[i].Init(i);
            }

                XmlTextReader reader = new XmlTextReader(filename);
                reader.WhitespaceHandling = WhitespaceHandling.None;
                reader.XmlResolver = null;
                try
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            bFolder = true;
                            strFolder.Add(reader.Name);
                        }
                        else if (reader.NodeType == XmlNodeType.Text)
                        {
                            value = reader.Value;
                            if (bFormatFolder)
                            {
                                if (value == "XCAD") bFormatVal = true;
                                bFormatFolder = false;
                            }
                            if (bVersionFolder)
                            {
                                if (value == "9.05") bVersionVal = true;
                                bVersionFolder = false;
                            }
                            // Window settings go to the window created last and control settings
                            // to the control created last, so each value attaches to whatever the
                            // file opened most recently.
                            if (bAttrOwn)
                            {
                                if (nParam >= 0)
                                {
                                    wnd[nWndCount - 1].SetParamRaw(nParam, value);
                                }
                                bAttrOwn = false;
                            }
                            if (bAttrChild)
                            {
                                if (nParam >= 0)
                                {
                                    ctl[CtlCount() - 1].SetParamRaw(nParam, value);
                                }
                                bAttrChild = false;
                            }
                        }
                        else if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            bFolder = false;
                            bAttrOwn = false;
                            bAttrChild = false;
                            strFolder.RemoveAt(strFolder.Count - 1);
                        }
                        if (strFolder.Count == 2)
                        {
                            if (bFolder && XmlFolderMatch(strFolder, sys.strXmlFolderFormat, 2))
                            {
                                bFormatFolder = true;
                            }
                        }
                        if (strFolder.Count == 2)
                        {
                            if (bFolder && XmlFolderMatch(strFolder, sys.strXmlFolderVersion, 2))
                            {
                                bVersionFolder = true;
                            }
                        }
                        // Each element at depth 3 matching sys.strXmlFolderWindow starts a new
                        // window; past Sys.nWndMax windows WndNew makes no new entry.
                        if (strFolder.Count == 3)
                        {
                            if (bFolder && XmlFolderMatch(strFolder, sys.strXmlFolderWindow, 3))
                            {
                                WndNew();
                            }
                        }
                        else if (strFolder.Count == 5)
                        {
                            // At depth 5 an element under the window's own folder is a window
                            // setting, while one under its child folder whose name is a valid
                            // control type creates a control in the last window.
                            if (bFolder && XmlFolderMatch(strFolder, sys.strXmlFolderWindowOwn, 4))
                            {
                                if ((nParam = wnd[nWndCount - 1].GetParamIdx((string)strFolder[4])) >= 0)
                                {
                                    bAttrOwn = true;
                                }
                            }
                            if (XmlFolderMatch(strFolder, sys.strXmlFolderWindowChild, 4))
                            {
                                if (bFolder && ctlInfo.StrTypeValid((string)strFolder[4]))
                                {
                                    CtlNew(nWndCount - 1, (string)strFolder[4]);
                                }
                            }
                        }
                        else if (strFolder.Count == 6)
                        {
                            if (bFolder && XmlFolderMatch(strFolder, sys.strXmlFolderWindowChild, 4))
                            {
                                // At depth 6 the element is a setting of the control created last;
                                // CtlCount() - 1 is its slot because CtlNew places each new
                                // control at the end of the pool.
                                if ((nParam = ctl[CtlCount() - 1].GetParamIdx((string)strFolder[5])) >= 0)
                                {
                                    bAttrChild = true;
                                }
                            }
                        }
                    }
                }
                catch
                {
                    DlgMsgBox msg;
                    msg = new DlgMsgBox("CAD Design File Error", "Error", Color.Red, 0);
                    msg.ShowDialog();
                    return false;
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
            bVersionVal = true;
            if ((bFormatVal == false) || (bVersionVal == false))
            {
                DlgMsgBox msg;
                msg = new DlgMsgBox("CAD Design File Error", "Error", Color.Red, 0);
                msg.ShowDialog();
            }

            // As in the other loaders the Format text decides the result; a parse error returns
            // false through the catch with the windows read so far left in place.
            if (bFormatVal)
            {
                return (bVersionVal);
            }
            return (false);
        }
        //***********************************************************************************
        /// <summary>
        /// Xml CAD Save
        /// </summary>
        /// <param name="bAuto"></param>
        public void XmlCADSave(bool bAuto)
        {
            int nN, nI, nP, nCtl;
            string filename;
            XmlElement own, child, owner, wndOwn, wndChild, ctlElem;
            XmlDocument doc = new XmlDocument();

            if (bAuto == false)
            {
                SaveFileDialog dlgSaveFile = new SaveFileDialog();
                dlgSaveFile.Filter = "CAD Design files (*.xcad)|*.xcad";
                if (dlgSaveFile.ShowDialog() == DialogResult.OK)
                {
                    filename = dlgSaveFile.FileName;
                }
                else
                {
                    return;
                }
            }
            else
            {
                filename = Application.StartupPath + "\\XStartup.xcad";
            }

            XmlTextWriter writer = new XmlTextWriter(filename, null);
            writer.Formatting = Formatting.Indented;
            writer.QuoteChar = '\'';
            string strDocElem = "<Root xmlns:id='XCAD_v1.00'></Root>";
            doc.Load(new StringReader(strDocElem));
            XmlCreateElement(doc, "Format", "XCAD", doc.DocumentElement);
            XmlCreateElement(doc, "Version", "9.05", doc.DocumentElement);
            // Root holds Format, Version, an empty Own element and a Child element. Each window
            // becomes Child, Window with its settings under Own and its controls under Child. Each
            // control element is named by its type and holds its settings, giving the depths 3, 5
            // and 6 that XmlCADOpen reads.
            own = XmlCreateElement(doc, "Own", "", doc.DocumentElement);
            child = XmlCreateElement(doc, "Child", "", doc.DocumentElement);
            for (nN = 0; nN < nWndCount; nN++)
            {
                owner = XmlCreateElement(doc, "Window", "", child);
                wndOwn = XmlCreateElement(doc, "Own", "", owner);
                wndChild = XmlCreateElement(doc, "Child", "", owner);
                for (nI = 0; nI < wnd[nN].strParam.Count; nI++)
                {
                    XmlCreateElement(doc, wnd[nN].GetParamTitle(nI), wnd[nN].GetParamRaw(nI), wndOwn);
                }
                // Controls are written in the order of the window's child list, and on reload
                // CtlNew assigns new pool slots in that same order.
                for (nI = 0; nI < wnd[nN].nChildCtlID.Count; nI++)
                {
                    nCtl = (int)wnd[nN].nChildCtlID[nI];
                    ctlElem = XmlCreateElement(doc, ctl[nCtl].strType, "", wndChild);
                    for (nP = 0; nP < ctl[nCtl].strParam.Count; nP++)
                    {
                        XmlCreateElement(doc, ctl[nCtl].GetParamTitle(nP), ctl[nCtl].GetParamRaw(nP), ctlElem);
                    }
                }
            }
            doc.Save(writer);
            writer.Close();
        }
        //***********************************************************************************
        /// <summary>
        /// Open Module
        /// </summary>
        /// <returns></returns>
        public bool XmlModulesOpen()
        {
            int nParam = -1;
            string value;
            bool bModuleFolder = false;
            bool bFormatFolder = false;
            bool bVersionFolder = false;
            bool bFormatVal = false;
            bool bVersionVal = false;
            bool bParamVal = false;
            ArrayList strFolder = new ArrayList();
            // Always reads XStartup.xmod beside the executable and rebuilds the module table from
            // its first entry; ModIdx, and through it every data load and range check, depends on
            // this table.
            nModCount = 0;

            XmlTextReader reader = new XmlTextReader(Application.StartupPath + "\\XStartup.xmod");
            reader.WhitespaceHandling = WhitespaceHandling.None;
            reader.XmlResolver = null;
            try
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        bModuleFolder = true;
                        strFolder.Add(reader.Name);
                    }
                    else if (reader.NodeType == XmlNodeType.Text)
                    {
                        value = reader.Value;
                        if (bFormatFolder)
                        {
                            if (value == "XModules") bFormatVal = true;
                            bFormatFolder = false;
                        }
                        if (bVersionFolder)
                        {
                            if (value == "9.05") bVersionVal = true;
                            bVersionFolder = false;
                        }
                        if (bParamVal)
                        {
                            if (nParam >= 0)
                            {
                                mod[nModCount - 1].SetParamRaw(nParam, value);
                            }
                            bParamVal = false;
                        }
                    }
                    else if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        bModuleFolder = false;
                        bParamVal = false;
                        strFolder.RemoveAt(strFolder.Count - 1);
                    }
                    if (strFolder.Count == 2)
                    {
                        if (bModuleFolder && XmlFolderMatch(strFolder, sys.strXmlFolderFormat, 2))
                        {
                            bFormatFolder = true;
                        }
                    }
                    if (strFolder.Count == 2)
                    {
                        if (bModuleFolder && XmlFolderMatch(strFolder, sys.strXmlFolderVersion, 2))
                        {
                            bVersionFolder = true;
                        }
                    }
                    if (strFolder.Count == 2)
                    {
                        // Each element at depth 2 on the module path starts a new module; its
                        // children at depth 3 become that module's parameters, appended as title
                        // plus colon when the module does not hold them yet.
                        if (bModuleFolder && XmlFolderMatch(strFolder, sys.strXmlFolderModule, 2))
                        {
                            ModNew();
                        }
                    }
                    else if (strFolder.Count == 3)
                    {
                        if (bModuleFolder && XmlFolderMatch(strFolder, sys.strXmlFolderModule, 2))
                        {
                            if ((nParam = mod[nModCount - 1].GetParamIdx((string)strFolder[2])) < 0)
                            {
                                mod[nModCount - 1].strParam.Add(strFolder[2] + ":");
                                nParam = mod[nModCount - 1].strParam.Count - 1;
                            }
                            bParamVal = true;
                        }
                    }
                }
            }
            catch
            {
                DlgMsgBox msg;
                msg = new DlgMsgBox("Module File Error", "Error", Color.Red, 0);
                msg.ShowDialog();
                return (false);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
            bVersionVal = true;
            if ((bFormatVal == false) || (bVersionVal == false))
            {
                DlgMsgBox msg;
                msg = new DlgMsgBox("Module File Error", "Error", Color.Red, 0);
                msg.ShowDialog();
            }

            if (bFormatVal)
            {
                return (bVersionVal);
            }
            return (false);
        }
        //***********************************************************************************
        /// <summary>
        /// Dat Get Usr
        /// </summary>
        /// <param name="strTitle"></param>
        /// <param name="nDev"></param>
        /// <param name="nIO"></param>
        /// <param name="nCh"></param>
        /// <param name="nAux"></param>
        /// <returns></returns>
		public double DatGetUsr(string strTitle, int nDev, int nIO, int nCh, int nAux)
		{
			// Uses value set 0, the primary one.
			return (DatGetUsr(strTitle, nDev, nIO, nCh, nAux, 0));
		}
        public double DatGetUsr(string strTitle, int nDev, int nIO, int nCh, int nAux, int nAlter)
        {
            // Out-of-range indexes give 0, while a known channel whose module is not loaded or
            // whose step is out of range gives Sys.nError.
            if ((nDev < 0) || (nDev >= Sys.nDevMax) || (nIO < 0) || (nIO >= 2) || (nCh < 0) || (nCh >= Sys.nChMax) || (nAux < 0))
            {
                return (0);
            }
            double fMin1, fMin2, fMin3, fDatAdj;
            double fMax1, fMax2, fMax3;
            int nRange1, nRange2, nRange3;
            double nDatAdj = Sys.nError;
            string str = dat[nDev, nIO, nCh].GetParamName(strTitle);
            int nDat = dat[nDev, nIO, nCh].GetParamInt(strTitle, nAux);
            int nMod = ModIdx(str);

            // Converts a step number to a user value across up to three linear sections read from
            // the module, each with its own Min, Max and step count; nAlter picks an alternative
            // set of those values.
            if ((nMod >= 0) && (nDat < DatMax(nDev, str)))
            {
                fMin1 = mod[nMod].GetParamDbl("Dbl_DataMin1", nAlter);
                fMax1 = mod[nMod].GetParamDbl("Dbl_DataMax1", nAlter);
                nRange1 = mod[nMod].GetParamInt("Int_DataSteps1", nAlter) - 1;
                fMin2 = mod[nMod].GetParamDbl("Dbl_DataMin2", nAlter);
                fMax2 = mod[nMod].GetParamDbl("Dbl_DataMax2", nAlter);
                nRange2 = mod[nMod].GetParamInt("Int_DataSteps2", nAlter) - 1;
                fMin3 = mod[nMod].GetParamDbl("Dbl_DataMin3", nAlter);
                fMax3 = mod[nMod].GetParamDbl("Dbl_DataMax3", nAlter);
                nRange3 = mod[nMod].GetParamInt("Int_DataSteps3", nAlter) - 1;
                // Section 1 covers steps 0 to nRange1. Example: Int_DataSteps1 11, Min1 0 and Max1
                // 10 give nRange1 10, and step 5 maps to (10 * 5) / 10 + 0 = 5.
                if (nDat <= nRange1)
                {
                    if (nRange1 > 0)
                    {
                        fDatAdj = ((fMax1 - fMin1) * nDat) / nRange1 + fMin1;
                    }
                    else
                    {
                        fDatAdj = fMin1;
                    }
                }
                else if (nDat <= (nRange1 + nRange2 + 1))
                {
                    // Section 2 starts one step after section 1 ends. Example continuing:
                    // Int_DataSteps2 5, Min2 20 and Max2 40 give nRange2 4, and step 13 maps to
                    // (20 * (13 - 10 - 1)) / 4 + 20 = 30.
                    if (nRange2 > 0)
                    {
                        fDatAdj = ((fMax2 - fMin2) * (nDat - nRange1 - 1)) / nRange2 + fMin2;
                    }
                    else
                    {
                        fDatAdj = fMin2;
                    }
                }
                else
                {
                    // Remaining steps belong to section 3, offset by both earlier sections plus 2;
                    // in every section a step count of 1 or less returns that section's Min.
                    if (nRange3 > 0)
                    {
                        fDatAdj = ((fMax3 - fMin3) * (nDat - nRange1 - nRange2 - 2)) / nRange3 + fMin3;
                    }
                    else
                    {
                        fDatAdj = fMin3;
                    }
                }
                nDatAdj = fDatAdj;
            }
            return (nDatAdj);
        }
        //***********************************************************************************
        /// <summary>
        /// Dat Get Str
        /// </summary>
        /// <param name="strTitle"></param>
        /// <param name="nDev"></param>
        /// <param name="nIO"></param>
        /// <param name="nCh"></param>
        /// <param name="nAux"></param>
        /// <param name="bUnit"></param>
        /// <returns></returns>
        public string DatGetStr(string strTitle, int nDev, int nIO, int nCh, int nAux, bool bUnit)
        {
            // Out-of-range indexes give an empty string.
            if ((nDev < 0) || (nDev >= Sys.nDevMax) || (nIO < 0) || (nIO >= 2) || (nCh < 0) || (nCh >= Sys.nChMax) || (nAux < 0))
            {
                return ("");
            }
            int n;
            int nDat = DatGet(strTitle, nDev, nIO, nCh, nAux);
            string strModule = datInfo.GetModFromTitle(strTitle);
            string str = "";
            int nMod = ModIdx(strModule);
            int nEQF;
            // Decimal places come from the module's Int_Decimal, with negative values treated as
            // 0.
            int nDecimal = 0;
            if (nMod >= 0)
            {
                nDecimal = mod[nMod].GetParamInt("Int_Decimal");
            }
            if (nDecimal < 0)
            {
                nDecimal = 0;
            }
            if (nMod >= 0)
            {
                // Channel names are stored as six character codes in aux slots 0 to 5; each is
                // decoded, joined and passed through StrShrink, and nAux is ignored.
                if (strTitle == "Int_NCH0")
                {
                    string strCh = "";
                    for (n = 0; n < 6; n++)
                    {
                        strCh += sys.CharDecode(DatGet(strTitle, nDev, nIO, nCh, n));
                    }
                    return (sys.StrShrink(strCh));
                }
                // When this module is the one Int_EQB0 belongs to and the band's Int_EQT0 type is
                // 3, value set 1 is used for both the number and its unit.
                if ((mod[nMod].GetParamStr("Str_Module") == datInfo.GetModFromTitle("Int_EQB0")) && (dat[nDev, nIO, nCh].GetParamInt("Int_EQT0", nAux) == 3))
                {
                    nEQF = 1;
                }
                else
                {
                    nEQF = 0;
                }
                // A selection label for the step takes precedence; only when the module gives an
                // empty label is the numeric value formatted.
                if ((str = mod[nMod].GetSelectionStr(nDat)) == "")
                {
                    str = sys.NumToStr(DatGetUsr(strTitle, nDev, nIO, nCh, nAux, nEQF), nDecimal);
                }
                if (bUnit)
                {
                    str += mod[nMod].GetParamStr("Str_Unit", nEQF);
                }
                // Int_CMX0 values get 1: in front, so a formatted 4 becomes 1:4.
                if (strTitle == "Int_CMX0")
                {
                    str = str.Insert(0, "1:");
                }
            }
            // Any text that begins with the formatted Sys.nError is replaced by Off.
            if ((str.Length >= sys.NumToStr(Sys.nError).Length) && (sys.SubString(str, 0, sys.NumToStr(Sys.nError).Length) == sys.NumToStr(Sys.nError)))
            {
                str = "Off";
            }
            return (str);
        }
        //***********************************************************************************
        /// <summary>
        /// Dat Get
        /// </summary>
        /// <param name="strTitle"></param>
        /// <param name="nDev"></param>
        /// <param name="nIO"></param>
        /// <param name="nCh"></param>
        /// <param name="nAux"></param>
        /// <returns></returns>
        public int DatGet(string strTitle, int nDev, int nIO, int nCh, int nAux)
        {
            // Negative indexes return Sys.nError.
            if ((nDev < 0) || (nIO < 0) || (nCh < 0) || (nAux < 0))
            {
                return (Sys.nError);
            }
            string strMod = dat[nDev, nIO, nCh].GetParamName(strTitle);
            int nDat = dat[nDev, nIO, nCh].GetParamInt(strTitle, nAux);
            // A negative stored value also gives Sys.nError, and a value at or above the module's
            // step count is replaced by the module default rather than returned.
            if (nDat < 0)
            {
                return (Sys.nError);
            }
            if (nDat < ModDatMax(nDev, strMod))
            {
                return (nDat);
            }
            return (ModDatDefault(nDev, strMod));
        }
        //***********************************************************************************
        /// <summary>
        /// Dat Set
        /// </summary>
        /// <param name="strTitle"></param>
        /// <param name="nDev"></param>
        /// <param name="nIO"></param>
        /// <param name="nCh"></param>
        /// <param name="nAux"></param>
        /// <param name="nDat"></param>
        /// <param name="bCommOut"></param>
        /// <param name="bLinkEnable"></param>
        /// <returns></returns>
        public int DatSet(string strTitle, int nDev, int nIO, int nCh, int nAux, int nDat, bool bCommOut, bool bLinkEnable)
        {
            int n, nN;
            int[] nDevNum = new int[Sys.nLinkGrpMax];
            int[] nChNum = new int[Sys.nLinkGrpMax];

            if ((nDev < 0) || (nIO < 0) || (nCh < 0) || (nAux < 0))
            {
                return (0);
            }
            // Titles whose module is not loaded are ignored and return 0. Otherwise the step is
            // clamped to 0 to DatMax - 1: with DatMax 100 a request of 150 stores 99 and -5 stores
            // 0.
            if (ModIdx(datInfo.GetModFromTitle(strTitle)) >= 0)
            {
                bProgModified[nDev] = true;
                if (nDat < 0)
                {
                    nDat = 0;
                }
                int nDatMax = DatMax(nDev, strTitle);
                if (nDat >= nDatMax)
                {
                    nDat = nDatMax - 1;
                }
                dat[nDev, nIO, nCh].SetParamInt(strTitle, nDat, nAux);
                #region LINK
                // For each enabled link group the change spreads only if the title's category is
                // enabled for that group, using the same prefixes as XmlDatSave except that
                // crossovers match Int_XR.
                if (bLinkEnable)
                {
                    for (n = 0; n < Sys.nLinkMax; n++)
                    {
                        if (config.GetParamInt("Int_LinkEnable", n) != 0)
                        {
                            bool bOkay = false;
                            if ((sys.SubString(strTitle, 0, 7) == "Int_MUT") && (config.GetParamInt("Int_LinkModMute", n) != 0))
                            {
                                bOkay = true;
                            }
                            if ((sys.SubString(strTitle, 0, 7) == "Int_LVL") && (config.GetParamInt("Int_LinkModGain", n) != 0))
                            {
                                bOkay = true;
                            }
                            if ((sys.SubString(strTitle, 0, 7) == "Int_POL") && (config.GetParamInt("Int_LinkModPol", n) != 0))
                            {
                                bOkay = true;
                            }
                            if ((sys.SubString(strTitle, 0, 7) == "Int_DLY") && (config.GetParamInt("Int_LinkModDelay", n) != 0))
                            {
                                bOkay = true;
                            }
                            if (config.GetParamInt("Int_LinkModEQ", n) != 0)
                            {
                                if ((strTitle == "Int_EQT0") || (strTitle == "Int_EQL0") || (strTitle == "Int_EQF0") || (strTitle == "Int_EQB0") || (strTitle == "Int_EQb0"))
                                {
                                    bOkay = true;
                                }
                            }
                            if (config.GetParamInt("Int_LinkModGEQ", n) != 0)
                            {
                                if ((strTitle == "Int_EQL1") || (strTitle == "Int_EQb1"))
                                {
                                    bOkay = true;
                                }
                            }
                            if ((sys.SubString(strTitle, 0, 6) == "Int_XR") && (config.GetParamInt("Int_LinkModXOver", n) != 0))
                            {
                                bOkay = true;
                            }
                            if ((sys.SubString(strTitle, 0, 6) == "Int_CM") && (config.GetParamInt("Int_LinkModComp", n) != 0))
                            {
                                bOkay = true;
                            }
                            if ((sys.SubString(strTitle, 0, 6) == "Int_LM") && (config.GetParamInt("Int_LinkModLimit", n) != 0))
                            {
                                bOkay = true;
                            }
                            if ((sys.SubString(strTitle, 0, 7) == "Int_MIX") && (config.GetParamInt("Int_LinkModMix", n) != 0))
                            {
                                bOkay = true;
                            }
                            if (bOkay)
                            {
                                // A group applies when the direction equals its Int_LinkIO or when
                                // it links whole devices; in device mode every member uses the
                                // source channel, otherwise each member has its own channel
                                // setting.
                                if ((nIO == config.GetParamInt("Int_LinkIO", n)) || (config.GetParamInt("Int_LinkDevices", n) != 0))
                                {
                                    bOkay = false;
                                    for (nN = 0; nN < Sys.nLinkGrpMax; nN++)
                                    {
                                        string strNumIdx = "Int_LinkDev1";
                                        // Member settings are read by number: the trailing 1 of
                                        // Int_LinkDev1 is replaced by nN + 1, so nN 2 reads
                                        // Int_LinkDev3. Stored numbers are 1-based, so a stored 0
                                        // becomes -1 and is skipped by the range check below.
                                        nDevNum[nN] = config.GetParamInt(sys.SubString(strNumIdx, 0, strNumIdx.Length - 1) + System.Convert.ToString(nN + 1), n) - 1;
                                        strNumIdx = "Int_LinkCh1";
                                        if (config.GetParamInt("Int_LinkDevices", n) != 0)
                                        {
                                            nChNum[nN] = nCh;
                                        }
                                        else
                                        {
                                            nChNum[nN] = config.GetParamInt(sys.SubString(strNumIdx, 0, strNumIdx.Length - 1) + System.Convert.ToString(nN + 1), n) - 1;
                                        }
                                        // The change spreads only if the source device and channel
                                        // pair is itself a member of the group.
                                        if ((nDev == nDevNum[nN]) && (nCh == nChNum[nN]))
                                        {
                                            bOkay = true;
                                        }
                                    }
                                    if (bOkay)
                                    {
                                        for (nN = 0; nN < Sys.nLinkGrpMax; nN++)
                                        {
                                            // Every other member within the device and channel
                                            // bounds gets the same step, sent with flag 0 when
                                            // bCommOut is set; the source itself is sent
                                            // afterwards with -1.
                                            if ((nDev != nDevNum[nN]) || (nCh != nChNum[nN]))
                                            {
                                                if ((nDevNum[nN] >= 0) && (nDevNum[nN] < Sys.nDevMax) && (nChNum[nN] >= 0) && (nChNum[nN] < Sys.nChMax))
                                                {
                                                    dat[nDevNum[nN], nIO, nChNum[nN]].SetParamInt(strTitle, nDat, nAux);
                                                    if (bCommOut)
                                                    {
                                                        wndFrame.Send(true, datInfo.GetModFromTitle(strTitle), nDevNum[nN], nIO, nChNum[nN], nAux, 0, nDat);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
                #region Send
                if (bCommOut)
                {
                    wndFrame.Send(true, datInfo.GetModFromTitle(strTitle), nDev, nIO, nCh, nAux, -1, nDat);
                }
                #endregion
                // Returns the clamped step actually stored.
                return (nDat);
            }
            return (0);
        }
        //***********************************************************************************
        /// <summary>
        /// Dat Set Str
        /// </summary>
        /// <param name="strTitle"></param>
        /// <param name="nDev"></param>
        /// <param name="nIO"></param>
        /// <param name="nCh"></param>
        /// <param name="nAux"></param>
        /// <param name="str"></param>
        public void DatSet(string strTitle, int nDev, int nIO, int nCh, int nAux, string str)
        {
            int n, nEQF;
            double fMin1, fMin2, fMin3, fValue;
            double fMax1, fMax2, fMax3;
            int nRange1, nRange2, nRange3;
            string strChIn;
            // Converts user text to a step and stores it through the integer DatSet with sending
            // and linking on; titles of unloaded modules change nothing.
            double fDat = sys.StrToDouble(str);
            int nMod = ModIdx(datInfo.GetModFromTitle(strTitle));

            if (nMod >= 0)
            {
                bProgModified[nDev] = true;
                if (strTitle == "Int_NCH0")
                {
                    // Channel names are encoded into at most six codes; each code minus 1 goes to
                    // aux slot n, and the unused slots up to 6 are set to 0.
                    strChIn = sys.StrEncode(str, 6);
                    for (n = 0; n < strChIn.Length; n++)
                    {
                        DatSet(strTitle, nDev, nIO, nCh, n, strChIn[n] - 1, true, true);
                    }
                    for (; n < 6; n++)
                    {
                        DatSet(strTitle, nDev, nIO, nCh, n, 0, true, true);
                    }
                }
                else
                {
                    // Value set 1 is used only for Int_EQB0 when the band type is 3.
                    if ((strTitle == "Int_EQB0") && (dat[nDev, nIO, nCh].GetParamInt("Int_EQT0", nAux) == 3))
                    {
                        nEQF = 1;
                    }
                    else
                    {
                        nEQF = 0;
                    }
                    fMin1 = mod[nMod].GetParamDbl("Dbl_DataMin1", nEQF);
                    fMax1 = mod[nMod].GetParamDbl("Dbl_DataMax1", nEQF);
                    nRange1 = mod[nMod].GetParamInt("Int_DataSteps1");
                    fMin2 = mod[nMod].GetParamDbl("Dbl_DataMin2", nEQF);
                    fMax2 = mod[nMod].GetParamDbl("Dbl_DataMax2", nEQF);
                    nRange2 = mod[nMod].GetParamInt("Int_DataSteps2");
                    fMin3 = mod[nMod].GetParamDbl("Dbl_DataMin3", nEQF);
                    fMax3 = mod[nMod].GetParamDbl("Dbl_DataMax3", nEQF);
                    nRange3 = mod[nMod].GetParamInt("Int_DataSteps3");
                    // Searches for the first step whose value reaches the requested one; here the
                    // step count is used as is, so section 1 spans 0 to Int_DataSteps1 - 1.
                    // Example: 11 steps from 0 to 10 and text 3.2 give step 4, since step 3 is 3.0
                    // and step 4 is 4.0.
                    for (n = 0; n < nRange1; n++)
                    {
                        fValue = ((fMax1 - fMin1) * n) / (nRange1 - 1) + fMin1;
                        // Section 1 also requires the value to be at least Min1; lower values go
                        // on to the later sections.
                        if ((fDat >= fMin1) && (fDat <= fValue))
                        {
                            DatSet(strTitle, nDev, nIO, nCh, nAux, n, true, true);
                            return;
                        }
                    }
                    for (n = 0; n < nRange2; n++)
                    {
                        fValue = ((fMax2 - fMin2) * n) / (nRange2 - 1) + fMin2;
                        if (fDat <= fValue)
                        {
                            // Later sections add the step counts before them, so step n of section
                            // 2 is stored as n + Int_DataSteps1; a value above every section
                            // stores nothing.
                            DatSet(strTitle, nDev, nIO, nCh, nAux, n + nRange1, true, true);
                            return;
                        }
                    }
                    for (n = 0; n < nRange3; n++)
                    {
                        fValue = ((fMax3 - fMin3) * n) / (nRange3 - 1) + fMin3;
                        if (fDat <= fValue)
                        {
                            DatSet(strTitle, nDev, nIO, nCh, nAux, n + nRange1 + nRange2, true, true);
                            return;
                        }
                    }
                }
            }
        }
        //***********************************************************************************
        /// <summary>
        /// Dat Count
        /// </summary>
        /// <param name="strTitle"></param>
        /// <param name="nDev"></param>
        /// <param name="nIO"></param>
        /// <param name="nCh"></param>
        /// <returns></returns>
        public int DatGetCount(string strTitle, int nDev, int nIO, int nCh)
        {
            // Number of values stored for the title in that channel, or 0 for negative indexes.
            if ((nDev < 0) || (nIO < 0) || (nCh < 0))
            {
                return (0);
            }
            return (dat[nDev, nIO, nCh].GetParamCount(strTitle));
        }
        //***********************************************************************************
        /// <summary>
        /// Dat Max
        /// </summary>
        /// <param name="nDev"></param>
        /// <param name="strTitle"></param>
        /// <returns></returns>
        public int DatMax(int nDev, string strTitle)
        {
            // DatMax, DatMin and DatDefault take a parameter title, map it to its module and defer
            // to the matching Mod method for that device.
            return (ModDatMax(nDev, datInfo.GetModFromTitle(strTitle)));
        }
        //***********************************************************************************
        /// <summary>
        /// Dat Min
        /// </summary>
        /// <param name="nDev"></param>
        /// <param name="strTitle"></param>
        /// <returns></returns>
        public int DatMin(int nDev, string strTitle)
        {
            return (ModDatMin(nDev, datInfo.GetModFromTitle(strTitle)));
        }
        //***********************************************************************************
        /// <summary>
        /// Dat Default
        /// </summary>
        /// <param name="nDev"></param>
        /// <param name="strTitle"></param>
        /// <returns></returns>
        public int DatDefault(int nDev, string strTitle)
        {
            return (ModDatDefault(nDev, datInfo.GetModFromTitle(strTitle)));
        }
        //***********************************************************************************
        /// <summary>
        /// Product Rack
        /// </summary>
        /// <param name="nDev"></param>
        /// <returns></returns>
        public bool ProductRack(int nDev)
        {
            // Every product code except XM counts as rack.
            if (strProduct[nDev] != "XM")
            {
                return (true);
            }
            else
            {
                return (false);
            }
        }
        //***********************************************************************************
        /// <summary>
        /// Product High
        /// </summary>
        /// <param name="nDev"></param>
        /// <returns></returns>
        public bool ProductHigh(int nDev)
        {
            // Only XD and XP count as high; ModDatMax uses this to choose the DLY3 step count.
            if ((strProduct[nDev] == "XD") || (strProduct[nDev] == "XP"))
            {
                return (true);
            }
            else
            {
                return (false);
            }
        }
        //***********************************************************************************
        /// <summary>
        /// Program Name
        /// </summary>
        /// <param name="nDev"></param>
        /// <returns></returns>
        public string ProgName(int nDev)
        {
            // Returns the current program's name, or an empty string when nProgNum is not below
            // Sys.nProgMax.
            if (nProgNum[nDev] < Sys.nProgMax)
            {
                return (strDevProgName[nDev, nProgNum[nDev]]);
            }
            return ("");
        }
        //***********************************************************************************
        /// <summary>
        /// EQConvert: Convert old EQ values with magnitude above 0 dB into values that yield a boost instead of
        /// a cut.
        /// </summary>
        /// <param name="nDev"></param>
        //***********************************************************************************
        public void EQConvert(int nDev)
        {
            int nN, nCh;
            int nGQ;
            double dInv;
            double[] bw = new double[]{
				1.0000,0.9700,0.9600,0.9400,0.9300,0.9200,0.9000,0.8900,0.8800,0.8600,
				0.8500,0.8400,0.8300,0.8200,0.8100,0.8000,0.7900,0.7800,0.7700,0.7500,
				0.7400,0.7300,0.7200,0.7100,0.7000,0.6900,0.6800,0.6700,0.6600,0.6500,
				0.6400,0.6300,0.6200,0.6200,0.6100,0.6000,0.5900,0.5800,0.5700,0.5600,
				0.5500,0.5500,0.5400,0.5400,0.5300,0.5200,0.5100,0.5000,0.5000,0.4900,
				0.4800,0.4800,0.4700,0.4600,0.4500,0.4400,0.4300,0.4200,0.4100,0.4000,
				0.3900,

				0.4200,0.4300,0.4400,0.4500,0.4500,0.4600,0.4700,0.4700,0.4800,0.4900,
				0.5000,0.5100,0.5100,0.5200,0.5200,0.5300,0.5400,0.5500,0.5600,0.5600,
				0.5700,0.5800,0.5900,0.6000,0.6100,0.6100,0.6200,0.6300,0.6400,0.6500,
				0.6500,0.6600,0.6700,0.6800,0.6900,0.7000,0.7100,0.7200,0.7300,0.7400,
				0.7500,0.7600,0.7700,0.7800,0.7900,0.8000,0.8100,0.8300,0.8400,0.8500,
				0.8600,0.8700,0.8900,0.9000,0.9100,0.9300,0.9400,0.9500,0.9700,0.9800,
				0.9900,1.0000,1.0200,1.0400,1.0500,1.0700,1.0800,1.0900,1.1100,1.1200,
				1.1400,1.1600,1.1700,1.1900,1.2000,1.2200,1.2400,1.2500,1.2700,1.2900,

				1.3000,1.3200,1.3400,1.3600,1.3800,1.4000,1.4200,1.4300,1.4500,1.4700,
				1.4900,1.5100,1.5300,1.5500,1.5700,1.5900,1.6200,1.6400,1.6600,1.6800,
				1.7000,1.7200,1.7500,1.7700,1.7900,1.8100,1.8400,1.8600,1.8800,1.9100,
				1.9300,1.9600,1.9900,2.0100,2.0300,2.0600,2.0800,2.1100,2.1400,2.1700
            };

            // Walks inputs and then outputs as one running index. Example: with 8 inputs and 8
            // outputs, nCh 10 gives nIO 1 and channel 2.
            for (nCh = 0; nCh < nDevChInCount[nDev] + nDevChOutCount[nDev]; nCh++)
            {
                int nIO = 0;
                int nChIn = nCh;
                if (nCh >= nDevChInCount[nDev])
                {
                    nIO = 1;
                }
                if (nCh >= nDevChInCount[nDev])
                {
                    nChIn -= nDevChInCount[nDev];
                }

                for (nN = 0; nN < Sys.nPEQBandMax; nN++)
                {
                    // Only bands whose Int_EQT0 equals Sys.nEQTypeParam are converted.
                    if (DatGet("Int_EQT0", nDev, nIO, nChIn, nN) == Sys.nEQTypeParam)
                    {
                        // bw has 181 entries, indexed 0 to 180, and is addressed by 180 minus the
                        // band's level step.
                        nGQ = 180 - DatGet("Int_EQL0", nDev, nIO, nChIn, nN);
                        // The bandwidth step becomes (step * 0.01 + 0.02) divided by the table
                        // entry, then a step again as value * 100 - 2. Example: step 98 with a
                        // table entry of 0.5 gives 1.0 / 0.5 = 2.0 and stores 198; values above
                        // 3.6 are capped first.
                        dInv = (DatGet("Int_EQB0", nDev, nIO, nChIn, nN) * 0.01 + 0.02) / bw[nGQ];
                        if (dInv > 3.6)
                        {
                            dInv = 3.61;
                        }
                        // Written with sending and linking off, so only this device's stored data
                        // changes.
                        DatSet("Int_EQB0", nDev, nIO, nChIn, nN, (Int32)(dInv * 100 - 2), false, false);
                    }
                }
            }
        }
        //***********************************************************************************
        /// <summary>
        /// WindowNum: The Window's data package is Wnd class
        /// which has one CtlArray object inside.
        /// This returns the Window's index number
        /// where the Window's parameter, like Own or Child Child
        /// and additional sub parameter have certain specific values
        /// </summary>
        /// <param name="strTitle"></param>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public int WndIdx(string strTitle, string strValue)
        {
            // Returns the first window whose setting strTitle equals strValue, or -1.
            for (int n = 0; n < nWndCount; n++)
            {
                if (wnd[n].GetParamStr(strTitle) == strValue)
                {
                    return (n);
                }
            }
            return (-1);
        }
        //***********************************************************************************
        /// <summary>
        /// A new Window Package is made
        /// by allocation from Wnd[] array in the Document class Doc.cs
        /// The Window Package is in the form of Wnd class.
        /// Also, its Window Location is specified.
        /// </summary>
        /// <returns></returns>
        public bool WndNew()
        {
            // Reuses the next pool entry and offsets each new window by 8 pixels per existing
            // window, so the third window (count 2) is placed at 316, 36. Returns false once
            // Sys.nWndMax windows exist.
            if (nWndCount < Sys.nWndMax)
            {
                wnd[nWndCount].Init(nWndCount);
                wnd[nWndCount].SetLocation(new Point(300 + nWndCount * 8, 20 + nWndCount * 8));
                nWndCount++;
                return (true);
            }
            return (false);
        }
        //***********************************************************************************
        /// <summary>
        /// Delete Window in the Doc Wnd[] package
        /// </summary>
        /// <param name="nWndID"></param>
        public void WndDelete(int nWndID)
        {
            // Controls are removed first, always taking the window's first child, because each
            // CtlDelete shifts the pool and renumbers every window's child list.
            while (WndCtlCount(nWndID) > 0)
            {
                CtlDelete(nWndID, (Int32)wnd[nWndID].nChildCtlID[0]);
            }
            //*************************
            // Wnd No
            //   0 1 2 3
            //   4 5
            // Wnd Count
            //   6
            // Delete Wnd No 3
            //   0 1 2
            //   4 5
            //*************************
            nWndCount--;
            // Later windows move down one entry by copying their settings and child lists into the
            // previous entry.
            for (int n = nWndID; n < nWndCount; n++)
            {
                wnd[n].strParam.Clear();
                wnd[n].nChildCtlID.Clear();
                for (int i = 0; i < wnd[n + 1].strParam.Count; i++)
                {
                    wnd[n].strParam.Add(wnd[n + 1].strParam[i]);
                }
                for (int i = 0; i < wnd[n + 1].nChildCtlID.Count; i++)
                {
                    wnd[n].nChildCtlID.Add(wnd[n + 1].nChildCtlID[i]);
                }
            }
        }
        //***********************************************************************************
        /// <summary>
        /// New System Module Idx: THIS IS NOT THE MODULE ARRAY BUT THE SYSTEM MODULE ARRAY.
        /// A new Module Package is made
        /// by allocation from Mod[] array in the Document class Doc.cs
        /// The Mod Package is in the form of Mod class, which bears all specification and
        /// all parameters of the module.
        /// </summary>
        /// <returns></returns>
        public bool ModNew()
        {
            // Hands out the next module entry, reinitialised with its index; returns false once
            // Sys.nModMax modules exist.
            if (nModCount < Sys.nModMax)
            {
                mod[nModCount].Init(nModCount);
                nModCount++;
                return (true);
            }
            return (false);
        }
        //***********************************************************************************
        /// <summary>
        /// Module Idx
        /// </summary>
        /// <param name="strMod"></param>
        /// <returns></returns>
        public int ModIdx(string strMod)
        {
            // Linear search on the Str_Module setting over loaded modules; the first match wins,
            // and -1 means unknown, which the Dat methods treat as not handled.
            for (int n = 0; n < nModCount; n++)
            {
                if (mod[n].GetParamStr("Str_Module") == strMod) return (n);
            }
            return (-1);
        }
        //***********************************************************************************
        /// <summary>
        /// Module Max Data
        /// </summary>
        /// <param name="nDev"></param>
        /// <param name="strMod"></param>
        /// <returns></returns>
        public int ModDatMax(int nDev, string strMod)
        {
            // Step count of a module: 1 if unknown, the size of its Str_Selection list when it has
            // no data sections, otherwise the sum of its section step counts. Example: 2 sections
            // with 40 and 20 steps give 60.
            int nDatMax = 1;
            int nIdx = ModIdx(strMod);
            if (nIdx >= 0)
            {
                Int32 nSec = mod[nIdx].GetParamInt("Int_DataSections");
                nDatMax = mod[nIdx].GetParamStrArray("Str_Selection").Count;
                if (nSec >= 1)
                {
                    nDatMax = mod[nIdx].GetParamInt("Int_DataSteps1");
                    if (nSec >= 2)
                    {
                        nDatMax += mod[nIdx].GetParamInt("Int_DataSteps2");
                    }
                    if (nSec == 3)
                    {
                        nDatMax += mod[nIdx].GetParamInt("Int_DataSteps3");
                    }
                }
            }
            // Devices that are not high products use a fixed count for DLY3, whatever the module
            // defines.
            if ((!ProductHigh(nDev)) && (strMod == "DLY3"))
            {
                return (8641);
            }
            return (nDatMax);
        }
        //***********************************************************************************
        /// <summary>
        /// Module Min Data
        /// </summary>
        /// <param name="nDev"></param>
        /// <param name="strMod"></param>
        /// <returns></returns>
        public int ModDatMin(int nDev, string strMod)
        {
            int nDatMin = 0;
            int nIdx = ModIdx(strMod);
            if (nIdx >= 0)
            {
                // The alternative minimum is used when the module's Int_Sampling is above 0 and
                // the device's sampling setting is 1.
                if ((mod[nIdx].GetParamInt("Int_Sampling") > 0) && (nDevSampling[nDev] == 1))
                {
                    nDatMin = mod[nIdx].GetParamInt("Dbl_DataMin1_96");
                }
                else
                {
                    nDatMin = mod[nIdx].GetParamInt("Dbl_DataMin1");
                }
            }
            return (nDatMin);
        }
        //***********************************************************************************
        /// <summary>
        /// Module Default Data
        /// </summary>
        /// <param name="nDev"></param>
        /// <param name="strModule"></param>
        /// <returns></returns>
        public int ModDatDefault(int nDev, string strModule)
        {
            int nDatDefault = 0;
            int nIdx = ModIdx(strModule);
            if (nIdx >= 0)
            {
                // The module's default step, or 0 when the module is unknown.
                nDatDefault = mod[nIdx].GetParamInt("Int_DataDefault");
            }
            return (nDatDefault);
        }
        //***********************************************************************************
        /// <summary>
        /// Module Comm Cmd
        /// </summary>
        /// <param name="strModule"></param>
        /// <returns></returns>
        public string ModCommCmd(string strModule)
        {
            // Returns the first four characters only for names longer than four; a name of exactly
            // four characters gives an empty string.
            if (strModule.Length > 4)
            {
                return (sys.SubString(strModule, 0, 4));
            }
            return ("");
        }
		//*****************************************************************************  
        public bool CtlNew(Int32 nWndID, string strCtlType)
        {
            // The new control takes slot CtlCount(), the next free slot after all windows'
            // controls, and that slot is appended to the window's child list. Fails when the pool
            // or the per-window limit is full.
            if (CtlCount() < Sys.nCtlMax && WndCtlCount(nWndID) < Sys.nCtlMaxPerWnd)
            {
                ctl[CtlCount()].Init(CtlCount(), strCtlType);
                wnd[nWndID].nChildCtlID.Add(CtlCount());
                return (true);
            }
            return (false);
        }
		//*****************************************************************************  
        public void CtlDelete(Int32 nWndID, Int32 nCtlID)
        {
            // Controls after nCtlID move down one slot, the id is removed from its window, and
            // every window's ids above nCtlID drop by one. Example: with slots 0 to 4, deleting 2
            // leaves the former 3 and 4 at slots 2 and 3.
            if (nCtlID >= CtlCount()) return;
            for (int n = nCtlID; n < (CtlCount() - 1); n++)
            {
                ctl[n].strType = ctl[n + 1].strType;
                ctl[n].strParam.Clear();
                for (Int32 i = 0; i < ctl[n + 1].strParam.Count; i++)
                {
                    ctl[n].strParam.Add(ctl[n + 1].strParam[i]);
                }
            }
            wnd[nWndID].nChildCtlID.Remove(nCtlID);
            for (int n = 0; n < nWndCount; n++)
            {
                for (int i = 0; i < WndCtlCount(n); i++)
                {
                    if ((int)wnd[n].nChildCtlID[i] > nCtlID)
                    {
                        wnd[n].nChildCtlID[i] = (Int32)wnd[n].nChildCtlID[i] - 1;
                    }
                }
            }
        }
		//*****************************************************************************  
        public Int32 WndCtlCount(Int32 nWndID)
        {
            // Number of controls listed by a window.
            return (wnd[nWndID].nChildCtlID.Count);
        }
		//*****************************************************************************  
        public Int32 CtlCount()
        {
            // Total controls, summed over the used windows; since controls fill the pool from slot
            // 0 with no gaps, this is also the next free slot.
            Int32 nCtlCount = 0;
            for (int n = 0; n < nWndCount; n++)
            {
                nCtlCount += wnd[n].nChildCtlID.Count;
            }
            return (nCtlCount);
        }
        //***********************************************************************************
        /// <summary>
        /// Is it a Data
        /// </summary>
        /// <param name="strTitle"></param>
        /// <param name="nDev"></param>
        /// <param name="nIO"></param>
        /// <param name="nCh"></param>
        /// <returns></returns>
        public bool IsDatExist(string strTitle, int nDev, int nIO, int nCh)
        {
            // True when the channel holds an entry for the title.
            if (dat[nDev, nIO, nCh].GetParamIdx(strTitle) < 0)
            {
                return (false);
            }
            return (true);
        }
    }
}
