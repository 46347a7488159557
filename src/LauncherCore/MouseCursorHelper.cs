using System.Runtime.InteropServices;

namespace LauncherCore
{
	internal static class MouseCursorHelper
	{
		[StructLayout(LayoutKind.Sequential)]
		public struct POINT
		{
			public int x;
			public int y;
		}
		
		[DllImport("user32.dll")]
		static private extern bool GetCaretPos(out POINT point);
		
		// The text caret's position in the focused control's client area.
		static public bool GetClientCursorPos(out POINT point)
		{
			return GetCaretPos(out point);
		}
	}
}
