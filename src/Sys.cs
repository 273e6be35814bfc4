/*
 * Holds the console's shared constants and a set of instance helpers. The constants cover protocol
 * codes, limits, lock, target and security indices, UI text and XML folder paths. The helpers
 * handle drawing, number and string formatting, and several text encodings. Numbers go to and from
 * frames as base-96 digits offset by 32 (ConvNumToAscStr and ConvAscToNum). Names go through a
 * single character table (StrEncode, StrDecode, CharEncode, CharDecode), and passwords through one
 * substitution row per character position. The only mutable state is the color dialog and its
 * custom colors, which SetColor carries from one call to the next, plus the public arrays of menu
 * text, paths and command data.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading;

namespace XConsole
{
	/// <summary>
	/// Constants are reached through the type. Helpers and arrays need an instance, and each
	/// instance has its own color dialog and custom colors.
	/// </summary>
	public class Sys
	{
		// General Stuff(Version, Company etc) 18
		public const string strAppVersion = "9.05";
		public const bool bOEM = true;
		public const string strCompany = "CONTOSO";
		public const string strApp = "LM CONTROL";
		public const bool bRestrict = false;
		public const bool bSysDebug = false;
        public const bool bPortDebug = false;
        public const bool bEvlerio = true;
		
		/// <summary>
		/// nCommRead further down holds the same value as nPortRd.
		/// </summary>
		public const byte nPortRd = 0x52;
		public const byte nPortWr = 0x57;

		public const int nError = -10000;
        public const int nProgMax = 30;
		public const int nLinkMax = 32;
		public const int nLinkGrpMax = 8;
		/// <summary>
		/// Fixes every PasswordEncode result at four characters and limits PasswordDecode to its
		/// first four.
		/// </summary>
		public const int nPasswordLen = 4;
		public const int nFIRTapsMax = 1600;
		
		#region First up the factory password
		public const string strFactoryPassword = "xfactory";
		#endregion
		
		// 1024 bytes for now, can be increased, never reached even for System Download (29000+ bytes), at 64 we were getting more than 10% lost packets when interpreting received data
		public const int nDevPortBufMax = 1024; 
        public const int nModMax = 100;
        public const int nWndMax = 50;
        public const int nCtlMax = 1000;
        public const int nCtlMaxPerWnd = 500;
		public const int nCommPortMax = 256;

        public const int nPortBufferCount = 30000;
        /// <summary>
        /// Every header value lies below 32, the lowest byte ConvNumToAscStr can produce.
        /// </summary>
        public const int nPortStartHeader = 0x01;
        public const int nPortEndHeader = 0x02;
        public const int nPortCmdHeader = 0x03;
        public const int nPortTargetDevHeader  = 0x08;
        public const int nPortTargetIOHeader = 0x09;
        /// <summary>
        /// Subtracting 8 from each target header byte from Dev to Aux gives the nTarget index of
        /// the same name; the Col header has no matching index.
        /// </summary>
        public const int nPortTargetChHeader = 0x0A;
        public const int nPortTargetAuxHeader  = 0x0B;
        public const int nPortTargetColHeader = 0x0C;
        public const int nPortDatHeader = 0x10;
        public const int nPortProcHeader = 0x1F;

        // Resource Allocation 18
        public const int nLockDevInMic = 0;
        public const int nLockDevInSignal = 1;
        public const int nLockDevInEQ = 2;
        public const int nLockDevInGEQ = 3;
        public const int nLockDevInXOver = 4;
        public const int nLockDevInComp = 5;
        public const int nLockDevInName = 6;

        public const int nLockDevOutSignal = 7;
        public const int nLockDevOutEQ = 8;
        public const int nLockDevOutXOver = 9;
        public const int nLockDevOutFIR = 10;
        public const int nLockDevOutLimit = 11;
        public const int nLockDevOutMix = 12;
        public const int nLockDevOutName = 13;

        public const int nLockDevPresetRecall = 14;
        public const int nLockDevPresetStore = 15;

        public const int nLockDevSystem = 16;
        public const int nLockDevMute = 17;
        /// <summary>
        /// One past the last lock index, 17, so it equals the number of lock indices.
        /// </summary>
        public const int nLockDevMax = 18;

		// Strings
		public const string strPortSyncPoll = "%SP0";
		/// <summary>
		/// Each port code is four characters starting with '%'.
		/// </summary>
		public const string strPortSyncDown = "%SD0";
		public const string strPortSyncUp = "%SU0";
		public const string strPortLockPassword = "%LP0";
		public const string strPortLockKey = "%LK0";
		public const string strPortLockProc = "%Lb0";
		public const string strPortChInNum = "%nI0";
		public const string strPortChOutNum = "%nO0";
		public const string strPortProductName = "%NP0";
		public const string strPortVersion = "%NV0";
		public const string strPortDevNum = "%nD0";
		public const string strPortDevIP = "%EN0";
		public const string strPortDevNetworkID = "%nN0";
		public const string strPortDevName = "%ND0";
		public const string strPortSampling = "%nS0";
		public const string strPortProgNum = "%Pn0";
		public const string strPortProgModified = "%Pb0";
		public const string strPortProgName = "%PN0";
		public const string strPortProgRecall = "%PR0";
		public const string strPortProgStore = "%PS0";
		public const string strPortProgDownload = "%PD0";
		public const string strPortProgUpload = "%PU0";
		public const string strPortReset = "%RS0";
		public const string strPortFIRTaps = "%TP0";
		public const string strPortMicEnable = "%MP0";
		public const string strPortMicPhantom = "%PH0";
		public const string strPortMicExist = "%bM0";
		public const string strPortOemProgNum = "%PO0";
        /// <summary>
        /// Starts with '#' rather than '%' and equals CommandID entry 1, relative level.
        /// </summary>
        public const string strPortLevelInc = "#LVL";
        
		public const string strTrue = "True";
		public const string strFalse = "False";
		
		public const string strWndDev = "%WndDev";
		public const string strWndGraphPEQ = "%WndGraphPEQ";
		public const string strWndGraphGEQ =  "%WndGraphGEQ";
		public const string strWndGraphPEQControls = "%WndGraphPEQControls";
		public const string strWndGraphGEQControls = "%WndGraphGEQControls";
		public const string strWndGraphXControls = "%WndGraphXControls";
		public const string strWndComp = "%WndComp";
		public const string strWndCompControls = "%WndCompControls";
		public const string strWndLimit = "%WndLimit";
		public const string strWndLimitControls = "%WndLimitControls";

		public const string strProcReset = "%P_RESET";
		public const string strProcPresets = "%P_PRESETS";
		public const string strProcFileOpen = "%P_FILEOPEN";
		public const string strProcFileSave = "%P_FILESAVE";
		public const string strProcFileView = "%P_FILEVIEW";
		public const string strProcProgRecall = "%P_PROGRECALL";
		public const string strProcProgStore = "%P_PROGSTORE";
		public const string strProcProgAll = "%P_PROGALL";
		public const string strProcDevice = "%P_DEVICE";
		public const string strProcSecurity = "%P_SECURITY";
		public const string strProcChangeCh = "%P_CHANGECH";
		public const string strProcGraphOption = "%P_GRAPHOPTION";
        public const string strProcTargetEQAux = "%P_TARGETEQAUX";
        public const string strProcTargetXAux = "%P_TARGETXAUX";
		public const string strProcPEQReset = "%P_PEQRESET";
		public const string strProcGEQReset = "%P_GEQRESET";
		public const string strProcXReset = "%P_XVRRESET";
		public const string strProcCompReset = "%P_COMPRESET";
        public const string strProcUpgrade = "%P_UPGRADE";
		public const string strProcFIRSetup = "%P_FIRSETUP";
		public const string strProcMicSetup = "%P_MICSETUP";
		
		// Resource Lock
        public const int nTargetDev = 0;
        public const int nTargetIO = 1;
        public const int nTargetCh = 2;
        public const int nTargetAux = 3;
        /// <summary>
        /// Equals the number of target indices, 0 to 3.
        /// </summary>
        public const int nTargetCount = 4;

		public const int nCommControlNone = 0;
		public const int nCommControlRead = 1;
		public const int nCommControlAll = 2;

		public const int nSecurityNone = 0;
		public const int nSecurityUser = 1;
		public const int nSecurityMaster = 2;
		/// <summary>
		/// nSecurityLevel further down, 4, equals the number of these levels, 0 to 3.
		/// </summary>
		public const int nSecurityFactory = 3;
		
		public const string strNone = "None";
		public const string strMeter = "Meter";
		public const string strMute = "Mute";
		public const string strLevel = "Level";
		public const string strDelay = "Delay";
		public const string strPolarity = "Polarity";
		public const string strEQ = "EQ";
		public const string strType = "Type";
		public const string strFreq = "Freq";
		public const string strBand = "Band";
		public const string strMix = "Mix";
		public const string strXOver = "XOver";
		public const string strSlope = "Slope";
		public const string strCompressor = "Compressor";
		public const string strThreshold = "Threshold";
		public const string strAttack = "Attack";
		public const string strRelease = "Release";
		public const string strRatio = "Ratio";

		public const string strXConfigExt = "xcfg";
		public const string strXDataExt = "xdat";
		public const string strXCADExt = "xcad";
		public const string strXModuleExt = "xmod";
        
		public const string strXAllDataExt = "xpdt";

		public const string strXStartup = "XStartup";
		public const string strXData = "XData";
		public const string strXCAD = "XCAD";
		public const string strXModules = "XModules";
		public const string strXConfig = "XConfig";

		public const string strRoot = "Root";
		public const string strFormat = "Format";
		public const string strVersion = "Version";
		public const string strSys = "System";
		public const string strOwn = "Own";
		public const string strWindow = "Window";
		public const string strChild = "Child";
		public const string strModule = "Module";
		/// <summary>
		/// Holds the same text as strSys.
		/// </summary>
		public const string strSystem = "System";
		public const string strLock = "Lock";
		public const string strAudio = "Audio";
		public const string strPreset = "Preset";
		public const string strIn = "In";
		public const string strOut = "Out";

		public const int nDevMax = 16;
		public const int nChMax = 8;
		public const int nPEQBandMax = 8;
		public const int nGEQBandMax = 31;
		public const int nProgNameLen = 12;
		public const int nSecurityLevel = 4;
		
		public const int nEQTypeParam = 0;
		public const int nEQTypeLo = 1;
		public const int nEQTypeHi = 2;
		public const int nEQTypeAP1 = 3;
		public const int nEQTypeAP2 = 4;
		/// <summary>
		/// Every entry of nGEQFreq lies within this range.
		/// </summary>
		public const int nFreqMin = 20;
		public const int nFreqMax = 30000;
		
		/// <summary>
		/// The table has 63 characters and index 0 is a space. So CharEncode's fallback 0,
		/// CharDecode's out-of-range result and StrEncode's padding code 1 all stand for a space.
		/// </summary>
		private const string strCharCode = " ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789abcdefghijklmnopqrstuvwxyz";
		/// <summary>
		/// The password alphabet is strCharCode without its leading space, so a space in a password
		/// counts as unknown.
		/// </summary>
		private const string strCharPasswordDecode = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789abcdefghijklmnopqrstuvwxyz";
		/// <summary>
		/// PasswordEncode uses character i of this string for password position i when that
		/// position is missing or unknown.
		/// </summary>
		private const string strCharPasswordEncodeNull = "!@#$%^()";
		public const byte nCommRead = 0x52;
		
		public const int nXPanelCmdMax = 6;
		public const int nXPanelLcdLineMax = 16;
		public const int nXPanelMenuMax = 30;
		public const int nXPanelTargetMax = 16;
		public const int nXPanelCmdSizeMax = 512;

		// America and Europe
		public string[] strMainMenu = {"File : New", "File : Open", "File : Save", "-", "Window : New", "Window : Show All",  "Window : Paste", "-", "Color : Top", "Color : Bottom"};
		public string[] strMainBtn = {"New File", "Open File", "Save File", "New Window", "Show all windows", "Paste Window"};  
		public string[] strWndUsrMenu = {"Window : Details", "-", "Control : Add Button", "Control : Add Fader", "Control : Add Shuttle", "Control : Add Meter", "Control : Add Label", "Control : Add Graph", "-", "Edit : Paste Control", "Edit : Copy Window", "Edit : Delete Window"};
		public string[] strWndGraphMenu = {"Channel : Add"};
		public string[] strCtlMenu = {"Setup", "-", "Edit : Copy", "Edit : Delete"};
		public string[] strGraphMenu = {"Plot Phase"};
		public string[] strEQMenu = {"EQ Parameters", "Bypass"};
		public string[] strXMenu = {"Crossover Parameters", "Bypass"};
		public string[] strCompMenu = {"Compressor Parameters"};

		/// <summary>
		/// Each folder array is a path of node names starting at Root, built from the same words as
		/// the strRoot group of constants.
		/// </summary>
		public string[] strXmlFolderRoot = {"Root"};
        public string[] strXmlFolderFormat = { "Root", "Format" };
        public string[] strXmlFolderVersion = { "Root", "Version" };
        public string[] strXmlFolderSys = { "Root", "System" };
        public string[] strXmlFolderLock = { "Root", "Lock" };
		public string[] strXmlFolderAudio = {"Root", "Audio"};
		public string[] strXmlFolderAudioIn = {"Root", "Audio", "In"};
		public string[] strXmlFolderAudioOut = {"Root", "Audio", "Out"};
		public string[] strXmlFolderPreset = {"Root", "Preset"};
		public string[] strXmlFolderPresetIn = {"Root", "Preset", "In"};
		public string[] strXmlFolderPresetOut = {"Root", "Preset", "Out"};
		/// <summary>
		/// Window nodes sit under Child, and each window has its own Own and Child nodes.
		/// </summary>
		public string[] strXmlFolderWindow = {"Root", "Child", "Window"};
		public string[] strXmlFolderWindowOwn = {"Root", "Child", "Window", "Own"};
		public string[] strXmlFolderWindowChild = {"Root", "Child", "Window", "Child"};
		public string[] strXmlFolderModule = {"Root", "Module"};

		// General Stuff

		// Standard Settings Dialog
		public ColorDialog dlgColor = new ColorDialog();
		/// <summary>
		/// Holds the dialog's 16 custom colors, so picks made in one SetColor call show up in the
		/// next.
		/// </summary>
		public int[] colorCustom = new int[16];
		/// <summary>
		/// An array creation with an explicit size must list exactly that many values, so changing
		/// nGEQBandMax means changing this list to match.
		/// </summary>
		public int[] nGEQFreq = new int[nGEQBandMax] {20, 25, 32, 40, 50, 63, 80, 100, 125, 160, 200, 250, 315, 400, 500, 630, 800, 1000, 1250, 1600, 2000, 2500, 3200, 4000, 5000, 6300, 8000, 10000, 12500, 16000, 20000};

        public bool IsExist(Form form)
		{
			// A form that was built but never shown has no handle yet and counts as not existing.
			if(form != null && form.IsHandleCreated)
				return true;
			return false;
		}
		
		/// <summary>
		/// Rectangle is a struct, so the caller's value is untouched. Widths and heights below 10,
		/// negatives included, become 10, so every drawing helper gets a visible, non-empty area.
		/// </summary>
		public Rectangle Rect(Rectangle rect)
		{
			if(rect.Width < 10)
				rect.Width = 10;
			if(rect.Height < 10)
				rect.Height = 10;
			return rect;
		}
		
		/// <summary>
		/// Keeps the location and adds nX and nY to the size without clamping, so negative deltas
		/// can shrink it below zero.
		/// </summary>
		public Rectangle RectScale(Rectangle rect, int nX, int nY)
		{
			Rectangle rectTemp = rect;
			rectTemp.Width = rect.Width + nX;
			rectTemp.Height = rect.Height + nY;
			return rectTemp;
		}
		
		/// <summary>
		/// Returns the color passed in when the user cancels, so callers can assign the result
		/// without checking it.
		/// </summary>
		public Color SetColor(Color color)
		{
			dlgColor.AllowFullOpen = true;
			dlgColor.FullOpen = true;
			dlgColor.Color = color;
			dlgColor.CustomColors = colorCustom;
			if(dlgColor.ShowDialog() == DialogResult.OK)
			{
				// Stores any custom colors edited in the dialog for the next call.
				colorCustom = dlgColor.CustomColors;
				return dlgColor.Color;
			}
			return color;
		}
		
		public void FillRectangle(Graphics g, Rectangle rect, Color color, Border3DStyle style)
		{
			// The same clamped rectangle is used for both the fill and the border so they line up.
			rect = Rect(rect);
			SolidBrush myBrush = new SolidBrush(color);
			g.FillRectangle(myBrush, rect );
			myBrush.Dispose();

			ControlPaint.DrawBorder3D(g, rect, style);
		}
		
		public void FillGradientRectangle2(Graphics g, Rectangle rect, Color colorTop, Color colorBottom, Border3DStyle style)
		{

			// A LinearGradientBrush throws when its rectangle has zero width or height, and the
			// clamp to 10 rules that out here.
			rect = Rect(rect);
            LinearGradientBrush myBrush = new LinearGradientBrush(rect, colorTop, colorBottom, LinearGradientMode.Vertical);

            g.FillRectangle(myBrush, rect);
            myBrush.Dispose();

			DrawBorder3D(g, rect, style);
		}
		
		public void FillGradientRectangle(Graphics g, Rectangle rect, Color colorTop, Color colorBottom, Border3DStyle style)
		{
            // The gradient spans only the top half of rect, while the fill below covers all of it;
            // the wrap mode decides how the lower half repeats the gradient.
            Rectangle r_top = new Rectangle(rect.Location.X, rect.Location.Y, rect.Width, rect.Height / 2);
			LinearGradientBrush brush = new LinearGradientBrush(r_top, colorTop, colorBottom, LinearGradientMode.Vertical);
			brush.WrapMode = WrapMode.TileFlipX;
			g.FillRectangle(brush, rect);
			brush.Dispose();

			DrawBorder3D(g, rect, style);
		}
		
		public void DrawBorder3D(Graphics g, Rectangle rect, Border3DStyle style)
		{
			ControlPaint.DrawBorder3D(g, Rect(rect), style);
		}
		
		/// <summary>
		/// Returns "" for null or when nStart + nLength runs past the end. A positive length that
		/// stops before the end gives that slice; anything else gives the rest from nStart. For
		/// example, SubString("abc", 1, -1) gives "bc", and so does SubString("abc", 1, 2).
		/// </summary>
		public string SubString(string str, int nStart, int nLength)
		{
			if(str == null)
				return "";
			if(nStart + nLength > str.Length)
				return "";
			if(nLength > 0 && str.Length > nStart + nLength)
				return str.Substring(nStart, nLength);
			
			return str.Substring(nStart);
		}
		
		public string NumToStr(int nNum)
		{
			return Convert.ToString(nNum);
		}
		
		/// <summary>
		/// Left-pads non-negative numbers with zeros until the integer part has nDigit digits. For
		/// example, 5.5 with nDigit 3 and nDecimal 1 gives "005.5". Negative numbers are not
		/// padded, and the padding is added after NumToStr's 8-character cut, so the result can be
		/// longer than 8.
		/// </summary>
		public string NumToStr(double nNum, int nDigit, int nDecimal) //put zero
		{
			int i;
			int nAdd = 1;
			string strNum = NumToStr(nNum, nDecimal);
			
			if(nNum >= 0)
			{
				// Counts the integer digits by dividing by 10 until the value drops below 10;
				// 123.4 gives nAdd 3.
				while(nNum >= 10)
				{
					nNum /= 10;
					nAdd++;
				}
				for(i = 0; i < nDigit - nAdd; i++)
					strNum = strNum.Insert(0, "0");
			}
			return strNum;
		}
		
		/// <summary>
		/// Truncates to nDecimal places rather than rounding. It accepts either '.' or ',' as the
		/// separator, whichever the current culture produces. For example, 3.14159 with 2 becomes
		/// "3.1415900" after zero padding and is then cut to "3.14"; 7 with 2 becomes "7.00".
		/// </summary>
		public string NumToStr(double nNum, int nDecimal)
		{
			int i;
			string str = Convert.ToString(nNum);
			int nSize = str.IndexOf('.');
			
			if(nSize < 0)
				nSize = str.IndexOf(',');
			
			if(nDecimal == 0)
			{
				if(nSize >= 0)
					str = str.Substring(0, nSize);
			}
			else
			{
				// A separator at position 0 gets a leading "0" so the integer part is never empty.
				if(nSize == 0)
				{
					nSize = 1;
					str = str.Insert(0, "0");
				}
				
				if(nSize < 0)
				{
					nSize = str.Length;
					str = str.Insert(str.Length, ".");
				}
				// Appending nDecimal zeros first guarantees the cut below never runs past the end.
				for(i = 0; i < nDecimal; i++)
					str = str.Insert(str.Length, "0");
				
				str = str.Substring(0, nSize + nDecimal + 1);
			}
			// Every result is capped at 8 characters, integer part included.
			if(str.Length > 8)
				str = str.Substring(0, 8);
			
			return str;
		}
		
		/// <summary>
		/// Reads an optional leading '-' and then digits up to the first non-digit, so "12ab" gives
		/// 12, and "-" or "" gives 0. The string must not be null.
		/// </summary>
		public int StrToInt32(string str)
		{
			char[] c = str.ToCharArray();
			bool bSigned = false;
			int nRet = 0;
			for(int i = 0; i < str.Length; i++)
			{
				if(i == 0 && c[0] == '-')
				{
					bSigned = true;
					continue;
				}
				if(c[i] < '0' || c[i]  > '9')
					break;
				else
				{
					nRet *= 10;
					nRet += c[i] - '0';
				}
			}
			if(bSigned)
				nRet *= -1;
			return nRet;
		}
		
		/// <summary>
		/// Builds every digit into one integer value and divides once by 10 per digit after the
		/// point. For example, "-12.5" collects 125 with nExp 10 and returns -12.5. Only '.' is
		/// accepted as the point; a second '.' is ignored and any other character ends parsing.
		/// </summary>
		public double StrToDouble(string str)
		{
			char[] c = str.ToCharArray();
			bool bDecimal = false, bSigned = false;
			int nExp = 1;
			double nRet = 0;
			for(int i = 0; i < str.Length; i++)
			{
				if(i == 0 && c[0] == '-')
					bSigned = true;
				else if(c[i] >= '0' && c[i]  <= '9')
				{
					nRet *= 10;

					nRet += c[i] - '0';
					if(bDecimal)
						nExp *= 10;
				}
				else if(c[i] == '.')
					bDecimal = true;
				else
					break;
			}
			nRet /= nExp;
			if(bSigned)
				nRet *= -1;
			
			return nRet;
		}
		
		/// <summary>
		/// Writes each character as two hex digits, comma-separated, inside angle brackets; "A"
		/// (65) becomes "&lt;41&gt;". Only characters below 256 fit in two digits.
		/// </summary>
		public string StrReadable(string str) // convert str to printable format
		{
			int n;
			string strRet = "<";
			for(int i = 0; i < str.Length; i++)
			{
				n = str[i] / 16 + '0';
				if(n > '9')
					n = n - '9' + 'A' - 1;
				
				strRet +=  (char)n;
				n = str[i] % 16 + '0';
				if(n > '9')
					n = n - '9' + 'A' - 1;
				
				strRet += (char)n;
				if(i < str.Length - 1)
					strRet += ",";
			}
			strRet += ">";
			return strRet;
		}
		
		/// <summary>
		/// Overwrites the character at nPos with CharDecode(nDat) and leaves the string unchanged
		/// when nPos is past the end. For example, "ABC" with nDat 3 and nPos 1 becomes "ACBC"
		/// after the insert and "ACC" after the old character is dropped.
		/// </summary>
		public string StrSetCharEncode(string strDat, int nDat, int nPos) // u8 encoding
		{
			string str = "";
			str += CharDecode(nDat);
			if(nPos < strDat.Length)
			{
				strDat = strDat.Insert(nPos,str);
				// After the insert, the character that was at nPos has moved to nPos + 1, and this
				// skips it.
				strDat = strDat.Substring(0, nPos + 1) + strDat.Substring(nPos + 2);
			}
			
			return strDat;
		}

		/// <summary>
		/// Returns -1 for an index past the end; every element must be a boxed int.
		/// </summary>
		public int GetArrayInt(ArrayList nTarget, int nID)
		{
			if(nID < nTarget.Count)
				return (int)nTarget[nID];
			return -1;
		}
		
		/// <summary>
		/// Copies only the element references, so both lists share any reference-type elements.
		/// </summary>
		public ArrayList CopyArray(ArrayList arraySource)
		{
			ArrayList arrayTarget = new ArrayList();
			for(int i = 0; i < arraySource.Count; i++)
				arrayTarget.Add(arraySource[i]);
			
			return arrayTarget;
		}
		
		/// <summary>
		/// Writes nNum as up to four base-96 digits, most significant first, each offset by
		/// 32 so every digit is a byte from 32 to 127. Leading zero digits come out as spaces
		/// and are stripped, and zero itself becomes a single space. Only values up to 96^4 - 1
		/// (84934655) fit. Example: 100 = 1*96 + 4 gives "!$", bytes 33 and 36.
		/// </summary>
		public string ConvNumToAscStr(int nNum) // u8 encoding
		{
			int nExp = 3;
			int nPow;
			string strTemp = "";
			for(; nExp >= 0; nExp--)
			{
				nPow = (int)Math.Pow(96, nExp);
				byte nDat;
				if(nExp == 0)
					nDat = (byte)nNum;
				else if(nNum >= nPow)
				{
					nDat = (byte)(nNum / nPow);
					// Removes the value of this digit so lower positions see only the remainder;
					// 100 at power 96 leaves 4.
					nNum -= nDat * nPow;
				}
				else
					nDat = 0;
				
				strTemp += (char)(nDat + 32);
			}
			nExp = 0;
			for(; nExp < strTemp.Length; nExp++)
			{
				if(strTemp[nExp] != ' ')
					break;
			}
			// A negative length makes SubString return everything from the first non-space digit
			// on.
			strTemp = SubString(strTemp, nExp, -1);
			
			if(strTemp == "")
				strTemp = " ";
			
			return strTemp;
		}
		
		/// <summary>
		/// nDigit counts from the least significant digit at 0. A digit beyond the encoded length
		/// returns 32, the byte for a zero digit. For 100, digit 0 is 36, digit 1 is 33 and
		/// digit 2 is 32.
		/// </summary>
		public byte ConvNumToAsc(int nNum, int nDigit) // u8 encoding
		{
			string strTemp = ConvNumToAscStr(nNum);
			if(nDigit < strTemp.Length)
				return (byte)strTemp[strTemp.Length - nDigit - 1];
			return 32;
		}
		
		/// <summary>
		/// The least significant base-96 digit of nNum, as one frame byte.
		/// </summary>
		public byte ConvNumToAsc(int nNum) // u8 encoding
		{
			return ConvNumToAsc(nNum, 0);
		}
		
		/// <summary>
		/// Reads nDigits bytes as base-96 digits, most significant first, reversing
		/// ConvNumToAscStr; bytes 33 and 36 give 1*96 + 4 = 100. The buffer must hold nIdx +
		/// nDigits bytes.
		/// </summary>
		public int ConvAscToNum(byte[] nBuf, int nIdx, int nDigits) // u8 encoding
		{
			int nRet = 0;
			for(int i = 0; i < nDigits; i++)
			{
				nRet *= 96;
				nRet += nBuf[nIdx + i] - 32;
			}
			return nRet;
		}
		
		/// <summary>
		/// Elements must be boxed ints. Positions past the end still shift the total but add
		/// nothing, so [33] read with 2 digits gives 96.
		/// </summary>
		public int ConvAscToNum(ArrayList nArray, int nIdx, int nDigits) // u8 encoding
		{
			int nRet = 0;
			for(int i = 0; i < nDigits; i++)
			{
				nRet *= 96;
				if(nIdx + i < nArray.Count)
					nRet += (int)nArray[nIdx + i] - 32;
			}
			return nRet;
		}

		/// <summary>
		/// Returns the character's index in strCharCode; unknown characters give 0, the same as a
		/// space.
		/// </summary>
		public int CharEncode(char nChar) // u16 encoding
		{
			for(int i = 0; i < strCharCode.Length; i++)
			{
				if(nChar == strCharCode[i])
					return i;
			} 
			return 0;
		}
		
		/// <summary>
		/// Always returns exactly nLen characters, each one the table index plus 1 so no code is 0.
		/// Input past nLen is dropped. Unknown characters and the padding after the input both
		/// become code 1, a space; "AB" with nLen 4 gives codes 2, 3, 1, 1.
		/// </summary>
		public string StrEncode(string str, int nLen) // u16 encoding
		{
			int i, j;
			string strRet = "";
			for(i = 0; i < nLen; i++)
			{
				if(i < str.Length)
				{
					for(j = 0; j < strCharCode.Length; j++)
					{
						if(str[i] == strCharCode[j])
						{
							strRet += (char)(j + 1);
							break;
						}
					}
					if(j >= strCharCode.Length)
						strRet += '\u0001';
				}
				else
					strRet += '\u0001';
			}
			return strRet;
		}
		
		public	string StrSpaceConv(string str) //  replaces ' ' s in a string by Underscore
		{
			string strTemp = "";
			for(int i = 0; i < str.Length; i++)
			{
				if(str[i] == ' ')
					strTemp += '_';
				else
					strTemp += str[i];
			}
			return strTemp;
		}
		
		/// <summary>
		/// Removes only trailing spaces; a string of spaces only, or an empty one, gives "".
		/// </summary>
		public	string StrShrink(string str) // eliminates trailing ' 's
		{
			for(int i = str.Length - 1; i >= 0; i--)
			{
				if(str[i] != ' ')
					return SubString(str, 0, i + 1);
			}
			return "";
		}
		
		public	string StrExpand(string str, int nChar) // appends ' 's to string to fill the string length to nChar (e.g StrExpand("Hello", 8) = "Hello   "
		{
			string strTemp = str;
			// A string already nChar or longer comes back unchanged.
			for(int i = 0; i < nChar - str.Length; i++)
				strTemp += " ";
			
			return strTemp;
		}
		
		/// <summary>
		/// The inverse of CharEncode; indexes outside the table give a space.
		/// </summary>
		public char CharDecode(int nNum) // u16 decoding
		{
			if(nNum >= 0 && nNum < strCharCode.Length)
			 	return strCharCode[nNum];
			return ' ';
		}
		
		/// <summary>
		/// Maps code c back to strCharCode[c - 1] and skips codes past the table. Trailing spaces
		/// are trimmed, so the padding from StrEncode disappears: the codes for "AB" with nLen 4
		/// come back as "AB".
		/// </summary>
		public string StrDecode(string str)// u16 decoding
		{
			int i;
			string strRet = "";
			for(i = 0; i < str.Length; i++)
			{
				if(str[i] - 1 < strCharCode.Length)
					strRet += strCharCode[str[i] - 1];
			}
			for(i = strRet.Length - 1; i >= 0; i--)
			{
				if(strRet[i] != ' ') 
					break;
				strRet = strRet.Substring(0, i);
			}
			return strRet;
		}
		
		/// <summary>
		/// Row i is the substitution alphabet for password position i: character j of
		/// strCharPasswordDecode is written as character j of that row.
		/// </summary>
		private string[] strCharPasswordEncode = { "ZzYyXxWwVvUuTtSsRrQqPpOoNnMmLlKkJjIiHhGgFfEeDdCcBbAa9876543210",
									 			   "BpCqDrEsFtGuHvIwJxKyLzMaNbOcPdQeRfSgThUiVjWkXlYmZn0o1A23456789",
									 			   "ZYXWVUTSRaQbPOcNdMeLfKgJhIiHjGkFlEmDnCoBpAq9r8s7t6u5v4w3x2y1z0",
									 			   "9A8B7C6D5E4F3G2H1I0JzKyLxMwNvOuPtQsRrSqTpUoVnWmXlYkZjaibhcgdef"};

		/// <summary>
		/// The result is always nPasswordLen characters long. A character missing from the
		/// alphabet, or a position past the end of a shorter input, takes the placeholder for that
		/// position.
		/// </summary>
		public string PasswordEncode(string str) // u64 password encoding direct from strings
		{
			int i, j;
			string strRet = "";
			for(i = 0; i < nPasswordLen; i++)
			{
				for(j = 0; j < strCharPasswordDecode.Length; j++)
				{
					// When the input is shorter than i + 1, this never matches, so j runs to the
					// end and the placeholder is used.
					if(str.Length > i && str[i] == strCharPasswordDecode[j])
						break;
				}
				if(j < strCharPasswordDecode.Length)
					strRet += strCharPasswordEncode[i % nPasswordLen][j];
				else
					strRet += strCharPasswordEncodeNull[i];
			}
			return strRet;
		}
		
		public string PasswordDecode(string str) // u64 password decoding
		{
			int i, j;
			string strRet = "";
			for(i = 0; i < nPasswordLen; i++)
			{
				for(j = 0; j < strCharPasswordDecode.Length; j++)
				{
					// Looks the character up in that position's row and returns the matching
					// alphabet character, so this reverses PasswordEncode.
					if(str.Length > i && str[i] == strCharPasswordEncode[i % nPasswordLen][j])
						break;
				}
				// Decoding stops at the first character missing from its row, such as a
				// placeholder absent from that row. A short password therefore comes back as just
				// its encoded prefix.
				if(j >= strCharPasswordDecode.Length)
					break;
				strRet += strCharPasswordDecode[j];
			}
			return strRet;
		}
		
		/// <summary>
		/// Returns hex digit nDigit, with 0 as the least significant. For 0x1A3 (419), digits 0, 1
		/// and 2 give '3', 'A' and '1'.
		/// </summary>
		public char NumToHex(int nNum, int nDigit)
		{
			int nDat;
			if(nDigit == 0)
				nDat = nNum % 16;
			else if(nDigit == 1)
			{
				// For values below 256, the plain division gives the same digit as the modulo
				// form.
				if(nNum >= 256)
					nDat = (nNum % 256) / 16;
				else
					nDat = nNum / 16;
			}
			else if(nDigit == 2)
			{
				if(nNum >= 4096)
					nDat = (nNum % 4096) / 256;
				else
					nDat = nNum / 256;
			}
			else
				nDat = nNum / 4096;
			
			char c = (char)nDat;
			if(c < 10)
				c += '0';
			else
				c += (char)('A' - 10);
			
			return c;
		}
		
		/// <summary>
		/// Reads a two-character hex byte, high digit first, in either case. '0' and unrecognized
		/// characters count as zero. ('A', '3') gives 163.
		/// </summary>
		public int HexToNum(char nHex1, char nHex0) // u16 encoding
		{
			int nRet = 0;
			if(nHex1 == '1')
				nRet = 16;
			else if(nHex1 == '2')
				nRet = 32;
			else if(nHex1 == '3')
				nRet = 48;
			else if(nHex1 == '4')
				nRet = 64;
			else if(nHex1 == '5')
				nRet = 80;
			else if(nHex1 == '6')
				nRet = 96;
			else if(nHex1 == '7')
				nRet = 112;
			else if(nHex1 == '8')
				nRet = 128;
			else if(nHex1 == '9')
				nRet = 144;
			else if(nHex1 == 'A' || nHex1 == 'a')
				nRet = 160;
			else if(nHex1 == 'B' || nHex1 == 'b')
				nRet = 176;
			else if(nHex1 == 'C' || nHex1 == 'c')
				nRet = 192;
			else if(nHex1 == 'D' || nHex1 == 'd')
				nRet = 208;
			else if(nHex1 == 'E' || nHex1 == 'e')
				nRet = 224;
			else if(nHex1 == 'F' || nHex1 == 'f')
				nRet = 240;
			
			 // Adds the low digit to the high digit's value already in nRet.
			 if(nHex0 == '1')
				nRet += 1;
			else if(nHex0 == '2')
				nRet += 2;
			else if(nHex0 == '3')
				nRet += 3;
			else if(nHex0 == '4')
				nRet += 4;
			else if(nHex0 == '5')
				nRet += 5;
			else if(nHex0 == '6')
				nRet += 6;
			else if(nHex0 == '7')
				nRet += 7;
			else if(nHex0 == '8')
				nRet += 8;
			else if(nHex0 == '9')
				nRet += 9;
			else if(nHex0 == 'A' || nHex0 == 'a')
				nRet += 10;
			else if(nHex0 == 'B' || nHex0 == 'b')
				nRet += 11;
			else if(nHex0 == 'C' || nHex0 == 'c')
				nRet += 12;
			else if(nHex0 == 'D' || nHex0 == 'd')
				nRet += 13;
			else if(nHex0 == 'E' || nHex0 == 'e')
				nRet += 14;
			else if(nHex0 == 'F' || nHex0 == 'f')
				nRet += 15;
			
			return nRet;
		}
		
		// lm80 commands
		
		public enum		COMMANDID		{	CMD_MUTE = 0,
											CMD_SIG_RELATIVELEVEL = 1,
											CMD_SIG_ABSOLUTELEVEL = 2,
											CMD_MIX_ABSOLUTEMIXER = 3,
											CMD_SYS_PRESETRECALL,
											CMD_CUSTOM
										};
		/// <summary>
		/// CmdList, CommandID and CommandDatMax are parallel arrays indexed by COMMANDID, whose
		/// last two members follow on as 4 and 5. Adding a command means adding an entry at the
		/// same place in all three.
		/// </summary>
		public string[] CmdList = {	"Mute",
									"Relative Signal Level",
									"Absolute Signal Level",
									"Absolute Mixer Level",
									"Preset Recall",
									"Custom"};
		/// <summary>
		/// Entries 1 and 4 equal strPortLevelInc and strPortProgRecall, and Custom has an empty
		/// code.
		/// </summary>
		public string[] CommandID = {	"MUT0",
										"#LVL",
										"LVL0",
										"MIX0",
										"%PR0",
										""};
		
		/// <summary>
		/// Holds one value per command, in COMMANDID order.
		/// </summary>
		public ushort[] CommandDatMax = {1, 1, 220, 161, 29, 1};
	}
}
