using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace LauncherCore
{
	internal static class BrowserRenderer
	{
		static public void WriteColorWebBrowserToImage(WebBrowser web, Graphics graphics)
		{
			using (Bitmap bitmap = new Bitmap(web.Width, web.Height, PixelFormat.Format24bppRgb))
			{
				web.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
				graphics.DrawImageUnscaled(bitmap, 0, 0);
			}
		}
	}
}
