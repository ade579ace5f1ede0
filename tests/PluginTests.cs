/*
 * Loads the plug-in through its host interface and checks its name, message count and stop.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Obsalin.Tests
{
	public class PluginTests : Host
	{
		[Fact]
		public void Host_loads_the_plugin()
		{
			Load();
			Assert.Equal("T\uFB231", Plugin.Name());
			Assert.Contains(Form, Plugin.PluginForm().Controls.Cast<Control>());
			// ResetCount sets a nonzero count back to zero.
			Form.CountNewMessage = 3;
			Plugin.ResetCount();
			Assert.Equal(0, Form.CountNewMessage);
			Plugin.Stop();
			Pump(() => !Plugin.PluginForm().Visible);
		}
	}
}
