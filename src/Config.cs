/*
 * Builds the default application settings as "Key:value" entries in the inherited list, in a fixed
 * order. Init clears the list first, so calling it again restores the defaults rather than
 * appending duplicates that the first-match lookup in CtlBase would hide. Per-device and per-link
 * keys hold one comma-separated item per device or link, built by Items.
 */
using System;

namespace XConsole
{
	//****************************************** Config(Application Settings)
	public class Config : CtlBase
	{
		//********************************************** Items
		private String Items(String strItem, int nCount)
		{
			// Repeats strItem nCount times joined by commas: Items("0",3) gives "0,0,0", and any
			// nCount below 2 gives the single item.
			String str=strItem;
			for(int i=1; i<nCount; i++)
				str+=","+strItem;
			return str;
		}

		//********************************************** Init
		public void Init()
		{
			int i;
			strParam.Clear();
			// Only the keys made here are read back from a configuration file.
			strParam.Add("Int_DevMax:1");
			strParam.Add("Rect_App:-1,-1,-1,-1");
			strParam.Add("Int_CommType:1");
			strParam.Add("Int_CommOnline:"+Items("0",Sys.nDevMax));
			strParam.Add("Int_CommPort:"+Items("0",Sys.nDevMax));
			strParam.Add("Int_CommIP1:"+Items("127",Sys.nDevMax));
			strParam.Add("Int_CommIP2:"+Items("0",Sys.nDevMax));
			strParam.Add("Int_CommIP3:"+Items("0",Sys.nDevMax));
			strParam.Add("Int_CommIP4:"+Items("1",Sys.nDevMax));
			strParam.Add("Int_DelayTemp:20");
			strParam.Add("Str_DelayUnit:");
			strParam.Add("Int_GraphPlotMin:-20");
			strParam.Add("Int_GraphPlotMax:20");
			String[] strColor={"255,255,0", "0,255,0", "0,255,255", "255,0,255", "255,128,0", "128,128,255", "255,0,0", "255,255,255"};
			for(i=0; i<Sys.nChMax; i++)
				strParam.Add("Color_GraphMag"+(i+1)+":"+strColor[i]);
			for(i=0; i<Sys.nChMax; i++)
				strParam.Add("Color_GraphPhase"+(i+1)+":"+strColor[7-i]);
			String strName="Link1";
			for(i=1; i<Sys.nLinkMax; i++)
				strName+=",Link"+(i+1);
			strParam.Add("Str_LinkName:"+strName);
			String[] strLink={"Enable", "Devices", "IO", "ModMute", "ModGain", "ModPol", "ModDelay", "ModEQ", "ModGEQ", "ModXOver", "ModComp", "ModLimit", "ModMix"};
			foreach(String str in strLink)
				strParam.Add("Int_Link"+str+":"+Items("0",Sys.nLinkMax));
			for(i=0; i<Sys.nLinkGrpMax; i++)
			{
				strParam.Add("Int_LinkDev"+(i+1)+":"+Items("0",Sys.nLinkMax));
				strParam.Add("Int_LinkCh"+(i+1)+":"+Items("0",Sys.nLinkMax));
			}
		}
	}
}
