/*
 * Copies a WebBrowser's current look onto a Graphics by drawing it into a cached 24-bit bitmap,
 * rebuilt only when the browser's size changes, then draws that bitmap at the origin.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace LauncherCore
{
	internal static class BrowserRenderer
	{
		static private Bitmap _bitmap;
		
		static public void WriteColorWebBrowserToImage(WebBrowser web, Graphics graphics)
		{
			if (_bitmap == null || _bitmap.Size != web.Size)
			{
				if (_bitmap != null) _bitmap.Dispose();
				_bitmap = new Bitmap(web.Width, web.Height, PixelFormat.Format24bppRgb);
			}
			
			web.DrawToBitmap(_bitmap, new Rectangle(Point.Empty, _bitmap.Size));
			graphics.DrawImageUnscaled(_bitmap, 0, 0);
		}
	}
}
