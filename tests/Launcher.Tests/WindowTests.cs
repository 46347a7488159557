/*
 * Exercises both the built launcher process and the form in-process. TestForm's Find reaches
 * controls by name, and Frame gives a rendered Bitmap for a time step, whose pixels the tests
 * compare.
 */
using System;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using App.Resources;
using LauncherCore;
using Xunit;

namespace Launcher.Tests
{
	// The start, the window, the loading screen, the browser feature, the log and the single instance.
	public class WindowTests : LauncherTest
	{
		// As a user starts it, against the stand-in server on the port of the shipped App.config, with a token it accepts.
		[Fact]
		public void StartedLauncherDownloadsThePackage()
		{
			GameServer.GameServer shipped = new GameServer.GameServer(8480, GameFile, new[] { "secret" }, false);
			shipped.Start();
			Uncache();
			
			// Launcher.exe is started with token=secret, the name=value form that Program reads
			// with ArgumentReader.
			using (System.Diagnostics.Process launcher = Run(Path.Combine(Dir, "Launcher.exe"), "token=secret"))
			{
				try
				{
					Assert.True(SpinWait.SpinUntil(() => Updater.IsCached(Package), 30000));
				}
				finally
				{
					launcher.Kill();
					shipped.Stop();
				}
			}
		}
		
		// Minimizing is not seen here: Xvfb runs no window manager to take the request.
		[Fact]
		public void ButtonsSwapTheirImagesOnHoverAndCloseEnds()
		{
			TestForm form = new TestForm();
			form.Show();
			
			foreach (string name in new[] { "button_close", "button_minimize" })
			{
				Control button = form.Find(name);
				// Samples a pixel two in from the button's top-left corner on a freshly rendered
				// frame, disposing each frame.
				Func<Color> pixel = () => { using (Bitmap frame = form.Frame(0)) return frame.GetPixel(button.Left + 2, button.Top + 2); };
				Color normal = pixel();
				
				Raise(button, "OnMouseEnter");
				// While the button is hovered, that pixel must equal pixel (2, 2) of the matching
				// _entered image, so the button draws that image at its own position.
				Assert.Equal((name == "button_close" ? AppResources.Close_entered() : AppResources.Minimize_entered()).GetPixel(2, 2), pixel());
				Raise(button, "OnMouseLeave");
				Assert.Equal(normal, pixel());
			}
			
			((Button)form.Find("button_close")).PerformClick();
			Assert.True(form.IsDisposed);
		}
		
		static void Raise(Control control, string handler)
		{
			// OnMouseEnter and OnMouseLeave are protected, so reflection calls them on the control
			// in place of a real pointer.
			typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
		}
		
		// Nothing downloads here, so the bar eases toward 70% (download done) plus 30% of the launch progress (none yet).
		[Fact]
		public void LoadingScreenEasesTheBarTowardDownloadAndLaunchProgress()
		{
			// Resets Updater's private progress to 0, so the target is exactly 70%.
			typeof(Updater).GetMethod("SetProgress", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { 0f });
			
			using (TestForm form = new TestForm())
			{
				form.CB_Call_Gamecenter("start", Package);
				Control bar = form.Find("editbar_progress");
				Func<Bitmap, float, Color> at = (frame, part) => frame.GetPixel(bar.Left + (int)(bar.Width * part), bar.Top + bar.Height / 2);
				
				// At the first frame the bar has not eased to the middle, so 50% and 90% still
				// show the same colour.
				using (Bitmap first = form.Frame(0.05f))
					Assert.Equal(at(first, 0.9f), at(first, 0.5f));
				
				for (int i = 0; i < 10; i++) form.Frame(0.05f).Dispose();
				
				using (Bitmap last = form.Frame(0.05f))
				{
					Assert.NotEqual(at(last, 0.1f), at(last, 0.9f));
					// 10% and 65% both lie under the fill and 75% and 90% both lie beyond it, so
					// the fill edge falls between 65% and 75%.
					Assert.Equal(at(last, 0.1f), at(last, 0.65f));
					Assert.Equal(at(last, 0.9f), at(last, 0.75f));
				}
			}
		}
		
		[Fact]
		public void BrowserEmulationIsRegisteredForThisExe()
		{
			new TestForm().Dispose();
			
			object mode = Registry.GetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION",
				Path.GetFileName(Application.ExecutablePath), null);
			
			Assert.Equal(7000, mode);
		}
		
		[Fact]
		public void AppendLogAddsATimedLineToTodaysLog()
		{
			ShellHelper.AppendLog("error one");
			ShellHelper.AppendLog("error two");
			
			string[] lines = File.ReadAllLines(Path.Combine(Updater.DataDirectory(), "logs", DateTime.Now.ToString("yyyy-MM-dd") + ".log"));
			
			Assert.Matches(@"^\d\d:\d\d:\d\d error one$", lines[lines.Length - 2]);
			Assert.EndsWith("error two", lines[lines.Length - 1]);
		}
		
		[Fact]
		public void SecondInstanceSignalsTheFirst()
		{
			bool signalled = false;
			
			// The first call takes the instance and gives false. The second, in the same process,
			// reports the instance taken and signals the registered callback.
			Assert.False(ShellHelper.TryAcquireSingleInstance());
			ShellHelper.RegisterExitWait((state, timedOut) => signalled = true);
			Assert.True(ShellHelper.TryAcquireSingleInstance());
			
			Assert.True(SpinWait.SpinUntil(() => signalled, 5000));
		}
	}
}
