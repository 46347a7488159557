/*
 * Manages the launcher's data and temp folders, the package cache, and the starting of other
 * executables. Folder paths are built on first use and kept in static fields. Starting a package
 * resets a shared progress value; a background thread then raises it by 0.025 every 20 ms until
 * the child exits, and FormMain reads it each frame. After that the current process is killed or a
 * callback is invoked. GetProcessStartInfo builds the child's command line from this process's own
 * arguments, the busy flag and Defines settings.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Win32;
using App.Resources;

namespace LauncherCore
{
	internal static class Updater
	{
		private static string _path_app_data = null;
		private static string _path_temp = null;
		private static bool _is_busy = false;
		
		//----------------------------------------------------------------------

		static public string DataDirectory()
		{
			// The path is computed and the folder created only on the first call; later calls
			// return the stored string.
			if (_path_app_data == null)
			{
				_path_app_data = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + ResourceStrings.GetString31();
				if (!System.IO.Directory.Exists(_path_app_data)) System.IO.Directory.CreateDirectory(_path_app_data);
			}
			return _path_app_data;
		}
		
		static public string TempDirectory()
		{
			if (_path_temp == null)
			{
				_path_temp = System.IO.Path.GetTempPath() + ResourceStrings.GetString32();
				if (!System.IO.Directory.Exists(_path_temp)) System.IO.Directory.CreateDirectory(_path_temp);
			}
			return _path_temp;
		}
		
		static public bool IsBusy()
		{
			return _is_busy;
		}
		
		static public void SetBusy(bool isBusy)
		{
			_is_busy = isBusy;
		}
		
		//----------------------------------------------------------------------
		
		static float _progress = 0;
		
		static public float GetProgress()
		{
			return _progress;
		}

		static void SetProgress(float progress)
		{
			_progress = progress;
		}
		
		//----------------------------------------------------------------------
		
		static public string ReadRegistryPath()
		{
			string path = ResourceStrings.GetString33() + Defines.CP_DATA() + Defines.CP_SUFFIX() + ResourceStrings.GetString34();
			
			object result = Registry.GetValue(path, ResourceStrings.GetString0(), ResourceStrings.GetString0());
			
			// A missing key makes Registry.GetValue return null, which maps to the same fallback
			// as the default argument.
			return result != null ? result.ToString() : ResourceStrings.GetString0();
		}
		
		static public string ReadRegistryVersion()
		{
			string path = ResourceStrings.GetString33() + Defines.CP_DATA() + Defines.CP_SUFFIX() + ResourceStrings.GetString34();
			
			object result = Registry.GetValue(path, ResourceStrings.GetString35(), ResourceStrings.GetString0());
			
			return result != null ? result.ToString() : ResourceStrings.GetString0();
		}
		
		static public bool IsUpToDate(string localLauncherFile)
		{
			string location = ReadRegistryPath();
			string version = ReadRegistryVersion();
			
			// Up to date only when the registry path and version are both present, the registered
			// file exists, the given file exists, and the registry version equals that file's
			// ProductVersion.
			if (string.IsNullOrEmpty(location) || string.IsNullOrEmpty(version)) return false;
			if (!File.Exists(location)) return false;
			if (!File.Exists(localLauncherFile)) return false;
			
			FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(localLauncherFile);
			
			return (version == fileVersionInfo.ProductVersion);
		}
		
		static public string GetCachePath(string package)
		{
			string path = DataDirectory() + ResourceStrings.GetString25() + package;
			string file = path + ResourceStrings.GetString36();
			// A trailing separator is added to the folder path so the folder itself passes the
			// check. Names that resolve outside the data directory, for example through
			// parent-directory segments, are rejected.
			if (!IsInsideDataDirectory(path + Path.DirectorySeparatorChar) || !IsInsideDataDirectory(file))
				throw new ArgumentException("package");
			if (!Directory.Exists(path)) Directory.CreateDirectory(path);
			return file;
		}
		
		static private bool IsInsideDataDirectory(string path)
		{
			// The root is normalised to exactly one trailing separator, so a root of C:\Data\ does
			// not accept the sibling C:\DataX\file. Comparison ignores case, and the length check
			// rejects the root itself.
			string root = Path.GetFullPath(DataDirectory()).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string full = Path.GetFullPath(path);
			return full.StartsWith(root, StringComparison.OrdinalIgnoreCase) && full.Length > root.Length;
		}
		
		static public bool IsCached(string package)
		{
			string localFile = GetCachePath(package);
			
			if (File.Exists(localFile))
			{
				// A cached file counts only when its MD5Helper hash string equals the lowercased
				// package name; on a mismatch it is downloaded again.
				if (package.ToLower() == MD5Helper.GenerateFile(localFile))
				{
					return true;
				}
			}
			return false;
		}

		static public bool TryUseCached(string package)
		{
			string localFile = GetCachePath(package);
			
			if (File.Exists(localFile))
			{
				if (package.ToLower() == MD5Helper.GenerateFile(localFile))
				{
					RunPackage(localFile);
					return true;
				}
			}
			return false;
		}
		
		static public void RunPackage(string target_name)
		{
			try
			{
				// Progress restarts at zero, so the bar's launch share begins empty for this run.
				SetProgress(0.0f);
				
				ProcessStartInfo info = GetProcessStartInfo(target_name);
				Process process = System.Diagnostics.Process.Start(info);
				
				try
				{
					// If the registry reports the launcher up to date, this process exits at once
					// without tracking the child.
					if (IsUpToDate(target_name))
					{
						ShellHelper.KillCurrentProcess();
						return;
					}
					
					// Starting from 0, the value reaches 1 after 40 ticks (about 0.8 s) and is
					// then clamped. When the child exits it is set to 1, and the 100 ms pause
					// gives the UI a frame to draw the full bar before the kill.
					new System.Threading.Thread(
						delegate()
						{
							while (true)
							{
								SetProgress(GetProgress() + 0.025f);
								SetProgress(Mathf.Clamp(GetProgress(), 0.0f, 1.0f));
								
								if (process.HasExited)
									break;
								
								System.Threading.Thread.Sleep(20);
							}
							
							SetProgress(1.0f);
							
							System.Threading.Thread.Sleep(100);
							
							ShellHelper.KillCurrentProcess();
						}).Start();
				}
				catch
				{
					// The process exits with code 3 if the tracking thread cannot be created or
					// started.
					Environment.Exit(3);
				}
			}
			catch (Exception e)
			{
				// A start failure shows a retry dialog whose OK calls this method again with the
				// same target.
				ShellHelper.ShowConfirmDialog(delegate { RunPackage(target_name); }, ResourceStrings.GetString37(), e.Message);
			}
		}
		
		static public void RunPackageWithCallback(string target_name, Action<int> callbackCompleted)
		{
			try
			{
				// Unlike RunPackage, the up-to-date check comes before anything starts; when it
				// passes, no process is started and the callback gets 0 immediately.
				if (IsUpToDate(target_name))
				{
					SetProgress(1.0f);
					
					callbackCompleted?.Invoke(0);
					return;
				}
				
				SetProgress(0.0f);
				
				ProcessStartInfo info = GetProcessStartInfo(target_name);
				Process process = System.Diagnostics.Process.Start(info);
				
				try
				{
					new System.Threading.Thread(
						delegate()
						{
							while (true)
							{
								SetProgress(GetProgress() + 0.025f);
								SetProgress(Mathf.Clamp(GetProgress(), 0.0f, 1.0f));
								
								if (process.HasExited)
									break;
								
								System.Threading.Thread.Sleep(20);
							}
							
							SetProgress(1.0f);
							
							System.Threading.Thread.Sleep(100);
							
							// The callback runs on the worker thread, so callers that touch UI
							// controls have to marshal back themselves.
							callbackCompleted?.Invoke(0);
						}).Start();
				}
				catch
				{
					Environment.Exit(3);
				}
			}
			catch (Exception e)
			{
				ShellHelper.ShowConfirmDialog(delegate { RunPackageWithCallback(target_name, callbackCompleted); }, ResourceStrings.GetString37(), e.Message);
			}
		}
		
		static public void LaunchExisting(string target_name)
		{
			try
			{
				ProcessStartInfo info = GetProcessStartInfo(target_name);
				System.Diagnostics.Process.Start(info);
				
				try
				{
					// The target is started without waiting, then this process is killed; exit
					// code 3 is the fallback if the kill throws.
					ShellHelper.KillCurrentProcess();
				}
				catch
				{
					Environment.Exit(3);
				}
			}
			catch (Exception e)
			{
				ShellHelper.ShowConfirmDialog(delegate { LaunchExisting(target_name); }, ResourceStrings.GetString37(), e.Message);
			}
		}
		
		static private ProcessStartInfo GetProcessStartInfo(string target_name)
		{
			string[] cmds = Environment.GetCommandLineArgs();
			
			ProcessStartInfo info = new ProcessStartInfo(target_name);
			info.WorkingDirectory = Path.GetDirectoryName(target_name);
			info.UseShellExecute = false;
			
			// Forwards this process's own command line with its executable path removed, in both
			// forms the replacements match.
			info.Arguments = Environment.CommandLine
				.Replace(ResourceStrings.GetString38() + cmds[0] + ResourceStrings.GetString39(), ResourceStrings.GetString0())
				.Replace(cmds[0] + ResourceStrings.GetString40(), ResourceStrings.GetString0());
			
			string postfix = Defines.launcher_postfix;
			
			if (!string.IsNullOrEmpty(postfix))
				info.Arguments += ResourceStrings.GetString41() + postfix + ResourceStrings.GetString38();
			
			// While busy is set, this executable's path is appended to the child's arguments.
			if (IsBusy())
				info.Arguments += ResourceStrings.GetString42() + Application.ExecutablePath + ResourceStrings.GetString38();
			
			if (Defines.runas)
			{
				// The Verb is used only when UseShellExecute is true, so run-as mode switches to
				// shell execution.
				info.UseShellExecute = true;
				info.Verb = ResourceStrings.GetString43();
			}
			
			return info;
		}
	}
}
