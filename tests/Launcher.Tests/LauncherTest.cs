using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using LauncherCore;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Launcher.Tests
{
	// A FormMain whose frames the test draws itself.
	public class TestForm : FormMain
	{
		public Bitmap Frame(float deltaTime)
		{
			Bitmap frame = new Bitmap(Width, Height);
			using (Graphics graphics = Graphics.FromImage(frame)) OnRenderLayered(graphics, deltaTime);
			return frame;
		}
		
		public Control Find(string name) { return Controls.Find(name, false)[0]; }
	}
	
	// Each test gets the launcher's static state fresh, a data directory of the tests' own and, when it asks, the stand-in server.
	public abstract class LauncherTest : IDisposable
	{
		public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
		public static readonly string GameFile = Path.Combine(Dir, "Game.exe");
		public static readonly string ConfigHome = Path.Combine(Path.GetTempPath(), "launcher-tests");
		public static readonly string Package = MD5Helper.GenerateFile(GameFile);
		public const string Closed = "http://127.0.0.1:1";
		
		protected GameServer.GameServer server;
		protected int dialogs;
		
		static LauncherTest()
		{
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ConfigHome);
		}
		
		protected LauncherTest()
		{
			Defines.server = Closed;
			Defines.channel = GameServer.GameServer.Channel;
			Defines.token = null;
			Defines.launcher_update_exists = false;
			Defines.launcher_postfix = null;
		}
		
		// The stand-in server, not yet started, on a port of its own; the launcher is pointed at it.
		protected GameServer.GameServer Server(params string[] tokens)
		{
			int port = new Random().Next(20000, 40000);
			Defines.server = "http://127.0.0.1:" + port;
			return server = new GameServer.GameServer(port, GameFile, tokens, false);
		}
		
		protected static void Uncache()
		{
			File.Delete(Updater.GetCachePath(Package));
		}
		
		// Runs the UI thread's messages until done; each dialog that comes up meanwhile is counted, handed to
		// onDialog and answered OK (Cancel would end the test process).
		protected bool Pump(Func<bool> done, Action onDialog = null)
		{
			using (System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 100 })
			{
				answer.Tick += delegate
				{
					Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
					if (dialog == null) return;
					dialogs++;
					if (onDialog != null) onDialog();
					dialog.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
				};
				answer.Start();
				
				Stopwatch watch = Stopwatch.StartNew();
				while (!done() && watch.ElapsedMilliseconds < 20000)
				{
					Application.DoEvents();
					Thread.Sleep(10);
				}
			}
			return done();
		}
		
		protected static Process Run(string exe, string arguments)
		{
			ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments)
				{ UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = Dir };
			info.EnvironmentVariables["XDG_CONFIG_HOME"] = ConfigHome;
			return Process.Start(info);
		}
		
		public void Dispose()
		{
			if (server != null) server.Stop();
		}
	}
}
