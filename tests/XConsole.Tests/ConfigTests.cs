/*
 * Checks a freshly initialised Config: an absent key, or item index Sys.nDevMax, reads Sys.nError,
 * an unset rectangle has negative Left, writing item 3 zero-fills items 0 to 2, and colours
 * round-trip.
 */
using System.Drawing;
using XConsole;
using Xunit;

public class ConfigTests
{
	[Fact]
	public void AbsentKeyOrItemReadsNegative()
	{
		Config config = new Config();
		config.Init();
		Assert.Equal(Sys.nError, config.GetParamInt("Int_Missing"));
		Assert.Equal(Sys.nError, config.GetParamInt("Int_CommOnline", Sys.nDevMax));
		Assert.True(config.GetParamRect("Rect_App").Left < 0);
		config.SetParamInt("Int_CommOnline", 1, 3);
		Assert.Equal("0,0,0,1", config.GetParamRaw("Int_CommOnline").Substring(0, 7));
		config.SetParamColor("Color_GraphMag1", Color.FromArgb(1, 2, 3));
		Assert.Equal(Color.FromArgb(1, 2, 3), config.GetParamColor("Color_GraphMag1"));
	}
}
