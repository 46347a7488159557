/*
 * Draws the whole bar in dark grey, then the green fill from its left edge across
 * Mathf.Clamp(progress, 0, 1) of its width; a 200-pixel bar at 0.5 fills 100 pixels.
 */
using System.Drawing;

namespace LauncherCore
{
	internal static class ProgressRenderer
	{
		static readonly SolidBrush _brush_back = new SolidBrush(Color.FromArgb(64, 64, 64));
		static readonly SolidBrush _brush_fill = new SolidBrush(Color.FromArgb(80, 180, 80));
		
		static public void DrawProgressBar(Graphics graphics, Point position, Size size, float progress)
		{
			graphics.FillRectangle(_brush_back, new Rectangle(position, size));
			graphics.FillRectangle(_brush_fill, position.X, position.Y, (int)(size.Width * Mathf.Clamp(progress, 0, 1)), size.Height);
		}
	}
}
