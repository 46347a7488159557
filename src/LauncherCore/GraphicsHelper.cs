/*
 * Drawing helpers that reuse one static brush and one static pen, recolouring the brush on each
 * call instead of allocating a new one. Because that brush is shared state, a colour set by one
 * call lasts until the next call changes it.
 */
using System.Drawing;

namespace LauncherCore
{
	internal static class GraphicsHelper
	{
		static SolidBrush _brush_string;
		static Pen _pen_edit_cursor;
		
		//----------------------------------------------------------------------
		
		static GraphicsHelper()
		{
			_brush_string = new SolidBrush(Color.White);
			_pen_edit_cursor = new Pen(Color.Black, 1.0f);
		}
		
		//----------------------------------------------------------------------
		
		public static void DrawText(Graphics graphics, string text, Font font, Color color, Point position)
		{
			_brush_string.Color = color;
			graphics.DrawString(text, font, _brush_string, position);
		}
		
		public static void DrawTextWithShadow(Graphics graphics, string text, Font font, Color color, Point position, Color backcolor)
		{
			_brush_string.Color = backcolor;
			// The shadow is drawn first, one pixel right and down, so the main text is painted
			// over it.
			graphics.DrawString(text, font, _brush_string, position + new Size(1, 1));
			
			_brush_string.Color = color;
			graphics.DrawString(text, font, _brush_string, position);
		}

		public static void DrawVerticalLine(Graphics graphics, Point position, int height)
		{
			// The line runs from position down by height pixels; a negative height draws it
			// upward.
			graphics.DrawLine(_pen_edit_cursor, position.X, position.Y, position.X, position.Y + height);
		}
	}
}
