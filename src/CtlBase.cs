/*
 * Stores settings as an ordered list of "Key:value" strings and converts them to and from ints,
 * doubles, rectangles, colours and bools. Each lookup scans the list for the first entry whose
 * text before the first colon equals the key. Getters split the value on commas and pick one item.
 * Setters rebuild the whole entry in place, or append it when the key is absent. Typed getters go
 * through GetParamStr, and typed setters go through SetParamStr or SetParamRaw.
 */
using System;
using System.Collections;
using System.Drawing;

namespace XConsole
{
	//****************************************** CtlBase(Parameter List)
	/// <summary>
	/// Keeps the parameters of a control, window, module or data block as "Key:value" strings. A
	/// value may hold several comma-separated items (one per aux index); an absent key or item
	/// reads as Sys.nError.
	/// </summary>
	public class CtlBase
	{
		/// <summary>
		/// Entries keep the order they were added in; when two share a key, only the first is ever
		/// read or written.
		/// </summary>
		public ArrayList strParam = new ArrayList();
		/// <summary>
		/// Static, so every instance shares one Sys for number and string conversions.
		/// </summary>
		protected static Sys sys = new Sys();

		//********************************************** GetParamIdx
		public int GetParamIdx(String strTitle)
		{
			for(int i=0; i<strParam.Count; i++)
			{
				if(GetParamTitle(i)==strTitle)
					return i;
			}
			return -1;
		}

		//********************************************** GetParamTitle
		public String GetParamTitle(int i)
		{
			String str=(String)strParam[i];
			// The title is the text before the first colon; an entry without a colon is all title.
			int n=str.IndexOf(':');
			if(n<0)
				return str;
			return str.Substring(0,n);
		}

		//********************************************** GetParamRaw
		public String GetParamRaw(int i)
		{
			String str=(String)strParam[i];
			// When there is no colon, IndexOf gives -1, so the whole entry comes back; any later
			// colons stay part of the value.
			return str.Substring(str.IndexOf(':')+1);
		}

		public String GetParamRaw(String strTitle)
		{
			int i=GetParamIdx(strTitle);
			if(i<0)
				return "";
			return GetParamRaw(i);
		}

		//********************************************** SetParamRaw
		public void SetParamRaw(int i, String strValue)
		{
			strParam[i]=GetParamTitle(i)+":"+strValue;
		}

		public void SetParamRaw(String strTitle, String strValue)
		{
			int i=GetParamIdx(strTitle);
			// An unknown key is appended at the end rather than reported.
			if(i<0)
				strParam.Add(strTitle+":"+strValue);
			else
				SetParamRaw(i,strValue);
		}

		//********************************************** GetParamName
		public String GetParamName(String strTitle)
		{
			return sys.SubString(strTitle,strTitle.IndexOf('_')+1,-1);
		}

		//********************************************** GetParamStrArray
		public ArrayList GetParamStrArray(String strTitle)
		{
			ArrayList strAry=new ArrayList();
			String str=GetParamRaw(strTitle);
			// The guard is needed because Split on "" yields one empty item, which would make
			// GetParamCount report 1 for an empty value.
			if(str!="")
				strAry.AddRange(str.Split(','));
			return strAry;
		}

		//********************************************** GetParamCount
		public int GetParamCount(String strTitle)
		{
			return GetParamStrArray(strTitle).Count;
		}

		//********************************************** GetParamStr
		public String GetParamStr(String strTitle)
		{
			return GetParamRaw(strTitle);
		}

		public String GetParamStr(String strTitle, int nPos)
		{
			ArrayList strAry=GetParamStrArray(strTitle);
			if(nPos>=0 && nPos<strAry.Count)
				return (String)strAry[nPos];
			return "";
		}

		//********************************************** SetParamStr
		public void SetParamStr(String strTitle, String strValue)
		{
			SetParamRaw(strTitle,strValue);
		}

		public void SetParamStr(String strTitle, String strValue, int nPos)
		{
			ArrayList strAry=GetParamStrArray(strTitle);
			// Pads missing items with "0": a value of "5" with "7" set at position 2 becomes
			// "5,0,7". An absent key starts from an empty list and is created.
			while(strAry.Count<=nPos)
				strAry.Add("0");
			strAry[nPos]=strValue;
			SetParamRaw(strTitle,String.Join(",",(String[])strAry.ToArray(typeof(String))));
		}

		//********************************************** GetParamInt
		public int GetParamInt(String strTitle)
		{
			return GetParamInt(strTitle,0);
		}

		public int GetParamInt(String strTitle, int nPos)
		{
			// Because of the Trim, an item holding only whitespace counts as blank.
			String str=GetParamStr(strTitle,nPos).Trim();
			if(str=="")
				return Sys.nError;
			return sys.StrToInt32(str);
		}

		//********************************************** SetParamInt
		public void SetParamInt(String strTitle, int nValue)
		{
			SetParamInt(strTitle,nValue,0);
		}

		public void SetParamInt(String strTitle, int nValue, int nPos)
		{
			SetParamStr(strTitle,sys.NumToStr(nValue),nPos);
		}

		//********************************************** GetParamDbl
		public double GetParamDbl(String strTitle, int nPos)
		{
			String str=GetParamStr(strTitle,nPos).Trim();
			if(str=="")
				return Sys.nError;
			return sys.StrToDouble(str);
		}

		//********************************************** Rect
		public Rectangle GetParamRect(String strTitle)
		{
			// Items 0 to 3 are X, Y, width and height; Config's default "-1,-1,-1,-1" reads back
			// as all -1.
			return new Rectangle(GetParamInt(strTitle,0),GetParamInt(strTitle,1),GetParamInt(strTitle,2),GetParamInt(strTitle,3));
		}

		public void SetParamRect(String strTitle, Rectangle rect)
		{
			SetParamRaw(strTitle,rect.X+","+rect.Y+","+rect.Width+","+rect.Height);
		}

		public void SetParamRect(String strTitle, String str)
		{
			SetParamRaw(strTitle,str);
		}

		public void SetLocation(Point p)
		{
			// Reads the CtlInfo.strWnd rectangle, replaces its location and keeps the stored size;
			// SetSize does the reverse.
			SetParamRect(CtlInfo.strWnd,new Rectangle(p,GetParamRect(CtlInfo.strWnd).Size));
		}

		public void SetSize(Size size)
		{
			SetParamRect(CtlInfo.strWnd,new Rectangle(GetParamRect(CtlInfo.strWnd).Location,size));
		}

		//********************************************** Color
		public Color GetParamColor(String strTitle)
		{
			int nR=GetParamInt(strTitle,0), nG=GetParamInt(strTitle,1), nB=GetParamInt(strTitle,2);
			// Any negative item gives black; otherwise &255 keeps the low eight bits, so 300 reads
			// as 44.
			if(nR<0 || nG<0 || nB<0)
				return Color.Black;
			return Color.FromArgb(nR&255,nG&255,nB&255);
		}

		public void SetParamColor(String strTitle, Color color)
		{
			// Alpha is not stored, so colours always read back fully opaque.
			SetParamRaw(strTitle,color.R+","+color.G+","+color.B);
		}

		//********************************************** Bool
		public bool GetParamBool(String strTitle)
		{
			// Only item 0 counts, and only a value above zero is true.
			return GetParamInt(strTitle)>0;
		}

		public void SetParamBool(String strTitle, bool bValue)
		{
			// Replaces the whole value, dropping any other items.
			SetParamRaw(strTitle,bValue?"1":"0");
		}
	}
}
