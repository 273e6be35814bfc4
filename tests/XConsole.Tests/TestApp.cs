using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using XConsole;

/// <summary>
/// Starts the program's main window as WndFrame.OnLoad does, calls its private handlers, and
/// answers the modal boxes a job shows, so that no test waits on a user.
/// </summary>
public static class TestApp
{
	static int nAnswering;
	static System.Threading.Timer watchdog;

	/// <summary>
	/// A modal box that no Answer is handling is cancelled after a few seconds, so that a test
	/// that fails before its answer cannot leave the run waiting.
	/// </summary>
	static TestApp()
	{
		watchdog = new System.Threading.Timer(delegate
		{
			if (nAnswering > 0)
				return;
			foreach (Form form in new List<Form>(EnumForms()))
				if (form.Modal && form.Visible)
					form.BeginInvoke((MethodInvoker)delegate { form.DialogResult = DialogResult.Cancel; });
		}, null, 5000, 5000);
	}

	public static WndFrame Load()
	{
		WndFrame frame = new WndFrame();
		Call(frame, "OnLoad", null, EventArgs.Empty);
		return frame;
	}

	public static object Call(object target, string strMethod, params object[] args)
	{
		MethodInfo method = null;
		foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			if (m.Name == strMethod && m.GetParameters().Length == args.Length)
				method = m;
		try { return method.Invoke(target, args); }
		catch (TargetInvocationException e) { throw e.InnerException; }
	}

	public static T Field<T>(object target, string strField)
	{
		return (T)target.GetType().GetField(strField, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
	}

	/// <summary>
	/// Runs action; each modal form it opens gets handle(form) (which may set fields), then
	/// closes with the result handle returns. Returns the titles and texts seen.
	/// </summary>
	public static List<string> Answer(Func<Form, DialogResult> handle, Action action)
	{
		List<string> seen = new List<string>();
		Timer timer = new Timer();
		timer.Interval = 50;
		timer.Tick += delegate
		{
			foreach (Form form in new List<Form>(EnumForms()))
			{
				if (form.Modal && form.Visible && form.Tag == null)
				{
					form.Tag = "answered";
					string str = form.Text;
					foreach (Control c in form.Controls)
						str += "|" + c.Text;
					seen.Add(str);
					form.DialogResult = handle(form);
				}
			}
		};
		timer.Start();
		nAnswering++;
		try { action(); }
		finally { nAnswering--; timer.Stop(); timer.Dispose(); }
		return seen;
	}

	public static List<string> Answer(DialogResult result, Action action)
	{
		return Answer(delegate (Form f) { return result; }, action);
	}

	/// <summary>
	/// Answers a file dialog (Mono's form of a FileDialog) by typing path and pressing its Open or
	/// Save button; any other modal box gets OK.
	/// </summary>
	public static DialogResult FileAnswer(Form f, string path)
	{
		if (f.GetType().FullName != "System.Windows.Forms.CommonDialog+DialogForm") { return DialogResult.OK; }
		Button ok = null;
		foreach (Control c in f.Controls)
		{
			if (c.GetType() == typeof(ComboBox) && !c.Text.Contains("*.")) { c.Text = path; }
			if (c is Button && (c.Text == "Save" || c.Text == "Open")) { ok = (Button)c; }
		}
		// Lets the dialog's folder listing finish first: closing under it throws on its thread.
		for (int i = 0; i < 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
		ok.PerformClick();
		return f.DialogResult;
	}

	/// <summary>The window of the startup layout with that Str_ID.</summary>
	public static WndUsr Wnd(WndFrame frame, string strID) { return frame.wndUsr[frame.doc.WndIdx("Str_ID", strID)]; }

	/// <summary>The window's control of that type and module (and name, when not null) aimed at nIO/nCh/nAux.</summary>
	public static ModCtl Find(WndFrame frame, WndUsr wnd, string strType, string strMod, string strName, int nIO, int nCh, int nAux)
	{
		for (int j = 0; j < frame.doc.WndCtlCount(wnd.nWndID); j++)
		{
			ModCtl m = wnd.modCtl[j];
			Ctl ctl = frame.doc.ctl[m.nCtlID];
			if (m.StrType() == strType && ctl.GetParamStr("Str_Module") == strMod && (strName == null || ctl.GetParamStr("Str_Name") == strName)
				&& m.nIO == nIO && m.nCh == nCh && m.nAux == nAux) return m;
		}
		return null;
	}

	static IEnumerable<Form> EnumForms()
	{
		foreach (Form f in Application.OpenForms)
			yield return f;
	}
}
