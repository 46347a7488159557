/*
 * Process-level helpers: confirm dialogs that either retry or terminate, single-instance
 * signalling through a named event, opening web links, blocking browser pop-ups, and appending to
 * a dated log file.
 */
using System;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using App.Resources;

namespace LauncherCore
{
	internal static class ShellHelper
	{
		private static EventWaitHandle _instance_event;

		static public void KillCurrentProcess() { Process.GetCurrentProcess().Kill(); }

		static public void ShowConfirmDialog(ExitCallback do_func, string title, string message, bool bQuit = true)
		{
			// OK runs the callback when one is given; Cancel kills the process unless bQuit is
			// false.
			if (MessageBox.Show(title + ResourceStrings.GetString20() + message,
				ResourceStrings.GetString21(), MessageBoxButtons.OKCancel) == DialogResult.OK)
			{
				if (do_func != null) do_func();
			}
			else
			{
				if (bQuit) KillCurrentProcess();
			}
		}
		
		static public bool TryAcquireSingleInstance()
		{
			bool result;
			
			// result is createdNew. If it is true, no other instance holds the event and the
			// method returns false. Otherwise the method sets the event to wake the first
			// instance's registered wait and returns true.
			_instance_event = new EventWaitHandle(false, EventResetMode.AutoReset,
				ResourceStrings.GetString22() + Defines.CP_DATA() + Defines.CP_SUFFIX() + ResourceStrings.GetString23(), out result);
			
			if (result) return false;
			
			_instance_event.Set();
			
			return true;
		}
		
		static public void RegisterExitWait(WaitOrTimerCallback waitOrTimerCallback)
		{
			// The timeout is infinite and executeOnlyOnce is false, so the callback fires every
			// time a later instance sets the event. _instance_event must already have been created
			// by TryAcquireSingleInstance.
			ThreadPool.RegisterWaitForSingleObject(_instance_event, waitOrTimerCallback, null, -1, false);
		}
		
		static public void OpenTarget(string url)
		{
			Uri uri;
			
			// Only absolute http and https URLs reach Process.Start; anything else is dropped with
			// no error.
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri)
				|| (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
				return;
			
			Process.Start(url);
		}
		
		static public void AttachNewWindowBlocker(WebBrowserExtended web)
		{
			web.BeforeNewWindow +=
				(sender, e) => {
					WebBrowserExtendedNavigatingEventArgs ex =
						e as WebBrowserExtendedNavigatingEventArgs;
					// Every new-window request is cancelled in the control, and its URL goes
					// through OpenTarget's scheme check instead.
					ex.Cancel = true;
					
					OpenTarget(ex.Url);
				};
		}
		
		//----------------------------------------------------------------------
		
		public delegate void ExitCallback();
		
		//----------------------------------------------------------------------
		
		static public void AppendLog(string error)
		{
			// The log file name includes the current date in the resource format, so a new file
			// starts whenever that formatted date changes. Any exception, including a failed
			// write, is swallowed.
			try
			{
				string path = Updater.DataDirectory() + ResourceStrings.GetString24();
				
				if (!System.IO.Directory.Exists(path))
					System.IO.Directory.CreateDirectory(path);
				
				string file = path + ResourceStrings.GetString25() + DateTime.Now.ToString(ResourceStrings.GetString26()) + ResourceStrings.GetString27();
				
				System.IO.File.AppendAllText(file,
					string.Format(ResourceStrings.GetString28(), DateTime.Now.ToString(ResourceStrings.GetString29()), error));
			}
			catch
			{
			}
		}
	}
}
