/*
 * Defines the parameter key names and the default parameter lists for windows, controls, modules
 * and fader data. Each object keeps its values in the strParam list inherited from CtlBase as
 * "Key:value" strings. The Info classes hold only constant keys and helpers, and the data classes
 * (Dat, Wnd, Mod, Ctl) read and write entries under those keys. Each data class's Init clears
 * strParam, and Wnd and Ctl then refill it with defaults, so Init must run before any parameter is
 * read. DatInfo converts between a full fader key such as "Int_MUT0" and its short code "MUT0".
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Reflection;

namespace XConsole
{
// 【Fader Communication Info】 - Data Info
	//-------------------------------------------- Data Info
	public class DatInfo : CtlBase
	{
		// Fader Comm Parameter List
		public const String strNCH0	= "Int_NCH0";
		/// <summary>
		/// Every fader key is "Int_" followed by a four-character code, which is the form
		/// GetTitleFromMod builds and GetModFromTitle splits apart.
		/// </summary>
		public const String strMUT0	= "Int_MUT0";
		public const String strMTR0	= "Int_MTR0";
		public const String strMIC0	= "Int_MIC0";
		public const String strLVL0	= "Int_LVL0";
		public const String strPOL0	= "Int_POL0";
		public const String strDLY0	= "Int_DLY0";
		public const String strDLY1	= "Int_DLY1";
		public const String strDLY2	= "Int_DLY2";
		public const String strDLY3	= "Int_DLY3";
		public const String strEQT0	= "Int_EQT0";
		public const String strEQF0	= "Int_EQF0";
		public const String strEQL0	= "Int_EQL0";
		/// <summary>
		/// EQB0 and EQb0 differ only in letter case, and string == compares case-sensitively, so
		/// they are two separate keys.
		/// </summary>
		public const String strEQB0	= "Int_EQB0";
		public const String strEQb0	= "Int_EQb0";
		public const String strCMT0	= "Int_CMT0";
		public const String strCMA0	= "Int_CMA0";
		public const String strCMR0	= "Int_CMR0";
		public const String strCMX0	= "Int_CMX0";
		public const String strLMT0	= "Int_LMT0";
		public const String strLMA0	= "Int_LMA0";
		public const String strLMR0	= "Int_LMR0";
		public const String strPLT0	= "Int_PLT0";
		public const String strPLR0	= "Int_PLR0";
		public const String strXRT0	= "Int_XRT0";
		public const String strXRF0	= "Int_XRF0";
		public const String strXRS0	= "Int_XRS0";
		public const String strXTP0	= "Int_XTP0";
		public const String strXFE0	= "Int_XFE0";
		public const String strXFF0	= "Int_XFF0";
		public const String strMIX0	= "Int_MIX0";
		
		/// <summary>
		/// These keys repeat the EQL and EQb codes with index 1 instead of 0.
		/// </summary>
		public const String strEQL1	= "Int_EQL1";
		public const String strEQb1	= "Int_EQb1";

		//********************************************** GetModFromTitle
		public String GetModFromTitle(String strTitle)
		{
			// The start position is one past the first underscore, so "Int_EQL0" gives 4 and the
			// code after it. A title with no underscore gives -1 here and start 0, and the whole
			// title is passed on.
			int i=strTitle.IndexOf('_');
			i+=1;
			if(i>=0)
				return sys.SubString(strTitle,i,-1);
			return "";		
		}

		//********************************************** GetTitleFromMod
		public String GetTitleFromMod(String strMod)
		{
			// This reverses GetModFromTitle for "Int_" keys only, so "EQL0" becomes "Int_EQL0".
			// Keys with other prefixes such as "Dbl_" do not round-trip through these two methods.
			String strTitle="Int_";
			return strTitle+strMod;
		}		

	}

	//****************************************** Dat(Data Communication)
	public class Dat : CtlBase
	{
		private DatInfo datInfo=new DatInfo();
	
		public int nChID;
		/// <summary>
		/// Init sets bIO but leaves nChID as it was, so callers must set the channel separately.
		/// </summary>
		public bool bIO;

		//********************************************** Init
		public void Init(bool _bIO)
		{
			bIO=_bIO;
			// Unlike Wnd and Ctl, Dat adds no defaults and starts with an empty parameter list.
			strParam.Clear();
		}

		//********************************************** Constructor
		public Dat()
		{
		}

	}

// 【WndInfo】 - Window Info
	//-------------------------------------------- Wnd Info
	public class WndInfo
	{
	
		/// <summary>
		/// Several of these key strings match the CtlInfo keys exactly, such as "Rect_Window",
		/// "Str_Name" and the four target keys, so windows and controls store those values under
		/// the same names.
		/// </summary>
		public const String strWnd	= "Rect_Window";
		public const String strID	= "Str_ID";
		public const String strName	= "Str_Name";
		public const String strColorTop	= "Color_Top";
		public const String strColorBottom	= "Color_Bottom";
		
		public const String strTargetDev	= "Int_TargetDev";
		public const String strTargetIO		= "Int_TargetIO";
		public const String strTargetCh		= "Int_TargetCh";
		public const String strTargetAux	= "Int_TargetAux";
	}

	//****************************************** Wnd(Window Data)
	public class Wnd : CtlBase
	{
	
		public int nID;
		/// <summary>
		/// This ArrayList is untyped. Its entries must be cast on read, and Init empties it.
		/// </summary>
		public ArrayList nChildCtlID;
				
		//********************************************** Constructor
		public Wnd()
		{
			// The list is allocated here so that Init can call Clear on it without a null check.
			nChildCtlID=new ArrayList();		
		}		
		
		//********************************************** Init
		public void Init(int _nID)
		{
			nID=_nID;
			nChildCtlID.Clear();
			strParam.Clear();
			// Each default is one "Key:value" string, and list values are comma-separated. The
			// window starts at 0,0 with 1000 and 750 as the next two numbers.
			strParam.Add (WndInfo.strWnd + ":0,0,1000,750");
			strParam.Add (WndInfo.strID +":");
			strParam.Add (WndInfo.strName +":");
			// The top colour defaults to the RGB triple 192,192,192 and the bottom colour to
			// 0,0,0.
			strParam.Add (WndInfo.strColorTop +":192,192,192");
			strParam.Add (WndInfo.strColorBottom +":0,0,0");
			strParam.Add (WndInfo.strTargetDev +":0");
			strParam.Add (WndInfo.strTargetIO +":0");
			strParam.Add (WndInfo.strTargetCh +":0");
			strParam.Add (WndInfo.strTargetAux +":0");
		}

	}

// 【Mod】 - Module
	//-------------------------------------------- Module Info
	public class ModInfo
	{
		public const String strModule				= "Str_Module";
		public const String strDetails				= "Str_Details";
		public const String strSampling				= "Int_Sampling";
		public const String strSelection			= "Str_Selection";
			
		public const String strUnit					= "Str_Unit";
		
		/// <summary>
		/// Int_DataSections goes with three numbered sets of min, max and step keys, one set per
		/// section index 1 to 3.
		/// </summary>
		public const String strDataSections			= "Int_DataSections";
		
		public const String strDataMin1				= "Dbl_DataMin1";
		public const String strDataMax1				= "Dbl_DataMax1";
		public const String strDataSteps1			= "Int_DataSteps1";
		
		public const String strDataMin2				= "Dbl_DataMin2";
		public const String strDataMax2				= "Dbl_DataMax2";
		public const String strDataSteps2			= "Int_DataSteps2";
	
		public const String strDataMin3				= "Dbl_DataMin3";
		public const String strDataMax3				= "Dbl_DataMax3";
		public const String strDataSteps3			= "Int_DataSteps3";

		public const String strDataDefault			= "Int_DataDefault";
		
		/// <summary>
		/// A second parallel set with the _96 suffix repeats the min, max, step and default keys
		/// for the three sections.
		/// </summary>
		public const String strDataMin1_96			= "Dbl_DataMin1_96";
		public const String strDataMax1_96			= "Dbl_DataMax1_96";
		public const String strDataSteps1_96		= "Int_DataSteps1_96";
		
		public const String strDataMin2_96			= "Dbl_DataMin2_96";
		public const String strDataMax2_96			= "Dbl_DataMax2_96";
		public const String strDataSteps2_96		= "Int_DataSteps2_96";
	
		public const String strDataMin3_96			= "Dbl_DataMin3_96";
		public const String strDataMax3_96			= "Dbl_DataMax3_96";
		public const String strDataSteps3_96		= "Int_DataSteps3_96";

		public const String strDataDefault_96		= "Int_DataDefault_96";		

		public const String strDecimal				= "Int_Decimal";
		public const String strDataScale			= "Int_DataScale";
		
		public const String strChFlag				= "Bool_ChFlag";
		public const String strAuxFlag				= "Bool_AuxFlag";
		
		public const String strCommControl			= "Int_CommControl";
	}
	
	//****************************************** Mod
	public class Mod : CtlBase
	{
		public int nID;

		//********************************************** Init
		public void Init(int _nID)
		{
			nID=_nID;
			strParam.Clear();
		}		

		//********************************************** TypeSelection
		public bool TypeSelection()
		{
			// The module counts as a selection type when its Str_Selection parameter produces at
			// least one entry. An empty or absent list returns false.
			ArrayList strAry=GetParamStrArray(ModInfo.strSelection);
			if(strAry.Count>0)
				return true;			
			return false;
		}

		//********************************************** GetSelectionStr
		public String GetSelectionStr(int nDat)
		{
			ArrayList strAry=GetParamStrArray(ModInfo.strSelection);
			// Indexes outside 0..Count-1 return an empty string instead of throwing. With two
			// entries, index 2 or -1 both give "".
			if(nDat>=0 && nDat<strAry.Count)
				return (String)strAry[nDat];
			return "";
		}		

	}

// 【CtlInfo】 - Control Info
	//-------------------------------------------- Control Info
	public class CtlInfo
	{
		/// <summary>
		/// strTypeWnd names windows, and the other six constants name control types.
		/// </summary>
		public const String strTypeWnd			= "Window";
		public const String strTypeBtn			= "Button";
		public const String strTypeFader		= "Fader";
		public const String strTypeShuttle		= "Shuttle";
		public const String strTypeMeter		= "Meter";
		public const String strTypeLabel		= "Label";
		public const String strTypeGraph		= "Graph";
			
		public const String strWnd				= "Rect_Window";
		public const String strName				= "Str_Name";
		public const String strModule			= "Str_Module";
		public const String strTargetDev		= "Int_TargetDev";
		public const String strTargetIO			= "Int_TargetIO";
		public const String strTargetCh			= "Int_TargetCh";
		public const String strTargetAux		= "Int_TargetAux";
		public const String strSecurity			= "Int_Security";
		public const String strColorOff			= "Color_Off";
		public const String strColorOn			= "Color_On";
		public const String strColorTextOff		= "Color_TextOff";
		public const String strColorTextOn		= "Color_TextOn";
		public const String strChildID			= "Str_ChildID";
		public const String strProcess			= "Str_Process";
		public const String strVertical			= "Bool_Vertical";
		public const String strTextLength		= "Int_TextLength";
		public const String strCount			= "Int_Count";
		public const String strFocusID			= "Int_Focus";
		
		public bool StrTypeValid(String str)
		{
			// Only the six control types are accepted, and the comparison is an exact,
			// case-sensitive match. "Window" therefore returns false, as do "button" and null.
			if(str==strTypeBtn)
				return true;
			if(str==strTypeFader)
				return true;
			if(str==strTypeShuttle)
				return true;
			if(str==strTypeMeter)
				return true;
			if(str==strTypeLabel)
				return true;
			if(str==strTypeGraph)
				return true;
			return false;
		}
	}
	
	//****************************************** Control Data
	public class Ctl : CtlBase
	{
		public int			nID;
		public String		strType="";

		//********************************************** Init
		public void Init(int _nID,String _strType)
		{
			// strType is stored as given and not checked with StrTypeValid here.
			nID=_nID;
			strType=_strType;
			strParam.Clear();
			// A new control defaults to position 0,0 with 40 and 40 as the next two numbers. Its
			// module, name, child IDs and process start empty.
			strParam.Add(CtlInfo.strWnd			+ ":0,0,40,40");
			strParam.Add(CtlInfo.strModule		+ ":");

			strParam.Add(CtlInfo.strTargetDev	+ ":0");
			strParam.Add(CtlInfo.strTargetIO	+ ":0");
			strParam.Add(CtlInfo.strTargetCh	+ ":0");
			strParam.Add(CtlInfo.strTargetAux	+ ":0");

			strParam.Add(CtlInfo.strSecurity	+ ":0");

			strParam.Add(CtlInfo.strName		+ ":");
			// The off and on fill colours default to black and both text colours to white, so a
			// new control shows white text on black in either state.
			strParam.Add(CtlInfo.strColorOff	+ ":0,0,0");
			strParam.Add(CtlInfo.strColorOn		+ ":0,0,0");
			strParam.Add(CtlInfo.strColorTextOff+ ":255,255,255");
			strParam.Add(CtlInfo.strColorTextOn	+ ":255,255,255");

			// By these defaults the control is vertical ("1"), has a count of 4 and a text length
			// of 8.
			strParam.Add(CtlInfo.strVertical	+ ":1");
			strParam.Add(CtlInfo.strCount		+ ":4");

			strParam.Add(CtlInfo.strTextLength	+ ":8");
			
			strParam.Add(CtlInfo.strChildID		+ ":");
			strParam.Add(CtlInfo.strProcess		+ ":");
			// The focus value holds five comma-separated zeros.
			strParam.Add(CtlInfo.strFocusID		+ ":0,0,0,0,0");
		}
	}
}
