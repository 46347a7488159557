using System;
using System.IO;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using LauncherCore;
using Xunit;

namespace Launcher.Tests
{
	// Download checks, the page's commands and running the package.
	public class PackageTests : LauncherTest
	{
		[Fact]
		public void DownloadFailsOnAWrongHashOrNoServer()
		{
			Server().Start();
			string wrong = new string('0', 32);
			
			foreach (string url in new[] { Defines.server + "/package/" + Package, Closed })
			{
				HttpDownload download = new HttpDownload();
				bool? result = null;
				download.eventComplete += success => result = success;
				download.StartAsync(url, Updater.GetCachePath(wrong), wrong);
				
				Assert.True(SpinWait.SpinUntil(() => result.HasValue, 10000));
				Assert.False(result.Value);
				Assert.NotEmpty(download.error);
				Assert.False(File.Exists(Updater.GetCachePath(wrong)));
			}
		}
		
		// Start pressed on the page: the package runs once downloaded, with the launcher's arguments, the postfix
		// and the launcher's path, and the launcher ends when it exits. Main is that launcher, run as a process of its own.
		[Fact]
		public void StartCommandRunsThePackageOnceDownloaded()
		{
			Server().Start();
			Uncache();
			
			using (System.Diagnostics.Process launcher = Run(Path.Combine(Dir, "Launcher.Tests.exe"), Defines.server))
			{
				string output = launcher.StandardOutput.ReadToEnd();
				
				Assert.True(launcher.WaitForExit(30000));
				Assert.Contains(Defines.server, output);
				Assert.Contains("postfix=stub", output);
				Assert.Contains("launcher=" + Path.Combine(Dir, "Launcher.Tests.exe"), output);
			}
		}
		
		[STAThread]
		static void Main(string[] args)
		{
			Defines.server = args[0];
			Defines.channel = GameServer.GameServer.Channel;
			
			FormMain form = new FormMain();
			
			// The page's start button, pressed once the page is there (Mono's WebBrowser hangs navigating while hidden).
			System.Windows.Forms.Timer page = new System.Windows.Forms.Timer { Interval = 50 };
			page.Tick += delegate
			{
				if (Defines.target_remote_url == null) return;
				page.Stop();
				form.CB_Call_Gamecenter("start", Package);
			};
			page.Start();
			
			Application.Run(form);
		}
		
		[Fact]
		public void RunPackageWithCallbackCallsBackWhenTheGameExits()
		{
			bool called = false;
			
			Updater.RunPackageWithCallback(GameFile, code => called = true);
			
			Assert.True(SpinWait.SpinUntil(() => called, 10000));
			Assert.Equal(1f, Updater.GetProgress());
		}
		
		[Fact]
		public void TryUseCachedRunsNoPackageThatFailsItsHash()
		{
			File.WriteAllText(Updater.GetCachePath(Package), "not the package");
			
			Assert.False(Updater.TryUseCached(Package));
		}
		
		// No program here opens urls, so an http link that is passed on fails to start; anything else is ignored.
		[Fact]
		public void OnlyHttpLinksAreOpenedFromCommandsAndNewWindows()
		{
			using (TestForm form = new TestForm())
			{
				form.CB_Call_Gamecenter("open", "{\"url\": \"file:///etc/passwd\"}");
				Assert.Throws<Win32Exception>(() => form.CB_Call_Gamecenter("open", "{\"url\": \"http://127.0.0.1:1/\"}"));
			}
			
			WebBrowserExtended web = new WebBrowserExtended();
			ShellHelper.AttachNewWindowBlocker(web);
			object window = null;
			bool cancel = false;
			
			new WebBrowserExtended.EventSink(web).NewWindow3(ref window, ref cancel, 0, "", "javascript:alert(1)");
			
			Assert.True(cancel);
		}
	}
}
