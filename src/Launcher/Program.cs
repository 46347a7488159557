/*
 * Reads token and runas into Defines and exits at once when TryAcquireSingleInstance reports
 * another instance already running; otherwise it hooks both unhandled-error events to the log and
 * runs FormMain.
 */
using System;
using System.Windows.Forms;
using LauncherCore;

namespace Launcher
{
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			ArgumentReader reader = new ArgumentReader(args);
			Defines.token = reader.GetString("token");
			Defines.runas = reader.GetBool("runas");
			
			if (ShellHelper.TryAcquireSingleInstance()) return;
			
			Application.ThreadException += (sender, e) => ShellHelper.AppendLog(e.Exception.ToString());
			AppDomain.CurrentDomain.UnhandledException += (sender, e) => ShellHelper.AppendLog(e.ExceptionObject.ToString());
			
			FormMain form = new FormMain();
			
			// Another start signalled this one: bring the window back to the front.
			ShellHelper.RegisterExitWait(
				delegate
				{
					// The signal may arrive off the UI thread, so the window change is queued for
					// the form's next frame.
					form.RunOnUiThread(
						delegate
						{
							if (form.WindowState == FormWindowState.Minimized) form.WindowState = FormWindowState.Normal;
							form.Activate();
						});
				});
			
			Application.Run(form);
		}
	}
}
