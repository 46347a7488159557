using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace LauncherCore
{
	internal static class IE
	{
		// Lets the browser control render as the installed IE does (7000 is IE7, 11000 is IE11 standards mode).
		static public void SetWebBrowserFeatures(int major)
		{
			Registry.SetValue(
				@"HKEY_CURRENT_USER\Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION",
				Path.GetFileName(Application.ExecutablePath), Math.Max(major, 7) * 1000, RegistryValueKind.DWord);
		}
	}
}
