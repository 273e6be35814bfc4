using System.Drawing;
using System.Windows.Forms;
using XConsole;
using Xunit;

public class MsgBoxTests
{
	[Fact]
	public void MsgBoxAnswersOkOrCancel()
	{
		DialogResult result = DialogResult.None;
		var seen = TestApp.Answer(DialogResult.Cancel, delegate { result = new DlgMsgBox("Text?", "Message", Color.Blue, DlgMsgBox.BTN_OKCANCEL).ShowDialog(); });
		Assert.Equal(DialogResult.Cancel, result);
		Assert.Contains("Text?", seen[0]);
	}
}
