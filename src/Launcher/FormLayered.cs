/*
 * Each tick of a WinForms timer first runs the calls queued by RunOnUiThread. Then
 * RenderLayeredImmediate clears _layer, hands it to OnRenderLayered with the seconds since the
 * previous frame, and presents it. The first DllNotFoundException or EntryPointNotFoundException
 * from UpdateLayer sets _paint_layer for good, and from then on frames reach the screen only
 * through Invalidate and OnPaint. InitializeLayeredWindow must run before any frame, since
 * rendering uses _layer without a null check.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;

namespace Launcher
{
	// A form drawn as one 32-bit layer: OnRenderLayered draws each frame, user32 UpdateLayeredWindow shows it,
	// and where user32 is missing (Mono) the same layer is painted in OnPaint.
	public class FormLayered : Form
	{
		private Bitmap _layer;
		private Timer _timer;
		private DateTime _last_frame;
		private bool _paint_layer;
		private readonly ConcurrentQueue<MethodInvoker> _ui_calls = new ConcurrentQueue<MethodInvoker>();
		
		//----------------------------------------------------------------------
		
		protected void InitializeLayeredWindow(int width, int height, int fps)
		{
			_layer = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			_last_frame = DateTime.Now;
			
			_timer = new Timer();
			// Integer division: 60 fps gives 16 ms, about 62 frames a second, and fps 0 throws
			// DivideByZeroException.
			_timer.Interval = 1000 / fps;
			// The WinForms timer ticks on the UI thread, so queued calls run there. They run
			// before the render, so their changes show in that same frame.
			_timer.Tick += delegate { RunUiCalls(); RenderLayeredImmediate(); };
			_timer.Start();
		}
		
		protected void RenderLayeredImmediate()
		{
			DateTime now = DateTime.Now;
			float deltaTime = (float)(now - _last_frame).TotalSeconds;
			_last_frame = now;
			
			using (Graphics graphics = Graphics.FromImage(_layer))
			{
				// Pixels the subclass does not draw keep alpha 0, so the layered window is
				// see-through there.
				graphics.Clear(Color.Transparent);
				OnRenderLayered(graphics, deltaTime);
			}
			
			if (!IsHandleCreated) return;
			
			if (!_paint_layer)
			{
				try
				{
					UpdateLayer();
				}
				catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
				{
					_paint_layer = true;
				}
			}
			
			if (_paint_layer) Invalidate();
		}
		
		protected virtual void OnRenderLayered(Graphics graphics, float deltaTime)
		{
		}
		
		// Runs the call on the UI thread, at the next frame; calls made before the window is shown wait for it.
		public void RunOnUiThread(MethodInvoker call)
		{
			_ui_calls.Enqueue(call);
		}
		
		private void RunUiCalls()
		{
			MethodInvoker call;
			
			while (_ui_calls.TryDequeue(out call)) call();
		}
		
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			
			if (_layer != null) e.Graphics.DrawImageUnscaled(_layer, 0, 0);
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && _timer != null) _timer.Dispose();
			
			base.Dispose(disposing);
		}
		
		//----------------------------------------------------------------------
		
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		private struct BLENDFUNCTION
		{
			public byte BlendOp, BlendFlags, SourceConstantAlpha, AlphaFormat;
		}
		
		private const int ULW_ALPHA = 2;
		private const byte AC_SRC_ALPHA = 1;
		
		[DllImport("user32.dll")] static extern IntPtr GetDC(IntPtr hWnd);
		[DllImport("user32.dll")] static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
		[DllImport("user32.dll")] static extern bool UpdateLayeredWindow(IntPtr hWnd, IntPtr hdcDst, ref Point pptDst, ref Size psize, IntPtr hdcSrc, ref Point pptSrc, int crKey, ref BLENDFUNCTION pblend, int dwFlags);
		[DllImport("gdi32.dll")] static extern IntPtr CreateCompatibleDC(IntPtr hDC);
		[DllImport("gdi32.dll")] static extern bool DeleteDC(IntPtr hDC);
		[DllImport("gdi32.dll")] static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);
		[DllImport("gdi32.dll")] static extern bool DeleteObject(IntPtr hObject);
		
		private void UpdateLayer()
		{
			IntPtr screen = GetDC(IntPtr.Zero);
			IntPtr memory = CreateCompatibleDC(screen);
			IntPtr bitmap = _layer.GetHbitmap(Color.FromArgb(0));
			IntPtr old = SelectObject(memory, bitmap);
			
			try
			{
				Point source = Point.Empty, destination = Location;
				Size size = _layer.Size;
				BLENDFUNCTION blend = new BLENDFUNCTION { SourceConstantAlpha = 255, AlphaFormat = AC_SRC_ALPHA };
				
				// Location keeps the window where it is. With ULW_ALPHA the colour key 0 is not
				// used, and the bitmap's per-pixel alpha, at full constant alpha 255, sets the
				// opacity.
				UpdateLayeredWindow(Handle, screen, ref destination, ref size, memory, ref source, 0, ref blend, ULW_ALPHA);
			}
			finally
			{
				// The old object is selected back before the bitmap is deleted, because a GDI
				// bitmap should not be deleted while it is selected into a DC.
				SelectObject(memory, old);
				DeleteObject(bitmap);
				DeleteDC(memory);
				ReleaseDC(IntPtr.Zero, screen);
			}
		}
	}
}
