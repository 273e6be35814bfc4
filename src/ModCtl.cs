using System;
using System.Drawing;
using System.Windows.Forms;

namespace XConsole
{
	//****************************************** ModCtl(Control)
	public class ModCtl : UserControl
	{
		private WndUsr parent;
		private Doc doc;
		private Sys sys;
		public int nID, nCtlID, nDev, nIO, nCh, nAux;
		public Color colorOff, colorOn, colorTextOff, colorTextOn;
		public bool bVertical, bTextClicked, bTextModified, bHighlight, bSelect, bMove, bBtnPressed;
		public int nCount, nDatMax, nDat, nTextLength, nEQCtlNum, nXCtlNum;
		public int nFocusID, nFocusLeft, nFocusRight, nFocusUp, nFocusDown;
		public String strName = "";
		public TextBox textBox = new TextBox();

		public ModCtl(WndUsr _parent, Doc _doc, Sys _sys, int _nID)
		{
			parent = _parent; doc = _doc; sys = _sys; nID = _nID;
		}

		public void Init(int _nCtlID, int _nDev, int _nIO, int _nCh, int _nAux)
		{
			nCtlID = _nCtlID; nDev = _nDev; nIO = _nIO; nCh = _nCh; nAux = _nAux;
		}

		public String StrType() { return doc.ctl[nCtlID].strType; }
		public void SetDat(int n) { nDat = n; }
		public void SetText(String s) { strName = s; }
		public void KeyEnter() { }
		public void BtnRelease() { bBtnPressed = false; }
		public void Block(bool bOn) { }
		public void ScreenRedraw() { Invalidate(); }
	}
}
