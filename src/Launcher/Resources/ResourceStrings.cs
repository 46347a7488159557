// The launcher's strings: a plain table of this project's own values, one for each string its code asks for.
namespace App.Resources
{
	internal static class ResourceStrings
	{
		public static string GetString0() { return ""; }
		public static string GetString20() { return "\n\n"; }
		public static string GetString21() { return "Launcher"; }
		public static string GetString22() { return "Launcher_"; }
		public static string GetString23() { return "_SingleInstance"; }
		public static string GetString24() { return "/logs"; }
		public static string GetString25() { return "/"; }
		/// <summary>
		/// A DateTime format for 24-hour time, such as 09:05:07.
		/// </summary>
		public static string GetString26() { return "yyyy-MM-dd"; }
		public static string GetString27() { return ".log"; }
		/// <summary>
		/// A string.Format pattern: two values separated by a space, then a newline.
		/// </summary>
		public static string GetString28() { return "{0} {1}\n"; }
		public static string GetString29() { return "HH:mm:ss"; }
		/// <summary>
		/// Matches the separator in the name=value arguments that the tests give ArgumentReader.
		/// </summary>
		public static string GetString30() { return "="; }
		public static string GetString31() { return "/Launcher"; }
		public static string GetString32() { return "Launcher"; }
		/// <summary>
		/// The doubled backslashes are C# escapes; the value itself holds single backslashes.
		/// </summary>
		public static string GetString33() { return "HKEY_CURRENT_USER\\Software\\"; }
		public static string GetString34() { return "\\Game"; }
		public static string GetString35() { return "Version"; }
		public static string GetString36() { return "/game.exe"; }
		public static string GetString37() { return "The game could not be started"; }
		/// <summary>
		/// GetString38 is a lone double quote and GetString39 a closing quote and a space;
		/// GetString41 and GetString42 each add a space and then open a quoted name= argument.
		/// </summary>
		public static string GetString38() { return "\""; }
		public static string GetString39() { return "\" "; }
		public static string GetString40() { return " "; }
		public static string GetString41() { return " \"postfix="; }
		public static string GetString42() { return " \"launcher="; }
		/// <summary>
		/// The argument name that Program passes to GetBool; GetString168 likewise matches the
		/// token argument.
		/// </summary>
		public static string GetString43() { return "runas"; }
		/// <summary>
		/// The key under which the version answer carries its time.
		/// </summary>
		public static string GetString82() { return "time"; }
		public static string GetString152() { return "start"; }
		public static string GetString153() { return "open"; }
		public static string GetString154() { return "url"; }
		public static string GetString155() { return "web"; }
		public static string GetString159() { return "Starting the game..."; }
		/// <summary>
		/// Control names: the tests find editbar_progress, button_minimize and button_close by
		/// these names.
		/// </summary>
		public static string GetString160() { return "editbar_progress"; }
		public static string GetString161() { return "Arial"; }
		public static string GetString162() { return "editbar_label_progress"; }
		public static string GetString163() { return "Downloading the game..."; }
		public static string GetString164() { return "editbar_label_value"; }
		/// <summary>
		/// A format that turns a number into a percent label, such as 42%.
		/// </summary>
		public static string GetString165() { return "{0}%"; }
		public static string GetString167() { return "INPUT"; }
		public static string GetString168() { return "token"; }
		public static string GetString169() { return "/LauncherUpdate.exe"; }
		public static string GetString170() { return "button_minimize"; }
		public static string GetString171() { return "button_close"; }
		public static string GetString172() { return "editbar_cursor_icon"; }
		public static string GetString173() { return "FormMain"; }
		public static string GetString174() { return "The version check failed"; }
		public static string GetString175() { return "result"; }
		public static string GetString176() { return "ok"; }
		public static string GetString177() { return "message"; }
		public static string GetString178() { return "Joining the server failed"; }
		public static string GetString179() { return "data"; }
		public static string GetString180() { return "The download failed"; }
		public static string GetString181() { return "The verification failed"; }
		public static string GetString182() { return "news"; }
	}
}
