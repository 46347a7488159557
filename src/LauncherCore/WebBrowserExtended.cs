/*
 * CreateSink connects an EventSink to the IE control's DWebBrowserEvents2 connection point after
 * the base sink, so the standard WebBrowser events still fire, and DetachSink disconnects it
 * before the base does. When the control calls NewWindow3, the sink raises BeforeNewWindow
 * synchronously with the target URL and copies the handler's Cancel back. Setting e.Cancel
 * therefore stops the new window, and with no handler Cancel stays false.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace System.Windows.Forms
{
	// A WebBrowser (public, so that COM can call its event sink) that raises BeforeNewWindow, from the IE control's NewWindow3 event, before a page opens a new window.
	public class WebBrowserExtended : WebBrowser
	{
		private AxHost.ConnectionPointCookie _cookie;
		
		public event EventHandler BeforeNewWindow;
		
		protected override void CreateSink()
		{
			base.CreateSink();
			_cookie = new AxHost.ConnectionPointCookie(ActiveXInstance, new EventSink(this), typeof(DWebBrowserEvents2));
		}
		
		protected override void DetachSink()
		{
			if (_cookie != null)
			{
				_cookie.Disconnect();
				// Cleared so that a second DetachSink does nothing.
				_cookie = null;
			}
			base.DetachSink();
		}
		
		[ClassInterface(ClassInterfaceType.None)]
		public class EventSink : StandardOleMarshalObject, DWebBrowserEvents2
		{
			private readonly WebBrowserExtended _browser;
			
			public EventSink(WebBrowserExtended browser) { _browser = browser; }
			
			public void NewWindow3(ref object ppDisp, ref bool Cancel, uint dwFlags, string bstrUrlContext, string bstrUrl)
			{
				WebBrowserExtendedNavigatingEventArgs e = new WebBrowserExtendedNavigatingEventArgs(bstrUrl);
				
				if (_browser.BeforeNewWindow != null) _browser.BeforeNewWindow(_browser, e);
				
				Cancel = e.Cancel;
			}
		}
	}
	
	public class WebBrowserExtendedNavigatingEventArgs : CancelEventArgs
	{
		public WebBrowserExtendedNavigatingEventArgs(string url) { Url = url; }
		
		public string Url { get; private set; }
	}
	
	[ComImport, Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden)]
	public interface DWebBrowserEvents2
	{
		/// <summary>
		/// The dispatch id the control uses to call NewWindow3, since events reach this IDispatch
		/// interface by id, not by name.
		/// </summary>
		[DispId(273)]
		void NewWindow3([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object ppDisp, [In, Out] ref bool Cancel, [In] uint dwFlags, [In, MarshalAs(UnmanagedType.BStr)] string bstrUrlContext, [In, MarshalAs(UnmanagedType.BStr)] string bstrUrl);
	}
}
