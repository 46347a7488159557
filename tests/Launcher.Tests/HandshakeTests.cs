using LauncherCore;
using Xunit;

namespace Launcher.Tests
{
	// The version check, accession, verify and the package download, through FormMain.
	public class HandshakeTests : LauncherTest
	{
		[Fact]
		public void VersionAndAccessionLeadToTheDownloadIntoTheCache()
		{
			Server().Start();
			Uncache();
			
			using (new TestForm())
				Assert.True(Pump(() => Updater.IsCached(Package)));
			
			Assert.Equal(0, dialogs);
			Assert.Equal(Package, Defines.target_name);
			Assert.Equal("stub", Defines.launcher_postfix);
		}
		
		[Fact]
		public void ServerDownBringsTheDialogAndOkRetries()
		{
			// Built so that Defines.server names its port, but started only when the first dialog
			// appears, so the first attempt fails and the retry finds the server running.
			GameServer.GameServer down = Server();
			Uncache();
			
			using (new TestForm())
				Assert.True(Pump(() => Updater.IsCached(Package), () => down.Start()));
			
			Assert.Equal(1, dialogs);
		}
		
		[Fact]
		public void RefusedChannelBringsTheDialogAndOkRetries()
		{
			Server().Start();
			Defines.channel = "unknown";
			Uncache();
			
			using (new TestForm())
				Assert.True(Pump(() => Updater.IsCached(Package), () => Defines.channel = GameServer.GameServer.Channel));
			
			Assert.Equal(1, dialogs);
		}
		
		[Fact]
		public void RefusedTokenStillLeadsToTheDownload()
		{
			// Only "secret" is accepted, so verify is refused, yet no dialog comes up and the
			// download still happens.
			Server("secret").Start();
			Defines.token = "wrong";
			Uncache();
			
			using (new TestForm())
				Assert.True(Pump(() => Updater.IsCached(Package)));
			
			Assert.Equal(0, dialogs);
		}
	}
}
